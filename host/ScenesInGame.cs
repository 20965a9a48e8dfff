/*
 * Builds the race scene, used for both the day and night scene names. It holds a Game object with
 * the race tuning, sounds and checkpoint, and a main camera with two setups. A GUI camera's
 * GUIController holds the HUD, end-game, revive and pause prefabs. A countdown, a traffic spawner
 * trigger and a row of road lights complete it. The four GUI prefabs are made with Prefab rather
 * than Obj, each with its buttons, texts and bars wired into its own script.
 */
using UnityEngine;

public static partial class World
{
	static void RegisterRaceScenes()
	{
		// Both race scene names run the same builder, so the objects built are identical for day
		// and night.
		s_scenes["SceneInGame"] = RaceScene;
		s_scenes["SceneInGameNight"] = RaceScene;
	}

	/// A race: Game with its tuning, the cameras with the GUIs Game's states bring in, the countdown,
	/// the traffic spawner, the checkpoint and the road lights. The cars and the road come from PrefabsList.
	static void RaceScene()
	{
		GameObject game = Obj("Game");
		game.AddComponent<AudioSource>();
		GameObject nitroSound = Obj("AudioSourceNitro", game);
		nitroSound.AddComponent<AudioSource>();
		GameObject rainSound = Obj("RainSound", game);
		rainSound.AddComponent<AudioSource>();
		GameObject checkpoint = Obj("Checkpoint");
		BoxCollider gate = checkpoint.AddComponent<BoxCollider>();
		gate.isTrigger = true;
		// The checkpoint gate is two road widths across (40), 10 high and 2 deep.
		gate.size = new Vector3(GameData.RoadWidth * 2f, 10f, 2f);
		// CoeficienteMoneyNight is 1.5 against 1 for CoeficienteMoneyDay; the starting and
		// checkpoint times come from GameData, 120 and 90 seconds.
		Add<Game>(game, "MaxHealth", 100f, "MinVelocityOverTake", 60, "MinVelocityHighSpeed", 120, "MinVelocityOppositeDistance", 80,
			"ScoreOverTake", 100, "ScoreHighSpeedTime", 20, "ScoreDistance", 1, "ScoreOppositeDistance", 2, "ScoreCheckpoint", 1000, "ScoreWinRace", 5000,
			"MaxIACarPool", 16, "InitialTime", GameData.InitialTime, "CheckpointTime", GameData.CheckpointTime, "RaceDistance", 8000f,
			"CoeficienteMoneyDay", 1f, "CoeficienteMoneyNight", 1.5f,
			"_checkpoint", Add<Checkpoint>(checkpoint, "_cuadros", Obj("Cuadros", checkpoint), "_texto", Text("Texto", checkpoint, 640, 400)),
			"_hornSound", Clip("horn"), "_crashSounds", new[] { Clip("crash1"), Clip("crash2") }, "_skidSound", Clip("skid"), "_backfireSound", Clip("backfire"),
			"AudioSourceNitro", nitroSound, "IACarHornSound", Clip("iahorn"), "_RainSound", rainSound, "_ThunderSound", Clip("thunder"),
			"AnchoRoad", GameData.RoadWidth, "CantidadCarriles", GameData.Lanes);

		GameObject mainCamera = Obj("Main Camera");
		mainCamera.AddComponent<Camera>().fieldOfView = 60f;
		// Two camera setups: the first with height 3, tilt 10 and offset 8, the second with 6, 20
		// and 12.
		Add<CameraController>(mainCamera, "Camaras", new[] {
			new CameraController.Camara { Altura = 3f, Inclinacion = 10f, DesplazamientoZ = 8f, PlayerPos = true },
			new CameraController.Camara { Altura = 6f, Inclinacion = 20f, DesplazamientoZ = 12f, PlayerPos = false } });

		GameObject guiCamera = GuiCamera();
		guiCamera.AddComponent<FPS>();
		Add<GUIController>(guiCamera, "GuiInGameType", HudPrefab(), "GuiEndGameType", EndGamePrefab(),
			"GuiReviveType", RevivePrefab(), "GuiInGameOptionsType", PausePrefab());
		GameObject countDown = Gui("CountDown");
		Add<CountDown>(countDown, "_count_3", Text("3", countDown, 640, 500, "3").gameObject, "_count_2", Text("2", countDown, 640, 500, "2").gameObject,
			"_count_1", Text("1", countDown, 640, 500, "1").gameObject, "_count_go", Text("GO", countDown, 640, 500, "GO").gameObject);

		GameObject spawner = Obj("IACarSpawner");
		BoxCollider spawnZone = spawner.AddComponent<BoxCollider>();
		spawnZone.isTrigger = true;
		// The spawner trigger is four road widths across, 80, twice the checkpoint gate's width.
		spawnZone.size = new Vector3(GameData.RoadWidth * 4f, 10f, 2f);
		// A mask of 1 holds only layer 0.
		Add<IACarSpawner>(spawner, "m_mask", (LayerMask)1,
			"RaceModeOptions", new IACarSpawner.IACarSpawnerOptions { CantidadAutos = 4, LargoRoad = 300 },
			"TimeModeOptions", new IACarSpawner.IACarSpawnerOptions { CantidadAutos = 5, LargoRoad = 300 });

		GameObject lights = Obj("RoadLights");
		// The lights' parent starts at z -10000; its four children sit 50 apart locally, at z 0,
		// 50, 100 and 150, and at x -1, just left of the road's edge at x 0.
		lights.transform.position = new Vector3(0, 0, -10000f);
		for (int i = 0; i < 4; i++)
		{
			GameObject roadLight = Obj("RoadLight", lights);
			roadLight.transform.localPosition = new Vector3(-1f, 6f, i * 50f);
			roadLight.AddComponent<Light>();
			Add<RoadLightController>(roadLight, "_desplazamiento", 200f);
		}
	}

	/// A GUI prefab: instantiated at the origin, its buttons in front of the GUI Camera.
	static GameObject GuiPrefab(string name)
	{
		GameObject gui = Prefab(name);
		// Unlike Gui, GuiPrefab sets no position on its root; only the background child gets
		// BackGroundScale.
		Add<BackGroundScale>(Prefab("Background", gui));
		return gui;
	}

	static GameObject HudPrefab()
	{
		GameObject hud = GuiPrefab("HUD");
		hud.tag = "HUD";
		// One input root per control layout; HUD receives all three.
		GameObject input1 = Prefab("Input1", hud), input2 = Prefab("Input2", hud), input3 = Prefab("Input3", hud);
		// Centres 960 and 320 with width 640 split a 1280-pixel span: the accelerate area takes
		// the right half, the brake area the left.
		Area("area_accelerate", input1, 960, 300, 640, 600);
		Area("area_brake", input1, 320, 300, 640, 600);
		Button("btn_accelerate", input2, 1180, 150, false);
		Button("btn_brake", input2, 1020, 150, false);
		Button("btn_left", input2, 100, 150, false);
		Button("btn_right", input2, 260, 150, false);
		// In the third layout the halves hold the turn areas instead, area_turn_left on the left,
		// with a btn_brake between them near the bottom.
		Area("area_turn_left", input3, 320, 300, 640, 600);
		Area("area_turn_right", input3, 960, 300, 640, 600);
		// btn_brake is made twice, once under Input2 and once under Input3, each under its own
		// parent.
		Button("btn_brake", input3, 640, 100, false);
		Button("btn_pause", hud, 1180, 740, false);
		Button("btn_camara", hud, 1040, 740, false);
		Button("btn_horn", hud, 640, 740, false);
		Button("btn_nitro", hud, 1180, 400, false);
		GameObject glass = Prefab("CrashGlass", hud);
		glass.AddComponent<Renderer>();
		Add<HUD>(hud, "Layer", GuiMask, "Input1", input1, "Input2", input2, "Input3", input3, "_CrashGlass", glass);
		GameObject timer = Prefab("Timer", hud);
		Add<LabelsHud>(hud, "LabelNitro", Add<LevelBarNitro>(Prefab("Nitro", hud), "_NitroBar", new Material()),
			"LabelSpeed", Text("LabelSpeed", hud, 1180, 560), "LabelScore", Text("LabelScore", hud, 640, 680),
			"LabelOverTakes", Text("LabelOverTakes", hud, 100, 560), "LabelDistance", Text("LabelDistance", hud, 100, 680),
			"LabelOppositeDistance", Text("LabelOppositeDistance", hud, 100, 520), "LabelHighSpeedTime", Text("LabelHighSpeedTime", hud, 100, 600),
			"levelHealth", Add<LevelBarHealth>(Prefab("Health", hud), "_healthBar", new Material()),
			"LabelTimer", Text("LabelTimer", timer, 640, 620), "LabelDistancia", Text("LabelDistancia", hud, 640, 580),
			"FlechitaDistancia", Prefab("FlechitaDistancia", hud),
			"HighSpeedTimeBar", Prefab("HighSpeedTimeBar", hud).AddComponent<ShowBar>(),
			"OppositeDistanceBar", Prefab("OppositeDistanceBar", hud).AddComponent<ShowBar>(),
			"OverTakesBar", Prefab("OverTakesBar", hud).AddComponent<ShowBar>());
		return hud;
	}

	static GameObject EndGamePrefab()
	{
		GameObject end = GuiPrefab("GuiEndGame");
		// The reward popup is made with the plain Button overload, so it gets no ButtonEffect, and
		// it starts hidden.
		GameObject buttons = Prefab("Botonera", end), labels = Prefab("Labels", end), popup = Button("popup_reward", end, 640, 400);
		popup.SetActive(false);
		Button("btn_restart", buttons, 440, 100, false);
		Button("btn_mainmenu", buttons, 840, 100, false);
		LabelsGuiEndGame texts = Add<LabelsGuiEndGame>(labels, "LabelMoney", Text("LabelMoney", labels, 640, 200), "LabelScore", Text("LabelScore", labels, 640, 700),
			"LabelGameOver", Text("LabelGameOver", labels, 640, 760), "LabelCheckPoint", Text("LabelCheckPoint", labels, 300, 300));
		string[] rows = { "Distance", "HighSpeedTime", "OverTakes", "OppositeDistance", "Checkpoints" };
		// Each row drops 70: row 2, OverTakes, sits at y 480, with its info text at x 700 and its
		// money text at x 1000.
		for (int i = 0; i < rows.Length; i++)
			Set(texts, "InfoLabel" + rows[i], Text("InfoLabel" + rows[i], labels, 700, 620 - i * 70),
				"MoneyLabel" + rows[i], Text("MoneyLabel" + rows[i], labels, 1000, 620 - i * 70));
		Add<GuiEndGame>(end, "Layer", GuiMask, "_btn_removeads", Button("btn_removeads", end, 1180, 740, false),
			"_Botonera", buttons, "_Labels", labels, "_btn_adsReward", Button("btn_doublecoins", end, 640, 100, false),
			"_Popup_Reward", popup, "Text_Popup_Reward", Text("Text_Popup_Reward", popup, 640, 400));
		return end;
	}

	static GameObject RevivePrefab()
	{
		GameObject revive = GuiPrefab("GuiRevive");
		// The coins button carries the LabelCoins text as a child, 60 above the button's centre.
		GameObject coins = Button("btn_coins", revive, 440, 300, false);
		Button("btn_skip", revive, 640, 100, false);
		Add<GuiRevive>(revive, "_Layer", GuiMask, "_btn_Yes_Video", Button("btn_reward", revive, 840, 300, false),
			"_btn_Yes_Coins", coins, "_coins", Text("LabelCoins", coins, 440, 360));
		return revive;
	}

	static GameObject PausePrefab()
	{
		GameObject pause = GuiPrefab("GuiInGameOptions");
		OptionsGui(pause);
		return pause;
	}
}
