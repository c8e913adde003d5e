/*
 * When enabled, checks whether the clear area holds number 0. If it does, it instantiates a cue
 * ball at the parent's origin, sets its BallNumber to 0, stores it as the manager's CueBall and
 * registers it in the ball list. Otherwise it does nothing.
 */
using UnityEngine;

/// <summary>
/// 手玉の復帰処理.
/// </summary>
public class GameReturnCueBall : MonoBehaviour
{
    [SerializeField]
    private GameBallClearArea _clearArea;

    /// <summary>
    /// Cueballのprefab.
    /// </summary>
    [SerializeField]
    private GameObject _prefab;

    [SerializeField]
    private GameObject _parent;

    [SerializeField]
    private Camera _mainCamera;
    
    public GameReturnCueBall()
    {
    }

    /// <summary>
    /// 復帰処理&タッチ配置位置として生成する.
    /// </summary>
    private void OnEnable()
    {
        // 0は手玉
        if (_clearArea.hasClearBall(0) == true)
        {
            Vector3 pos = new Vector3(0f, 0f, 0f);
            GameObject ball = UnityEngine.Object.Instantiate(_prefab, _parent.transform);
            ball.transform.SetParent(_parent.transform, false);
            ball.transform.localPosition = pos;

            Ball b = ball.GetComponent<Ball>();
            b.BallNumber = 0;
            // Both Instance properties share the static _instance, so once either has found the
            // manager, the assignment here reaches the same object that
            // GameBallInfoManager.Instance returns.
            CueBall cue = ball.GetComponent<CueBall>();
            // 情報マネジャがもちっぱ
            BaseBallInfoManager.Instance.CueBall = cue.gameObject;

            // ボール管理データに追加
            GameBallInfoManager.Instance.addBall(b);
        }
    }
}
