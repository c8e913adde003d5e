/*
 * Every frame after updates, casts a ball-sized sphere from this object along its parent's yaw,
 * stretches the line renderer to the hit distance, and turns the second guide line on only when
 * the hit collider's name contains "Ball".
 */
using UnityEngine;

public class QuestionSimulateLineRenderer : MonoBehaviour {

    [SerializeField]
    private LineRenderer _lineRenderer;

    [SerializeField]
    private GameBallLineRenderer _ballLineRenderer;

    private Vector3 _hitPos = new Vector3(0f, 0f, 0f);


    // Update is called once per frame
    void LateUpdate () {

        //ガイドラインを伝播させる
        calcLineRadian(transform.parent.localEulerAngles);
	}

    /// <summary>
    /// 線の長さを夜トル
    /// </summary>
    private void calcLineRadian(Vector3 rotate)
    {
        getHitPosition(rotate.y);

        //原点と衝突点の距離
        float distance = calcDistance(_hitPos, transform.position);
        // Height is ignored: from (0,0,0) to a hit at (3,1,4) the distance is 5, giving point 1 at
        // (0,-5,0).
        _lineRenderer.SetPosition(1, new Vector3(0f, -distance, 0f));
    }

    /// <summary>
    /// 仮想キューボールがキューボールと衝突するまでのレイ情報を取得する処理
    /// </summary>
    /// <param name="rotateY"></param>
    private void getHitPosition(float rotateY)
    {

        //Nまで飛ばしてみる
        float radian = Mathf.PI * rotateY / 180f;
        float radianX = Mathf.Sin(radian);
        float radianZ = Mathf.Cos(radian);
        // Yaw 0 aims along +Z and yaw 90 along +X.
        Vector3 dir = new Vector3(radianX, 0f, radianZ);    //Nの距離飛ばす

        Ray ray = new Ray(transform.position, dir);
        RaycastHit hitinfo;

        // With no hit, _hitPos keeps its previous value, the origin at first, and the second line
        // keeps its state.
        if (Physics.SphereCast(ray, ConstData.BALL_RADIUS, out hitinfo))
        {
            _hitPos = hitinfo.point;

            //補正地点に球を登場させる
            //補正線を描画する
            Material lineMat = _lineRenderer.GetComponent<Renderer>().material;

            if (hitinfo.collider.name.Contains("Ball"))
            {
                _ballLineRenderer.gameObject.SetActive(true);
            }
            else
            {
                _ballLineRenderer.gameObject.SetActive(false);
            }

        }
    }

    //２点間の距離
    private float calcDistance(Vector3 hitpos, Vector3 center)
    {
        float distX = hitpos.x - center.x;
        float distZ = hitpos.z - center.z;
        float distance = Mathf.Sqrt(distX * distX + distZ * distZ);
        return distance;
    }

}
