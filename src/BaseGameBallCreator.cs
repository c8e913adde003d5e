using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ベースとなるボールクリエイター.
/// </summary>
public abstract class BaseGameBallCreator : MonoBehaviour
{
    /// <summary>
    /// ボールのリスト.
    /// </summary>
    protected List<int> _bag = new List<int>();

    /// <summary>
    /// ボールの作成.
    /// </summary>
    /// <param name="prefab">Prefab.</param>
    /// <param name="parent">生成したボールのPlaceRangeオブジェクト.</param>
    /// <param name="texList">Tex list.</param>
    public abstract void createBalls(GameObject prefab, GameObject parent, List<Texture> texList);

    /// <summary>
    /// ボールだけのリストを作る
    /// </summary>
    /// <returns>The bag list.</returns>
    /// <param name="min">Minimum.</param>
    /// <param name="max">Max.</param>
    protected List<int> createBagList(int min, int max)
    {
        List<int> ballList = new List<int>();
        // Both bounds are inclusive: (2, 8) yields 2 through 8. When min > max, the list is empty.
        for (int i = min; i <= max; i++)
        {
            ballList.Add(i);
        }
        return ballList;
    }
}
