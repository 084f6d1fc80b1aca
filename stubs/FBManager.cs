// Plain stand-in for the analytics service: events are written to the log, nothing is sent.
using UnityEngine;

public class FBManager
{
    public static FBManager Instance { get; } = new FBManager();

    public void PostEvent(string eventName)
    {
        Debug.Log("[Analytics] " + eventName);
    }

    public void LogTimeWin(double seconds, double value, string eventName)
    {
        Debug.Log("[Analytics] " + eventName + " after " + seconds.ToString("0") + " s");
    }
}
