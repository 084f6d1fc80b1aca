/// <summary>
/// Item kinds; none comes first, so it is the default value 0.
/// </summary>
public enum ItemsType
{
    none,laser,shield,magnet,
}
