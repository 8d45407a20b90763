using UnityEngine;

/// <summary>
/// Progress is the largest value reported in the current race.
/// </summary>
public class OneRaceMaxChecker : IUserActionChecker
{
	public bool UpdateProgress(UserAction action, float count)
	{
		action.progress = Mathf.Max(action.progress, count);
		return action.progress >= action.count;
	}

	public void Reset(UserAction action)
	{
		action.progress = 0f;
	}
}
