using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs a level's race: the cars in race order, the player's counters and time, and the finish.
/// </summary>
public class RaceManager : MonoBehaviour
{
    public static RaceManager instance;

    public LevelData levelData;
    public Transform car;
    public Car2DControllerExample carController;
    /// <summary>
    /// In race order, the leader first.
    /// </summary>
    public List<Transform> carTransforms = new List<Transform>();
    public float finishLine = 100f;
    public float totalTime;

    [HideInInspector]
    public int coins, enemiesKilled, flipsCount, enemiesRammed, obstaclesCrashed;
    [HideInInspector]
    public float timeElapsed;
    [HideInInspector]
    public bool isStarted;

    public event Action onShowToDoList;
    public event Action onShowResult;
    public event Action OnMissionProgressUpdate;
    public event Action OnPositionProgressUpdate;
    public event Action<int> UpdateCoinLAbelEvent;
    public event Action<string> OnShowBonusMessage;

    private int lastPosition;

    /// <summary>
    /// The player's place, 1 for the leader; 0 once the player's car has left the race.
    /// </summary>
    public int position
    {
        get { return carTransforms.IndexOf(car) + 1; }
    }

    public int totalCars
    {
        get { return carTransforms.Count; }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// While the race runs, time goes on, destroyed cars leave the list, the list is kept in race
    /// order (furthest first), and the player crossing the finish line ends the race.
    /// </summary>
    private void Update()
    {
        if (!isStarted)
            return;
        timeElapsed += Time.deltaTime;
        carTransforms = carTransforms.Where(t => t != null).OrderByDescending(t => t.position.x).ToList();
        if (position != lastPosition)
        {
            lastPosition = position;
            OnPositionProgressUpdate?.Invoke();
            OnMissionProgressUpdate?.Invoke();
        }
        if (car.position.x >= finishLine)
        {
            Finish();
        }
    }

    public void AddCoins(int count)
    {
        coins += count;
        UpdateCoinLAbelEvent?.Invoke(coins);
        OnMissionProgressUpdate?.Invoke();
    }

    public void AddKill()
    {
        enemiesKilled++;
        OnShowBonusMessage?.Invoke("Kill x" + enemiesKilled);
        OnMissionProgressUpdate?.Invoke();
    }

    /// <summary>
    /// Ends the race: the Finish state, the result worked out, then shown.
    /// </summary>
    public void Finish()
    {
        isStarted = false;
        GameManager.instance.OnStateChange(GameManager.gameState.Finish);
        InterfaceModel.instance.CalculateResult();
        onShowResult?.Invoke();
    }
}
