/*
 * Plays the race scene along the player's path: briefing, countdown, live labels, the time limit,
 * pause, restart, finish rewards, the result window and leaving. Time advances only through
 * PlayerLoop, and buttons are pressed by name through Scenes.Click. Each test reads the interface
 * through View, which casts the InterfaceModel singleton to the concrete InterfaceView to reach
 * its labels and windows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests : GameTest
{
    private static InterfaceView View
    {
        // Read on every access so that it follows the new instance after a scene reload.
        get { return (InterfaceView)InterfaceModel.instance; }
    }

    [Fact]
    public void TheLevelOpensOnTheBriefing()
    {
        Scenes.Level = new LevelData { mission = LevelData.Mission.KillBoss, target = 4 };

        Load(Scenes.Race);

        Assert.Equal(GameManager.gameState.TodoList, GameManager.instance.currentState);
        Assert.True(Active("ToDoWindow"));
        Assert.Equal(("Pack 1: KillBoss", "KillBoss 4"), (Label("txtTitle").text, Label("txtMission").text));
        // Of all the MissionIcons fields, only Kills is active for a KillBoss mission.
        Assert.Equal(new[] { "Kills" }, typeof(InterfaceView.MissionIcons).GetFields().Where(f => ((GameObject)f.GetValue(View.MissionProgressIcon)).activeSelf).Select(f => f.Name));
        // Before the start, position already reads 4/4, last of four.
        Assert.Equal(("0/4", "4/4"), (View.MissionProgressLabel.text, View.positionLable.text));
        Assert.False(View.InterfaceBtns.activeSelf);
    }

    [Fact]
    public void StartCountsDownThenStartsTheRace()
    {
        Load(Scenes.Race);

        Scenes.Click("Start");
        // At 2.9 seconds the countdown still shows 1; the race must start by 3.05 seconds, and
        // only then is a game time stored.
        PlayerLoop.RunSeconds(2.9f);

        Assert.Equal(GameManager.gameState.StartCounting, GameManager.instance.currentState);
        Assert.False(Active("ToDoWindow"));
        Assert.Equal("1", View.CountdownLabel.text);
        Assert.False(RaceManager.instance.isStarted);
        Assert.Equal("", StorageLocal.Instance.GetPlayerGameTime());
        PlayerLoop.RunSeconds(0.15f);
        Assert.True(RaceManager.instance.isStarted && View.InterfaceBtns.activeSelf);
        Assert.NotEqual("", StorageLocal.Instance.GetPlayerGameTime());
    }

    [Fact]
    public void TheLabelsFollowTheRace()
    {
        Scenes.Level = new LevelData { mission = LevelData.Mission.Coins, target = 2 };
        var race = StartRace();

        race.AddCoins(1);
        race.AddKill();
        // One coin of a target of 2 shows 1/2 in white, and a kill shows its bonus message.
        Assert.Equal(("1", "1/2", "Kill x1"), (View.Coin.text, View.MissionProgressLabel.text, View.BonusMessage.text));
        Assert.Equal(Color.white, View.MissionProgressLabel.color);
        race.AddCoins(1);
        // Reaching the target turns the progress label green.
        Assert.Equal(Color.green, View.MissionProgressLabel.color);

        // Placing the car at x 7 puts the player first, shown in green; at x 5 the player is
        // second, shown in white. The position is read one frame later.
        race.car.localPosition = new Vector3(7f, 0f);
        PlayerLoop.RunFrames(1);
        Assert.Equal(("1/4", Color.green), (View.positionLable.text, View.positionLable.color));
        race.car.localPosition = new Vector3(5f, 0f);
        PlayerLoop.RunFrames(1);
        Assert.Equal(("2/4", Color.white), (View.positionLable.text, View.positionLable.color));
    }

    [Fact]
    public void ATimeMissionCountsDownAsMinutesAndSecondsAndEndsRed()
    {
        Scenes.Level = new LevelData { mission = LevelData.Mission.Time };
        Scenes.TotalTime = 65f;
        Load(Scenes.Race);
        // The limit is read at load, so raising TotalTime afterwards leaves the 65-second
        // countdown in place.
        Scenes.TotalTime = 90f;

        Assert.Equal("01:05", View.MissionProgressLabel.text);
        Scenes.Click("Start");
        PlayerLoop.RunSeconds(13.5f);
        // About 3 seconds of the 13.5 go to the countdown, so roughly 54.5 seconds are left; the
        // pattern accepts either rounding.
        Assert.Matches("00:5[45]", View.MissionProgressLabel.text);
        Assert.Equal(Color.white, View.MissionProgressLabel.color);
        PlayerLoop.RunSeconds(56f);
        // Running past the limit stops the display at 00:00 and turns it red.
        Assert.Equal(("00:00", Color.red), (View.MissionProgressLabel.text, View.MissionProgressLabel.color));
    }

    [Fact]
    public void PausingStopsTheGameAndResumingReturnsToTheStateBefore()
    {
        var race = StartRace();

        Scenes.Click("Pause");
        float elapsed = race.timeElapsed;
        PlayerLoop.RunSeconds(1f);

        // timeScale 0 freezes timeElapsed through a whole second of play.
        Assert.Equal((GameManager.gameState.Pause, 0f, elapsed), (GameManager.instance.currentState, Time.timeScale, race.timeElapsed));
        Assert.True(View.PausePanel.activeSelf);
        Scenes.Click("Resume");
        PlayerLoop.RunSeconds(1f);
        // Resume returns to StartCounting, the state the race was in before the pause, and
        // restores timeScale 1.
        Assert.Equal((GameManager.gameState.StartCounting, 1f), (GameManager.instance.currentState, Time.timeScale));
        Assert.False(View.PausePanel.activeSelf);
        Assert.True(race.timeElapsed > elapsed);
    }

    [Fact]
    public void PausingIsRefusedWhileTheTutorialBlocksIt()
    {
        Progress.settings.isLeftHanded = true;
        StartRace();
        new GameObject("Tutorial").AddComponent<NEWTutorialInterface>().Blockpause = true;

        Scenes.Click("Pause");

        Assert.Equal((GameManager.gameState.StartCounting, 1f), (GameManager.instance.currentState, Time.timeScale));
        // Left-handed mode mirrors the controls by a negative x scale; the Blockpause flag makes
        // the Pause click do nothing.
        Assert.Equal(-1f, View.Controls.localScale.x);
    }

    [Fact]
    public void RestartReloadsTheLevel()
    {
        var race = StartRace();
        Scenes.Click("Pause");

        Scenes.Click("Restart");
        // The reload takes two frames to finish.
        PlayerLoop.RunFrames(2);

        // Unity's overloaded == reports the destroyed RaceManager from the old scene as null.
        Assert.True(race == null);
        Assert.Equal((Scenes.Race, 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
        Assert.False(RaceManager.instance.isStarted);
        Assert.Equal(GameManager.gameState.TodoList, GameManager.instance.currentState);
    }

    [Fact]
    public void FinishingFirstPaysMarksSavesAndOpensTheNextLevel()
    {
        FinishRace(first: true, kills: 2);

        Assert.Equal(GameManager.gameState.Finish, GameManager.instance.currentState);
        // Two kills at 10 each give 20, first place gives 150, for 170 in total.
        Assert.Equal(170, Progress.game.currency);
        var saved = new ProgressManager().levels.Pack(1);
        Assert.True(saved.levels[0].isFirstPlace && saved.levels[0].isComplete && saved.levels[1].isOpen);
        // A ghost is saved under a key for pack 1, level 0.
        Assert.True(PlayerPrefs.HasKey("Ghost1_0"));
        Assert.Equal(("2 x 10 = 20", "150", "170"), (View.txtKillsCoins.text, View.txtStarsCoins.text, View.txtTotal.text));
    }

    [Fact]
    public void TheResultWindowShowsAWinWithNinetyPercentAndItsVideoDoublesTheCoins()
    {
        var log = new System.IO.StringWriter();
        // Console output is captured so that the logged analytics events can be matched at the
        // end.
        System.Console.SetOut(log);
        Progress.levels.active_level = 3;
        FinishRace(first: true, kills: 2);
        var window = View.ResultWindow;

        // The gold bonus of 153 is 90 percent of the 170 won.
        Assert.Equal(("WinBG", "153"), (window.BG.sprite.name, window.txtGoldBonus.text));
        Assert.True(window.BtnX2.activeSelf && window.NoteGo.activeSelf && !window.BtnGara.activeSelf);
        Scenes.Click("BtnX2");
        PlayerLoop.RunSeconds(1.6f);

        // The video reward adds 153 again, and the new ProgressManager confirms 323 was saved.
        Assert.Equal(170 + 153, new ProgressManager().game.currency);
        Assert.False(window.BtnX2.activeSelf);
        Assert.True(window.EffectAddCoins.activeSelf);
        Assert.Equal(1, StorageLocal.Instance.UseGetRewaredsOnDay);
        Assert.Matches("_Win_LV3 (.|\\n)*_X2Coin_LV3\\n", log.ToString());
    }

    [Theory]
    [InlineData(100, true)]
    [InlineData(99, false)]
    public void ALostRaceShowsTheGarageButtonAndTheUpgradeHint(int coins, bool hint)
    {
        // The upgrade hint appears from 100 coins upward, so 99 hides it.
        Progress.game.currency = coins;
        FinishRace(first: false);
        var window = View.ResultWindow;

        Assert.Equal("LoseBG", window.BG.sprite.name);
        Assert.True(window.BtnGara.activeSelf && !window.BtnX2.activeSelf);
        Assert.Equal(hint, window.ImgUpgrade.activeSelf);
        Scenes.Click("BtnGara");
        PlayerLoop.RunFrames(1);
        Assert.Equal(Scenes.Garage, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(true, false, 1)]
    [InlineData(false, false, 0)]
    [InlineData(true, true, 0)]
    public void LeavingMovesToTheNextLevelOnlyAfterAWinWithTheCarAlive(bool won, bool carDestroyed, int nextLevel)
    {
        Progress.levels.Pack(1).Level(0).isFirstPlace = won;
        var race = StartRace();
        if (carDestroyed)
            Object.Destroy(race.car.gameObject);
        PlayerLoop.RunFrames(2);

        race.Finish();
        Scenes.Click("Next");
        PlayerLoop.RunFrames(1);

        // Next always opens the Levels scene; the active level moves to 1 only after first place
        // with the car still alive.
        Assert.Equal(("Levels", nextLevel), (SceneManager.GetActiveScene().name, new ProgressManager().levels.active_level));
    }
}
