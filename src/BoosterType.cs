/// <summary>
/// Тип бустера (улучшения за деньги)
/// </summary>
public enum BoosterType
{
    /// <summary>
    /// Расход бензина
    /// </summary>
    Fuel,
    /// <summary>
    /// Values are implicit (Fuel = 0, Health = 1), so inserting a member shifts every stored number
    /// after it.
    /// </summary>
    Health,
    Scores,
    Money
}
