/*
 * Each frame rescales the object's x position by fShakeDistance and the frame time.
 */
using UnityEngine;

public class Shake : MonoBehaviour {

    public float fShakeSpeed;
    public float fShakeDistance;
    public float fShaketime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // With x = 2, fShakeDistance = 1 and deltaTime = 0.02, x becomes 0.04, while y and z are
        // kept.
        this.transform.position = new Vector3(this.transform.position.x * fShakeDistance * Time.deltaTime, this.transform.position.y , this.transform.position.z);
        
	}
}
