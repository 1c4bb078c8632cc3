// Stand-in for iTween, a tweening library, which is not rebuilt: a move puts the object at its
// target at once instead of over the given time, and logs it.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear
	}

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Vector3 vectorT = local ? target.transform.localPosition : target.transform.position;
		vectorT.x = (float)args["x"];
		if (local)
			target.transform.localPosition = vectorT;
		else
			target.transform.position = vectorT;
		Debug.Log("iTween.MoveTo " + target.name + " to x " + vectorT.x + " over " + args["time"] + " s");
	}

	/// <summary>
	/// Moves end at once, so none is left to stop.
	/// </summary>
	public static void Stop (GameObject target) {
	}
}
