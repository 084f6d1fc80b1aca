using System;

/// <summary>
/// Opens the shop window for another screen and hands the balance changes back to it.
/// </summary>
public class ShopWindowModel
{
    private readonly IShopWindowView view;

    public ShopWindowModel(IShopWindowView view)
    {
        this.view = view;
    }

    public void ShowMainPanel(bool isCoins, ProgressManager.Game game, Action<ProgressManager.Game> onChanged)
    {
        view.Show(isCoins, () => onChanged(game));
    }
}
