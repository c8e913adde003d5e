/*
 * Opens the nine-ball rules in nine-ball mode and the eight-ball rules for any other saved game
 * mode.
 */
using UnityEngine;

public class GameRuleButton : MonoBehaviour {
	[SerializeField] private GameObject _nineRule;
	[SerializeField] private GameObject _eightRule;
	
	public void clickRuleButton() {
		int gameMode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
		
		if(gameMode == (int)ConstData.GAME_MODE.MODE_NINEBALL) {
			_nineRule.SetActive(true);
		} else {
			_eightRule.SetActive(true);
		}
	}
}
