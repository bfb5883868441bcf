using UnityEngine;

public class NumberedInfo : MonoBehaviour {

	public int info;
	public int myWorldNumber = 100;
	public bool isWorldGate;
	public bool promptReviewIfUnlocked;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
