/*
 * Drives the menu scenes through Play's screen taps and Device's back key, starting each test from
 * a fresh save. The tests check which scene is loaded, which buttons exist, the label texts, the
 * Store's coin stock and tickets, the Configuration choices, and the log lines written by the ads
 * plugin stub and OpenURL. The helpers read live state on every call, so they reflect whatever
 * scene is open.
 */
using Market;
using UnityEngine;
using Xunit;

/// The menu screens, played by touch and the back key from the start of the game.
public class MenuTests
{
	static void Tap(params string[] buttons)
	{
		Play.Tap(buttons);
	}

	static void Back()
	{
		Device.Key(KeyCode.Escape);
	}

	/// <summary>
	/// A button counts as shown only while an object of that name exists, so a hidden button is one
	/// that has been destroyed or never created.
	/// </summary>
	static bool Shown(string name)
	{
		return Play.Shown(name);
	}

	static string Level
	{
		get { return Application.loadedLevelName; }
	}

	static float Coins
	{
		get { return Store.Instance.FindCoin().Stock; }
	}

	/// <summary>
	/// A bar's length is the x scale of its child named Level, so a higher upgrade level is
	/// expected to give a larger value.
	/// </summary>
	static float BarLength(string bar)
	{
		return GameObject.Find(bar).transform.FindChild("Level").localScale.x;
	}

	static string Car
	{
		get { return GameObject.FindWithTag("PlayerCar").name; }
	}

	/// <summary>
	/// Checks that exactly one of the three input-mode on buttons exists, the one whose number is
	/// given; for example Lit(2) wants only btn_inputmode2_on.
	/// </summary>
	static void Lit(int input)
	{
		for (int i = 1; i <= 3; i++)
			Assert.Equal(i == input, Shown("btn_inputmode" + i + "_on"));
	}

	[Fact]
	public void MainMenuOpensScreensAsksThePluginAndQuitsOnTheBackKey()
	{
		Play.Start();
		Assert.Contains("[ads plugin] Google+ shown", Engine.Log);
		int logged = Engine.Log.Count;
		// A tap at a corner with no button must leave the scene and the log unchanged; the log
		// count taken just before proves that nothing was written.
		Device.Tap(20, 20);
		Assert.Equal("SceneMainMenu", Level);
		Assert.Equal(logged, Engine.Log.Count);

		Tap("btn_leaderboard", "btn_rate", "btn_share", "btn_removeads");
		Assert.Contains("[ads plugin] leaderboards shown", Engine.Log);
		// Rate opens the store page through OpenURL, which the host logs; remove ads stays on
		// offer because the purchase is not completed.
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.racegame", Engine.Log);
		Assert.Contains(Engine.Log, l => l.StartsWith("[ads plugin] share Race the Traffic Nitro: Hey! I'm playing"));
		Assert.True(Shown("btn_removeads"));
		Assert.False(Store.Instance.FindTicket("removeads").IsBought());

		// The later check that btn_leaderboard is absent after returning to the menu relies on
		// this object having been removed here.
		Object.Destroy(GameObject.Find("LeaderBoard"));
		Tap("btn_options");
		Assert.Equal("SceneOptions", Level);
		// The last Google+ line is checked, not any, since the menu logged "shown" at start;
		// leaving for the options must log "hidden".
		Assert.Equal("[ads plugin] Google+ hidden", Engine.Log.FindLast(l => l.Contains("Google+")));
		Back();
		Assert.Equal("SceneMainMenu", Level);
		Assert.False(Shown("btn_leaderboard"));

		// The back key on the main menu asks the exit question; the plugin stub answers yes, and
		// the host records the quit request.
		Back();
		Assert.Contains("[ads plugin] exit question: yes", Engine.Log);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void CarSelectionStepsThroughTheCarsBuysOneAndKeepsIt()
	{
		Play.Start();
		// With 5000 coins, buying the Pontiac at 3000 leaves 2000, which both the stock and the
		// money label must show.
		Store.Instance.FindCoin().Stock = 5000;
		Tap("btn_play");
		Assert.Equal("SceneCarSelection", Level);
		Assert.StartsWith("PlayerCarFalcon", Car);
		Assert.Equal("5,000", Play.Text("LabelMoney"));

		// From the Falcon, one step left wraps to the F1, and two steps right from there reach the
		// Pontiac.
		Tap("btn_left");
		Assert.StartsWith("PlayerCarF1", Car);
		Assert.Equal("220,000", Play.Text("LabelCarPrice"));
		// The F1 at 220,000 is more than the 5000 held, so neither play nor buy is offered for it.
		Assert.False(Shown("btn_play"));
		Assert.False(Shown("btn_buy"));
		Tap("btn_right", "btn_right");
		Assert.StartsWith("PlayerCarPontiac", Car);
		Assert.Equal("3,000", Play.Text("LabelCarPrice"));
		Assert.False(Shown("btn_play"));

		// Refusing the confirmation closes it and spends nothing; only the yes path takes the
		// 3000.
		Tap("btn_buy", "btn_confirm_no");
		Assert.False(Shown("btn_confirm_yes"));
		Assert.Equal(5000f, Coins);
		Tap("btn_buy", "btn_confirm_yes");
		Assert.Equal(2000f, Coins);
		Assert.Equal("2,000", Play.Text("LabelMoney"));
		Assert.True(Shown("btn_play"));
		Assert.False(Shown("btn_buy"));

		Tap("btn_play");
		Assert.Equal("SceneModeSelection", Level);
		Assert.Equal(ePlayerCarType.CarPontiac, Configuration.Instance.getPlayerCarType());
		// Back from mode selection returns to car selection with the bought Pontiac still chosen;
		// the last steps check that back returns to the main menu both by the button and by the
		// key.
		Back();
		Assert.Equal("SceneCarSelection", Level);
		Assert.StartsWith("PlayerCarPontiac", Car);
		Tap("btn_back");
		Assert.Equal("SceneMainMenu", Level);
		Tap("btn_play");
		Back();
		Assert.Equal("SceneMainMenu", Level);
	}

	[Fact]
	public void CarSelectionUpgradesUpToLevelThreeAndChangesThePaint()
	{
		Play.Start();
		// The 9000 coins are spent exactly by one handling level, one brake level and three engine
		// levels, so the money label ends at "0".
		Store.Instance.FindCoin().Stock = 9000;
		Tap("btn_play");
		float speed = BarLength("LevelSpeed"), handling = BarLength("LevelHandling"), brake = BarLength("LevelBrake");
		Tap("btn_buyupgradeHandling", "btn_confirm_yes", "btn_buyupgradeBrake", "btn_confirm_yes");
		Assert.True(BarLength("LevelHandling") > handling);
		Assert.True(BarLength("LevelBrake") > brake);
		Assert.Equal("2,000", Play.Text("LabelUpgradeHandlingPrice"));
		Assert.Equal("2,000", Play.Text("LabelUpgradeBrakePrice"));
		for (int level = 1; level <= 3; level++)
		{
			Tap("btn_buyupgradeEngine", "btn_confirm_yes");
			Assert.True(BarLength("LevelSpeed") > speed);
			speed = BarLength("LevelSpeed");
		}
		// At engine level three the price label is emptied and the buy button removed, showing
		// that no further engine level can be bought.
		Assert.Equal("", Play.Text("LabelUpgradeEnginePrice"));
		Assert.False(Shown("btn_buyupgradeEngine"));
		Assert.Equal("0", Play.Text("LabelMoney"));
		Assert.Equal(3, Store.Instance.FindUpgradeTicket(ePlayerCarType.CarFalcon, eUpgradeType.Engine).upgradeLevel);

		// Three steps right and one left must leave paint index 1, which the player car in mode
		// selection shows as the PlayerCarFalconPaint1 material.
		Tap("btn_colorright", "btn_colorright", "btn_colorright", "btn_colorleft");
		Tap("btn_back", "btn_play");
		Assert.Equal("PlayerCarFalconPaint1", GameObject.FindWithTag("PlayerCar").transform.FindChild("Body").GetComponent<Renderer>().material.name);
		Assert.Equal(1, Configuration.Instance.getPlayerCarColor(ePlayerCarType.CarFalcon));
	}

	[Fact]
	public void UnlockAllIsAskedOnTheSecondVisitThenEveryFifthAndBillingRefusesIt()
	{
		Play.Start();
		System.Collections.Generic.List<int> asked = new System.Collections.Generic.List<int>();
		// Visit 1 enters car selection from the menu; each later visit goes to the store and back.
		// Only the visits on which the Unlock All prompt is logged are recorded, and the expected
		// result is visits 2 and 7.
		for (int visit = 1; visit <= 7; visit++)
		{
			int logged = Engine.Log.Count;
			Tap(visit == 1 ? new[] { "btn_play" } : new[] { "btn_store", "btn_back" });
			// The search starts at the log count taken before this visit's taps, so a prompt from
			// an earlier visit is not counted again.
			if (Engine.Log.FindIndex(logged, l => l == "[ads plugin] prompt Unlock All: yes") >= 0)
				asked.Add(visit);
		}
		Assert.Equal(new[] { 2, 7 }, asked);
		// The stub answers the prompt with yes, yet the unlockall ticket stays unbought.
		Assert.False(Store.Instance.FindTicket("unlockall").IsBought());
	}

	[Fact]
	public void StoreShowsTheCoinsAndBillingRefusesEveryPurchase()
	{
		Play.Start();
		Store.Instance.FindCoin().Stock = 5000;
		Tap("btn_play", "btn_store");
		Assert.Equal("SceneStore", Level);
		// Every coin pack, remove ads and unlock all is tapped; the coins stay at 5000 and both
		// buttons stay on offer, so no purchase goes through.
		Tap("btn_buy1", "btn_buy2", "btn_buy3", "btn_buy4", "btn_remove_ads", "btn_unlock_all");
		Assert.Equal("5,000", Play.Text("LabelMoney"));
		Assert.Equal(5000f, Coins);
		Assert.True(Shown("btn_remove_ads") && Shown("btn_unlock_all"));
		Assert.False(Store.Instance.FindTicket("removeads").IsBought() || Store.Instance.FindTicket("unlockall").IsBought());

		// The store opened from car selection returns there by its back button, while the back key
		// here leads to mode selection.
		Tap("btn_back");
		Assert.Equal("SceneCarSelection", Level);
		Tap("btn_store");
		Back();
		Assert.Equal("SceneModeSelection", Level);
	}

	[Fact]
	public void ModeButtonsSetTheModeAndOpenTimeSelection()
	{
		Play.Start();
		// The first tap opens car selection from the menu, the second opens mode selection.
		Tap("btn_play", "btn_play");
		foreach (eGameMode mode in new[] { eGameMode.Race, eGameMode.TwoWay, eGameMode.OneWay })
		{
			// Each mode has its own button; the chosen mode must be stored in Configuration before
			// the time screen opens.
			Tap(mode == eGameMode.Race ? "btn_race" : mode == eGameMode.TwoWay ? "btn_twoway" : "btn_oneway");
			Assert.Equal("SceneTimeSelection", Level);
			Assert.Equal(mode, Configuration.Instance.getGameMode());
			Tap("btn_back");
		}
		Tap("btn_back");
		Assert.Equal("SceneCarSelection", Level);
		Tap("btn_play");
		Back();
		Assert.Equal("SceneCarSelection", Level);
	}

	[Fact]
	public void TimeAsksForTheInputFirstAndAfterwardsStartsTheRace()
	{
		Play.Start();
		Tap("btn_play", "btn_play", "btn_oneway");
		Back();
		Assert.Equal("SceneModeSelection", Level);
		// Before the input screen has been marked as shown, choosing a time goes to input
		// selection first, and the night button already sets night mode.
		Tap("btn_oneway", "btn_night");
		Assert.Equal("SceneInputSelection", Level);
		Assert.True(Configuration.Instance.getNightMode());

		// Marking the input screen as shown here, without using it, makes the next day tap start
		// the race directly.
		Configuration.Instance.setInputSelectionShowed();
		// The first back leaves input selection for time selection, the second returns to mode
		// selection.
		Tap("btn_back", "btn_back");
		Assert.Equal("SceneModeSelection", Level);
		Tap("btn_oneway", "btn_day");
		Assert.Equal("SceneInGame", Level);
		Assert.False(Configuration.Instance.getNightMode());
	}

	[Fact]
	public void InputSelectionLightsAndKeepsTheChoiceThenStartsTheRaceByTheTime()
	{
		Play.Start();
		Tap("btn_play", "btn_play", "btn_oneway", "btn_night");
		// A fresh save starts with input mode 1 lit.
		Lit(1);
		Tap("btn_inputmode3");
		Lit(3);
		// Mode 3 combines touch-area steering with automatic acceleration, and the acceleration
		// choice is saved to PlayerPrefs as its enum value.
		Assert.Equal(eInputMode.turnTouchArea, Configuration.Instance.getInputMode().turnMode);
		Assert.Equal((int)eInputMode.accelerateAutomatic, PlayerPrefs.GetInt("AccelerationMode"));
		Tap("btn_inputmode2");
		Lit(2);

		Tap("btn_back");
		Assert.Equal("SceneTimeSelection", Level);
		Tap("btn_night");
		// Reopening input selection through night time still lights mode 2, so the choice outlives
		// leaving the screen.
		Lit(2);
		Tap("btn_play");
		Assert.Equal("SceneInGameNight", Level);
		// Starting the race from the input screen marks it as shown, and the night choice loads
		// the night scene.
		Assert.True(Configuration.Instance.getInputSelectionShowed());
	}

	[Fact]
	public void OptionsSwitchSoundMusicInputAndConsentAndGoBack()
	{
		Play.Start();
		Tap("btn_options");
		Assert.True(Shown("btn_sound_on") && Shown("btn_music_on"));
		Tap("btn_sound", "btn_music", "btn_inputmode2");
		Assert.False(Shown("btn_sound_on") || Shown("btn_music_on"));
		// Sound off sets the global listener volume to 0; music off sets the music source volume
		// to 0.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0f, GameObject.Find("MusicSource").audio.volume);
		Lit(2);

		// The consent buttons start hidden; show reveals revoke, and answering no hides it again.
		Assert.False(Shown("btn_gdpr_no"));
		Tap("btn_gdpr_show");
		Assert.True(Shown("btn_gdpr_revoke"));
		Tap("btn_gdpr_no");
		Assert.False(Shown("btn_gdpr_revoke"));
		// After show and revoke, the privacy policy button opens the publisher's page through
		// OpenURL.
		Tap("btn_gdpr_show", "btn_gdpr_revoke", "btn_privacy_policy");
		Assert.Contains("OpenURL https://publisher.example/RTTN/privacy-policy/", Engine.Log);

		Tap("btn_back");
		Assert.Equal("SceneMainMenu", Level);
		Tap("btn_options");
		// Sound, music and input mode are kept after leaving and reopening the options, and the
		// consent show button is no longer present.
		Assert.False(Shown("btn_sound_on") || Shown("btn_music_on"));
		Assert.False(Shown("btn_gdpr_show"));
		Lit(2);
		// The close button and the back key both return from the options to the main menu.
		Tap("btn_cruz");
		Assert.Equal("SceneMainMenu", Level);
		Tap("btn_options");
		Back();
		Assert.Equal("SceneMainMenu", Level);
	}
}
