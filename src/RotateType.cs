/// <summary>
/// Three rotation choices; Right comes first, so it is the default value 0.
/// </summary>
public enum RotateType
{
    Right,RandomRotate,RotateToTarget
}
