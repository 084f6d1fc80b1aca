using System;

/// <summary>
/// Keeps every car's saved upgrades in step with its price tables.
/// </summary>
public class CarsDefaultUpgrades
{
    public static readonly CarsDefaultUpgrades instance = new CarsDefaultUpgrades();

    /// <summary>
    /// Where a table has more decals or ram skins than the save, the new ones start unbought:
    /// false, and -1 for a ram skin.
    /// </summary>
    public void UpdateSettings()
    {
        var cars = ProgressManager.instance.cars;
        for (int i = 0; i < cars.Length; i++)
        {
            ShopData prices = Config.LoadShopData("ShopPricesCar/ShopPricesCar_" + i);
            if (cars[i].boughtDecals.Length < prices.Decals.Length)
            {
                Array.Resize(ref cars[i].boughtDecals, prices.Decals.Length);
            }
            int rams = cars[i].ramSkiner.Length;
            if (rams < prices.Ram1.Length)
            {
                Array.Resize(ref cars[i].ramSkiner, prices.Ram1.Length);
                Array.Fill(cars[i].ramSkiner, -1, rams, prices.Ram1.Length - rams);
            }
        }
    }
}
