/// <summary>
/// A level's mission, the target it must reach and the level's reward.
/// </summary>
[System.Serializable]
public class LevelData
{
    public enum Mission
    {
        Coins,
        Kills,
        KillBoss,
        Flips,
        Time,
        Place,
        Ram,
        Obstacles
    }

    public Mission mission;
    public float target;
    public int reward;
}
