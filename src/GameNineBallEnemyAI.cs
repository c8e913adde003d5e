/*
 * Aims at the lowest-numbered ball on the table. The base angle comes from that ball's position;
 * HARD refines it with pocket aiming and NORMAL with the sweep search, while other levels keep the
 * base angle.
 */
using UnityEngine;

public class GameNineBallEnemyAI : BaseEnemyAI {
	public override float calcCueTheta() {
		int strongLevel = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG);
		// 一番数字が小さいボールを探す
		int minNumber = GameBallInfoManager.Instance.searchMinBallNumber();
		Ball tBall = GameBallInfoManager.Instance.searchBallByNumber(minNumber);
		
		// 角度を求める
		float tTheta = calcBallTheta(tBall.transform.position);
		
		// 一番数字が小さいボールと枠を使った角度を求める
		if(strongLevel == (int)ConstData.ENEMY_STRONG.HARD) {
			int gNum = -1;
			tTheta = _hardAI.calcTheta(tBall, tTheta, out gNum);
		}
		// 一番数字が小さいボールをシルエットから角度を求める
		else if(strongLevel == (int)ConstData.ENEMY_STRONG.NORMAL) {
			tTheta = _normalAI.calcTheta(tTheta, tBall.BallNumber);
		}
		
		return tTheta;
	}
}
