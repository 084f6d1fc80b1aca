/*
 * Holds the car-select data. AutoInit loads five price tables and the saved upgrade array,
 * UpdateInfo turns them into one CarInfoPanel per car, and BuyCar and CarSellected change the
 * saved game. InitStart and RefreshStart call AutoInit before UpdateInfo because UpdateInfo
 * indexes PriceData and CarUpgrades. The virtual hooks are empty here, so a subclass supplies the
 * on-screen response.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CarSelectModel : MonoBehaviour
{
    public ProgressManager.CarUpgrades[] CarUpgrades;
    /// <summary>
    /// Holds indices 0 to 4 only, filled by AutoInit.
    /// </summary>
    private ShopData[] PriceData;

    public class CarInfoPanel
    {
        public bool isBuyed = false;
        public bool isUpgradeAvalible = false;
        public bool isPurchaseAvalible = false;
        public string Name = string.Empty;
    }

    private int _totalCoins = 0;
    /// <summary>
    /// Read live on each call, so checks see spends made elsewhere.
    /// </summary>
    private int TotalCoins
    {
        get
        {
            return ProgressManager.instance.game.currency;
        }
    }

    public List<CarInfoPanel> CarsInfo = new List<CarInfoPanel>();

    public virtual void InitStart()
    {
        AutoInit();
        UpdateInfo();
        InitView();
        CheckAutoBuy();
    }

    public virtual void RefreshStart()
    {
        AutoInit();
        UpdateInfo();
        CheckAutoBuy();
    }

    IEnumerator AnimateText(Text t, int from, int to, int max)
    {

        while (from <= to)
        {
            t.text = string.Format("{0}/{1}", from, max);
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            from++;
        }
    }

    void AutoInit()
    {
        var priceData = new ShopData[5];

        for (int i = 0; i < 5; i++)
        {
            priceData[i] = Config.LoadShopData("ShopPricesCar/ShopPricesCar_" + i);
        }
        CarUpgrades = ProgressManager.instance.cars;

        PriceData = priceData;
    }

    public void UpdateInfo()
    {
        // Loops over boughtCars, so PriceData needs at least as many entries as that array.
        // isPurchaseAvalible is never set here and stays false.
        for (int i = 0; i < ProgressManager.instance.game.boughtCars.Length; i++)
        {
            var info = new CarInfoPanel
            {
                Name = PriceData[i].CarName,
                isBuyed = ProgressManager.instance.game.boughtCars[i],
                isUpgradeAvalible = isUpgradeAvalible(i)
            };

            // Overwrites existing slots, so repeated refreshes keep one entry per boughtCars
            // element and the indices stay aligned.
            if (CarsInfo.Count > i)
                CarsInfo[i] = info;
            else
                CarsInfo.Add(info);
        }
    }

    public bool isPurchaseAvalible(int car)
    {
        return PriceData[car].CarPrice <= TotalCoins;
    }

    /// <summary>
    /// Returns true at the first affordable next step, checking absorbers, armor, decals, engine,
    /// nitro, weapons, wheels and ram in that order. For leveled parts the next price sits at level
    /// + 1. With engineActLev 1 and an Engine array of length 4, Engine[2] is compared with the
    /// cash. At level 3 the length test 4 &gt; 4 fails, so the engine counts as maxed.
    /// </summary>
    public bool isUpgradeAvalible(int car)
    {
        int totalCash = ProgressManager.instance.game.currency;

        if (PriceData[car].Absorbers.Length > CarUpgrades[car].boughtAbsorbers + 1 && PriceData[car].Absorbers[CarUpgrades[car].boughtAbsorbers + 1] <= totalCash)
        {
            return true;
        }
        if (PriceData[car].Armor.Length > CarUpgrades[car].armorActLev + 1 && PriceData[car].Armor[CarUpgrades[car].armorActLev + 1] < totalCash)
        {
            return true;
        }
        // Decals are bought one by one. A decal counts when its bought flag is false and its price
        // fits.
        for (int i = 0; i < PriceData[car].Decals.Length; i++)
        {
            if (!CarUpgrades[car].boughtDecals[i] && PriceData[car].Decals[i] <= totalCash)
            {
                return true;
            }
        }
        if (PriceData[car].Engine.Length > CarUpgrades[car].engineActLev + 1 && PriceData[car].Engine[CarUpgrades[car].engineActLev + 1] <= totalCash)
        {
            return true;
        }
        if (PriceData[car].Nitro.Length > CarUpgrades[car].nitroActLev + 1 && PriceData[car].Nitro[CarUpgrades[car].nitroActLev + 1] <= totalCash)
        {
            return true;
        }
        if (PriceData[car].Weapons.Length > CarUpgrades[car].boughtWeapons + 1 && PriceData[car].Weapons[CarUpgrades[car].boughtWeapons + 1] <= totalCash)
        {
            return true;
        }
        if (PriceData[car].Wheels.Length > CarUpgrades[car].boughtWheels + 1 && PriceData[car].Wheels[CarUpgrades[car].boughtWheels + 1] <= totalCash)
        {
            return true;
        }
        // A ramSkiner value of -1 marks that ram option as not owned yet.
        for (int i = 0; i < PriceData[car].Ram1.Length; i++)
        {
            if (CarUpgrades[car].ramSkiner[i] == -1 && PriceData[car].Ram1[i] <= totalCash)
            {
                return true;
            }
        }
        return false;
    }

    public virtual void InitView()
    {
    }

    void CheckAutoBuy()
    {
    }

    /// <summary>
    /// Only num 1 is handled. Any other value falls through the switch with no purchase and no
    /// coins panel.
    /// </summary>
    public void BuyCar(int num)
    {
        switch (num)
        {
            // VEHICLE
            case 1:
                // On success the car is marked bought, made active, paid for and saved, and then
                // TempRefresh lets the view redraw.
                if (TotalCoins - PriceData[num].CarPrice >= 0)
                {
                    Audio.PlayAsync("shop_purchase");
                    ProgressManager.instance.game.boughtCars[1] = true;
                    ProgressManager.instance.game.activeCar = num;
                    ProgressManager.instance.game.currency -= PriceData[num].CarPrice;

                    ProgressManager.instance.Save(ProgressManager.SaveType.Game);
                    TempRefresh();
                }
                else
                {
                    ShowCoinsPanel();
                }
                break;
        }
    }

    public virtual void NoEnoughtCups(int need, int have) { }
    public virtual void CompleatNemesis(int progress, int max) { }
    public virtual void TempRefresh() { }
    public virtual void ShowCoinsPanel() { }
    public virtual void ShowEarnStarsWindow(int stars) { }
    protected virtual void UpdateDiscounts() { }

    /// <summary>
    /// An owned car becomes both activeCar and RealActiveCar and gets a per-car PlayerPrefs flag.
    /// An unowned car goes to BuyCar instead.
    /// </summary>
    public void CarSellected(int num)
    {
        if (ProgressManager.instance.game.boughtCars[num])
        {
            ProgressManager.instance.game.activeCar = num;
            ProgressManager.instance.game.RealActiveCar = num;
            PlayerPrefs.SetInt("CarSelectUnlockedClicked_" + num, 1);
        }
        else
        {
            BuyCar(num);
        }
    }

    public void Back()
    {
        GameManager.instance.LoadLevel("Levels", false);
    }
}
