/// <summary>
/// Reward kinds; none is 0, so an unset RewardType field reads none.
/// </summary>
public enum RewardType
{
    none,FreeCoin,X2Coin
}
