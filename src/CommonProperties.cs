/*
 * Serializable inspector settings shared by levels and beasts: medal requirements, a score
 * threshold for each medal and a DNA requirement.
 */
using UnityEngine;

[System.Serializable]
public class CommonProperties : System.Object 
{
	// prefab
	public GameObject worldImage;
	// string
	public string name = string.Empty;
	// level and beast
	public int bronzeMedalsRequirement = 0;
	public int silverMedalsRequirement = 0;
	public int goldMedalsRequirement = 0;
	public int developerMedalsRequirement = 0;
	// level
	public const int DNA_BONUS_BRONZE = 25;
	public const int DNA_BONUS_SILVER = 50;
	public const int DNA_BONUS_GOLD = 100;
	public int scoreBronze = 9000000;
	public int scoreSilver = 9100000;
	public int scoreGold = 9200000;
	public int scoreDeveloper = 9300000;
	// level
	public int dnaRequired = 1000;
	// beast
	public int getMedalRequirementAsOne()
	{
		// Sums bronze, silver and gold but leaves out developer; 3, 2 and 1 give 6.
		return bronzeMedalsRequirement + silverMedalsRequirement + goldMedalsRequirement;
	}
}
