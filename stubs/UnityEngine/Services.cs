// Part of a stand-in for the Unity engine: time, input, application, screen, prefs, GUI and log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { Escape = 27 }

	// What the host gave for this frame; the host's calls fill the next frame's input.
	public static class Input {
		static List<Touch> touches = new List<Touch>(), nextTouches = new List<Touch>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>(), nextAxes = new Dictionary<string, float>();

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// An axis the host did not set for this frame reads 0 here, while Unity throws
		/// ArgumentException for an axis that is not defined in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

		internal static void AddTouch(Vector2 p) => nextTouches.Add(new Touch { position = p, phase = TouchPhase.Began });
		internal static void AddKey(KeyCode key) => nextKeys.Add(key);
		internal static void SetAxis(string name, float value) => nextAxes[name] = value;

		internal static void BeginFrame() {
			(touches, nextTouches) = (nextTouches, touches);
			(keys, nextKeys) = (nextKeys, keys);
			(axes, nextAxes) = (nextAxes, axes);
		}

		internal static void EndFrame() {
			touches.Clear();
			keys.Clear();
			axes.Clear();
		}

		internal static void Clear() {
			EndFrame();
			nextTouches.Clear();
			nextKeys.Clear();
			nextAxes.Clear();
		}
	}

	public static class Application {
		public static int targetFrameRate { get; set; } = -1;
		public static int loadedLevel { get; internal set; }

		// The load happens at the end of the frame.
		public static void LoadLevel(int index) => Engine.RequestLoad(index, index.ToString());
		public static void LoadLevel(string name) => Engine.RequestLoad(Engine.scenes.FindIndex(s => s.Key == name), name);
		/// <summary>
		/// This loads just as LoadLevel does and returns nothing, while Unity's LoadLevelAsync
		/// returns an AsyncOperation and loads in the background.
		/// </summary>
		public static void LoadLevelAsync(string name) => LoadLevel(name);
		public static void Quit() => Host.quitRequested = true;
	}

	public static class Screen {
		/// <summary>
		/// These are a fixed 1280 by 720 whatever the display, while Unity reports the current
		/// window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	// A plain text file, one "key<TAB>type<TAB>value" a line, read lazily and written on each change.
	public static class PlayerPrefs {
		static string _path = "playerprefs.txt";
		static Dictionary<string, KeyValuePair<char, string>> data;

		public static string path {
			get => _path;
			set {
				_path = value;
				data = null;
			}
		}

		static Dictionary<string, KeyValuePair<char, string>> Data {
			get {
				if (data != null) return data;
				data = new Dictionary<string, KeyValuePair<char, string>>();
				if (File.Exists(_path))
					foreach (string line in File.ReadAllLines(_path)) {
						string[] parts = line.Split('\t');
						if (parts.Length == 3 && parts[1].Length == 1)
							data[Unescape(parts[0])] = new KeyValuePair<char, string>(parts[1][0], Unescape(parts[2]));
					}
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) =>
			Data.TryGetValue(key, out var v) && v.Key == 'i' && int.TryParse(v.Value, out int i) ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") =>
			Data.TryGetValue(key, out var v) && v.Key == 's' ? v.Value : defaultValue;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString());
		public static void SetString(string key, string value) => Set(key, 's', value ?? "");

		static void Set(string key, char type, string value) {
			Data[key] = new KeyValuePair<char, string>(type, value);
			Save();
		}

		public static void Save() {
			StringBuilder text = new StringBuilder();
			foreach (var entry in Data)
				text.Append(Escape(entry.Key)).Append('\t').Append(entry.Value.Key).Append('\t').Append(Escape(entry.Value.Value)).Append('\n');
			try {
				File.WriteAllText(_path, text.ToString());
			} catch (Exception e) {
				Debug.LogError("PlayerPrefs: " + e.Message);
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) {
					b.Append(s[i]);
					continue;
				}
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
	}

	/// <summary>
	/// Label draws nothing and ignores its Rect, while Unity renders the text inside that
	/// rectangle.
	/// </summary>
	public static class GUI {
		// Kept for the host: (owner object name, text) of this frame's OnGUI pass.
		public static void Label(Rect position, string text) =>
			Engine.guiLabels.Add(new KeyValuePair<string, string>(Engine.guiOwner ? Engine.guiOwner.name : "", text));
	}

	public static class Debug {
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
	}
}
