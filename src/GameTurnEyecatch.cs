/*
 * When the turn eyecatch fade ends, moves the game to hole selection if the stored select-hole
 * flag is set, otherwise to the shot state.
 */
using UnityEngine;

//ターンの画像の変更終了後の処理
public class GameTurnEyecatch : BaseEyecatch
{
    //ターンの画像をパッと表示した後に押す予定があるかどうかでどうかでターンの状態を撃つ用、または穴に入れる用に切り替える
    protected override void endFadeEyecatch()
    {
        // GameTurnUIViewer writes this flag before it switches to the eyecatch state.
        bool holePlan = PlayerPrefsX.GetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE);
        if (holePlan)
        {
            GameState.Instance.changeState(GameState.STATE.SELECT_HOLE);
            return;
        }
        GameState.Instance.changeState(GameState.STATE.SHOT);
    }
}
