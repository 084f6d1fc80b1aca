/// <summary>
/// Ten Quess kinds with values 0 to 9 in order; CompletedAllQuess is 9.
/// </summary>
public enum QuessType
{
	CompletedLevel, KillEnemies, KillBoss, UseRocket, UseNitro,
	FlipCar, SpendCoin, SpendGem, GetRewards, CompletedAllQuess
}
