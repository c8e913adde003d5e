/*
 * Draws the follow-on lines from the ghost ball as a three-point LineRenderer whose point 1 is
 * always the local origin. For a ball target, point 0 points from the ghost ball toward the hit
 * ball and point 2 points at a right angle to that line. The two lengths share MAX_LINE_LENGTH
 * according to how far the cue-to-target angle differs from the ghost-to-target angle. For a
 * bumper, only point 0 is drawn, and updateLineByFrame collapses all points to hide the line.
 */
using UnityEngine;

/// <summary>
/// ゴーストボールから発射する方向を表示するクラス.
/// </summary>
public class GameBallLineRenderer : MonoBehaviour
{
    private static float MAX_LINE_LENGTH = 3f;

    [SerializeField]
    private LineRenderer _lineRenderer;

    public GameBallLineRenderer()
    {
    }

    /// <summary>
    /// 描くべき軸の平面上の角度を指定することで、線を描きます.<br/>
    /// </summary>
    /// <param name="ballPos">Ball position.</param>
    /// <param name="viewPos">View ball position.</param>
    public void updateLineByBall(Vector3 ballPos, Vector3 viewPos)
    {
        float dx1 = ballPos.x - viewPos.x;
        float dz1 = ballPos.z - viewPos.z;
        float adjust = Mathf.PI / 2f;

        // Values in [0, 0.000001) are raised to 0.000001 so the Atan division below never divides
        // by zero; negative values are left as they are.
        if (dx1 < 0.000001f && dx1 >= 0.0f)
        {
            dx1 = 0.000001f;
        }

        Vector3 cuePos = GameBallInfoManager.Instance.CueBall.gameObject.transform.position;

        float dx2 = ballPos.x - cuePos.x;
        float dz2 = ballPos.z - cuePos.z;

        if (dx2 < 0.000001f && dx2 >= 0.0f)
        {
            dx2 = 0.000001f;
        }

        float radian1 = Mathf.Atan(dz1 / dx1);
        float radian2 = Mathf.Atan(dz2 / dx2);

        // Atan returns values in (-π/2, π/2); adding π to negative angles maps both into [0, π),
        // so they are line directions that can be compared.
        float cor1 = radian1 < 0 ? radian1 + Mathf.PI : radian1;
        float cor2 = radian2 < 0 ? radian2 + Mathf.PI : radian2;

        if (cor2 > cor1)
        {
            adjust *= -1f;
        }

        // The perpendicular side is chosen first by comparing the two angles, and that choice is
        // reversed again when dz1 and dz2 have opposite signs.
        if (dz2 > 0 && dz1 < 0 || dz2 < 0 && dz1 > 0)
        {
            adjust *= -1f;
        }

        float newRadian1 = radian1 - adjust;
        float radianSub = Mathf.Abs(cor2 - cor1);
        // The two line angles differ by less than π; a difference above π/2 is measured the other
        // way round, which keeps radianSub within [0, π/2].
        if (radianSub > (Mathf.PI / 2))
        {
            if (cor2 > cor1)
            {
                radianSub = Mathf.Abs(cor2 - (cor1 + Mathf.PI));
            }
            else
            {
                radianSub = Mathf.Abs(cor2 - (cor1 - Mathf.PI));
            }
        }

        // Scales the angle so that 80° gives the full length. For example, radianSub = 40° gives
        // hitDist 1.5 and restDist 1.5, and anything from 80° to 90° is clamped to 3.
        float hitDist = MAX_LINE_LENGTH * (radianSub / (Mathf.PI * 80.0f / 180.0f));

        if (hitDist <= 0)
        {
            hitDist = 0;
        }
        if (hitDist >= MAX_LINE_LENGTH)
        {
            hitDist = MAX_LINE_LENGTH;
        }

        float restDist = MAX_LINE_LENGTH - hitDist;
        float endListX = Mathf.Cos(radian1) * restDist;
        float endListZ = Mathf.Sin(radian1) * restDist;
        float endListX2 = Mathf.Cos(newRadian1) * hitDist;
        float endListZ2 = Mathf.Sin(newRadian1) * hitDist;

        // Atan's range only covers directions with positive x, so a negative dx1 flips both end
        // points to face the other way.
        if (dx1 < 0)
        {
            endListX *= -1;
            endListZ *= -1;
            endListX2 *= -1;
            endListZ2 *= -1;
        }

        _lineRenderer.SetPosition(0, new Vector3(endListX, 0, endListZ));
        _lineRenderer.SetPosition(1, Vector3.zero);
        _lineRenderer.SetPosition(2, new Vector3(endListX2, 0, endListZ2));
    }

    /// <summary>
    /// bumperに対して線を引く
    /// </summary>
    /// <param name="cuePos">Cue position.</param>
    /// <param name="viewPos">View ball position.</param>
    public void updateLineByBumper(Vector3 cuePos, Vector3 viewPos, int bumperKind)
    {
        float dx = cuePos.x - viewPos.x;
        float dz = cuePos.z - viewPos.z;

        if (dx < 0.000001f && dx >= 0.0f)
        {
            dx = 0.000001f;
        }

        // Point 0 starts as a 3-long vector at the angle of the cue-to-ghost line. Then one of its
        // components is negated, chosen by whether bumperKind is 2 and by the sign of dx. Point 2
        // is collapsed onto the origin, so only one segment shows.
        float newRadian = Mathf.Atan(dz / dx);
        float endListX = MAX_LINE_LENGTH * Mathf.Cos(newRadian);
        float endListZ = MAX_LINE_LENGTH * Mathf.Sin(newRadian);

        if (bumperKind == 2)
        {
            if (dx < 0)
            {
                endListX *= -1;
            }
            else
            {
                endListZ *= -1;
            }
        }
        else
        {
            if (dx < 0)
            {
                endListZ *= -1;
            }
            else
            {
                endListX *= -1;
            }
        }

        _lineRenderer.SetPosition(0, new Vector3(endListX, 0, endListZ));
        _lineRenderer.SetPosition(1, Vector3.zero);
        _lineRenderer.SetPosition(2, Vector3.zero);
    }

    /// <summary>
    /// 線を描かない
    /// </summary>
    public void updateLineByFrame()
    {
        _lineRenderer.SetPosition(0, Vector3.zero);
        _lineRenderer.SetPosition(1, Vector3.zero);
        _lineRenderer.SetPosition(2, Vector3.zero);
    }
}
