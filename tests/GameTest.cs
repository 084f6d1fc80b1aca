using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new player in an empty engine, with the example's scenes and prefabs.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerLoop.Reset();
        ProgressManager.instance = null;
        UINewShopingWindow.TypeBuy = TypeBuy.coins;
        UINewShopingWindow.DisplayGold = true;
        UINewShopingWindow.DisplayDiamon = UINewShopingWindow.DisplayItems = false;
        Scenes.Level = new LevelData { mission = LevelData.Mission.Coins, target = 3 };
        Scenes.Install();
    }

    protected static ProgressManager Progress
    {
        get { return ProgressManager.instance; }
    }

    protected static void Load(string scene, int frames = 2)
    {
        SceneManager.LoadScene(scene);
        PlayerLoop.RunFrames(frames);
    }

    protected static Text Label(string name)
    {
        return GameObject.Find(name).GetComponent<Text>();
    }

    protected static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static RaceManager StartRace()
    {
        Load(Scenes.Race);
        Scenes.Click("Start");
        PlayerLoop.RunSeconds(3.05f);
        return RaceManager.instance;
    }

    /// <summary>
    /// The player crosses the finish line, first or behind the three rivals.
    /// </summary>
    protected static RaceManager FinishRace(bool first, int kills = 0)
    {
        var race = StartRace();
        for (int i = 0; i < kills; i++)
            race.AddKill();
        race.carTransforms.ForEach(car => car.localPosition = new Vector3(car == race.car ? 101f : first ? 50f : 150f, 0f));
        PlayerLoop.RunFrames(1);
        return race;
    }
}
