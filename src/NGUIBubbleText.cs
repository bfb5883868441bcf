/*
 * Floating text label that rises at a constant speed, stays fully shown for a lifetime, then fades
 * its alpha to zero and destroys its own GameObject. init must run first, because it fetches the
 * child UILabel the other methods write to and sets the start position, timings and text.
 * LateUpdate drives both phases with one elapsed timer, reset to zero when the fade begins, and
 * rewrites the local position every frame.
 */
using UnityEngine;

public class NGUIBubbleText : MonoBehaviour
{
	float m_fElapsedTime;
	/// <summary>
	/// Seconds before fading starts; zero or less means the label never fades and is never
	/// destroyed.
	/// </summary>
	float m_fLifeTime;
	float m_fFadeOutTime;
	float m_fSpeed = 1.0f;

	float m_fOffsetY = 0.01f;
	
	/// <summary>
	/// Alpha the fade starts from, captured when the lifetime ends, so an alpha set earlier through
	/// vSetFade fades from that value.
	/// </summary>
	float m_fStartFade = 1.0f;
	Vector3 m_vecWorldPos = new Vector3();

	Color m_Color = new Color(1.0f,1.0f,1.0f,1.0f);
	public UILabel m_label;

	Transform m_attachTo;
	bool m_bFadeOut;

	public NGUIBubbleText() {}
	public void init(Transform parentTransform, string szText, float fOffsetY, float fLifeTime, float fSpeed, float fFadeOutTime)
	{
		m_label = GetComponentInChildren<UILabel>();

		m_fOffsetY = fOffsetY;

		// Start point is (0, fOffsetY, -100) relative to the parent; LateUpdate writes it to
		// localPosition, not to the world position.
		m_vecWorldPos.x = 0;
		m_vecWorldPos.y = 0;
		m_vecWorldPos.z = -100.0f;

		m_vecWorldPos.y += fOffsetY;

		m_fElapsedTime = 0;
		m_fLifeTime = fLifeTime;
		m_fSpeed = fSpeed;
		m_fFadeOutTime = fFadeOutTime;

		m_label.text = szText;

		m_attachTo = null;

	}

	public void Show(bool bShow) 
	{
		m_label.enabled = bShow;
	}

	public void vSetFade(float fFade) 
	{
		m_Color.a = fFade;
		m_label.color = m_Color;
	}
	public void vSetFontColor(float r, float g, float b)
	{
			m_Color.r = r;
			m_Color.g = g;
			m_Color.b = b;

		m_label.color = m_Color;
	}
	public void vSetFontSize(int nFontSize)
	{
	}

	public void vAttachTo(Transform attachTo)
	{
		m_attachTo = attachTo;
	}
	public void vSetText(string szText)
	{
		m_label.text = szText;
	}

	public void LateUpdate() {

		if (m_bFadeOut)
		{
			if (m_fFadeOutTime > 0.0f)
			{
				// With a 1 s fade and 0.25 s elapsed, alpha becomes 0.75 of the start alpha;
				// destruction comes on the first frame after elapsed reaches the fade time.
				if (m_fElapsedTime < m_fFadeOutTime) 
				{
					m_fElapsedTime += Time.deltaTime;
					float fTestFade = m_fElapsedTime / m_fFadeOutTime;
						
					if (fTestFade > 1.0f) 
					{
						fTestFade = 1.0f;
					}
					else if (fTestFade < 0) 
					{
						fTestFade = 0;
					}

					vSetFade ( Mathf.Lerp(m_fStartFade, 0.0f, fTestFade) );
				}
				else 
				{
					Destroy(this.gameObject);
					return;
				}
				
			}
			else {
				// A fade time of zero or less destroys the label on the first frame of the fade
				// phase.
				Destroy(this.gameObject);
				return;
			}
		}
		else {
			if (m_fLifeTime > 0.0f) 
			{
				m_fElapsedTime += Time.deltaTime;
				if (m_fElapsedTime >= m_fLifeTime)
				{
					// Elapsed is reset so the same counter then measures the fade.
					m_bFadeOut = true;
					m_fElapsedTime = 0.0f;
					m_fStartFade = m_Color.a;
				}
			}
		}
		// The rise continues while fading; at the spawner's default speed of 480, 0.5 s moves the
		// label 240 units.
		m_vecWorldPos.y += m_fSpeed * Time.deltaTime;

		transform.localPosition = m_vecWorldPos;
	}
}
