/// <summary>
/// Pairs a steering mode with an acceleration mode. Both fields are typed eInputMode, so either
/// field can hold any of its six values.
/// </summary>
public struct sInputMode {
	public eInputMode turnMode;
	public eInputMode accelerateMode;
}
