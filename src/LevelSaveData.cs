/*
 * Level save state that adds a perfect flag to the shared creature scores.
 */
using UnityEngine;

public class LevelSaveData : CommonSaveData 
{
	// backing members
	private bool _perfect = false;
	
	// accessors
	public bool perfect
	{
		get { return _perfect; } 
		set { _perfect = value; }
	}
}
