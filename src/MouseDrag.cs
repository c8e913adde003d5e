/*
 * マウスのスワイプを取る専用
　エディタでは取れないので使わないように
 */

using UnityEngine;

/// <summary>
/// Reports whether the left mouse button is held down, updated once per frame in Update.
/// </summary>
public class MouseDrag : MonoBehaviour {
	/// <summary>
	/// Found lazily by scene search; if none exists, an error is logged and null is returned.
	/// </summary>
	public static MouseDrag Instance {
		get {
			if( _instance == null ) { // 未登録の場合
				_instance = (MouseDrag)FindObjectOfType( typeof( MouseDrag ) );
				if( _instance == null ) { // シーン中に無かった場合
					Debug.LogError( typeof( MouseDrag ) + "is nothing" );
				}
			}
			return _instance;
		}
	}

	//--------------------------------------
	// public function
	//--------------------------------------
	// マウスボタンが押されたままか
	public bool isMouseDrag(){
		// Reflects only presses and releases seen by Update, so a button already held when this
		// object starts reads false.
		return _mouseDown;
	}

	//--------------------------------------
	// Unity function
	//--------------------------------------
	void Update(){
		// Down and up are checked separately, so if both happen in one frame the flag ends false.
		if (Input.GetMouseButtonDown (0)) {
			_mouseDown = true;
		}
		if (Input.GetMouseButtonUp (0)) {
			_mouseDown = false;
		}
	}

	//--------------------------------------
	// private instance
	//--------------------------------------

	private bool _mouseDown = false;
	
	
	//--------------------------------------
	// private instance
	//--------------------------------------
	//　インスタンスを宣言
	private static MouseDrag _instance = null;

}
