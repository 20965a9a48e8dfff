// Stand-in for the Unity engine: Time, Debug, Application, PlayerPrefs (in a file), Resources, Screen, Input, Camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : Engine.Step * timeScale; } }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log(message); }
		public static void LogException(Exception exception) { Engine.Write(exception.ToString()); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		static string s_persistentDataPath = ".";
		/// The app's lasting folder, which the host or a test sets; the player prefs are read from it when set.
		public static string persistentDataPath { get { return s_persistentDataPath; } set { s_persistentDataPath = value; PlayerPrefs.Load(); } }
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// Only logs the address; Unity's OpenURL opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Quit"); Engine.QuitRequested = true; }
	}

	/// Kept in a plain file in persistentDataPath, a "key=value" line each: read when the game starts, written when a value is set.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); Save(); }

		internal static void Load()
		{
			prefs.Clear();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
					prefs[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
		}

		static void Save() { File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.resources.TryGetValue(path, out Object o) ? o : null; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 800 here; Unity reports the real screen.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches { get { return Engine.Touches.ToArray(); } }
		public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }
		public static float GetAxis(string axisName) { return Engine.Axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static Vector3 acceleration { get { return Engine.Acceleration; } }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.Touches.Count > 0; }
		public static Vector3 mousePosition { get { return Engine.Touches.Count > 0 ? Engine.Touches[0].position : Vector3.zero; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera[] allCameras { get { return Engine.Active.SelectMany(g => g.comps.OfType<Camera>()).Where(c => c.enabled && !c.dead).ToArray(); } }
		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			// Rays all run along the camera's forward axis from points spaced at 100 pixels per
			// unit, ignoring fieldOfView; a perspective camera in Unity casts rays that spread
			// through the view frustum.
			return new Ray(t.position + t.right * ((position.x - Screen.width / 2f) / 100) + t.up * ((position.y - Screen.height / 2f) / 100), t.forward);
		}
	}
}
