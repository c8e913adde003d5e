/*
 * Keeps the shots left (hands) and the target balls left for the current stage, and shows each as
 * a number image placed under its own parent. Awake takes starting values from the debug layout or
 * the stage settings. addHand and addBall change a count and rebuild its image.
 */
using UnityEngine;

public class PazzleBallViewArea : MonoBehaviour {
    [SerializeField]
    PazzleShotSetting _pazzleDatas;
    [SerializeField]
    GameObject _handParent;
    [SerializeField]
    GameObject _ballParent;
    [SerializeField]
    PuzzleDebugBall _debugBallParent;

    int _handCount = 0;
    int _ballCount = 0;

    GameObject _handText = null;
    GameObject _ballText = null;

    static float SPACEX_HAND = 90f;
    static float SPACEX_BALL = 83f;

    public int HandCount { get { return _handCount; } }
    public int BallCount { get { return _ballCount; } }

    void Awake() {
        var s = 99;
        if (_debugBallParent.gameObject.transform.childCount > 0) {
            var child = _debugBallParent.gameObject.transform.GetChild(0).gameObject;
            _handCount = _debugBallParent.DebugHandNum;
            // One child of the layout is not counted as a ball, so a layout with 6 children shows
            // 5.
            _ballCount = child.transform.childCount - 1;
        } else {
            s = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE);
            // Only stages 1 through _settings.Length are read; any other value returns with both
            // counts at 0 and no number image created.
            if (_pazzleDatas._settings.Length < s || s <= 0) {
                return;
            }

            _handCount = _pazzleDatas._settings[s - 1]._shotLimit;
            _ballCount = _pazzleDatas._settings[s - 1]._objectSet.transform.childCount - 1;
        }
        if (_handText != null) {
            DestroyObject(_handText);
            _handText = null;
        }
        _handText = updateText(_handParent, _handCount.ToString(), SPACEX_HAND);

        if (_ballText != null) {
            DestroyObject(_ballText);
            _ballText = null;
        }
        _ballText = updateText(_ballParent, _ballCount.ToString(), SPACEX_BALL);
    }

    /// <summary>
    /// The image keeps its local transform when parented, then moves right by spaceX and up by 5.
    /// </summary>
    GameObject updateText(GameObject parent, string numData, float spaceX) {
        var text = NumberTextCreator.Instance.createNumberImageObjectList("number_puzzle_score", numData, null);
        text.transform.SetParent(parent.transform, false);
        var pos = text.transform.localPosition;
        pos.x += spaceX;

        pos.y += 5f;    //文字の微調整
        text.transform.localPosition = pos;

        return text;
    }

    public void addHand(int num) {
        _handCount += num;
        // Counts stop at 0, so addHand(-3) with 2 shots left gives 0 and no negative number is
        // shown.
        if (_handCount <= 0) {
            _handCount = 0;
        }
        // The image is rebuilt, not edited, so the old one is destroyed first to leave one number
        // on screen.
        if (_handText != null) {
            DestroyObject(_handText);
            _handText = null;
        }
        _handText = updateText(_handParent, _handCount.ToString(), SPACEX_HAND);
    }

    public void addBall(int num) {
        _ballCount += num;
        if (_ballCount <= 0) {
            _ballCount = 0;
        }
        if (_ballText != null) {
            DestroyObject(_ballText);
            _ballText = null;
        }
        _ballText = updateText(_ballParent, _ballCount.ToString(), SPACEX_BALL);
    }
}
