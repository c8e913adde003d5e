/*
 * On start, raises the saved highest open stage to the stage after the one just played, capped at
 * the stage count and never lowered.
 */
using UnityEngine;

public class PuzzleResultUpdateData : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        //プレイヤーのデータに進捗状況を登録する

        //最大何面目をクリアしたか
        int stageNum = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE);
        // セーブされているステージよりnextStageが大きいならデータ上書き
        int maxClearStage = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE);
        if (maxClearStage < (stageNum+1)) {
            
            int nextStage = stageNum+1;
            // Playing stage 4 with 4 saved stores 5; playing the last stage stores
            // NUM_PAZZLE_STAGE itself.
            nextStage = nextStage > ConstData.NUM_PAZZLE_STAGE ? ConstData.NUM_PAZZLE_STAGE : nextStage;
            PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE, nextStage);
        }

    }
}
