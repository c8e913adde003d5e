/*
 * Answers whether a screen position is over a named UI element. getTouchUINameList raycasts the
 * position through the current EventSystem and returns the names of the hit objects, front to
 * back. isTouchUI matches them by substring, against the frontmost hit or any hit, and the list
 * overload returns true if any name matches. The instance is found lazily by scene search.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class UITouchDetector : MonoBehaviour {

	public static UITouchDetector Instance {
		get {
			if (_instance == null) { // 未登録の場合
				_instance = (UITouchDetector)FindObjectOfType (typeof(UITouchDetector));
				if (_instance == null) { // シーン中に無かった場合
					Debug.LogError (typeof(UITouchDetector) + "is nothing");
				}
			}
			return _instance;
		}
	}

	//--------------------------------------
	// public function
	//--------------------------------------
	// どれかのUIを選択しているかどうか
	public bool isTouchUI(Vector3 pos , List<string> nameList,bool all = false){
		// Each name runs its own raycast, so n names can cost n raycasts; the loop stops at the
		// first match.
		for(int nCounter = 0;nCounter < nameList.Count;nCounter++){
			if( isTouchUI( pos , nameList[nCounter] ,all) ){
				return true;
			}
		}
		return false;
	}

	public bool isTouchUI(Vector3 pos , string name ,bool all = false){
		List<string> nameList = getTouchUINameList (pos);
		if (nameList.Count <= 0) {
			return false;
		}
		// 一番手前のUIを選択しているか
		if ( all ) {
			for( int nCounter = 0;nCounter < nameList.Count;nCounter++){
				if( isContainName(nameList[nCounter] ,name )){
					return true;
				}
			}
		}else if(isContainName(nameList[0] ,name )){
			return true;
		}
		return false;
	}

	// ぶつかったUIのリストを返す（０が一番前に一番後ろが一番後ろ）
	public List<string> getTouchUINameList( Vector3 pos){
		PointerEventData eventData = new PointerEventData (EventSystem.current);
		//キャンバス外の判定
		if(EventSystem.current == null){
			return new List<string>();
		}
		eventData.position = pos;
		List<RaycastResult> results = new List<RaycastResult>();   
		// RaycastAll sorts its results, so index 0 is the frontmost element.
		EventSystem.current.RaycastAll(eventData, results);         

		List<string> nameList = new List<string>();
		for(int nCounter = 0;nCounter < results.Count;nCounter++){
			nameList.Add( results[nCounter].gameObject.name );
		}
		return nameList;
	}
	
	//--------------------------------------
	// private function
	//--------------------------------------
	
	private bool isContainName(string touchUIName,string tName){
		// A substring test, so "Button" also matches "ButtonBack", and an empty name matches every
		// hit.
		if( touchUIName.Contains(tName)){
			return true;
		}
		return false;
	}
	

	//--------------------------------------
	// private instance
	//--------------------------------------
	
	private static UITouchDetector _instance = null;
}
