using UnityEngine;

/*
 * 効果音とBGMの窓口
 */
public class SoundManager : MonoBehaviour {

//--------------------------------------
// public function
//--------------------------------------
	public static SoundManager Instance {
		get {
			if( _instance == null ) { // 未登録の場合
				_instance = (SoundManager)FindObjectOfType( typeof( SoundManager ) );
				if( _instance == null ) { // シーン中に無かった場合
					Debug.LogError( typeof( SoundManager ) + "is nothing" );
				}
			}
			return _instance;
		}
	}

	public SEManager ManagerSE{
		get{ return _managerSE;}
	}

	public BGMManager ManagerBGM{
		get{ return _managerBGM;}
	}

	// 全体の音量をデシベルで指定する（0が最大、-80で無音）
	public void SetMasterVolume( float volume ){
		AudioListener.volume = volume <= -80f ? 0f : Mathf.Pow( 10f, volume / 20f );
	}

//--------------------------------------
// private instance
//--------------------------------------
	[SerializeField] SEManager _managerSE = null;
	[SerializeField] BGMManager _managerBGM = null;
	private static SoundManager _instance = null;
}
