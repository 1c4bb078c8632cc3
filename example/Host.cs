using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the script's scene, plays a frame so Start runs, delivers each
/// action, then prints the loaded level, the scene and the save.
/// </summary>
public static class Host {
	public static int Main (string[] args) {
		return run(args);
	}

	/// <summary>
	/// As a new start of the process: [--survival] SCRIPT [ACTION ...]; --survival plays the mode
	/// select screen's part, putting the save in survival mode before the scene is built. Unknown
	/// script or action: exit code 2.
	/// </summary>
	public static int run (params string[] args) {
		Engine.reset();
		Chartboost.reset();
		int first = 0;
		if (args.Length > 0 && args[0] == "--survival") {
			SaveDataManager.instance().currentMode = SaveDataManager.ECurrentMode.SURVIVAL;
			first = 1;
		}
		MonoBehaviour script = args.Length > first ? Scenes.build(args[first]) : null;
		if (script == null) {
			Console.WriteLine(args.Length > first ? "unknown script: " + args[first] : "usage: [--survival] SCRIPT [ACTION ...]");
			return 2;
		}
		Engine.frame();
		for (int i = first + 1; i < args.Length; i++) {
			string error = act(script, args[i]);
			if (error != null) {
				Console.WriteLine(error);
				return 2;
			}
		}
		show();
		return 0;
	}

	/// <summary>
	/// Escape presses the back key; camera:X moves the main camera to that x; NAME or NAME:ARG...
	/// calls that method or property setter, chosen by its count of arguments, on the script or,
	/// when it has none, on another behaviour of the scene. Then a frame is played (frame plays
	/// only that). Returns null, or what is wrong.
	/// </summary>
	public static string act (MonoBehaviour script, string action) {
		string[] parts = action.Split(':');
		float x;
		if (action == "Escape") {
			Engine.press(KeyCode.Escape);
		} else if (parts[0] == "camera" && parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
			Camera.main.transform.position = new Vector3(x, Camera.main.transform.position.y, Camera.main.transform.position.z);
		} else if (action != "frame") {
			List<MonoBehaviour> targets = new List<MonoBehaviour>();
			if (script != null) targets.Add(script);
			foreach (GameObject gameObject in Engine.objects.ToArray()) {
				if (gameObject.transform.parent == null) targets.AddRange(gameObject.GetComponentsInChildren<MonoBehaviour>(false));
			}
			foreach (MonoBehaviour target in targets) {
				foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					ParameterInfo[] parameters = method.GetParameters();
					if ((method.Name != parts[0] && method.Name != "set_" + parts[0]) || parameters.Length != parts.Length - 1) continue;
					object[] values = new object[parameters.Length];
					for (int i = 0; i < values.Length; i++) {
						try {
							values[i] = Convert.ChangeType(parts[i + 1], parameters[i].ParameterType, CultureInfo.InvariantCulture);
						} catch (FormatException) {
							return "cannot read " + parts[i + 1] + " as " + parameters[i].ParameterType.Name + " in " + action;
						}
					}
					Engine.invoke(method, target, values);
					Engine.frame();
					return null;
				}
			}
			return "unknown method: " + action;
		}
		Engine.frame();
		return null;
	}

	public static void show () {
		Console.WriteLine("--- loaded level: " + (Application.loadedLevelName == string.Empty ? "(none)" : Application.loadedLevelName));
		foreach (GameObject root in Engine.objects.ToArray()) {
			if (root.transform.parent != null) continue;
			foreach (Transform part in root.GetComponentsInChildren<Transform>(true)) {
				Console.WriteLine(describe(part.gameObject));
			}
		}
		SaveDataManager save = SaveDataManager.instance();
		Console.WriteLine("--- save: dna " + save.dna + ", character " + save.currentCharacter + ", sound " + save.soundEnabled + ", quality " + save.quality);
		Console.WriteLine("--- listener volume " + AudioListener.volume + ", quality level " + QualitySettings.GetQualityLevel() + " (" + QualitySettings.names[QualitySettings.GetQualityLevel()] + ")");
	}

	private static string describe (GameObject gameObject) {
		string text = gameObject.name + (gameObject.active ? string.Empty : " [inactive]");
		for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent) {
			text = "  " + text;
		}
		if (gameObject.renderer != null) text += gameObject.renderer.enabled ? ", shown" : ", hidden";
		if (gameObject.audio != null) text += gameObject.audio.isPlaying ? ", playing" : ", silent";
		tk2dTextMesh mesh = gameObject.GetComponent<tk2dTextMesh>();
		if (mesh != null) text += ", text \"" + mesh.text.Replace("\r\n", " ") + "\"";
		tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
		if (sprite != null) text += ", colour " + sprite.color;
		tk2dAnimatedSprite animated = sprite as tk2dAnimatedSprite;
		if (animated != null) text += ", clip " + animated.anim.clipNames[animated.clipId];
		return text + ", at " + gameObject.transform.localPosition + ", scale " + gameObject.transform.localScale;
	}
}
