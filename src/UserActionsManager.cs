using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

/// <summary>
/// Achievements: the actions listed in Resources/UserActions, their progress and status saved under Prefs.ACTIONS_MANAGER.
/// </summary>
public class UserActionsManager : SaveableClass
{
	private static UserActionsManager instance;

	private static readonly Dictionary<UserActionCheckerType, IUserActionChecker> checkers = new Dictionary<UserActionCheckerType, IUserActionChecker>
	{
		{ UserActionCheckerType.Sum, new SumChecker() },
		{ UserActionCheckerType.OneRaceMax, new OneRaceMaxChecker() },
		{ UserActionCheckerType.SumOneRace, new SumOneRaceChecker() }
	};

	public List<UserAction> actions = new List<UserAction>();

	/// <summary>
	/// Created and loaded on first use.
	/// </summary>
	public static UserActionsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UserActionsManager();
				instance.LoadFromLocal();
			}
			return instance;
		}
	}

	private UserActionsManager()
	{
		var asset = Resources.Load<TextAsset>("UserActions");
		foreach (object data in (List<object>)Json.Deserialize(asset.text))
		{
			var action = new UserAction();
			action.Load((Dictionary<string, object>)data);
			actions.Add(action);
		}
	}

	public override string keyToSave
	{
		get { return Constants.Prefs.ACTIONS_MANAGER; }
	}

	/// <summary>
	/// Only the progress and status of each action, by id.
	/// </summary>
	public override Dictionary<string, object> Save()
	{
		var data = new Dictionary<string, object>();
		foreach (UserAction action in actions)
		{
			data[action.id] = new Dictionary<string, object> { { "progress", action.progress }, { "status", (int)action.status } };
		}
		return data;
	}

	public override void Load(Dictionary<string, object> data)
	{
		foreach (UserAction action in actions)
		{
			object saved;
			if (data.TryGetValue(action.id, out saved))
			{
				action.LoadFromDictionary(saved as Dictionary<string, object>);
			}
		}
	}

	public void RegisterEvent(UserActionCategory category, float count)
	{
		foreach (UserAction action in actions)
		{
			if (action.status != UserActionStatus.Active || action.category != category)
			{
				continue;
			}
			if (!checkers[action.checkerType].UpdateProgress(action, count))
			{
				MarkAsChanged();
				continue;
			}
			action.status = UserActionStatus.Done;
			MarkAsChanged();
			if (AchievementWindow.Instance != null)
			{
				AchievementWindow.Instance.ShowAchievement(Localization.Get(action.titleKey), Localization.Get(action.descriptionKey));
			}
		}
	}

	/// <summary>
	/// A race starts: every action is reset by its checker, and the progress so far is saved.
	/// </summary>
	public void Reset()
	{
		foreach (UserAction action in actions)
		{
			checkers[action.checkerType].Reset(action);
		}
		MarkAsChanged();
	}
}
