/*
 * Keeps one object alive across scene loads: Awake destroys any copy whose component is not the
 * one the lazy Instance lookup finds, and marks that survivor DontDestroyOnLoad.
 */
using UnityEngine;

public class DontDestoryObject : MonoBehaviour {
    private static DontDestoryObject _instance;

    protected static DontDestoryObject Instance {
        get{
            if(_instance == null){
				_instance = (DontDestoryObject)FindObjectOfType(typeof(DontDestoryObject));

                if (_instance == null) {
					Debug.LogError (typeof(DontDestoryObject) + "is nothing");
                }
            }
            return _instance;
        }
    }

    void Awake(){
        if (this != Instance) {
            Destroy(this.gameObject);
            return;
        }
        
        DontDestroyOnLoad(this.gameObject);
    }
}
