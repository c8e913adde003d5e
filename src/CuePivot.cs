/*
 * Each LateUpdate in the SHOT state only, moves the cue pivot onto the cue ball held by
 * GameBallInfoManager. It parents the pivot to the ball, zeroes its local position, and then
 * parents it back to _parent.
 */
using UnityEngine;

/// <summary>
/// Pivotのクラス.
/// </summary>
public class CuePivot : MonoBehaviour
{
    [SerializeField]
    private GameObject _parent;

    /// <summary>
    /// CuePivotの位置はShot時にのみ、手玉の位置調整をする.
    /// </summary>
    void LateUpdate()
    {
        if (GameState.Instance.getState() != GameState.STATE.SHOT)
        {
            // ShotState以外では変更が入らないように修正.
            return;
        }

        GameObject goal = GameBallInfoManager.Instance.CueBall.gameObject;
        GameObject pivot = GameBallInfoManager.Instance.CuePivot;

        // 手玉の位置にPivotを合わせる
        pivot.transform.SetParent(goal.gameObject.transform);
        pivot.transform.localPosition = new Vector3(0f, 0f, 0f);
        // SetParent keeps world position by default, so the pivot stays at the ball's centre after
        // it is re-parented.
        pivot.transform.SetParent(_parent.transform);
    }
}
