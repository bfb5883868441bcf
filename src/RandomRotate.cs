/*
 * Sets a random whole-degree world rotation about z, 0 to 359, at start.
 */
using UnityEngine;

public class RandomRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int rndRot = Random.Range(0, 360);
		Quaternion rot = Quaternion.Euler(0,0,rndRot);
		transform.rotation = rot;
	}
}
