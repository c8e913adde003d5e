/*
 * Builds the 15-ball eight-ball rack. It fills the bag with 1–15, draws a "lower" and a "high"
 * number for the two back corners, and removes those two and the 8 from the bag. For each of the
 * 15 slots it instantiates a ball at a fixed offset: slot 4 always gets 8, slots 10 and 14 get
 * lower and high, and every other slot draws and removes a random number from the bag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 8ボールボールを作成するクラス.
/// </summary>
public class GameEightBallCreator : BaseGameBallCreator {

    /// <summary>
    /// ボールの数.
    /// </summary>
    private int NUM_CREATE_BALL = 15;

    public GameEightBallCreator()
	{
		
	}

    /// <summary>
    /// 近い位置のボールは同じにならないようにする.
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="parent"></param>
    /// <param name="texList"></param>
    public override void createBalls(GameObject prefab, GameObject parent, List<Texture> texList)
    {
        _bag.Clear();
        // ブレイク用のポジションなので一番数字が低いのではく、数字内からランダム
        _bag = createBagList(1, NUM_CREATE_BALL);

        // 数字大小の基準
        int lower = _bag[UnityEngine.Random.Range(0, (NUM_CREATE_BALL - 1) / 2)];
        // Integer Random.Range excludes its upper bound, so lower comes from index 0–6 (numbers
        // 1–7) and high from index 8–14 (numbers 9–15); neither can be 8.
        int high = _bag[UnityEngine.Random.Range(((NUM_CREATE_BALL - 1) / 2) + 1, _bag.Count)];
		
        // After these removals the bag holds 12 numbers, exactly one for each slot that
        // selectTextureIndex fills at random.
        _bag.Remove(lower);
        _bag.Remove(high);
        // 真ん中のボールは今作っているボールの中に含まれているので消す
        _bag.Remove(((NUM_CREATE_BALL - 1) / 2) + 1);

        for (int i = 0; i < NUM_CREATE_BALL; i++)
        {
            // 追加処理
            Vector3 pos = calcEightBallPosition(i);
            GameObject ball = UnityEngine.Object.Instantiate(prefab, parent.transform);
            ball.transform.SetParent(parent.transform, false);
            ball.transform.localPosition = pos;

            // texIndexにより、テクスチャを張り分ける
            int numx = selectTextureIndex(i, lower, high);
            Renderer rend = ball.GetComponent<Renderer>();
            rend.material.SetTexture("_MainTex", texList[numx - 1]);

			ball.name = "Ball" + numx.ToString();

            Ball b = ball.GetComponent<Ball>();
			b.BallNumber = numx;

            // ボール管理データ.
            GameBallInfoManager.Instance.addBall(b);
        }
    }

    /// <summary>
    /// ボールの位置.
    /// </summary>
    /// <returns>The eight ball position.</returns>
    private Vector3 calcEightBallPosition(int index)
    {
		// r is the column spacing on x and z is the row spacing. Slots form rows of 1, 2, 3, 4 and
		// 5 balls, from z = -1.25 (slot 0) to +1.25 (slots 10–14). Slot 4 is at (0, 0, 0), and
		// slots 10 and 14 are the back corners at x = ∓4r.
		float r = 0.37187502f;
		float z = 0.625f;

		float x = 0f;
		float y = 0f;

		if (index == 1 || index == 2 || index == 7 || index == 8)
		{
			x = 1;
		}
		else if (index == 3 || index == 5 || index == 11 || index == 13)
		{
			x = 2;
		}
		else if (index == 6 || index == 9)
		{
			x = 3;
		}
		else if (index == 10 || index == 14)
		{
			x = 4;
		}

		if (index >= 1 && index <= 2 || index >= 6 && index <= 9)
        {
            y = 1;
        }
        else if (index == 0 || index >= 10 && index <= 14)
        {
            y = 2;
        }

		if (index == 1 || index == 3 || index == 6 || index == 7 || index == 10 || index == 11)
		{
			x *= -1.0f;
		}

		if (index <= 2)
        {
            y *= -1.0f;
        }

		return new Vector3(r * x, 0, z * y);
    }

    /// <summary>
    /// テクスチャの場所を選んで帰します.
    /// </summary>
    /// <returns>The texture index.</returns>
    private int selectTextureIndex(int index, int lower, int high)
    {
        int numx = 1;
        if (index == 4)
        {
            // 8のボールが最初から指定されているばしょ.
            numx = 8;
        }
		else if (index == 10)
        {
            // 下段のボールが指定された場所
            numx = lower;
        }
        else if (index == 14)
        {
            // 上段のボールが指定された場所
            numx = high;
        }
        else
        {
            // ０から指定してたリストのサイズ以下までの数をランダムに発生させる.
            // 下段と上段からひとつずつ選ばれた後の数字が選ばれる.
            int r = UnityEngine.Random.Range(0, _bag.Count);
            // Random.Range(0, Count) covers every remaining entry, and removing the drawn value
            // means each number is used once.
            numx = _bag[r];

            // 作ったボールは消去しておく.
            _bag.Remove(numx);
        }

        return numx;
    }
}
