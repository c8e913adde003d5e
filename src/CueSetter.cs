/*
 * On start, places the cue ball at the start marker's position, looking the ball up by scene path
 * if it is unassigned, then destroys the marker.
 */
using UnityEngine;

public class CueSetter : MonoBehaviour {

    public Transform _startPosition;

    [SerializeField]
    private GameObject _cueBall;

    // Use this for initialization
    void Start () {
        if (_cueBall == null)
        {
            _cueBall = GameObject.Find("StageSet/BallManager/CueBallParent/CueBall");
        }

        _cueBall.transform.position = _startPosition.position;
        Destroy(_startPosition.gameObject);
	}
	
}
