/*
 * Clears the CoinAnim animator flag when an animator is assigned.
 */
using UnityEngine;

public class BoolScript : MonoBehaviour 
{
	public Animator animator = null;
	
	public void TurnOffThrob()
	{
		if (animator)
		{
			 animator.SetBool ("CoinAnim", false);
		}
	}
}
