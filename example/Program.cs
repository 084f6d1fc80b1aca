/*
 * Main runs Step and Print in turn: each Step prints a title, performs one action and advances
 * frames, and each Print reads what the screens show. Every step builds on the coins, cars and
 * level that the earlier ones left. Reads go through GameObject.Find by name, so only active
 * objects are seen, and a hidden one reads as off or as an empty label.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the game through as Unity would run it: scenes load, frames run, buttons are clicked, and
/// what each screen shows is printed after each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Install must run before the first LoadScene, because a scene has objects only once its
        // sceneLoaded handler has built them.
        Scenes.Install();

        Step("The garage opens", () => SceneManager.LoadScene(Scenes.Garage), 30);
        Garage();
        Step("Car 0 is selected", () => Scenes.Click("Select_0"));
        Print("active car", ProgressManager.instance.game.activeCar, "real active car", ProgressManager.instance.game.RealActiveCar);
        Step("Buying car 1 with too few coins opens the shop window", () => Scenes.Click("Buy_1"), 20);
        ShopWindow();
        foreach (var tab in new[] { "BtnDiamon", "BtnItem", "BtnCoin" })
        {
            Step("Tab " + tab, () => Scenes.Click(tab));
            ShopWindow();
        }
        // Every card type derives from UIGoldModelPref, and each card has its own child named
        // BtnBuy, so the first card's button is invoked directly rather than clicked by a name
        // that several cards share.
        Step("A gold offer is bought with too few gems", () => Cards().First().GetComponent<UIGoldModelPref>().BtnBuy.onClick.Invoke());
        Print("popup", Active("NotEnoughPanel"));
        Step("The popup is closed", () => Scenes.Click("ExitNotEnough"));
        Print("popup", Active("NotEnoughPanel"));

        // The player moves at 9 against the rivals' 6. Coins at seconds 2, 4 and 5 make three,
        // which meets the race level's coin target of 3, and kills land at seconds 3 and 6.
        Race(playerSpeed: 9f, coinsAt: new[] { 2, 4, 5 }, killsAt: new[] { 3, 6 });
        Step("The result window's double-coin video", () => Scenes.Click("BtnX2"), 90);
        Print("coins", ProgressManager.instance.game.currency);
        Step("Back to the level list", () => Scenes.Click("Next"));
        Print("scene", SceneManager.GetActiveScene().name, "level", ProgressManager.instance.levels.active_pack + "-" + ProgressManager.instance.levels.active_level);

        // At speed 2 the player falls behind every rival moving at 6 and collects no coins toward
        // the target.
        Race(playerSpeed: 2f, coinsAt: new int[0], killsAt: new int[0]);
        Print("garage button", Active("BtnGara"), "upgrade hint", Active("ImgUpgrade"));
        Step("To the garage", () => Scenes.Click("BtnGara"), 30);
        Garage();
        Step("Car 1 is bought", () => Scenes.Click("Buy_1"));
        Step("Car 1 is selected", () => Scenes.Click("Select_1"));
        Garage();

        var bar = Object.FindObjectOfType<UIBottomInstanceItems>();
        Print("item slots", string.Join(", ", bar.uIBottomInstaces.Select(s => s.Block.activeSelf ? "empty" : s.ENUMNEWItemsSuport.ToString())), "gems", bar.txtDiamon.text);
        Print("items", string.Join(", ", bar.UINEWItems.Select(i => i.name + " x" + i.txtCount.text)));
        Step("The upgrade panel is locked", () => Object.FindObjectOfType<UIUpgradedComponentPanel>().setIsLock(true));
        Print("locked panel", Active("LockedPanel"), "upgrade panel", Active("LeftUpgraded"));
        Step("The shop physics are switched on", () => Object.FindObjectOfType<UIUpgradedShopNewPhysic>().IsPhysic(true), 21 * 60);
        Print("table", GameObject.Find("Table").GetComponent<Rigidbody2D>().bodyType, "moved to", GameObject.Find("Table").transform.localPosition);
        Step("Three particle bursts are asked for", () => { Scenes.Click("Burst"); Scenes.Click("Burst"); Scenes.Click("Burst"); });
        // The particle object already holds the three Spot children built with the garage, so
        // subtracting 3 counts only what the bursts added.
        Print("bursts", Object.FindObjectOfType<UICanvasParticle>().transform.childCount - 3);
    }

    /// <summary>
    /// playerSpeed is the player's velocity in units a second. coinsAt and killsAt are the race
    /// seconds at which one coin or one kill is credited. The countdown is printed once a second,
    /// then the race is stepped a second at a time until it is no longer started.
    /// </summary>
    private static void Race(float playerSpeed, int[] coinsAt, int[] killsAt)
    {
        var levels = ProgressManager.instance.levels;
        Step("Race at pack " + levels.active_pack + ", level " + levels.active_level, () => SceneManager.LoadScene(Scenes.Race), 2);
        Print("briefing", Label("txtTitle"), "mission", Label("txtMission"), "HUD", Label("MissionProgressLabel"), "position", Label("positionLable"));
        Step("Start", () => Scenes.Click("Start"));
        for (int second = 0; second < 3; second++)
        {
            Print("countdown", Label("CountdownLabel"));
            PlayerLoop.RunSeconds(1f);
        }
        Print("countdown", Label("CountdownLabel"));
        var race = RaceManager.instance;
        // The cars' speeds stand in for the players driving them.
        race.carTransforms.ForEach(car => car.GetComponent<Rigidbody2D>().velocity = new Vector2(car == race.car ? playerSpeed : 6f, 0f));
        // The count starts at 1 after the countdown, and a second found in coinsAt or killsAt
        // credits its coin or kill before that second is run. The loop ends only when isStarted
        // turns false.
        for (int second = 1; race.isStarted; second++)
        {
            if (coinsAt.Contains(second))
                race.AddCoins(1);
            if (killsAt.Contains(second))
                race.AddKill();
            // At the fourth second the game stays paused for 60 frames. The time scale and elapsed
            // time printed then show whether the race clock stood still, and Resume is clicked
            // before the second runs.
            if (second == 4)
            {
                Step("Pause", () => Scenes.Click("Pause"), 60);
                Print("state", GameManager.instance.currentState, "time scale", Time.timeScale, "time", race.timeElapsed.ToString("0.0"));
                Step("Resume", () => Scenes.Click("Resume"));
                Print("state", GameManager.instance.currentState);
            }
            PlayerLoop.RunSeconds(1f);
            // A line is printed on seconds 3, 6, 9 and so on, and once more on the pass in which
            // the race ended, whatever its number.
            if (second % 3 == 0 || !race.isStarted)
                Print("t", second, "coins", Label("Coin"), "mission", Label("MissionProgressLabel") + (Color("MissionProgressLabel")), "position", Label("positionLable") + Color("positionLable"), "bonus", Label("BonusMessage"));
        }
        Print("finish", GameManager.instance.currentState, "kills", Label("txtKillsCoins"), "stars", Label("txtStarsCoins"), "total", Label("txtTotal"));
        Print("result", GameObject.Find("ResultWindow").GetComponent<UICanvasResultWindow>().BG.sprite.name, "bonus", Label("txtGoldBonus"), "x2 button", Active("BtnX2"), "coins", ProgressManager.instance.game.currency);
    }

    /// <summary>
    /// Each panel's Name and Price are reached through the spawn point's parent, the panel itself.
    /// A shown preview car prints its height to three decimals, so movement between prints is
    /// visible.
    /// </summary>
    private static void Garage()
    {
        Print("coins", Label("coinsLabel"), "gems", Label("diamonLabel"));
        foreach (var panel in Object.FindObjectOfType<CarSelectView>().CarsViews)
        {
            var caption = panel.CarSpawnPoint.parent;
            var car = panel.controller;
            Print("  " + caption.Find("Name").GetComponent<Text>().text, caption.Find("Price").GetComponent<Text>().text,
                "locked", panel.CarLocked.activeSelf ? "yes" : "no", "upgrade", panel.UpgradeAvailable.activeSelf ? "yes" : "no",
                "preview", car.gameObject.activeSelf ? "y=" + car.transform.localPosition.y.ToString("0.000") : "hidden");
        }
    }

    private static void ShopWindow()
    {
        Print("state", GameManager.instance.currentState, "gold", Label("txtGold"), "gems", Label("txtDiamon"), "background", GameObject.Find("BG").GetComponent<Image>().sprite?.name);
        Print("cards", string.Join("; ", Cards().Select(c => c.name.Replace("(Clone)", "") + " " + c.Find("txtName").GetComponent<Text>().text + " +" + c.Find("txtValue").GetComponent<Text>().text + " for " + c.Find("txtPrice").GetComponent<Text>().text)));
    }

    private static Transform[] Cards()
    {
        var content = GameObject.Find("Content").transform;
        return Enumerable.Range(0, content.childCount).Select(content.GetChild).ToArray();
    }

    private static void Step(string title, Action action, int frames = 1)
    {
        Console.WriteLine("== " + title);
        action();
        PlayerLoop.RunFrames(frames);
    }

    private static void Print(params object[] pairs)
    {
        // Arguments pair as key then value, and an odd last argument is dropped: 5 arguments give
        // 5 / 2 = 2 pairs.
        Console.WriteLine(string.Join("  ", Enumerable.Range(0, pairs.Length / 2).Select(i => pairs[2 * i] + ": " + pairs[2 * i + 1])));
    }

    private static string Label(string name)
    {
        // Returns null when no active object has that name, and a null joins into Print's output
        // as an empty value.
        return GameObject.Find(name)?.GetComponent<Text>().text;
    }

    private static string Color(string name)
    {
        // Unlike Label, this expects an active object carrying a Text. Only exact green or red are
        // named; any other colour adds nothing.
        var color = GameObject.Find(name).GetComponent<Text>().color;
        return color.Equals(UnityEngine.Color.green) ? " (green)" : color.Equals(UnityEngine.Color.red) ? " (red)" : "";
    }

    private static string Active(string name)
    {
        // Find skips inactive objects, so an object that was built but is hidden reports off.
        return GameObject.Find(name) != null ? "on" : "off";
    }
}
