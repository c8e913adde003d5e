/*
 * On start, reads the chosen stage from PlayerPrefs and copies one ball layout under the parent:
 * the first child of the debug parent if it has any, otherwise that stage's layout from the
 * settings. It then registers the layout's balls with GameBallInfoManager and switches the game
 * state to SHOT.
 */
using UnityEngine;

public class PazzleBallCreator : MonoBehaviour {
    [SerializeField]
    PazzleShotSetting _pazzleDatas;
    [SerializeField]
    GameObject _parent;
    [SerializeField]
    GameObject _cueParent;
    [SerializeField]
    GameObject _debugParent;

    void Start() {
        var stage = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE);
        if (isDebugPuzzleBall()) {
            createDebugPuzzleBall();
        } else {
            // The stored stage is 1-based and the settings array is 0-based, so stage 3 reads
            // _settings[2].
            createPazzleBall(stage - 1);
        }
        GameState.Instance.changeState(GameState.STATE.SHOT);
    }

    /// <summary>
    /// デバッグ用のパズルかどうか判定する（_debugParentに子オブジェクトをぶら下げてる場合、デバッグモードになる）
    /// </summary>
    bool isDebugPuzzleBall() {
        if (_debugParent.transform.childCount > 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// デバッグ用のパズルを作成する
    /// </summary>
    void createDebugPuzzleBall() {
        createBall(_debugParent.transform.GetChild(0).gameObject);
        // Hiding the debug parent keeps the template layout out of play once its copy exists.
        _debugParent.SetActive(false);
    }
    /// <summary>
    /// 指定したステージのパズル情報を作成する
    /// </summary>
    void createPazzleBall(int stage) {
        // An index past the end creates no balls, but Start still switches the state to SHOT.
        if (stage >= _pazzleDatas._settings.Length) {
            return;
        }
        createBall(_pazzleDatas._settings[stage]._objectSet);
    }
    void createBall(GameObject balls) {
        var obj = Instantiate(balls, _parent.transform);
        obj.transform.SetParent(_parent.transform);
        // Only direct children of the copy are visited, and any whose name contains
        // "StartPosition" is not registered.
        for (var i = 0; i < obj.transform.childCount; i++) {
            var ball = obj.transform.GetChild(i).gameObject;
            if (ball.name.Contains("StartPosition")) {
                continue;
            }
            GameBallInfoManager.Instance.addBall(ball.GetComponent<Ball>());
        }
    }
}
