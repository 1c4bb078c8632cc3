/*
 * Moves a head-icon sprite along a horizontal bar to show progress. Start removes the whole object
 * in SURVIVAL mode; otherwise it picks the icon's animation clip for the current character and
 * snaps the icon to the zero position. updateBar places the icon at the bar's local x plus the
 * value's fraction of the bar's scaled width. It either tweens there or jumps there, and does
 * nothing when both values match the cached ones.
 */
using UnityEngine;

public class TProgressBar : MonoBehaviour
{
    protected const float	DURATION = 4f;
    
    protected tk2dAnimatedSprite	headIconSprite;
    protected tk2dSprite			progressBar;
    protected GlobalData			data;
    protected SaveDataManager		save;
    protected float					currentValue;
    protected float					maxValue;
    protected Vector3				vectorT;
    
    private void Start()
    {
        data = GlobalData.instance();
        save = SaveDataManager.instance();
        
        if(save.currentMode == SaveDataManager.ECurrentMode.SURVIVAL)
        {
            Destroy(gameObject);
            return;
        }
        
        headIconSprite	= transform.FindChild("HeadIcon").GetComponent<tk2dAnimatedSprite>();
        progressBar		= transform.FindChild("ProgressBar").GetComponent<tk2dSprite>();
        vectorT			= new Vector3();
        
        switch(data.currentCharacter)
        {
        	case ECharacter.CHARACTER_DINO:			
                // Play is called only when the clip differs, so an icon already showing this
                // character's clip is not restarted.
                if(headIconSprite.anim.GetClipIdByName("dino") != headIconSprite.clipId)
                {
                    headIconSprite.Play("dino");
                }
                break;
            case ECharacter.CHARACTER_NAGA:
                if(headIconSprite.anim.GetClipIdByName("naga") != headIconSprite.clipId)
                {
                    headIconSprite.Play("naga");
                }
                break;
            case ECharacter.CHARACTER_FLY:
                if(headIconSprite.anim.GetClipIdByName("fly") != headIconSprite.clipId)
                {
                    headIconSprite.Play("fly");
                }
                break;
            default:
            print("Error: Character not found: " + this);
                break;
        }
        
        // The -1 values can never equal the arguments of the call below, so the first updateBar
        // always positions the icon.
        currentValue	= -1f;
        maxValue		= -1f;
        
        updateBar(0f, 1f, false);
    }
    
    public void updateBar(float currentValue, float maxValue, bool animated)
    {
        if(this.currentValue != currentValue || this.maxValue != maxValue)
        {
            // Stops any earlier MoveTo on the icon so two tweens never fight over its position.
            iTween.Stop(headIconSprite.gameObject);
            
            float barTotalWidth = progressBar.GetBounds().size.x * progressBar.transform.localScale.x;
            
            vectorT				= headIconSprite.transform.localPosition;
            // Example: bounds width 100 with scale x 2 gives 200, and 3 of 4 puts the icon 150
            // units right of the bar's x. A maxValue of 0 gives an infinite or NaN offset under
            // float division.
            vectorT.x			= progressBar.transform.localPosition.x + (currentValue * barTotalWidth / maxValue);
            
            if(animated)
            iTween.MoveTo(headIconSprite.gameObject, iTween.Hash("x", vectorT.x, "time", DURATION, "islocal", true, "easetype", iTween.EaseType.linear));
        	else
            headIconSprite.transform.localPosition = vectorT;
            
            // The values are cached as soon as the move starts, so repeating the same call during
            // the tween leaves the tween running.
            this.currentValue	= currentValue;
            this.maxValue		= maxValue;
        }
    }
    
    /// <summary>
    /// This overload always animates, taking DURATION seconds at linear speed.
    /// </summary>
    public void updateBar(float currentValue, float maxValue)
    {
        updateBar(currentValue, maxValue, true);
    }
    
    private void Update()
    {
    }
}
