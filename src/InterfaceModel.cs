using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InterfaceModel : MonoBehaviour
{
    /// <summary>
    /// Looks up the scene's InterfaceModel on first access and caches it; FindObjectOfType returns
    /// null when none is loaded, and OnEnable overwrites the cache with whichever instance was
    /// enabled most recently.
    /// </summary>
    public static InterfaceModel instance
    {
        get
        {
            if (p_instance == null)
            {
                p_instance = FindObjectOfType(typeof(InterfaceModel)) as InterfaceModel;
            }
            return p_instance;
        }
    }

    /// <summary>
    /// Caches RaceManager.instance on first read; SetPositionProgressBar reads the backing field
    /// directly, so that field is filled only after this property has been read once, as Start does
    /// first.
    /// </summary>
    public RaceManager raceManager
    {
        get
        {
            if (_raceManager == null)
            {
                _raceManager = RaceManager.instance;
            }
            return _raceManager;
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Writes "collected/required" for the active challenge into view.Coin. The period is chosen in
    /// priority order: daily when StartDailt is set, else weekly when StartWeek is set, else
    /// monthly. The daily entry is picked by the forDailyStart index. Coins, flips and kills add
    /// this race's live count to the stored total; for example, 40 stored coins plus 12 from this
    /// race against 100 required shows "52/100". If no mission flag is set, the label is left
    /// unchanged.
    /// </summary>
    public void CHEACK()
    {
        int levelStartLevel = 0;

        if (ProgressManager.instance.levels.active_pack == 1)
            levelStartLevel = 1;
        else if (ProgressManager.instance.levels.active_pack == 2)
            levelStartLevel = 2;
        else if (ProgressManager.instance.levels.active_pack == 3)
            levelStartLevel = 4;
        else if (ProgressManager.instance.levels.active_pack == 4)
            levelStartLevel = 5;
        else if (ProgressManager.instance.levels.active_pack == 5)
            levelStartLevel = 3;

        int coeffLocationChal = ChallengesConfig.instance.Coefficient.LocationCoeff;

        int coeffTimeChal;

        // The daily time coefficient is fixed at 1, while weekly and monthly values come from
        // ChallengesConfig.
        if (ProgressManager.instance.settings.StartDailt)
            coeffTimeChal = 1;
        else if (ProgressManager.instance.settings.StartWeek)
            coeffTimeChal = ChallengesConfig.instance.Coefficient.WeeklyCoeff;
        else
            coeffTimeChal = ChallengesConfig.instance.Coefficient.MonthCoeff;
        if (ProgressManager.instance.settings.StartMissionsCoin)
        {
            int required;

            if (ProgressManager.instance.settings.StartDailt)
                required = ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].kilkist;
            else if (ProgressManager.instance.settings.StartWeek)
                required = ProgressManager.instance.settings.weekChal.kilkist;
            else
                required = ProgressManager.instance.settings.monthChal.kilkist;


            int collected;

            if (ProgressManager.instance.settings.StartDailt)
                collected = ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].collectedCoins + raceManager.coins;
            else if (ProgressManager.instance.settings.StartWeek)
                collected = ProgressManager.instance.settings.weekChal.collectedCoins + raceManager.coins;
            else
                collected = ProgressManager.instance.settings.monthChal.collectedCoins + raceManager.coins;

            view.Coin.text = collected + "/" + required;
        }
        else if (ProgressManager.instance.settings.StartMissionsCups)
        {
            int required;

            if (ProgressManager.instance.settings.StartDailt)
                required = ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].kilkist;
            else if (ProgressManager.instance.settings.StartWeek)
                required = ProgressManager.instance.settings.weekChal.kilkist;
            else
                required = ProgressManager.instance.settings.monthChal.kilkist;

            int collected;

            // Cups use only the stored total, with no per-race counter added, unlike the other
            // three challenge types.
            if (ProgressManager.instance.settings.StartDailt)
                collected = ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].collectedCup ;
            else if (ProgressManager.instance.settings.StartWeek)
                collected = ProgressManager.instance.settings.weekChal.collectedCup;
            else
                collected = ProgressManager.instance.settings.monthChal.collectedCup;

            view.Coin.text = collected + "/" + required;
        }
        else if (ProgressManager.instance.settings.StartMissionsFlips)
        {
            int required;

            if (ProgressManager.instance.settings.StartDailt)
                required = ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].kilkist;
            else if (ProgressManager.instance.settings.StartWeek)
                required = ProgressManager.instance.settings.weekChal.kilkist;
            else
                required = ProgressManager.instance.settings.monthChal.kilkist;


            int collected;

            if (ProgressManager.instance.settings.StartDailt)
                collected = ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].makeFlip + raceManager.flipsCount;
            else if (ProgressManager.instance.settings.StartWeek)
                collected = ProgressManager.instance.settings.weekChal.makeFlip + raceManager.flipsCount;
            else
                collected = ProgressManager.instance.settings.monthChal.makeFlip + raceManager.flipsCount;

            view.Coin.text = collected + "/" + required;
        }
        else if (ProgressManager.instance.settings.StartMissionsKils)
        {
            int required;

            if (ProgressManager.instance.settings.StartDailt)
                required = ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].kilkist;
            else if (ProgressManager.instance.settings.StartWeek)
                required = ProgressManager.instance.settings.weekChal.kilkist;
            else
                required = ProgressManager.instance.settings.monthChal.kilkist;

            int collected;

            if (ProgressManager.instance.settings.StartDailt)
                collected = ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].killEnemy + raceManager.enemiesKilled;
            else if (ProgressManager.instance.settings.StartWeek)
                collected = ProgressManager.instance.settings.weekChal.killEnemy + raceManager.enemiesKilled;
            else
                collected = ProgressManager.instance.settings.monthChal.killEnemy + raceManager.enemiesKilled;

            view.Coin.text = collected + "/" + required;
        }

    }

    /// <summary>
    /// Reloads the currently active scene by name, passing false as the second LoadLevel argument.
    /// </summary>
    public void OnButtonRestartClick()
    {
        Audio.Play("btn_push");
        if (ProgressManager.instance.levels.active_pack != 5)
        {
            GameManager.instance.LoadLevel(SceneManager.GetActiveScene().name, false);
        }
        else
        {
            GameManager.instance.LoadLevel(SceneManager.GetActiveScene().name, false);
        }
    }

    /// <summary>
    /// Replaces ProgressManager's whole game record with the given object rather than merging
    /// fields into it.
    /// </summary>
    public void SaveProgress(ProgressManager.Game game)
    {
        ProgressManager.instance.game = game;
    }

    /// <summary>
    /// Event handlers are attached before ShowToDoList runs, so later RaceManager updates reach the
    /// labels and view setters.
    /// </summary>
    private void Start()
    {
        raceManager.onShowToDoList += ShowToDoList;
        raceManager.onShowResult += ShowResultView;

        raceManager.OnMissionProgressUpdate += SetMissionProgressBar;
        raceManager.OnPositionProgressUpdate += SetPositionProgressBar;
        raceManager.UpdateCoinLAbelEvent += view.SetCoin;
        raceManager.OnShowBonusMessage += view.SetBonusMessage;

        CanvasWindow.instance.Init(ProgressManager.instance.levels.active_pack, raceManager.levelData.mission);

        ShowToDoList();

        // In challenge mode all eight mission icons are hidden first, then at most one is
        // re-enabled; the cups challenge shows the WinRaces icon.
        if (ProgressManager.instance.settings.chalengesStart)
        {
            view.MissionProgressIcon.Coins.SetActive(false);
            view.MissionProgressIcon.Flips.SetActive(false);
            view.MissionProgressIcon.Obstacles.SetActive(false);
            view.MissionProgressIcon.Kills.SetActive(false);
            view.MissionProgressIcon.Place.SetActive(false);
            view.MissionProgressIcon.Ram.SetActive(false);
            view.MissionProgressIcon.WinRaces.SetActive(false);
            view.MissionProgressIcon.Time.SetActive(false);

            if (ProgressManager.instance.settings.StartMissionsCoin)
            {
                view.MissionProgressIcon.Coins.SetActive(true);
            }
            else if (ProgressManager.instance.settings.StartMissionsCups)
            {
                view.MissionProgressIcon.WinRaces.SetActive(true);
            }
            else if (ProgressManager.instance.settings.StartMissionsFlips)
            {
                view.MissionProgressIcon.Flips.SetActive(true);
            }
            else if (ProgressManager.instance.settings.StartMissionsKils)
            {
                view.MissionProgressIcon.Kills.SetActive(true);
            }
        }
        else
        {
            // Outside challenges, both labels are filled at once so they show values before
            // RaceManager raises its first update event.
            SetPositionProgressBar();
            SetMissionProgressBar();
            this.view.SetMissionIcon(this.raceManager.levelData.mission);
        }
             

        view.CheckControlls();
        // Time missions need a periodic refresh of the countdown, which the timeCheck coroutine
        // provides.
        if (raceManager.levelData.mission == LevelData.Mission.Time)
        {
            StartCoroutine(timeCheck());
        }

        if (!ProgressManager.instance.settings.isLeftHanded)
        {
            view.Init();
        }
    }

    /// <summary>
    /// Refreshes the mission label once per second while time remains. WaitForSeconds uses scaled
    /// time, so the ticks stop while timeScale is 0. The final call after the loop draws 00:00,
    /// which SetMissionProgressBar turns red.
    /// </summary>
    private IEnumerator timeCheck()
    {
        while (raceManager.totalTime - raceManager.timeElapsed > 0f)
        {
            SetMissionProgressBar();
            yield return
                new WaitForSeconds(1f);
        }
        SetMissionProgressBar();
    }

    /// <summary>
    /// Shows "position/totalCars", coloured green only at first place and white otherwise; in
    /// challenge mode it does nothing.
    /// </summary>
    private void SetPositionProgressBar()
    {
        if (!ProgressManager.instance.settings.chalengesStart)
        {
            view.positionLable.text = string.Format("{0}/{1}", _raceManager.position, _raceManager.totalCars);
            if (_raceManager.position == 1)
            {
                view.positionLable.color = Color.green;
                return;
            }
            view.positionLable.color = Color.white;
        }
    }

    /// <summary>
    /// Builds the mission label from RaceManager counters. The target is truncated to int for
    /// display, but the raw target is used for the comparison. Place completes when position is at
    /// or below target, so position 2 with target 3 shows "2/3" in green. Time never sets
    /// isCompleted. Only Place resets the colour to white, so for other missions the label stays
    /// green once it has turned green.
    /// </summary>
    private void SetMissionProgressBar()
    {
        if (!ProgressManager.instance.settings.chalengesStart)
        {
            string value = string.Empty;
            bool isCompleted = false;

            switch (raceManager.levelData.mission)
            {
                case LevelData.Mission.Coins:
                    value = raceManager.coins + "/" + (int)raceManager.levelData.target;
                    isCompleted = raceManager.coins >= raceManager.levelData.target;
                    break;

                case LevelData.Mission.Kills:
                case LevelData.Mission.KillBoss:
                    value = raceManager.enemiesKilled + "/" + (int)raceManager.levelData.target;
                    isCompleted = raceManager.enemiesKilled >= raceManager.levelData.target;
                    break;

                case LevelData.Mission.Flips:
                    value = raceManager.flipsCount + "/" + (int)raceManager.levelData.target;
                    isCompleted = raceManager.flipsCount >= raceManager.levelData.target;
                    break;

                case LevelData.Mission.Time:
                    // Remaining time is truncated to whole seconds; 61.8 seconds left shows
                    // "01:01".
                    if (raceManager.totalTime - raceManager.timeElapsed > 0f)
                    {
                        value = FormatedTimeString((int)(raceManager.totalTime - raceManager.timeElapsed));
                    }
                    else
                    {
                        value = FormatedTimeString(0);
                        view.MissionProgressLabel.color = Color.red;
                    }
                    break;

                case LevelData.Mission.Place:
                    value = raceManager.position + "/" + (int)raceManager.levelData.target;
                    isCompleted = raceManager.position <= raceManager.levelData.target;
                    break;

                case LevelData.Mission.Ram:
                    value = raceManager.enemiesRammed + "/" + (int)raceManager.levelData.target;
                    isCompleted = raceManager.enemiesRammed >= raceManager.levelData.target;
                    break;

                case LevelData.Mission.Obstacles:
                    value = raceManager.obstaclesCrashed + "/" + (int)raceManager.levelData.target;
                    isCompleted = raceManager.obstaclesCrashed >= raceManager.levelData.target;
                    break;
            }

            view.SetMissionLabelText(value);

            if (isCompleted)
            {
                view.MissionProgressLabel.color = Color.green;
            }
            else if (raceManager.levelData.mission == LevelData.Mission.Place)
            {
                view.MissionProgressLabel.color = Color.white;
            }
        }       
    }

    /// <summary>
    /// Splits whole seconds into zero-padded minutes and seconds, so 125 becomes "02:05" and 0
    /// becomes "00:00".
    /// </summary>
    private static string FormatedTimeString(int seconds)
    {
        return string.Format("{0:00}:{1:00}", GetMinutes(seconds), GetSeconds(seconds));
    }

    private static int GetSeconds(float seconds)
    {
        return Mathf.FloorToInt(seconds % 60f);
    }

    private static int GetMinutes(float seconds)
    {
        return Mathf.FloorToInt(seconds / 60f);
    }

    /// <summary>
    /// Passes straight through to CanvasWindow, whereas ShowToDoList goes through the view instead.
    /// </summary>
    public void InitToDoList(bool isCup, bool isStar, string mission, int target)
    {
        CanvasWindow.instance.ShowToDo(isCup, isStar, mission, target);
    }

    public void MoreGames()
    {     
    }

    /// <summary>
    /// Stops all audio, then hands the stored T_ results and this race's kill count to the view's
    /// result screen.
    /// </summary>
    public void ShowResultView()
    {
        Audio.Stop(null);
        view.ShowResultView(
            T_first,
            T_missionWin,
            T_firstPlaceCoins,
            T_missionCoins,
            T_collCoins,
            T_enemiesCoins,
            T_death,
            T_ratings,
            raceManager.enemiesKilled,
            T_StarsCoins,
            T_Total);
    }

    public void ShowToDoList()
    {
        GameManager.instance.OnStateChange(GameManager.gameState.TodoList);
        view.InitToDoList(
            ProgressManager.instance.levels.Pack().Level().isFirstPlace,
            ProgressManager.instance.levels.Pack().Level().isMissionWin,
            raceManager.levelData.mission.ToString(),
            (int)raceManager.levelData.target);
    }

    public void HideToDoList()
    {
        CanvasWindow.instance.HideWindows();
    }

    public void OnClickButtonCommonLeft()
    {
        Audio.Play("btn_push");
        switch (GameManager.instance.currentState)
        {
            case GameManager.gameState.Pause:
                OnButtonLevelsClick();
                return;
            case GameManager.gameState.TodoList:
                OnButtonLevelsClick();
                return;
            case GameManager.gameState.Finish:
                ShowAd(OnButtonLevelsClick);
                return;
        }
        OnButtonLevelsClick();
    }

    public void OnClickButtonCommonRight()
    {
        switch (GameManager.instance.currentState)
        {
            case GameManager.gameState.Pause:
                OnButtonResumeClick();
                return;
            case GameManager.gameState.TodoList:

                OnButtonStartClick();
                return;
            case GameManager.gameState.Finish:
                if (ProgressManager.instance.game.useBoosterVideo)
                {
                    ShowAd(OnButtonLevelsClick);
                    return;
                }
                OnButtonLevelsClick();
                return;
        }
    }

    public void OnButtonPauseClick()
    {
        // Pausing is refused only when all three conditions hold; because && short-circuits,
        // NEWTutorialInterface.Instance is read only while isTutorial is true.
        if (ProgressManager.instance.settings.isLeftHanded &&
            NEWTutorialInterface.isTutorial && NEWTutorialInterface.Instance.Blockpause)
        {
            return;
        }
        GameManager.instance.OnStateChange(GameManager.gameState.Pause);
        view.Pause();
    }

    /// <summary>
    /// Unity calls this with pause false when the app regains focus. If a started race is still
    /// running with timeScale above 0, the pause menu opens on return.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (!RaceManager.instance.isStarted)
            return;

        if (!pause && Time.timeScale > 0f)
        {
            this.OnButtonPauseClick();
        }
    }

    public void OnButtonResumeClick()
    {
        GameManager.instance.OnStateChange(GameManager.instance.previousState);
        GameManager.instance.TogglePause(false);
        view.Resume();
    }

    /// <summary>
    /// Claims the static slot on every enable, so a newly enabled instance replaces an older one.
    /// </summary>
    private void OnEnable()
    {
        p_instance = this;
    }   

    /// <summary>
    /// Advances to the next level only when CalculateResult recorded a cup or mission win and the
    /// player's car survived. It then clears the booster flag before loading the "Levels" scene.
    /// </summary>
    public void OnButtonLevelsClick()
    {
        Audio.Play("btn_push");
        ProgressManager.instance.game.activeLevelSelected = false;
        if (T_first || T_missionWin)
        {
            if (!T_death)
            {
                ProgressManager.instance.SetNextLevelAsCurrent();
            }
        }
        Audio.Stop(null);
        ProgressManager.instance.game.useBoosterVideo = false;
        GameManager.instance.LoadLevel("Levels", true);
    }

    /// <summary>
    /// The countdown coroutine runs on this component, so disabling it would stop the countdown.
    /// </summary>
    public void OnButtonStartClick()
    {
        GameManager.instance.OnStateChange(GameManager.gameState.StartCounting);
        Audio.Play("car_gas");
        view.HideToDoList();
        view.ShowInterfaceBtns();
        StartCoroutine(view.StartCounting());
    }

    /// <summary>
    /// Calls the callback directly, if it is not null, and otherwise does nothing.
    /// </summary>
    private void ShowAd(System.Action callNext = null)
    {
        if (callNext != null)
        {
            callNext();
        }
    }

    /// <summary>
    /// Finds the player's finishing index by matching object names in carTransforms, which is 0 for
    /// first place. The top three indexes earn ratings 3, 2 and 1 with 150, 50 or 25 coins times
    /// the pack number; for example, second place in pack 3 gives rating 2 and 150 coins. If the
    /// car is not found, or finishes fourth or lower, the rating is -1 and no coins are given.
    /// </summary>
    public void CalculateResult()
    {
        bool isStarWin = ProgressManager.instance.levels.Pack().Level().isMissionWin;
        bool cupWin = ProgressManager.instance.levels.Pack().Level().isFirstPlace;

        int carPosition = -1;

        for (int i = 0; i < raceManager.carTransforms.Count; i++)
        {
            if (raceManager.carTransforms[i].gameObject.name.Equals(raceManager.car.name))
            {
                carPosition = i;
                break;
            }
        }


        int starsCoins = 0;
        if (carPosition == 0)
        {
            T_ratings = 3;
            starsCoins = 150 * ProgressManager.instance.levels.active_pack;
        }
        else if (carPosition == 1)
        {
            T_ratings = 2;
            starsCoins = 50 * ProgressManager.instance.levels.active_pack;
        }
        else if (carPosition == 2)
        {
            T_ratings = 1;
            starsCoins = 25 * ProgressManager.instance.levels.active_pack;
        }
        else
        {
            T_ratings = -1;
            starsCoins = 0;
        }


        // Cup credit needs both first position and the car's presence in carTransforms; the same
        // membership test later sets T_death.
        bool isFirstWin = raceManager.position == 1 && raceManager.carTransforms.Contains(raceManager.car);
        bool isMissionWin = false;

        if (isFirstWin)
        {
            int active_pack1 = ProgressManager.instance.levels.active_pack;
            int active_level1 = ProgressManager.instance.levels.active_level;
          int activePack = ProgressManager.instance.levels.active_pack;
        }

        int bonus_reward = raceManager.levelData.reward;
        // Each kill is worth 10 coins, before any pack scaling.
        int killsCoins = raceManager.enemiesKilled * 10;

        // Missions with no case here, such as Flips, leave isMissionWin false until the stored
        // flags are merged below.
        switch (raceManager.levelData.mission)
        {
            case LevelData.Mission.Coins:
                isMissionWin = raceManager.coins >= raceManager.levelData.target;
                break;

            case LevelData.Mission.Kills:
                isMissionWin = raceManager.enemiesKilled >= raceManager.levelData.target;
                break;

            case LevelData.Mission.Time:
                // A time mission counts as won when the elapsed time has not passed the allowed
                // total, including an exact tie.
                isMissionWin = raceManager.timeElapsed <= raceManager.totalTime;
                break;

            case LevelData.Mission.KillBoss:
                isMissionWin = raceManager.enemiesKilled >= raceManager.levelData.target;
                break;

            case LevelData.Mission.Place:
                isMissionWin = raceManager.position <= raceManager.levelData.target;
                break;

            case LevelData.Mission.Ram:
                isMissionWin = raceManager.enemiesRammed >= raceManager.levelData.target;
                break;

            case LevelData.Mission.Obstacles:
                isMissionWin = raceManager.obstaclesCrashed >= raceManager.levelData.target;
                break;
        }

        if (!raceManager.carTransforms.Contains(raceManager.car))
        {
            isMissionWin = false;
        }

        // Stored flags are merged in, so once a cup or mission has been earned on this level,
        // every later result reports it as won even after a loss.
        bool isFirstWinP = ProgressManager.instance.levels.Pack(ProgressManager.instance.levels.active_pack).Level(ProgressManager.instance.levels.active_level).isFirstPlace;
        bool isMissionWinP = ProgressManager.instance.levels.Pack(ProgressManager.instance.levels.active_pack).Level(ProgressManager.instance.levels.active_level).isMissionWin;

        if (isFirstWinP)
        {
            isFirstWin = true;
        }

        if (isMissionWinP)
        {
            isMissionWin = true;
        }

        // Outside challenges, any win saves a ghost record, marks the level complete and ORs the
        // flags into saved progress. Only a top-three rating opens the next level and saves the
        // Levels data.
        if (isFirstWin || isMissionWin)
        {
            if (!ProgressManager.instance.settings.chalengesStart)
            {
                raceManager.carController.GhostModule.SaveRecord(3f);

                ProgressManager.instance.levels.Pack().Level().isComplete = true;
                ProgressManager.instance.levels.Pack(ProgressManager.instance.levels.active_pack).Level(ProgressManager.instance.levels.active_level).isFirstPlace = (ProgressManager.instance.levels.Pack(ProgressManager.instance.levels.active_pack).Level(ProgressManager.instance.levels.active_level).isFirstPlace | isFirstWin);
                ProgressManager.instance.levels.Pack(ProgressManager.instance.levels.active_pack).Level(ProgressManager.instance.levels.active_level).isMissionWin = (ProgressManager.instance.levels.Pack(ProgressManager.instance.levels.active_pack).Level(ProgressManager.instance.levels.active_level).isMissionWin | isMissionWin);

                if (T_ratings > 0)
                {
                    ProgressManager.instance.OpenNextLevel();
                    ProgressManager.instance.Save(ProgressManager.SaveType.Levels);
                }

                if (ProgressManager.instance.levels.active_pack == 5)
                {
                    bool complete = true;

                    // The tournament counts as won only when levels 1 through 9 of pack 5 each
                    // hold both flags; the key is written only once.
                    for (int i = 1; i <= 9; ++i)
                    {
                        if (!ProgressManager.instance.levels.Pack(5).Level(i).isFirstPlace || !ProgressManager.instance.levels.Pack(5).Level(i).isMissionWin)
                        {
                            complete = false;
                            break;
                        }
                    }

                    if (complete && !PlayerPrefs.HasKey("TournamentWon"))
                    {
                        PlayerPrefs.SetInt("TournamentWon", 1);
                    }
                }

                int currentWorld = ProgressManager.instance.levels.active_pack;

                // Finishing level 9 with a win sets a per-world key such as "CompleteWorld2",
                // written only if it is still 0.
                if (ProgressManager.instance.levels.active_level == 9 &&
                    PlayerPrefs.GetInt("CompleteWorld" + currentWorld.ToString(), 0) == 0)
                {
                    PlayerPrefs.SetInt("CompleteWorld" + currentWorld.ToString(), 1);
                }
            }
        }
        else
        {
            // Losses start a coroutine that only waits two real seconds.
            StartCoroutine(TrackEvent(false));
        }


        if (!ProgressManager.instance.settings.chalengesStart)
        {

            // Currency gains kill coins plus placement coins; for example, 3 kills and first place
            // in pack 3 give 30 + 450 = 480.
            T_Total = killsCoins + starsCoins;
            ProgressManager.instance.game.currency += T_Total;
        }
        if (ProgressManager.instance.settings.chalengesStart)
        {
            
        }
        else
        {
            ProgressManager.instance.game.statistics.coinsEarned += raceManager.coins;
        }

        // These fields hold the outcome for ShowResultView and OnButtonLevelsClick, which read
        // them afterwards.
        T_first = isFirstWin;
        T_missionWin = isMissionWin;

        T_enemiesCoins = killsCoins;
        T_StarsCoins = starsCoins;
        T_death = !raceManager.carTransforms.Contains(raceManager.car);

        if (!cupWin && !isStarWin)
        {
            if (ProgressManager.instance.levels.active_level == 5)
            {
            }
        }
    }

    /// <summary>
    /// Counts levels 10 to 12 across every pack where both cup and mission are won, keeping the
    /// count in the local num.
    /// </summary>
    private void CheckDeathmatches()
    {
        int num = 0;
        for (int i = 1; i <= ProgressManager.Levels.PacksCount; i++)
        {
            for (int j = 10; j <= 12; j++)
            {
                if (ProgressManager.instance.levels.Pack(i).Level(j).isFirstPlace && ProgressManager.instance.levels.Pack(i).Level(j).isMissionWin)
                {
                    num++;
                }
            }
        }
    }

    /// <summary>
    /// Counts down with unscaledDeltaTime, so the two-second wait continues even while timeScale is
    /// 0; it yields once per frame.
    /// </summary>
    private IEnumerator TrackEvent(bool win)
    {
        float dt = 2f;
        while (dt > 0f)
        {
            dt -= Time.unscaledDeltaTime;
            yield return 0;
        }
        yield break;
    }

    /// <summary>
    /// Result fields written by CalculateResult. T_ratings is 3, 2 or 1 for the top three and -1
    /// otherwise.
    /// </summary>
    int T_ratings = 0;
    bool T_first = false;
    bool T_missionWin = false;
    bool T_death = false;
    int T_firstPlaceCoins = 0;
    int T_missionCoins = 0;
    int T_collCoins = 0;
    int T_enemiesCoins = 0;
    int T_StarsCoins = 0;
    int T_Total = 0;

    /// <summary>
    /// Backing slot for the instance property; it is public, so other code can assign it too.
    /// </summary>
    public static InterfaceModel p_instance;

    public InterfaceView view;
    
    private RaceManager _raceManager;
    private ShopWindowModel _shopWindowModel;

    static int cbAdDiv;
    public VideoAdType pVideoAd;
    public enum VideoAdType
    {
        Default,
        Booster,
        Percents
    }
}
