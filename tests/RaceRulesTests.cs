/*
 * Finishes races in the race scene to check the win rules per mission, the challenge progress
 * shown in the coin label, and the rewards once pack 5 is fully won. Counters and flags are set by
 * reflection from field names in the test data, so renaming those fields breaks these tests at run
 * time rather than at compile time. The boxed value must match the field's type: int for the
 * counters and float for timeElapsed, or SetValue throws.
 */
using UnityEngine;
using Xunit;

public class RaceRulesTests : GameTest
{
    /// <summary>
    /// The player finishes last, so only the mission can win the level.
    /// </summary>
    [Theory]
    [InlineData(LevelData.Mission.Coins, "coins", 3, 3, true)]
    [InlineData(LevelData.Mission.Coins, "coins", 2, 3, false)]
    [InlineData(LevelData.Mission.Kills, "enemiesKilled", 2, 2, true)]
    [InlineData(LevelData.Mission.KillBoss, "enemiesKilled", 1, 1, true)]
    [InlineData(LevelData.Mission.Ram, "enemiesRammed", 2, 2, true)]
    [InlineData(LevelData.Mission.Obstacles, "obstaclesCrashed", 4, 4, true)]
    [InlineData(LevelData.Mission.Time, "timeElapsed", 90f, 0, true)]
    [InlineData(LevelData.Mission.Time, "timeElapsed", 90.5f, 0, false)]
    [InlineData(LevelData.Mission.Place, null, 0, 4, true)]
    [InlineData(LevelData.Mission.Place, null, 0, 3, false)]
    public void EachMissionIsWonAtItsTarget(LevelData.Mission mission, string counter, object value, float target, bool won)
    {
        Scenes.Level = new LevelData { mission = mission, target = target };
        Load(Scenes.Race);
        var race = RaceManager.instance;
        // Place missions have no counter, so the reflection step is skipped.
        if (counter != null)
            typeof(RaceManager).GetField(counter).SetValue(race, value);

        race.Finish();

        Assert.Equal(won, Progress.levels.Pack(1).Level(0).isMissionWin);
        Assert.Equal(won, Progress.levels.Pack(1).Level(0).isComplete);
        // The next level stays closed because the player did not place first, even when the
        // mission is won.
        Assert.False(Progress.levels.Pack(1).Level(1).isOpen);
    }

    [Theory]
    [InlineData("StartMissionsCoin", "StartDailt", "42/100")]
    [InlineData("StartMissionsCups", "StartWeek", "7/200")]
    [InlineData("StartMissionsFlips", null, "12/300")]
    [InlineData("StartMissionsKils", "StartDailt", "8/100")]
    public void TheChallengeCounterAddsThisRaceToTheStoredProgress(string kind, string period, string shown)
    {
        var settings = Progress.settings;
        settings.chalengesStart = true;
        typeof(ProgressManager.Settings).GetField(kind).SetValue(settings, true);
        if (period != null)
            typeof(ProgressManager.Settings).GetField(period).SetValue(settings, true);
        // This index selects dailyChal[1] as the active daily challenge.
        settings.forDailyStart = 1;
        settings.dailyChal[1] = new ProgressManager.Challenge { kilkist = 100, collectedCoins = 40, killEnemy = 5 };
        settings.weekChal = new ProgressManager.Challenge { kilkist = 200, collectedCup = 7 };
        settings.monthChal = new ProgressManager.Challenge { kilkist = 300, makeFlip = 10 };
        var race = StartRace();
        race.flipsCount = 2;
        race.enemiesKilled = 3;

        race.AddCoins(2);

        // With a challenge running, the coin label shows challenge progress instead of the coin
        // count.
        Assert.Equal(shown, ((InterfaceView)InterfaceModel.instance).Coin.text);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WinningLevelNineMarksItsWorldAndTheTournamentOnceAllOfPackFiveIsWon(bool restWon)
    {
        Progress.levels.active_pack = 5;
        Progress.levels.active_level = 9;
        for (int level = 1; level <= 8; level++)
        {
            Progress.levels.Pack(5).Level(level).isFirstPlace = true;
            // When restWon is false, only level 4's mission stays unwon.
            Progress.levels.Pack(5).Level(level).isMissionWin = restWon || level != 4;
        }
        // A Kills mission with target 0 is won without any kills.
        Scenes.Level = new LevelData { mission = LevelData.Mission.Kills, target = 0 };

        FinishRace(first: true);

        // The world completion key is set in both cases; the tournament key only when every pack 5
        // mission is won, and the currency is 750 in both cases.
        Assert.Equal(1, PlayerPrefs.GetInt("CompleteWorld5"));
        Assert.Equal(restWon, PlayerPrefs.HasKey("TournamentWon"));
        Assert.Equal(750, Progress.game.currency);
    }
}
