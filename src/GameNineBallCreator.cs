/*
 * Builds the nine-ball rack as a diamond of nine balls. Slot 0 always gets ball 1 and slot 4
 * always gets ball 9, and the other seven slots draw random numbers from a bag of 2–8. Each ball
 * gets its position, the texture at number minus one, a matching name and BallNumber, and is
 * registered with GameBallInfoManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 9ボールボールを作成するクラス.
/// </summary>
public class GameNineBallCreator : BaseGameBallCreator
{
    /// <summary>
    /// ボールの数.
    /// </summary>
    private int NUM_CREATE_BALL = 9;

    public GameNineBallCreator()
	{
		
	}

    public override void createBalls(GameObject prefab, GameObject parent, List<Texture> texList)
    {
        // The bag receives 2 through 8, which is seven numbers for the seven randomly filled
        // slots.
        _bag.Clear();
        // ブレイク用のポジションなので一番数字が低いのではく、数字内からランダム
        _bag = createBagList(2, NUM_CREATE_BALL - 1);

        for (int i = 0; i < NUM_CREATE_BALL; i++)
        {
            // 追加処理
            Vector3 pos = calcNineBallPosition(i);
            GameObject ball = UnityEngine.Object.Instantiate(prefab, parent.transform);
            ball.transform.SetParent(parent.transform, false);
            ball.transform.localPosition = pos;

            int texIndex = selectTextureIndex(i);
            Renderer rend = ball.GetComponent<Renderer>();
            rend.material.SetTexture("_MainTex", texList[texIndex - 1]);

            ball.name = "Ball" + texIndex.ToString();

            Ball b = ball.GetComponent<Ball>();

			b.BallNumber = texIndex;

            GameBallInfoManager.Instance.addBall(b);
        }
    }

    /// <summary>
    /// 9ボールの位置.
    /// </summary>
    /// <returns>The nine ball position.</returns>
    private Vector3 calcNineBallPosition(int index)
    {
        // Each index threshold below adds one row of t on z, giving rows of 1, 2, 3, 2 and 1
        // balls. Slot 0 sits at z = 0, slots 1–2 at t, 3–5 at 2t, 6–7 at 3t and 8 at 4t. For
        // example, slot 5 is at (0.74375, 0, 1.25).
        float s = 0.37187502f; // 横幅（X）
        float t = 0.625f; // 縦（Z）
        float x = 0f;
        float z = 0f;

        // 横の半分の数だけX軸に展開
        if (index == 1 || index == 2 || index == 6 || index == 7)
        {
            x = s;
        }

        // 横の半分の数x2だけX軸に展開
        if (index == 3 || index == 5)
        {
            x = s * 2f;
        }

        // 左右
        if (index == 1 || index == 3 || index == 6)
        {
            x *= -1f;
        }

        // X軸横列
        // Z軸が９番を含めて4列目以降はこの区分けから外す
        if (index >= 1)
        {
            z += t;
        }

        if (index >= 3)
        {
            z += t;
        }

        if (index >= 6)
        {
            z += t;
        }
        
        if (index >= 8)
        {
            z += t;
        }

        return new Vector3(x, 0, z);
    }

    /// <summary>
    /// テクスチャの場所を選んで帰します.
    /// </summary>
    /// <returns>The texture index.</returns>
    private int selectTextureIndex(int index)
    {
        int numx = 1;

        if (index == 0)
        {
            // 1のボールが最初から指定されているばしょ.
            numx = 1;
        }
        else if (index == 4)
        {
            // 9のボールが最初から指定されているばしょ.
            numx = 9;
        }
        else
        {
            // ０から指定してたリストのサイズ以下までの数をランダムに発生させる.
            int r = UnityEngine.Random.Range(0, _bag.Count);
            // Random.Range(0, Count) excludes Count, so every remaining entry can be drawn, and
            // removing it keeps each number unique.
            numx = _bag[r];

            // 作ったボールは消去しておく.
            _bag.Remove(numx);
        }

        return numx;
    }
}
