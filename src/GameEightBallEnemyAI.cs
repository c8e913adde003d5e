/*
 * Chooses the computer's shot in eight-ball. calcCueTheta finds the nearest legal object ball and
 * takes the straight heading to it. It then lets the hard or normal AI adjust that heading
 * according to the stored strength setting. Once the shooter's group is empty in eight-ball mode,
 * it names a pocket by activating that hole object and storing its index in GameDecideHole.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEightBallEnemyAI : BaseEnemyAI {
    [SerializeField] GameRemainEightBallUIManager _eightUI;
    [SerializeField] List<GameObject> _holeList;
    [SerializeField] GameDecideHole _decideHole;

    public override float calcCueTheta()
    {
        // Zero while groups are unassigned; groupList then stays empty, and isGroupBall accepts
        // every numbered ball except 8.
        int playerLowBall = _eightUI.PlayerLowBall;
        List<Ball> ballList = GameBallInfoManager.Instance.BallList;
        List<int> groupList = new List<int>();

        if ( playerLowBall != 0 )
        {
            groupList = GameBallInfoManager.Instance.getGroupBallNumberList( _eightUI.isLowerGroup() );
        }

        //一番近い球を選ぶ
        Ball targetBall = selectMostNearBall( ballList, groupList );

        //行先の角度
        float theta = calcBallTheta( targetBall.transform.position );
        
        // -1 means no pocket chosen; only the hard AI can set it, through its out parameter.
        // Strength values other than HARD and NORMAL leave theta as the straight heading.
        int selGoal = -1;
        int strong = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG);

        if ( strong == (int)ConstData.ENEMY_STRONG.HARD )
        {
            theta = _hardAI.calcTheta( targetBall, theta, out selGoal );
        }
        else if ( strong == (int)ConstData.ENEMY_STRONG.NORMAL )
        {
            theta = _normalAI.calcTheta( theta, targetBall.BallNumber );
        }

        selGoal = selectPocketHole(theta, selGoal);
        
        if ( selGoal > -1 )
        {
            Debug.Log("selGoal:"+selGoal);
            _holeList[selGoal].SetActive(true);
            _decideHole.DecideHole = selGoal;
        }
        
        return theta;
    }

    //ヒットすべきグループの中で一番近いボールを計算
    Ball selectMostNearBall(List<Ball> ballList, List<int> groupList)
    {
        // Starting best distance; only balls closer than 999 can be chosen.
        float nearDis = 999f;
        Ball nearBall = null;

        for ( int i=0; i<ballList.Count; i++ )
        {
            // Skips balls numbered zero or below.
            if ( ballList[i].BallNumber <= 0 )
            {
                continue;
            }
            
            bool fl = isGroupBall( ballList[i], groupList );
            
            if ( !fl )
            {
                continue;
            }

            float dis = calcBallDistance( ballList[i].transform.position );
            
            if ( nearDis > dis )
            {
                nearDis = dis;
                nearBall = ballList[i];
            }
        }

        return nearBall;
    }

    bool isGroupBall(Ball ball, List<int> groupList)
    {
        // Three cases: with groups unassigned, any ball but the 8 is legal; with groups assigned
        // but the group list empty, only the 8 is legal; otherwise only numbers in groupList are
        // legal.
        if ( groupList.Count <= 0 && _eightUI.PlayerLowBall == 0 )
        {
            if ( ball.BallNumber == 8 )
            {
                return false;
            }
            
            return true;
        }
        else if ( groupList.Count <= 0 && ball.BallNumber == 8 )
        {
            return true;
        }
        
        for ( int i=0; i<groupList.Count; i++ )
        {
            if ( groupList[i] == ball.BallNumber )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns a hole index only in eight-ball mode once the shooter's group has no balls left.
    /// Keeps the hard AI's pick if it made one; otherwise draws an index from 0 to 5, since the
    /// integer Random.Range excludes its upper bound.
    /// </summary>
    int selectPocketHole(float theta, int selGoal)
    {
        //ゲームモードがEightBall以下略でないとこの処理は動かない
        int val = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
        bool lowG = _eightUI.isLowerGroup();
        int leftBall = GameBallInfoManager.Instance.getGroupBallNumberList(lowG).Count;
        
        if ( val != (int)ConstData.GAME_MODE.MODE_EIGHTBALL )
        {
            return -1;
        }
        
        if ( leftBall > 0 )
        {
            return -1;
        }

        if ( selGoal <= -1 )
        {
            selGoal = UnityEngine.Random.Range(0,6);
        }

        return selGoal;
    }
}
