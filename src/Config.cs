using UnityEngine;

/// <summary>
/// Loads the game's data assets from Resources.
/// </summary>
public static class Config
{
    public static ShopData LoadShopData(string path)
    {
        return Resources.Load<ShopData>(path);
    }

    public static CarData LoadCarData(string path)
    {
        return Resources.Load<CarData>(path);
    }

    public static GameObject[] LoadAllGameObjectsFromResouces(string path)
    {
        return Resources.LoadAll<GameObject>(path);
    }
}
