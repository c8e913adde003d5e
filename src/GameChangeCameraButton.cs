/*
 * Switches between two sets of objects and uses the main camera's active state to tell which view
 * is current.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameChangeCameraButton : MonoBehaviour {
	[SerializeField] private Camera _mainCamera;
	
	[SerializeField] private List<GameObject> _mainViewList;
	[SerializeField] private List<GameObject> _cueViewList;

	/// <summary>
	/// Toggles between the main view and the cue view.
	/// </summary>
	public void clickChangeCameraButton() {
		// カメラを切り替える
		if(_mainCamera.gameObject.activeSelf) {
			changeView(false);
		} else {
			changeView(true);
		}
	}

	/// <summary>
	/// Objects in the main list take the flag and those in the cue list take its opposite.
	/// </summary>
	private void changeView(bool main) {
		for(int i = 0; i < _mainViewList.Count; i++) {
			_mainViewList[i].SetActive(main);
		}
		for(int i = 0; i < _cueViewList.Count; i++) {
			_cueViewList[i].SetActive(!main);
		}
	}
}
