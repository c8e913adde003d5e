/*
 * Launches the cue ball held by GameBallInfoManager through CueBall.shotBall, then moves the game
 * to MOVE_BALL.
 */
using UnityEngine;

/// <summary>
/// GameのCueStick.
/// </summary>
public class GameCueStick : BaseCueStick
{
    public GameCueStick()
    {
    }

    /// <summary>
    /// キューを打つアニメーション.
    /// </summary>
    public override void shot()
    {
        // リジットボディなどはキューボールのもののみ参照してください.
        GameBallInfoManager.Instance.CueBall.GetComponent<CueBall>().shotBall();
        GameState.Instance.changeState(GameState.STATE.MOVE_BALL);
    }
}
