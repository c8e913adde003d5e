/*
 * Sends remaining-ball UI updates to the nine-ball or eight-ball manager according to the stored
 * game mode, and activates the matching panel when enabled. Any other mode value leaves both
 * panels and both managers untouched.
 */
using UnityEngine;

//残ボール周りの管理クラス
public class GameRemainBallUIManager : MonoBehaviour
{
    [SerializeField]
    private GameRemainNineBallUIManager _nineBallUI;//9ボール残ボール管理
    [SerializeField]
    private GameRemainEightBallUIManager _eightBallUI;//8ボール残ボール管理

    private void OnEnable()
    {
        int gameMode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
        if (gameMode == (int)ConstData.GAME_MODE.MODE_NINEBALL)
        {
            // This only activates the matching panel; the other one is not deactivated here.
            _nineBallUI.gameObject.SetActive(true);
        }
        else if (gameMode == (int)ConstData.GAME_MODE.MODE_EIGHTBALL)
        {
            _eightBallUI.gameObject.SetActive(true);
        }
    }

    //残ボール周りのUIをゲームモードによって変更する
    public void changeBallUI(int number, bool view)
    {
        // Numbers of zero or below are dropped before either manager can index its list with
        // number − 1.
        if (number <= 0)
        {
            return;
        }
        int gameMode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
        if (gameMode == (int)ConstData.GAME_MODE.MODE_NINEBALL)
        {
            _nineBallUI.changeBallUI(number, view);
            return;
        }
        if (gameMode == (int)ConstData.GAME_MODE.MODE_EIGHTBALL)
        {
            _eightBallUI.changeBallUI(number, view);
            return;
        }
    }
}
