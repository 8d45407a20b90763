/*
 * Opens the social platform's leaderboards screen when clicked.
 */
using UnityEngine;

public class SocialOpenLeaderboards : MonoBehaviour
{
	private void OnClick()
	{
		SocialPlayer.OpenLeaderboards();
	}
}
