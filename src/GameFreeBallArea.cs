/*
 * Lets the player place the cue ball by hand while it is in free-ball mode. During a drag in the
 * SHOT state, the touched point on the Floor collider becomes the cue ball's position. After the
 * pointer has been released for 0.2 seconds with no collision selected, free-ball mode ends:
 * collision and gravity are restored and the roll area takes over.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFreeBallArea : MonoBehaviour {
	[SerializeField] private Camera _mainCamera;
	[SerializeField] private GameRollArea _rollArea;
	[SerializeField] private GameTurnChangeDetector _changeTurn;
	
	[SerializeField] private Slider _slider;
	[SerializeField] private Button _cameraButton;

	private float _okSpendTime = 0.0f;

	private void Update() {
		BaseCueBall tCueBall = BaseBallInfoManager.Instance.CueBall.GetComponent<BaseCueBall>();
		
		// 上手く表示されなかった時は取る
		// キューボールがフリーでない場合も
		if(tCueBall == null || !tCueBall.FreeBall) return;
		
		if(!MouseDrag.Instance.isMouseDrag()) {
			CueBall tBall = tCueBall.GetComponent<CueBall>();
			// While the cue ball is selected as colliding, the slider and camera button are locked
			// and the timer does not advance, so placement cannot end there.
			if(tBall != null && tBall.SelectCollision) {
				_slider.interactable = false;
				_cameraButton.interactable = false;
				return;
			}
			_slider.interactable = true;
			_cameraButton.interactable = true;
			
			// 連続でタッチしていた場合フリーボールを解除する
			_okSpendTime += Time.deltaTime;
			if(_okSpendTime >= 0.2f) {
				Debug.Log("releaseFreeBallMouseDown");
				releaseFreeBallMode();
			}
			return;
		}
		// Any drag frame resets the timer, so the release must last 0.2 seconds without a break.
		_okSpendTime = 0f;
		
		// 描画をするときだけ
		if(GameState.Instance.getState() != GameState.STATE.SHOT) return;

		// Floor以外をタッチしている場合はキューボールを移動させない
		RaycastHit hit = getHit(Input.mousePosition);
		// A raycast miss leaves collider null, so touches that land on no collider are ignored.
		if(hit.collider == null || hit.collider.name != "Floor") return;
		// 1点目の時は決めたテーブル上以外をタッチしている場合はキューボールを移動させない
		if(_changeTurn && _changeTurn.FieldState == ConstData.FIELD_STATE.BREAKSHOT
			&& !UITouchDetector.Instance.isTouchUI(Input.mousePosition, "FreeBreakBallArea", false)) return;
		
		// スクリーン座標をワールド座標に変換する
		// ワールド座標を求める(オブジェクトに当たった座標情報)
		Vector3 screenPos = hit.point;
		Vector3 pos = tCueBall.gameObject.transform.localPosition;
		// World x maps to local x and world z maps to negative local y; local z is kept.
		pos.y = -screenPos.z;
		pos.x = screenPos.x;
		tCueBall.gameObject.transform.localPosition = pos;
	}

	private void OnDisable() {
		// Resets the timer so that the next activation starts counting from zero.
		_okSpendTime = 0f;
	}

	private void releaseFreeBallMode() {
		gameObject.SetActive(false);
		_rollArea.gameObject.SetActive(true);

		// キューボールの当たり判定と重力を戻す
		GameObject cueBall = BaseBallInfoManager.Instance.CueBall;
		Collider cueCollider = cueBall.GetComponent<Collider>();
		Rigidbody cueRigidbody = cueBall.GetComponent<Rigidbody>();
		cueCollider.isTrigger = false;
		cueRigidbody.useGravity = true;
	}

	private RaycastHit getHit(Vector3 pos) {
		RaycastHit hit = new RaycastHit();
		// 当たり判定が無い所はスクリーンに映っていないことにする
		Ray ray = _mainCamera.ScreenPointToRay(pos);
		
		Physics.Raycast(ray, out hit);
		
		return hit;
	}
}
