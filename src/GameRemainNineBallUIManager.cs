/*
 * Shows or hides the nine-ball remaining icon for a ball number. Ball n uses entry n − 1, so ball
 * 1 is index 0 and ball 9 is index 8.
 */
using UnityEngine;
using System.Collections.Generic;

//9ボールの残ボールUIを変更するクラス
public class GameRemainNineBallUIManager : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> _remainNineBallUIList;//9ボール残ボールリスト

    //ボールのナンバーに対応する残ボールUIの表示を切り替える
    public void changeBallUI(int number, bool view)
    {
        _remainNineBallUIList[number - 1].SetActive(view);
    }
}
