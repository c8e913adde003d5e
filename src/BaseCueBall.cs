/*
 * Abstract cue ball base that stores a shot strength (default 10) and a FreeBall flag that starts
 * true. Subclasses implement shotBall to launch the ball.
 */
using UnityEngine;

/// <summary>
/// 基底クラスになる、手玉.
/// </summary>
public abstract class BaseCueBall : MonoBehaviour
{
    /// <summary>
    /// パワー.
    /// </summary>
    private float _power = 10.0f;
    public float Power
    {
        get
        {
            return _power;
        }
        set
        {
            _power = value;
        }
    }

    /// <summary>
    /// 自チームボールじゃないところにつっこんだかどうか.
    /// </summary>
    private bool _freeBall = true;
    public bool FreeBall
    {
        get
        {
            return _freeBall;
        }
        set
        {
            _freeBall = value;
        }
    }

    /// <summary>
    /// ボールをうち出す.
    /// </summary>
    public abstract void shotBall();
}
