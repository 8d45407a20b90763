namespace ObreDor
{
	/// <summary>
	/// Keys of a window's manual events.
	/// </summary>
	public enum EventHandlerType
	{
	}
}
