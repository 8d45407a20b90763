/*
 * Keeps a label showing the player's gold, set once in Start and then updated on each MoneyChanged
 * event.
 */
using System;
using UnityEngine;

public class MoneyObserver : MonoBehaviour
{
	public UILabel goldLabel;

	private void Start()
	{
		PlayerInfo playerInfo = DataModel.PlayerInfo;
		playerInfo.MoneyChanged += new Action<PlayerInfo>(this.PlayerInfoOnMoneyChanged);
		this.goldLabel.text = playerInfo.Gold.ToString();
	}

	private void PlayerInfoOnMoneyChanged(PlayerInfo playerInfo)
	{
		this.goldLabel.text = playerInfo.Gold.ToString();
	}

	private void OnDestroy()
	{
		// Once the data model is no longer initialized, unsubscribing is skipped, so destruction
		// during teardown does not read PlayerInfo.
		if (!DataModel.IsInitialized)
		{
			return;
		}
		PlayerInfo playerInfo = DataModel.PlayerInfo;
		if (playerInfo != null)
		{
			playerInfo.MoneyChanged -= new Action<PlayerInfo>(this.PlayerInfoOnMoneyChanged);
		}
	}
}
