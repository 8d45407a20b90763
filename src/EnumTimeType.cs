/// <summary>
/// Units of time ordered from seconds up to days, with values 0 to 3.
/// </summary>
public enum EnumTimeType
{
    Seconds = 0,
    Minutes = 1,
    Hours = 2,
    Days = 3
}
