/// <summary>
/// The game modes, valued 0 to 2 in declaration order.
/// </summary>
public enum eGameMode {
	OneWay,
	TwoWay,
	Race
}
