/*
 * Sets the remaining-ball name text once at start: the doubles name when the stored opponent
 * setting is doubles, otherwise the default name.
 */
using UnityEngine;
using UnityEngine.UI;

//キューショット画面にある、残ボール数にプレイヤーの名前を表示するクラス
public class GameRemainBallName : MonoBehaviour
{
    [SerializeField]
    private Text _playerName;
    [SerializeField]
    private string _defaultName;
    [SerializeField]
    private string _doublesName;

    private void Start()
    {
        // GetInt returns 0 for a key that was never saved, and that value is compared like any
        // other.
        int playStrong = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG);
        if (playStrong == (int)ConstData.ENEMY_STRONG.DOUBLE)
        {
            _playerName.text = _doublesName;
            return;
        }
        _playerName.text = _defaultName;
    }
}
