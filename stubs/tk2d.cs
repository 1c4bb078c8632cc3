// Stand-in for 2D Toolkit (tk2d), a sprite and text renderer, which is not rebuilt: nothing is
// drawn; each part keeps what the project sets on it. What the art would give (a sprite's size,
// an animation's clip names) is the stand-in's own, set by the host.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = string.Empty;

	public void Commit () {
	}
}

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
	/// <summary>
	/// The stand-in's own: the sprite's size, in place of its art.
	/// </summary>
	public Vector3 size;

	public Bounds GetBounds () {
		Bounds bounds = new Bounds();
		bounds.size = size;
		return bounds;
	}
}

public class tk2dSpriteAnimation {
	/// <summary>
	/// The stand-in's own: the clips' names, in place of the animation asset.
	/// </summary>
	public string[] clipNames = new string[0];

	public int GetClipIdByName (string name) {
		return System.Array.IndexOf(clipNames, name);
	}
}

public class tk2dAnimatedSprite : tk2dSprite {
	public tk2dSpriteAnimation anim = new tk2dSpriteAnimation();
	public int clipId;

	public void Play (string name) {
		int id = anim.GetClipIdByName(name);
		if (id < 0) {
			Debug.Log("tk2dAnimatedSprite - no clip named " + name + " on " + this.name);
			return;
		}
		clipId = id;
	}
}

public class tk2dButton : MonoBehaviour {
	public float targetScale = 1.1f;
}
