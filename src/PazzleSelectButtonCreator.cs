/*
 * On start, builds the configured number of stage buttons under _parent, numbers them from 1, and
 * disables each stage beyond the saved highest open stage unless _allOpen is set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// パズルの選択ステージを生成
/// </summary>
public class PazzleSelectButtonCreator : MonoBehaviour {

    //ボタンの素材
    [SerializeField]
    private GameObject _prefab;
    [SerializeField]
    private GameObject _parent;
    [SerializeField]
    private int _createNum;

    // ボタンを選べるか
    [SerializeField]
    private bool _allOpen;

	// Use this for initialization
	void Start () {
        createButtons(_createNum);
	}

    /// <summary>
    /// ステージ選択ボタンを作る
    /// </summary>
    /// <param name="num"></param>
    private void createButtons(int num)
    {
        //セーブデータより、クリアしている最大値求める
        int maxClearStage = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE);

        //指定した数だけボタンを作成
        for (int i = 0; i < num; i++)
        {
            GameObject buttonObj = GameObject.Instantiate(_prefab,_parent.transform);
            PazzleSelectButton selectButton = buttonObj.GetComponent<PazzleSelectButton>();
            // Setting the number releases the button's Start, which waits for any value other than
            // -1.
            selectButton.StageNum = i + 1;

            //今選んだstageを越したら選べなくする
            if ( (maxClearStage < i + 1) && (_allOpen == false) )
            {
                // With a saved maximum of 3, buttons 1 to 3 stay interactable and 4 onward are
                // disabled; with no save, GetInt returns 0, so even stage 1 is disabled.
                buttonObj.GetComponent<Button>().interactable = false;
            }

            buttonObj.transform.SetParent(_parent.transform);
        }
    }
}
