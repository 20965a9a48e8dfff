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

	/// The pixel a button sits on, as the screen print shows it.
	public static Vector2 Pixel(string button)
	{
		Vector3 p = GameObject.Find(button).transform.position - World.GuiCameraPosition;
		return new Vector2(p.x * 100f + Screen.width / 2f, p.y * 100f + Screen.height / 2f);
	}

	public static void Tap(params string[] buttons)
	{
		foreach (string button in buttons)
		{
			Vector2 p = Pixel(button);
			Device.Tap(p.x, p.y);
		}
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}
}
