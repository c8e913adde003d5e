/*
 * Trigger zone that destroys any Ball that enters it; only non-cue balls lower the remaining-ball
 * count.
 */
using UnityEngine;

public class PazzleClearArea : MonoBehaviour {
    [SerializeField]
    PazzleBallViewArea _viewArea;

    void OnTriggerEnter(Collider col) {
        var ball = col.gameObject.GetComponent<Ball>();
        if (ball == null) {
            return;
        }

        if (ball.name.Contains("CueBall")) {
            //手球が入ったときは、カウントを増減させない
            DestroyObject(col.gameObject);
            return;
        }
        // Each target ball entering lowers the counter by one.
        _viewArea.addBall(-1);
        DestroyObject(col.gameObject);
    }
}
