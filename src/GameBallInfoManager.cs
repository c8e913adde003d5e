using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Gameボールとキュー管理クラス.
/// </summary>
public class GameBallInfoManager : BaseBallInfoManager
{
	[SerializeField]
	private List<Ball> _ballList = new List<Ball>();

    /// <summary>
    /// シングルトンの初期化をします.
    /// </summary>
    /// <value>The instance.</value>
    new public static GameBallInfoManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Unlike the base accessor, no lock is taken here. The field it shares is cast
                // back to the subclass.
                _instance = (GameBallInfoManager)FindObjectOfType(typeof(GameBallInfoManager));
                if (_instance == null)
                {
                    Debug.LogError(typeof(GameBallInfoManager) + "is nothing");
                }
            }
            return (GameBallInfoManager)_instance;
        }
    }

    /// <summary>
    /// ボールの情報を全部返す.
    /// </summary>
    /// <value>The ball list.</value>
    public List<Ball> BallList
    {
        get
        {
            return _ballList;
        }
    }

    /// <summary>
    /// Addes the ball.
    /// </summary>
    /// <param name="ball">Ball.</param>
    public void addBall(Ball ball)
    {
        _ballList.Add(ball);
    }

    /// <summary>
    /// Removes the ball.
    /// </summary>
    /// <param name="ball">Ball.</param>
    public void removeBall(Ball ball)
    {
        _ballList.Remove(ball);
        // Removes the ball from the list before destroying it, so iterations over BallList never
        // see a destroyed ball.
        UnityEngine.Object.DestroyObject(ball.gameObject);
    }

    /// <summary>
    /// 番号検索でボールをリストから探す.
    /// </summary>
    /// <returns>The ball by number.</returns>
    public Ball searchBallByNumber(int number)
    {
        for (int i = 0; i < _ballList.Count; i++)
        {
            if (_ballList[i].BallNumber == number)
            {
                return _ballList[i];
            }
        }

        // Returns null when no ball has that number. When numbers are duplicated, the first match
        // wins.
        return null;
    }

    /// <summary>
    /// インデックスを指定して、情報を返却.
    /// </summary>
    /// <returns>The ball by index.</returns>
    public Ball searchBallByIndex(int index)
    {
        if (index < 0 || index >= _ballList.Count)
        {
            // nullで返しておく
            return null;
        }

        return _ballList[index];
    }

    /// <summary>
    /// ボールの数を返します.
    /// </summary>
    /// <returns>The ball count.</returns>
    public int getBallCount()
    {
        return _ballList.Count;
    }

    /// <summary>
    /// 盤上に残っているボールで一番小さい番号を返す
    /// </summary>
    /// <returns>The lowest number.</returns>
    public int searchMinBallNumber()
    {
        // Returns 999 when only the cue ball (0) or no balls remain.
        int min = 999;
        for (int i = 0; i < _ballList.Count; i++)
        {
            int num = _ballList[i].BallNumber;
			if (num < min && num != 0)
            {
                min = num;
            }
        }
        return min;
    }

    /// <summary>
    /// 盤上に残っている
    /// 下段 = true<br/>
    /// 上段 = false
    /// </summary>
    /// <returns>The group ball number list.</returns>
    public List<int> getGroupBallNumberList(bool lower)
    {
        // 最初に落としたボール
        int low = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER);
        List<int> list = new List<int>();
        for (int i = 0; i < _ballList.Count; i++)
        {
            int num = _ballList[i].BallNumber;

			// 手球は除外する
			if (num <= 0)
			{
				continue;
			}

			// 下段はlower == true
			if (lower == true && num < low)
            {
                list.Add(num);
            }
            // 上段はlower == falseの時
            if (lower == false && num > low)
            {
                list.Add(num);
            }
        }

        return list;
    }
}
