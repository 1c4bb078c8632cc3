using UnityEngine;

public class TUtils {
	/// <summary>
	/// The descendant of that name, inactive ones included, or null.
	/// </summary>
	public static GameObject findChild (GameObject parent, string name) {
		foreach (Transform child in parent.GetComponentsInChildren<Transform>(true)) {
			if (child.gameObject != parent && child.name == name) {
				return child.gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Moves to the next quality level; after the last comes the first.
	/// </summary>
	public static void rotateQualitySettings () {
		QualitySettings.SetQualityLevel((QualitySettings.GetQualityLevel() + 1) % QualitySettings.names.Length);
	}
	
	/// <summary>
	/// A new object named after the component, kept through scene loads, holding that component.
	/// </summary>
	public static T createPersistent<T> () where T : Component, new () {
		GameObject container = new GameObject(typeof(T).Name);
		Object.DontDestroyOnLoad(container);
		return container.AddComponent<T>();
	}
}
