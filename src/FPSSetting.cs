/*
 * When the scene starts, sets the application's target frame rate to 60.
 */
using UnityEngine;

public class FPSSetting : MonoBehaviour {

    //フレームレートを上げる
    void Start () {
        Application.targetFrameRate = 60;
	}

}
