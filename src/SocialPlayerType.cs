/// <summary>
/// Типы игроков различных социальных сетей, PC - не определено
/// </summary>
public enum SocialPlayerType
{
    GooglePlay,
    GameCenter,
    Editor,
    Facebook,
    /// <summary>
    /// None is last (4), so a default-initialised field holds GooglePlay, not None.
    /// </summary>
    None
}
