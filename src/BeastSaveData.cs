using UnityEngine;

/// <summary>
/// Save record of one playable monster; unlocked is the inverse of the record's locked flag.
/// </summary>
public class BeastSaveData : CommonSaveData 
{
	// accessors
	public bool unlocked
	{
		get { return !_locked; } 
		set { _locked = !value; }
	}
}
