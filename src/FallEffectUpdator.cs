/*
 * Moves its object down by a speed, in units per second, picked once between MinSpeed and
 * MaxSpeed, and destroys it once it drops below a line past the bottom of the display.
 */
using UnityEngine;

public class FallEffectUpdator : BaseEffectUpdator {
	// 落下の速度
	private float _speed = 100f;

	private void Awake() {
		_speed = Random.Range (MinSpeed, MaxSpeed);
	}

	protected override void executeAnimation(){
        // オブジェクトを下に動かす
        Vector2 pos = transform.localPosition;
		pos.y -= Time.deltaTime * _speed;
		transform.localPosition = pos;

		// 画面の下に出たら削除
		Vector2 screenSize = Display.Instance.getDisplaySize();
		float screenScale = Display.Instance.getDisplayScale();
		float endY = -screenSize.y * screenScale - 100 * screenScale;
		if(pos.y <= endY){
			DestroyObject(gameObject);
		}
	}
}
