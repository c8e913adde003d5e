/*
 * On Awake, fits the camera viewport to a target height-to-width ratio (1136:640 by default) by
 * letterboxing or pillarboxing, then removes this component.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour {
//--------------------------------------
// public instance
//--------------------------------------

	[SerializeField] public float _sizeH = 1136;
	[SerializeField] public float _sizeW = 640;

//--------------------------------------
// private function
//--------------------------------------
	void Awake () {
		Camera camera = gameObject.GetComponent<Camera>();

		// アスペクト比を継続しながら端末サイズに拡大・縮小する
		float targetaspect = _sizeH / _sizeW;
		float windowaspect = (float)Screen.height / (float)Screen.width;

		// Target taller than the screen: narrow the width and center it. E.g. 1.775 on a 1.5
		// screen gives scale 0.845 and an x offset of about 0.077.
		if (targetaspect > windowaspect) {
			float scale = windowaspect / targetaspect;
			camera.rect = new Rect((1.0f - scale) * 0.5f, 0.0f, scale, 1.0f);
		} else {
			float scale = targetaspect / windowaspect;
			camera.rect = new Rect(0.0f, (1.0f - scale) * 0.5f, 1.0f, scale);
		}

		// Only the component is destroyed; the viewport keeps its values, and later screen size
		// changes are not followed.
		Destroy (this);
	}
}
