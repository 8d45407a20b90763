/*
 * On click, stores 1 under the configured PlayerPrefs key.
 */
using UnityEngine;

public class ButtonShowNever : MonoBehaviour
{
	public string prefsKey = Constants.Prefs.LOGIN_TO_GP;

	private void OnClick()
	{
		PlayerPrefs.SetInt(this.prefsKey, 1);
	}
}
