// Stand-in for Unity's engine (UnityEngine), which is not rebuilt: its values, its static calls and
// its settings, with only the members this project calls. Members marked as the stand-in's own
// are for the host that plays the engine's part.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	/// <summary>
	/// Logs to standard output; the stand-in also keeps each line in Engine.log.
	/// </summary>
	public static class Debug {
		public static void Log (object message) {
			string line = "" + message;
			Engine.log.Add(line);
			System.Console.WriteLine(line);
		}
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains(key);
		}
	}

	/// <summary>
	/// Scenes are not written: LoadLevel records the level's name and, at the frame's end, empties
	/// the scene of all but the persistent objects; the host builds the next scene.
	/// </summary>
	public static class Application {
		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static void LoadLevel (string name) {
			Engine.levelToLoad = name;
		}

		public static void Quit () {
			Debug.Log("Application.Quit: the application quits");
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	/// <summary>
	/// The quality levels of a new Unity project.
	/// </summary>
	public static class QualitySettings {
		private static string[] _names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		private static int level;

		public static string[] names { get { return _names; } }

		public static int GetQualityLevel () {
			return level;
		}

		public static void SetQualityLevel (int index) {
			level = index;
		}
	}

	public static class Resources {
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static Object Load (string path) {
			GameObject prefab;
			return prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}

		/// <summary>
		/// The stand-in's own: the host registers a placeholder object as the prefab at that path;
		/// it leaves the scene, as a prefab is not part of it.
		/// </summary>
		public static void register (string path, GameObject prefab) {
			foreach (Transform part in prefab.GetComponentsInChildren<Transform>(true)) {
				Engine.objects.Remove(part.gameObject);
			}
			prefabs[path] = prefab;
		}
	}

	/// <summary>
	/// Nothing is drawn: each draw is printed with its centre, size and colour.
	/// </summary>
	public static class Gizmos {
		public static Color color = Color.white;

		public static void DrawWireCube (Vector3 center, Vector3 size) {
			Debug.Log("Gizmos.DrawWireCube centre " + center + " size " + size + " colour " + color);
		}

		public static void DrawCube (Vector3 center, Vector3 size) {
			Debug.Log("Gizmos.DrawCube centre " + center + " size " + size + " colour " + color);
		}
	}

	/// <summary>
	/// Kept as key=value lines in a file, read on first use and written by Save, so a save
	/// survives the process.
	/// </summary>
	public static class PlayerPrefs {
		/// <summary>
		/// The stand-in's own: the file's path, relative to the working folder.
		/// </summary>
		public static string file = "PlayerPrefs.txt";
		internal static Dictionary<string, int> values;

		private static Dictionary<string, int> load () {
			if (values == null) {
				values = new Dictionary<string, int>();
				if (File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file)) {
						string[] pair = line.Split('=');
						int value;
						if (pair.Length == 2 && int.TryParse(pair[1], out value)) values[pair[0]] = value;
					}
				}
			}
			return values;
		}

		public static int GetInt (string key, int defaultValue) {
			int value;
			return load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			load()[key] = value;
		}

		public static void Save () {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in load()) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(file, lines);
		}
	}
}
