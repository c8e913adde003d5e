/*
 * Chooses the player-name label sprite from a four-entry list, using the current turn and the
 * stored opponent-strength setting, and shows it on a UI image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//ターン変更用ラベル変更クラス
public class GameChangePlayerNameLabel : MonoBehaviour
{
    [SerializeField]
    private List<Sprite> _nameLabelList;
    [SerializeField]
    private GameTurnChangeDetector _detectChange;
    [SerializeField]
    private Image _image;

    //reverseで逆変更をするかを切り替え
    //8ボールの表示用の場合、ダブルスの場合待ち時間を考慮して逆方向で自動変更をしている
    public void changeLabel(bool reverse)
    {
        bool tmpChange = _detectChange.Turn;
        // With reverse true the label shows the other side from the detector's turn. The index is
        // the turn part (0 when true, 1 when false) plus 2 for doubles. For example, turn true,
        // reverse true and doubles gives 1 + 2 = 3, so the list needs four sprites when doubles is
        // used.
        tmpChange = reverse ? !tmpChange : tmpChange;
        int tmpStrong = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG);
        int doubles = 0;
        if (tmpChange)
        {
            doubles = 0;
        }
        else
        {
            doubles = 1;
        }
        int change = 0;
        if (tmpStrong == (int)ConstData.ENEMY_STRONG.DOUBLE)
        {
            change = 2;
        }
        else
        {
            change = 0;
        }
        _image.sprite = _nameLabelList[doubles + change];
    }
}
