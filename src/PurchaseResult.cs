/// <summary>
/// Результат покупки
/// </summary>
public enum PurchaseResult: byte
{
    Success = 0,
    NotEnoughCash = 1,
    NotEnoughGold = 2,
    AlreadyInInventory = 3,
    WrongType = 4,
    /// <summary>
    /// Низкий уровень
    /// </summary>
    LowLevel = 5,
    /// <summary>
    /// The enum is byte-backed, so 255 is the largest value it can hold, and Unknown takes it.
    /// </summary>
    Unknown = 255,
}
