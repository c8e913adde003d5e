/*
 * Plays the named animator state whenever this object is enabled and calls StopPlayback when it is
 * disabled.
 */
using UnityEngine;

public class HoleUIAnimationController : MonoBehaviour {
	[SerializeField] private Animator _animator;
	[SerializeField] private string _animName;
	
	private void OnEnable() {
		_animator.Play(_animName);
	}
	
	private void OnDisable() {
		_animator.StopPlayback();
	}
}
