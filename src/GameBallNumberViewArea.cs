/*
 * Keeps a number label over each numbered ball while the main camera is active. Each frame it maps
 * every ball's world position into the label canvas's local space, then shows only the labels
 * whose ball still exists. Label i in _numberLabelList belongs to ball number i + 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameBallNumberViewArea : MonoBehaviour {
	[SerializeField] private List<Image> _numberLabelList;
	[SerializeField] private Camera _mainCamera;

	private void Update() {
		if(!_mainCamera.gameObject.activeSelf) return;
		
		// ボールのリスト
		List<Ball> ballList = GameBallInfoManager.Instance.BallList;
		setLabelPosition(ballList);
		changeLabelView();
	}

	/// <summary>
	/// The label list is indexed by ball number - 1, so it needs at least as many entries as the
	/// highest ball number.
	/// </summary>
	private void setLabelPosition(List<Ball> ballList) {
		for(int i = 0; i < ballList.Count; i++) {
			int number = ballList[i].BallNumber;
			
			// 手球の場合はパス
			if(number <= 0) continue;
			
			// ボールの位置にカメラの切り替えが発生しても良いように最新のワールド座標を用意する
			Vector3 ballWorldPos = ballList[i].gameObject.transform.position;
			Vector2 ballScreenPos = RectTransformUtility.WorldToScreenPoint(_mainCamera, ballWorldPos);
			
			// currentStandardsはゲームの画面サイズ(メインのカメラと解像度)
			Vector2 currentStandards = Display.Instance.getDisplaySize();
			// currentDisplayは各端末の解像度
			Vector2 currentDisplay = Display.Instance.getDisplayScales();

			// 今の解像度と各端末の解像度の違いを補正値として加える
			float curDispScale = Display.Instance.getDisplayScale();
			Vector2 nowDispSize = new Vector2(Screen.width, Screen.height);
			// This is the ratio of the real screen to the base size times the display scale. For
			// example, a 1920×1080 screen with a base of 960×540 and a scale of 2 gives 1 on both
			// axes, so the screen point is unchanged.
			Vector2 dispScalef = new Vector2(nowDispSize.x / (currentStandards.x * curDispScale), nowDispSize.y / (currentStandards.y * curDispScale));
			Vector2 centerDisp = new Vector2(nowDispSize.x / 2, nowDispSize.y / 2);
			
			// The point is scaled about the screen centre, so a ball at the centre stays there
			// whatever the ratio.
			Vector2 correctionPos = new Vector2(
				centerDisp.x + (ballScreenPos.x - centerDisp.x) * dispScalef.x,
				centerDisp.y + (ballScreenPos.y - centerDisp.y) * dispScalef.y);

			// ラベルを表示させるCanvasのサイズの補正
			correctionPos.x /= currentDisplay.x;
			correctionPos.y /= currentDisplay.y;

			// gameObject.transform.localPosition.x,yはCanvasの中にあるラベルを表示させるところにImageを置いている場合
			// そのImageの座標を引くことで求める位置になる
			correctionPos.x -= currentStandards.x / 2.0f + transform.localPosition.x;
			// Subtracting half the base size moves the origin to the canvas centre, and
			// subtracting this object's local position makes the result relative to it.
			correctionPos.y -= currentStandards.y / 2.0f + transform.localPosition.y;
			
			// ラベルの位置を更新
			_numberLabelList[number - 1].transform.localPosition = correctionPos;
		}
	}

	private void changeLabelView() {
		for(int i = 0; i < _numberLabelList.Count; i++) {
			// A label is shown only when a ball with that number is found and its Exist flag is
			// set; a missing ball hides it.
			Ball ball = GameBallInfoManager.Instance.searchBallByNumber(i + 1);
			if(ball && ball.Exist) {
				_numberLabelList[i].gameObject.SetActive(true);
				continue;
			}
			_numberLabelList[i].gameObject.SetActive(false);
		}
	}
}
