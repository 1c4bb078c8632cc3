using UnityEngine;

/// <summary>
/// The saved game, loaded on first use and written through PlayerPrefs by saveData. A new game has
/// the dino unlocked and current, the others locked, no DNA and the sound on.
/// </summary>
public class SaveDataManager : MonoBehaviour {
	private static SaveDataManager _instance;
	
	public enum ECurrentMode {
		NORMAL = 0,
		SURVIVAL
	}
	
	public int dna;
	public bool soundEnabled;
	public int quality;
	public ECharacter currentCharacter;
	public ECurrentMode currentMode;
	
	public BeastSaveData dino;
	public BeastSaveData naga;
	public BeastSaveData fly;
	public BeastSaveData bear;
	public BeastSaveData hydra;
	
	public static SaveDataManager instance () {
		if (_instance == null) {
			_instance = TUtils.createPersistent<SaveDataManager>();
		}
		return _instance;
	}
	
	private void Awake () {
		loadData();
	}
	
	/// <summary>
	/// Reads the save and applies its sound and quality to the engine.
	/// </summary>
	protected void loadData () {
		dna = PlayerPrefs.GetInt("dna", 0);
		soundEnabled = PlayerPrefs.GetInt("soundEnabled", 1) == 1;
		quality = PlayerPrefs.GetInt("quality", QualitySettings.GetQualityLevel());
		currentCharacter = (ECharacter)PlayerPrefs.GetInt("currentCharacter", (int)ECharacter.CHARACTER_DINO);
		currentMode = (ECurrentMode)PlayerPrefs.GetInt("currentMode", (int)ECurrentMode.NORMAL);
		dino = loadBeast("dino", true);
		naga = loadBeast("naga", false);
		fly = loadBeast("fly", false);
		bear = loadBeast("bear", false);
		hydra = loadBeast("hydra", false);
		
		AudioListener.volume = soundEnabled ? 1 : 0;
		QualitySettings.SetQualityLevel(quality);
	}
	
	public void saveData () {
		PlayerPrefs.SetInt("dna", dna);
		PlayerPrefs.SetInt("soundEnabled", soundEnabled ? 1 : 0);
		PlayerPrefs.SetInt("quality", quality);
		PlayerPrefs.SetInt("currentCharacter", (int)currentCharacter);
		PlayerPrefs.SetInt("currentMode", (int)currentMode);
		saveBeast("dino", dino);
		saveBeast("naga", naga);
		saveBeast("fly", fly);
		saveBeast("bear", bear);
		saveBeast("hydra", hydra);
		PlayerPrefs.Save();
	}
	
	protected BeastSaveData loadBeast (string key, bool unlockedInNewGame) {
		BeastSaveData beast = new BeastSaveData();
		beast.unlocked = PlayerPrefs.GetInt(key + "Unlocked", unlockedInNewGame ? 1 : 0) == 1;
		return beast;
	}
	
	protected void saveBeast (string key, BeastSaveData beast) {
		PlayerPrefs.SetInt(key + "Unlocked", beast.unlocked ? 1 : 0);
	}
}
