/*
 * While its GameObject is active, checks each LateUpdate whether every ball registered with
 * GameBallInfoManager has a sleeping rigidbody. On the first frame that holds, it deactivates its
 * own GameObject, which stops further checks, and switches the game to TURN_CHANGE. Null entries
 * are skipped, so with no balls registered the check passes immediately.
 */
using UnityEngine;

/// <summary>
/// ボールが止まったのを感知します.
/// </summary>
public class GameBallMoveObserver : MonoBehaviour
{
	public GameBallMoveObserver()
	{
	}

    /// <summary>
    /// すべてのボールが停まったら、GameBallMoveObserverをオフにしてターン交代へ移る
    /// </summary>
    void LateUpdate()
    {
        // ボードの上のボールがすべて止まった場合.
        bool stop = this.isAllStopBall();
        if (stop == true)
        {
            Debug.Log("すべて止まった");
            this.gameObject.SetActive(false);
            GameState.Instance.changeState(GameState.STATE.TURN_CHANGE);
        }
    }

    /// <summary>
    /// 球が止まったかを確かめる<br/>
    /// true = Sleep<br/>
    /// false = not Sleep
    /// </summary>
    /// <returns></returns>
    private bool isAllStopBall()
    {
        // ボード上にあるすべてのボールの情報を取得.
        int maxnum = GameBallInfoManager.Instance.getBallCount();
        for (int i = 0; i < maxnum; i++)
        {
            Ball b = GameBallInfoManager.Instance.searchBallByIndex(i);
            if (b == null)
            {
                continue;
            }

            // 停まっているかどうか.
            if (b.GetComponent<Rigidbody>().IsSleeping() == false)
            {
                return false;
            }
        }

        return true;
    }
}
