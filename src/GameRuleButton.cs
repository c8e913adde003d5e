using UnityEngine;

public class GameRuleButton : MonoBehaviour {
	[SerializeField] private GameObject _nineRule;
	[SerializeField] private GameObject _eightRule;
	
	/// <summary>
	/// Mode 0 shows the nine-ball rules, and any other mode the eight-ball rules.
	/// </summary>
	public void clickRuleButton() {
		int gameMode = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE);
		
		if(gameMode == 0) {
			_nineRule.SetActive(true);
		} else {
			_eightRule.SetActive(true);
		}
	}
}
