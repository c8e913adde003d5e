/*
 * Steps through rule images with two arrow buttons. Each click moves _index by one, clamps it to
 * the list, swaps the shown sprite and updates which arrows are visible. _index starts at 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトル画面　ルール説明　説明用の画像を切り替えていく
/// </summary>
public class TitleChangeRuleDescription : MonoBehaviour {

    //左右選択の矢印群
    [SerializeField]
    private List<GameObject> _arrowList;

    //説明選択の説明画像
    [SerializeField]
    private List<Sprite> _ruleImageList;

    //説明画像群
    [SerializeField]
    private Image _ruleImage;

    // ーーーーー　変数　ーーーーー
    private int _index;

    //矢印ボタンの押下で説明するボタンを変える
    public void clickRightArrow()
    {
        _index++;
        // With 4 images, index 3 is the last; another right click gives 4, which is clamped back
        // to 3.
        if (_index >= (_ruleImageList.Count - 1))
        {
            _index = _ruleImageList.Count - 1;
        }

        changeRuleImage(_index);
        changeArrowButton(_index);


    }

    public void clickLeftArrow()
    {
        _index--;
        if (_index <= (0))
        {
            _index = 0;
        }

        changeRuleImage(_index);
        changeArrowButton(_index);


    }

    //説明画像を切り替える
    public void changeRuleImage(int index)
    {
        _ruleImage.sprite = _ruleImageList[index];
    }

    //押せない矢印ボタンを削除させ続ける
    public void changeArrowButton(int index)
    {
        // Visibility follows _index: at the first image only arrow element 0 is shown, at the last
        // only element 1, otherwise both.
        if (_index <= 0)
        {
            _arrowList[0].SetActive(true);
            _arrowList[1].SetActive(false);
        }
        else if (_index >= (_ruleImageList.Count - 1))
        {
            _arrowList[0].SetActive(false);
            _arrowList[1].SetActive(true);
        }
        else
        {
            _arrowList[0].SetActive(true);
            _arrowList[1].SetActive(true);
        }
    }
}
