/*
 * Shooting hands the move to the simulated cue ball, which applies its impulse, then switches the
 * global game state to MOVE_BALL.
 */
using UnityEngine;

public class QuestionSimulateCueStick : BaseCueStick
{
    //ショットした(cuePivotを非表示)
    [SerializeField]
    private GameObject _cuePivot;
    //ラインレンダラーを非表示
    [SerializeField]
    private GameObject _lineRenderer;
    //ラインレンダラーを非表示
    [SerializeField]
    private GameObject _ballLine;

    /// <summary>
    /// ボールをショットする
    /// </summary>
    public override void shot()
    {
        GameObject cueBall = QuesitionSimulateBallInfoManager.Instance.CueBall;
        SimulateCueBall simulateCueBall = cueBall.GetComponent<SimulateCueBall>();
        simulateCueBall.shotBall();

        //状態を変更
        GameState.Instance.changeState(GameState.STATE.MOVE_BALL);
    }
}
