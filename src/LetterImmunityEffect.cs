/*
 * Holds a weakness letter; start and stop only run the base hooks.
 */
using UnityEngine;

public class LetterImmunityEffect : StatusEffect 
{
	public char weaknessLetter = 'a';

	public LetterImmunityEffect()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
	}

	public override void OnStop()
	{
		base.OnStop();
	}
}
