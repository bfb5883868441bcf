/*
 * Controls an enemy's on-screen panel. It switches among idle, attack and damage sprites and their
 * animations, shakes the sprite root around its home position, fades the current sprite and turn
 * label to transparent red, highlights the enemy for targeting, and shows the turn countdown.
 * Start records the home position and selects the idle state; Update runs the shake and fade
 * timers every frame. m_CurrentSprite records which state is showing, so asking for the same state
 * again does nothing. vSetPanelFade reads m_CurrentSprite, which Start's vPlayIdleAnim sets.
 */
using UnityEngine;

public class EnemyPanel : MonoBehaviour {

	public UILabel LetterWeaknessLabel;
	public UISprite	idleSprite;
	public UISpriteAnimation idleSpriteAnim;
    public UISprite	attackSprite;
	public UISpriteAnimation attackSpriteAnim;
    public UISprite	damageSprite;
	public UISpriteAnimation damageSpriteAnim;
	public UILabel	turnLabel;
	
	/// <summary>
	/// Null until the first vPlay* call; each play method compares against it to skip restarting
	/// the same state.
	/// </summary>
	UISprite		m_CurrentSprite;
	
	float			m_fShakeTimer;
	float			m_fShakeAmount;
	
	/// <summary>
	/// Every shake offset is added to this position, and the root is snapped back to it when a
	/// shake ends or is stopped.
	/// </summary>
	Vector3			m_vHomePosition;
	
	float			m_fShakeSpeedTimer;
	/// <summary>
	/// The interval in seconds between shake jumps, not a velocity.
	/// </summary>
	float			m_fShakeSpeed;
	
	/// <summary>
	/// Captured in Awake so the pulsate animation's scale can be undone when the countdown leaves
	/// 1.
	/// </summary>
	Vector3 		m_TurnLabelSize;
	
	public GameObject enemySpriteRoot;				
	
	float			m_fFadeTimer;
	/// <summary>
	/// Update divides by this only while m_fFadeTimer is positive, and FadeOut sets both together,
	/// so a positive timer always has a positive total.
	/// </summary>
	float			m_fTotalFadeTime = 1.0f;
	
	void Awake()
	{
		if (turnLabel)
		{
			m_TurnLabelSize = turnLabel.transform.localScale;
		}
	}
	
	// Use this for initialization
	void Start () {

		if (idleSprite)
		{
			idleSprite.enabled = true;
		}
		else
		{
			Debug.Log ("Please set the idle sprite");
		}
		
		if (idleSpriteAnim)
		{
			idleSpriteAnim.enabled = false;
		}
		
		if (attackSprite)
		{
			attackSprite.enabled = false;
		}
		else
		{
			Debug.Log ("Please set the attack sprite");
		}

		if (attackSpriteAnim)
		{
			attackSpriteAnim.enabled = false;
		}
		
		if(damageSprite)
		{
			damageSprite.enabled = false;
		}
		else
		{
			Debug.Log ("Please set the damage sprite");
		}
		
		if (damageSpriteAnim)
		{
			damageSpriteAnim.enabled = false;
		}
		
		// enemySpriteRoot must be assigned in the Inspector or this line throws.
		m_vHomePosition = enemySpriteRoot.transform.localPosition;
				
		vPlayIdleAnim();
	}
	
	
	void vStopAll()
	{
		if (idleSprite)
		{
			// The idle sprite is hidden by emptying its fill instead of disabling it, so it stays
			// enabled; vPlayIdleAnim restores the fill to 1.
			idleSprite.fillAmount = 0;
		}
		
		if (idleSpriteAnim)
		{
			idleSpriteAnim.enabled = false;
		}
		
		if (damageSprite)
		{
			damageSprite.enabled = false;
		}
		
		if (damageSpriteAnim)
		{
			damageSpriteAnim.enabled = false;
		}
		
		if (attackSprite)
		{
			attackSprite.enabled = false;
		}
		
		if (attackSpriteAnim)
		{
			attackSpriteAnim.enabled = false;
		}
	}
	
	
	public void vPlayDamageAnim()
	{
		// The same-state check keeps the animation from restarting on repeated calls.
		if (m_CurrentSprite != damageSprite)
		{
			vStopAll();
			
			if(damageSprite)
			{
				damageSprite.enabled = true;
			}
			
			if (damageSpriteAnim)
			{
				damageSpriteAnim.enabled = true;
			}
		
			m_CurrentSprite = damageSprite;
		}
	}
	
	public void vPlayIdleAnim()
	{
		
		if (m_CurrentSprite != idleSprite)
		{
			vStopAll();
			if (idleSprite)
			{
				idleSprite.enabled = true;
				idleSprite.fillAmount = 1.0f;
			}
			
			if (idleSpriteAnim)
			{
				idleSpriteAnim.enabled = true;
			}
			m_CurrentSprite = idleSprite;
		}
	}
	
	public void vPlayAttackAnim()
	{
		if (m_CurrentSprite != attackSprite)
		{
			vStopAll();
			
			if (attackSprite)
			{
				attackSprite.enabled = true;
			}
			
			if (attackSpriteAnim)
			{
				attackSpriteAnim.enabled = true;
			}
			m_CurrentSprite = attackSprite;
		}
	}
	
	/// <summary>
	/// Example: (5, 0.5, 0.05) moves the root to a random point within ±5 on x and y about every
	/// 0.05 s, for 0.5 s.
	/// </summary>
	public void vStartShake(float fShake, float fShakeTime, float fShakeSpeed)
	{
		m_fShakeTimer = fShakeTime;
		m_fShakeAmount = fShake;
		m_fShakeSpeed = fShakeSpeed;
		m_fShakeSpeedTimer = m_fShakeSpeed;
	}
	
	public void vStopShake()
	{
		m_fShakeTimer = 0;
		m_fShakeAmount = 0;
		enemySpriteRoot.transform.localPosition = m_vHomePosition;

	}

	// Update is called once per frame
	public void Update () {
	
		float deltaTime = Time.deltaTime;
		
		if (m_fShakeTimer > 0)
		{
			m_fShakeTimer -= deltaTime;
			m_fShakeSpeedTimer -= deltaTime;
			
			if (m_fShakeTimer > 0)
			{
				if (m_fShakeSpeedTimer <= 0)
				{
					Vector3 shakePos = m_vHomePosition;
					shakePos.x += m_fShakeAmount * Random.Range (-1.0f, 1.0f);
					shakePos.y += m_fShakeAmount * Random.Range (-1.0f, 1.0f);
					
					enemySpriteRoot.transform.localPosition = shakePos;	
					// Adding the interval rather than resetting it keeps the cadence steady when a
					// frame overshoots. With an interval of 0, the root jumps every frame.
					m_fShakeSpeedTimer += m_fShakeSpeed;
				}
			}
			else
			{
				// On the frame the shake runs out, the root returns home.
				enemySpriteRoot.transform.localPosition = m_vHomePosition;
			}
		}
		
		
		
		
		if(m_fFadeTimer > 0)
		{
			m_fFadeTimer -= deltaTime;
			
			if(m_fFadeTimer <= 0)
			{
				m_fFadeTimer = 0;
			}
			
			// The alpha falls from 1 to 0. Example: FadeOut(2) gives an alpha of 0.75 after 0.5 s.
			vSetPanelFade(m_fFadeTimer / m_fTotalFadeTime);
		}
	}
	
	public void vHighlightForSelection(bool bShow)
	{
		
		
		// idleSprite must be set; the tint keeps the current alpha and changes only the RGB.
		Color color = idleSprite.color;
		
		if (bShow)
		{
			color.r = 1;
			color.g = 0.8f;
			color.b = 0.8f;
		}
		else
		{
			color.r = 1;
			color.g = 1;
			color.b = 1;
		}

		idleSprite.color = color;

		


		// Sibling objects named Touch, Burst and Pencil under the same parent are shown or hidden
		// along with the highlight.
		if (gameObject.transform.parent != null)
		{
			Debug.Log ("Panel: Enemy has a parent.");

			GameObject parentObj = gameObject.transform.parent.gameObject;

			Transform touchTx = parentObj.transform.FindChild("Touch");
			Transform burstTx = parentObj.transform.FindChild("Burst");
			Transform pencilTx = parentObj.transform.FindChild("Pencil");

			if (touchTx != null)
			{
				Debug.Log ("Panel: touch found!");

				UISprite touchSprite =  touchTx.gameObject.GetComponent<UISprite>();
				UISprite burstSprite = burstTx != null ? burstTx.gameObject.GetComponent<UISprite>() : null;
				UISprite pencilSprite = pencilTx != null ? pencilTx.gameObject.GetComponent<UISprite>() : null;

				if (touchSprite != null)
				{
					touchSprite.enabled = bShow;
					// Toggling the collider means the Touch object takes taps only while
					// highlighted; it must have a Collider.
					touchSprite.GetComponent<Collider>().enabled = bShow;
				}

				if (burstSprite != null)
				{
				burstSprite.enabled = bShow;
				}

				if (pencilTx != null)
				{
					pencilSprite.enabled = bShow;
				}
			}
		}
	}
	
	public void vSetPanelFade(float fFade)
	{
		// The fade forces the RGB to red, and m_CurrentSprite must not be null.
		Color color = m_CurrentSprite.color;
		
		color.r = 1;
		color.g = 0;
		color.b = 0;
		
		color.a = fFade;
		
		m_CurrentSprite.color = color;
		
		if (turnLabel != null)
		{
			turnLabel.color = color;
		}
	}
	
	public void FadeOut(float fTime)
	{
		m_fFadeTimer = fTime;
		m_fTotalFadeTime = fTime;
	}
	
	public void vSetTurnCountDown(int nTurnCountDown)
	{
		// Negative counts are shown as 0.
		nTurnCountDown = Mathf.Max(nTurnCountDown, 0);
		
		if (turnLabel != null)		
		{
			turnLabel.text = "" + nTurnCountDown;
			
			// At one turn left the label turns red and pulses. Otherwise it turns black, stops the
			// pulse and restores the scale saved in Awake. The label needs an Animation component.
			if (nTurnCountDown == 1)
			{
				Color color;
				
				color.r = 1;
				color.g = 0;
				color.b = 0;
				color.a = 255;
				turnLabel.color = color;
	
				turnLabel.GetComponent<Animation>().Play("TurnLabelPulsate");
			}
			else
			{
				Color color;
				color.r = 0;
				color.g = 0;
				color.b = 0;
				color.a = 255;
				turnLabel.color = color;
				
				turnLabel.GetComponent<Animation>().Stop("TurnLabelPulsate");
				turnLabel.transform.localScale = m_TurnLabelSize;
			}
		}
	}
}
