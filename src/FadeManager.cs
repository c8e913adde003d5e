/*
 * Fades the screen to a color, loads a scene asynchronously, then fades back, with UI input
 * switched off meanwhile. LoadLevel stores the color and starts the TransScene coroutine, which
 * drives _fadeAlpha and _isFading. OnGUI reads both on each GUI pass and paints a full-screen
 * overlay in that color at that alpha. The instance is found lazily by scene search and is null,
 * with an error logged, if none exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class FadeManager : MonoBehaviour
{
	//--------------------------------------
	// public function
	//--------------------------------------
	// Instance = null の時（初めて動作を行うなど）FandManagerを検索する
	public static FadeManager Instance {
		get {
			if( _instance == null ) { // 未登録の場合
				_instance = (FadeManager)FindObjectOfType( typeof( FadeManager ) );
				if( _instance == null ) { // シーン中に無かった場合
					Debug.LogError( typeof( FadeManager ) + "is nothing" );
				}
			}
			return _instance;
		}
	}

	// フェードの描画
	public void OnGUI ()
	{
		// フェード中であれば
		if(_isFading){
			// フェード色で画面を塗る
			_fadeColor.a = _fadeAlpha;
			// GUI.color tints the white texture, so the overlay shows _fadeColor at the current
			// alpha.
			GUI.color = _fadeColor;
			GUI.DrawTexture( new Rect( 0,0, Screen.width, Screen.height ), Texture2D.whiteTexture );
		}
	}

	// フェード中か
	public bool isFading(){
		return _isFading;
	}

	// フェードアウト開始,フェードアウトの時間、フェードインの時間、色を指定します
	public void LoadLevel (string scene,float exitInterval,float enterInterval, Color color)
	{
		_fadeColor = color;
		StartCoroutine( TransScene(scene, exitInterval, enterInterval) );
	}

	
	//--------------------------------------
	// private function
	//--------------------------------------
	// フェードアウト
	private IEnumerator TransScene (string scene,float exitInterval,float enterInterval)
	{
		// インタフェースのタッチを回避
		EventSystem.current.enabled = false;
		// フェード中のみインタフェースを反応させない
		_isFading = true;

		// フェードアウト開始
		float time = 0f;
		// Alpha is recomputed from elapsed time rather than added to, and Lerp clamps, so it
		// reaches exactly 1 once time passes exitInterval.
		while( _fadeAlpha < 1f) {
			_fadeAlpha = Mathf.Lerp( 0f, 1f, time / exitInterval);
			time += Time.deltaTime;
			yield return null;
		}

		// シーン読み込み開始
		var async = SceneManager.LoadSceneAsync( scene );
		// Holding activation makes the load stop at 0.9 progress, so the scene is switched in only
		// after the screen is fully covered.
		async.allowSceneActivation = false;
		while( async.progress < 0.9f) yield return null;
		async.allowSceneActivation = true;

		// The extra frames around the load give the new scene time to start before the fade-in
		// begins.
		yield return null;
		yield return async;
		yield return null;
		// フェードインを開始
		if(_fadeAlpha >= 1f){
			time = 0f;
			// Time-based like the fade-out; the loop ends once time exceeds enterInterval, so the
			// last alpha drawn may be a little above 0.
			while( time <= enterInterval) {
				_fadeAlpha = Mathf.Lerp( 1f, 0f, time / enterInterval);
				time += Time.deltaTime;
				yield return null;
			}
			_isFading = false;
		}

		// インタフェースのタッチ無効を終了
		if( EventSystem.current != null)EventSystem.current.enabled = true;
	}


	//--------------------------------------
	// private instance
	//--------------------------------------
	// フェードアウトするアルファ値
	float _fadeAlpha = 0f;
	// フェード色
	Color _fadeColor = Color.black;
	// フェード中か
	bool _isFading = false;
	//　インスタンスを宣言
	private static FadeManager _instance = null;
}
