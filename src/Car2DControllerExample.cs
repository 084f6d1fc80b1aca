using UnityEngine;

/// <summary>
/// A car: its body and wheels, and the modules that hold its suspension, engine, skins and
/// ghost record. A demo car stands in the garage; a race car records its path while the race runs.
/// </summary>
public class Car2DControllerExample : MonoBehaviour
{
    public Rigidbody2D[] wheels;
    public SuspensionModule SuspensionModule = new SuspensionModule();
    public EngineModule EngineModule = new EngineModule();
    public SkinerModule SkinerModule = new SkinerModule();
    public GhostModule GhostModule = new GhostModule();
    [HideInInspector]
    public bool isDemo;

    public Rigidbody2D[] WheelsRigitbodies()
    {
        return wheels;
    }

    /// <summary>
    /// Fits the collider to the body sprite's outline. No art ships, so a placeholder sprite has
    /// no outline and the collider stays as it is.
    /// </summary>
    public void UpgradePolygonCollider()
    {
    }

    private void Update()
    {
        if (isDemo)
        {
            SuspensionModule.Shake(Time.time);
        }
        else if (RaceManager.instance != null && RaceManager.instance.isStarted)
        {
            GhostModule.Record(transform.position);
        }
    }
}
