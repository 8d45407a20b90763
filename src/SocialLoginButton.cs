/*
 * On click, either opens the achievements screen or starts a login. At start, it can hide itself
 * when the player is already logged in.
 */
using UnityEngine;

public class SocialLoginButton : MonoBehaviour
{
	public bool openAchievements;

	public bool hideIfLogined;

	private void Start()
	{
		if (this.hideIfLogined && SocialPlayer.IsLogined)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnClick()
	{
		if (this.openAchievements)
		{
			SocialPlayer.OpenAchievements();
		}
		else
		{
			SocialPlayer.Login(null);
		}
	}
}
