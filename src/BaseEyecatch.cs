/*
 *　アイキャッチ（起動時にロゴ出す奴
 */

using UnityEngine;
using System.Collections;

/// <summary>
/// Subclasses supply endFadeEyecatch, which is called once the logo has faded in, stayed for
/// _viewSec and faded out.
/// </summary>
public abstract class BaseEyecatch : MonoBehaviour {

//--------------------------------------
// public function
//--------------------------------------
	// 起動中にロゴがフェードインフェードアウトします
	void OnEnable(){
		// Started by name on every enable, so re-enabling the object runs the sequence again from
		// the current alpha.
		StartCoroutine("fadeEyecatch");
	}

//--------------------------------------
// private function
//--------------------------------------
	// アイキャッチが出ている時間が経過した。継承先にて、フェード後の処理を呼び出してください。
	protected abstract void endFadeEyecatch ();

	// アイキャッチをフェードインフェードアウトさせる処理
	private IEnumerator fadeEyecatch(){
		// E.g. _fadeSec 0.5 gives a rate of 2 per second, so each fade between 0 and 1 takes about
		// half a second.
		float fadePer = 1f / _fadeSec; // 1秒あたりの変化量
		do {
			_canvasGroup.alpha += Time.deltaTime * fadePer;
			yield return null;
		} while(_canvasGroup.alpha < 1f);
		yield return new WaitForSeconds(_viewSec);

		do {
			_canvasGroup.alpha -= Time.deltaTime * fadePer;
			yield return null;
		} while(_canvasGroup.alpha > 0f);
		// The loop stops once alpha is no longer above zero; it is set to exactly 0 before the
		// subclass is called.
		_canvasGroup.alpha = 0f;
		endFadeEyecatch();
	}
	
//--------------------------------------
// private instance
//--------------------------------------
	[SerializeField] CanvasGroup _canvasGroup = null;
	[SerializeField] private float _fadeSec = 1.0f;
	[SerializeField] private float _viewSec = 1.0f;
	
}
