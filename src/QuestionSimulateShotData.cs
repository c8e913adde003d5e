/*
 * Holds inspector shot settings, a power from 0 to 30 and an aim from 0 to 360 degrees, and every
 * frame copies the aim onto the cue pivot's yaw.
 */
using UnityEngine;

public class QuestionSimulateShotData : MonoBehaviour {

    [SerializeField, Range(0f, 30f)]
    private float _shotPower;

    [SerializeField, Range(0f, 360f)]
    private float _shotRoll;

    public float ShotPower
    {
        get
        {
            return _shotPower;
        }
    }

    public float ShotRoll
    {
        get
        {
            return _shotRoll;
        }
    }

    private void Update()
    {
        GameObject cuePivot = QuesitionSimulateBallInfoManager.Instance.CuePivot;
        if (cuePivot != null)
        {
            Vector3 angle = cuePivot.transform.localEulerAngles;
            // Only yaw is replaced; the pivot's other angles stay as they were.
            angle.y = _shotRoll;
            cuePivot.transform.localEulerAngles = angle;
        }
    }

}
