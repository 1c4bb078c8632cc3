// Stand-in for the Flurry analytics wrapper, which is not rebuilt: each event is printed with its
// parameters instead of being sent.
using System.Collections.Generic;
using UnityEngine;

public class TFlurryManager {
	public static void recordEvent (string name) {
		Debug.Log("Flurry event " + name);
	}

	public static void recordEvent (string name, Dictionary<string, string> parameters) {
		string text = string.Empty;
		foreach (KeyValuePair<string, string> pair in parameters) {
			text += " " + pair.Key + "=" + pair.Value;
		}
		Debug.Log("Flurry event " + name + text);
	}
}
