/// <summary>
/// Тип покупаемого предмета
/// </summary>
public enum BuyableItemType
{
    /// <summary>
    /// Короб с краской для машины
    /// </summary>
    Color = 0,
    /// <summary>
    /// Коробка с колесами
    /// </summary>
    Disk = 1,
    /// <summary>
    /// Коробки с винилом
    /// </summary>
    Vynil = 2,
    /// <summary>
    /// Улучшение
    /// </summary>
    Upgrade = 3,
    /// <summary>
    /// Машина, объект покупки
    /// </summary>
    Car = 255
}
