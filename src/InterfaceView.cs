using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race HUD's widgets over InterfaceModel's logic: counters, mission icon, countdown, pause
/// panel and result panel. Its view field is itself.
/// </summary>
public class InterfaceView : InterfaceModel
{
    [Serializable]
    public class MissionIcons
    {
        public GameObject Coins, Flips, Obstacles, Kills, Place, Ram, WinRaces, Time;
    }

    public MissionIcons MissionProgressIcon;
    public Text Coin;
    public Text positionLable;
    public Text MissionProgressLabel;
    public Text BonusMessage;
    public Text CountdownLabel;
    public Transform Controls;
    public GameObject InterfaceBtns;
    public GameObject PausePanel;
    public GameObject ResultPanel;
    public Text txtKillsCoins;
    public Text txtStarsCoins;
    public Text txtTotal;
    public UICanvasResultWindow ResultWindow;

    private bool isResultWindowReady;

    /// <summary>
    /// During a challenge the counter shows the challenge's progress instead of the race's coins.
    /// </summary>
    public void SetCoin(int coins)
    {
        if (ProgressManager.instance.settings.chalengesStart)
        {
            CHEACK();
            return;
        }
        Coin.text = coins.ToString();
    }

    public void SetBonusMessage(string message)
    {
        BonusMessage.text = message;
    }

    /// <summary>
    /// Shows the icon named after the mission; KillBoss uses the Kills icon.
    /// </summary>
    public void SetMissionIcon(LevelData.Mission mission)
    {
        string icon = mission == LevelData.Mission.KillBoss ? "Kills" : mission.ToString();
        foreach (var field in typeof(MissionIcons).GetFields())
        {
            ((GameObject)field.GetValue(MissionProgressIcon)).SetActive(field.Name == icon);
        }
    }

    /// <summary>
    /// The control buttons are mirrored for a left-handed player.
    /// </summary>
    public void CheckControlls()
    {
        Controls.localScale = new Vector3(ProgressManager.instance.settings.isLeftHanded ? -1f : 1f, 1f, 1f);
    }

    /// <summary>
    /// The race buttons stay hidden until the race is started.
    /// </summary>
    public void Init()
    {
        InterfaceBtns.SetActive(false);
    }

    public void ShowInterfaceBtns()
    {
        InterfaceBtns.SetActive(true);
    }

    public void SetMissionLabelText(string text)
    {
        MissionProgressLabel.text = text;
    }

    public void Pause()
    {
        PausePanel.SetActive(true);
        GameManager.instance.TogglePause(true);
    }

    public void Resume()
    {
        PausePanel.SetActive(false);
    }

    /// <summary>
    /// Counts 3, 2, 1 in game time, then starts the race and stores its start time.
    /// </summary>
    public IEnumerator StartCounting()
    {
        for (int count = 3; count > 0; count--)
        {
            CountdownLabel.text = count.ToString();
            yield return new WaitForSeconds(1f);
        }
        CountdownLabel.text = "GO!";
        raceManager.isStarted = true;
        StorageLocal.Instance.SetPlayerGameTime(DateTime.Now);
    }

    /// <summary>
    /// Shows the race's figures, and the result window with a win as OnButtonLevelsClick reads it:
    /// the cup or the mission, with the car alive.
    /// </summary>
    public void ShowResultView(bool first, bool missionWin, int firstPlaceCoins, int missionCoins, int collCoins, int enemiesCoins, bool death, int ratings, int enemiesKilled, int starsCoins, int total)
    {
        ResultPanel.SetActive(true);
        txtKillsCoins.text = enemiesKilled + " x 10 = " + enemiesCoins;
        txtStarsCoins.text = starsCoins.ToString("#,##0");
        txtTotal.text = total.ToString("#,##0");
        if (!isResultWindowReady)
        {
            ResultWindow.Init();
            isResultWindowReady = true;
        }
        ResultWindow.SetIsWin((first || missionWin) && !death, total);
    }
}
