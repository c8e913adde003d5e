/*
 * Answers pocketing questions from the clear area's list of balls that fell: whether a given
 * number fell, whether any fell, and how many.
 */
using UnityEngine;

public class GameCommonTurnChangeDetector : MonoBehaviour {
    [SerializeField] GameBallClearArea _clearArea;

    public bool isPocketBall(int number)
    {
        // Empty list exits early, so hasClearBall is only asked when something fell.
        if ( _clearArea.getClearBallListCount() <= 0 )
        {
            return false;
        }

        if ( _clearArea.hasClearBall( number ) )
        {
            return true;
        }

        return false;
    }

    public bool isExistPocketBall()
    {
        if ( _clearArea.getClearBallListCount() > 0 )
        {
            return true;
        }

        return false;
    }

    public int getPocketBallCount()
    {
        return _clearArea.getClearBallListCount();
    }
}
