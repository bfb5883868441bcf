/*
 * Shows one level-select button's lock, background and star state. Awake finds the "LevelNumber"
 * child label and the first BoxCollider under the button, and Start writes the parent's
 * NumberedInfo number into that label. Lock, ReadyForUnlock and Unlock swap the lock icon and
 * background sprite. Lock and Unlock also set myState, which Update copies onto the collider.
 * SetStars shows 0 to 3 filled stars and records the highest count in iStars.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
	UILabel lblLevelNumber;
	public int levelnumber = 1;

	public UISprite Star_1_Full;
	public UISprite Star_2_Full;
	public UISprite Star_3_Full;
	public UISprite Star_1_Empty;
	public UISprite Star_2_Empty;
	public UISprite Star_3_Empty;
	public UISprite Background;

	public Animation unockanim;

	public UISprite LockSprite;

	public GameObject Sparkle;
	public GameObject StarBurstVFX;

	public Animator LevelAnimator;

	public int iStars;

	bool bFadeLockStart;
	public float fClockFadeSpeed;

	public float fBackgroundFadeSpeed;
	bool bFadeBackGroundStart;

	/// <summary>
	/// Wanted collider state. The collider follows it in Update rather than being switched
	/// directly.
	/// </summary>
	bool myState = true;
	float f_fade = 1;

	public FrontEndUI frontEnd;
	
	BoxCollider theButtonCollider;

	void Awake()
	{

		Transform tLevelNumber = gameObject.transform.FindChild("LevelNumber");
		if(tLevelNumber != null)
		{
			lblLevelNumber = tLevelNumber.GetComponent<UILabel>();
		}
		else
		{
			Debug.Log("Level Number label not found!");
		}

		
		theButtonCollider = GetComponentInChildren<BoxCollider>();
		if(theButtonCollider == null)
			Debug.LogError("Level Button's button component not found.");
	}

	void Update()
	{
		// Writes to the collider only when it differs from myState, so the state set by Lock or
		// Unlock takes effect on the next frame.
		if(myState != theButtonCollider.enabled)
		{
			theButtonCollider.enabled = myState;
			
		}
	}

	void Start()
	{
		Transform parentTrans = gameObject.transform.parent;
		if(parentTrans)
		{
			NumberedInfo numInfo = parentTrans.GetComponent<NumberedInfo>();
			if(numInfo != null && lblLevelNumber != null)
			{
				lblLevelNumber.text = numInfo.info.ToString();
			}
			else
			{
				Debug.Log("Level Button level number message not found!");
			}
		}
		else
		{
			Debug.Log("Level button parent object not found!");
		}
	}

	public void Lock()
	{
		if(LockSprite)NGUITools.SetActive(LockSprite.gameObject, true);
		if(Background)Background.spriteName = "levelselect_button_grey";
		if(theButtonCollider)myState = false;

		// Resets the stars to empty. iStars becomes 0 only if it is already 0 or below.
		SetStars(0);
	}

	public void ReadyForUnlock()
	{
		if(LockSprite)NGUITools.SetActive(LockSprite.gameObject, true);
		// Unlike Lock, this leaves myState and the stars unchanged, so the button keeps its
		// clickable state.
		if(Background)Background.spriteName = "levelselect_button_grey";
	}

	public void Unlock()
	{
		Transform parentTrans = gameObject.transform.parent;
		// The parent has to carry a NumberedInfo, since its number is compared below.
		NumberedInfo numInfo = parentTrans.GetComponent<NumberedInfo>();

		if(LockSprite)NGUITools.SetActive(LockSprite.gameObject, false);
		if(Background)Background.spriteName = "levelselect_button_normal";
		if(theButtonCollider)myState = true;

		// Only the level right after the highest completed one sparkles. For example, with
		// iMaxLevelCompleted at 4, level 5 sparkles.
		if(numInfo.info == (SaveGameData.iMaxLevelCompleted+1))
		{
			NGUITools.SetActive(Sparkle, true);
		}
		else
		{
			NGUITools.SetActive(Sparkle, false);
		}
		
	}

	public void AnimateUnlock()
	{
		unockanim.Play();
		
	}


	public void SetStars(int nStars)
	{
		if(nStars == 0)
		{
			NGUITools.SetActive(Star_1_Full.gameObject, false);
			NGUITools.SetActive(Star_2_Full.gameObject, false);
			NGUITools.SetActive(Star_3_Full.gameObject, false);
			NGUITools.SetActive(Star_1_Empty.gameObject, true);
			NGUITools.SetActive(Star_2_Empty.gameObject, true);
			NGUITools.SetActive(Star_3_Empty.gameObject, true);

			// Each of the six stars is flagged as changed after its visibility switch, and the
			// same steps follow for 3, 2 and 1 stars.
			Star_1_Full.MarkAsChanged();
			Star_2_Full.MarkAsChanged();
			Star_3_Full.MarkAsChanged();
			Star_1_Empty.MarkAsChanged();
			Star_2_Empty.MarkAsChanged();
			Star_3_Empty.MarkAsChanged();

			// iStars only rises or stays: after SetStars(3), a later SetStars(1) shows one star
			// but leaves iStars at 3. Counts outside 0 to 3 change nothing.
			if(nStars >= iStars)
				iStars = 0;
		}
		
		if(nStars == 3)
		{
			NGUITools.SetActive(Star_1_Full.gameObject, true);
			NGUITools.SetActive(Star_2_Full.gameObject, true);
			NGUITools.SetActive(Star_3_Full.gameObject, true);
			NGUITools.SetActive(Star_1_Empty.gameObject, false);
			NGUITools.SetActive(Star_2_Empty.gameObject, false);
			NGUITools.SetActive(Star_3_Empty.gameObject, false);
			if(Background != null)
			{
				// Three stars switch the background to the gold sprite. Counts of 1 or 2 keep the
				// current background.
				Background.spriteName = "levelselect_button_gold";
			}
			if(LockSprite != null)
			{
			NGUITools.SetActive(LockSprite.gameObject, false);
			}
			
			Star_1_Full.MarkAsChanged();
			Star_2_Full.MarkAsChanged();
			Star_3_Full.MarkAsChanged();
			Star_1_Empty.MarkAsChanged();
			Star_2_Empty.MarkAsChanged();
			Star_3_Empty.MarkAsChanged();

			if(nStars >= iStars)
				iStars = 3;
		}

		else if(nStars == 2)
		{
			NGUITools.SetActive(Star_1_Full.gameObject, true);
			NGUITools.SetActive(Star_2_Full.gameObject, true);
			NGUITools.SetActive(Star_3_Full.gameObject, false);
			NGUITools.SetActive(Star_1_Empty.gameObject, false);
			NGUITools.SetActive(Star_2_Empty.gameObject, false);
			NGUITools.SetActive(Star_3_Empty.gameObject, true);
			if(LockSprite != null)
			{
				NGUITools.SetActive(LockSprite.gameObject, false);
			}
			else{
				Debug.Log("This level button's Lock Sprite is NULL!");
			}
			Star_1_Full.MarkAsChanged();
			Star_2_Full.MarkAsChanged();
			Star_3_Full.MarkAsChanged();
			Star_1_Empty.MarkAsChanged();
			Star_2_Empty.MarkAsChanged();
			Star_3_Empty.MarkAsChanged();
			
			if(nStars >= iStars)
				iStars = 2;
		}

		else if(nStars == 1)
		{
			NGUITools.SetActive(Star_1_Full.gameObject, true);
			NGUITools.SetActive(Star_2_Full.gameObject, false);
			NGUITools.SetActive(Star_3_Full.gameObject, false);
			NGUITools.SetActive(Star_1_Empty.gameObject, false);
			NGUITools.SetActive(Star_2_Empty.gameObject, true);
			NGUITools.SetActive(Star_3_Empty.gameObject, true);
			if(LockSprite != null)
			{
				NGUITools.SetActive(LockSprite.gameObject, false);
			}
			Star_1_Full.MarkAsChanged();
			Star_2_Full.MarkAsChanged();
			Star_3_Full.MarkAsChanged();
			Star_1_Empty.MarkAsChanged();
			Star_2_Empty.MarkAsChanged();
			Star_3_Empty.MarkAsChanged();

			if(nStars >= iStars)
				iStars = 1;

		}

	}

	public void StartStarBurst()
	{
		GameObject star = GameObject.Instantiate(StarBurstVFX) as GameObject;
		// The effect becomes a child of the button and is placed at the button's world position.
		star.gameObject.transform.parent = gameObject.transform;
		star.transform.position = gameObject.transform.position;
		Debug.Log("position = " + gameObject.transform.position);

	}
}
