using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		string save = Path.Combine(Path.GetTempPath(), "racegame-" + Environment.ProcessId);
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
