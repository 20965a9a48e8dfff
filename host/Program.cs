using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		// The app's lasting folder: the store's save and the player prefs stay there between starts.
		string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "racegame");
		World.Start(save);
		Device.Wait(1f);
		Console.Write(Device.Screen());
		string line;
		while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Device.Command(line))
				break;
			Console.Write(Device.Screen());
		}
	}
}
