/// <summary>
/// The three upgrade kinds, valued 0 to 2 in declaration order.
/// </summary>
public enum eUpgradeType {
	Engine,
	Brake,
	Handling
}
