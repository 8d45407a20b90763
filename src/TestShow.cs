/// <summary>
/// Exposes Showable's showed, the GameObject's own active flag, as isShowing.
/// </summary>
public class TestShow : Showable
{
	public bool isShowing
	{
		get { return this.showed; }
	}
}
