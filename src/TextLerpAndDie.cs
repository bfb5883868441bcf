/*
 * Moves a label in world space from one point to another over a set time while raising its alpha
 * from 0 to 1, then destroys the object. Activate starts it and fetches the label itself, so it
 * works even if called before Start.
 */
using UnityEngine;

public class TextLerpAndDie : MonoBehaviour {

	UILabel theLabel;

	private float lerpTime = 1.0f;

	private Vector3 pointA;
	private Vector3 pointB;

	private float timer;

	private bool bActive = false;

	// Use this for initialization
	void Start () {

		theLabel = gameObject.GetComponent<UILabel>();
	}

	public void Activate(Vector3 a, Vector3 b, float time, string text)
	{
		pointA = a;
		pointB = b;
		lerpTime = time;
		bActive = true;
		timer = 0.0f;

		transform.position = pointA;
		theLabel = gameObject.GetComponent<UILabel>();
		if(theLabel) {
			theLabel.text = text;
		}

		Debug.Log("TextLerpAndDie: Going from " + pointA + " to " + pointB);
	}

	// Update is called once per frame
	void Update () {
		if(bActive) {
			timer += Time.deltaTime;

			if(theLabel) {
				// At half the time the label sits midway with alpha 0.5; without a UILabel the
				// object stays still but is still destroyed.
				theLabel.alpha = timer/lerpTime;
				transform.position = Vector3.Lerp(pointA, pointB, timer/lerpTime);
			}

			if(timer > lerpTime)
				Destroy(gameObject);
		}


	}
}
