/*
 * Holds the PlayerPrefs key strings for saved settings and progress; the INT, FLOAT or BOOL part
 * of each name matches the typed getter and setter used with it, as InitData shows.
 */
using UnityEngine;

public static class DataKey{
	public static string DATAKEY_INT_GAME_VERSION = "SytalorDatakeyIntGameVersion";
	public static string DATAKEY_FLOAT_SOUND = "SytalorDatakeyFloatSound";
	public static string DATAKEY_INT_GAME_MODE = "SytalorDatakeyIntGameMode";
	public static string DATAKEY_INT_GAME_CLEAR_BALL_NUMBER = "SytalorDatakeyIntGameClearBallNumber";
	public static string DATAKEY_INT_GAME_ENEMY_STRONG = "SytalorDatakeyIntGameEnemyStrong";
	public static string DATAKEY_INT_GAME_MAX_OPEN_STAGE = "SytalorDatakeyIntGameMaxOpenStage";
	public static string DATAKEY_INT_GAME_SELECT_STAGE = "SytalorDatakeyIntGameSelectStage";
	public static string DATAKEY_BOOL_GAME_SELECT_HOLE = "SytalorDatakeyBoolGameSelectHole";
}
