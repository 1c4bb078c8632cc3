/*
 * Starts a survival round. It sets the music, reactivates the camera holder, hides the pause
 * screen, then activates and initializes every TSectionManager under "Layers", including inactive
 * ones. Update then polls until no active section is still uninitialized. It starts each
 * initialized section once and goes idle. Calling init again restarts the whole cycle.
 */
using UnityEngine;

public class TSurvivalMode : MonoBehaviour {
    
    public EManagerGameState state;
    protected TSectionManager[] sections;
    
    private void Start() {
        init();
    }
    
    public void init() {
		SoundManager.instance().setMusicTrack("Prefabs/Music/PlayTheme");
		
        // Reinitialize custom animations cameras
        GameObject tempGameObject	= GameObject.Find("CameraHolder");
        if(tempGameObject != null)
		tempGameObject.SetActiveRecursively(true);
        
        // hide pause screen
        GameObject.Find("PauseScreen").SetActiveRecursively(false);
        
        GameObject container = GameObject.Find("Layers");
        // Passing true includes inactive children, so disabled sections are found and switched on
        // before init.
        sections = container.GetComponentsInChildren<TSectionManager>(true);
        if(sections != null && sections.Length > 0) {
            for(int i=0; i < sections.Length; i++) {
                if(!sections[i].gameObject.active) {
                    sections[i].gameObject.SetActiveRecursively(true);
                }
                sections[i].init();
            }
            
            state = EManagerGameState.WAITING_MANAGERS;
        } else {
            print("Error in Manager Game: No sections found. " + this);
            // With no sections the state goes straight to DO_NOTHING, so Update never starts
            // anything.
            state = EManagerGameState.DO_NOTHING;
        }
    }
    
    private void Update() {
        switch (state) {
            case EManagerGameState.WAITING_MANAGERS:
                if(managersInitialized()) {
                    for(int i=0; i < sections.Length; i++) {
                        // The readiness check skips null and inactive sections, so only the
                        // initialized ones are started.
                        if(sections[i] != null && sections[i].initialized) {
                            sections[i].startGame();
                        }
                    }
                    state = EManagerGameState.DO_NOTHING;
                }
                break;
        }
    }
    
    private void OnLevelWasLoaded(int level) {
    }

    protected bool managersInitialized() {
        for(int i=0; i < sections.Length; i++) {
            // Null or inactive sections never block readiness, and an empty array counts as ready.
            if(sections[i] != null && sections[i].gameObject.active && !sections[i].initialized) {
                return false;
            }
        }
        
        return true;
    }
    
    public enum EManagerGameState {
        WAITING_MANAGERS = 0,
        DO_NOTHING
    }
}
