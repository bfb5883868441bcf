/*
 * Halves the battle's maximum turn time while active and blinks the word wick red, then restores
 * the saved time and blinks it dark grey on stop.
 */
using UnityEngine;

public class WordWickSpeedupEffect : StatusEffect 
{
	private float oldWordWickTime;
	private BattleController battleController;

	public WordWickSpeedupEffect()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		battleController = (BattleController) Object.FindObjectOfType(typeof(BattleController));
		oldWordWickTime = battleController.fMaxTurnTime;
		// With a max turn time of 10 this gives 5.
		battleController.fMaxTurnTime = oldWordWickTime / 2f;

		battleController.WordWick.BlinkToColor(Color.red);
	}
	
	/// <summary>
	/// Relies on OnStart having run, since battleController and the saved time are set only there.
	/// </summary>
	public override void OnStop()
	{
		base.OnStop();
		battleController.fMaxTurnTime = oldWordWickTime;
		
		battleController.WordWick.BlinkToColor(new Color(0.2f,0.2f,0.2f,1f));
	}
}
