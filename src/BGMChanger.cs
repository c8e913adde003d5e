/*
 * Picks a background clip per scene from an inspector list and asks the sound manager's BGM player
 * to play it whenever a scene finishes loading. Only one instance is kept: Awake destroys any
 * duplicate object, and the kept one subscribes to SceneManager.sceneLoaded, whose handler passes
 * the loaded scene's name to changeBGM. changeBGM looks the name up with a linear search and does
 * nothing for scenes without an entry. The first matched change plays with no fade and later ones
 * use a half-second fade.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
/*
 * BGMを決める
 * 最後のBGMをシーンチェンジ終了まで持つ機能あり
 */
public class BGMChanger : MonoBehaviour {

	/// <summary>
	/// One list entry: a scene name matched exactly against the loaded scene's name, the clip name
	/// given to PlayBGM, and a reset flag passed through as its third argument.
	/// </summary>
	[System.Serializable]
	public class SceneStartBGM{
		[SerializeField] string _sceneName = string.Empty;
		[SerializeField] string _clipName = string.Empty;
		[SerializeField] bool _isReset = true;

		public string SceneName{
			get{ return _sceneName;}
		}
		public string ClipName{
			get{ return _clipName;}
		}
		public bool IsReset{
			get{ return _isReset;}
		}
	}

//--------------------------------------
// public function
//--------------------------------------
	protected static BGMChanger Instance {
		get {
			if( _instance == null ) { // 未登録の場合
				// Looked up lazily on first access; if the scene has none, an error is logged and
				// null is returned.
				_instance = (BGMChanger)FindObjectOfType( typeof( BGMChanger ) );
				if( _instance == null ) { // シーン中に無かった場合
					Debug.LogError( typeof( BGMChanger ) + "is nothing" );
				}
			}
			return _instance;
		}
	}

//--------------------------------------
// private function
//--------------------------------------
	void Awake(){
		// 複製しない
		if( this != Instance ){
			Destroy( this.gameObject );
			return;
		}

		// ScreenChange時にBGM動作を行う
		SceneManager.sceneLoaded += observeSceneChange;
	}

	private void observeSceneChange( Scene scenename , LoadSceneMode SceneMode){
		Debug.Log("シーン切り替え中:" + scenename.name);
		changeBGM( scenename.name );
	}

	// BGMを変更してください
	public void changeBGM(string change){

		SceneStartBGM data = getStartBGM( change );
		if (data == null) {
			return;
		}

		float fadeTime = 0.5f;
		// Only the first change that finds an entry skips the fade, e.g. the first scene starts
		// its clip at 0 s and later scenes fade over 0.5 s.
		if( !_startChange){
			_startChange = true;
			fadeTime = 0f;
		}

		SoundManager.Instance.ManagerBGM.PlayBGM( data.ClipName, fadeTime , data.IsReset);
	}

	private SceneStartBGM getStartBGM(string change){
		// The first entry whose name matches wins, so duplicates later in the list are never
		// reached.
		for(int nCounter = 0;nCounter < _bgmList.Count;nCounter++){
			if( _bgmList[nCounter].SceneName == change){
				return _bgmList[nCounter];
			}
		}
		return null;
	}

//--------------------------------------
// private instance
//--------------------------------------
	[SerializeField] List<SceneStartBGM> _bgmList = new List<SceneStartBGM>();
	private static BGMChanger _instance = null;

	bool _startChange = false;
}
