// A stand-in for the game engine: time, input, saved preferences, the application and the
// render settings, kept as values for the host to read and set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		// A frame is 1/60 s of scaled time.
		public static float deltaTime => timeScale / 60f;
	}

	public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow, Escape }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		// Set by the host for one frame.
		public static Touch[] touches { get; set; } = new Touch[0];
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		// The host presses a key for the next frame.
		public static void Press(KeyCode key) => pressed.Add(key);

		internal static void EndFrame()
		{
			pressed.Clear();
			touches = new Touch[0];
		}
	}

	// Kept in a file, named by PLAYERPREFS_FILE, so that the values outlive the program.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string loaded;

		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
			?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-playerprefs.txt");

		static Dictionary<string, object> Values()
		{
			if (Path == loaded) return values;
			loaded = Path;
			values.Clear();
			if (File.Exists(loaded))
				foreach (string[] line in File.ReadAllLines(loaded).Select(l => l.Split('\t', 3)))
					values[line[0]] = line[1] == "i" ? int.Parse(line[2]) : line[1] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : line[2];
			return values;
		}

		static void Set(string key, object value)
		{
			Values()[key] = value;
			Save();
		}

		static void Save()
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(loaded)));
			File.WriteAllLines(loaded, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t"
				+ Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) => Values().ContainsKey(key);
		public static int GetInt(string key) => Values().TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => Values().TryGetValue(key, out object v) && v is float f ? f : 0;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			Values().Clear();
			Save();
		}
	}

	public static class Application
	{
		public static int targetFrameRate;

		// Clears the scene and has the host build the level again.
		public static void LoadLevel(int index)
		{
			Engine.Clear();
			Engine.loadLevel?.Invoke(index);
		}

		public static void Quit() => Engine.quit?.Invoke();
		// There is no browser here: the host shows the address.
		public static void OpenURL(string url) => Engine.openURL?.Invoke(url);
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static float ambientIntensity;
		public static Material skybox;
	}

	public static class StaticBatchingUtility
	{
		// Batches draw calls in the engine; there is no renderer here.
		public static void Combine(GameObject root) { }
	}
}
