using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's state across scenes: which screen state it is in and the one before, pause, and
/// scene loads.
/// </summary>
public class GameManager : PersistentSingleton<GameManager>
{
    public enum gameState
    {
        Menu,
        Levels,
        Shop,
        ShopCoins,
        TodoList,
        StartCounting,
        Pause,
        Finish
    }

    public static GameManager instance
    {
        get { return Instance; }
    }

    public gameState currentState = gameState.Menu;
    public gameState previousState = gameState.Menu;

    /// <summary>
    /// The state left behind becomes previousState.
    /// </summary>
    public void OnStateChange(gameState state)
    {
        previousState = currentState;
        currentState = state;
    }

    public void TogglePause(bool pause)
    {
        Time.timeScale = pause ? 0f : 1f;
    }

    /// <summary>
    /// Loads the scene with the game running again. saveProgress writes the player's progress
    /// first, for the screens that change it on the way out.
    /// </summary>
    public void LoadLevel(string scene, bool saveProgress = false)
    {
        if (saveProgress)
        {
            ProgressManager.SaveAll();
        }
        TogglePause(false);
        SceneManager.LoadScene(scene);
    }
}
