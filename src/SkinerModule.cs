using UnityEngine;

/// <summary>
/// Which skin level each part of the car wears. A ram of -1 is not fitted.
/// </summary>
[System.Serializable]
public class SkinerModule
{
    public RocketSkin RocketSkin = new RocketSkin();

    [HideInInspector]
    public int wheel, absorber, engine, nitro, armor, frontRam, backRam, weapon;
    [HideInInspector]
    public int[] decals;

    public void Init(int wheel, int absorber, int engine, int nitro, int armor, int[] decals, int frontRam, int backRam, int weapon)
    {
        this.wheel = wheel;
        this.absorber = absorber;
        this.engine = engine;
        this.nitro = nitro;
        this.armor = armor;
        this.decals = decals;
        this.frontRam = frontRam;
        this.backRam = backRam;
        this.weapon = weapon;
    }
}
