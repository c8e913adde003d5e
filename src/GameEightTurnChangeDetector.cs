/*
 * Decides how an eight-ball shot ends. changeTurn resets two kept reasons, runs either the break
 * rules or the normal rules, and records the foul or game-ending reason as it goes.
 * updateFoulState and updateClearState return those reasons only for the matching turn kind, so
 * they must be called after changeTurn for the same shot. changeBreakShotState moves the field
 * from BREAKSHOT to OPEN, then from OPEN to DEFAULT once the shooter's low or high group is known.
 */
using UnityEngine;

public class GameEightTurnChangeDetector : MonoBehaviour
{
    [SerializeField] GameCommonTurnChangeDetector _commonTurn;
    [SerializeField] GameCommonFoulDetector _commonFoul;
    [SerializeField] GameEightFoulDetector _eightFoul;
    [SerializeField] GameRemainEightBallUIManager _uiEightBall;

    /// <summary>
    /// Reasons kept between changeTurn and the update calls; changeTurn resets them at its start.
    /// </summary>
    ConstData.FOUL_KIND _foulStateKeep;
    ConstData.CLEAR_KIND _clearStateKeep;

    public ConstData.TURN_KIND changeTurn(ConstData.FIELD_STATE field)
    {
        ConstData.TURN_KIND tKind = ConstData.TURN_KIND.NONE;

        _foulStateKeep = ConstData.FOUL_KIND.NONE;
        _clearStateKeep = ConstData.CLEAR_KIND.NONE;

        if ( field == ConstData.FIELD_STATE.BREAKSHOT )
        {
            tKind = detectNextTurnInBreakShot();
        }
        else
        {
            tKind = detectNextTurn(field);
        }
        
        return tKind;
    }

    public ConstData.FOUL_KIND updateFoulState( ConstData.TURN_KIND turnKind )
    {
        if ( turnKind != ConstData.TURN_KIND.FOUL )
        {
            return ConstData.FOUL_KIND.NONE;
        }
        
        return _foulStateKeep;
    }

    public ConstData.CLEAR_KIND updateClearState(ConstData.TURN_KIND turnKind)
    {
        // FAILED also carries a reason, because losing through the 8 ball ends the match just as
        // CLEAR does.
        if ( turnKind != ConstData.TURN_KIND.FAILED &&
             turnKind != ConstData.TURN_KIND.CLEAR )
        {
            return ConstData.CLEAR_KIND.NONE;
        }
        
        return _clearStateKeep;
    }

    public ConstData.FIELD_STATE changeBreakShotState(ConstData.FOUL_KIND foulKind, ConstData.FIELD_STATE field)
    {
        // After the break the table is always open, whatever happened on the shot.
        if ( field == ConstData.FIELD_STATE.BREAKSHOT )
        {
            return ConstData.FIELD_STATE.OPEN;
        }

        //プレイヤーグループ決定した
        if ( field == ConstData.FIELD_STATE.OPEN )
        {
            if ( _uiEightBall.PlayerLowBall != 0 )
            {
                return ConstData.FIELD_STATE.DEFAULT;
            }
        }
        
        return field;
    }

    ConstData.TURN_KIND detectNextTurnInBreakShot()
    {
        //ファール
        if ( _commonFoul.isBreakShotFoul() )
        {
            _foulStateKeep = ConstData.FOUL_KIND.COMMON_BREAK_FOUL;
            
            return ConstData.TURN_KIND.FOUL;
        }

        ConstData.TURN_KIND tKind = detectCommonNextTurn();
        // NONE, meaning nothing fell, becomes a plain turn change. Any other pocketed ball
        // continues the turn, and a pocketed cue ball is a foul.
        return ( tKind == ConstData.TURN_KIND.NONE ) ? ConstData.TURN_KIND.TURN_CHANGE : tKind;
    }

    /// <summary>
    /// Order matters: an 8-ball result outranks every foul, a contact foul outranks a pocketed cue
    /// ball, and the no-cushion foul applies only when nothing fell.
    /// </summary>
    ConstData.TURN_KIND detectNextTurn(ConstData.FIELD_STATE field)
    {
        ConstData.TURN_KIND tKind = detectEightBall(field);

        if ( tKind != ConstData.TURN_KIND.NONE )
        {
            return tKind;
        }

        int fl = _eightFoul.isNoHitGroupBallFoul();

        if ( fl > 0 )
        {
            _foulStateKeep = (fl==1) ? ConstData.FOUL_KIND.COMMON_NO_HIT : ConstData.FOUL_KIND.EIGHT_NO_HIT_GROUP;
            return ConstData.TURN_KIND.FOUL;
        }
        
        tKind = detectCommonNextTurn();

        if ( _commonFoul.isNoCushionFoul() && tKind == ConstData.TURN_KIND.NONE )
        {
            _foulStateKeep = ConstData.FOUL_KIND.COMMON_NO_HIT_CUSION;
            return ConstData.TURN_KIND.FOUL;
        }

        return ( tKind == ConstData.TURN_KIND.NONE ) ? ConstData.TURN_KIND.TURN_CHANGE : tKind;
    }

    //8（エイト）玉
    ConstData.TURN_KIND detectEightBall(ConstData.FIELD_STATE field)
    {
        // NONE unless the 8 fell on this shot.
        if ( !_commonTurn.isPocketBall( (int)ConstData.BALL_KIND.EIGHT ) )
        {
            return ConstData.TURN_KIND.NONE;
        }

        Debug.Log("detectEightBall");

        //オープンテーブル
        if ( field == ConstData.FIELD_STATE.OPEN )
        {
            // Pocketing the 8 on an open table loses the game.
            _clearStateKeep = ConstData.CLEAR_KIND.EIGHT_GROUP_YIET;
            return ConstData.TURN_KIND.FAILED;
        }
        else if ( field == ConstData.FIELD_STATE.DEFAULT )
        {
            // With other balls down alongside the 8, three losing cases are checked first: group
            // balls still on the table, a group ball falling with it, or the cue ball falling with
            // it.
            if ( _commonTurn.getPocketBallCount() > 1 )
            {
                //自分グループの球が残っている
                if ( _eightFoul.isAnyMoreGroupBall() )
                {
                    _clearStateKeep = ConstData.CLEAR_KIND.EIGHT_GROUP_YIET;
                    return ConstData.TURN_KIND.FAILED;
                }
                
                //自分グループの玉で落とし込む
                if ( _eightFoul.isPocketBallMyGroup() )
                {
                    _clearStateKeep = ConstData.CLEAR_KIND.EIGHT_GROUP_YIET;
                    return ConstData.TURN_KIND.FAILED;
                }

                //同時に落とし込む
                if ( _commonTurn.isPocketBall( (int)ConstData.BALL_KIND.CUE ) )
                {
                    _clearStateKeep = ConstData.CLEAR_KIND.EIGHT_SAME_TIMING_POCKET;
                    return ConstData.TURN_KIND.FAILED; 
                }
            }
            
            //無条件8番玉終了
            if ( _eightFoul.isAnyMoreGroupBall() )
            {
                _clearStateKeep = ConstData.CLEAR_KIND.EIGHT_GROUP_YIET;
                return ConstData.TURN_KIND.FAILED;
            }
            
            //予告ポケット以外の場所に落とした
            if ( !_eightFoul.isSelectHoleSameFall( (int)ConstData.BALL_KIND.EIGHT ) )
            {
                _clearStateKeep = ConstData.CLEAR_KIND.EIGHT_ANOTHER_POCKET;
                return ConstData.TURN_KIND.FAILED;             
            }

            //自分グループの球が落ちてます
            _clearStateKeep = ConstData.CLEAR_KIND.EIGHT_POCKET;
            return ConstData.TURN_KIND.CLEAR;
        }

        // In any other field state, a pocketed 8 is left to the rules below.
        return ConstData.TURN_KIND.NONE;
    }

    ConstData.TURN_KIND detectCommonNextTurn()
    {
        // A pocketed cue ball outranks every other pocketed ball.
        if ( _commonTurn.isPocketBall( (int)ConstData.BALL_KIND.CUE ) )
        {
            _foulStateKeep = ConstData.FOUL_KIND.COMMON_POCKET_CUEBALL;
            return ConstData.TURN_KIND.FOUL;
        }
        else if ( _commonTurn.isExistPocketBall() )
        {
            return ConstData.TURN_KIND.CONTINUE;
        }
        
        return ConstData.TURN_KIND.NONE;
    }
}
