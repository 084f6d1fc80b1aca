/// <summary>
/// The shop window as another screen sees it.
/// </summary>
public interface IShopWindowView
{
    /// <summary>
    /// Opens on the coin tab when isCoins, else on the tab last chosen; onChanged is called each
    /// time the window changes the balances.
    /// </summary>
    void Show(bool isCoins, System.Action onChanged);
}
