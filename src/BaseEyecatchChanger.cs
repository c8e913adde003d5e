/*
 * Base for components that show one message object out of an inspector list. Each enable calls the
 * subclass's changeEyecatchMessage, and changeMessageVisible is the helper that switches the list.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class BaseEyecatchChanger : MonoBehaviour {

//--------------------------------------
// private instance
//--------------------------------------
	[SerializeField] List<GameObject> _messageList = null;

//--------------------------------------
// public function
//--------------------------------------
	void OnEnable(){
		changeEyecatchMessage();
	}

//--------------------------------------
// private function
//--------------------------------------
	// メッセージ郡から1つメッセージを表示するかする
	protected void changeMessageVisible(int index){
		// Activates the entry at index and deactivates all the others; an out-of-range index such
		// as -1 hides every message.
		for ( int i = 0;i < _messageList.Count;i++){
			if ( index == i){
				_messageList[i].SetActive(true);
			}else{
				_messageList[i].SetActive(false);
			}
		}
	}
	
	// メッセージを変更してください
	protected abstract void changeEyecatchMessage ();
}
