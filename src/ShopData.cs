using UnityEngine;

/// <summary>
/// A car's name, price and part prices. Each part table is indexed by level; level 0 is the part
/// the car comes with.
/// </summary>
public class ShopData : ScriptableObject
{
    public string CarName;
    public int CarPrice;
    public bool isComming;

    public int[] Absorbers;
    public int[] Armor;
    public int[] Decals;
    public int[] Engine;
    public int[] Nitro;
    public int[] Weapons;
    public int[] Wheels;
    public int[] Ram1;
}
