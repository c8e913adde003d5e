/*
 * Judges eight-ball contact fouls and the shooter's-group checks used when the 8 falls. The group
 * comes from the UI manager's isLowerGroup, and the balls that fell come from the clear area. A
 * contact counts as legal if the touched ball is still in the group list or fell on this same
 * shot. The turn detector calls isNoHitGroupBallFoul on every non-break shot, and the other public
 * checks only when the 8 ball was pocketed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEightFoulDetector : MonoBehaviour {
    [SerializeField] GameBallClearArea _clearArea;
    [SerializeField] GameRemainEightBallUIManager _mEightUI;
    [SerializeField] GameTurnChangeDetector _turnChange;
    [SerializeField] GameDecideHole _decideHole;
    [SerializeField] List<GameStageGoal> _goalList;

    /// <summary>
    /// Returns 0 for no foul or a missing cue ball, 1 when the cue ball touched nothing, and 2 when
    /// the ball in CollisionNumber is not the shooter's. Outside the DEFAULT field state it never
    /// reports a foul.
    /// </summary>
    public int isNoHitGroupBallFoul()
    {
        if ( _turnChange.FieldState != ConstData.FIELD_STATE.DEFAULT )
        {
            return 0;
        }

        GameObject cue = GameBallInfoManager.Instance.CueBall;

        if ( !cue )
        {
            Debug.Log("キューがない!");
            return 0;
        }

        CueBall cueBall = cue.GetComponent<CueBall>();

        if ( !cueBall )
        {
            return 0;
        }

        int colNum = cueBall.CollisionNumber;
        Debug.Log("キューのぶつかり番号:"+colNum);
        //何も当たらなかった時
        if ( colNum <= 0 )
        {
            return 1;
        }

        if ( isHitMyGroupByRemainBall(colNum) )
        {
            return 0;
        }

        if ( isHitMyGroupByClearBall(colNum) )
        {
            return 0;
        }

        return 2;
    }

    public bool isAnyMoreGroupBall()
    {
        List<int> gpList = GameBallInfoManager.Instance.getGroupBallNumberList(_mEightUI.isLowerGroup());
        // Remove drops the first 0 entry if one exists, so it is not counted as a group ball.
        gpList.Remove(0);
        
        if ( gpList.Count <= 0 )
        {
            return false;
        }

        return true;
    }

    bool isHitMyGroupByRemainBall(int colNum)
    {
        List<int> gpList = GameBallInfoManager.Instance.getGroupBallNumberList(_mEightUI.isLowerGroup());
        
        //自分グループのボールがなくなってからの1ショット目のとき
        if ( gpList.Count <= 0 && colNum == 8 )
        {
            return true;
        }

        for ( int i=0; i<gpList.Count; i++ )
        {
            if ( colNum == gpList[i])
            {
                return true;
            }
        }

        return false;
    }

    bool isHitMyGroupByClearBall(int colNum)
    {
        List<int> gpList = GameBallInfoManager.Instance.getGroupBallNumberList(_mEightUI.isLowerGroup());
        // Stored dividing number between groups. A fallen ball counts for the high group only
        // above it and for the low group only below it, so a ball equal to it counts for neither.
        int clearBorder = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER);
        
        for ( int i=0; i<_clearArea.getClearBallListCount(); i++ )
        {
            int clearNum = _clearArea.getClearBall(i);

            if ( clearNum <= 0 )
            {
                continue;
            }

            //自分グループのボールがなくなってからの1ショット目のとき
            if ( gpList.Count <= 0 && clearNum == 8 )
            {
                return true;
            }
            
            if ( colNum == clearNum )
            {
                if ( clearNum > clearBorder && !_mEightUI.isLowerGroup() )
                {
                    return true;
                }

                if ( clearNum < clearBorder && _mEightUI.isLowerGroup() )
                {
                    return true;
                }
                
                // The touched ball fell but belongs to the other group, so the search stops.
                break;
            }
        }

        return false;
    }

    public bool isSelectHoleSameFall(int number)
    {
        // Index stored when a pocket was named; it is used directly as an index into _goalList.
        int selHole = _decideHole.DecideHole;
        Debug.Log("selHole:"+selHole);

        List<int> goalList = _goalList[selHole].GoalNumberList;
        
        for ( int i=0; i<goalList.Count; i++ )
        {
            Debug.Log("i:"+i+" SelectHoleSamefall:"+goalList[i]);
            
            if ( goalList[i] == number )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True if any ball that fell belongs to the shooter's group, split at 8 rather than at the
    /// stored clear border.
    /// </summary>
    public bool isPocketBallMyGroup()
    {
        bool isLowGroup = _mEightUI.isLowerGroup();
        int cnt = _clearArea.getClearBallListCount();
        
        for ( int i=0; i<cnt; i++ )
        {
            int num = _clearArea.getClearBall( i );

            if ( num <= 0 )
            {
                continue;
            }

            if ( isLowGroup && num < 8 )
            {
                return true;
            }

            if ( !isLowGroup && num > 8 )
            {
                return true;
            }
        }

        return false;
    }
}
