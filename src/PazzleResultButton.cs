/*
 * The next button raises the stored stage by one but caps it at NUM_PAZZLE_STAGE, so with 5 stages
 * stage 5 stays 5.
 */
using UnityEngine;

public class PazzleResultButton : MonoBehaviour {
    public void clickNextButton() {
        var stage = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE);
        stage = ++stage;
        stage = stage >= ConstData.NUM_PAZZLE_STAGE ? ConstData.NUM_PAZZLE_STAGE : stage;
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE, stage);

    }

    public void clickRetryButton() {

    }
}
