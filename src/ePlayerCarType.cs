/// <summary>
/// The fourteen player car models, valued 0 to 13 in declaration order.
/// </summary>
public enum ePlayerCarType {
	CarFalcon,
	CarPontiac,
	CarHummer,
	CarShelby,
	CarTruck,
	CarF100,
	CarMercedes,
	CarNascar,
	CarMcLaren,
	CarCharger,
	CarAventador,
	CarBugatti,
	CarPorsche,
	CarF1
}
