/*
 * Runs once per shot each time it is enabled. The stored game mode picks the nine- or eight-ball
 * detector, which supplies the turn result, its reasons and the next field state. The shared
 * consequences follow: foul counts, turn swap, free cue ball and foul markers. A coroutine sets
 * the next GameState phase one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTurnChangeDetector : MonoBehaviour {
    [SerializeField] GameNineTurnChangeDetector _nineTurnChange;
    [SerializeField] GameEightTurnChangeDetector _eightTurnChange;
    [SerializeField] List<GameObject> _playerFoulOnList;
    [SerializeField] List<GameObject> _enemyFoulOnList;
    
    /// <summary>
    /// Carries over between shots; it can be set through FieldState and is advanced by the mode
    /// detectors after each shot.
    /// </summary>
    ConstData.FIELD_STATE _fieldState;
    ConstData.TURN_KIND _turnKind;
    ConstData.FOUL_KIND _foulKind;
    ConstData.CLEAR_KIND _clearKind;

    /// <summary>
    /// True on the player's turn, false on the opponent's.
    /// </summary>
    bool _turn = true;
    int _playerFoulNum;
    int _enemyFoulNum;


    void OnEnable()
    {
        //今何ゲーム?
        int val = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);

        //Nineball
        if ( val == (int)ConstData.GAME_MODE.MODE_NINEBALL )
        {
            _turnKind = _nineTurnChange.changeTurn(_fieldState);
            _foulKind = _nineTurnChange.updateFoulState(_turnKind);
            _clearKind = _nineTurnChange.updateClearState(_turnKind);
            _fieldState = _nineTurnChange.changeBreakShotState(_foulKind,_fieldState);
        }
        //Eightball
        else if ( val == (int)ConstData.GAME_MODE.MODE_EIGHTBALL )
        {
            _turnKind = _eightTurnChange.changeTurn(_fieldState);
            _foulKind = _eightTurnChange.updateFoulState(_turnKind);
            _clearKind = _eightTurnChange.updateClearState(_turnKind);
            _fieldState = _eightTurnChange.changeBreakShotState(_foulKind,_fieldState);
        }
        
        // Order matters: foul counting reads _turn as the shooter's side before changeTurn flips
        // it.
        _turnKind = updateFoulNum(_turnKind);
        changeTurn(_turnKind);
        changeCueFreeBallState(_turnKind);
        updateFoulImage();
        
        // A lost game ends the match with the turn passed to the shooter's opponent, matching the
        // three-foul case.
        if ( _turnKind == ConstData.TURN_KIND.FAILED )
        {
            _turn = !_turn;
            _turnKind = ConstData.TURN_KIND.CLEAR;
        }

        StartCoroutine( coroutineChangeState(_turnKind) );
    }
    
    ConstData.TURN_KIND updateFoulNum(ConstData.TURN_KIND turnKind)
    {
        //ファール判定
        if ( _turnKind == ConstData.TURN_KIND.FOUL )
        {
            if ( _turn )
            {
                _playerFoulNum += 1;
            }
            else
            {
                _enemyFoulNum += 1;
            }

            Debug.Log("ファール追加:P:"+_playerFoulNum+" E:"+_enemyFoulNum+" ファール:"+_foulKind);
        }
        //ファールなしならファール数リセット
        else
        {
            if ( _turn )
            {
                _playerFoulNum = 0;
            }
            else
            {
                _enemyFoulNum = 0;
            }
        }

        // Three fouls by either side end the match: a count of 2 plus this foul makes 3, the turn
        // passes to the other side, and CLEAR replaces the result.
        if ( _playerFoulNum >= 3 || _enemyFoulNum >= 3 )
        {
            _turn = !_turn;
            _clearKind = ConstData.CLEAR_KIND.COMMON_THREE_FOUL;
            
            return ConstData.TURN_KIND.CLEAR;
        }

        return turnKind;
    }
    

    void changeTurn(ConstData.TURN_KIND turnKind)
    {
        if ( turnKind == ConstData.TURN_KIND.FOUL || turnKind == ConstData.TURN_KIND.TURN_CHANGE )
        {
            _turn = !_turn;
        }
    }

    void changeCueFreeBallState(ConstData.TURN_KIND turnKind)
    {
        GameObject cue = GameBallInfoManager.Instance.CueBall;
        
        if ( !cue )
        {
            return;
        }

        CueBall cueBall = cue.GetComponent<CueBall>();
        
        if ( !cueBall )
        {
            return;
        }

        // Only a foul gives a free cue ball; every other result clears it.
        if ( turnKind == ConstData.TURN_KIND.FOUL )
        {
            cueBall.FreeBall = true;
        }
        else
        {
            cueBall.FreeBall = false;
        }
    }

    IEnumerator coroutineChangeState(ConstData.TURN_KIND turnKind)
    {
        // Waits one frame before changing phase.
        yield return null;
        
        if ( turnKind == ConstData.TURN_KIND.CLEAR )
        {
            GameState.Instance.changeState( GameState.STATE.CLEAR );
        }
        else if ( turnKind == ConstData.TURN_KIND.FOUL )
        {
            GameState.Instance.changeState( GameState.STATE.FOUL_EYECATCH );
        }
        else
        {
            GameState.Instance.changeState( GameState.STATE.TURN_CHANGE_UI );
        }
    }
    
    /// <summary>
    /// Marker i is shown when i is below the count; with 2 fouls, markers 0 and 1 are on and the
    /// rest are off.
    /// </summary>
    void updateFoulImage()
    {
        for ( int i=0; i<_playerFoulOnList.Count; i++ )
        {
            bool fl = false;
            
            if ( i < _playerFoulNum )
            {
                fl = true;
            }
            
            _playerFoulOnList[i].SetActive(fl);
        }

        for ( int i=0; i<_enemyFoulOnList.Count; i++ )
        {
            bool fl = false;
            
            if ( i < _enemyFoulNum )
            {
                fl = true;
            }
            
            _enemyFoulOnList[i].SetActive(fl);
        }
    }

    public bool Turn
    {
        get
        {
            return _turn;
        }
    }

    public ConstData.FIELD_STATE FieldState
    {
        set
        {
            _fieldState = value;
        }
        get
        {
            return _fieldState;
        }
    }

    public ConstData.TURN_KIND TurnKind
    {
        get
        {
            return _turnKind;
        }
    }

    public ConstData.FOUL_KIND FoulKind
    {
        get
        {
            return _foulKind;
        }
    }

    public ConstData.CLEAR_KIND ClearKind
    {
        get
        {
            return _clearKind;
        }
    }

}
