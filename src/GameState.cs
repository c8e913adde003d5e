/*
 * Holds the match's current phase in a scene singleton. Switching phase finds the GameSingleState
 * entry whose State matches and calls changeVisibleObject on that entry's VisibleObject component.
 * Start enters READY.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameState : MonoBehaviour {
    public enum STATE
    {
        NONE,
        READY,          //打球準備
        SELECT_HOLE,    //打撃前狙いを定める
        SHOT,           //位置決め
        MOVE_BALL,      //ボール移動中
        TURN_CHANGE,    //ターン交代
        FOUL_EYECATCH,  //ファウル表記
        TURN_CHANGE_UI, //ターン交代表記
        CLEAR,          //終試合
        TURN_EYECATCH,  //ターン表記
    };

    static GameState _instance;
    [SerializeField] List<GameSingleState> _stateList;
    STATE _state;

	/// <summary>
	/// Found lazily with FindObjectOfType on first access; logs an error and returns null when the
	/// scene has none.
	/// </summary>
	public static GameState Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(GameState)) as GameState;
				if (_instance == null)
				{
					Debug.LogError(typeof(GameState) + "is nothing");
				}
			}
			
			return _instance;
		}
	}

    // Use this for initialization
    void Start () {
        changeState(STATE.READY);
	}
	
    public void changeState(STATE state)
    {
        _state = state;

        // Only the first matching entry is triggered; a phase with no entry only updates _state.
        for ( int i=0; i<_stateList.Count; i++ )
        {
            STATE st = _stateList[i].State;

            if ( st == state )
            {
                GameObject go = _stateList[i].gameObject;
                VisibleObject c = go.GetComponent<VisibleObject>();
                Debug.Log("changeState:"+_state);

                c.changeVisibleObject();
                break;
            }
        }
    }

    public STATE getState()
    {
        return _state;
    }
}
