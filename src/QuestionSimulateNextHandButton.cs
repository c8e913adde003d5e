/*
 * On click, shows the cue pivot again and snaps it to the cue ball's center by briefly parenting
 * it to the ball, then returns it to _parent with its world position kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionSimulateNextHandButton : MonoBehaviour {

    [SerializeField]
    private GameObject _cuePivot;

    [SerializeField]
    private GameObject _parent;

    /// <summary>
    /// 次の手ボタン
    /// </summary>
    public void clickNextHandButton()
    {
        _cuePivot.SetActive(true);

        GameObject cueBall = QuesitionSimulateBallInfoManager.Instance.CueBall;

        _cuePivot.transform.SetParent(cueBall.transform);
        _cuePivot.transform.localPosition = new Vector3(0f, 0f, 0f);
        _cuePivot.transform.SetParent(_parent.transform);
    }
}
