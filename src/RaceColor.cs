/// <summary>
/// Цвет сообщения в подсказке гонки
/// </summary>
public enum RaceColor
{
    /// <summary>
    /// Implicit values run 0 to 2, in the order Green, Yellow, Red.
    /// </summary>
    Green,
    Yellow,
    Red
}
