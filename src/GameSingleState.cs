/*
 * Holds a GameState.STATE chosen in the Inspector and exposes it read-only through State.
 */
using UnityEngine;

/// <summary>
/// UI画面の情報管理を行う.
/// </summary>
public class GameSingleState : MonoBehaviour
{
    [SerializeField]
    private GameState.STATE _state;

    public GameSingleState()
    {
    }

    public GameState.STATE State
    {
        get
        {
            return _state;
        }
    }
}
