/*
 * Turns off every pocket toggle when this object is disabled, so no selection is left on the next
 * show.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameHoleSelectManager : MonoBehaviour {
	[SerializeField] private List<Toggle> _toggleList;

	private void OnDisable() {
		for(int i = 0; i < _toggleList.Count; i++) {
			_toggleList[i].isOn = false;
		}
	}
}
