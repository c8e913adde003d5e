/*
 * Activates the result object once the clear eyecatch's fade ends.
 */
using UnityEngine;

public class GameClearEyecatch : BaseEyecatch {
	// 結果発表へ
	[SerializeField] private GameObject _resultManager;

	protected override void endFadeEyecatch() {
		_resultManager.SetActive(true);
	}
}
