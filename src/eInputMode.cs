/// <summary>
/// Control schemes: by name, three are steering modes and three are acceleration modes.
/// </summary>
public enum eInputMode {
	turnAccelerometer,
	turnTouchButton,
	turnTouchArea,
	accelerateTouchArea,
	accelerateTouchButton,
	accelerateAutomatic
}
