/*
 * Keeps scene references to the cue pivot and the cue ball, and exposes the manager as a singleton
 * that is found lazily. The first call to Instance searches the scene for a BaseBallInfoManager (a
 * subclass also matches) and caches it in the shared protected static _instance. Later calls
 * return the cached object. If no manager exists, Instance logs an error and returns null, and the
 * search runs again on the next call.
 */
using UnityEngine;

/// <summary>
/// ボール管理の基底クラス.
/// </summary>
public class BaseBallInfoManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _cuePivot;

    // playerが打つ球
    [SerializeField]
    private GameObject _cueBall;

    /// <summary>
    /// シングルトンの初期化をします.
    /// </summary>
    protected static BaseBallInfoManager _instance = null;
    protected static object _lockForSingleton = new object();

    protected BaseBallInfoManager()
    {
    }

    /// <summary>
    /// シングルトンの初期化をします.
    /// </summary>
    /// <value>The instance.</value>
    public static BaseBallInfoManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (_lockForSingleton)
                {
                    _instance = (BaseBallInfoManager)FindObjectOfType(typeof(BaseBallInfoManager));
                    if (_instance == null)
                    {
                        Debug.LogError(typeof(GameBallInfoManager) + "is nothing");
                    }
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// プレイヤーが構えるキューのオブジェクトを取得
    /// </summary>
    /// <value>The cue pivot.</value>
    public GameObject CuePivot
    {
        get
        {
            return _cuePivot;
        }
    }

    /// <summary>
    /// マネジャで保持しているキューボールのオブジェクトです
    /// </summary>
    /// <value>The cue ball.</value>
    public GameObject CueBall
    {
        get
        {
            return _cueBall;
        }
        set
        {
            // GameReturnCueBall assigns a newly instantiated cue ball here, so every reader of
            // CueBall follows the replacement.
            _cueBall = value;
        }
    }
}
