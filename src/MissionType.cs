/// <summary>
/// Тип заезда
/// </summary>
public enum MissionType
{
    /// <summary>
    /// Свободная езда.
    /// </summary>
    FreeRide,
    /// <summary>
    /// Проезд дистанции.
    /// </summary>
    Distance,
    /// <summary>
    /// Проезд в течение времени.
    /// </summary>
    Time,
    /// <summary>
    /// TimeTrial takes 3 implicitly. New members go after it so that existing values keep their
    /// numbers.
    /// </summary>
    TimeTrial

}
