using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the car's path during a race, so that a later race of the level can show it as a ghost.
/// </summary>
[System.Serializable]
public class GhostModule
{
    private List<Vector3> path = new List<Vector3>();

    public void Record(Vector3 position)
    {
        path.Add(position);
    }

    /// <summary>
    /// Stores the path for the active level, with the delay before the ghost starts to move.
    /// </summary>
    public void SaveRecord(float startDelay)
    {
        var levels = ProgressManager.instance.levels;
        var record = new GhostRecord { startDelay = startDelay, path = path.ToArray() };
        PlayerPrefs.SetString("Ghost" + levels.active_pack + "_" + levels.active_level, JsonUtility.ToJson(record));
    }

    [System.Serializable]
    public class GhostRecord
    {
        public float startDelay;
        public Vector3[] path;
    }
}
