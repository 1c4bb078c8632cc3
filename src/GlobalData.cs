using UnityEngine;

/// <summary>
/// What the screens hand each other during a run; kept through scene loads, never saved.
/// </summary>
public class GlobalData : MonoBehaviour {
	private static GlobalData _instance;
	
	public ECharacter currentCharacter = ECharacter.CHARACTER_NONE;
	public ECharacter characterForBuy = ECharacter.CHARACTER_NONE;
	public string nextIntroState = string.Empty;
	
	public static GlobalData instance () {
		if (_instance == null) {
			_instance = TUtils.createPersistent<GlobalData>();
		}
		return _instance;
	}
}
