// Stand-in for the Unity engine's static services (UnityEngine): Time, Input, Application, Debug,
// PlayerPrefs, Random, Screen, Cursor, GUI. Keys come from the host; prefs go to a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float realSeconds)
		{
			realtimeSinceStartup += realSeconds;
			// Unity caps deltaTime at Time.maximumDeltaTime; this stub applies no cap.
			deltaTime = realSeconds * timeScale;
			time += deltaTime;
		}
	}

	public static class Input
	{
		/// <summary>The keys the host holds down this frame.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> now = new HashSet<KeyCode>();
		static HashSet<KeyCode> before = new HashSet<KeyCode>();

		internal static void BeginFrame()
		{
			before = now;
			now = new HashSet<KeyCode>(held);
		}

		public static bool GetKey(KeyCode key) { return key != KeyCode.None && now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && before.Contains(key) && !now.Contains(key); }
		// The project defines no input-manager buttons, so every name reads as not pressed.
		public static bool GetButtonDown(string buttonName) { return false; }
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }
		public static void LoadLevel(int index) { loadedLevel = index; Engine.RequestLoad(); }
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values;

		/// <summary>Reads the prefs from the file, if it exists; every change is written back to it.</summary>
		public static void Open(string file)
		{
			path = file;
			values = new Dictionary<string, string>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
		}
		public static float GetFloat(string key)
		{
			return values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// NextDouble is below 1, so max is never returned, whereas Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.magnitude <= 1f) return v;
				}
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These sizes are fixed, whereas Unity reports the actual window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class GUI
	{
		// Immediate-mode GUI draws nothing here; a label has nothing to keep.
		public static void Label(Rect position, string text) { }
	}
}
