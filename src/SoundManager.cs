using UnityEngine;

/// <summary>
/// Plays one music track at a time, kept through scene loads.
/// </summary>
public class SoundManager : MonoBehaviour {
	private static SoundManager _instance;
	
	protected string musicTrackPath = string.Empty;
	protected GameObject musicTrack;
	
	public static SoundManager instance () {
		if (_instance == null) {
			_instance = TUtils.createPersistent<SoundManager>();
		}
		return _instance;
	}
	
	/// <summary>
	/// Instantiates the prefab at that Resources path and plays its audio source; the track that
	/// already plays is left playing, another one is replaced.
	/// </summary>
	public void setMusicTrack (string path) {
		if (musicTrack != null && musicTrackPath == path) {
			return;
		}
		if (musicTrack != null) {
			Destroy(musicTrack);
		}
		musicTrack = Instantiate(Resources.Load(path)) as GameObject;
		DontDestroyOnLoad(musicTrack);
		musicTrack.audio.Play();
		musicTrackPath = path;
	}
}
