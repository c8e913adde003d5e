/*
 * On awake, shows the selected stage number as an image under this object, or 99 when the debug
 * ball parent has any children.
 */
using UnityEngine;

public class PuzzleStageNumber : MonoBehaviour {

    [SerializeField]
    private PuzzleDebugBall _debugBallParent;

	// Use this for initialization
	void Awake () {
        //選択したステージ番号のゲームオブジェクト生成器を生成する
        int stageId = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE);

        //デバッグ用のボール
        if (_debugBallParent.transform.childCount > 0) {
            stageId = 99;
        }

        GameObject numberObj = NumberTextCreator.Instance.createNumberImageObjectList("number_level_puzzle", stageId.ToString(), null);
        numberObj.transform.SetParent(this.transform, false);

        Vector3 stageNumPos = numberObj.transform.localPosition;
        // The shift happens after parenting, so the 10 units apply in local space.
        stageNumPos.y -= 10.0f;    //フォントの関係で
        numberObj.transform.localPosition = stageNumPos;
	}

}
