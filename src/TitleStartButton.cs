/*
 * On click, saves the chosen game mode and the clear ball number to player preferences as ints.
 */
using UnityEngine;

public class TitleStartButton : MonoBehaviour {

    [SerializeField]
    ConstData.GAME_MODE _gameMode;

    [SerializeField]
    int _clearNumber;

    public void clickStartButton()
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_MODE, (int)_gameMode);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER, _clearNumber);
    }
}
