/*
 * Starts a faded transition to the scene named in the inspector through FadeManager, splitting the
 * time between fade-out and fade-in.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour {

//--------------------------------------
// public function
//--------------------------------------
	public void changeScene(){
		// フェードアウトを開始
		FadeManager.Instance.LoadLevel(_sceneName, _fadeTime / 2, _fadeTime / 2 , _fadeColor);
	}

//--------------------------------------
// private instance
//--------------------------------------
	[SerializeField] string _sceneName = null; 
	/// <summary>
	/// Total time, halved for each direction: 0.5 gives 0.25 s of fade-out and 0.25 s of fade-in.
	/// </summary>
	[SerializeField] float _fadeTime = 0.5f;
	[SerializeField] Color _fadeColor = Color.black; 

}
