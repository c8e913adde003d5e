/*
 * Every frame after updates, snaps the cue pivot to the cue ball's center, then returns it to
 * _parent.
 */
using UnityEngine;

/// <summary>
/// QuestionSimulateCuePivotのコンポーネント
/// </summary>
public class QuestionSimulateCuePivot : MonoBehaviour {

    [SerializeField]
    private GameObject _parent;

    // Update is called once per frame
    void LateUpdate () {

        //常にキューボールの真上にキューピボットを固定する
        GameObject cueBall = QuesitionSimulateBallInfoManager.Instance.CueBall.gameObject;
        GameObject cuePivot = QuesitionSimulateBallInfoManager.Instance.CuePivot;

        cuePivot.transform.SetParent(cueBall.gameObject.transform);
        cuePivot.transform.localPosition = new Vector3(0f, 0f, 0f);
        // SetParent keeps world position by default, so back under _parent the pivot still sits at
        // the ball's center.
        cuePivot.transform.SetParent(_parent.transform);

    }
}
