/*
 * Base for self-driven UI effects: Update calls the overridable executeAnimation each frame only
 * while StartAnimation is true, and subclasses read their inspector speed range through MinSpeed
 * and MaxSpeed.
 */
using UnityEngine;

public abstract class BaseEffectUpdator : MonoBehaviour {
	// ここから変数
	// アニメーションを開始するか
	protected bool _startAnimation = false;
	public bool StartAnimation { 
		get{ return _startAnimation; }
		set{ _startAnimation = value; }
	}
	// エフェクトの速度
	[SerializeField]
	float _maxSpeed;
	public float MaxSpeed { get{ return _maxSpeed; } }
	[SerializeField]
	float _minSpeed;
	public float MinSpeed { get{ return _minSpeed; } }

	// ここまで変数

	private void Update() {
		if (!_startAnimation) { return; }
		executeAnimation();
	}

	protected virtual void executeAnimation(){
		//继承类override
	}
}
