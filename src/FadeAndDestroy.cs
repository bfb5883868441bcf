/*
 * Fades a UISprite's alpha once started; destruction happens only when DestroyMe is called.
 */
using UnityEngine;

public class FadeAndDestroy : MonoBehaviour {
	
	// LEAVE THESE PUBLIC
	public UISprite		fadeSprite;		
	public bool			bFadeToStart;
	public float		fFadeSpeedFloat;
	
	float 				f_fade	= 1.0f;

	public void Update () 
	{
		if (bFadeToStart)
		{
			fadeSprite.alpha = f_fade;
			// The step is applied per frame, not per second, and the alpha keeps falling below
			// zero.
			f_fade = f_fade - fFadeSpeedFloat;
		}
	}
	
	public void SetRandomPowTexture()
	{
		fadeSprite.spriteName = "hit_pow";
	}
	
	
	public void SpriteFadeStart()
	{
		bFadeToStart = true;
	}
		
	
	public void DestroyMe()
	{
		Destroy (gameObject);
	}
}
