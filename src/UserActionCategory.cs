    /// <summary>
    /// Player actions that can be counted, covering driving events, pickups, crashes, revives,
    /// purchases and upgrades. Values run from 0 to 18 without gaps, so they can index a 19-entry
    /// array.
    /// </summary>
    public enum UserActionCategory
    {
        Distance = 0,
        Points = 1,
        OncomingLane = 2,
        Combo = 3,
        PickFuel = 4,
        PickCoin = 5,
        ReviveCrash = 6,
        ReviveFuel = 7,
        Crash = 8,
        CrashNoFuel = 9,
        BuyCar = 10,
        BuyDisk = 11,
        BuyVynil = 12,
        BuyColor = 13,
        UpgradeFuelCan = 14,
        FaceCrash = 15,
        CarCollide = 16,
        NearMiss = 17,
        BuyUpgrade = 18,
    }
