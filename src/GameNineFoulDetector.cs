/*
 * Checks the nine-ball contact rule. It compares the number in the cue ball's CollisionNumber with
 * the lowest number that was on the table before the shot.
 */
using UnityEngine;

public class GameNineFoulDetector : MonoBehaviour {
    [SerializeField] GameBallClearArea _clearArea;

    //何も当たらなかったファール
    public int isNoHitFoul()
    {
        GameObject cue = GameBallInfoManager.Instance.CueBall;

        if ( !cue )
        {
            Debug.Log("キューがない!");
            return 0;
        }

        CueBall cueBall = cue.GetComponent<CueBall>();

        if ( !cueBall )
        {
            return 0;
        }

        int colNum = cueBall.CollisionNumber;
        Debug.Log("キューのぶつかり番号:"+colNum);
        //何も当たらなかった時
        if ( colNum <= 0 )
        {
            return 1;
        }

        // Starts from the lowest number still on the table and lowers it by any ball that fell
        // this shot. For example, with 3 pocketed and 4 the lowest left, the required contact is
        // 3.
        int minBallNumber = GameBallInfoManager.Instance.searchMinBallNumber();
        
        for ( int i=0; i<_clearArea.getClearBallListCount(); i++ )
        {
            int clearBallNum = _clearArea.getClearBall(i);

            if ( clearBallNum <= 0 )
            {
                continue;
            }

            minBallNumber = ( minBallNumber > clearBallNum ) ? clearBallNum : minBallNumber;
        }
                
        Debug.Log("最低番号ボール:"+minBallNumber+" colNum:"+colNum);

        //一番低い番号の球にあたってなかったら
        if ( minBallNumber != colNum )
        {
            return 2;
        }

        return 0;
    }

    public bool isFallBall()
    {
        if ( _clearArea.getClearBallListCount() > 0 )
        {
            return true;
        }

        return false;
    }
}
