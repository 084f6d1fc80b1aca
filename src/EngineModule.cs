using UnityEngine;

/// <summary>
/// Drives the wheels; its brake holds them so that they cannot turn.
/// </summary>
[System.Serializable]
public class EngineModule
{
    private Rigidbody2D[] wheels;

    public void Init(Rigidbody2D[] wheels)
    {
        this.wheels = wheels;
    }

    public void Break(bool hold)
    {
        foreach (var wheel in wheels)
        {
            wheel.constraints = hold ? RigidbodyConstraints2D.FreezeRotation : RigidbodyConstraints2D.None;
        }
    }
}
