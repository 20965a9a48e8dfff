/*
 * Tests Store purchases, billing, saving and reset through the singleton, starting each case with
 * Play.Start. Coin-priced buys of cars and upgrades are checked in memory and in the JSON save
 * file on disk. Billing-backed buys are refused unless OnePF.OpenIAB.Paid is set. Play.Restart
 * reloads what Save wrote, and a file whose save key was altered or cleared by resetGame leaves
 * the store empty.
 */
using System.IO;
using Market;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// Read on every use, so each access sees the instance current after Play.Start or
	/// Play.Restart.
	/// </summary>
	static Store Store
	{
		get { return Store.Instance; }
	}

	/// <summary>
	/// Parses the file on disk, checking what was persisted rather than the in-memory objects.
	/// </summary>
	static JSONNode SavedFile()
	{
		return JSON.Parse(File.ReadAllText(Path.Combine(Play.Folder, GameData.SaveFile)));
	}

	[Fact]
	public void BuyingACarWithEnoughCoinsTakesThePriceOwnsItAndSaves()
	{
		Play.Start();
		Store.FindCoin().Stock = 5000;
		TicketCar pontiac = Store.FindCarTicket(ePlayerCarType.CarPontiac);

		Store.buyCar(pontiac);

		// 5000 coins minus the Pontiac's price leaves 2000, so the price is 3000.
		Assert.Equal(2000f, Store.FindCoin().Stock);
		Assert.True(pontiac.IsBought());
		Assert.Equal(2000f, SavedFile()["Currencies"]["coin"]["Stock"].AsFloat);
		Assert.Equal(1f, SavedFile()["Tickets"]["C1"]["Quantity"].AsFloat);
	}

	[Fact]
	public void BuyingACarWithTooFewCoinsOrTwiceChangesNothing()
	{
		Play.Start();
		// 2999 is one coin short of the Pontiac's 3000.
		Store.FindCoin().Stock = 2999;
		Store.buyCar(Store.FindCarTicket(ePlayerCarType.CarPontiac));
		Assert.Equal(2999f, Store.FindCoin().Stock);
		Assert.False(Store.FindCarTicket(ePlayerCarType.CarPontiac).IsBought());

		// The Falcon is already owned with quantity 1. Buying it again must neither charge coins
		// nor raise the quantity.
		Store.buyCar(Store.FindCarTicket(ePlayerCarType.CarFalcon));
		Assert.Equal(2999f, Store.FindCoin().Stock);
		Assert.Equal(1f, Store.FindCarTicket(ePlayerCarType.CarFalcon).Quantity);
	}

	[Fact]
	public void EachUpgradeTakesTheCurrentLevelsPriceAndRaisesTheLevel()
	{
		Play.Start();
		Store.FindCoin().Stock = 4000;
		TicketCarUpgrade engine = Store.FindUpgradeTicket(ePlayerCarType.CarFalcon, eUpgradeType.Engine);

		Store.buyCarUpgrade(engine);
		Store.buyCarUpgrade(engine);
		Store.buyCarUpgrade(engine);

		// Only two of the three calls raise the level. They spend 3000 of the 4000 together, and
		// the third is refused.
		Assert.Equal(2, engine.upgradeLevel);
		Assert.Equal(1000f, Store.FindCoin().Stock);
		Assert.Equal(2, SavedFile()["Tickets"]["C0E"]["Upgrade Level"].AsInt);
	}

	[Fact]
	public void OwningEveryCarAndEveryUpgradeAtLevelThreeMarksUnlockAllBought()
	{
		Play.Start();
		Store.FindCoin().Stock = 10000000;
		foreach (ePlayerCarType car in System.Enum.GetValues(typeof(ePlayerCarType)))
		{
			Store.buyCar(Store.FindCarTicket(car));
			foreach (eUpgradeType type in System.Enum.GetValues(typeof(eUpgradeType)))
				for (int level = 0; level < 3; level++)
				{
					// Checked before every upgrade, so unlockall must turn bought only after the
					// last upgrade of the last car.
					Assert.False(Store.FindTicket("unlockall").IsBought());
					Store.buyCarUpgrade(Store.FindUpgradeTicket(car, type));
				}
		}
		Assert.True(Store.FindTicket("unlockall").IsBought());
	}

	[Fact]
	public void BillingRefusesUnpaidPurchasesAndGivesNothing()
	{
		Play.Start();
		// Paid is not set here, so billing fails and none of the success callbacks may run.
		bool succeeded = false;
		Store.BuyCoins("coins1", 100000f, t => succeeded = true);
		Store.buyRemoveAds(t => succeeded = true);
		Store.BuyUnlockAll(t => succeeded = true);
		bool failed = false;
		// Built directly so a handler can be attached to its Fail event before Store.Buy runs it.
		TransactionGiveCoins coins = new TransactionGiveCoins(Store.FindTicket("coins2"), Store.FindCoin(), 250000f);
		coins.Fail += t => failed = true;
		Store.Buy(coins);

		Assert.True(failed);
		Assert.False(succeeded);
		Assert.Equal(0f, Store.FindCoin().Stock);
		Assert.False(Store.FindTicket("removeads").IsBought());
		Assert.False(Store.FindTicket("unlockall").IsBought());
		Assert.False(Store.FindCarTicket(ePlayerCarType.CarF1).IsBought());
	}

	[Fact]
	public void APaidPurchaseGivesItsCoinsOnlyForItsOwnSku()
	{
		Play.Start();
		// With Paid set, billing succeeds.
		OnePF.OpenIAB.Paid = true;
		int successes = 0;
		Store.BuyCoins("coins1", 100000f, t => successes++);
		Assert.Equal(1, successes);
		Assert.Equal(100000f, Store.FindCoin().Stock);
		// The coin pack also marks removeads bought.
		Assert.True(Store.FindTicket("removeads").IsBought());

		Store.buyRemoveAds(t => successes++);
		// The later buyRemoveAds call therefore adds no success.
		Assert.Equal(1, successes);
	}

	[Fact]
	public void WhatSaveWroteIsReadBackByTheNextStart()
	{
		Play.Start();
		Store.FindCoin().Stock = 20000;
		Store.buyCar(Store.FindCarTicket(ePlayerCarType.CarHummer));
		Store.buyCarUpgrade(Store.FindUpgradeTicket(ePlayerCarType.CarHummer, eUpgradeType.Brake));
		Configuration.Instance.changeMusic();

		// Reloads from what was saved, not from the objects changed above.
		Play.Restart();

		// Worked through: 20000 minus the Hummer and its first Brake level leaves 13000, so those
		// two cost 7000 together.
		Assert.Equal(13000f, Store.FindCoin().Stock);
		Assert.True(Store.FindCarTicket(ePlayerCarType.CarHummer).IsBought());
		Assert.Equal(1, Store.FindUpgradeTicket(ePlayerCarType.CarHummer, eUpgradeType.Brake).upgradeLevel);
		Assert.False(Store.FindCarTicket(ePlayerCarType.CarPontiac).IsBought());
		Assert.False(Configuration.Instance.getMusic());
	}

	[Fact]
	public void ASaveFileWithAnotherKeyIsIgnored()
	{
		Play.Start();
		Store.FindCoin().Stock = 20000;
		Store.Save();
		string path = Path.Combine(Play.Folder, GameData.SaveFile);
		// Overwrites the save key in the file text, so the restart must reject the file and start
		// with 0 coins.
		File.WriteAllText(path, File.ReadAllText(path).Replace(GameData.SaveKey, "another-game"));

		Play.Restart();

		Assert.Equal(0f, Store.FindCoin().Stock);
	}

	[Fact]
	public void ResetGameEmptiesTheStoreAndTheSettings()
	{
		Play.Start();
		Store.FindCoin().Stock = 20000;
		Store.buyCar(Store.FindCarTicket(ePlayerCarType.CarHummer));
		Configuration.Instance.setPlayerCarType(ePlayerCarType.CarHummer);

		Configuration.Instance.resetGame();
		// resetGame is expected to delete the PlayerPrefs key immediately, before any restart.
		Assert.False(PlayerPrefs.HasKey("PlayerCar"));
		Play.Restart();

		Assert.Equal(0f, Store.FindCoin().Stock);
		Assert.False(Store.FindCarTicket(ePlayerCarType.CarHummer).IsBought());
		// With the saved choice gone, the car falls back to the Falcon.
		Assert.Equal(ePlayerCarType.CarFalcon, Configuration.Instance.getPlayerCarType());
	}
}
