/*
 * Runs the computer's turn each time this object is enabled. After a short wait it asks the nine-
 * or eight-ball brain for a target angle and turns the cue pivot toward it at 180 degrees per
 * second the shorter way. It then snaps to the exact angle, sets the cue ball's power, shoots and
 * disables itself.
 */
using UnityEngine;
using System.Collections;

public class GameEnemyAI : MonoBehaviour {
	// 枠内エリア
	[SerializeField] private BaseEnemyAI _nineAI;
	[SerializeField] private BaseEnemyAI _eightAI;

	// キュー回転用
	[SerializeField] private GameObject _cuePivot;
	[SerializeField] private GameCueStick _cueStick;

	private void OnEnable() {
		StartCoroutine("startEnemyTurn");
	}

	private IEnumerator startEnemyTurn() {
		yield return new WaitForSeconds(0.2f);

		BaseEnemyAI brain = getBrain();
		float tTheta = brain.calcCueTheta();
		float sTheta = _cuePivot.transform.localEulerAngles.y;
		
		float vector = selectRollVector(tTheta, sTheta);
		float speed = 180.0f;
		while(true) {
			float value = Time.deltaTime * (vector * speed);
			// The end test runs before each step, so a step that would reach or pass the target
			// ends the turn instead of overshooting.
			if(isEndRoll(sTheta, tTheta, value)) {
				Vector3 eulerAngles = _cuePivot.transform.localEulerAngles;
				eulerAngles.y = tTheta;
				_cuePivot.transform.localEulerAngles = eulerAngles;
				// The computer always shoots at a fixed power of 7.
				GameBallInfoManager.Instance.CueBall.GetComponent<CueBall>().Power = 7.0f;
				break;
			}

			rollCue(value);
			yield return null;
		}

		yield return new WaitForSeconds(0.3f);

		_cueStick.shot();

		// Disabling the object lets the next enable start a fresh turn through OnEnable.
		gameObject.SetActive(false);
		
		// SE再生
		SoundManager.Instance.ManagerSE.playSoundEffect("sound_game_ball_collision");
	}

	private BaseEnemyAI getBrain() {
		int gameMode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
		if(gameMode == (int)ConstData.GAME_MODE.MODE_NINEBALL) return _nineAI;
		return _eightAI;
	}

	/// <summary>
	/// Example: with a start of 350 and a target of 10, dr_plus is 340 and dr_minus is 20, so it
	/// returns 1 and turns up through 360. With a start of 10 and a target of 350 it returns -1.
	/// </summary>
	private float selectRollVector(float tTheta, float sTheta) {
		float dr_plus = sTheta - tTheta;
		float dr_minus = tTheta - sTheta;
		if(dr_plus < 0) dr_plus += 360.0f;
		if(dr_minus < 0) dr_minus += 360.0f;
		if(dr_plus < dr_minus) return -1;
		
		return 1;
	}

	private void rollCue(float value) {
		Vector3 eulerAngles = _cuePivot.transform.localEulerAngles;
		eulerAngles.y += value;
		// Wraps the angle back into the 0 to 360 range after a step.
		if(eulerAngles.y < 0) eulerAngles.y += 360;
		if(eulerAngles.y > 360) eulerAngles.y -= 360;
		_cuePivot.transform.localEulerAngles = eulerAngles;
	}

	/// <summary>
	/// Tests the angle after the pending step against the start and the target. For a positive step
	/// from 20 toward 60, a new angle of 61 returns true.
	/// </summary>
	private bool isEndRoll(float sT, float tT, float value) {
		float newSTheta = _cuePivot.transform.localEulerAngles.y + value;

		// ローリング方向が反時計回りの場合
		if(value > 0) {
			// シルエットが実線の上にある場合で範囲内
			if(sT > tT && newSTheta >= tT && newSTheta < sT) return true;
			// シルエットが実線の下にある場合で上回ったアウト
			if(sT <= tT && newSTheta >= tT) return true;
		}
		// ローリング方向が時計回りの場合
		else if(value < 0) {
			// シルエットが実線の上にある場合で下回ったらアウト
			if(sT >= tT && newSTheta <= tT) return true;
			// シルエットが実線の下にある場合で範囲内
			if(sT < tT && newSTheta <= tT && newSTheta > sT) return true;
		}
		return false;
	}
}
