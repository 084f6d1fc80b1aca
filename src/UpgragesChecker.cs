using UnityEngine;

/// <summary>
/// Tells whether a car has an upgrade the player can afford, by the garage's own rules.
/// </summary>
public static class UpgragesChecker
{
    /// <summary>
    /// For the active car.
    /// </summary>
    public static bool IsAnyUpgradeAvailable()
    {
        return IsAnyUpgradeAvailable(ProgressManager.instance.game.activeCar);
    }

    /// <summary>
    /// CarSelectModel holds the rules, so a hidden one is loaded and asked.
    /// </summary>
    public static bool IsAnyUpgradeAvailable(int car)
    {
        var holder = new GameObject("UpgragesChecker");
        var model = holder.AddComponent<CarSelectModel>();
        model.RefreshStart();
        bool available = model.isUpgradeAvalible(car);
        Object.Destroy(holder);
        return available;
    }
}
