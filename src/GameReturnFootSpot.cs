/*
 * When enabled, decides whether the ball number stored under DATAKEY_INT_GAME_CLEAR_BALL_NUMBER
 * goes back on the table. In nine-ball this happens when the turn ended in a foul, and in
 * eight-ball when the field state is anything other than DEFAULT. The ball is re-created only if
 * the clear area holds that number. GameBallCreator then places it at the parent's origin, and the
 * remaining-ball UI is updated for that number.
 */
using UnityEngine;

/// <summary>
/// フットスポットの復帰処理.
/// </summary>
public class GameReturnFootSpot : MonoBehaviour
{
    [SerializeField]
    private GameTurnChangeDetector _turnChange;

    [SerializeField]
    private GameBallClearArea _clearArea;

    [SerializeField]
    private GameBallCreator _ballCreator;

    [SerializeField]
    private GameRemainBallUIManager _mBallUI;

    public GameReturnFootSpot()
    {
    }

    private void OnEnable()
    {
        int mode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
        int cnum = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER);
        
        bool revive = false;
        Debug.Log("clearBall;" + cnum + " ファール:" + _turnChange.TurnKind);

        // Only the current mode's rule is consulted; in any other mode nothing is revived.
        if (mode == (int)ConstData.GAME_MODE.MODE_NINEBALL && isReviveNineBall() == true)
        {
            revive = true;
        }
        else if (mode == (int)ConstData.GAME_MODE.MODE_EIGHTBALL && isReviveEightBall() == true)
        {
            revive = true;
        }

        if (revive == true)
        {
            reviveClearBall(cnum);
        }
    }

    /// <summary>
    /// 9ボールで復活可能かどうか.
    /// </summary>
    /// <returns><c>true</c>, if revive nine ball was ised, <c>false</c> otherwise.</returns>
    private bool isReviveNineBall()
    {
        // ナインはファール時のみ復活.
        if (_turnChange.TurnKind == ConstData.TURN_KIND.FOUL)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// エイトボールで復活可能かどうか。
    /// </summary>
    /// <returns><c>true</c>, if revive eight ball was ised, <c>false</c> otherwise.</returns>
    private bool isReviveEightBall()
    {
        // フィールド状態が初期以外.
        if (_turnChange.FieldState != ConstData.FIELD_STATE.DEFAULT)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// ボールの復活処理
    /// </summary>
    /// <param name="clearBall">Clear ball number.</param>
    private void reviveClearBall(int clearBall)
    {
        // Without this check, a number that is not in the clear area would still be instantiated.
        if (_clearArea.hasClearBall(clearBall) == true)
        {
            _ballCreator.revivalBall(clearBall);
            _mBallUI.changeBallUI(clearBall, true);
        }
    }
}
