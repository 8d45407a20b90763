/*
 * Each property setter saves the whole object to PlayerPrefs at once through MarkAsChanged. Gold
 * also raises MoneyChanged before it saves.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The player's gold, level and flags, saved under Prefs.PLAYER_INFO whenever one of them changes.
/// </summary>
public class PlayerInfo : SaveableClass
{
	/// <summary>
	/// SerializableClass saves and loads ObscuredInt as a plain int.
	/// </summary>
	[SerializeField]
	private ObscuredInt gold = Constants.Default.GOLD;

	[SerializeField]
	private bool paidOnce;

	[SerializeField]
	private bool isCheater;

	[SerializeField]
	private string uid;

	[SerializeField]
	private string playerName = Constants.Default.PLAYER_NAME;

	/// <summary>
	/// Public fields are saved too, but setting them directly writes nothing until the next
	/// MarkAsChanged.
	/// </summary>
	public int level = 1;

	public string emails;

	public RaceCombos raceCombos = new RaceCombos();

	public event Action<PlayerInfo> MoneyChanged;

	public override string keyToSave
	{
		get { return Constants.Prefs.PLAYER_INFO; }
	}

	public int Gold
	{
		get { return gold; }
		set
		{
			gold = value;
			// Listeners see the new value before it is written.
			if (MoneyChanged != null)
			{
				MoneyChanged(this);
			}
			MarkAsChanged();
		}
	}

	public bool PaidOnce
	{
		get { return paidOnce; }
		set
		{
			paidOnce = value;
			MarkAsChanged();
		}
	}

	public bool IsCheater
	{
		get { return isCheater; }
		set
		{
			isCheater = value;
			MarkAsChanged();
		}
	}

	/// <summary>
	/// Made once, on the first read, and saved.
	/// </summary>
	public string UID
	{
		get
		{
			if (string.IsNullOrEmpty(uid))
			{
				uid = Guid.NewGuid().ToString();
				MarkAsChanged();
			}
			return uid;
		}
	}

	public string PlayerName
	{
		get { return playerName; }
	}

	public bool IsEnoughGold(int value)
	{
		// Reads through Gold, so an amount equal to the balance counts as enough.
		return Gold >= value;
	}
}
