/*
 * Picks the clear-message sprite for the eyecatch from the turn detector's ClearKind and tells the
 * player name label whether to invert.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameClearEyeacatchChanger : BaseEyecatchChanger {
	// クリアメッセージ
	[SerializeField] private List<Sprite> _clearMessageList;
	[SerializeField] private Image _clearMessageImage;
	[SerializeField] private GameTurnChangeDetector _detectTurnChange;
	[SerializeField] private GameChangePlayerNameLabel _labelChange;
	
	protected override void changeEyecatchMessage() {
		int messageIndex = getClearMessage();
		_clearMessageImage.sprite = _clearMessageList[messageIndex];
		// プレイヤー名を変える瞬間はプレイヤーではないので反転から(下から)呼ばれた場合に変更する
		// 通常ならクリアした番号がプレイヤーになる
		// 番号違い4っつは違うターンで表示される理由のあてはめ
		bool isInversion = true;
		// Indices 0 to 3 invert the label and 4 and 5 do not. For example, EIGHT_POCKET gives
		// index 4, so isInversion is false.
		if(messageIndex >= 4) {
			isInversion = false;
		}
		_labelChange.changeLabel(isInversion);
	}

	/// <summary>
	/// Returns an index into _clearMessageList, so the sprites must be in this order. Any unlisted
	/// kind falls back to 0.
	/// </summary>
	private int getClearMessage() {
		ConstData.CLEAR_KIND clearKind = _detectTurnChange.ClearKind;
		if(clearKind == ConstData.CLEAR_KIND.COMMON_THREE_FOUL) return 0;
		if(clearKind == ConstData.CLEAR_KIND.EIGHT_ANOTHER_POCKET) return 1;
		if(clearKind == ConstData.CLEAR_KIND.EIGHT_GROUP_YIET) return 2;
		if(clearKind == ConstData.CLEAR_KIND.EIGHT_SAME_TIMING_POCKET) return 3;
		if(clearKind == ConstData.CLEAR_KIND.EIGHT_POCKET) return 4;
		if(clearKind == ConstData.CLEAR_KIND.NINE_POCKET) return 5;
		return 0;
	}
}
