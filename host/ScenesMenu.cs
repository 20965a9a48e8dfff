/*
 * Maps each menu scene name to a builder that lays out one GUI screen. Each screen has a GUI
 * camera, a root centred on the screen with a scaled background, buttons placed by pixel, and its
 * script wired to its buttons and texts. Buttons made here light while touched. Those given a
 * light also get a child named after them plus "_on", which Device.Screen checks to print "(on)".
 * One options builder serves both the options scene and the race's pause prefab.
 */
using UnityEngine;

public static partial class World
{
	static void RegisterMenuScenes()
	{
		s_scenes["SceneMainMenu"] = MainMenuScene;
		s_scenes["SceneCarSelection"] = CarSelectionScene;
		s_scenes["SceneStore"] = StoreScene;
		s_scenes["SceneModeSelection"] = ModeSelectionScene;
		s_scenes["SceneTimeSelection"] = TimeSelectionScene;
		s_scenes["SceneInputSelection"] = InputSelectionScene;
		s_scenes["SceneOptions"] = OptionsScene;
	}

	/// A GUI screen's root, at the middle of the GUI Camera's view, with its background.
	static GameObject Gui(string name)
	{
		GameObject gui = Obj(name);
		// Half the screen width and half the height give the middle of the view for the root.
		gui.transform.position = Pixel(Screen.width / 2f, Screen.height / 2f);
		Add<BackGroundScale>(Obj("Background", gui));
		return gui;
	}

	/// A button that lights while touched (ButtonEffect) and, with a light, shows it on or off (BtnController).
	static GameObject Button(string name, GameObject parent, float x, float y, bool light)
	{
		GameObject button = Button(name, parent, x, y);
		// ButtonEffect gets the SpriteRenderer added here and GuiMask; RemoveAdsBlink later reads
		// the same renderer back with GetComponent.
		Add<ButtonEffect>(button, "_ButtonRenders", new[] { button.AddComponent<SpriteRenderer>() }, "_layer", GuiMask);
		if (light)
			Add<BtnController>(button, "_btnOn", Obj(name + "_on", button));
		return button;
	}

	static void MainMenuScene()
	{
		GuiCamera();
		GameObject gui = Gui("GuiMainMenu");
		Button("btn_play", gui, 640, 520, false);
		Button("btn_options", gui, 640, 420, false);
		Button("btn_leaderboard", gui, 640, 320, false);
		GameObject rate = Button("btn_rate", gui, 400, 150, false);
		Button("btn_share", gui, 640, 150, false);
		GameObject removeAds = Button("btn_removeads", gui, 880, 150, false);
		Add<RemoveAdsBlink>(removeAds, "_sprite", removeAds.GetComponent<SpriteRenderer>());
		Add<GuiMainMenu>(gui, "_btn_removeads", removeAds, "_btn_rate", rate);
	}

	static void CarSelectionScene()
	{
		GuiCamera();
		// Car selection is the only menu scene that also has a 3D main camera, plus the Base
		// platform whose transform GuiCarSelection receives.
		Obj("Main Camera").AddComponent<Camera>();
		GameObject platform = Obj("Base");
		GameObject gui = Gui("GuiCarSelection");
		TextMesh money = Text("LabelMoney", gui, 1100, 740);
		GameObject buy = Obj("Ob_buy", gui);
		// The confirm dialog is made with Prefab, not Obj, and handed to GuiCarSelection with its
		// yes and no buttons already on it.
		GameObject confirm = Prefab("GuiConfirm");
		Button("btn_confirm_yes", confirm, 540, 400, false);
		Button("btn_confirm_no", confirm, 740, 400, false);
		Button("btn_left", gui, 100, 400, false);
		Button("btn_right", gui, 1180, 400, false);
		Button("btn_colorleft", gui, 500, 160, false);
		Button("btn_colorright", gui, 780, 160, false);
		Button("btn_back", gui, 100, 720, false);
		Button("btn_store", gui, 900, 720, false);
		Area("area_rotation", gui, 640, 400, 600, 300);
		// GuiCarSelection takes buttons under its own field names: btn_engine holds
		// btn_buyupgradeEngine, and likewise for handling and brake.
		Add<GuiCarSelection>(gui,
			"Layer", GuiMask,
			"btn_play", Button("btn_play", gui, 1100, 60, false),
			"Ob_buy", buy,
			"btn_buy", Button("btn_buy", buy, 640, 60, false),
			"btn_engine", Button("btn_buyupgradeEngine", gui, 180, 260, false),
			"btn_handling", Button("btn_buyupgradeHandling", gui, 180, 160, false),
			"btn_brake", Button("btn_buyupgradeBrake", gui, 180, 60, false),
			"GuiConfirmPrefab", confirm,
			"LabelMoney", money,
			"LabelCarPrice", Text("LabelCarPrice", buy, 640, 120),
			"LabelUpgradeEnginePrice", Text("LabelUpgradeEnginePrice", gui, 320, 260),
			"LabelUpgradeHandlingPrice", Text("LabelUpgradeHandlingPrice", gui, 320, 160),
			"LabelUpgradeBrakePrice", Text("LabelUpgradeBrakePrice", gui, 320, 60),
			"_levelSpeed", Bar("Speed", gui, 300, 30, 72),
			"_levelHandling", Bar("Handling", gui, 200, 5, 20),
			"_levelBrake", Bar("Brake", gui, 100, 5, 20),
			"_base", platform.transform);
		// GuiUnlockAll sits under its own root, not the GUI screen, and its Controls live under a
		// separate GuiUnlockAllControls object.
		Add<GuiUnlockAll>(Obj("GuiUnlockAll"), "Layer", GuiMask, "Controls", Obj("Controls", Obj("GuiUnlockAllControls")));
	}

	/// <summary>
	/// Bar("Speed", gui, 300, 30, 72) makes LevelSpeed with Level, NextLevel and MaxLevel children,
	/// range 30 to 72, and its label at x 40, y 300; Device.Screen reports each child's x scale as
	/// a percentage.
	/// </summary>
	static LevelBar Bar(string name, GameObject parent, float y, float min, float max)
	{
		GameObject bar = Obj("Level" + name, parent);
		return Add<LevelBar>(bar, "_nombre", name, "_minLevel", min, "_maxLevel", max,
			"_imgLevel", Obj("Level", bar).transform, "_imgNextLevel", Obj("NextLevel", bar).transform, "_imgMaxLevel", Obj("MaxLevel", bar).transform,
			"_labelNombre", Text("Label" + name, bar, 40, y));
	}

	static void StoreScene()
	{
		GuiCamera();
		GameObject gui = Gui("GuiStore");
		for (int i = 1; i <= 4; i++)
			Button("btn_buy" + i, gui, 160 + (i - 1) * 320, 480, false);
		Button("btn_back", gui, 100, 720, false);
		Add<GuiStore>(gui, "Layer", GuiMask,
			"_btn_removeads", Button("btn_remove_ads", gui, 440, 240, false),
			"_btn_unlockall", Button("btn_unlock_all", gui, 840, 240, false),
			"_btn_restoreTransactions", Button("btn_restoreTransactions", gui, 640, 100, false),
			"_labelMoney", Text("LabelMoney", gui, 1100, 740));
	}

	static void ModeSelectionScene()
	{
		GuiCamera();
		GameObject gui = Gui("GuiModeSelection");
		Button("btn_oneway", gui, 320, 400, false);
		Button("btn_twoway", gui, 640, 400, false);
		Button("btn_race", gui, 960, 400, false);
		Button("btn_back", gui, 100, 720, false);
		Add<GuiModeSelection>(gui, "Layer", GuiMask);
	}

	static void TimeSelectionScene()
	{
		GuiCamera();
		GameObject gui = Gui("GuiTimeSelection");
		Button("btn_day", gui, 440, 400, false);
		Button("btn_night", gui, 840, 400, false);
		Button("btn_back", gui, 100, 720, false);
		Add<GuiTimeSelection>(gui, "Layer", GuiMask);
	}

	static void InputSelectionScene()
	{
		GuiCamera();
		GameObject gui = Gui("GuiInputSelection");
		Add<GuiInputSelection>(gui, "Layer", GuiMask,
			"_btn_back", Button("btn_back", gui, 100, 720, false),
			"_btn_play", Button("btn_play", gui, 1100, 60, false),
			"_btn_input1", Button("btn_inputmode1", gui, 320, 400, true),
			"_btn_input2", Button("btn_inputmode2", gui, 640, 400, true),
			"_btn_input3", Button("btn_inputmode3", gui, 960, 400, true));
	}

	static void OptionsScene()
	{
		GuiCamera();
		// The options scene and the race's pause prefab share one builder and the root name
		// GuiInGameOptions.
		OptionsGui(Gui("GuiInGameOptions"));
	}

	/// The options screen, also the pause menu in a race.
	static GuiInGameOptions OptionsGui(GameObject gui)
	{
		// The GDPR panel's two buttons are children of the panel, so they are active in the
		// hierarchy only while the panel is.
		GameObject panel = Obj("panel_gdpr", gui);
		Button("btn_gdpr_no", panel, 540, 200, false);
		Button("btn_gdpr_revoke", panel, 740, 200, false);
		Button("btn_cruz", gui, 1180, 600, false);
		return Add<GuiInGameOptions>(gui, "Layer", GuiMask,
			"_btn_back", Button("btn_back", gui, 100, 720, false),
			"_btn_mainmenu", Button("btn_mainmenu", gui, 440, 100, false),
			"_btn_resume", Button("btn_resume", gui, 640, 100, false),
			"_btn_restart", Button("btn_restart", gui, 840, 100, false),
			"_btn_input1", Button("btn_inputmode1", gui, 320, 400, true),
			"_btn_input2", Button("btn_inputmode2", gui, 640, 400, true),
			"_btn_input3", Button("btn_inputmode3", gui, 960, 400, true),
			"_btn_sound", Button("btn_sound", gui, 480, 600, true),
			"_btn_music", Button("btn_music", gui, 800, 600, true),
			"_btn_gdpr", Button("btn_gdpr_show", gui, 440, 250, false),
			"_panel_gdpr", panel,
			"_btn_privacy_policy", Button("btn_privacy_policy", gui, 840, 250, false));
	}
}
