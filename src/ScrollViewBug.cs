/*
 * After the first frame, turns the assigned Image off for 0.1 seconds and back on, so it is
 * disabled and re-enabled once at startup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScrollViewBug : MonoBehaviour {

//--------------------------------------
// private function
//--------------------------------------
	IEnumerator Start(){
		// Waiting one frame puts the toggle after the Start of every object present at load.
		yield return null;

		_viewImage.enabled = false;
		yield return new WaitForSeconds(0.1f);
		_viewImage.enabled = true;
	}

	
//--------------------------------------
// private instance
//--------------------------------------
	[SerializeField] Image _viewImage = null;
}
