/*
 * Shows or hides the label manager to match the toggle, reading its isOn value directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameNumberLabelViewButton : MonoBehaviour {
	[SerializeField] private Toggle _toggle;
	[SerializeField] private GameObject _labelManager;
	
	public void clickNumberLabelViewButton(bool on) {
		if(_toggle.isOn) {
			_labelManager.SetActive(true);
		} else {
			_labelManager.SetActive(false);
		}
	}
}
