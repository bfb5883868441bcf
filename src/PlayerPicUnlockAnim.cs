/*
 * Tweens this object's local x and y in a straight line between two points over tweenTime seconds
 * once StartAnimation is called, leaving z unchanged during the move. After the time passes it
 * snaps to the end point, z included, and keeps writing it every frame.
 */
using UnityEngine;

public class PlayerPicUnlockAnim : MonoBehaviour {

	public float tweenTime = 1.0f;
	private bool bActive;
	private float tweenTimer;
	private Vector3 startPos;
	private Vector3 endPos;
	private AnimationCurve animCurveX;
	private AnimationCurve animCurveY;

	private Transform localTrans;

	// Use this for initialization
	void Start () {
		localTrans = this.gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(bActive) {
			tweenTimer += Time.deltaTime;
			if(tweenTimer >= tweenTime) {
				localTrans.localPosition = endPos;
			}
			else {
				// do our positional tween
				float posX = animCurveX.Evaluate(tweenTimer);
				float posY = animCurveY.Evaluate(tweenTimer);

				localTrans.localPosition = new Vector3(posX, posY, localTrans.localPosition.z);
			}
		}
	}

	public void StartAnimation(Vector3 start, Vector3 end) {
		bActive = true;
		tweenTimer = 0.0f;
		startPos = start;
		endPos = end;

		// Curves span 0 to the tweenTime in effect now; changing tweenTime later moves the snap
		// time but not the curves.
		animCurveX = AnimationCurve.Linear(0, startPos.x, tweenTime, endPos.x);
		animCurveY = AnimationCurve.Linear(0, startPos.y, tweenTime, endPos.y);
	}
}
