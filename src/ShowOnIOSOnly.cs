using UnityEngine;

public class ShowOnIOSOnly : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}
}
