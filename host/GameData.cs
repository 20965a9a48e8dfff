// The game's plain data, in one place: prices, billing ids, the save file. Chosen so that a race or two earns a car.
public static class GameData
{
	public const string SaveFile = "store.json";
	public const string SaveKey = "racegame-store-v1";
	public static readonly int[] CarPrices = { 0, 3000, 6000, 10000, 15000, 20000, 30000, 40000, 55000, 70000, 90000, 120000, 160000, 220000 };
	public static readonly int[] UpgradePrices = { 1000, 2000, 4000 };
	// store ticket id, billing id
	public static readonly string[,] BillingItems = {
		{ "removeads", "com.racegame.removeads" },
		{ "unlockall", "com.racegame.unlockall" },
		{ "coins1", "com.racegame.coins1" },
		{ "coins2", "com.racegame.coins2" },
		{ "coins3", "com.racegame.coins3" },
		{ "coins4", "com.racegame.coins4" },
	};
	// A car's engine, brake and handling grow by this share with its place in the list.
	public const float CarStep = 0.05f;
	public const float EngineForce = 400f, MaxRPM = 5000f, MinRPM = 1000f, BrakeForce = 8f, HandlingForce = 8f;
	public static readonly float[] GearRatios = { 5f, 4f, 3f, 2.5f, 2f };
	public const float CarMass = 100f;
	public const int Paints = 3;
	// The race: the road's width and lanes, the starting time and the time a checkpoint gives, in seconds.
	public const float RoadWidth = 20f;
	public const int Lanes = 4;
	// A road piece's length: the player entering a piece lays the next one; a piece goes once 200 behind.
	public const float RoadPieceLength = 200f;
	public const float InitialTime = 120f, CheckpointTime = 90f;
}
