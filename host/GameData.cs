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
}
