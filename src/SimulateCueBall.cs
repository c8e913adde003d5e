/*
 * Pushes the cue ball with one impulse of strength Power, horizontally along the cue pivot's yaw,
 * after converting that yaw to the angle Cos and Sin expect.
 */
using UnityEngine;

public class SimulateCueBall : BaseCueBall
{
    public override void shotBall()
    {
        //Pivotから、回転ベクトル方向にキューボールを動かす
        float rotateY = QuesitionSimulateBallInfoManager.Instance.CuePivot.transform.localEulerAngles.y;
        float limitedRotateY = 0;

        Debug.Log("rotateY:" + rotateY);

        //向きの調整
        limitedRotateY = 360f - rotateY + 90f;

        //360°表記に
        if (limitedRotateY >= 360f)
        {
            limitedRotateY -= 360f;
        }

        //move
        float radian = limitedRotateY * Mathf.PI / 180f;

        // Yaw 0 gives 450, wrapped to 90, so the force is (0, Power) along +Z; yaw 90 gives 0, so
        // the force is (Power, 0) along +X.
        float radianX = Mathf.Cos(radian) * Power;
        float radianZ = Mathf.Sin(radian) * Power;
        //移動させる
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.AddForce(radianX, 0, radianZ, ForceMode.Impulse);
    }
}
