/*
 * Each frame moves the object's x position to a random point within fShakeDistance of where it started.
 */
using UnityEngine;

public class Shake : MonoBehaviour {

    public float fShakeSpeed;
    public float fShakeDistance;
    public float fShaketime;
    Vector3 vStartPosition;
	// Use this for initialization
	void Start () {
		vStartPosition = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () {

        // With a start x of 2 and fShakeDistance = 1, x lands between 1 and 3, while y and z are
        // kept.
        this.transform.position = new Vector3(vStartPosition.x + fShakeDistance * Random.Range(-1.0f, 1.0f), this.transform.position.y , this.transform.position.z);
        
	}
}
