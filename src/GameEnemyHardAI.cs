/*
 * Aims the cue for the hard computer player. It picks the pocket whose direction from the target
 * ball is closest to a base angle, finds a point one ball diameter behind the target along that
 * line, and returns the angle from the cue pivot to that point. selGoal gets the chosen pocket's
 * index and stays -1 when none is taken, as with an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEnemyHardAI : MonoBehaviour {
	[SerializeField] private List<GameStageGoal> _goalList;
	[SerializeField] private GameObject _cuePivot;

	public float calcTheta(Ball tBall, float baseTheta, out int selGoal) {
		// ターゲットボールをゴールに当てる角度を求める
		float goalTheta = getGoalTheta(tBall.transform.position, baseTheta, out selGoal);

		// あたるボールが当たる位置を求める
		Vector3 hitPos = calcHitPosition(tBall, goalTheta);
		
		// キューから当たる位置に向かう角度を求める
		float dX = hitPos.x - _cuePivot.transform.position.x;
		float dZ = hitPos.z - _cuePivot.transform.position.z;
		float theta = calcTheta(dX, dZ);
		
		return theta;
	}

	private float getGoalTheta(Vector3 tPos, float baseTheta, out int selGoal) {
		selGoal = -1;
		
		// ターゲットのゴールまでの角度
		float tGoalTheta = baseTheta;
		
		// 最初と比較するためのターゲットの座標
		float min = baseTheta + 180.0f;
		
		for(int i = 0; i < _goalList.Count; i++) {
			// ターゲットからゴールまでの角度を求める
			Vector3 gPos = _goalList[i].transform.position;
			float dX = gPos.x - tPos.x;
			float dZ = gPos.z - tPos.z;
			
			// Avoids dividing by zero in the arctangent when the pocket lies straight along z.
			if(dX == 0) dX = 0.0001f;
			
			// dXとdYから角度を求める
			float theta = calcTheta(dX, dZ);
			
			// 比較するための値を算出
			float tempMin = baseTheta - theta;
			// Folds differences above 180 and below -180 so the shorter way round is compared.
			tempMin = tempMin > 180 ? 360 - tempMin : tempMin < -180 ? 360 + tempMin : tempMin;
			
			// Only a strictly larger difference is skipped, so on a tie the later pocket replaces
			// the earlier one.
			if(Mathf.Abs(min) < Mathf.Abs(tempMin)) continue;
			
			// 値を保存
			tGoalTheta = theta;
			min = tempMin;
			selGoal = i;
		}
		return tGoalTheta;
	}

	/// <summary>
	/// Example: dX = 1, dZ = 0 gives atan 0, then pi/2, plus pi for a positive dX, which is 270
	/// degrees; minus 180 leaves 90. With dX = -1 the result is 270.
	/// </summary>
	private float calcTheta(float dX, float dZ) {
		// dXとdYから角度を求める
		float rad = Mathf.Atan(dZ / dX);
		// ラジアン角をデグリー角に変換
		rad = -rad + (Mathf.PI / 2);
		
		if(dX > 0) rad += Mathf.PI;
		float theta = rad / Mathf.PI * 180.0f;
		theta -= 180.0f;
		if(theta < 0) theta = 360.0f + theta;

		return theta;
	}

	private Vector3 calcHitPosition(Ball tBall, float theta) {
		// 角度を360度から90度以下の角度に求める
		// 第一象限から第四象限が重なるとされるので
		for(int i = 0; i < 4; i++) {
			// Reflects the angle within its quadrant. For example, 30 becomes 60 and 100 becomes
			// 170.
			if(theta > 90.0f * i && theta <= 90.0f * (i + 1)) {
				theta = 90.0f * (i + 1) - theta + 90.0f * i;
				break;
			}
		}
		
		// 求めた角度からボールが当たる座標をざっくり求める
		// あたるボールの直径で通る距離を求める
		// 直径で通過する距離
		float rad = theta / 180.0f * Mathf.PI;
		float dX = Mathf.Cos(rad) * ConstData.BALL_RADIUS * 2.0f;
		float dZ = Mathf.Sin(rad) * ConstData.BALL_RADIUS * 2.0f;
		Debug.Log("Hit:dX:" + dX + " dZ:" + dZ + " rad:" + rad + " theta:" + theta);
		
		// deltaの調整
		if(theta >= 270.0f || (theta > 90.0f && theta <= 180.0f)) {
			dX *= -1;
			dZ *= -1;
		}
		
		// The hit point is one diameter back from the target ball along the reflected direction.
		Vector3 hitPos = tBall.transform.position - new Vector3(dX, 0.0f, dZ);
		return hitPos;
	}
}
