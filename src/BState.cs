/// <summary>
/// Lists eleven behaviour states, Idle through Die, numbered from zero in declared order.
/// </summary>
public enum BState
{
	Idle,
	Hide,
	RandomWalk,
	ReadyFight,
	Fighting,
	FightingDestroyObj,
	FindingPlayer,
	FindingDestroyObj,
	FightingEggObj,
	FindingEggObj,
	Die
}
