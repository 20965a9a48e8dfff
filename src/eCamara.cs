/// <summary>
/// Camera choices. MaxCamaras comes last, and its value, 2, equals the number of entries before it.
/// </summary>
public enum eCamara {
	Camara1,
	Camara2,
	MaxCamaras
}
