using UnityEngine;

/// <summary>
/// 画面サイズ。ゲームは640 x 1136の画面で作られていて、端末の画面に合わせて拡大縮小する.
/// </summary>
public class Display {

	private static Display _instance = new Display();

	public static Display Instance {
		get { return _instance; }
	}

	// ゲームの画面サイズ
	public Vector2 getDisplaySize() {
		return new Vector2(640f, 1136f);
	}

	// 端末の画面とゲームの画面の比（横・縦）
	public Vector2 getDisplayScales() {
		Vector2 size = getDisplaySize();
		return new Vector2(Screen.width / size.x, Screen.height / size.y);
	}

	// ゲームの画面を端末に収める倍率（CameraAspectと同じく小さい方）
	public float getDisplayScale() {
		Vector2 scales = getDisplayScales();
		return Mathf.Min(scales.x, scales.y);
	}
}
