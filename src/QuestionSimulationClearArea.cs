/*
 * Any collider entering this trigger has its game object destroyed.
 */
using UnityEngine;

public class QuestionSimulationClearArea : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        Debug.Log("ボールが落下");
        DestroyObject(col.gameObject);
    }
}
