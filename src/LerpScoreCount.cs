/*
 * Counts a label's integer from its current value to a target over a set time, or sets it at once.
 */
using UnityEngine;

public class LerpScoreCount : MonoBehaviour
{
	int originalValue;
	int currentValue;
	int finalValue;

	bool lerpActive;
	float timer;
	float lerpTime = 1;
	UILabel scoreLabel;

	void Start()
	{
		scoreLabel = gameObject.GetComponent<UILabel>();
	}

	void Update()
	{
		if(!lerpActive)
			return;

		timer-=Time.deltaTime;

		// Linear count: going from 100 to 200 over 1 s, with timer 0.75, gives 100 + 0.25 × 100 =
		// 125.
		currentValue = (int)(originalValue + (1-timer/lerpTime) * (finalValue - originalValue));

		if(timer<=0)
		{
			lerpActive = false;
			currentValue = finalValue;
		}

		Show ();
	}

	public void Set(int score, float newLerpTime)
	{
		lerpActive = true;
		lerpTime = newLerpTime;
		timer = lerpTime;
		// Starts from the value currently shown, so a new Set during a count continues from there.
		originalValue = currentValue;
		finalValue = score;
		Show ();
	}

	public void SetImmediate(int score)
	{
		currentValue = score;
		Show ();
	}

	public void Show()
	{
		if(scoreLabel)
		{
			scoreLabel.text = currentValue.ToString();
		}
	}

}
