/*
 * Marks balls that enter this trigger as cleared. Each entry greys out that ball's UI slot, adds
 * its number to a list and removes the ball from GameBallInfoManager. Other code reads the list by
 * count, index or membership and empties it with initClearBallList.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBallClearArea : MonoBehaviour {
	[SerializeField] private GameRemainBallUIManager _mBallUI;

	private List<int> _clearBallList = new List<int>();

	private void OnTriggerEnter(Collider col) {
		Ball tBall = col.gameObject.GetComponent<Ball>();
		// Colliders with no Ball component are ignored.
		if(tBall == null) return;
		int number = tBall.BallNumber;
		
		// ボールを入れたことをレンダリングする
		_mBallUI.changeBallUI(number, false);
		
		// クリアしたボールの番号を記憶しておく
		_clearBallList.Add(number);
		
		// ボールの情報を消す
		GameBallInfoManager.Instance.removeBall(tBall);
	}

	// クリアしたボールの数を取得
	public int getClearBallListCount() {
		return _clearBallList.Count;
	}
	
	// クリアしたボールの情報を削除
	public void initClearBallList() {
		_clearBallList.Clear();
	}

	// 引数のナンバーが入っているか
	public bool hasClearBall(int number) {
		for(int i = 0; i < _clearBallList.Count; i++) {
			if(number == _clearBallList[i]) {
				return true;
			}
		}
		return false;
	}

	// クリアしたナンバーを求める
	public int getClearBall(int index) {
		return _clearBallList[index];
	}
}
