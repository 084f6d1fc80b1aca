using UnityEngine;

/// <summary>
/// The rocket launcher on the car's roof.
/// </summary>
[System.Serializable]
public class RocketSkin
{
    public Transform rocket;

    /// <summary>
    /// Mounts the rocket at the given height on the body.
    /// </summary>
    public void SetPosition(float height, bool isDemo)
    {
        rocket.localPosition = new Vector3(rocket.localPosition.x, height);
    }
}
