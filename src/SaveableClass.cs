using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

/// <summary>
/// A SerializableClass kept in PlayerPrefs as JSON under keyToSave.
/// </summary>
public abstract class SaveableClass : SerializableClass, ISaveable
{
	public abstract string keyToSave { get; }

	public string SaveLocal()
	{
		return WriteToPrefs(this);
	}

	public void LoadFromLocal()
	{
		ReadFromPrefs(this);
	}

	public void MarkAsChanged()
	{
		SaveLocal();
	}

	/// <summary>
	/// Writes item.Save() as JSON under item.keyToSave and returns the JSON.
	/// </summary>
	public static string WriteToPrefs(ISaveable item)
	{
		string json = Json.Serialize(item.Save());
		PlayerPrefs.SetString(item.keyToSave, json);
		return json;
	}

	/// <summary>
	/// Loads item from the JSON under item.keyToSave, when there is any.
	/// </summary>
	public static void ReadFromPrefs(ISaveable item)
	{
		if (!PlayerPrefs.HasKey(item.keyToSave))
		{
			return;
		}
		var data = Json.Deserialize(PlayerPrefs.GetString(item.keyToSave)) as Dictionary<string, object>;
		if (data != null)
		{
			item.Load(data);
		}
	}
}
