/*
 * Shows a floating text label through a GUIText, keeps it for a set lifetime, then fades its alpha
 * to zero and destroys its own GameObject. createNew builds the GameObject under a parent, adds
 * the GUIText and this component, and configures it through init. LateUpdate then advances the
 * lifetime and fade timers, follows an attached transform if one is set, and copies the stored
 * text into the GUIText each frame. The colour and fade setters both write the shared m_Color, so
 * changing the RGB keeps the current alpha and changing the alpha keeps the RGB.
 */
using UnityEngine;

public class BubbleText : MonoBehaviour {
	
	float m_fSpeed = 0.01f;
	/// <summary>
	/// Used twice: first it counts the lifetime, then LateUpdate resets it to 0 and it counts the
	/// fade.
	/// </summary>
	float m_fElapsedTime;
	float m_fLifeTime;
	float m_fFadeOutTime;
	float m_fOffsetY = 0.01f;
	
	Vector3 	m_vecWorldPos;
	Transform 	m_attachTo;
	Color		m_Color = new Color(1,1,1,1);
	string		m_szText;
		
	bool m_bFadeOut;
	
	/// <summary>
	/// Holds the alpha at the moment fading begins, so the fade starts from whatever vSetFade left
	/// rather than jumping to 1.
	/// </summary>
	float m_fStartFade = 1.0f;
	
	public static BubbleText createNew(Transform parentTransform, string szText, float fOffsetY = 2.0f, float fLifeTime = 3.0f, float fSpeed = 80.0f, float fFadeOutTime = 1.0f)
	{
		GameObject myObj = new GameObject();
		myObj.name = "BubbleText";
		myObj.transform.parent = parentTransform;
		// The GUIText must be added before init runs, because init sets its anchor and font size
		// through GetComponent.
		myObj.AddComponent<GUIText>();
		BubbleText bubbleText = myObj.AddComponent<BubbleText>();
		
		bubbleText.init(parentTransform, szText, fOffsetY, fLifeTime, fSpeed, fFadeOutTime);
		
		return bubbleText;
	}
	
	void init(Transform parentTransform, string szText, float fOffsetY, float fLifeTime, float fSpeed, float fFadeOutTime)
	{
		m_fOffsetY = fOffsetY;
		
		m_vecWorldPos.x = 0;
		m_vecWorldPos.y = 0;
		m_vecWorldPos.z = 0;
				
		m_vecWorldPos.y += fOffsetY;
		
		m_fElapsedTime = 0;
		m_fLifeTime = fLifeTime;
		m_fSpeed = fSpeed;
		m_szText = szText;
		
		m_fFadeOutTime = fFadeOutTime;
				
		GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		GetComponent<GUIText>().fontSize = 264;
		// Attachment is cleared here, so vAttachTo must be called after createNew for the bubble
		// to follow a transform.
		m_attachTo = null;
	}

	public void Show(bool bShow)
	{
		GetComponent<GUIText>().enabled = bShow;
	}
	
	public void vSetFade(float fFade)
	{
		m_Color.a = fFade;
		GetComponent<GUIText>().material.color = m_Color;
	}
	
	public void vSetFontColor(float r, float g, float b)
	{
		m_Color.r = r;
		m_Color.g = g;
		m_Color.b =	b;
		
		GetComponent<GUIText>().material.color = m_Color;
	}
	
	public void vSetFontSize(int nFontSize)
	{
		GetComponent<GUIText>().fontSize = nFontSize;
	}
	
	public void vAttachTo(Transform attachTo)
	{
		m_attachTo = attachTo;
	}
	
	public void vSetText(string szText)
	{
		m_szText = szText;
	}

	// Update is called once per frame
	public void LateUpdate () {
		
		if (m_bFadeOut)
		{
			// A fade time of zero or less skips the fade and destroys the object on the first
			// frame of the fade phase.
			if (m_fFadeOutTime > 0)
			{
				if (m_fElapsedTime < m_fFadeOutTime)
				{
					m_fElapsedTime += Time.deltaTime;

					// Example: with a 1 s fade, a starting alpha of 1 and 0.25 s elapsed, w is
					// 0.25 and the alpha becomes 0.75.
					float w = m_fElapsedTime / m_fFadeOutTime;
					if (w > 1)
					{
						w = 1;
					}
					else if (w < 0)
					{
						w = 0;
					}
					vSetFade (Mathf.Lerp(m_fStartFade, 0, w));
				}
				else
				{
					// Returning right after Destroy stops the rest of the frame from writing to a
					// component that is being removed.
					Destroy(this.gameObject);
					return;
				}
			}
			else
			{
				Destroy(this.gameObject);
				return;
			}	
		}
		else
		{
			// A lifetime of zero or less never starts the fade, so the bubble stays until
			// something else destroys it.
			if (m_fLifeTime > 0)
			{
				m_fElapsedTime += Time.deltaTime;
				if (m_fElapsedTime >= m_fLifeTime)
				{
					m_bFadeOut = true;
					m_fElapsedTime = 0;
					m_fStartFade = m_Color.a;
				}
			}
		}
		
		
		// The implicit bool test is also false for a Unity object that has been destroyed, so a
		// removed target stops the following.
		if (m_attachTo)
		{
			m_vecWorldPos = m_attachTo.position;		
			m_vecWorldPos.y += m_fOffsetY;
		}
		
		
		// The text is shown only while z is positive; otherwise the label is cleared to null.
		if (GetComponent<GUIText>().transform.position.z > 0)
		{			
			GetComponent<GUIText>().text = m_szText;
		}
		else
		{
			GetComponent<GUIText>().text = null;
		}
	}
}
