/// <summary>
/// The stored keys of the power-up items; each is its ENUMNEWItemsSuport name in capitals.
/// </summary>
public static class CONSTANTS
{
    public const string NONE = "NONE";
    public const string HEALTH = "HEALTH";
    public const string NITRO = "NITRO";
    public const string MAGNET = "MAGNET";
    public const string SHIELD = "SHIELD";
    public const string LASER = "LASER";
    public const string BIGBOMB = "BIGBOMB";

    public static string KeyOf(ENUMNEWItemsSuport item)
    {
        return item.ToString().ToUpperInvariant();
    }
}
