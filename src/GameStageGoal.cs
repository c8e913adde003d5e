using UnityEngine;
using System.Collections.Generic;

public class GameStageGoal : MonoBehaviour {
	[SerializeField] private int _goalNumber;
	
	// ポケットしたボールの数を保存 
	private List<int> _goalNumberList = new List<int>();
	
	public int GoalNumber {
		get { return _goalNumber; }
	}

	public List<int> GoalNumberList {
		get { return _goalNumberList; }
	}
	
	/// <summary>
	/// Marks the ball as pocketed and keeps its number; GameBallShotInit empties the list where a shot
	/// starts, so it holds the balls of this shot.
	/// </summary>
	public void OnTriggerEnter(Collider col) {
		Ball tBall = col.GetComponent<Ball>();
		if(!tBall) return;
		
		// ボールをポケットしたことを記録する
		tBall.Exist = false;
		
		// ポケットしたボールの番号を記録
		_goalNumberList.Add(tBall.BallNumber);
		
		// SE再生
		SoundManager.Instance.ManagerSE.playSoundEffect("sound_game_ball_pocket");
		
		Debug.Log("ゴール:" + _goalNumber + " 落ちた番号:" + tBall.BallNumber);
	}
}
