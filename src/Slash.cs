/*
 * Fades SlashSprite_4 by 0.02 alpha per frame, so a full fade from 1 takes 50 frames whatever the
 * frame time; SlashFadeStart restarts it and SlashDestroy removes the object.
 */
using UnityEngine;

public class Slash : MonoBehaviour {

	
	public UISprite SlashSprite_0;
	public UISprite SlashSprite_1;
	public UISprite SlashSprite_2;
	public UISprite SlashSprite_3;
	public UISprite SlashSprite_4;

	public float f_fade =  1.0f;

	public void Start()
	{

	}
	
	public void Update()
	{
		SlashSprite_4.alpha = f_fade;
		f_fade = f_fade - 0.02f;
	}

	public void SlashFadeStart()
	{
		f_fade = 1.0f;
	}

	public void SlashDestroy()
	{
		Destroy (this.gameObject);
	}
};
