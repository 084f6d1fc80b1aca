using UnityEngine;

/// <summary>
/// A car's settings per upgrade level: the wheel size and the height of the rocket mount.
/// </summary>
public class CarData : ScriptableObject
{
    public float[] wheelsChanges;
    public float[] Rockets;
}
