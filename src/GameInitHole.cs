/*
 * On enable, resets the chosen pocket to -1, hides every pocket image, then disables itself, so
 * each activation works as a one-shot reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInitHole : MonoBehaviour {
	[SerializeField] private GameDecideHole _decideHole;
	[SerializeField] private List<GameObject> _holeImageList;

	private void OnEnable() {
		Debug.Log("Holeを初期化");
		// 選択したポケットを初期化
		_decideHole.DecideHole = -1;
		for(int i = 0; i < _holeImageList.Count; i++) {
			_holeImageList[i].SetActive(false);
		}
		gameObject.SetActive(false);
	}
}
