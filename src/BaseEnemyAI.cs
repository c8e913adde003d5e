/*
 * Computes the computer opponent's aiming geometry in the horizontal x-z plane, measured from the
 * cue pivot's world position. calcBallDistance and calcBallTheta turn a ball position into a
 * distance and a heading in degrees. calcWallBallTheta finds a point on a bumper for a one-rebound
 * shot, then passes that point to calcBallTheta. Subclasses implement calcCueTheta to choose a
 * target, and may hand the heading to the normal or hard AI components held here.
 */
using UnityEngine;

public abstract class BaseEnemyAI : MonoBehaviour {
    /// <summary>
    /// Origin of every distance and angle below; the y coordinate is never used.
    /// </summary>
    [SerializeField] GameObject _cuePivot;
    [SerializeField] protected GameEnemyNormalAI _normalAI;
    [SerializeField] protected GameEnemyHardAI _hardAI;

    public abstract float calcCueTheta();

    protected float calcBallDistance(Vector3 ballPos)
    {
        Vector3 cuePos = _cuePivot.transform.position;
        
        float dx,dz;

        dx = ballPos.x - cuePos.x;
        dz = ballPos.z - cuePos.z;

        if ( dx == 0 )
        {
            dx = 0.0001f;
        }
        
        // Plain x-z distance; replacing a zero dx with 0.0001 above has no visible effect on it.
        float result = Mathf.Sqrt(dx*dx + dz*dz);

        return result;
    }


    protected float calcBallTheta(Vector3 ballPos)
    {
        Vector3 cuePos = _cuePivot.transform.position;

        float dx,dz;

        dx = ballPos.x - cuePos.x;
        dz = ballPos.z - cuePos.z;

        // Keeps dz/dx finite when the ball lies straight ahead of or behind the cue; the
        // substitute is positive, so that case takes the dx > 0 branch below.
        if ( dx == 0 )
        {
            dx = 0.0001f;
        }

        // The steps below give a heading in [0, 360) degrees, near 0 toward +z and growing toward
        // +x. For a ball 1 unit along +x, atan(0) is 0, which becomes π/2, then 3π/2, then 270
        // degrees, and 90 after subtracting 180. Along -x the same steps give 90 - 180 = -90,
        // wrapped to 270. Along -z they give about 180.
        float atan = Mathf.Atan(dz/dx);
        atan = ( -atan + (Mathf.PI/2) );

        //角度の終域限定
        if ( dx > 0 )
        {
            atan += Mathf.PI;
        }

        float res = atan / Mathf.PI * 180f;

        res -= 180f;

        if ( res < 0 )
        {
            res = 360 + res;
        }

        return res;
    }

    /// <summary>
    /// Aims at a point on the bumper picked by dir, so the cue ball can rebound once toward target.
    /// Falls back to the direct theta passed in unless both casts hit an object named Bumper.
    /// </summary>
    protected float calcWallBallTheta(int dir, Vector3 target, float theta)
    {
        Debug.Log("calcWallBallTheta");
        
        Vector3 dirVect = getDirection( dir );
        Ray r1 = new Ray( _cuePivot.transform.position, dirVect );
        Ray r2 = new Ray( target, dirVect );
        RaycastHit hit1,hit2;
        float maxDis = Mathf.Infinity;
        int mask = LayerMask.GetMask( new string[]{"Bumper"} );
        // Casts a ball-radius sphere on the Bumper layer only, from the cue and from the target in
        // the same direction, to find where each meets that wall.
        Physics.SphereCast( r1, ConstData.BALL_RADIUS, out hit1, maxDis, mask);
        Physics.SphereCast( r2, ConstData.BALL_RADIUS, out hit2, maxDis, mask);
        Debug.Log("cueHit:"+hit1.collider?.name+" thit:"+hit2.collider?.name+" layer:"+mask);
        Debug.Log("cue:"+_cuePivot.transform.position+" target:"+target+" dirVect:"+dirVect);
        
        if ( hit1.collider?.name != "Bumper" ||
             hit2.collider?.name != "Bumper" )
        {
            return theta;
        }

        Vector3 wp =  hit1.point;
        Debug.Log("cueHitPos:"+hit1.point+" tHitPos:"+hit2.point);
        
        //X方向壁
        if ( dir == (int)ConstData.ROLL_WALL_DIR.Z_MINUS ||
             dir == (int)ConstData.ROLL_WALL_DIR.Z_PLUS )
        {
            // Splits the gap between the two wall hits in proportion to each side's distance from
            // the wall, as a mirror reflection would. With both distances 1 and hit x values 0 and
            // 2, boundDx is -2 / 2 = -1, so wp.x becomes 1, the midpoint.
            float cueBumpDirZ = _cuePivot.transform.localPosition.z - hit1.point.z;
            float tBumpDirZ = target.z - hit2.point.z;
            float boundDx = (hit1.point.x - hit2.point.x) / ( 1.0f + tBumpDirZ / cueBumpDirZ );
            wp.x -= boundDx;
            Debug.Log("cueBumpDirZ:"+cueBumpDirZ+" tBumpDirZ:"+tBumpDirZ+" boundDx:"+boundDx);
        }
        //Z方向壁
        else
        {
            // Same proportional split along z, for walls reached by rays along x.
            float cueBumpDirX = _cuePivot.transform.localPosition.x - hit1.point.x;
            float tBumpDirX = target.x - hit2.point.x;
            float boundDz = (hit1.point.z - hit2.point.z) / ( 1.0f + tBumpDirX / cueBumpDirX );
            wp.z -= boundDz;
        }

        Debug.Log("wallPos:"+wp);
        return calcBallTheta(wp);
    }
    
    /// <summary>
    /// Unit ray direction for each wall value; any value other than the three checked yields +x.
    /// </summary>
    Vector3 getDirection(int dir)
    {
        if ( dir == (int)ConstData.ROLL_WALL_DIR.Z_MINUS )
        {
            return new Vector3( 0.0f, 0.0f, 1.0f );
        }
        else if ( dir == (int)ConstData.ROLL_WALL_DIR.X_PLUS )
        {
            return new Vector3( -1.0f, 0.0f, 0.0f );
        }
        else if ( dir == (int)ConstData.ROLL_WALL_DIR.Z_PLUS )
        {
            return new Vector3( 0.0f, 0.0f, -1.0f );
        }
        else
        {
            return new Vector3( 1.0f, 0.0f, 0.0f );
        }
    }

    
    
}
