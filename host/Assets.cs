/*
 * Registers with Engine, each under a name, the objects the game later looks up. These are four
 * prefab bundles, four music clips, a music source and the PrefabsList prefab. The music source's
 * MusicController holds the menu clip and the race tracks.
 */
using System;
using UnityEngine;

public static partial class World
{
	/// What Resources.Load hands out: the prefabs Main loads, the music, and what PrefabsList holds.
	static void RegisterResources()
	{
		foreach (string bundle in new[] { "PrefabsObjects", "PrefabsPlayerCars", "PrefabsIAcars", "PrefabsRoads" })
			Engine.Register(bundle, Prefab(bundle));
		AudioClip[] tracks = new AudioClip[4];
		for (int i = 0; i < tracks.Length; i++)
		{
			tracks[i] = Clip("tr" + (i + 1));
			// Each track goes in under "Music/" plus its name, so "tr1" becomes "Music/tr1"; the
			// same clips are also handed to MusicController.
			Engine.Register("Music/" + tracks[i].name, tracks[i]);
		}
		GameObject music = Prefab("MusicSource");
		music.AddComponent<AudioSource>();
		Add<MusicController>(music, "MenuMusic", Clip("menu"), "IngameMusic", tracks);
		Engine.Register("MusicSource", music);
		Engine.Register("PrefabsList", PrefabsListPrefab());
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static GameObject PrefabsListPrefab()
	{
		GameObject go = Prefab("PrefabsList");
		go.tag = "PrefabsList";
		PrefabsList list = Add<PrefabsList>(go);
		Set(list, "PlayerCars", PlayerCarPrefabs());
		RacePrefabs(list);
		return go;
	}
}
