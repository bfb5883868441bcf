/*
 * Animates a two-layer bar in which one fill moves to a new value and the other fill trails behind
 * and catches up with it. m_bFlipFill picks the roles: when it is set, fill0 leads (vSetPercent
 * moves it) and fill1 trails; otherwise fill1 leads and fill0 trails. vStartUpdate links the
 * trailing fill to the lead so it follows frame by frame until the two match. Update advances each
 * FillInfo every frame, either at constant speed (go-to mode) or over a fixed duration (lerp
 * mode). bTransitionComplete reports when both have stopped.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public UISprite background;
    public UISprite secondaryBackground;
	public UISprite fill0;
	public UISprite fill1;
    public bool m_bFlipFill;
	public UILabel label_health;

	private FillInfo m_Fill1;
	private FillInfo m_Fill2;

	void Awake()
	{
		m_Fill1 = new FillInfo(fill0);
		m_Fill2 = new FillInfo(fill1);
	}
	
	void Update()
	{
		float fDT = Time.deltaTime;

		if(m_Fill1.bGoToPercent)
			m_Fill1.vUpdateGoTo(fDT);
		else
			m_Fill1.vUpdateLerp(fDT);

		if(m_Fill2.bGoToPercent)
			m_Fill2.vUpdateGoTo(fDT);
		else
			m_Fill2.vUpdateLerp(fDT);
	}

	public void vStartUpdate(float fSpeed = 0.5f)
	{
		if(m_bFlipFill)
		{
            // spriteMatchFill makes the trailing fill re-read the lead's value every frame, so it
            // keeps chasing while the lead still moves. The link is cleared on arrival.
            m_Fill2.vSetTargetPercent(m_Fill1.GetFill(), fSpeed, false);
			m_Fill2.spriteMatchFill = m_Fill1;
		}
		else
		{
			m_Fill1.vSetTargetPercent(m_Fill2.GetFill(), fSpeed, false);
			m_Fill1.spriteMatchFill = m_Fill2;
		}
	}

	public void vSetPercent(float fPercent)
	{
		if(m_bFlipFill)
			m_Fill1.vSetTargetPercent(fPercent, 0.5f, false);
		else
			m_Fill2.vSetTargetPercent(fPercent, 0.5f, false);
	}

	public void vSnapPercent(float fPercent)
	{
		// Zero time sets both fills at once and marks them complete. With bLerp true and a zero
		// total, neither update mode then moves them.
		m_Fill1.vSetTargetPercent(fPercent, 0f, true);
		m_Fill2.vSetTargetPercent(fPercent, 0f, true);
	}

	public void vSetPanelFade(float fFade)
	{
		// Only the fill sprites fade; the backgrounds keep their alpha.
		m_Fill1.sprite.alpha = fFade;
		m_Fill2.sprite.alpha = fFade;
	}

	public bool bTransitionComplete()
	{
		return m_Fill1.bTransitionComplete() && m_Fill2.bTransitionComplete();
	}

    public void ScaleWidth(float fScale)
    {
        if (secondaryBackground != null)
        {
            // Each width is scaled and truncated to int.
            secondaryBackground.width = (int)(secondaryBackground.width * fScale);
        }
        if (fill0 != null)
        {
            fill0.width = (int)(fill0.width * fScale);
        }
        if (fill1 != null)
        {
            fill1.width = (int)(fill1.width * fScale);
        }
        if (background != null)
        {
            // The background is sized from fill1's new width plus 60 rather than scaled. For
            // example, fill1 at 200 scaled by 1.5 becomes 300, and the background becomes 360.
            background.width = fill1.width + 60;
        }
    }

    /// <summary>
    /// Animation state for one fill sprite. Go-to mode (bGoToPercent) moves at a fixed speed; lerp
    /// mode (fTransitionTimeTotal above 0) runs over a fixed duration.
    /// </summary>
    private class FillInfo
    {
        public float fTransitionTimer;
        public float fTransitionTimeTotal;
        public float fStartPercent;
        public float fTargetPercent;
        public UISprite sprite;
        public FillInfo spriteMatchFill;
        public bool bGoToPercent;
        public bool bComplete;
        /// <summary>
        /// Fill units per second in go-to mode, taken directly from the transition-time argument of
        /// vSetTargetPercent.
        /// </summary>
        public float fGoToSpeed;
        UIProgressBar progBar;

        public FillInfo(UISprite theSprite)
        {
            sprite = theSprite;
            progBar  = sprite.gameObject.GetComponent<UIProgressBar>();
        }

        public float GetFill()
        {
            if (progBar != null)
            {
                return progBar.value;
            }
            // Without a UIProgressBar on the sprite's object, the sprite's own fillAmount holds
            // the value.
            return sprite.fillAmount;
        }

        public void SetFill(float fAmount)
        {
            if (progBar != null)
            {
                progBar.value = fAmount;
            }
            else
            {
                sprite.fillAmount = fAmount;
            }
            // A fill at or below zero deactivates its GameObject, and any positive value
            // reactivates it.
            if (fAmount <= 0)
            {
                sprite.gameObject.SetActive(false);
            }
            else
            {
                sprite.gameObject.SetActive(true);
            }
        }

        public void vUpdateLerp(float fTimeDiff)
        {
            if (fTransitionTimeTotal > 0.0f)
            {
                fTransitionTimer += fTimeDiff;
                if (spriteMatchFill != null)
                    fTargetPercent = spriteMatchFill.GetFill();
                float fPercent = fTransitionTimer / fTransitionTimeTotal;
                // Linear interpolation from start to target: a start of 0.2, target 0.8, total 0.5
                // s and timer 0.25 s give 0.5.
                float fCurPercent = fStartPercent + fPercent * (fTargetPercent - fStartPercent);

                if (fPercent >= 1.0f)
                {
                    fPercent = 1.0f;
                    fTransitionTimeTotal = 0.0f;
                    spriteMatchFill = null;
                    bComplete = true;
                }
                SetFill(fCurPercent);
            }
        }

        public void vUpdateGoTo(float fTimeDiff)
        {
            if(bGoToPercent)
            {
                float fCurPercent = GetFill();
                if(spriteMatchFill != null)
                    fTargetPercent = spriteMatchFill.GetFill();

                if(fCurPercent < fTargetPercent)
                {
                    // The fill steps toward the target at fGoToSpeed and is clamped so it never
                    // passes the target. Reaching the target, or already being equal, ends the
                    // mode, drops the link and marks it complete.
                    fCurPercent += fTimeDiff * fGoToSpeed;
                    if(fCurPercent >= fTargetPercent)
                    {
                        fCurPercent = fTargetPercent;
                        bGoToPercent = false;
						spriteMatchFill = null;
                        bComplete = true;
                    }
                }
                else if(fCurPercent > fTargetPercent)
                {
                    fCurPercent -= fTimeDiff * fGoToSpeed;
                    if(fCurPercent <= fTargetPercent)
                    {
                        fCurPercent = fTargetPercent;
                        bGoToPercent = false;
						spriteMatchFill = null;
                        bComplete = true;
                    }
                }
                else
                {
                    bGoToPercent = false;
					spriteMatchFill = null;
                    bComplete = true;
                }
                SetFill(fCurPercent);
            }
        }

        public void vSetTargetPercent(float fPercent, float fTransitionTime, bool bLerp)
        {
            // bComplete only becomes false when the time is positive; a zero time applies the
            // value at once.
            if(fTransitionTime > 0.0f)
            {
                fStartPercent = GetFill();
                fTargetPercent = fPercent;
                fTransitionTimeTotal = fTransitionTime;
                bComplete = false;
                fGoToSpeed = fTransitionTime;
            }
            else
            {
                SetFill(fPercent);
                fStartPercent = GetFill();
                fTargetPercent = fPercent;
                fTransitionTimeTotal = 0.0f;
                fGoToSpeed = 0.0f;
                bComplete = true;
            }
            // The mode flag decides which of the two updates Update runs. Go-to mode zeroes
            // fTransitionTimeTotal so vUpdateLerp stays idle.
            if(bLerp)
            {
                bGoToPercent = false;
                fTransitionTimeTotal = fTransitionTime;
            }
            else
            {
                bGoToPercent = true;
                fTransitionTimeTotal = 0.0f;
            }
        }

        public bool bTransitionComplete()
        {
            return bComplete;
        }
    }
}
