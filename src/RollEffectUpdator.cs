/*
 * Spins a UI Image that shows a random sprite from the list; the angle grows by a fixed step each
 * frame, chosen between MinSpeed and MaxSpeed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RollEffectUpdator : BaseEffectUpdator {
	[SerializeField]
	bool _onEnable = false;
	[SerializeField]
	private List<Sprite> _effectImageList;
    // 回転の速度
	private float _speed = 1.0f;

	float transformAngle;

	private void Awake() {
		_speed = Random.Range (MinSpeed, MaxSpeed);
		int rand = Random.Range (0, _effectImageList.Count);
		Image image = GetComponent<Image> ();
		image.sprite = _effectImageList [rand];
	}

	private void Start(){
		if (_onEnable) {
			StartAnimation = true;
		}
	}


	protected override void executeAnimation(){

        // オブジェクトの回転
		transformAngle += _speed;
		// The % keeps the angle below 360 in size, so the float does not grow without limit.
		transformAngle = transformAngle % 360;
		transform.rotation = Quaternion.AngleAxis(transformAngle, -transform.forward);
	}
}
