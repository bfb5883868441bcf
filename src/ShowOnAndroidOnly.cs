using UnityEngine;

public class ShowOnAndroidOnly : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
