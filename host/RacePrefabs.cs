using System;
using UnityEngine;

public static partial class World
{
	const int IgnoreRaycastLayer = 2;
	static readonly string[] s_traffic = { "Sedan", "Hatchback", "Van", "Truck" };
	static readonly float[] s_trafficLength = { 4.5f, 4f, 5.5f, 9f };

	/// What PrefabsList hands out for a race: traffic, a road piece for each eRoadType, the cow and the effects.
	static void RacePrefabs(PrefabsList list)
	{
		foreach (eRoadType type in Enum.GetValues(typeof(eRoadType)))
			Set(list, "Roads" + type.ToString().Substring("Road".Length), new[] { RoadPrefab(type) });
		GameObject skid = Prefab("SkidMark");
		skid.AddComponent<Renderer>();
		skid.SetActive(false);
		Set(list, "IACars", TrafficPrefabs(), "SkidMark", skid, "Spark", Effect("Spark", true), "CarFlames", Effect("CarFlames", true),
			"CarNitroFlames", Effect("CarNitroFlames", true), "Rain", Effect("Rain", false), "_CowHD", CowPrefab());
	}

	/// Traffic: tag IACar, its box, the lights IACarController blinks and a shadow. Its Rigidbody goes at
	/// IACarController.init and comes back with a crash.
	static GameObject[] TrafficPrefabs()
	{
		GameObject[] cars = new GameObject[s_traffic.Length];
		for (int i = 0; i < cars.Length; i++)
		{
			GameObject car = cars[i] = Prefab("IACar" + s_traffic[i]);
			car.tag = "IACar";
			car.AddComponent<Rigidbody>();
			Box(car, 2f, 1.5f, s_trafficLength[i]);
			car.AddComponent<AudioSource>().clip = Clip("engine" + s_traffic[i]);
			Prefab("Body", car).AddComponent<Renderer>().sharedMaterial = new Material { name = s_traffic[i] };
			GameObject shadow = Prefab("Shadow", car);
			shadow.tag = "CarShadow";
			shadow.AddComponent<CarShadowController>();
			Add<IACarController>(car, "m_mask", (LayerMask)1, "_lights", new IACarController.IACarLight {
				TurnLeft = CarLight("TurnLeft", car), TurnRight = CarLight("TurnRight", car),
				BrakeLeft = CarLight("BrakeLeft", car), BrakeRight = CarLight("BrakeRight", car) });
		}
		return cars;
	}

	static GameObject CarLight(string name, GameObject car)
	{
		GameObject light = Prefab(name, car);
		light.AddComponent<Light>().color = name.StartsWith("Brake") ? Color.red : Color.yellow;
		return light;
	}

	/// A road piece from x 0 to RoadWidth, RoadPieceLength long: the player entering its trigger lays the
	/// next piece at FrontLimit, and it goes once FrontLimit is far behind. Its rails (tag Road) are what the
	/// race car steers away from; city pieces carry a car crossing the road.
	static GameObject RoadPrefab(eRoadType type)
	{
		float length = GameData.RoadPieceLength, width = GameData.RoadWidth;
		GameObject road = Prefab(type.ToString());
		road.tag = "Road";
		road.layer = IgnoreRaycastLayer;
		road.AddComponent<Renderer>().sharedMaterial = new Material { name = type.ToString() };
		BoxCollider zone = road.AddComponent<BoxCollider>();
		zone.isTrigger = true;
		zone.center = new Vector3(width / 2, 2f, length / 2);
		zone.size = new Vector3(width * 3, 4f, length);
		GameObject limit = Prefab("FrontLimit", road);
		limit.transform.localPosition = new Vector3(0, 0, length);
		road.AddComponent<RoadSpawner>();
		Add<RoadDestroyer>(road, "_limit", limit.transform);
		for (int side = 0; side < 2; side++)
		{
			GameObject rail = Prefab("Rail", road);
			rail.tag = "Road";
			rail.transform.localPosition = new Vector3(side == 0 ? -0.5f : width + 0.5f, 0, length / 2);
			Box(rail, 1f, 1.5f, length);
		}
		if (type == eRoadType.RoadCity)
		{
			GameObject cross = Prefab("Transversal Car", road);
			cross.transform.localPosition = new Vector3(width + 35f, 0.1f, length / 2);
			cross.transform.localRotation = Quaternion.Euler(0, 270, 0);
			Box(cross, 4.5f, 1.5f, 2f);
			cross.AddComponent<AudioSource>();
			cross.AddComponent<IACarTransversal>();
		}
		return road;
	}

	/// A box collider from the ground up: the height the scripts' rays at 0.5 pass through.
	static void Box(GameObject go, float width, float height, float length)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0, height / 2, 0);
		box.size = new Vector3(width, height, length);
	}

	/// The cow: tag cow, a box, the Animator it triggers; a Rigidbody so that traffic hits it too.
	static GameObject CowPrefab()
	{
		GameObject cow = Prefab("CowHD");
		cow.tag = "cow";
		cow.AddComponent<Rigidbody>();
		Box(cow, 1f, 1.5f, 2.2f);
		Add<CowController>(cow, "_animator", cow.AddComponent<Animator>());
		return cow;
	}

	/// A particle effect; the short ones destroy themselves after ParticleDestroyer's time.
	static GameObject Effect(string name, bool shortLived)
	{
		GameObject effect = Prefab(name);
		effect.AddComponent<ParticleSystem>();
		if (shortLived)
			effect.AddComponent<ParticleDestroyer>();
		return effect;
	}
}
