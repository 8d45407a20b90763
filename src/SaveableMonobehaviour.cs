using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A component whose serialized fields are kept in PlayerPrefs under keyToSave; it loads itself when first enabled.
/// </summary>
public abstract class SaveableMonobehaviour : MonoBehaviour, ISaveable
{
	private bool loaded;

	public virtual string keyToSave
	{
		get { return GetType().Name; }
	}

	public virtual Dictionary<string, object> Save()
	{
		return SerializableClass.SaveFields(this);
	}

	public virtual void Load(Dictionary<string, object> data)
	{
		SerializableClass.LoadFields(this, data);
	}

	public string SaveLocal()
	{
		return SaveableClass.WriteToPrefs(this);
	}

	public void LoadFromLocal()
	{
		SaveableClass.ReadFromPrefs(this);
	}

	public void MarkAsChanged()
	{
		SaveLocal();
	}

	protected virtual void OnEnable()
	{
		if (loaded)
		{
			return;
		}
		loaded = true;
		LoadFromLocal();
	}
}
