/// <summary>
/// Карта заезда
/// </summary>
public enum RaceMap
{
    /// <summary>
    /// The only map. CityDay = 0, which is also the value of an unset field.
    /// </summary>
    CityDay

}
