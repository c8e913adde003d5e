/*
 * Checks the table after a shot for two fouls shared by both game modes. Both checks read each
 * ball's CollisionBumper flag through GameBallInfoManager.
 */
using UnityEngine;

public class GameCommonFoulDetector : MonoBehaviour {

    /// <summary>
    /// True when no ball touched a bumper; an empty ball list also counts as this foul.
    /// </summary>
    public bool isNoCushionFoul()
    {
        int cnt = GameBallInfoManager.Instance.getBallCount();
        
        for ( int i=0; i<cnt; i++ )
        {
            Ball b = GameBallInfoManager.Instance.searchBallByIndex(i);
            
            if ( b.CollisionBumper )
            {
                return false;
            }
        }
              
        return true;
    }

    public bool isBreakShotFoul()
    {
        int hitCnt = 0;
        int cnt = GameBallInfoManager.Instance.getBallCount();
        
        for ( int i=0; i<cnt; i++ )
        {
            Ball b = GameBallInfoManager.Instance.searchBallByIndex(i);
            
            if ( b.CollisionBumper )
            {
                hitCnt++;
            }
        }

        // A break is a foul when fewer than four balls touched a bumper, for example three.
        if ( hitCnt < 4 )
        {
            return true;
        }
        
        return false;
    }
}
