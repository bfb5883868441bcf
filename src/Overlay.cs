/*
 * Immediate-mode GUI overlay that draws a full-screen black fade and a list of timed debug
 * messages. Update moves the current fade level toward a target set by vSetTargetScreenFade, and
 * OnGUI draws both layers only on Repaint events. Start builds the black texture and begins a 2
 * second fade from the initial 0.25 down to clear. Other code reaches the overlay through the
 * cached static instance property.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Overlay : MonoBehaviour 
{
	//debug message class
	private class CDebugMessage {
		public string m_szText;
		public float m_fDisplayTime;

		public CDebugMessage(string szText, float fDisplayTime) {
			m_szText = szText;
			m_fDisplayTime = fDisplayTime;
		}
	};

	const int	c_nHud_X = 10;
	const int	c_nHud_Y = 10;

	/// <summary>
	/// Holds CDebugMessage items in insertion order; each is drawn on every repaint until its
	/// remaining time drops to zero.
	/// </summary>
	private ArrayList 		m_aGUITextMessages = new ArrayList();
	
	const int knMaxErrors = 10;
	const int knMaxMessages = 20;
	
	private float			m_fOldPercent = 0.0f;
	private float			m_fCurrentPercent = 0.0f;
	
	private float			m_fDelay = 0.0f;
	
	/// <summary>
	/// Current alpha of the black layer, from 0 (clear) to 1 (black).
	/// </summary>
	float				m_fScreenFade = 0.25f;
	Texture2D			m_screenfadeTexture;
	bool				m_bRenderHUD = true;
	
	/// <summary>
	/// Length of the running fade; zero means no fade is in progress.
	/// </summary>
	float				m_fScreenFadeTime;
	float				m_fScreenFadeTimer;
	float				m_fStartFade;
	float				m_fTargetFade;
	
	void Start()
	{
		// An opaque black texture; vDrawScreenFade controls how much of it shows through the
		// GUI.color alpha.
		m_screenfadeTexture = new Texture2D(8, 8, TextureFormat.ARGB32, false);
		Color[] pix = m_screenfadeTexture.GetPixels();
		for(int y = 0; y < pix.Length; y++)
		{
			pix[y].a = 1.0f;
			pix[y].r = 0.0f;
			pix[y].g = 0.0f;
			pix[y].b = 0.0f;
		}
		m_screenfadeTexture.SetPixels(pix);
		m_screenfadeTexture.Apply(false);
		
		vScreenFadeIn(2.0f);
	}
	
	public void vRenderHUD(bool bRenderHUD)
	{
		m_bRenderHUD = bRenderHUD;
	}
	
	public void Update()
	{
		float dt =  Time.deltaTime;
		
		if (m_fScreenFadeTime > 0.0f)
		{
			m_fScreenFadeTimer += dt;
			
			// Linear interpolation: fading out from 0.25 to 1 over 1 s gives 0.25 + 0.75 * 0.5 =
			// 0.625 at 0.5 s.
			float fPercent = m_fScreenFadeTimer / m_fScreenFadeTime;
			
			if (fPercent >= 1.0f)
			{
				fPercent = 1.0f;
				// Clearing the time ends the fade, and bIsScreenFading then returns false.
				m_fScreenFadeTime = 0.0f;
			}
			m_fScreenFade = m_fStartFade + ((m_fTargetFade - m_fStartFade) * fPercent);
		}
	}
	
	public bool bIsScreenFading()
	{
		return m_fScreenFadeTime != 0.0f;
	}
	
	public void vScreenFadeIn(float fFadeInTime)
	{
		vSetTargetScreenFade(0.0f, fFadeInTime);
	}
	
	public void vScreenFadeOut(float fFadeOutTime)
	{
		vSetTargetScreenFade(1.0f, fFadeOutTime);
	}
	
	public void vSetTargetScreenFade(float fTargetFade, float fFadeTime)
	{
		m_fScreenFadeTime = fFadeTime;
		m_fScreenFadeTimer = 0.0f;
		
		// A positive time interpolates from the current level; zero or less jumps to the target at
		// once.
		if (fFadeTime > 0.0f)
		{
			m_fStartFade = m_fScreenFade;
			m_fTargetFade = fTargetFade;
		}
		else 
		{
			m_fScreenFade = fTargetFade;
			m_fTargetFade = m_fScreenFade;
		}
		
		// Being at the target already means no fade runs.
		if (m_fTargetFade == m_fScreenFade)
		{
			m_fScreenFadeTime = 0.0f;	
		}
	}
	
	public void OnGUI()
	{
		// OnGUI runs several times per frame; drawing and counting down messages only on Repaint
		// keeps each countdown to once per repaint.
		if (Event.current.type == EventType.Repaint)
		{
			if (m_bRenderHUD)
			{
			}
			vDrawScreenFade();
			displayDebugMessages();
		}
	}
	
	private void vDrawScreenFade()
	{
		if (m_fScreenFade > 0.0f)
		{
			Color col = GUI.color;
			col.a = m_fScreenFade;
			
			GUI.color = col;
			GUI.depth = -100;
			
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_screenfadeTexture);
		}
	}
	
	public void	vSetPlayer(GameObject pActivePlayer)
	{
	}
	
	/// <summary>
	/// With the default display time of zero, the message shows for a single repaint.
	/// </summary>
	public void DebugMessage(string szMessage, float fDisplayTime = 0.0f)
	{
		m_aGUITextMessages.Add(new CDebugMessage(szMessage, fDisplayTime));
	}

	
	private void displayDebugMessages()
	{
		// Messages start at 65% of screen width, 20 pixels apart, in black; after 31 in a column
		// the next column begins 150 pixels to the right.
		float startX = (Screen.width - Screen.width*0.35f);
		float startY = 20;
		const float lineHeight = 20;
		Rect labelPosition = new Rect(startX, startY, Screen.width, 20);
		Color oldColor = GUI.color;
		GUI.color = new Color(0.0f, 0.0f, 0.0f);
		ArrayList expiredMessages = new ArrayList();
		int column = 0;
		foreach(CDebugMessage aMessage in m_aGUITextMessages)
		{
			if (column == 31)
			{
				column = 0;
				labelPosition.x += 150;
				labelPosition.y = startY;
			}
			GUI.Label (labelPosition, aMessage.m_szText);
			labelPosition.y += lineHeight;
			aMessage.m_fDisplayTime -= Time.deltaTime;
			if (aMessage.m_fDisplayTime <= 0.0f){
				expiredMessages.Add(aMessage);
			}
			column++;
		}
		
		// Expired messages are removed after the loop because an ArrayList cannot change while
		// foreach enumerates it.
		foreach(CDebugMessage aMessage in expiredMessages)
		{
			m_aGUITextMessages.Remove(aMessage);
		}
		GUI.color = oldColor;
	}
	
	private static Overlay s_Instance = null;
	/// <summary>
	/// Searches the scene on first use and whenever the cached reference compares equal to null;
	/// returns null if no Overlay exists.
	/// </summary>
	public static Overlay instance
	{
		get 
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Overlay)) as Overlay;
			}
			return s_Instance; 
		}
	}
}
