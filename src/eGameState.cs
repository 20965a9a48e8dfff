/// <summary>
/// Phases of a game's run, valued 0 to 4 in declaration order.
/// </summary>
public enum eGameState {
	begin,
	play,
	pause,
	end,
	revive
}
