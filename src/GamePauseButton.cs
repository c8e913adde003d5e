/*
 * Pauses and resumes the game by setting Unity's global time scale to 0 and back to 1.
 */
using UnityEngine;

//ポーズボタンクラス
public class GamePauseButton : MonoBehaviour
{
    //ボタン入力を検知するとポーズさせる
    public void clickPauseButton()
    {
        Time.timeScale = 0;
    }

    //クリックを検知してポーズ解除
    public void clickPauseReleaseButton()
    {
        Time.timeScale = 1;
    }
}
