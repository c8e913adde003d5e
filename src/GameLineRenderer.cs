/*
 * Each LateUpdate aims the shot line along the parent's Y rotation. It sphere-casts with the ball
 * radius from this object to find the first thing the cue ball would hit, and sets the line's
 * second point at that distance. It then moves the hit-view ball to the contact spot and lets
 * GameBallLineRenderer on its child draw the follow-on lines. The line colour shows what will be
 * hit: blue for a legal ball, red for any other ball, and white for anything else.
 */
using UnityEngine;

/// <summary>
/// ゴーストボールから発射する方向を表示するクラス.
/// </summary>
public class GameLineRenderer : MonoBehaviour
{
    [SerializeField]
    private LineRenderer _lineRenderer;

    [SerializeField]
    private GameTurnChangeDetector _turnChange;

    [SerializeField]
    private GameObject _hitViewBall;

    [SerializeField]
    private GameObject _cuePivot;

    private Vector3 _hitPos = new Vector3(0f, 0f, 0f);

    public GameLineRenderer()
    {
    }

    /// <summary>
    /// GhostBallの位相を同じに持たないと、calcLineRadianの引数が0度を入れてしまって、変になります
    /// </summary>
    void LateUpdate()
    {
        // 本来ならゴーストボール位置より計算したいけど、ゴーストボールの位置がキューボールに依存しているので
        // 呼び出し元から引数を渡す必要がないと判断.
        calcLineRadian(this.transform.parent.localEulerAngles);
    }

    /// <summary>
    /// Degreeを指定して、線を引きます.
    /// </summary>
    private void calcLineRadian(Vector3 rotate)
    {
        // 指定した角度の弾道飛行距離を取得.
        float dist = getHitDistance(rotate.y);

        // キューボールのゴーストボール位置から直線状にある座標にぶつかるのでその位置を返却.
        _lineRenderer.SetPosition(1, new Vector3(0, -dist, 0));
    }

    /// <summary>
    /// ビューボールの位置から最も近い軸オブジェクトのhit座標を取得します(Radian).
    /// </summary>
    /// <returns>The hit position.</returns>
    private float getHitDistance(float rotateY)
    {
        float hitDist = 0.0f;

        // The direction (sin, 0, cos) makes 0° face +z and 90° face +x.
        float radian = Mathf.PI * rotateY / 180f;
        float sinRad = Mathf.Sin(radian);
        float cosRad = Mathf.Cos(radian);

        Vector3 dir = new Vector3(sinRad, 0f, cosRad);
        Ray ray = new Ray(this.transform.position, dir);
        RaycastHit hit;
        // 回避座標補正計算.
        if (Physics.SphereCast(ray, ConstData.BALL_RADIUS, out hit))
        {
            // If the cast misses, hitDist stays 0 and neither the hit-view ball nor its lines
            // change this frame.
            hitDist = hit.distance;
            int kind = 0;

            Material mate = _lineRenderer.GetComponent<Renderer>().material;
            // Targets are classified by collider name as substring matches. Names containing
            // "Ball" give kind 1, names containing "Bumper" give 2 plus that bumper's BumperKind,
            // and anything else stays kind 0.
            if (hit.collider.name.Contains("Ball"))
            {
                if (isRightTarget(hit.collider.gameObject))
                {
                    mate.SetColor("_Color", Color.blue);
                }
                else
                {
                    mate.SetColor("_Color", Color.red);
                }

                kind = 1;
            }
            else
            {
                mate.SetColor("_Color", Color.white);

                if (hit.collider.gameObject.name.Contains("Bumper"))
                {
                    GameBumper bumper = hit.collider.gameObject.GetComponent<GameBumper>();
                    kind = 2 + bumper.BumperKind;
                }
            }

            // This is the hit object's own position, not the contact point, and it is what
            // updateLineByBall aims from.
            Vector3 hitPos = hit.collider.gameObject.transform.position;

            updateHitViewBall(hitDist, sinRad, cosRad);

            Vector3 viewPos = this._hitViewBall.transform.position;
            updateHitViewLine(kind, viewPos, hitPos);
        }
        
        return hitDist;
    }

    /// <summary>
    /// true = 色付きのボールにぶつかる <br/>
    /// false = それ以外にぶつかる
    /// </summary>
    /// <returns></returns>
    bool isRightTarget(GameObject obj)
    {
        // The checks run in order. In MODE_PAZZLE every hit counts as right. Objects without a
        // Ball component are wrong. Any field state other than DEFAULT makes every ball right.
        // Otherwise the EnableBall value set by GameBallShotInit decides.
        int gameMode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
        // freeballは常に我々の判定結果を真として表示する
        if (gameMode == (int)ConstData.GAME_MODE.MODE_PAZZLE)
        {
            return true;
        }

        Ball ball = obj.GetComponent<Ball>();
        if(ball == false)
        {
            return false;
        }

        if(_turnChange != false)
        {
            if (_turnChange.FieldState != ConstData.FIELD_STATE.DEFAULT)
            {
                return true;
            }
        }

        if(ball.EnableBall == true)
        {
            return true;
        }

        return false;
    }

    private void updateHitViewBall(float distance, float x, float z)
    {
        // 毎回生成して、負荷もりもりするより、移動させた方が高速.
        Vector3 hitViewPos = this._hitViewBall.transform.localPosition;
        Vector3 cuePivotPos = this._cuePivot.transform.localPosition;
        // Places the hit-view ball at the cast distance along (sin, cos), offset from the cue
        // pivot's local position, which is where the cast sphere stops.
        hitViewPos.x = x * distance + cuePivotPos.x;
        hitViewPos.z = z * distance + cuePivotPos.z;
        this._hitViewBall.transform.localPosition = hitViewPos;
    }

    /// <summary>
    /// 反射線を描画します.
    /// <ball:kind=1/bumper:kind=2～/それ以外:kind=0方向に描く/>
    /// </summary>
    private void updateHitViewLine(int kind, Vector3 viewPos, Vector3 hitObjPos)
    {
        // The child is found by name on every call, so renaming it breaks the follow-on lines.
        GameBallLineRenderer linerend = this._hitViewBall.transform.Find("HitViewBallRadianLine").gameObject.GetComponent<GameBallLineRenderer>();
        if(kind == 1)
        {
            linerend.updateLineByBall(hitObjPos, viewPos);
        }
        else if(kind >= 2)
        {
            // For bumpers, the line angle comes from the cue pivot's world position and the ghost
            // ball's position, not from the bumper's position.
            Vector3 cuePos = this._cuePivot.transform.position;
            linerend.updateLineByBumper(cuePos, viewPos, kind);
        }
        else
        {
            linerend.updateLineByFrame();
        }
    }
}
