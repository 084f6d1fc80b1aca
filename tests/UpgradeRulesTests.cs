/*
 * Builds one car 0 state per check and asks CarSelectModel whether an upgrade can be bought with a
 * given amount of cash. Available sets every part to level 3, marks every decal bought and every
 * ram skin at 0, lets the test's action reset one item, then reads the answer. Each test checks a
 * price boundary with the cash at the price and at one below, or one above for armor.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// CarSelectModel.isUpgradeAvalible, one branch at a time: every other part is fully upgraded and
/// every decal and ram skin bought, so only the part under test can qualify. Car 0's prices.
/// </summary>
public class UpgradeRulesTests : GameTest
{
    private static bool Available(int cash, Action<ProgressManager.CarUpgrades> part)
    {
        var car = Progress.cars[0];
        // Level 3 counts as fully upgraded for every part here.
        car.boughtAbsorbers = car.armorActLev = car.engineActLev = car.nitroActLev = car.boughtWeapons = car.boughtWheels = 3;
        Array.Fill(car.boughtDecals, true);
        // A ram skin value of 0 counts as owned, and the tests use -1 for one not owned.
        Array.Fill(car.ramSkiner, 0);
        part(car);
        Progress.game.currency = cash;
        var model = new GameObject().AddComponent<CarSelectModel>();
        // RefreshStart runs before the query so the model reads the car state and cash set above.
        model.RefreshStart();
        return model.isUpgradeAvalible(0);
    }

    [Theory]
    [InlineData("boughtAbsorbers", 150)]
    [InlineData("engineActLev", 1000)]
    [InlineData("nitroActLev", 400)]
    [InlineData("boughtWeapons", 600)]
    [InlineData("boughtWheels", 100)]
    public void ANextPartLevelCountsAtItsPrice(string part, int price)
    {
        // The named field is reset to 0 by reflection, so the data must match a field name on
        // CarUpgrades.
        Action<ProgressManager.CarUpgrades> levelZero = car => typeof(ProgressManager.CarUpgrades).GetField(part).SetValue(car, 0);
        Assert.True(Available(price, levelZero));
        Assert.False(Available(price - 1, levelZero));
    }

    [Fact]
    public void ArmorNeedsMoreThanItsPrice()
    {
        // Armor at exactly its price of 200 is refused and 201 is accepted, so this comparison is
        // strict.
        Assert.False(Available(200, car => car.armorActLev = 0));
        Assert.True(Available(201, car => car.armorActLev = 0));
    }

    [Fact]
    public void AnUnboughtDecalOrRamSkinCountsAtItsPrice()
    {
        Assert.True(Available(800, car => car.boughtDecals[3] = false));
        Assert.False(Available(799, car => car.boughtDecals[3] = false));
        Assert.True(Available(900, car => car.ramSkiner[1] = -1));
        Assert.False(Available(899, car => car.ramSkiner[1] = -1));
    }

    [Fact]
    public void AFullyUpgradedCarHasNothingLeft()
    {
        // With nothing left to buy, even int.MaxValue cash finds no upgrade.
        Assert.False(Available(int.MaxValue, car => { }));
    }
}
