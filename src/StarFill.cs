/*
 * Shows a star as one of three child states named BG, Fill and Full, found by name in Awake.
 * SetFill stores an amount and ApplyFill shows BG below 1, Fill with its sprite fill strictly
 * between 0 and 1, and Full at 1 or above. GradualFill animates that amount up from zero after an
 * optional delay and can play a sound when a full star completes.
 */
using UnityEngine;

public class StarFill : MonoBehaviour {
	
	private float fillAmount;
	
	private Transform BG;
	private Transform Fill;
	private Transform Full;
	
	private bool bGradual;
	private float fDelay;
	private float fTimer;
	private float fFillTime = 1.0f;
	private float fFinalValue = 1.0f;

	private string soundIfFull;
	private SFXPlayer soundPlayer;

	// Use this for initialization
	void Awake () {
		BG = transform.FindChild("BG");
		Fill = transform.FindChild("Fill");
		Full = transform.FindChild("Full");

	}
	
	// Update is called once per frame
	void Update () {
		if(bGradual) {

			// count down delay first
			if(fDelay > 0.0f) {
				// The frame that uses up the delay still returns, so filling starts on the next
				// frame.
				fDelay -= Time.deltaTime;
				return;
			}

			fTimer -= Time.deltaTime;

			// fTimer counts down from fFillTime: with a final value of 0.5 and a 1 s fill, 0.25 s
			// in gives (1 - 0.75) * 0.5 = 0.125.
			SetFill((1.0f - fTimer / fFillTime) * fFinalValue);

			if(fTimer <= 0.0f) {
				fTimer = 0.0f;
				// Setting the exact final value here covers a last step where the timer went below
				// zero.
				SetFill(fFinalValue);
				// The sound plays only for a final value of 1 or more, and only when both a sound
				// name and a player were given.
				if(fFinalValue >= 1.0f && soundIfFull != null && soundPlayer) {
					soundPlayer.PlayNamedSound(soundIfFull, 0.3f, false);
				}
				bGradual = false;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// Applies the stored amount, zero unless set earlier, so by default only BG shows.
		ApplyFill();
	}
	
	public void SetFill(float fAmount) {
		fillAmount = fAmount;
		ApplyFill();
	}

	// amount it the final value
	// fillTime is how long it takes to fill
	// delay is how long to wait before starting the fill
	public void GradualFill(float amount, float fillTime, float delay, string completionSound, SFXPlayer theSoundPlayer)
	{
		bGradual = true;
		fFillTime = fillTime;
		fDelay = delay;
		fFinalValue = amount;
		fTimer = fFillTime;
		SetFill(0.0f);

		soundIfFull = completionSound;
		soundPlayer = theSoundPlayer;
	}
	
	private void ApplyFill () {
		
		if(BG) {
			if(fillAmount < 1.0f) {
				NGUITools.SetActive(BG.gameObject, true);
			}
			else {
				NGUITools.SetActive(BG.gameObject, false);
			}
		}
		if(Fill) {
			if(fillAmount > 0.0f && fillAmount < 1.0f) {
				NGUITools.SetActive(Fill.gameObject, true);
				UISprite spriteFill = Fill.GetComponent<UISprite>();
				if(spriteFill) {
					spriteFill.fillAmount = fillAmount;
				}
			}
			else {
				NGUITools.SetActive(Fill.gameObject, false);
			}
		}
		if(Full) {
			if(fillAmount >= 1.0f) {
				NGUITools.SetActive(Full.gameObject, true);
			}
			else {
				NGUITools.SetActive(Full.gameObject, false);
			}
		}

	}
}
