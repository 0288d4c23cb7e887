/// <summary>
/// Three load kinds, numbered 0, 1 and 2 in declared order.
/// </summary>
public enum LoadType
{
	MenuGame,
	OnePlayer,
	TwoPlayers
}
