/*
 * When its toggle is on, stores this pocket's number in the decider and shows the decide button;
 * turning it off changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSelectHole : MonoBehaviour {
	[SerializeField] private int _holeNumber;
	[SerializeField] private Toggle _toggle;
	[SerializeField] private GameDecideHole _decideHole;
	
	public void clickHoleSelect() {
		if(_toggle.isOn) {
			_decideHole.DecideHole = _holeNumber;
			_decideHole.gameObject.SetActive(true);
		}
	}
}
