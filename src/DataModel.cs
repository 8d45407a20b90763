using UnityEngine;

/// <summary>
/// The player's data, created and loaded from PlayerPrefs on first use.
/// </summary>
public static class DataModel
{
	private static PlayerInfo playerInfo;

	private static Inventory inventory;

	private static RaceManager raceManager;

	private static PersonalizationManager personalizationManager;

	/// <summary>
	/// False once the kept inventory object is destroyed; the next use then loads everything afresh.
	/// </summary>
	public static bool IsInitialized
	{
		get { return inventory != null; }
	}

	public static PlayerInfo PlayerInfo
	{
		get
		{
			Init();
			return playerInfo;
		}
	}

	public static Inventory Inventory
	{
		get
		{
			Init();
			return inventory;
		}
	}

	public static RaceManager RaceManager
	{
		get
		{
			Init();
			return raceManager;
		}
	}

	public static PersonalizationManager PersonalizationManager
	{
		get
		{
			Init();
			return personalizationManager;
		}
	}

	private static void Init()
	{
		if (IsInitialized)
		{
			return;
		}
		playerInfo = new PlayerInfo();
		playerInfo.LoadFromLocal();
		raceManager = new RaceManager();
		raceManager.LoadFromLocal();

		// The inventory loads itself in OnEnable.
		var go = new GameObject("Inventory");
		Object.DontDestroyOnLoad(go);
		inventory = go.AddComponent<Inventory>();
		if (inventory.boughtCars.Count == 0)
		{
			inventory.ResetInventory();
			inventory.SaveLocal();
		}
		else
		{
			// The current car is saved apart from its boughtCars entry: loaded, they are one object again.
			int index = inventory.boughtCars.FindIndex(car => car.id == inventory.CurrentCar.id);
			if (index >= 0)
			{
				inventory.boughtCars[index] = inventory.CurrentCar;
			}
		}
		personalizationManager = new PersonalizationManager(playerInfo);
	}
}
