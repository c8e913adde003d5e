/*
 * A toggle callback that shows the off image while the toggle is off; it reads the toggle's isOn
 * rather than the value passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour {

//--------------------------------------
// public function
//--------------------------------------
	public void clickToggleButton(bool on){
		_offImage.enabled = !_toggle.isOn;
	}


//--------------------------------------
// private instance
//--------------------------------------
	[SerializeField] Image _offImage = null;
	[SerializeField] Toggle _toggle = null;

}
