using UnityEngine;

/// <summary>
/// The springs between the body and the wheels. While isShake, the body bobs on them.
/// </summary>
[System.Serializable]
public class SuspensionModule
{
    public float shakeHeight = 0.05f;
    [HideInInspector]
    public bool isShake;

    private Rigidbody2D body;

    public void Init(Rigidbody2D body, Rigidbody2D[] wheels)
    {
        this.body = body;
    }

    /// <summary>
    /// A new wheel skin changes the wheels' size, so the hubs take it.
    /// </summary>
    public void UpgradedHubWhenChangeSkin(Rigidbody2D[] wheels, Transform body, float wheelSize, bool isDemo)
    {
        foreach (var wheel in wheels)
        {
            wheel.transform.localScale = new Vector3(wheelSize, wheelSize, 1f);
        }
    }

    public void Shake(float time)
    {
        if (!isShake)
            return;
        Vector3 p = body.transform.localPosition;
        p.y = shakeHeight * Mathf.Sin(time * 10f);
        body.transform.localPosition = p;
    }
}
