/*
 * Base class for timed or turn-based effects between a caster and a target. Begin stores both
 * sides and runs OnStart, then either Update counts timer down by frame time or UpdateOnTurn
 * counts numTurns down per turn, and each calls OnStop once when its counter runs out.
 */
using UnityEngine;

public class StatusEffect
{
	public bool isDone = false;
	public CharacterBase caster;
	public CharacterBase target;
	public int numTurns = 0;
	/// <summary>
	/// A timer of -1 or 0 never ticks, so a subclass must set a positive timer or numTurns for the
	/// effect to end on its own.
	/// </summary>
	public float timer = -1f;

	public virtual void Begin(CharacterBase theCaster, CharacterBase theTarget)
	{
		isDone = false;
		caster = theCaster;
		target = theTarget;
		OnStart();
	}

	public void Update()
	{
		if (isDone == true) {
			return;
		}
		
		if (timer > 0f) {
			timer -= Time.deltaTime;
			OnUpdate();
			// On the timer path OnStop runs before isDone is set; on the turn path isDone is set
			// first.
			if (timer <= 0f) {
				OnStop();
				timer = 0f;
				isDone = true;
			}
		}
	}
	
	public void UpdateOnTurn()
	{
		if (isDone == true) {
			return;
		}

		// With numTurns 2, the first call leaves 1 and the second reaches 0, stops the effect and
		// marks it done.
		if (numTurns > 0) {
			numTurns--;
			OnTurnUpdate();

			if (numTurns == 0) {
				isDone = true;
				OnStop();
			}
		}
	}

	public virtual void OnUpdate()
	{
	}

	public virtual void OnTurnUpdate()
	{
	}
	
	public virtual void OnStart()
	{
	}
	
	public virtual void OnStop()
	{
	}
}
