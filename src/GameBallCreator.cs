/*
 * Lays out the table when the scene starts. It reads the game mode from PlayerPrefs and lets the
 * nine-ball or eight-ball creator place the balls; any other mode creates none. It then clears the
 * stored select-hole flag and moves the game to TURN_EYECATCH. Later, revivalBall re-creates one
 * numbered ball at the parent's origin and registers it with GameBallInfoManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Game用のボールクリエイター.
/// </summary>
public class GameBallCreator : MonoBehaviour
{
    /// <summary>
    /// ボールのプレハブ.
    /// </summary>
	[SerializeField]
	GameObject _prefab;

    [SerializeField]
    GameObject _parent;

    /// <summary>
    /// ボールのテクスチャ.
    /// </summary>
    [SerializeField]
	List<Texture> _ballTextureList;

    /// <summary>
    /// ナインボールのクリエイター.
    /// </summary>
    [SerializeField]
    BaseGameBallCreator _nineBallCreator;

    /// <summary>
    /// エイトボールのクリエイター.
    /// </summary>
    [SerializeField]
    BaseGameBallCreator _eightBallCreator;

    public GameBallCreator()
    {
    }

    /// <summary>
    /// 初期化 設定はメインから読み込む.
    /// </summary>
    void Start()
    {
        // 設定を読み込む.
        int gameMode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);

        // 9ball
        if (gameMode == (int)ConstData.GAME_MODE.MODE_NINEBALL)
        {
            _nineBallCreator.createBalls(_prefab, _parent, _ballTextureList);
        }
        // 8ball
        else if (gameMode == (int)ConstData.GAME_MODE.MODE_EIGHTBALL)
        {
            _eightBallCreator.createBalls(_prefab, _parent, _ballTextureList);
        }

        // リセットの場所指定をオフ
        PlayerPrefsX.SetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE, false);

        // ゲームプレイ状態に移動.
        GameState.Instance.changeState(GameState.STATE.TURN_EYECATCH);
    }

    /// <summary>
    /// ボールを再度生成する.
    /// </summary>
    /// <param name="number">番号.</param>
    public void revivalBall(int number)
    {
        Vector3 pos = new Vector3(0f, 0f, 0f);
        GameObject ball = UnityEngine.Object.Instantiate(_prefab, _parent.transform);
        // With worldPositionStays set to false, the local transform is kept, and the next line
        // places the ball at the parent's origin.
        ball.transform.SetParent(_parent.transform, false);
        ball.transform.localPosition = pos;

        // テクスチャを設定する.
        Renderer rend = ball.GetComponent<Renderer>();
        // Textures are indexed by number minus one, so ball 1 uses the first texture; a number of
        // 0 would give index -1 and the list access would throw.
        rend.material.SetTexture("_MainTex", _ballTextureList[number - 1]);
        ball.name = "Ball" + number.ToString();

        Ball b = ball.GetComponent<Ball>();
        b.BallNumber = number;

        // ボール管理データ.
        GameBallInfoManager.Instance.addBall(b);
    }
}
