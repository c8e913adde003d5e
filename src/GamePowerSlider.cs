/*
 * Drives the shot. The slider value pulls the cue stick back along a tilted path and moves a cue
 * image. When a shot is made, the value becomes a power for either the game cue ball or the
 * simulation cue ball. A coroutine then brings the slider and stick back to rest over 0.1 seconds,
 * calls the stick's shot and plays a sound. _cueStart, captured in Start, is the rest position
 * that every stick offset is added to.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//ボール撃つためのスライダー
public class GamePowerSlider : MonoBehaviour
{
    [SerializeField]
    private Slider _slider;//スライダー
    [SerializeField]
    private GameObject _freeArea;//フリーボールエリア
    [SerializeField]
    private GameObject _cueStick;//キューの棒部分
    [SerializeField]
    private GameObject _cueImage;//キューの画像
    [SerializeField]
    private float _minValue = 1f;//スライダーの最低値
    [SerializeField]
    private float _maxValue = 10f;//スライダーの最大値

    private Vector3 _cueStart = new Vector3(0, 0, 0);//キューの元の位置
    /// <summary>
    /// Tilt of the pull-back path in degrees; it is static, so every instance uses the same value.
    /// </summary>
    private static float _cueTheta = 20f;

    private void Start()
    {
        _cueStart = _cueStick.transform.localPosition;
    }

    //スライダーの値が変更された際に、キューの位置を変更し、撃力を変更する
    public void changePowerSlider()
    {
        Vector3 moveValue = calcCueMoveValue(_slider.value);
        _cueStick.transform.localPosition = _cueStart + moveValue;
        _cueImage.transform.localPosition = calcCueImageMoveValue(_slider.value);
    }

    //キューを撃つ
    public void shotPowerSlider()
    {
        // A slider at zero or below means no shot: no power is set and no coroutine starts.
        if (_slider.value <= 0)
        {
            return;
        }
        // Maps the slider value linearly between the min and max: with the defaults 1 and 10, a
        // value of 0.5 gives 0.5 × 9 + 1 = 5.5.
        float sliderGetPower = _slider.value * (_maxValue - _minValue) + _minValue;

        CueBall tmpCuePower = GameBallInfoManager.Instance.CueBall.GetComponent<CueBall>();
        tmpCuePower.Power = sliderGetPower;
        if (_freeArea)
        {
            _freeArea.SetActive(false);
        }

        // Wakes the cue ball's Rigidbody so physics acts on it again if it had gone to sleep.
        GameBallInfoManager.Instance.CueBall.GetComponent<Rigidbody>().WakeUp();

        //初期値から指定した値までスライダーの値とキューの位置を変え動かし、値が目的の値になるようにする
        StartCoroutine("shotPowerSliderCoroutine");
    }

    /// <summary>
    /// Same as shotPowerSlider, but it sets the power on the simulation cue ball and neither hides
    /// the free area nor wakes a Rigidbody.
    /// </summary>
    public void shotSimulatePowerSlider()
    {
        if (_slider.value <= 0)
        {
            return;
        }
        float sliderGetPower = _slider.value * (_maxValue - _minValue) + _minValue;

        SimulateCueBall tmpCuePower = QuesitionSimulateBallInfoManager.Instance.CueBall.GetComponent<SimulateCueBall>();
        tmpCuePower.Power = sliderGetPower;

        //初期値から指定した値までスライダーの値とキューの位置を変え動かし、値が目的の値になるようにする
        StartCoroutine("shotPowerSliderCoroutine");
    }

    /// <summary>
    /// The subtracted amount grows with elapsed time, so the slider falls from its starting value
    /// to zero in 0.1 s. For example, from 0.8, after 0.05 s the slider is 0.8 − 0.4 = 0.4. Once
    /// 0.1 s has passed, the slider and stick snap to rest and the loop ends, and only then does
    /// the shot fire.
    /// </summary>
    private IEnumerator shotPowerSliderCoroutine()
    {
        float spendTime = 0f;
        float slidePower = _slider.value;
        float moveTime = 0.1f;
        while (true)
        {
            spendTime += Time.deltaTime;

            if (spendTime >= moveTime)
            {
                _slider.value = 0;
                _cueStick.transform.localPosition = _cueStart;
                break;
            }

            float value = (spendTime / moveTime) * slidePower;
            value = value >= slidePower ? slidePower : value;
            Vector3 moveValue = calcCueMoveValue(slidePower - value);
            _cueStick.transform.localPosition = _cueStart + moveValue;
            _slider.value = (slidePower - value);
            // The image is held at the starting slider position during the return, while the stick
            // moves back.
            _cueImage.transform.localPosition = calcCueImageMoveValue(slidePower);
            yield return null;
        }
        //キュースティックの情報を取得しキューを撃つ
        BaseCueStick tmpStick = _cueStick.GetComponent<BaseCueStick>();
        tmpStick.shot();
        SoundManager.Instance.ManagerSE.playSoundEffect("sound_game_ball_collision");
    }

    //キューの位置を計算
    private Vector3 calcCueMoveValue(float slideValue)
    {
        // z = 4 × value and y = z × tan(20°). For a value of 1, this gives z = 4 and y ≈ 1.46,
        // placed in the y and z components of the offset.
        float spendingRange = 4f;
        float theta = (_cueTheta * Mathf.PI) / 180;
        float z = spendingRange * slideValue;
        float y = z * Mathf.Tan(theta);
        return new Vector3(0, z, y);
    }

    //キューの画像を移動
    private Vector2 calcCueImageMoveValue(float slideValue)
    {
        // y = −374 × value − 19, so a value of 0 puts the image at −19 and a value of 1 at −393.
        float spendingRange = 374f;
        return new Vector2(0, -spendingRange * slideValue - 19);
    }
}
