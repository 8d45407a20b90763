/*
 * Outcome of a revive attempt: success, or one of three reasons it failed.
 */
using UnityEngine;

public enum ReviveStatus
{
    Success,
    NoGold,
    AllUsed,
    NoVideo
}
