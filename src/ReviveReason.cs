/// <summary>
/// How a revive is paid for; Ads is an alias of Video with the value 0.
/// </summary>
public enum ReviveReason
{
    Video  = 0,
    Gold   = 1,
    Ads    = Video
}
