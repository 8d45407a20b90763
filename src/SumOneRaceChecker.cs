/// <summary>
/// Progress adds up within the current race.
/// </summary>
public class SumOneRaceChecker : IUserActionChecker
{
	public bool UpdateProgress(UserAction action, float count)
	{
		action.progress += count;
		return action.progress >= action.count;
	}

	public void Reset(UserAction action)
	{
		action.progress = 0f;
	}
}
