/*
 * Activates every object in _visibleList and then deactivates every object in _disableList, so an
 * object that is in both lists ends up inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class VisibleObject : MonoBehaviour {
	[SerializeField]
	private List<GameObject> _visibleList;
	[SerializeField]
	private List<GameObject> _disableList;

	public void changeVisibleObject(){
		for (int i = 0; i < _visibleList.Count; i++) {
			_visibleList [i].SetActive (true);
		}
		for(int i = 0; i < _disableList.Count; i++){
			_disableList [i].SetActive (false);
		}
	}
}
