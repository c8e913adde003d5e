/*
 * Tracks per-ball flags and plays a collision sound after ball contacts. OnCollisionEnter sets the
 * bumper flag on touching anything whose name contains "Bumper". During the SHOT or MOVE_BALL
 * states only, a ball contact arms the sound, unless this ball's own name contains "CueBall".
 * LateUpdate then checks the speed each frame until the sound plays or the wait runs out.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	/// <summary>
	/// Frames LateUpdate waits for enough speed: checks run for counts 0 to 10, so eleven frames at
	/// most.
	/// </summary>
	static  int MAX_COL_SOUND = 10;

//--------------------------------------
// public function
//--------------------------------------
	public int BallNumber { 
		set{ _ballNumber = value;}
		get{ return _ballNumber;}
	}

	public bool CollisionBumper { set{ _collisionBumper = value;} get{ return _collisionBumper;}}
	public bool EnableBall { set{ _enableBall = value;} get{ return _enableBall;}}

	public bool Exist { set{ _exist = value;} get{ return _exist;}}


//--------------------------------------
// private function
//--------------------------------------
	 void OnCollisionEnter(Collision col){
		if (col.gameObject.name.Contains ("Bumper")) {
			_collisionBumper = true;
		}
		if (col.gameObject.name.Contains ("Ball")) {
			// Contacts outside these two states neither arm the sound nor reset the counter.
			if( GameState.Instance.getState() != GameState.STATE.SHOT && GameState.Instance.getState() != GameState.STATE.MOVE_BALL ){
				return;
			}
			if( gameObject.name.Contains("CueBall")){
				// 手玉の時は音つけない
			}else{
				_colEnter = true;
				// Resetting the count means a new contact restarts the window even while one is
				// pending.
				_colNum = 0;
			}
		}
	}

	void LateUpdate(){
		// 前後の値を参照して音を鳴らしたい
		// 完全に止まるまで_colNumの時間待つ。
		// 強く当たった時は音が鳴る
		if( _colEnter){
			Rigidbody rigid = this.GetComponent<Rigidbody>();
			// A contact that leaves this ball slower than 0.1 for the whole window makes no sound.
			if( rigid.velocity.magnitude >= 0.1f){
				// 音を鳴らす
				_colEnter = false;
				SoundManager.Instance.ManagerSE.playSoundEffect("sound_game_ball_collision");
			}else if( _colNum >= MAX_COL_SOUND){
				_colEnter = false;
			}
			_colNum++;
		}
	}

//--------------------------------------
// private instance
//--------------------------------------
	
	// ボールナンバー
	[SerializeField] int _ballNumber = 0;
	// バンパーと接触したフラグ（プレイヤーのボール取り進めるフラグだけど、分かりづらいからこっちへ）
	bool _collisionBumper = false;

	bool _enableBall = false;

	//　プレイヤーボールと衝突している
	bool _colEnter = false;

	// プレイヤーボールと衝突音つける時間
	int _colNum = 0;

	// 存在が有効かどうか
	bool _exist = true;
}
