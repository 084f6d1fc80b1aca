using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's saved progress: the game's balance and cars, each car's upgrades, the level packs
/// and the settings. Each part is saved to PlayerPrefs as JSON, and a new instance loads them.
/// </summary>
public class ProgressManager : ProgressBase<ProgressManager>
{
    public enum SaveType
    {
        Game,
        Cars,
        Levels,
        Settings
    }

    public Game game;
    public CarUpgrades[] cars;
    public Levels levels;
    public Settings settings;

    public ProgressManager()
    {
        game = Load(SaveType.Game, new Game());
        cars = Load(SaveType.Cars, new CarList()).cars;
        levels = Load(SaveType.Levels, new Levels());
        settings = Load(SaveType.Settings, new Settings());
    }

    private static T Load<T>(SaveType type, T fresh)
    {
        string json = PlayerPrefs.GetString("Progress" + type, "");
        return json == "" ? fresh : JsonUtility.FromJson<T>(json);
    }

    public void Save(SaveType type)
    {
        object part = type == SaveType.Game ? game
            : type == SaveType.Cars ? new CarList { cars = cars }
            : type == SaveType.Levels ? levels
            : (object)settings;
        PlayerPrefs.SetString("Progress" + type, JsonUtility.ToJson(part));
    }

    public static void SaveAll()
    {
        foreach (SaveType type in Enum.GetValues(typeof(SaveType)))
        {
            instance.Save(type);
        }
    }

    /// <summary>
    /// Opens the level after the active one: past a pack's last level, the next pack and its
    /// first level.
    /// </summary>
    public void OpenNextLevel()
    {
        var next = NextLevel();
        levels.Pack(next.pack).isOpen = true;
        levels.Pack(next.pack).Level(next.level).isOpen = true;
    }

    public void SetNextLevelAsCurrent()
    {
        (levels.active_pack, levels.active_level) = NextLevel();
    }

    /// <summary>
    /// The last level of the last pack has no next one, so it is its own.
    /// </summary>
    private (int pack, int level) NextLevel()
    {
        if (levels.active_level < Levels.LevelsInPack - 1)
            return (levels.active_pack, levels.active_level + 1);
        if (levels.active_pack < Levels.PacksCount)
            return (levels.active_pack + 1, 0);
        return (levels.active_pack, levels.active_level);
    }

    [Serializable]
    public class Game
    {
        public int currency;
        // Car 0 is owned from the start; the garage has five cars.
        public bool[] boughtCars = { true, false, false, false, false };
        public int activeCar;
        public int RealActiveCar;
        public bool activeLevelSelected;
        public bool useBoosterVideo;
        public Statistics statistics = new Statistics();
    }

    [Serializable]
    public class Statistics
    {
        public int coinsEarned;
    }

    /// <summary>
    /// A car's part levels (0 is the part it comes with), its decals and its ram skins, where -1
    /// is a skin not bought.
    /// </summary>
    [Serializable]
    public class CarUpgrades
    {
        public int boughtWheels, activeWheel;
        public int boughtAbsorbers, activeAbsorber;
        public int boughtWeapons, activeWeapon;
        public int engineActLev, nitroActLev, armorActLev;
        public bool[] boughtDecals = new bool[4];
        public int[] ramSkiner = { -1, -1, -1 };
    }

    [Serializable]
    public class CarList
    {
        public CarUpgrades[] cars = Enumerable.Range(0, 5).Select(i => new CarUpgrades()).ToArray();
    }

    /// <summary>
    /// Packs 1 to 5 of levels 0 to 12. A new player has pack 1 and its first level open.
    /// </summary>
    [Serializable]
    public class Levels
    {
        public const int PacksCount = 5;
        public const int LevelsInPack = 13;

        public int active_pack = 1;
        public int active_level = 0;
        public PackProgress[] packs = Enumerable.Range(0, PacksCount).Select(i => new PackProgress()).ToArray();

        public Levels()
        {
            packs[0].isOpen = true;
            packs[0].levels[0].isOpen = true;
        }

        public PackProgress Pack(int pack)
        {
            return packs[pack - 1];
        }

        public PackProgress Pack()
        {
            return Pack(active_pack);
        }
    }

    [Serializable]
    public class PackProgress
    {
        public bool isOpen;
        public LevelProgress[] levels = Enumerable.Range(0, Levels.LevelsInPack).Select(i => new LevelProgress()).ToArray();

        public LevelProgress Level(int level)
        {
            return levels[level];
        }

        /// <summary>
        /// The active level of this pack.
        /// </summary>
        public LevelProgress Level()
        {
            return Level(instance.levels.active_level);
        }
    }

    [Serializable]
    public class LevelProgress
    {
        public bool isOpen;
        public bool isComplete;
        public bool isFirstPlace;
        public bool isMissionWin;
    }

    /// <summary>
    /// The player's settings and the running challenge: its kind, its period (daily, weekly or
    /// monthly) and its counters.
    /// </summary>
    [Serializable]
    public class Settings
    {
        public bool isLeftHanded;
        public bool chalengesStart;
        public bool StartMissionsCoin, StartMissionsCups, StartMissionsFlips, StartMissionsKils;
        public bool StartDailt, StartWeek;
        public int forDailyStart;
        public Challenge[] dailyChal = { new Challenge(), new Challenge(), new Challenge() };
        public Challenge weekChal = new Challenge();
        public Challenge monthChal = new Challenge();
    }

    [Serializable]
    public class Challenge
    {
        public int kilkist;
        public int collectedCoins, collectedCup, makeFlip, killEnemy;
    }
}
