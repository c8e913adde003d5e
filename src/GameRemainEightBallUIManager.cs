/*
 * Keeps the eight-ball remaining-ball display. Pocketing a ball hides its icon, and the 8 icon
 * appears on whichever side has cleared its group. The first non-8 ball pocketed while the field
 * is open settles the group in _playerGroup. isLowerGroup combines that group with the detector's
 * current turn to tell whether the shooting side owns the lower balls, and the two icon rows are
 * placed left or right to match.
 */
using UnityEngine;
using System.Collections.Generic;

//八ボール残ボール周りのUIを変更するクラス
public class GameRemainEightBallUIManager : MonoBehaviour
{
    [SerializeField]
    private GameTurnChangeDetector _changeTurn;//ターン管理クラス
    [SerializeField]
    private List<GameObject> _lowerEightBallUIList;//色つきごボール残ボールUI
    [SerializeField]
    private List<GameObject> _higherEightBallUIList;//色つき高ボール残ボールUI
    [SerializeField]
    private GameObject _lowerBalls;//ボールが色つきの側のUIゲームオブジェクト親
    [SerializeField]
    private GameObject _higherBalls;//ボールが白の側のUIゲームオブジェクト親 
    [SerializeField]
    private GameObject _freeBall;//ボールの種類が決まってないとき用

    private int _playerGroup;//プレイヤーのボールグループ 0=まだ決まっていない、1=色付き、2＝白

    private float _leftX;//左
    private float _rightX;//右

    //プレイヤーグループプロパティ
    public int PlayerLowBall
    {
        get { return _playerGroup; }
    }

    private void Awake()
    {
        // Records both starting x positions so changeLabelUIPosition can swap the rows between
        // them.
        _leftX = _lowerBalls.transform.localPosition.x;
        _rightX = _higherBalls.transform.localPosition.x;
    }

    //球を壷に入れたとき、落ちた球のナンバーから残ボールの消えこみを行う
    public void changeBallUI(int number, bool view)
    {
        // The lower list maps balls 1–7 to indices 0–6 and uses index 7 for the 8 icon. The higher
        // list maps 9–15 to indices 1–7 and uses index 0 for the 8 icon, so each list needs eight
        // entries. Ball 8 itself changes neither list.
        if (number < 8)
        {
            _lowerEightBallUIList[number - 1].SetActive(view);
        }
        if (number > 8)
        {
            _higherEightBallUIList[number - 8].SetActive(view);
        }
        //8ボール以外なら、グループのボールを取り切った側に8ボールを表示する
        if (number != 8)
        {
            // The check includes the 8 slot, so it passes only while that slot is hidden as well.
            if (isAllFallBall(true))
            {
                _lowerEightBallUIList[7].SetActive(true);
            }
            if (isAllFallBall(false))
            {
                _higherEightBallUIList[0].SetActive(true);
            }
        }
        //ボールが消えたら、ボールのグループが決まっていなければ決定する
        if (!view)
        {
            // Only a removal can settle the group; showing a ball again never does.
            changeFreeballToGroupball(number);
        }
    }

    //プレイヤーの打つボールは下の番号のボールか
    public bool isLowerGroup()
    {
        bool tmpTurn = _changeTurn.Turn;
        // Group 1 means the turn-true side has the lower balls, and group 2 means the turn-false
        // side has them.
        if ((tmpTurn && _playerGroup == 1) || (!tmpTurn && _playerGroup == 2))
        {
            return true;
        }
        return false;
    }

    //ボールのグループが決まっていなければ、ボールのグループが更新した段に決定。
    private void changeFreeballToGroupball(int number)
    {
        ConstData.FIELD_STATE state = _changeTurn.FieldState;
        //フィールドが開いた状態でなければ処理をしない
        if (state != ConstData.FIELD_STATE.OPEN)
        {
            return;
        }
        //グループがすでに決まっていたら処理をしない
        if (_playerGroup != 0)
        {
            return;
        }

        int clearBallNumber = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER);
        
        //八ボールだったら処理をしない
        if (number == clearBallNumber)
        {
            return;
        }

        bool turn = _changeTurn.Turn;

        // For example, turn true and ball 3 pocketed keeps group 1, turn true and ball 12 gives 2,
        // and turn false and ball 3 also gives 2.
        _playerGroup = 1;//初期値を下段プレイヤーにする

        //プレイヤーが上段組だったら判定を上段に
        if ((turn && number > clearBallNumber) || (!turn && number < clearBallNumber))
        {
            _playerGroup = 2;
        }

        //ラベルの位置の更新
        changeLabelUIPosition(_playerGroup);
        // From here on, both group rows replace the undecided placeholder.
        _lowerBalls.SetActive(true);
        _higherBalls.SetActive(true);
        _freeBall.SetActive(false);
    }

    //ラベルの位置更新
    private void changeLabelUIPosition(int playerGroup)
    {
        // Group 1 puts the lower row on the left and the higher row on the right; any other group
        // swaps them.
        float lowerX = _rightX;
        float higherX = _leftX;
        if (playerGroup == 1)
        {
            lowerX = _leftX;
            higherX = _rightX;
        }
        Vector3 lowerPos = _lowerBalls.transform.localPosition;
        lowerPos.x = lowerX;
        _lowerBalls.transform.localPosition = lowerPos;

        Vector3 higherPos = _higherBalls.transform.localPosition;
        higherPos.x = higherX;
        _higherBalls.transform.localPosition = higherPos;
    }

    //それぞれのグループのボールを取り切っているかどうか
    private bool isAllFallBall(bool lower)
    {
        // Returns true only when every entry in the chosen list is inactive; an empty list also
        // gives true.
        List<GameObject> tmpBallList = _lowerEightBallUIList;
        if (lower == false)
        {
            tmpBallList = _higherEightBallUIList;
        }
        for (int i = 0; i < tmpBallList.Count; i++)
        {
            if (tmpBallList[i].activeSelf)
            {
                return false;
            }
        }
        return true;
    }
}
