/*
 * A MonoBehaviour whose Start and Update bodies are empty.
 */
using UnityEngine;

public class AbilityLibrary : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
