/*
 * Deactivates its GameObject on Start unless this is a debug build.
 */
using UnityEngine;

public class HideDuringRelease : MonoBehaviour {
	void Start()
	{
		if(Debug.isDebugBuild)
		{
			return;
		}
		gameObject.SetActive(false);
	}
}
