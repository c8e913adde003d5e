using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リザルト画面で、どっちが勝ったかを表示（可視状態にする）
/// (ターンチェンジのコンポーネントを入れているオブジェクトに入れる)
/// </summary>
public class ResultWinnerVisible : MonoBehaviour {

    [SerializeField]
    private List<GameObject> _messageList;

    [SerializeField]
    private GameTurnChangeDetector _turnChange;

    [SerializeField]
    private GameObject _winnerEffect;

    //最終ターンが　X 　になるが
    //表彰台のテキストが 2 1 で設置しているため
    //呼び出す要素を減らす
    [SerializeField]
    private List<GameObject> _winnerText;

    //リザルト画面のマネージャーで使用する
    private bool _winState;
    /// <summary>
    /// Stays false until OnEnable finishes and is never reset afterwards.
    /// </summary>
    private bool _update;

    public bool WinState
    {
        get
        {
            return _winState;
        }
    }

    public bool Update
    {
        get
        {
            return _update;
        }
    }

    //勝チ、負けを与える
    private void OnEnable()
    {
        //誰が勝ったかを決める
        int difficulty = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG);

        // Turn true counts as the player's win.
        bool isPlayer = _turnChange.Turn;

        //最終ターン
        int finalTurn = 0;  //デフォルトはNormalの物

        //最終ターン用のインデックス
        int turnIndex = _turnChange.Turn ? 0 : 1;

        //クリアの場合は、値を上書き
        if (difficulty == (int)ConstData.ENEMY_STRONG.DOUBLE)
        {
            // Difficulty 3 always counts as the player's win, whatever the turn.
            isPlayer = true;

            //Normalを最終ターンに割り当てる
            finalTurn = 2;
        }


        if (isPlayer)
        {
            changeVisibleMessage(0);
            _winnerEffect.SetActive(true);    //エフェクトだけ.gameObjcetの切り替えを使用
            _winState = true;
        }
        else
        {
            changeVisibleMessage(1);
            _winState = false;
        }

        // Index is finalTurn plus 0 or 1: normal picks 0 or 1, difficulty 3 picks 2 or 3, so four
        // entries are needed.
        _winnerText[finalTurn + turnIndex].SetActive(true);

        // Set last so ResultManager never reads an undecided WinState.
        _update = true;

    }

    /// <summary>
    /// 使用する要素の可視状態を切り替えていく
    /// </summary>
    private void changeVisibleMessage(int index)
    {
        // Exactly one message stays shown; every other entry is hidden.
        for(int i=0;i< _messageList.Count; i++)
        {
            if (index == i)
            {
                _messageList[i].SetActive(true);
            }
            else
            {
                _messageList[i].SetActive(false);
            }
        }
    }
}
