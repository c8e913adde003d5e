using UnityEngine;

public class SimulateCueBall : BaseCueBall
{
    public override void shotBall()
    {
        //Pivotから、回転ベクトル方向にキューボールを動かす
        float rotateZ = QuesitionSimulateBallInfoManager.Instance.CuePivot.transform.localEulerAngles.y;
        float limitedRotateZ = 0;

        Debug.Log("rotateZ:" + rotateZ);

        //向きの調整
        limitedRotateZ = 360f - rotateZ + 90f;

        //360°表記に
        if (limitedRotateZ >= 360f)
        {
            // Pivot yaw is 0 to 360, so one subtraction brings the angle back into range.
            limitedRotateZ -= 360f;
        }

        //move
        float radian = limitedRotateZ * Mathf.PI / 180f;

        // Yaw 0 gives 90 degrees and a push along +Z; yaw 90 gives 0 degrees and a push along +X.
        float radianX = Mathf.Cos(radian) * Power;
        float radianZ = Mathf.Sin(radian) * Power;
        //移動させる
        Rigidbody rb = GetComponent<Rigidbody>();
        // Impulse applies the whole push in one step.
        rb.AddForce(radianX, 0, radianZ, ForceMode.Impulse);
    }
}
