/*
 * After the foul eyecatch's fade ends, moves the game to the TURN_CHANGE_UI state.
 */
using UnityEngine;

public class GameFoulEyecatch : BaseEyecatch {
	protected override void endFadeEyecatch() {
		GameState.Instance.changeState(GameState.STATE.TURN_CHANGE_UI);
	}
}
