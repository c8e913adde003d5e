/*
 * On click, moves the cue ball under _parent, keeping its world position, and starts the cue
 * stick's effect animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionSimulateShotButton : MonoBehaviour {

    [SerializeField]
    private EffectAnimation _cueStick; 

    [SerializeField]
    private GameObject _parent;

    /// <summary>
    /// ショットボタン
    /// </summary>
    public void clickShotButton()
    {
        GameObject cueBall = QuesitionSimulateBallInfoManager.Instance.CueBall;

        cueBall.transform.SetParent(_parent.transform);
        _cueStick.startEffectAnimation();
    }
}
