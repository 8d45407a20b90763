/// <summary>
/// How action counts accumulate: summed overall, the best single race, or summed within one race.
/// </summary>
public enum UserActionCheckerType
    {
        Sum = 0,
        OneRaceMax = 1,
        SumOneRace = 2
    }
