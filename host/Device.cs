// The touch screen, back key and tilt of the device: taps, holds, keys and tilts typed as lines, and the screen printed back.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Device
{
	public static void Tap(float x, float y)
	{
		Touch(x, y, TouchPhase.Began);
		Touch(x, y, TouchPhase.Ended);
		Engine.Frame();
		Engine.Frame();
	}

	public static void Hold(float x, float y, float seconds)
	{
		Touch(x, y, TouchPhase.Began);
		for (float t = 0; t < seconds; t += 1f / 60f)
			Touch(x, y, TouchPhase.Stationary);
		Touch(x, y, TouchPhase.Ended);
	}

	public static void Key(KeyCode key)
	{
		Engine.KeysDown.Add(key);
		Engine.Frame();
		Engine.Frame();
		Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		Engine.Run(seconds);
	}

	static void Touch(float x, float y, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.position = new Vector2(x, y);
		touch.phase = phase;
		Engine.Touches.Add(touch);
		Engine.Frame();
	}

	/// Runs one typed line; false when the line asks to quit.
	public static bool Command(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "tap": Tap(f(1), f(2)); break;
			case "hold": Hold(f(1), f(2), f(3)); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "wait": Wait(f(1)); break;
			case "tilt": Engine.Acceleration.x = f(1); break;
			case "quit": return false;
			default: Console.WriteLine("? tap X Y | hold X Y SECONDS | key Escape | wait SECONDS | tilt X | quit"); break;
		}
		return !Engine.QuitRequested;
	}

	/// The screen: the loaded level, each active text, level bar and player car, and each active button with the pixel
	/// that hits it, lit or not.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("== " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null && !string.IsNullOrEmpty(text.text))
				sb.AppendLine("  " + go.name + ": " + text.text.Replace("\n", " "));
			if (go.GetComponent<LevelBar>() != null)
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0}: {1:0}% next {2:0}% max {3:0}%", go.name,
					Width(go, "Level"), Width(go, "NextLevel"), Width(go, "MaxLevel")));
			if (go.GetComponent<LevelBarHealth>() != null)
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Health: {0:0}%", go.GetComponent<LevelBarHealth>().health * 100f));
			if (go.GetComponent<LevelBarNitro>() != null)
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Nitro: {0:0}%", go.GetComponent<LevelBarNitro>().nitro * 100f));
			if (go.tag == "PlayerCar" && go.GetComponent<CarController>() != null)
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0}: paint {1}, x {2:0.0}", go.name,
					go.transform.FindChild("Body").GetComponent<Renderer>().sharedMaterial.name, go.transform.position.x));
		}
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy && o.layer == World.GuiLayer && o.GetComponent<BoxCollider>() != null))
		{
			Vector3 p = go.transform.position - World.GuiCameraPosition;
			Transform light = go.transform.FindChild(go.name + "_on");
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  [{0}] tap {1:0} {2:0}{3}", go.name, p.x * 100f + UnityEngine.Screen.width / 2f,
				p.y * 100f + UnityEngine.Screen.height / 2f, light != null && light.gameObject.activeSelf ? " (on)" : ""));
		}
		return sb.ToString();
	}

	/// A level bar's part, as the share of the bar it fills.
	static float Width(GameObject bar, string part)
	{
		return bar.transform.FindChild(part).localScale.x * 100f;
	}
}
