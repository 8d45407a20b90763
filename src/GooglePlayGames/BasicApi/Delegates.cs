/*
 * Delegate signatures for a buffer transform, a received invitation and a turn-based match. Each
 * passes a boolean flag alongside its main argument.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The encrypt flag tells the handler which direction to transform data, and the transformed
    /// bytes are the return value.
    /// </summary>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);

    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
