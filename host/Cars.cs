/*
 * Builds one player-car prefab for each entry of GameData.CarPrices. Each prefab gets physics, an
 * overtake trigger, a trigger behind the car, a shadow, and a body with paints, wheels and lights.
 * A CarController receives engine, brake and handling forces scaled by the car's level, which
 * grows with its place in the list. The wheel array's order ties each wheel to its position and to
 * the CarController field it fills.
 */
using System;
using UnityEngine;

public static partial class World
{
	/// <summary>
	/// The order matters: an even index puts a wheel on the left, an index under 2 puts it at the
	/// front, and indices 0 to 3 fill wheelFL to wheelRR.
	/// </summary>
	static readonly string[] s_wheels = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };

	/// The player's cars, one prefab each, with their paints, wheels, engine, brake, handling and nitro.
	static GameObject[] PlayerCarPrefabs()
	{
		// Car i gets level 1 + 0.05 × i; for i = 2 that is 1.1, giving engine force 440, max RPM
		// 5500, and brake and handling force 8.8.
		GameObject[] cars = new GameObject[GameData.CarPrices.Length];
		for (int i = 0; i < cars.Length; i++)
			cars[i] = CarPrefab("Player" + (ePlayerCarType)i, "PlayerCar", (ePlayerCarType)i, 1f + GameData.CarStep * i);
		return cars;
	}

	static GameObject CarPrefab(string name, string tag, ePlayerCarType type, float level)
	{
		GameObject car = Prefab(name);
		car.tag = tag;
		car.AddComponent<Rigidbody>().mass = GameData.CarMass;
		car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4.5f);
		car.AddComponent<AudioSource>();
		car.AddComponent<AudioListener>();
		GameObject overtake = Prefab("OvertakeCollider", car);
		overtake.AddComponent<OvertakeCollider>();
		BoxCollider zone = overtake.AddComponent<BoxCollider>();
		zone.isTrigger = true;
		// The overtake trigger spans the whole road width, 20, and runs 6 along the car.
		zone.size = new Vector3(GameData.RoadWidth, 1.5f, 6f);
		GameObject behind = Prefab("IACarDelete", car);
		// The retiring trigger sits 40 behind the car and covers three road widths, 60 across.
		behind.transform.localPosition = new Vector3(0, 0, -40f);
		BoxCollider retire = behind.AddComponent<BoxCollider>();
		retire.isTrigger = true;
		retire.size = new Vector3(GameData.RoadWidth * 3f, 4f, 10f);
		behind.AddComponent<IACarDelete>();
		GameObject shadow = Prefab("Shadow", car);
		shadow.tag = "CarShadow";
		shadow.AddComponent<CarShadowController>();
		GameObject body = Prefab("Body", car);
		body.AddComponent<Renderer>();
		Material[] paints = new Material[GameData.Paints];
		for (int p = 0; p < paints.Length; p++)
			paints[p] = new Material { name = name + "Paint" + p };
		CarController.Wheel[] wheels = new CarController.Wheel[s_wheels.Length];
		for (int w = 0; w < wheels.Length; w++)
		{
			GameObject wheel = Prefab(s_wheels[w], body);
			// For w = 3 (WheelRR): w is odd, so x is 0.8; w is not under 2, so z is -1.4.
			wheel.transform.localPosition = new Vector3(w % 2 == 0 ? -0.8f : 0.8f, 0.35f, w < 2 ? 1.4f : -1.4f);
			wheels[w] = new CarController.Wheel { transform = wheel.transform, collider = wheel.AddComponent<WheelCollider>(), psSmoke = wheel.AddComponent<ParticleSystem>(), isFront = w < 2, isLeft = w % 2 == 0 };
			wheels[w].collider.radius = 0.35f;
		}
		// Cloning gives each car its own ratio array, so changing one never touches GameData or
		// another car.
		CarController.Engine engine = new CarController.Engine { gearRatios = (float[])GameData.GearRatios.Clone(), minRPM = GameData.MinRPM };
		Set(engine, "_force", GameData.EngineForce * level, "_maxRPM", GameData.MaxRPM * level);
		CarController.BreakSystem brake = new CarController.BreakSystem();
		Set(brake, "_breakForce", GameData.BrakeForce * level);
		CarController.Handling handling = new CarController.Handling();
		Set(handling, "_handlingForce", GameData.HandlingForce * level);
		Add<CarController>(car, "_carType", type, "_pinturas", paints, "_pinturaIACarRace", new Material { name = "IACarRacePaint" },
			"_body", body, "_playerCarBody", body.transform, "_exhaust", new[] { Prefab("Exhaust", body).transform },
			"wheelFL", wheels[0], "wheelFR", wheels[1], "wheelRL", wheels[2], "wheelRR", wheels[3],
			"engine", engine, "breakSystem", brake, "handling", handling, "nitro", new CarController.Nitro(),
			"rearLights", new[] { Prefab("RearLight", body).AddComponent<Light>() },
			"frontLights", new[] { Prefab("FrontLight", body).AddComponent<Light>() },
			"_TopRed", Prefab("TopRed", body).AddComponent<Light>(), "_TopBlue", Prefab("TopBlue", body).AddComponent<Light>());
		return car;
	}
}
