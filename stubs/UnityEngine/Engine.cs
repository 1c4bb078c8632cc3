// The Unity stand-in's own (Unity has no such class): the player loop that the engine runs, for
// the host that plays the engine's part. It holds the scene, plays frames, presses keys, and
// starts the process anew.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>
		/// Every line that Debug.Log printed since the last reset.
		/// </summary>
		public static List<string> log = new List<string>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string levelToLoad;
		internal static int frameCount;

		/// <summary>
		/// The key is down during the next frame, and released at its end.
		/// </summary>
		public static void press (KeyCode key) {
			keys.Add(key);
		}

		/// <summary>
		/// One frame: Start on each behaviour not yet started, Update on the started ones, waiting
		/// coroutines resumed, keys released, then a level asked for is loaded.
		/// </summary>
		public static void frame () {
			frameCount++;
			foreach (MonoBehaviour behaviour in behaviours()) {
				if (!behaviour.startCalled && live(behaviour)) {
					behaviour.startCalled = true;
					call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours()) {
				if (behaviour.startCalled && live(behaviour)) call(behaviour, "Update");
			}
			List<Coroutine> waiting = coroutines;
			coroutines = new List<Coroutine>();
			foreach (Coroutine coroutine in waiting) {
				// A routine that yielded during this frame resumes on the next one.
				if (!live(coroutine.owner)) continue;
				if (coroutine.frame < frameCount && !coroutine.routine.MoveNext()) continue;
				coroutines.Add(coroutine);
			}
			keys.Clear();
			if (levelToLoad != null) load();
		}

		private static void load () {
			Application.loadedLevelName = levelToLoad;
			levelToLoad = null;
			foreach (GameObject gameObject in objects.ToArray()) {
				if (gameObject.transform.parent == null && !gameObject.persistent) gameObject.destroy();
			}
		}

		/// <summary>
		/// As a new start of the process: every object destroyed, persistent ones too, the saved
		/// preferences read again from their file, the engine's settings back to their start.
		/// </summary>
		public static void reset () {
			foreach (GameObject gameObject in objects.ToArray()) {
				gameObject.destroy();
			}
			log.Clear();
			coroutines.Clear();
			keys.Clear();
			levelToLoad = null;
			Application.loadedLevelName = string.Empty;
			Resources.prefabs.Clear();
			PlayerPrefs.values = null;
			AudioListener.volume = 1f;
			QualitySettings.SetQualityLevel(0);
		}

		private static bool live (MonoBehaviour behaviour) {
			return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
		}

		private static List<MonoBehaviour> behaviours () {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects.ToArray()) {
				foreach (Component component in gameObject.components) {
					if (component is MonoBehaviour) found.Add((MonoBehaviour)component);
				}
			}
			return found;
		}

		/// <summary>
		/// Calls the method of that name without parameters, whatever its access, as the engine
		/// calls Awake, Start, Update and messages; false when the target has none.
		/// </summary>
		internal static bool call (Component target, string method) {
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (info == null) return false;
			invoke(info, target, null);
			return true;
		}

		/// <summary>
		/// Invokes through reflection, throwing what the method threw.
		/// </summary>
		public static object invoke (MethodInfo info, object target, object[] parameters) {
			try {
				return info.Invoke(target, parameters);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}
	}
}
