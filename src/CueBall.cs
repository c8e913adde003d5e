/*
 * Cue ball behaviour with three jobs: it launches itself along the cue pivot's rotation, records
 * the number of the first ball it sets in motion, and helps during placement. On contact,
 * OnCollisionEnter and OnCollisionStay arm a short watch on the touched ball, and LateUpdate
 * counts frames and records that ball's number once it moves. While the ball is being placed,
 * trigger callbacks collect overlapping colliders in a set and turn the ball red, and the default
 * colour comes back only when the set is empty. Outside the moving state, OnCollisionStay nudges
 * the ball off any ball it touches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CueBallクラス.
/// </summary>
public class CueBall : BaseCueBall
{
    /// <summary>
    /// 接触判定を続けるフレーム数の上限.
    /// </summary>
    private static int MAX_COL = 10;

    /// <summary>
    /// 色を変更する対象の色.
    /// </summary>
    private Color _defaultColor = new Color(0, 0, 0, 0);

    /// <summary>
    /// 配置位置をセレクトしたかのフラグ
    /// </summary>
    private bool _selectCollision;

    /// <summary>
    /// 配置中に重なっている物.
    /// </summary>
    private HashSet<Collider> _selectColliders = new HashSet<Collider>();

    /// <summary>
    /// ボールとの接触を判定中かどうか.
    /// </summary>
    private bool _colEnter;

    /// <summary>
    /// 接触判定を始めてからのフレーム数.
    /// </summary>
    private int _colNum;

    /// <summary>
    /// 接触した相手のボール.
    /// </summary>
    private Ball _otherBall;

    /// <summary>
    /// 配置位置をセレクトしたか
    /// </summary>
    /// <value><c>true</c> if select collision; otherwise, <c>false</c>.</value>
    public bool SelectCollision
    {
        get
        {
            return _selectCollision;
        }
        set
        {
            // The assigned value is ignored: any assignment clears the flag and restores the
            // default colour.
            _selectCollision = false;
            changeCueBallColor(_defaultColor);
        }
    }

    /// <summary>
    /// プレイヤーの打球が初めてぶつかるボールの番号
    /// </summary>
    private int _collisionNumber;

    public int CollisionNumber
    {
        get
        {
            return _collisionNumber;
        }
        set
        {
            // Any assignment resets the number to 0, which re-arms recording in
            // updateCollisionBallNumber; GameBallShotInit does this before each shot.
            _collisionNumber = 0;
        }
    }

    /// <summary>
    /// Start()
    /// </summary>
    void Start()
    {
        var renderer = this.gameObject.GetComponent<Renderer>();
        // Until this runs, _defaultColor has alpha 0, which changeCueBallColor treats as "leave
        // the material alone".
        _defaultColor = renderer.material.color;
    }

    /// <summary>
    /// 進行不能の為ボールが止まった時の処理
    /// </summary>
    void LateUpdate()
    {
        // 自分で動いている時にスリープさせると.
        // Awakeという処理で変になるためそれを防ぐ.
        if (GameState.Instance.getState() != GameState.STATE.MOVE_BALL)
        {
            this.GetComponent<Rigidbody>().WakeUp();
        }

        // 接触した相手のボールが動き出したら、初回ぶつかりとして記録する.
        if (_colEnter)
        {
            Rigidbody otherRigid = _otherBall.GetComponent<Rigidbody>();
            // The watch checks the other ball's speed while _colNum runs from 0 up to 10, which is
            // 11 frames, and then gives up. OnCollisionStay resets _colNum to 0 on every physics
            // step of continued contact, so the window restarts for as long as the balls touch.
            if (otherRigid.velocity.magnitude >= 0.1f)
            {
                _colEnter = false;
                updateCollisionBallNumber(_otherBall);
            }
            else if (_colNum >= MAX_COL)
            {
                _colEnter = false;
            }
            _colNum++;
        }
    }

    /// <summary>
    /// キューボールが接触したボールを一個感知する
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        Ball b = col.gameObject.GetComponent<Ball>();
        if (b)
        {
            _colEnter = true;
            _colNum = 0;
            _otherBall = b;
        }
    }

    /// <summary>
    /// ボールを打つ.
    /// </summary>
    public override void shotBall()
    {
        // Converts the pivot's Y angle to a direction as deg = 450 - eX, wrapped once. For
        // example, eX = 0 gives 90°, so the force is (0, 0, Power) along +z, and eX = 90 gives
        // 360, which wraps to 0°, so the force is (Power, 0, 0) along +x.
        float eX = GameBallInfoManager.Instance.CuePivot.transform.localEulerAngles.y;
        float deg = 0f;

        // UnityからのDegree情報を反転、角度の調整( +90 )
        deg = 360f - eX + 90f;
        if (deg >= 360f) deg -= 360f;

        float radian = deg * Mathf.PI / 180f;
        float x = Mathf.Cos(radian) * Power;
        float z = Mathf.Sin(radian) * Power;

        Rigidbody rigid = this.GetComponent<Rigidbody>();
        // The impulse is applied 0.34 below the ball's centre (-0.02 × 17), so the shot adds spin
        // as well as velocity.
        Vector3 adjver3 = new Vector3(0f, -0.02f * 17, 0f);
        // 力大きさ × 位置でトルクを発生させる.
        rigid.AddForceAtPosition(new Vector3(x, 0, z), this.transform.position + adjver3, ForceMode.Impulse);
    }

    void OnCollisionExit(Collision col)
    {
        Ball b = col.gameObject.GetComponent<Ball>();
        if (b)
        {
            Debug.Log("ぶつかりが離れた:" + b.BallNumber);
        }
    }

    /// <summary>
    /// ボール移動中は接触を感知し、それ以外では重なったボールから手玉を離す.
    /// </summary>
    void OnCollisionStay(Collision col)
    {
        // While balls are moving, continued contact re-arms the first-hit watch; in every other
        // state, touching balls push the cue ball away instead.
        if (GameState.Instance.getState() == GameState.STATE.MOVE_BALL)
        {
            Ball moving = col.gameObject.GetComponent<Ball>();
            if (moving)
            {
                _colEnter = true;
                _colNum = 0;
                _otherBall = moving;
            }
            return;
        }

        Ball b = col.gameObject.GetComponent<Ball>();
        if (b)
        {
            Vector3 otherPos = col.transform.position;
            Vector3 myPos = this.gameObject.transform.position;
            float dx = otherPos.x - myPos.x;
            float dz = otherPos.z - myPos.z;
            float absX = Mathf.Abs(dx);
            float absZ = Mathf.Abs(dz);
            float moveX;
            float moveZ;
            float step = 0.01f;
            // Moves the cue ball 0.01 along the dominant axis, away from the other ball, and
            // scales the minor axis to keep the same direction. For example, dx = 0.2 and dz =
            // -0.1 give moveX = 0.01 and moveZ = -0.005, so x drops by 0.01 and z rises by 0.005.
            if (absX > absZ)
            {
                moveX = dx < 0f ? -step : step;
                moveZ = step * absZ / absX;
                moveZ = dz < 0f ? -moveZ : moveZ;
            }
            else
            {
                moveZ = dz < 0f ? -step : step;
                moveX = step * absX / absZ;
                moveX = dx < 0f ? -moveX : moveX;
            }
            myPos.z -= moveZ;
            myPos.x -= moveX;
            this.gameObject.transform.position = myPos;
        }
    }

    /// <summary>
    /// 初めてぶつかったボールの番号を記録する.
    /// </summary>
    private void updateCollisionBallNumber(Ball ball)
    {
        // A number is recorded only while none is held (0 or less), so later hits in the same shot
        // are ignored until CollisionNumber is reset.
        if (_collisionNumber <= 0)
        {
            _collisionNumber = ball.BallNumber;
            Debug.Log("初回ぶつかり:" + _collisionNumber);
        }
    }

    /// <summary>
    /// 配置中に他の物に重なったら赤くする.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        // Overlap highlighting applies only in the SHOT state; the listed names are objects the
        // ball may overlap while being placed without turning red.
        if (GameState.Instance.getState() != GameState.STATE.SHOT)
        {
            return;
        }

        if (col.name == "Floor" || col.name == "CueSelectArea" || col.name == "BoundGuard" || col.name == "Cue")
        {
            return;
        }

        // The HashSet counts a collider once even if it enters again.
        _selectColliders.Add(col);
        _selectCollision = true;
        changeCueBallColor(Color.red);
    }

    void OnTriggerExit(Collider col)
    {
        // The flag stays while the ball still overlaps anything else.
        _selectColliders.Remove(col);
        // Exits are handled in every state; removing a collider that was never added does nothing,
        // and an empty set still clears the flag and the colour.
        if (_selectColliders.Count > 0)
        {
            return;
        }

        _selectCollision = false;
        changeCueBallColor(_defaultColor);
    }

    /// <summary>
    /// 手玉の色を変更する.
    /// </summary>
    private void changeCueBallColor(Color color)
    {
        // Colours with alpha 0 or less are skipped, so the initial _defaultColor set before Start
        // never overwrites the material.
        if (color.a <= 0f)
        {
            return;
        }

        Renderer rend = this.gameObject.GetComponent<Renderer>();
        rend.material.color = color;
    }
}
