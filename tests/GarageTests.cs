/*
 * Checks the garage scene end to end. Each test sets player state on ProgressManager.instance or
 * StorageLocal first, then loads the scene through GameTest.Load, which queues the scene and runs
 * two frames. It then acts through Scenes.Click or direct calls and runs more frames before
 * asserting. Results are read back from the view's labels and panels, from PlayerPrefs, and from a
 * newly constructed ProgressManager.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    private static CarSelectView Garage()
    {
        Load(Scenes.Garage);
        // FindObjectOfType only searches objects active in the hierarchy, so this is null if the
        // view's object is inactive.
        return UnityEngine.Object.FindObjectOfType<CarSelectView>();
    }

    private static string Caption(CarSelectView.CarViewPanel panel, string label)
    {
        // Transform.Find looks only at direct children by exact name, so each label must sit
        // beside the spawn point under the same parent.
        return panel.CarSpawnPoint.parent.Find(label).GetComponent<Text>().text;
    }

    [Fact]
    public void TheGarageOpens()
    {
        Progress.game.currency = 350;
        StorageLocal.Instance.setDiamonValue(1234);

        var view = Garage();
        // The extra ten frames give work spread over frames after the load time to finish before
        // the checks.
        PlayerLoop.RunFrames(10);

        Assert.Equal(GameManager.gameState.Shop, GameManager.instance.currentState);
        Assert.Equal(("350", "1,234"), (view.coinsLabel.text, view.diamonLabel.text));
        // Every array here is in car index order 0 to 4, and car 0 is the one selected by default.
        Assert.Equal(new[] { "Rookie", "Bulldog", "Viper", "Titan", "Phantom" }, view.CarsViews.Select(p => Caption(p, "Name")));
        Assert.Equal(new[] { "Selected", "300", "2,000", "5,000", "Coming soon" }, view.CarsViews.Select(p => Caption(p, "Price")));
        Assert.Equal(new[] { false, true, true, true, true }, view.CarsViews.Select(p => p.CarLocked.activeSelf));
        // The cheapest upgrades cost 100, 200, 300, 400 and 500 for cars 0 to 4.
        Assert.Equal(new[] { true, true, true, false, false }, view.CarsViews.Select(p => p.UpgradeAvailable.activeSelf));
        // Each car model is placed under its own panel's spawn point.
        Assert.All(view.CarsViews, p => Assert.Equal(p.CarSpawnPoint, p.controller.transform.parent));
        // Only the selected car 0 sits off the spawn point's height, and car 4, the unreleased
        // one, is hidden.
        Assert.NotEqual(0f, view.CarsViews[0].controller.transform.localPosition.y);
        Assert.Equal(0f, view.CarsViews[1].controller.transform.localPosition.y);
        Assert.False(view.CarsViews[4].controller.gameObject.activeSelf);
    }

    [Fact]
    public void EachButtonIsBoundToItsOwnCarAndTheCaptionsFollowTheSelection()
    {
        // Every car is marked owned so each Select button acts; the selection starts at 1 so that
        // the final click, on car 0, is a real change.
        Array.Fill(Progress.game.boughtCars, true);
        Progress.game.activeCar = Progress.game.RealActiveCar = 1;
        var view = Garage();

        // The loop runs from 4 down to 0, so it ends on car 0. That is why 0 reads "Selected" and
        // 1 to 3 read "Owned", while car 4 keeps "Coming soon" even though it was owned and
        // selected.
        for (int car = 4; car >= 0; car--)
        {
            Scenes.Click("Select_" + car);
            PlayerLoop.RunFrames(1);
            Assert.Equal((car, car), (Progress.game.activeCar, Progress.game.RealActiveCar));
            // Each click stores 1 under a per-car PlayerPrefs key.
            Assert.Equal(1, PlayerPrefs.GetInt("CarSelectUnlockedClicked_" + car));
        }
        Assert.Equal(new[] { "Selected", "Owned", "Owned", "Owned", "Coming soon" }, view.CarsViews.Select(p => Caption(p, "Price")));
    }

    [Fact]
    public void BuyingCarOneWithEnoughCoinsPaysOwnsSavesAndRedraws()
    {
        Progress.game.currency = 350;
        var view = Garage();

        Scenes.Click("Buy_1");
        PlayerLoop.RunFrames(1);

        // 350 minus car 1's price of 300, as shown in TheGarageOpens, leaves 50.
        Assert.Equal(50, Progress.game.currency);
        // Buying sets activeCar to 1 while RealActiveCar stays at 0.
        Assert.Equal((1, 0), (Progress.game.activeCar, Progress.game.RealActiveCar));
        // A new ProgressManager is built so the ownership is read from what was stored, not from
        // the live instance.
        Assert.True(new ProgressManager().game.boughtCars[1]);
        Assert.Equal("50", view.coinsLabel.text);
        Assert.False(view.CarsViews[1].CarLocked.activeSelf);
        Assert.Equal("Owned", Caption(view.CarsViews[1], "Price"));
        // The buy button sits in the lock, so an owned car can't be bought again.
        Assert.False(view.CarsViews[1].CarBuyBtn.gameObject.activeInHierarchy);
    }

    [Fact]
    public void BuyingCarOneWithTooFewCoinsOpensTheShopWindowOverTheGarage()
    {
        // 299 is one coin below car 1's price.
        Progress.game.currency = 299;
        var view = Garage();

        Scenes.Click("Buy_1");
        PlayerLoop.RunFrames(2);

        Assert.False(Progress.game.boughtCars[1]);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<ShopWindowView>());
        // The active scene is still the garage, so the window opened without a scene change.
        Assert.Equal(Scenes.Garage, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // A purchase in the window reaches the garage's balances.
        StorageLocal.Instance.setDiamonValue(10);
        // RunSeconds(0.3f) runs ceil(18 - 0.001) = 18 frames before the purchase.
        PlayerLoop.RunSeconds(0.3f);
        GameObject.Find("Content").transform.GetChild(0).GetComponent<UIGoldModelPref>().Buy();
        // The expected values mean the first gold item takes the 10 diamonds and adds 500 coins to
        // the 299.
        Assert.Equal(("799", "0"), (view.coinsLabel.text, view.diamonLabel.text));
    }

    [Fact]
    public void BackGoesToTheLevelList()
    {
        var view = Garage();

        Scenes.Click("Back");
        PlayerLoop.RunFrames(1);

        Assert.Equal("Levels", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The overloaded == is needed: a destroyed view compares equal to null, whereas
        // Assert.Null would check the raw reference.
        Assert.True(view == null);
    }

    [Fact]
    public void TheItemsBarShowsBothSlots()
    {
        StorageLocal.Instance.AddNEWItems(CONSTANTS.NITRO, 2);

        Garage();
        var bar = UnityEngine.Object.FindObjectOfType<UIBottomInstanceItems>();

        Assert.False(bar.uIBottomInstaces[0].Block.activeSelf);
        Assert.Equal("Item_nitro", bar.uIBottomInstaces[0].Avatar.GetComponent<Image>().sprite.name);
        Assert.True(bar.uIBottomInstaces[1].Block.activeSelf && !bar.uIBottomInstaces[1].Avatar.activeSelf);
        var nitro = bar.UINEWItems.Single(i => i.NEWItemInfo.ENUMNEWItemsSuport == ENUMNEWItemsSuport.nitro);
        Assert.Equal("2", nitro.txtCount.text);
        Assert.Equal(new[] { nitro }, bar.UINEWItems.Where(i => i.Equipped.activeSelf));
    }

    [Fact]
    public void TheUpgradePanelShowsItsLock()
    {
        Garage();
        var panel = UnityEngine.Object.FindObjectOfType<UIUpgradedComponentPanel>();

        // setIsLock() with no argument acts as unlocking, as the second pair of asserts shows.
        panel.setIsLock(true);
        Assert.True(panel.LockedPanel.activeSelf && !panel.LeftUpgraded.activeSelf);
        panel.setIsLock();
        Assert.True(!panel.LockedPanel.activeSelf && panel.LeftUpgraded.activeSelf);
    }

    [Fact]
    public void IsPhysicMakesTheShopBodiesDynamicSoThePushMovesThem()
    {
        Garage();
        var physic = UnityEngine.Object.FindObjectOfType<UIUpgradedShopNewPhysic>();

        physic.IsPhysic(true);
        // 0.6 s is 36 frames; the later 21 s is 1260.
        PlayerLoop.RunSeconds(0.6f);
        Assert.All(physic.rigidbody2Ds.Append(physic.tableName), b => Assert.Equal(RigidbodyType2D.Dynamic, b.bodyType));
        PlayerLoop.RunSeconds(21f);

        // This passes as long as x and y do not sum to exactly zero.
        Assert.NotEqual(0f, physic.tableName.transform.localPosition.x + physic.tableName.transform.localPosition.y);
    }

    [Fact]
    public void ParticleBurstsAreCappedAtOnePerLoadedPrefab()
    {
        Garage();
        var particles = UnityEngine.Object.FindObjectOfType<UICanvasParticle>();

        // Three clicks are made, but only two bursts are expected to exist afterwards.
        for (int i = 0; i < 3; i++)
            Scenes.Click("Burst");

        var bursts = particles.GetComponentsInChildren<ParticleSystem>();
        Assert.Equal(2, bursts.Length);
        Assert.All(bursts, b => Assert.True(b.isPlaying && b.main.useUnscaledTime));
        // 2.05 s is 123 frames, after which every burst is gone from the canvas.
        PlayerLoop.RunSeconds(2.05f);
        Assert.Empty(particles.GetComponentsInChildren<ParticleSystem>());
    }
}
