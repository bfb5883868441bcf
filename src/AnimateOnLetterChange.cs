/*
 * Restarts this object's Animation clip whenever an OnLetterChange message arrives.
 */
using UnityEngine;

/// <summary>
/// Simple script to play an animation when we see a letter change. Attach to a game object along side an Animation component.
/// Perhaps you could have a box pop out of the game object and shake, or some such fun action.
/// </summary>

[RequireComponent(typeof(Animation))]
[AddComponentMenu("WGB Example Project/Animate on Letter Change")]
public class AnimateOnLetterChange : MonoBehaviour 
{
	public AnimateOnLetterChange()
	{
	}

	void OnLetterChange()
	{
		// Stopping first makes Play restart the clip from its beginning even while it is still
		// playing.
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play();
	}
}
