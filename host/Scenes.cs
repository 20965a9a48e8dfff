/*
 * Maps the preloading and loading scene names to their builders and pulls in the menu and race
 * scene names. The loading scene holds the objects created in it, among them a Market.Store filled
 * from GameData. The store gets billing tickets, one car ticket per price and, for each car, one
 * upgrade ticket per upgrade type, each with the upgrade prices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class World
{
	static void RegisterScenes()
	{
		s_scenes["PreLoading"] = PreLoadingScene;
		s_scenes["SceneLoading"] = LoadingScene;
		RegisterMenuScenes();
		RegisterRaceScenes();
	}

	static void PreLoadingScene()
	{
		Add<PreLoading>(Obj("PreLoading"));
	}

	/// The loading screen, with the singletons that live through the whole game.
	static void LoadingScene()
	{
		GuiCamera();
		Add<BxLib.BxAds.BxAds>(Obj("BxAds"));
		Add<LeaderBoard>(Obj("LeaderBoard"));
		Add<Market.Store>(Obj("Store"),
			"m_currencies", new[] { new Market.Currency("coin", 0f, "Coins") },
			"m_items", BillingTickets(),
			"m_cars", CarTickets(),
			"m_upgrades", UpgradeTickets(),
			"m_androidKey", "",
			"m_filePath", GameData.SaveFile,
			"m_key", GameData.SaveKey);
		Add<Main>(Obj("Main"),
			"text", Text("LoadingText", Obj("Loading"), 640, 200),
			"_progressBar", new Material());
	}

	static Market.Ticket[] BillingTickets()
	{
		Market.Ticket[] tickets = new Market.Ticket[GameData.BillingItems.GetLength(0)];
		for (int i = 0; i < tickets.Length; i++)
		{
			// Column 0 of a BillingItems row is the ticket id and column 1 the billing id; the
			// other fields stay empty or zero.
			tickets[i] = new Market.Ticket(GameData.BillingItems[i, 0], GameData.BillingItems[i, 1], string.Empty, string.Empty, 0f);
		}
		return tickets;
	}

	static Market.TicketCar[] CarTickets()
	{
		Market.TicketCar[] cars = new Market.TicketCar[GameData.CarPrices.Length];
		for (int i = 0; i < cars.Length; i++)
		{
			cars[i] = new Market.TicketCar((ePlayerCarType)i);
			Set(cars[i], "m_price", GameData.CarPrices[i]);
		}
		// Only the first car, priced 0, starts with a quantity of 1.
		cars[0].Quantity = 1f;
		return cars;
	}

	static Market.TicketCarUpgrade[] UpgradeTickets()
	{
		List<Market.TicketCarUpgrade> upgrades = new List<Market.TicketCarUpgrade>();
		foreach (ePlayerCarType car in Enum.GetValues(typeof(ePlayerCarType)))
			foreach (eUpgradeType type in Enum.GetValues(typeof(eUpgradeType)))
			{
				Market.TicketCarUpgrade upgrade = new Market.TicketCarUpgrade(car, type, 0);
				// Each upgrade gets its own copy of the price array, so one ticket's prices never
				// alter another's.
				Set(upgrade, "m_price", (int[])GameData.UpgradePrices.Clone());
				upgrades.Add(upgrade);
			}
		return upgrades.ToArray();
	}
}
