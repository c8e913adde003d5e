/*
 * Plays one named Animator state a single time, either on enable (at once or after
 * _startSpaceTime) or through startEffectAnimation, and keeps start and end flags that callers
 * poll. _onceAnimation blocks replays until it is cleared through OnceAnimation, and
 * endEffectAnimation can also destroy the object.
 */
using UnityEngine;
using System.Collections;

public class EffectAnimation : MonoBehaviour {
	[SerializeField]
	Animator _animator;
	[SerializeField]
	string _animeName;
	[SerializeField]
	float _randomTime = 0f;
	public float RandomTime{ set{ _randomTime = value; } }
	[SerializeField]
	float _startSpaceTime = 0f;
	public float StartSpaceTime{ set{ _startSpaceTime = value; } }

	[SerializeField]
	bool _enableStart = true;

	[SerializeField]
	bool _destoryOK = true;

	bool _onceAnimation = false;
	bool _endAnimation = false;

	bool _startAnimation = false;
	public bool OnceAnimation{ set{ _onceAnimation = value; } }
	public bool EndAnimation{ set{ _endAnimation = value; } }

	void OnEnable(){
		if(_enableStart && !_onceAnimation){
			if(_startSpaceTime == 0f){
				_animator.Play (_animeName);
				_onceAnimation = true;
				_startAnimation = true;
			}else{
				StartCoroutine("startEffectCoroutine");
			}
		}
	}

	IEnumerator startEffectCoroutine(){
		yield return new WaitForSeconds(_startSpaceTime);
		_animator.Play (_animeName);
		_onceAnimation = true;
		_startAnimation = true;
	}

	public void startEffectAnimation(){
		if(!_onceAnimation){
			_animator.Play (_animeName);
			_onceAnimation = true;
			_startAnimation = true;
			_endAnimation = false;
		}
	}

	public void endEffectAnimation(){
		if (_destoryOK) {
			// Destroy is deferred until the end of the frame, so the flags set below still take
			// effect and stay readable on this instance for the rest of the frame.
			DestroyObject(gameObject);
		}
		_endAnimation = true;
		_startAnimation = false;
	}

	public bool isStartAnimation(){
		return _startAnimation;
	}

	public bool isEndAnimation(){
		return _endAnimation;
	}

	// ここまで外部クラスからのメソッド

}
