using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BGMManager : MonoBehaviour {

	//--------------------------------------
	// public function
	//--------------------------------------

	// 同じ曲が鳴っていてisResetがfalseならそのまま流し続ける
	public void PlayBGM( string clipName, float fadeTime, bool isReset ){
		AudioClip select = _clipList.Find( clip => clip.name == clipName );
		// An unknown name plays nothing.
		if (select == null) {
			return;
		}
		if (!isReset && _audioSource.clip == select && _audioSource.isPlaying) {
			return;
		}

		StopAllCoroutines();
		StartCoroutine( changeBGM( select, fadeTime ) );
	}

	// 今の曲をフェードアウトしてから、新しい曲を頭からループ再生する
	private IEnumerator changeBGM( AudioClip clip, float fadeTime ){
		for (float time = 0f; time < fadeTime && _audioSource.isPlaying; time += Time.deltaTime) {
			_audioSource.volume = Mathf.Lerp( _volume, 0f, time / fadeTime );
			yield return null;
		}
		_audioSource.Stop();
		_audioSource.volume = _volume;
		_audioSource.clip = clip;
		_audioSource.loop = true;
		_audioSource.Play();
	}


	//--------------------------------------
	// private instance
	//--------------------------------------

	[SerializeField] AudioSource _audioSource = null;
	[SerializeField] List<AudioClip> _clipList = new List<AudioClip>();
	[SerializeField] float _volume = 1f;

}
