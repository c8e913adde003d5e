/*
 * Groups game-wide constants and enum types that other classes use to label balls, fouls, clear
 * and turn outcomes, modes, directions and difficulty; it holds no state beyond two static values.
 */
using UnityEngine;

public static class ConstData{
	public static float BALL_RADIUS = 0.35473374f;

	public enum BALL_KIND{
		CUE = 0,
		EIGHT = 8,
		NINE = 9,
	}

	public enum CLEAR_KIND{
		NONE,
		COMMON_THREE_FOUL,
		EIGHT_ANOTHER_POCKET,
		EIGHT_GROUP_YIET,
		EIGHT_SAME_TIMING_POCKET,
		EIGHT_POCKET,
		NINE_POCKET,
	}

	/// <summary>
	/// Each direction is a separate bit, so several can be combined in one int with | and tested
	/// with &amp;; for example UP | RIGHT gives 9.
	/// </summary>
	public enum DIR_KIND{
		UP = 1 << 0, // 1
		LEFT = 1 << 1, // 2
		DOWN = 1 << 2, // 4
		RIGHT = 1 << 3, // 8
	}

	public enum ENEMY_STRONG{
		EASY = 0,
		NORMAL,
		HARD,
		DOUBLE,
	}

	public enum FIELD_STATE{
		BREAKSHOT = 0,
		OPEN,
		DEFAULT,
	}

	public enum FOUL_KIND {
		NONE = 0,
		COMMON_POCKET_CUEBALL,
		COMMON_BREAK_FOUL,
		COMMON_NO_HIT,
		COMMON_NO_HIT_CUSION,
		NINE_NO_HIT_MIN,
		EIGHT_NO_HIT_GROUP
	}

	public enum GAME_MODE{
		MODE_NINEBALL = 0,
		MODE_EIGHTBALL,
		MODE_PAZZLE,
	}
	public static int NUM_PAZZLE_STAGE = 20;

	/// <summary>
	/// The wall a bank shot is cast toward; X_MINUS is the one BaseEnemyAI.getDirection falls through to.
	/// </summary>
	public enum ROLL_WALL_DIR{
		Z_MINUS,
		X_PLUS,
		Z_PLUS,
		X_MINUS,
	}

	public enum TURN_KIND{
		NONE,
		CONTINUE,
		TURN_CHANGE,
		FOUL,
		CLEAR,
		FAILED,
	}


}
