/*
 * Prepares saved data at startup: Awake upgrades the stored data by version number and then resets
 * the per-session selections, and Start applies the saved volume and sets the target frame rate to
 * 60.
 */
using UnityEngine;

public class InitData : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		int ver = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_VERSION);
		initGameData (ver);
		alwaysInitData ();
	}
	
	void Start(){
		float volume = PlayerPrefs.GetFloat (DataKey.DATAKEY_FLOAT_SOUND);
		SoundManager.Instance.SetMasterVolume (volume);

		Application.targetFrameRate = 60;
	}
	public void initGameData(int version){
		// A missing version key reads as 0, so a first launch runs initVersion100 and then stores
		// 100, and later launches skip that step.
		if (version < 100) {
			initVersion100 ();
			PlayerPrefs.SetInt (DataKey.DATAKEY_INT_GAME_VERSION, 100);
		}
	}

	void initVersion100(){
		PlayerPrefs.SetInt (DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE, 1);
		// 以下でBGM_SEを初期化する
		PlayerPrefs.SetFloat (DataKey.DATAKEY_FLOAT_SOUND, 0f);
	}

	void alwaysInitData(){
		PlayerPrefs.SetInt (DataKey.DATAKEY_INT_GAME_MODE, 0);
		PlayerPrefs.SetInt (DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER, 9);
		PlayerPrefs.SetInt (DataKey.DATAKEY_INT_GAME_SELECT_STAGE, 1);
		PlayerPrefsX.SetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE, false);
	}
}
