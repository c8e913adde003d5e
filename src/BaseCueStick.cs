using UnityEngine;

/// <summary>
/// 基底クラスになるCueStick.
/// </summary>
public abstract class BaseCueStick : MonoBehaviour
{
    /// <summary>
    /// キューを打つアニメーション.
    /// </summary>
    public abstract void shot();
}
