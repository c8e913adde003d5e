/*
 * Shows a marker image over the cue ball while the main camera is active and the turn is a foul or
 * a break shot; otherwise it is hidden, and it is also hidden on disable. The marker is placed by
 * the screen-to-canvas mapping: the screen point is scaled about the centre by the screen-to-base
 * ratio, divided by the display scales, then offset by half the base size and this object's local
 * position.
 */
using UnityEngine;

public class GameFreeCueBallViewer : MonoBehaviour {
	[SerializeField] private GameTurnChangeDetector _turnChange;
	[SerializeField] private Camera _mainCamera;
	[SerializeField] private GameObject _cueMoveImage;
	
	private void Update() {
		// While another camera is active the marker keeps its last state, because this returns
		// before hiding it.
		if(!_mainCamera.gameObject.activeSelf) return;
		
		// ファウルでもブレイク前でもない場合非表示
		if(_turnChange.TurnKind != ConstData.TURN_KIND.FOUL && _turnChange.FieldState != ConstData.FIELD_STATE.BREAKSHOT) {
			_cueMoveImage.SetActive(false);
			return;
		}
		
		setLabelPosition();
		// The marker is positioned before it is shown each frame.
		_cueMoveImage.SetActive(true);
	}

	private void OnDisable() {
		_cueMoveImage.SetActive(false);
	}

	private void setLabelPosition() {
		GameObject ball = GameBallInfoManager.Instance.CueBall.gameObject;
		
		// ボールの位置にカメラの切り替えが発生しても良いように最新のワールド座標を用意する
		Vector3 ballWorldPos = ball.gameObject.transform.position;
		Vector2 ballScreenPos = RectTransformUtility.WorldToScreenPoint(_mainCamera, ballWorldPos);
		
		// currentStandardsはゲームの画面サイズ(メインのカメラと解像度)
		Vector2 currentStandards = Display.Instance.getDisplaySize();
		// currentDisplayは各端末の解像度
		Vector2 currentDisplay = Display.Instance.getDisplayScales();

		// 今の解像度と各端末の解像度の違いを補正値として加える
		float curDispScale = Display.Instance.getDisplayScale();
		Vector2 nowDispSize = new Vector2(Screen.width, Screen.height);
		// For example, with a 1280×720 screen, a base of 640×360 and a scale of 2 the factor is 1,
		// so the point is not scaled.
		Vector2 dispScalef = new Vector2(nowDispSize.x / (currentStandards.x * curDispScale), nowDispSize.y / (currentStandards.y * curDispScale));
		Vector2 centerDisp = new Vector2(nowDispSize.x / 2, nowDispSize.y / 2);
		
		Vector2 correctionPos = new Vector2(
			centerDisp.x + (ballScreenPos.x - centerDisp.x) * dispScalef.x,
			centerDisp.y + (ballScreenPos.y - centerDisp.y) * dispScalef.y);

		// ラベルを表示させるCanvasのサイズの補正
		correctionPos.x /= currentDisplay.x;
		correctionPos.y /= currentDisplay.y;

		// gameObject.transform.localPosition.x,yはCanvasの中にあるラベルを表示させるところにImageを置いている場合
		// そのImageの座標を引くことで求める位置になる
		correctionPos.x -= currentStandards.x / 2.0f + transform.localPosition.x;
		// Subtracting half the base size moves the origin to the canvas centre, and subtracting
		// this object's local position makes the result relative to it.
		correctionPos.y -= currentStandards.y / 2.0f + transform.localPosition.y;
		
		
		_cueMoveImage.transform.localPosition = correctionPos;
	}
}
