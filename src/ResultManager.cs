/*
 * Waits until the winner display reports it has finished, then plays the success sound for a win
 * and the failure sound otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リザルト画面　勝敗に応じた効果音を鳴らす
/// </summary>
public class ResultManager : MonoBehaviour {

    [SerializeField]
    private ResultWinnerVisible _winVisible;

    // Use this for initialization
    IEnumerator Start () {

        //勝敗の表示が終わるまで待つ
        yield return new WaitUntil(() => _winVisible.Update);

        string soundName = "sound_result_success";
        if (!_winVisible.WinState)
        {
            soundName = "sound_result_faild";
        }

        SoundManager.Instance.ManagerSE.playSoundEffect(soundName);
    }
}
