using UnityEngine;

public class ButtonShowNever : MonoBehaviour
{
	public string prefsKey = "loginToGP";

	private void OnClick()
	{
		// Stores a flag under the configured key so the prompt can stay hidden on later runs.
		PlayerPrefs.SetInt(this.prefsKey, 1);
	}
}
