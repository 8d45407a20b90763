/// <summary>
/// Counts the races started since the game was launched.
/// </summary>
public class CharacterWindowManager
{
	public static int RaceCounts { get; set; }
}
