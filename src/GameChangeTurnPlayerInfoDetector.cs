using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On enable, hides the player-only objects and starts the computer opponent when it is the
/// opponent's turn, unless the strength setting is DOUBLE.
/// </summary>
public class GameChangeTurnPlayerInfoDetector : MonoBehaviour {
    [SerializeField] GameTurnChangeDetector _changeTurn;
    [SerializeField] List<GameObject> _enemyDontNeedList;
    [SerializeField] GameObject _enemyAI;

    void OnEnable()
    {
        bool turn = _changeTurn.Turn;
        bool res = true;
        int strong = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG);

        // False Turn means the opponent's turn; with the DOUBLE strength the player keeps control of
        // both sides.
        if ( !turn && strong != (int)ConstData.ENEMY_STRONG.DOUBLE )
        {
            res = false;
            _enemyAI.SetActive(true);
        }
        
        foreach (GameObject go in _enemyDontNeedList)
        {
            go.SetActive(res);
        }
    }
}
