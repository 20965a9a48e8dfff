using System.IO;
using Xunit;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts the game in the host, as a player would, from a fresh world and save folder.
public static class Play
{
	public static string Folder;

	public static void Start(bool freshSave = true)
	{
		if (freshSave || Folder == null)
			Folder = Path.Combine(Path.GetTempPath(), "racegame-test-" + System.Guid.NewGuid().ToString("N"));
		World.Start(Folder);
		Engine.Run(1f);
	}

	/// The game started again on the same save folder.
	public static void Restart()
	{
		Start(false);
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}
}
