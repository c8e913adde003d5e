/*
 * Exposes a bumper kind number that is set in the inspector and read-only.
 */
using UnityEngine;

public class GameBumper : MonoBehaviour {
	// バンパーの種類
	[SerializeField] private int _bumperKind;

	public int BumperKind {
		get { return _bumperKind; }
	}
}
