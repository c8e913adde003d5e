/*
 * Decides how a nine-ball shot ends and keeps the foul or win reason for updateFoulState and
 * updateClearState to return after changeTurn. Both break and later shots end with the shared
 * pocket rules: a pocketed cue ball outranks a pocketed 9, which outranks any other pocketed ball.
 */
using UnityEngine;

public class GameNineTurnChangeDetector : MonoBehaviour
{
    [SerializeField] GameCommonTurnChangeDetector _commonTurn;
    [SerializeField] GameCommonFoulDetector _commonFoul;
    [SerializeField] GameNineFoulDetector _nineFoul;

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
            tKind = detectNextTurn();
        }

        Debug.Log("ターン終了時の:"+tKind);
        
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
        // Only CLEAR carries a reason here, since this detector never returns FAILED.
        if ( turnKind != ConstData.TURN_KIND.CLEAR )
        {
            return ConstData.CLEAR_KIND.NONE;
        }
        
        return _clearStateKeep;
    }

    public ConstData.FIELD_STATE changeBreakShotState(ConstData.FOUL_KIND foulKind, ConstData.FIELD_STATE field)
    {
        if ( field == ConstData.FIELD_STATE.BREAKSHOT )
        {
            // Nine-ball has no open table, so the break leads straight to DEFAULT.
            return ConstData.FIELD_STATE.DEFAULT;
        }
        
        return field;
    }

    ConstData.TURN_KIND detectNextTurnInBreakShot()
    {
        //ファール
        if ( _commonFoul.isBreakShotFoul() && !_nineFoul.isFallBall() )
        {
            _foulStateKeep = ConstData.FOUL_KIND.COMMON_BREAK_FOUL;
            
            return ConstData.TURN_KIND.FOUL;
        }

        ConstData.TURN_KIND tKind = detectCommonNextTurn();
        return ( tKind == ConstData.TURN_KIND.NONE ) ? ConstData.TURN_KIND.TURN_CHANGE : tKind;
    }

    /// <summary>
    /// Contact fouls are checked before pocket results, so a 9 pocketed after a wrong contact is a
    /// foul, not a win. The no-cushion foul counts only when nothing fell.
    /// </summary>
    ConstData.TURN_KIND detectNextTurn()
    {
        int fl = _nineFoul.isNoHitFoul();

        if ( fl > 0 )
        {
            _foulStateKeep = (fl==1) ? ConstData.FOUL_KIND.COMMON_NO_HIT : ConstData.FOUL_KIND.NINE_NO_HIT_MIN;
            return ConstData.TURN_KIND.FOUL;
        }
        
        ConstData.TURN_KIND tKind = detectCommonNextTurn();

        if ( _commonFoul.isNoCushionFoul() && tKind == ConstData.TURN_KIND.NONE )
        {
            _foulStateKeep = ConstData.FOUL_KIND.COMMON_NO_HIT_CUSION;
            return ConstData.TURN_KIND.FOUL;
        }
        
        return ( tKind == ConstData.TURN_KIND.NONE ) ? ConstData.TURN_KIND.TURN_CHANGE : tKind;
    }

    ConstData.TURN_KIND detectCommonNextTurn()
    {
        if ( _commonTurn.isPocketBall( (int)ConstData.BALL_KIND.CUE ) )
        {
            _foulStateKeep = ConstData.FOUL_KIND.COMMON_POCKET_CUEBALL;
            return ConstData.TURN_KIND.FOUL;
        }
        else if ( _commonTurn.isPocketBall( (int)ConstData.BALL_KIND.NINE ) )
        {
            _clearStateKeep = ConstData.CLEAR_KIND.NINE_POCKET;
            return ConstData.TURN_KIND.CLEAR;
        }
        else if ( _commonTurn.isExistPocketBall() )
        {
            return ConstData.TURN_KIND.CONTINUE;
        }
        
        return ConstData.TURN_KIND.NONE;
    }
}
