/*
 * On start, captures a screenshot to the file SS.png.
 */
using UnityEngine;

public class SS : MonoBehaviour {

    private void Start()
    {
        Application.CaptureScreenshot("SS.png");
    }
}
