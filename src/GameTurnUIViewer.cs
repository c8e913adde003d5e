/*
 * When enabled, colours the current player's name yellow and the other white. It then decides
 * whether the coming turn must select a pocket, stores that as a flag and switches the game state
 * to the turn eyecatch. The flag is set only in eight-ball when the shooter's group has no balls
 * left, and GameTurnEyecatch reads it when the eyecatch ends.
 */
using UnityEngine;
using System.Collections.Generic;

//ターンに合わせたUIの変更をInspector上で設定するクラス
//ターン切替でエフェクト中と撃つボタンが起動したら起動する
public class GameTurnUIViewer : MonoBehaviour
{
    [SerializeField]
    private GameTurnChangeDetector _changeTurn;//ターン管理クラス
    [SerializeField]
    private GameRemainEightBallUIManager _uiEight;//8ボール残ボールUI
    [SerializeField]
    private List<UnityEngine.UI.Text> _textList;//クリア切り替えテキストリスト

    private void OnEnable()
    {        
        //プレイヤー名の色の切り替え
        if (_changeTurn.Turn)
        {
            // Text 0 belongs to turn true and text 1 to turn false, so the list needs two entries.
            _textList[0].color = Color.yellow;
            _textList[1].color = Color.white;
        }
        else
        {
            _textList[0].color = Color.white;
            _textList[1].color = Color.yellow;
        }
        
        int mode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
        int playStrong = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG);
        bool lower = _uiEight.isLowerGroup();
        var ballNumberList = GameBallInfoManager.Instance.getGroupBallNumberList(lower);

        bool tmpTurn = _changeTurn.Turn;
        if (playStrong == (int)ConstData.ENEMY_STRONG.DOUBLE)
        {
            // In doubles the turn is treated as true, so only the mode and the ball count decide.
            tmpTurn = true;
        }
        //8ボールで残ボールを全部取ったら穴を選択するフラグを立てる
        if ((mode == (int)ConstData.GAME_MODE.MODE_EIGHTBALL) && tmpTurn && ballNumberList.Count <= 0)
        {
            PlayerPrefsX.SetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE, true);
        }
        else
        {
            // Writing false here clears a flag left over from an earlier turn.
            PlayerPrefsX.SetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE, false);
        }
        //ゲームの状態をターンUIの表示イベント開始に
        GameState.Instance.changeState(GameState.STATE.TURN_EYECATCH);
    }
}
