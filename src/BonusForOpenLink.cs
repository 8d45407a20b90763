/*
 * Gives a gold bonus once per key. The presence of the PlayerPrefs key marks the bonus as already
 * claimed.
 */
using UnityEngine;

public class BonusForOpenLink : MonoBehaviour {

    public string playerPrefsKey;
    public int bonus = 500;
    
    public void OnClick()
    {
        if (PlayerPrefs.HasKey(playerPrefsKey))
            return;

        PlayerPrefs.SetInt(playerPrefsKey, 1);

        DataModel.PlayerInfo.Gold += bonus;
    }
}
