/*
 * Runs the options menu. On start it finds the sound and graphics button sprites and sets their
 * animations to match the current volume and quality level. The sound handler flips
 * AudioListener.volume between 0 and 1, and the graphics handler cycles quality through TUtils.
 * Each handler then redraws its button and copies the new setting into SaveDataManager. The sound
 * toggle saves at once, while a quality change is saved when leaving via the back handler.
 */
using UnityEngine;

public class TMenuOptions : MonoBehaviour {
	protected GlobalData data;
	protected SaveDataManager save;
	
	
	
	protected tk2dAnimatedSprite soundButtonGraphic;
	protected tk2dAnimatedSprite graphicsButtonGraphic;
	
	private void Start () {
		try {

		} catch (System.Exception e) {
			Debug.Log("Error showing cylefen apps");	
		}
		
		data = GlobalData.instance ();
		save = SaveDataManager.instance ();
		
		soundButtonGraphic = GameObject.Find("SoundButtonGraphic").GetComponent<tk2dAnimatedSprite>();
		graphicsButtonGraphic = GameObject.Find("GraphicsButtonGraphic").GetComponent<tk2dAnimatedSprite>();
		updateSoundButtonGraphic();
		updateGraphicsButtonGraphic();
	}
	
	private void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			this.onBackHandler ();		
		}
	}
	
	private void FixedUpdate () {
		
	}
	
	public void updateSoundButtonGraphic () {
		// The null check lets this public method run harmlessly before Start has found the sprite.
		if (soundButtonGraphic != null) {
			if (AudioListener.volume == 0)
				soundButtonGraphic.Play ("soundoff");
			else
				soundButtonGraphic.Play ("soundon");
		}
	}
	
	public void updateGraphicsButtonGraphic () {
		if (graphicsButtonGraphic != null) {
			// The clip played is named after the active quality level, so the sprite needs one
			// clip per entry in QualitySettings.names.
			graphicsButtonGraphic.Play (QualitySettings.names[QualitySettings.GetQualityLevel()]);
		}
	}
	
	public void onCreditsHandler () {
		print ("credits");
	}
	public void onSoundHandler () {
		print ("sound on / off");
		// Any nonzero volume counts as on. For example, 0.5 becomes 0 and soundEnabled becomes
		// false.
		if (AudioListener.volume == 0)
			AudioListener.volume = 1;
		else
			AudioListener.volume = 0;
		
		save.soundEnabled = AudioListener.volume == 1;
		updateSoundButtonGraphic ();
		save.saveData();
	}
	
	public void onGraphicsHandler () {
		TUtils.rotateQualitySettings();
		
		updateGraphicsButtonGraphic ();
		
		save.quality = QualitySettings.GetQualityLevel ();
	}
	
	public void onBackHandler () {
		save.saveData();
		Application.LoadLevel ("mainMenu");
	}
	
	public void onIntroHandler () {
		// Stores this menu's scene name in GlobalData before loading the intro scene.
		data.nextIntroState = "optionsMenu";
		Application.LoadLevel ("intro");
	}
}
