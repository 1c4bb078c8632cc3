/*
 * Level settings that add a next scene name and a DNA multiplier, default 1.0.
 */
using UnityEngine;

[System.Serializable]
public class LevelProperties : CommonProperties 
{
	public string nextScene;
	public float dnaMultiplicator = 1.0f;
}
