/*
 * Resets per-shot state every time its GameObject is enabled. It re-arms the cue ball's first-hit
 * record, clears each ball's bumper flag, marks which balls are legal targets, and empties the
 * clear area and each pocket's list of dropped numbers. isRightTargetBall decides legality from
 * the game mode stored in PlayerPrefs. In nine-ball, only the lowest numbered ball is legal; in
 * eight-ball, the balls of the player's group are legal, or the 8 once that group is empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 手球を打った開始処理.
/// </summary>
public class GameBallShotInit : MonoBehaviour
{
    [SerializeField]
    private GameBallClearArea _clearArea;

    [SerializeField]
    private GameRemainEightBallUIManager _uiEight;

    [SerializeField]
    private List<GameStageGoal> _goalList;

    public GameBallShotInit()
    {
    }

    private void OnEnable()
    {
        initShotBall();
    }

    /// <summary>
    /// ショットボール開始の初期化.
    /// </summary>
    private void initShotBall()
    {
        // キューボール初期化.
        CueBall cueScript = GameBallInfoManager.Instance.CueBall.GetComponent<CueBall>();
        if (cueScript)
        {
            // The CueBall setter ignores the value and always resets the number to 0.
            cueScript.CollisionNumber = 0;
        }

        // 盤上の球の.
        int maxNumber = GameBallInfoManager.Instance.getBallCount();
        for (int i = 0; i < maxNumber; i++)
        {
            Ball b = GameBallInfoManager.Instance.searchBallByIndex(i);
            b.CollisionBumper = false;
            // The cue ball (number 0) is never marked legal, because searchMinBallNumber and
            // getGroupBallNumberList both skip numbers of 0 or less.
            b.EnableBall = isRightTargetBall(b.BallNumber);
        }

        // 汎用球と手球以外のクリア球を消して空にする.
        _clearArea.initClearBallList();
        // ポケットごとの落ちた球も空にする.
        _goalList.ForEach(goal => goal.GoalNumberList.Clear());
    }

    /// <summary>
    /// 狙うべきボールかどうか.
    /// <br/>
    /// ナインは今盤上に配置している最小の番号のボールを判定.
    /// </summary>
    /// <returns><c>true</c>, if right ball was ised, <c>false</c> otherwise.</returns>
    /// <param name="number">Number.</param>
    public bool isRightTargetBall(int number)
    {
        int mode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
        if (mode == (int)ConstData.GAME_MODE.MODE_NINEBALL)
        {
            // searchMinBallNumber returns 999 when no numbered ball remains, so no ball matches in
            // that case.
            int row = GameBallInfoManager.Instance.searchMinBallNumber();
            if (row == number)
            {
                return true;
            }
        }
        else if (mode == (int)ConstData.GAME_MODE.MODE_EIGHTBALL)
        {
            if(_uiEight.PlayerLowBall == 0)
            {
                // グループ未決定
                return false;
            }

            bool kind = _uiEight.isLowerGroup();
            // Groups hold the numbers on the table below (lower) or above the number stored under
            // DATAKEY_INT_GAME_CLEAR_BALL_NUMBER. For example, a stored 8 makes the lower group
            // whichever of 1–7 remain, and the stored number itself is in neither group.
            List<int> list = GameBallInfoManager.Instance.getGroupBallNumberList(kind);

            // The 8 becomes legal only when the group list is empty, meaning none of the group's
            // balls remain in the ball list.
            if(list.Count <= 0 && number == 8)
            {
                return true;
            }

            for(int i = 0; i < list.Count; i++)
            {
                if(list[i] == number)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
