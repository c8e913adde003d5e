/*
 * A puzzle stage select button: once its stage number is assigned, it shows that number as an
 * image child, and a click saves the number as the selected stage, which PuzzleStageNumber and
 * PuzzleResultUpdateData read later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// パズルルーム ステージ選択ボタンのスクリプト
/// </summary>
public class PazzleSelectButton : MonoBehaviour {

    private int _stageNum = -1;
    public int StageNum
    {
        get
        {
            return _stageNum;
        }

        set
        {
            _stageNum = value;
        }
    }

	// Use this for initialization
	IEnumerator Start () {

        //ステージ番号が0以下ならコード間違えている。
        //そのため、_stageNumがセットされていなければ処理させない
        yield return new WaitUntil(() => _stageNum != -1);

        //ステージ番号に対応する数字の画像を表示
        GameObject numberObj = NumberTextCreator.Instance.createNumberImageObjectList("number_level_puzzle", _stageNum.ToString(), null);
        // Passing false keeps the image's local layout relative to the button instead of its world
        // placement.
        numberObj.transform.SetParent(this.transform, false);
	}

    /// <summary>
    /// クリックしたときの処理をここに記述
    /// </summary>
    public void clickStageButton()
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE, _stageNum);
    }
}
