/*
 * Holds three integer challenge coefficients in a ScriptableObject asset.
 */
using UnityEngine;

/// <summary>
/// The challenges' coefficients, from Resources/ChallengesConfig.
/// </summary>
public class ChallengesConfig : ScriptableObject
{
    /// <summary>
    /// Each read calls Resources.Load again, and it returns null when no such asset exists.
    /// </summary>
    public static ChallengesConfig instance
    {
        get { return Resources.Load<ChallengesConfig>("ChallengesConfig"); }
    }

    public Coefficients Coefficient;

    [System.Serializable]
    public class Coefficients
    {
        public int LocationCoeff;
        public int WeeklyCoeff;
        public int MonthCoeff;
    }
}
