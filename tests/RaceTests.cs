/*
 * Starts races from a fresh save by setting Configuration directly and calling loadIngame,
 * bypassing the menus, then drives the player car by holding on-screen buttons, touch areas or a
 * tilt for simulated seconds. The tests check the Game object's state, score, nitro, health and
 * timers, the cars' positions and lights, and the revive, end and pause screens. The helpers look
 * the Game object and the player car up on every call, so they still work after a restart or a new
 * race in the same test.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	static Game Game
	{
		get { return GameObject.Find("Game").GetComponent<Game>(); }
	}

	static GameObject Car
	{
		get { return Game.getPlayerCar(); }
	}

	/// Starts a race the way the time and input screens do, and lets the countdown run.
	static void StartRace(eGameMode mode, eInputMode turn = eInputMode.turnTouchButton, eInputMode accelerate = eInputMode.accelerateTouchButton, bool night = false, ePlayerCarType car = ePlayerCarType.CarFalcon)
	{
		Play.Start();
		Configuration.Instance.setPlayerCarType(car);
		Configuration.Instance.setGameMode(mode);
		Configuration.Instance.setNightMode(night);
		Configuration.Instance.setTurnMode(turn);
		Configuration.Instance.setAccelerationMode(accelerate);
		// Without this flag loadIngame would route through the input selection screen, as the menu
		// tests show for the time screen.
		Configuration.Instance.setInputSelectionShowed();
		Configuration.Instance.loadIngame();
		// Gives the countdown 2.5 seconds of simulated time before the test starts driving.
		Engine.Run(2.5f);
	}

	static void Tap(string button)
	{
		Play.Tap(button);
	}

	/// <summary>
	/// Holds the finger on the button's screen pixel for the given simulated time, as a player
	/// keeping it pressed.
	/// </summary>
	static void Hold(string button, float seconds)
	{
		Vector2 p = Play.Pixel(button);
		Device.Hold(p.x, p.y, seconds);
	}

	static float Number(string label)
	{
		// NumberStyles.Any with the current culture accepts group separators and decimals, so
		// labels such as "1,234" or "0.5" parse.
		return float.Parse(Play.Text(label), NumberStyles.Any, CultureInfo.CurrentCulture);
	}

	static bool Shown(string name)
	{
		return Play.Shown(name);
	}

	[Fact]
	public void TheChosenCarStandsOnTheRoadAndTheCountdownStartsTheRace()
	{
		Play.Start();
		Market.Store.Instance.FindCoin().Stock = 10000;
		Market.Store.Instance.buyCar(Market.Store.Instance.FindCarTicket(ePlayerCarType.CarHummer));
		Market.Store.Instance.buyCarUpgrade(Market.Store.Instance.FindUpgradeTicket(ePlayerCarType.CarHummer, eUpgradeType.Engine));
		Configuration.Instance.setPlayerCarType(ePlayerCarType.CarHummer);
		Configuration.Instance.setPlayerCarColor(ePlayerCarType.CarHummer, 2);
		Configuration.Instance.setGameMode(eGameMode.OneWay);
		Configuration.Instance.setInputSelectionShowed();
		Configuration.Instance.loadIngame();
		Engine.Frame();
		Engine.Frame();
		List<string> counted = new List<string>();
		// Runs for at most 300 frames, until the Game object exists and its state is play; the
		// null check covers the frames before the race scene has loaded.
		for (int frame = 0; frame < 300 && (GameObject.Find("Game") == null || Game.getGameState() != eGameState.play); frame++)
		{
			Engine.Frame();
			foreach (string count in new[] { "3", "2", "1", "GO" })
				if (Shown(count) && (counted.Count == 0 || counted[counted.Count - 1] != count))
					counted.Add(count);
		}

		Assert.Equal(new[] { "3", "2", "1", "GO" }, counted);
		Assert.Equal(eGameState.play, Game.getGameState());
		CarController car = Car.GetComponent<CarController>();
		Assert.Equal(ePlayerCarType.CarHummer, car.getCarType());
		// After one engine upgrade the engine level must equal the next level minus 5% of the
		// original level, checked to 3 decimals.
		Assert.Equal(car.engine.getNextLevel() - 0.05f * car.engine.getOriginalLevel(), car.engine.getLevel(), 3);
		Assert.Equal("PlayerCarHummerPaint2", car.transform.FindChild("Body").renderer.material.name);
		// The car starts in the middle of the road, at half of RoadWidth.
		Assert.Equal(GameData.RoadWidth / 2f, Car.transform.position.x);
		Assert.True(Shown("LabelSpeed"));
		Assert.Equal("tr1", GameObject.Find("MusicSource").audio.clip.name);
	}

	[Fact]
	public void TheChargersSirenAlternatesRedAndBlue()
	{
		StartRace(eGameMode.OneWay, car: ePlayerCarType.CarCharger);
		Transform body = Car.transform.FindChild("Body");
		Light red = body.FindChild("TopRed").GetComponent<Light>(), blue = body.FindChild("TopBlue").GetComponent<Light>();
		List<float> reds = new List<float> { red.intensity };
		for (int frame = 0; frame < 200; frame++)
		{
			Engine.Frame();
			if (reds[reds.Count - 1] != red.intensity)
				reds.Add(red.intensity);
		}
		// At least four distinct red intensities over 200 frames shows that the light keeps
		// switching.
		Assert.True(reds.Count >= 4, string.Join(" ", reds));
		// The two lights are complementary: red plus blue intensity is always 18.
		Assert.Equal(18f - red.intensity, blue.intensity);
	}

	[Fact]
	public void TouchButtonsAccelerateBrakeAndSteerWithinTheRoad()
	{
		StartRace(eGameMode.OneWay);
		float start = Number("LabelSpeed");
		Hold("btn_accelerate", 3f);
		float fast = Number("LabelSpeed");
		Hold("btn_brake", 1f);
		float slower = Number("LabelSpeed");
		Assert.True(fast > start + 50, start + " -> " + fast);
		Assert.True(slower < fast - 10, fast + " -> " + slower);

		float x = Car.transform.position.x;
		Hold("btn_right", 1f);
		Assert.True(Car.transform.position.x > x + 1);
		Hold("btn_left", 10f);
		// Ten seconds of steering reaches the edge, and the car is held 1 unit inside each side:
		// at x = 1 and at RoadWidth - 1.
		Assert.Equal(1f, Car.transform.position.x);
		Hold("btn_right", 10f);
		Assert.Equal(GameData.RoadWidth - 1f, Car.transform.position.x);
	}

	[Fact]
	public void AutomaticModeAcceleratesByItselfAndTheTouchAreasSteer()
	{
		StartRace(eGameMode.OneWay, eInputMode.turnTouchArea, eInputMode.accelerateAutomatic);
		float start = Number("LabelSpeed");
		Engine.Run(3f);
		Assert.True(Number("LabelSpeed") > start + 50);
		float x = Car.transform.position.x;
		Hold("area_turn_left", 1f);
		Assert.True(Car.transform.position.x < x - 1);
	}

	[Fact]
	public void TheAccelerometerModeSteersByTiltAndAcceleratesOnTheArea()
	{
		StartRace(eGameMode.OneWay, eInputMode.turnAccelerometer, eInputMode.accelerateTouchArea);
		float start = Number("LabelSpeed");
		// A sideways tilt of 0.5 steers right while the touch area accelerates, so the car ends
		// right of the road's middle.
		Engine.Acceleration = new Vector3(0.5f, 0, 0);
		Hold("area_accelerate", 2f);
		Assert.True(Number("LabelSpeed") > start + 30);
		Assert.True(Car.transform.position.x > GameData.RoadWidth / 2f + 1);
	}

	[Fact]
	public void NitroOnceChargedBurnsAndRaisesTheEngine()
	{
		StartRace(eGameMode.OneWay);
		Hold("btn_accelerate", 5f);
		CarController car = Car.GetComponent<CarController>();
		float speed = Number("LabelSpeed"), charged = Game.getNitro(), maxRPM = car.engine.maxRPM;
		int overtakes = Game.getOverTakes();
		Hold("btn_nitro", 1f);
		Assert.True(charged >= 4, "nitro " + charged);
		// Each overtake made while holding nitro adds 5, so 5 per new overtake is subtracted
		// before comparing; for example, charged 6, one overtake and a reading of 9 gives 4, which
		// is below 6 and shows nitro was burned.
		Assert.True(Game.getNitro() - 5 * (Game.getOverTakes() - overtakes) < charged, charged + " -> " + Game.getNitro());
		Assert.True(car.engine.maxRPM > maxRPM);
		Assert.True(Number("LabelSpeed") > speed);
	}

	[Fact]
	public void TheHornMakesTheCarAheadChangeLaneAndTheCameraButtonSwitchesCamera()
	{
		StartRace(eGameMode.OneWay);
		GameObject traffic = Game.getIACar();
		IACarController ia = traffic.GetComponent<IACarController>();
		ia.setIsActive(true);
		// The traffic car is put in lane 3, 12 units ahead; after the horn it must move right
		// beyond x = 13.5.
		ia.setNumeroCarril(3);
		traffic.transform.position = Car.transform.position + new Vector3(0, 0.2f, 12f);
		Tap("btn_horn");
		Engine.Run(3f);
		Assert.True(traffic.transform.position.x > 13.5f, "x " + traffic.transform.position.x);

		Assert.Equal(eCamara.Camara2, Configuration.Instance.getCamara());
		Tap("btn_camara");
		Assert.Equal(eCamara.Camara1, Configuration.Instance.getCamara());
		// Camera 1 puts the main camera at a height of 3, compared to 1 decimal place.
		Assert.Equal(3f, GameObject.Find("Main Camera").transform.position.y, 1);
	}

	static IEnumerable<GameObject> Traffic
	{
		// Only active cars count, since inactive IA cars still carry the IACar tag.
		get { return GameObject.FindGameObjectsWithTag("IACar").Where(c => c.GetComponent<IACarController>().getIsActive()); }
	}

	static GameObject PlaceTraffic(float ahead)
	{
		GameObject traffic = Game.getIACar();
		IACarController ia = traffic.GetComponent<IACarController>();
		ia.setIsActive(true);
		// Placed in lane 2 at the given distance ahead, slightly raised, so it can be passed or
		// hit.
		ia.setNumeroCarril(2);
		traffic.transform.position = Car.transform.position + new Vector3(0, 0.2f, ahead);
		return traffic;
	}

	[Fact]
	public void TrafficIsPlacedAheadAndRetiredBehindAndTheRoadIsLaidAhead()
	{
		StartRace(eGameMode.OneWay);
		Hold("btn_accelerate", 4f);
		float z = Car.transform.position.z;
		Assert.NotEmpty(Traffic);
		// No active traffic may be more than 45 units behind the car, and some road piece must
		// start at least one piece length ahead.
		Assert.All(Traffic, c => Assert.True(c.transform.position.z > z - 45, "traffic at " + c.transform.position.z));
		Assert.Contains(GameObject.FindGameObjectsWithTag("Road"), r => r.transform.position.z >= GameData.RoadPieceLength);

		Hold("btn_accelerate", 20f);
		z = Car.transform.position.z;
		// After 20 more seconds no road spawner lies more than 200 units plus one piece length
		// behind the car, and road still exists ahead.
		Assert.All(GameObject.FindGameObjectsWithTag("Road").Where(r => r.GetComponent<RoadSpawner>() != null),
			r => Assert.True(r.transform.position.z + GameData.RoadPieceLength >= z - 200 - GameData.RoadPieceLength));
		Assert.Contains(GameObject.FindGameObjectsWithTag("Road"), r => r.transform.position.z > z);
	}

	[Fact]
	public void PassingAnUndamagedCarFastCountsAnOvertakeWithScoreAndNitro()
	{
		StartRace(eGameMode.OneWay);
		Hold("btn_accelerate", 2f);
		GameObject traffic = PlaceTraffic(0f);
		// Moving the traffic car 4 units left and 2 ahead puts it beside the player's path, so it
		// is passed without a hit.
		traffic.transform.position += new Vector3(-4f, 0, 2f);
		float score = Game.getScore(), nitro = Game.getNitro();
		Hold("btn_accelerate", 1f);
		Assert.Equal("1", Play.Text("LabelOverTakes"));
		Assert.True(Game.getScore() >= score + Game.ScoreOverTake);
		Assert.True(Game.getNitro() >= nitro + 5);
	}

	[Fact]
	public void DrivingFastOnTheOppositeSideInTwoWayAddsOppositeDistance()
	{
		StartRace(eGameMode.TwoWay);
		Hold("btn_left", 1.5f);
		Hold("btn_accelerate", 4f);
		Assert.True(Game.getOppositeDistance() > 0);
		Assert.NotEqual("0.0", Play.Text("LabelOppositeDistance"));
	}

	[Fact]
	public void PassingTheCheckpointSetsTheTimerAndAddsScore()
	{
		StartRace(eGameMode.OneWay);
		Engine.Run(2f);
		// The car is put 3 units short of the checkpoint, so half a second of driving crosses it
		// once.
		Car.transform.position = new Vector3(Car.transform.position.x, 0, Game.getCheckPointDistance() - 3f);
		float score = Game.getScore();
		Engine.Run(0.5f);
		Assert.Equal(1, Game.getCheckPointCount());
		// Crossing resets the timer close to CheckpointTime, and the race continues.
		Assert.True(Game.getTimer() > GameData.CheckpointTime - 1f);
		Assert.True(Game.getScore() >= score + Game.ScoreCheckpoint);
		Assert.Equal(eGameState.play, Game.getGameState());
	}

	[Fact]
	public void InRaceModeTheCheckpointIsTheFinishWonOnlyAheadOfTheRaceCar()
	{
		StartRace(eGameMode.Race);
		GameObject rival = GameObject.FindWithTag("IACarRace");
		// The reported rival distance is the rival's z minus the player's z.
		Assert.Equal(rival.transform.position.z - Car.transform.position.z, Game.getIACarDistance());
		// The rival is held 100 units short of the finish while the player is 3 units short, so
		// the player arrives first and wins.
		rival.transform.position = new Vector3(rival.transform.position.x, 0, Game.getCheckPointDistance() - 100f);
		Car.transform.position = new Vector3(Car.transform.position.x, 0, Game.getCheckPointDistance() - 3f);
		Engine.Run(0.5f);
		Assert.Equal(eGameState.end, Game.getGameState());
		Assert.True(Game.getPlayerWinRace());
		Engine.Run(1f);
		Assert.Equal("You Win", Play.Text("LabelGameOver"));
	}

	[Fact]
	public void HittingTrafficLowersHealthByTheSpeedShakesTheCameraAndMakesSparks()
	{
		StartRace(eGameMode.OneWay);
		Hold("btn_accelerate", 2f);
		PlaceTraffic(4f);
		float speed = Car.GetComponent<CarController>().speedometer.KPH;
		Engine.Run(0.2f);
		// The hit takes a tenth of the speed in km/h from health: at 80 km/h, 100 becomes 92,
		// compared with 0 decimal places.
		Assert.Equal(100f - speed * 0.1f, Game.getHealth(), 0);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
	}

	[Fact]
	public void TheCowBreaksTheGlass()
	{
		StartRace(eGameMode.OneWay);
		GameObject cow = (GameObject)Object.Instantiate(Prefabs.getCow());
		// One frame passes after the cow is created before it is moved into the car's path.
		Engine.Frame();
		cow.transform.position = Car.transform.position + new Vector3(0, 0, 6f);
		bool broken = false;
		for (int frame = 0; frame < 120 && !broken; frame++)
		{
			Engine.Frame();
			broken = Shown("CrashGlass");
		}
		Assert.True(Game.getHealth() < 100f);
		Assert.True(broken);
	}

	static PrefabsList Prefabs
	{
		get { return GameObject.FindWithTag("PrefabsList").GetComponent<PrefabsList>(); }
	}

	/// A car coming the other way in lane 1 meets the obstacle held 20 ahead of it; returns how far short of it the car stands.
	static float StopShortOf(GameObject obstacle)
	{
		GameObject traffic = Game.getIACar();
		IACarController ia = traffic.GetComponent<IACarController>();
		ia.setIsActive(true);
		ia.setNumeroCarril(1);
		ia.setVelocity();
		// x = 2.5 with z 100 ahead of the player places it in lane 1 facing the player.
		traffic.transform.position = new Vector3(2.5f, 0.1f, Car.transform.position.z + 100f);
		Engine.Run(2f);
		Vector3 spot = traffic.transform.position + new Vector3(0, 0, -20f);
		for (int frame = 0; frame < 120; frame++)
		{
			// The obstacle is put back at the same spot every frame, so it stays there whatever
			// happens to it.
			obstacle.transform.position = spot;
			Engine.Frame();
		}
		float shortOf = traffic.transform.position.z - spot.z;
		// Deactivating it removes it from the active traffic before the next obstacle is tried.
		ia.setIsActive(false);
		return shortOf;
	}

	[Fact]
	public void ACarComingTheOtherWayBrakesForACowOrACrossingCar()
	{
		StartRace(eGameMode.TwoWay);
		GameObject cow = (GameObject)Object.Instantiate(Prefabs.getCow());
		Assert.True(StopShortOf(cow) > 10f);
		Object.Destroy(cow);
		// A city road piece placed far ahead, at z = 2000, provides the Transversal Car child used
		// as the crossing obstacle.
		GameObject city = (GameObject)Object.Instantiate(Prefabs.getRandomRoad(eRoadType.RoadCity), new Vector3(0, 0, 2000f), Quaternion.identity);
		Assert.True(StopShortOf(city.transform.FindChild("Transversal Car").gameObject) > 10f);
	}

	[Fact]
	public void TheRaceCarHittingACowCostsThePlayerNoHealth()
	{
		StartRace(eGameMode.Race);
		GameObject rival = GameObject.FindWithTag("IACarRace");
		GameObject cow = (GameObject)Object.Instantiate(Prefabs.getCow());
		Engine.Frame();
		cow.transform.position = rival.transform.position + new Vector3(0, 0, 3f);
		Engine.Run(0.2f);
		// The spark appears on the rival, yet the player's health stays at 100.
		Assert.NotNull(rival.transform.FindChild("Spark(Clone)"));
		Assert.Equal(100f, Game.getHealth());
	}

	static void RunUntil(System.Func<bool> shown)
	{
		// Stops after 600 frames even if the condition never holds; the caller's assertion reports
		// that case.
		for (int frame = 0; frame < 600 && !shown(); frame++)
			Engine.Frame();
	}

	[Fact]
	public void WithNoHealthTheReviveScreenComesAndCoinsBringTheCarBack()
	{
		StartRace(eGameMode.OneWay);
		Market.Store.Instance.FindCoin().Stock = 15000;
		Hold("btn_accelerate", 1f);
		Game.reduceHealth(1000f);
		Engine.Frame();
		float z = Car.transform.position.z;
		Engine.Run(1f);
		// The revive screen is not open one second after the health is emptied, but its buttons
		// are shown after 2.5 seconds.
		Assert.False(Shown("GuiRevive(Clone)"));
		Engine.Run(1.5f);
		Assert.True(Shown("btn_reward"));
		Tap("btn_coins");

		Assert.Equal(100f, Game.getHealth());
		Assert.Equal(z, Car.transform.position.z, 0);
		// Reviving with coins costs 10000: the stock goes from 15000 to 5000, and the restart on
		// the same save folder shows that this is saved.
		Assert.Equal(5000f, Market.Store.Instance.FindCoin().Stock);
		Play.Restart();
		Assert.Equal(5000f, Market.Store.Instance.FindCoin().Stock);
	}

	[Fact]
	public void TheRewardedAdRevivesWithFullHealthAndACountdown()
	{
		StartRace(eGameMode.OneWay);
		Hold("btn_accelerate", 1f);
		float z = LoseAllHealth();
		// The coins button is not offered here, so the rewarded ad is the only way to revive.
		Assert.False(Shown("btn_coins"));
		Tap("btn_reward");

		Assert.False(Shown("GuiRevive(Clone)"));
		Assert.Equal(100f, Game.getHealth());
		Assert.Equal(eGameState.begin, Game.getGameState());
		Assert.Equal(z, Car.transform.position.z, 0);
		RunUntil(() => Game.getGameState() == eGameState.play);
		Assert.Equal(eGameState.play, Game.getGameState());
	}

	[Fact]
	public void SkippingTheReviveOrLosingARaceEndsIt()
	{
		StartRace(eGameMode.OneWay);
		LoseAllHealth();
		// The back key on the revive screen skips it and ends the game with the end screen.
		Device.Key(KeyCode.Escape);
		Assert.Equal(eGameState.end, Game.getGameState());
		Assert.True(Shown("GuiEndGame(Clone)"));

		// In race mode losing all health ends the race at once, with no revive screen and "You
		// Lose".
		StartRace(eGameMode.Race);
		LoseAllHealth();
		Assert.Equal(eGameState.end, Game.getGameState());
		Assert.False(Shown("GuiRevive(Clone)"));
		Assert.Equal("You Lose", Play.Text("LabelGameOver"));
	}

	/// Empties the health and waits for the revive screen; returns where the car stopped.
	static float LoseAllHealth()
	{
		Game.reduceHealth(1000f);
		Engine.Frame();
		// The position is taken one frame after the health is emptied, where a revive must put the
		// car back.
		float z = Car.transform.position.z;
		Engine.Run(2.5f);
		return z;
	}

	static void EndRace()
	{
		LoseAllHealth();
		Tap("btn_skip");
		// Two frames after skipping let the end screen appear before the checks.
		Engine.Frame();
		Engine.Frame();
	}

	[Fact]
	public void TheEndScreenShowsTheRaceAndGivesItsCoins()
	{
		StartRace(eGameMode.OneWay);
		Hold("btn_accelerate", 4f);
		EndRace();
		// The score is read from what the end of the race submitted to the plugin stub's
		// leaderboard record.
		long score = com.bridadex.BxAds.Scores["YOUR_LEADERBOARD_ID_TOTAL_SCORE"];

		Assert.True(score > 0);
		Assert.Equal("Game Over", Play.Text("LabelGameOver"));
		Assert.Equal("score " + score.ToString("n0"), Play.Text("LabelScore"));
		Assert.Equal((Game.getDistance() / 1000).ToString("n1") + " Km", Play.Text("InfoLabelDistance"));
		Assert.Equal(Mathf.RoundToInt(Game.getDistance()), com.bridadex.BxAds.Scores["YOUR_LEADERBOARD_ID_TOTAL_DISTANCE"]);
		Assert.Equal("0", Play.Text("InfoLabelCheckpoints"));
		// From a fresh save the coin stock is the coins earned, which must lie within one below
		// the score.
		Assert.InRange(Market.Store.Instance.FindCoin().Stock, score - 1, score);
		Assert.True(Shown("btn_restart"));
	}

	[Fact]
	public void TheEndScreenButtonsDoubleTheCoinsRestartAndGoToTheMenu()
	{
		StartRace(eGameMode.OneWay);
		Hold("btn_accelerate", 3f);
		EndRace();
		float coins = Market.Store.Instance.FindCoin().Stock;
		// Remove ads stays on offer after the tap, and no reward popup opens, so no purchase goes
		// through.
		Tap("btn_removeads");
		Assert.True(Shown("btn_removeads"));
		Assert.False(Shown("popup_reward"));
		Tap("btn_doublecoins");
		// Doubling uses the rewarded ad, which the stub always completes, so the stock doubles;
		// the popup is then closed by tapping it.
		Assert.Equal(coins * 2, Market.Store.Instance.FindCoin().Stock);
		Tap("popup_reward");
		Assert.True(Shown("btn_restart"));

		Tap("btn_restart");
		Assert.Equal(eGameState.begin, Game.getGameState());
		Assert.Equal(0f, Game.getScore());
		Assert.False(Shown("GuiEndGame(Clone)"));

		RunUntil(() => Game.getGameState() == eGameState.play);
		EndRace();
		Tap("btn_mainmenu");
		// The main menu button on the end screen opens car selection and brings back the menu
		// music.
		Assert.Equal("SceneCarSelection", Application.loadedLevelName);
		Assert.Equal("menu", GameObject.Find("MusicSource").audio.clip.name);
	}

	[Fact]
	public void PauseStopsTimeAndResumesThroughTheCountdown()
	{
		StartRace(eGameMode.OneWay);
		Tap("btn_pause");
		// Pausing stops game time, and resume goes through the countdown before play.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("btn_resume"));
		Tap("btn_resume");
		Assert.False(Shown("btn_resume"));
		Assert.Equal(eGameState.begin, Game.getGameState());
		RunUntil(() => Game.getGameState() == eGameState.play);
		Assert.Equal(1f, Time.timeScale);

		// The back key pauses during play, and a second press resumes into the countdown.
		Device.Key(KeyCode.Escape);
		Assert.Equal(eGameState.pause, Game.getGameState());
		Device.Key(KeyCode.Escape);
		Assert.Equal(eGameState.begin, Game.getGameState());
	}

	[Fact]
	public void PauseRestartAndMainMenuSaveTheCoinsEarnedAfterTheAd()
	{
		StartRace(eGameMode.OneWay);
		Hold("btn_accelerate", 3f);
		Tap("btn_pause");
		int earned = Game.getEarnedCoins();
		Tap("btn_restart");
		Engine.Frame();
		// Restarting from pause saves the coins earned so far; with a fresh save the stock equals
		// them.
		Assert.Equal(earned, Market.Store.Instance.FindCoin().Stock, 0);
		Assert.Equal(0f, Game.getScore());

		RunUntil(() => Game.getGameState() == eGameState.play);
		Tap("btn_pause");
		Tap("btn_mainmenu");
		Engine.Frame();
		Assert.Equal("SceneCarSelection", Application.loadedLevelName);
		// Leaving to the menu from pause restores the time scale to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AtNightTheCarsAreLitTheRoadLightsFollowNoShadowsAndTheNightRatePays()
	{
		StartRace(eGameMode.OneWay, night: true);
		Assert.Equal("SceneInGameNight", Application.loadedLevelName);
		Assert.True(Car.GetComponent<CarController>().frontLights[0].enabled);
		Assert.Empty(GameObject.FindGameObjectsWithTag("CarShadow"));
		// Night races pay 1.5 times the coins, and the cars have lights on and no shadows.
		Assert.Equal(1.5f, Game.getCoeficienteMoney());
		Hold("btn_accelerate", 3f);
		// Every road light stands at x = -1, height 6, and none more than 1 unit behind the car.
		Assert.All(Engine.Objects.Where(o => o.name == "RoadLight"), l =>
		{
			Assert.True(l.transform.position.z >= Car.transform.position.z - 1f);
			Assert.Equal(-1f, l.transform.position.x);
			Assert.Equal(6f, l.transform.position.y);
		});
	}

	[Fact]
	public void ByDaySomeRacesRain()
	{
		StartRace(eGameMode.OneWay);
		Assert.False(Car.GetComponent<CarController>().frontLights[0].enabled);
		// Rain is decided per race, so init is called up to 40 times until it appears; the rain
		// effect hangs under the main camera.
		for (int race = 0; race < 40 && !Game.EffectRainOn; race++)
			Game.init();
		Assert.True(Game.EffectRainOn);
		Assert.Equal("Main Camera", GameObject.Find("Rain(Clone)").transform.parent.name);
	}
}
