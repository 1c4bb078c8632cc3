using UnityEngine;

/// <summary>
/// One section of a level under Layers: initialized first, then started with the others.
/// </summary>
public class TSectionManager : MonoBehaviour {
	public bool initialized;
	public bool started;
	
	public void init () {
		started = false;
		initialized = true;
		print("Section initialized: " + name);
	}
	
	public void startGame () {
		started = true;
		print("Section started: " + name);
	}
}
