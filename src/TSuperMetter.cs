/*
 * Shows a vertical fill meter. Its fill sprite's y scale is the value's fraction, and the frame,
 * fill and light sprites fade with that same fraction down to THRESHOLD. Start looks up the
 * related sprites by scene name and begins empty. superMode recolours the fill, and enableBar
 * shows the glow when the bar is disabled or in super mode.
 */
using UnityEngine;


public class TSuperMetter : MonoBehaviour {
	protected const float THRESHOLD			= 0.1f;
	
	protected tk2dSprite 					sprite;
	protected tk2dSprite					frame;
	protected tk2dSprite					lightSprite;
	protected tk2dSprite					glowSprite;
	protected Vector3						scaleT;
	protected bool							_superMode;
	protected Color							colorT;
	
	private void Start () {
		frame			= GameObject.Find("SuperMetterFrame").GetComponent<tk2dSprite>();
		lightSprite		= GameObject.Find("SuperMetterLight").GetComponent<tk2dSprite>();
		glowSprite		= GameObject.Find("SuperGlow").GetComponent<tk2dSprite>();
		sprite			= GetComponent<tk2dSprite>();
		
		scaleT			= new Vector3(sprite.transform.localScale.x, 0, sprite.transform.localScale.z);
		sprite.transform.localScale = scaleT;
		
		updateBar(0, 1);
	}
	
	private void Update () {
	}
	
	public void enableBar(bool enabled) {
		// The glow is visible whenever the bar is disabled, and always while super mode is on.
		glowSprite.renderer.enabled = !enabled || _superMode;
	}
	
	public void updateBar(float currentValue, float maxValue) {
		if(currentValue > maxValue) {
			currentValue	= maxValue;
		}
		
		// Example: 3 of 4 gives y scale 0.75 and alpha 0.75, and 5 of 4 is clamped to 1. A value
		// of 0.2 of 4 scales to 0.05, but its alpha is raised to 0.1. A maxValue of 0 yields NaN.
		scaleT.y			= currentValue / maxValue;
		sprite.transform.localScale = scaleT;
		
		setAlpha(currentValue / maxValue);
	}
	
	protected void setAlpha(float alpha) {
		if(alpha < THRESHOLD) {
			alpha						= THRESHOLD;
		}
		
		// Each colour is written back only when its alpha changes, keeping that sprite's RGB.
		if(frame.color.a != alpha) {
			colorT						= frame.color;
			colorT.a					= alpha;
			frame.color					= colorT;
		}
		
		if(sprite.color.a != alpha) {
			colorT						= sprite.color;
			colorT.a					= alpha;
			sprite.color				= colorT;
		}
		
		if(lightSprite.color.a != alpha) {
			colorT						= lightSprite.color;
			colorT.a					= alpha;
			lightSprite.color			= colorT;
		}
	}
	
	public bool superMode {
		get {
			return	_superMode;
		}
		set {
			_superMode	= value;
			
			if(_superMode) {
				sprite.color				= Color.yellow;
			}
			else {
				sprite.color				= Color.green;
			}
		}
	}
}
