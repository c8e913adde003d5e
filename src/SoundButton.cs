using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour {

//--------------------------------------
// public function
//--------------------------------------
	void Start(){
		float volume = PlayerPrefs.GetFloat (DataKey.DATAKEY_FLOAT_SOUND);
		// A value of -80 or lower counts as muted. With no saved value GetFloat returns 0, so
		// sound starts on.
		if (volume <= -80f) {
			_toggle.isOn = false;
		} else {
			_toggle.isOn = true;
		}
		// The toggle calls only on a change, so the next call is the user's whether or not Start
		// changed it.
		_init = true;
	}
	
	public void clickSoundButton(bool on){
		// A call while Start sets the saved state is ignored. Later calls apply the toggle state and
		// save it.
		if ( !_init) {
			_init = true;
			return;
		}

		bool oldIsOn = _toggle.isOn;
		float volume = 0f;
		// On maps to 0 and off maps to -80, the same value Start reads back as muted.
		if (!oldIsOn) {
			volume = -80f;
		}
		SoundManager.Instance.SetMasterVolume( volume );
		PlayerPrefs.SetFloat( DataKey.DATAKEY_FLOAT_SOUND, volume);
		Debug.Log ("セットVoluem" + volume);
	}

	
//--------------------------------------
// private instance
//--------------------------------------
	[SerializeField] Toggle _toggle = null;
	[SerializeField] Image _offImage = null;

	bool _init = false;
}
