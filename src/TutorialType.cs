/// <summary>
/// Tutorial kinds; none is 0 and rotate, the last member, is 5.
/// </summary>
public enum TutorialType
{
    none,move,balance,nitro,rocket,rotate
}
