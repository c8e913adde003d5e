/*
 * Each time this object is enabled, it treats that as the end of a turn. It uses up one shot, then
 * shows a clear or fail result, or hands play back for another shot.
 */
using System.Collections.Generic;
using UnityEngine;

public class PazzleNextHandDetector : MonoBehaviour {
    [SerializeField]
    PazzleBallViewArea _viewArea;
    [SerializeField]
    GameObject _nextButton;
    [SerializeField]
    List<GameObject> _logoList;
    [SerializeField]
    List<GameObject> _winList;

    private void OnEnable() {
        _viewArea.addHand(-1);

        //ターン終了時にクリア状態のチェックを行う
        var cue = GameBallInfoManager.Instance.CueBall;
        // Clear is checked first, so clearing the table on the last shot still wins, as long as
        // the cue ball is present.
        if ((_viewArea.BallCount <= 0) && cue) {
            //ステージクリア条件を満たした表示
            _logoList[0].SetActive(true);

            for (int i = 0; i < _winList.Count; ++i) {
                _winList[i].SetActive(true);
            }

            SoundManager.Instance.ManagerSE.playSoundEffect("sound_result_success");
            GameState.Instance.changeState(GameState.STATE.CLEAR);

            //ステージ終了時に次ボタンを非表示する
            var stage = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE);
            // On the final stage there is no next stage, so the next button is hidden.
            if (stage >= ConstData.NUM_PAZZLE_STAGE) {
                _nextButton.SetActive(false);
            }
        } else if (_viewArea.HandCount <= 0 || !cue) {
            //ステージクリア条件を満たしていない表示(手球ないときもやり直し)
            _nextButton.SetActive(false);
            _logoList[1].SetActive(true);

            SoundManager.Instance.ManagerSE.playSoundEffect("sound_result_faild");
            GameState.Instance.changeState(GameState.STATE.CLEAR);
        } else {
            GameState.Instance.changeState(GameState.STATE.SHOT);
        }
    }
}
