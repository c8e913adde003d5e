using UnityEngine;
using System.Collections.Generic;

public class GameCueCameraRollArea : MonoBehaviour {
	[SerializeField] private GameObject _cuePivot;
	[SerializeField] private GameObject _cameraMoveDescript;

	private string _mouseStartUIName = string.Empty;

	/// <summary>
	/// Rotates the cue while a drag that began on CueCameraRollArea is held; the side of the screen
	/// chooses the direction.
	/// </summary>
	private void Update() {
		if(FadeManager.Instance.isFading()) return;
		if(!MouseDrag.Instance.isMouseDrag()) {
			// 区画内をドラッグしたかの判定ができるようにマウス位置をクリア
			_mouseStartUIName = string.Empty;
			return;
		}
		
		// ドラッグしているマウスの位置を取得
		Vector3 oldPosition = Input.mousePosition;

		// ドラッグを始めた場所のUIの名前を保存
		if(_mouseStartUIName == string.Empty) {
			List<string> nameList = UITouchDetector.Instance.getTouchUINameList(Input.mousePosition);
			// Only the topmost UI under the pointer is used; with none, null keeps the drag from
			// being looked up again.
			_mouseStartUIName = nameList.Count > 0 ? nameList[0] : null;
		}
		if(_mouseStartUIName != "CueCameraRollArea") return;

		// 回るスピード
		float deltaValue = 0.03f;
		
		// スクリーンの中央より左側かで回転させる方向を変える
		if(oldPosition.x <= Screen.width / 2f) {
			deltaValue *= -1;
		}
		// 角度を加算
		Vector3 cueAngle = _cuePivot.transform.localEulerAngles;
		cueAngle.y += deltaValue;
		
		_cuePivot.transform.localEulerAngles = cueAngle;
		
		// 説明文を消す
		if(_cameraMoveDescript.activeSelf) {
			_cameraMoveDescript.SetActive(false);
		}
	}
}
