/// <summary>
/// Currency a purchase is paid in: cash or gold.
/// </summary>
public enum LBPurchaseType
{
    Cash,
    Gold
}
