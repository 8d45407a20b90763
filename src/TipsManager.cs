/*
 * Shows localized tips in rotation. Keys Tip0, Tip1 and so on are counted once per run, and the
 * next index is saved in PlayerPrefs.
 */
using UnityEngine;

public class TipsManager : MonoBehaviour {

	static int tipsCount = -1;
	static int lastTipNum;

	public UILabel label;

	private void Awake()
	{
		if (tipsCount != -1)
		{
			return;
		}

		// For example, with Tip0 to Tip4 present, the loop stops at Tip5 and tipsCount is 5.
		tipsCount = 0;

		while (true)
		{
			string tipKey = "Tip" + tipsCount;

			if (!Localization.Exists(tipKey))
			{
				break;
			}

			tipsCount++;
		}
	}

	void Start () 
	{
		lastTipNum = PlayerPrefs.GetInt ("LastTipNum", 0);

		if (lastTipNum >= tipsCount)
		{
			lastTipNum = 0;
		}

		ShowNextTip ();
	}

	public void ShowNextTip()
	{
		label.text = Localization.Get("Tip" + lastTipNum);

		lastTipNum++;
		PlayerPrefs.SetInt("LastTipNum", lastTipNum);
	}
}
