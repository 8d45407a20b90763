/// <summary>
/// Progress adds up over all races.
/// </summary>
public class SumChecker : IUserActionChecker
{
	public bool UpdateProgress(UserAction action, float count)
	{
		action.progress += count;
		return action.progress >= action.count;
	}

	public void Reset(UserAction action)
	{
	}
}
