/*
 * While enabled, creates one prefab marker over each ball that is a valid target and destroys them
 * all when disabled. Nothing is created during a break shot. Markers become children of _parent
 * and are placed with the same screen-to-canvas mapping that the ball number labels use.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEnableBallViewer : MonoBehaviour {
	[SerializeField] private Camera _mainCamera;
	[SerializeField] private GameObject _parent;
	[SerializeField] private GameObject _prefab;
	
	[SerializeField] private GameTurnChangeDetector _turnChange;

	private void OnEnable() {
		// エフェクトや表示する理由はないので
		if(_turnChange.FieldState == ConstData.FIELD_STATE.BREAKSHOT) return;
		
		// ボールのリスト
		List<Ball> ballList = GameBallInfoManager.Instance.BallList;
		createEnableBallEffect(ballList);
	}

	private void OnDisable() {
		// 子の削除
		foreach (Transform n in _parent.transform) {
			Destroy(n.gameObject);
		}
	}

	/// <summary>
	/// Skips the cue ball (number 0 or below). In the DEFAULT field state only balls with
	/// EnableBall set get a marker. In other states every numbered ball is marked except the 8 in
	/// eight-ball mode.
	/// </summary>
	private void createEnableBallEffect(List<Ball> ballList) {
		for(int i = 0; i < ballList.Count; i++) {
			int ballNumber = ballList[i].BallNumber;
			
			// 手球の場合はパス
			if(ballNumber <= 0) continue;
			
			// エリア内にいればパス
			if((_turnChange.FieldState == ConstData.FIELD_STATE.DEFAULT)
					&& (!ballList[i].EnableBall)) continue;
			
			// エイトボールで8番ボールになった場合
			int tGameMode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
			if(tGameMode == (int)ConstData.GAME_MODE.MODE_EIGHTBALL && ballNumber == 8 && _turnChange.FieldState != ConstData.FIELD_STATE.DEFAULT) continue;
			
			// ボールの位置にカメラの切り替えが発生しても良いように最新のワールド座標を用意する
			Vector2 ballScreenPos = calcEffectPosition(ballList[i].gameObject);

			// 対象ボールの位置にラベルを表示
			GameObject eObj = Instantiate(_prefab, _parent.transform);
			eObj.transform.SetParent(_parent.transform);
			eObj.transform.localPosition = ballScreenPos;
		}
	}
	
	/// <summary>
	/// Maps a world position to canvas space in four steps. It takes the screen point, scales it
	/// about the screen centre by screen size over base size times display scale, divides by
	/// getDisplayScales, then subtracts half the base size and this object's local position.
	/// </summary>
	private Vector2 calcEffectPosition(GameObject ball) {
		// ボールの位置にカメラの切り替えが発生しても良いように最新のワールド座標を用意する
		Vector3 ballWorldPos = ball.transform.position;
		Vector2 ballScreenPos = RectTransformUtility.WorldToScreenPoint(_mainCamera, ballWorldPos);
		
		// currentStandardsはゲームの画面サイズ(メインのカメラと解像度)
		Vector2 currentStandards = Display.Instance.getDisplaySize();
		// currentDisplayは各端末の解像度
		Vector2 currentDisplay = Display.Instance.getDisplayScales();

		// 今の解像度と各端末の解像度の違いを補正値として加える
		float curDispScale = Display.Instance.getDisplayScale();
		Vector2 nowDispSize = new Vector2(Screen.width, Screen.height);
		// With a 1280×720 screen, a base of 1280×720 and a scale of 1 the factor is 1. A scale of
		// 2 halves every distance from the centre.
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
		// For example, with a 1280×720 base and a display scale of 1, a point at (640, 360) ends
		// at minus this object's local position.
		correctionPos.y -= currentStandards.y / 2.0f + transform.localPosition.y;
		
		return correctionPos;
	}
}
