// Stand-in for the game engine (not the engine itself): Input (fed by the host), Time, Screen,
// Application, PlayerPrefs (a file in persistentDataPath), Resources (files under the output folder),
// Debug, SystemInfo, Handheld, Gizmos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// In this stub every axis name gives 0. Unity instead reads the axes set up in its input
	/// manager and throws for a name that is not set up.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// The host feeds the mouse (button 0) and typed text; it has no touch screen, wheel or axes.
	public static class Input
	{
		static bool held, down, up;
		static List<KeyValuePair<int, Vector2>> events = new List<KeyValuePair<int, Vector2>>();
		internal static string typed = "";

		public static Vector3 mousePosition { get; private set; }
		public static string inputString { get; private set; } = "";
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static float GetAxis(string axisName) { return 0f; }

		internal static void queue(int kind, Vector2 p) { events.Add(new KeyValuePair<int, Vector2>(kind, p)); }

		internal static void beginFrame()
		{
			foreach (KeyValuePair<int, Vector2> e in events) {
				mousePosition = new Vector3(e.Value.x, e.Value.y, 0f);
				if (e.Key == 0) { held = true; down = true; }
				if (e.Key == 2) { held = false; up = true; }
			}
			events.Clear();
			inputString = typed;
			typed = "";
		}

		internal static void endFrame()
		{
			down = false;
			up = false;
			inputString = "";
		}

		internal static void reset()
		{
			endFrame();
			held = false;
			events.Clear();
			typed = "";
			mousePosition = Vector3.zero;
		}
	}

	public static class Time
	{
		internal static double now;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void advance(float frameTime)
		{
			deltaTime = frameTime * timeScale;
			now += deltaTime;
			frameCount++;
		}

		internal static void reset()
		{
			now = 0.0;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size starts at 1024 by 768 and changes only when the host sets it. Unity reports the
		/// real screen or window size.
		/// </summary>
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		// GAMEBOOK_DATA_PATH, else ~/.gamebook; the host may point it elsewhere.
		public static string persistentDataPath { get; internal set; } = Environment.GetEnvironmentVariable("GAMEBOOK_DATA_PATH") is string env && env.Length > 0
			? env : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gamebook");

		// OnApplicationQuit to every script; the host decides when the process ends.
		public static void Quit()
		{
			Host.quitCalled = true;
			Engine.sendToAll("OnApplicationQuit");
		}

		public static void LoadLevel(string name) { Engine.loadLevel(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			// The level is loaded at once, before the operation is returned, unlike Unity, which
			// loads it in the background over later frames.
			Engine.loadLevel(name);
			return new AsyncOperation();
		}
	}

	// Kept in memory and written to <persistentDataPath>/PlayerPrefs.txt on every change,
	// one "type key value" line per key (key and value escaped).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = load(new Dictionary<string, object>());

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void load() { values = load(new Dictionary<string, object>()); }

		static Dictionary<string, object> load(Dictionary<string, object> into)
		{
			if (!File.Exists(file)) return into;
			foreach (string line in File.ReadAllLines(file)) {
				string[] parts = line.Split(' ');
				if (parts.Length != 3) continue;
				string key = Uri.UnescapeDataString(parts[1]), value = Uri.UnescapeDataString(parts[2]);
				if (parts[0] == "i") into[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "f") into[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else into[key] = value;
			}
			return into;
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values) {
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append(' ').Append(Uri.EscapeDataString(pair.Key)).Append(' ').Append(Uri.EscapeDataString(value)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, sb.ToString());
		}

		static void set(string key, object value) { values[key] = value; Save(); }

		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetFloat(string key, float value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	// Files under <output folder>/Resources: a path without extension; a .txt gives a TextAsset,
	// a .png a Texture2D, anything else null. The same path gives the same object.
	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object found;
			if (cache.TryGetValue(path, out found)) return found;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, stem + ".*")) {
				string ext = Path.GetExtension(file).ToLowerInvariant();
				if (Path.GetFileNameWithoutExtension(file) != stem) continue;
				if (ext == ".png") {
					Texture2D tex = new Texture2D(1, 1);
					if (!tex.LoadImage(File.ReadAllBytes(file))) continue;
					found = tex;
				} else if (ext == ".txt") {
					TextAsset asset = new TextAsset();
					asset.bytes = File.ReadAllBytes(file);
					asset.text = File.ReadAllText(file);
					found = asset;
				} else continue;
				found.name = stem;
				cache[path] = found;
				return found;
			}
			return null;
		}
	}

	// Every line goes to Host.logs (and to stderr when GAMEBOOK_LOG is set).
	public static class Debug
	{
		static readonly bool echo = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAMEBOOK_LOG"));

		public static void Log(object message) { write("", message); }
		public static void LogError(object message) { write("Error: ", message); }

		static void write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			Host.logs.Add(line);
			if (echo) Console.Error.WriteLine(line);
		}
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " " + RuntimeInformation.OSDescription; } }
		/// <summary>
		/// This stub returns Desktop on every machine, where Unity reports the kind of device the
		/// game runs on.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public static class Handheld
	{
		// No movie player here: logs the file and returns at once.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("PlayFullScreenMovie " + path);
			return true;
		}
	}

	// Editor drawing: nothing to draw on here.
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
