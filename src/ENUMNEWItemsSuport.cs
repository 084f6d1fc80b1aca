public enum ENUMNEWItemsSuport
{
    /// <summary>
    /// none is 0, so an empty slot holds the default value.
    /// </summary>
    none, health, nitro, magnet, shield, laser, bigbomb
}
