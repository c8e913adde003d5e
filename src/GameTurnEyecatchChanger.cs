/*
 * Refreshes the player name label for the current turn when the turn eyecatch message changes, and
 * holds a helper that works out a turn sprite index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//ターン開始時のアイキャッチの変更を行うクラス
public class GameTurnEyecatchChanger : BaseEyecatchChanger
{
    [SerializeField]
    private List<Sprite> _turnMessageList;//ターンのアイキャッチ画像のリスト
    [SerializeField]
    private Image _turnMessageImage;//表示する画像
    [SerializeField]
    private GameTurnChangeDetector _detectTurnChange;
    [SerializeField]
    private GameChangePlayerNameLabel _labelChange;

    //アイキャッチの変更
    protected override void changeEyecatchMessage()
    {
        // Passing false keeps the label on the current turn rather than the opposite side.
        _labelChange.changeLabel(false);
    }

    //リストから持ってくる数値は、ダブルスだったら順番が変更されるので
    private int getTurnMessage()
    {
        int strong = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG);
        int turn = 0;

        // Same index rule as the name label: 0 for turn true, 1 for turn false, plus 2 for
        // doubles. For example, turn false in doubles gives 3.
        if (_detectTurnChange.Turn == false)
        {
            turn = 1;
        }

        int shift = 0;

        if (strong == (int)ConstData.ENEMY_STRONG.DOUBLE)
        {
            shift = 2;
        }

        return turn + shift;
    }
}
