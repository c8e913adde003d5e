/*
 * On click, saves the chosen enemy strength as an int, which ResultWinnerVisible reads to decide
 * the outcome.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleDifficultButton : MonoBehaviour {

    [SerializeField]
    ConstData.ENEMY_STRONG _difficult;

    //エディタ側で、ProgressManagerを見て設定する
    public void clickDifficultButton()
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG, (int)_difficult);
    }
}
