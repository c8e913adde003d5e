/*
 * Holds an inspector-set number, default 1, exposed read-only through DebugHandNum.
 */
using UnityEngine;

//パズルで最初から残っているボールの数を取得するためのコンポーネント
// PlayerPrefにリスポーン場所を登録してもよかったが、いちいち文字列でKEY登録するのが面倒だったため
// Transformの場所に紐づく形でInspector上から数を指定できるようにした

public class PuzzleDebugBall : MonoBehaviour {

    //nextHandのコンポーネントに登録する変数名
    [SerializeField]
    private int _debugHandNum = 1;

    public int DebugHandNum
    {
        get { return _debugHandNum; }
    }
}
