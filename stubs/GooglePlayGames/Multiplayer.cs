// Stand-in for Google Play Games' multiplayer types: only their names are used.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}
