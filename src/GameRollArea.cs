/*
 * Turns the cue around its pivot to face the point the player drags over, but only for drags that
 * began on the UI element named "RollArea", with no fade running and the main camera active.
 * During such a drag, each frame raycasts the mouse position into the scene and sets the pivot's y
 * angle from the hit point. When a free-ball area is assigned and the drag reaches a cue ball
 * flagged as free, control passes to that area instead.
 */
using UnityEngine;
using System.Collections.Generic;

//キューの回転を制御するクラス
public class GameRollArea : MonoBehaviour
{
    [SerializeField]
    private GameObject _cuePivot;
    [SerializeField]
    private Camera _mainCamera;
    [SerializeField]
    private GameFreeBallArea _freeArea;

    /// <summary>
    /// Name of the UI element under the pointer when the current drag began; it is empty between
    /// drags.
    /// </summary>
    private string _mouseStartUIName = string.Empty;

    private void Update()
    {
        //フェード中はキューを動かせない
        if (FadeManager.Instance.isFading())
        {
            return;
        }
        //カメラが非行視なら動かせない
        if (_mainCamera.gameObject.activeSelf == false)
        {
            return;
        }
        //マウスドラッグを行っているかどうか
        if (MouseDrag.Instance.isMouseDrag() == false)
        {
            // Clearing the name on release makes the next drag sample its starting element again.
            _mouseStartUIName = string.Empty;
            return;
        }
        //マウスドラッグの名前を更新
        if (_mouseStartUIName == string.Empty)
        {
            // This runs once per drag, reading touch 0 on a device and the mouse in the editor,
            // and keeps the first name returned.
            Vector2 tmpVector = new Vector2(0f, 0f);
            if (Application.isEditor == false)
            {
                Touch tmpTouch = Input.GetTouch(0);
                tmpVector.x = tmpTouch.position.x;
                tmpVector.y = tmpTouch.position.y;
            }
            else
            {
                tmpVector = Input.mousePosition;
            }
            List<string> tmpNameList = UITouchDetector.Instance.getTouchUINameList(tmpVector);
            if (tmpNameList.Count > 0)
            {
                _mouseStartUIName = tmpNameList[0];
            }
        }
        //ドラッグのスタートがRollArea出なければキューを動かせない
        if (_mouseStartUIName != "RollArea")
        {
            return;
        }

        RaycastHit tmpHit = getHit(Input.mousePosition);

        if (_freeArea)
        {
            // Both conditions are needed: the hit must be within grab range of the cue ball, and
            // the ball must be flagged FreeBall.
            if (isCatchCueBall(tmpHit.point) && BaseBallInfoManager.Instance.CueBall.GetComponent<BaseCueBall>().FreeBall)
            {
                toSelectCueBall();
                return;
            }
        }
        //キューを動かす
        float tmpValue = calcRotate(tmpHit.point);
        Vector3 tmpEulerAngles = _cuePivot.transform.localEulerAngles;
        tmpEulerAngles.y = tmpValue;
        _cuePivot.transform.localEulerAngles = tmpEulerAngles;
    }

    //真下からキューを見た時の度数法の角度を返す
    private float calcRotate(Vector3 hitPos)
    {
        // Computes an angle in the x–z plane around the pivot. For example, a hit 1 unit along −z
        // gives width 0 → 0.0001 and atan ≈ −π/2. That makes rad = π, then 2π, which becomes 360°
        // and 180° after the subtraction.
        Vector3 tmpCuePos = _cuePivot.transform.position;
        float height = hitPos.z - tmpCuePos.z;
        float width = hitPos.x - tmpCuePos.x;
        if (width == 0)
        {
            // Replacing zero width avoids dividing by zero; a point straight ahead is treated as
            // slightly toward +x.
            width = 0.0001f;
        }
        float rad = Mathf.Atan(height / width);
        rad = -rad + Mathf.PI / 2;
        if (width > 0)
        {
            rad += Mathf.PI;
        }
        // A point 1 unit along +x from the pivot gives 90°, along -x gives 270°, straight along +z
        // gives 0°.
        float angle = (rad / Mathf.PI) * 180;
        angle -= 180;

        // Wraps negative results into the 0–360 range.
        if (angle < 0)
        {
            angle = 360 + angle;
        }

        return angle;
    }

    //タップした場所にrayを出してhit
    private RaycastHit getHit(Vector3 pos)
    {
        RaycastHit hit;
        Ray ray = _mainCamera.ScreenPointToRay(pos);
        Physics.Raycast(ray, out hit);
        return hit;
    }

    private void toSelectCueBall()
    {
        //キューを動かせなくし、FreeBallAreaを表示する
        gameObject.SetActive(false);
        _freeArea.gameObject.SetActive(true);
        GameObject tmpCueball = BaseBallInfoManager.Instance.CueBall;
        Collider tmpCollider = tmpCueball.GetComponent<Collider>();
        Rigidbody tmpRigidbody = tmpCueball.GetComponent<Rigidbody>();
        // As a trigger with no gravity, the cue ball can be moved without colliding or falling.
        tmpCollider.isTrigger = true;
        tmpRigidbody.useGravity = false;
    }

    //手玉をつかめるか(タップ位置に手玉があるかどうか）
    private bool isCatchCueBall(Vector3 hitPos)
    {
        // The grab radius is 2 times the display scale. The hit's x and negated z are compared
        // with the ball's local x and y. For example, with scale 1, a hit at x 1, z −1 and the
        // ball at local (0, 0) gives a distance of about 1.41, which is in range.
        float tmpDistance = 2;
        tmpDistance *= Display.Instance.getDisplayScale();
        GameObject tmpCueball = BaseBallInfoManager.Instance.CueBall;
        Vector3 tmpCueballPos = tmpCueball.transform.localPosition;
        float tmpWidth = hitPos.x - tmpCueballPos.x;
        float tmpHeight = -hitPos.z - tmpCueballPos.y;
        float tmpResult = Mathf.Sqrt((tmpWidth * tmpWidth) + (tmpHeight * tmpHeight));
        if (tmpResult < tmpDistance)
        {
            return true;
        }
        return false;
    }
}
