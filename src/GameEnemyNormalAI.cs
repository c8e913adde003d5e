/*
 * Aims the cue for the normal computer player. If a ball-sized sphere cast from the cue pivot
 * along the base angle first hits the wanted ball, that angle is used. Otherwise it sweeps outward
 * in 0.1-degree steps, first up to about +15 and then down to about -15, and returns the first
 * angle that hits it. If none does, it returns the base angle.
 */
using UnityEngine;

public class GameEnemyNormalAI : MonoBehaviour {
	// シルエットに当たらなくてもシルエットと重なるボールが当たるいくらか
	private static float SEARCH_THETA = 15.0f;
	[SerializeField] private GameObject _cuePivot;

	/// <summary>
	/// 候補となるボールを求めて、シルエットから当たるボールを求める
	/// </summary>
	public float calcTheta(float baseTheta, int ballNumber) {
		// 最初のシルエットがいい感じならこのまま返す
		if(isHitSameBall(baseTheta, ballNumber)) return baseTheta;
		
		// 当たる判定が無いので検索をかける
		float tTheta = searchHitTheta(baseTheta, ballNumber);
		return tTheta;
	}

	private bool isHitSameBall(float theta, int ballNumber) {
		float rad = Mathf.PI * theta / 180.0f;
		// Sine feeds x and cosine feeds z, so 0 degrees points along +z and 90 along +x.
		float dX = Mathf.Sin(rad);
		float dZ = Mathf.Cos(rad);
		
		RaycastHit hit = new RaycastHit();
		Vector3 tPos = new Vector3(0.0f, 0.0f, 0.0f);
		Ray tRay = new Ray(_cuePivot.transform.localPosition, new Vector3(dX, 0.0f, dZ));
		int tLayerMask = LayerMask.GetMask("Ball");
		// Only the first ball on the Ball layer counts, so a nearer ball blocking the line makes
		// the angle fail.
		if(Physics.SphereCast(tRay, ConstData.BALL_RADIUS, out hit, float.PositiveInfinity, tLayerMask)) {
			Ball tBall = hit.collider.GetComponent<Ball>();
			if(!tBall) return false;
			
			// 同じナンバーのボールにあたるか
			if(tBall.BallNumber == ballNumber) return true;
			return false;
		}
		return false;
	}

	private float searchHitTheta(float baseTheta, int ballNumber) {
		// 検索した角度
		float sTheta = 0.0f;

		// シルエットから+側の検索
		do {
			sTheta += 0.1f;
			if(isHitSameBall(baseTheta + sTheta, ballNumber)) {
				return (baseTheta + sTheta);
			}
		} while(sTheta <= SEARCH_THETA);

		// シルエットから-側の検索
		sTheta = 0.0f;
		do {
			sTheta -= 0.1f;
			if(isHitSameBall(baseTheta + sTheta, ballNumber)) {
				return (baseTheta + sTheta);
			}
		} while(sTheta >= -SEARCH_THETA);
		return baseTheta;
	}
}
