/*
 * Holds the chosen pocket index, with -1 meaning none. On confirm it shows only that pocket's
 * image, hides the picker and message, and moves the game into the SHOT state.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDecideHole : MonoBehaviour {
	[SerializeField] private List<GameObject> _holeImageList;
	[SerializeField] private GameObject _messageObj;
	
	// 決定したポケットの番号
	private int _decideHole = -1;

	public int DecideHole {
		get { return _decideHole; }
		set { _decideHole = value; }
	}

	public void clickDecideButton() {
		// ポケットの番号が選択されていない場合
		if(_decideHole < 0) return;
		
		// 選択しているポケットを表示
		for(int i = 0; i < _holeImageList.Count; i++) {
			_holeImageList[i].SetActive(false);
		}
		// DecideHole indexes _holeImageList directly, so it must be less than the list's count.
		_holeImageList[_decideHole].SetActive(true);
		
		// ポケット選択ボタンを非表示
		gameObject.SetActive(false);
		_messageObj.SetActive(false);
		GameState.Instance.changeState(GameState.STATE.SHOT);
	}
}
