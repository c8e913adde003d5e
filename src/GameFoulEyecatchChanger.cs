/*
 * Picks the foul-message sprite for the eyecatch from the turn detector's FoulKind and always asks
 * the player name label to invert.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameFoulEyecatchChanger : BaseEyecatchChanger {
	// ファウルメッセージ
	[SerializeField] private List<Sprite> _foulMessageList;
	[SerializeField] private Image _foulMessageImage;
	
	[SerializeField] private GameTurnChangeDetector _detectTurnChange;
	[SerializeField] private GameChangePlayerNameLabel _labelChange;

	protected override void changeEyecatchMessage() {
		int messageIndex = getFoulMessage();
		_foulMessageImage.sprite = _foulMessageList[messageIndex];
		_labelChange.changeLabel(true);
	}

	/// <summary>
	/// Returns an index from 0 to 5 into _foulMessageList, so the sprites must be in this order.
	/// Unlisted kinds fall back to index 0, the cue-ball pocket slot.
	/// </summary>
	private int getFoulMessage() {
		ConstData.FOUL_KIND foulKind = _detectTurnChange.FoulKind;
		if(foulKind == ConstData.FOUL_KIND.COMMON_POCKET_CUEBALL) return 0;
		if(foulKind == ConstData.FOUL_KIND.COMMON_BREAK_FOUL) return 1;
		if(foulKind == ConstData.FOUL_KIND.COMMON_NO_HIT) return 2;
		if(foulKind == ConstData.FOUL_KIND.COMMON_NO_HIT_CUSION) return 3;
		if(foulKind == ConstData.FOUL_KIND.NINE_NO_HIT_MIN) return 4;
		if(foulKind == ConstData.FOUL_KIND.EIGHT_NO_HIT_GROUP) return 5;
		return 0;
	}
}
