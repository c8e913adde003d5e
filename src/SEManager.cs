/*
 * Plays named sound effects through one AudioSource. playSoundEffect finds the first clip in the
 * list whose asset name equals the given name and plays it with PlayOneShot, so overlapping
 * effects do not cut each other off. Unknown names play nothing and raise no error.
 */
using UnityEngine;
using System.Collections.Generic;

public class SEManager : MonoBehaviour {

	//--------------------------------------
	// public function
	//--------------------------------------

	public void playSoundEffect( string clipName ){
		AudioClip select = getClip (clipName);
		if (select == null) {
			return;
		}

		_audioSource.PlayOneShot( select );
	}

	private AudioClip getClip( string name){
		for( int nCounter = 0; nCounter < _clipList.Count;nCounter++){
			// Exact, case-sensitive match on the clip asset's name; later clips with the same name
			// are never used.
			if( _clipList[nCounter].name == name){
				return _clipList[nCounter];
			}
		}
		return null;
	}
	


	//--------------------------------------
	// private instance
	//--------------------------------------

	[SerializeField] AudioSource _audioSource = null;
	[SerializeField] List<AudioClip> _clipList = new List<AudioClip>();

}
