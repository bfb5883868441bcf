/*
 * Turns Unity button, key and axis input into per-frame bitmasks of held, just-pressed and
 * just-released controls, one bit per EControl value. Update copies last frame's masks, clears the
 * current ones, then reads each control's mapping and sets bits by comparing against the previous
 * frame. Start must run before Update or vSetCtrlMap, because it creates the SControlMap objects
 * the array starts without. Static flags for player input and pause are shared by all instances
 * and gate the whole read. Other code reaches the component through getInput, which finds it on a
 * named GameObject and caches it.
 */
using UnityEngine;

/****************************************************************************/
public class InputManager : MonoBehaviour
{    
/*--------------------------------------------------------------------------*/
	private int         m_mButtonPressed;
    /// <summary>
    /// Bit i of each mask belongs to control i; the Last masks hold the previous frame's values and
    /// exist only to detect edges.
    /// </summary>
    private int         m_mButtonHeld;
    private int         m_mButtonReleased;
    private int         m_mLastButtonPressed;
    private int         m_mLastButtonHeld;
/*--------------------------------------------------------------------------*/
    public enum EControl
    {
        /// <summary>
        /// nControlCount sizes the map array and bounds every loop, so new controls go before it;
        /// each value is used as a shift on an int mask.
        /// </summary>
        invalid = -1,
        Activate = 0,
        nControlCount = 1
    }
    /// <summary>
    /// Mapping for one control: read as an axis, as a specific KeyCode, or as a named Unity button,
    /// with the latest value kept in m_fAxis.
    /// </summary>
    public class SControlMap
    {
        public KeyCode      m_eKeyCode;
        public string       m_szUnityCtrlName;
        public bool         m_bIsAxis;
        public float        m_fAxis;

        public SControlMap()
        {
        }
        public void vSetup(string szUnityCtrlName, bool bIsAxis, KeyCode eKeyCode)
        {
            m_szUnityCtrlName = szUnityCtrlName;
            m_bIsAxis         = bIsAxis;
            m_eKeyCode        = eKeyCode;
        }
    }
/*--------------------------------------------------------------------------*/
    private SControlMap[]  m_aCtrlMap      = new SControlMap[(int)EControl.nControlCount];
    /// <summary>
    /// Static, so every instance and every caller sees the same enable flag.
    /// </summary>
    static private bool    m_bPlayerInputEnabled = true;
    private static InputManager s_InputComponent;
	private static GameObject   s_InputObject;
	private static bool    m_bGamePaused = false;
	
   
/*--------------------------------------------------------------------------*/
    static public InputManager getInput()
	{
		// The component and its GameObject are looked up once by name and then reused from the
		// static fields.
		if(s_InputComponent == null)
			s_InputComponent = (InputManager)getInputObject().GetComponent(typeof(InputManager));
		return s_InputComponent;
	}
	
	static public GameObject getInputObject()
	{
		if(s_InputObject == null)
			s_InputObject = GameObject.Find("GameSystemObject");
		return s_InputObject;
	}
/*--------------------------------------------------------------------------*/	
	static public void enablePlayerInput(bool bEnable)
	{
	    m_bPlayerInputEnabled = bEnable;
	}
	
	static public void gamePaused(bool bPaused)
	{
		m_bGamePaused = bPaused;
	}
	
    static public bool bIsPlayerInputEnabled()
    {
        // Input counts as enabled only when nothing has disabled it and the game is not paused.
        return m_bPlayerInputEnabled && m_bGamePaused == false;
    }
/*--------------------------------------------------------------------------*/
    void    vSetCtrlMap(EControl eCtrl, string szUnityName, bool bAxis, KeyCode eKeyCode)
    {
        m_aCtrlMap[(int)eCtrl].vSetup(szUnityName, bAxis, eKeyCode);
    }
/*--------------------------------------------------------------------------*/
    public bool bTouchOn()
    {
        // Always reports no touch, and vecScreenTouchPos always returns the origin.
        return false;
    }
    public Vector3 vecScreenTouchPos()
    {
        return new Vector3(0, 0, 0);
    }    
/*--------------------------------------------------------------------------*/
    void Start()
    {
        // Make the real objects.
        for (int i = 0; i < m_aCtrlMap.Length; ++i)
        {
            m_aCtrlMap[i] = new SControlMap();
        }
        // Activate has no KeyCode and is not an axis, so Update reads it through
        // GetButton("Activate").
        vSetCtrlMap(EControl.Activate , "Activate" , false, KeyCode.None);
    }

    /**********************************************************************/
    void Update()
    {
        // Save the last frame's value.
        m_mLastButtonPressed = m_mButtonPressed;
        // The copies must come before the masks are zeroed below, or the edge tests would compare
        // against an empty previous frame.
        m_mLastButtonHeld = m_mButtonHeld;

        // Update the players state.
        m_mButtonPressed = 0;
        m_mButtonReleased = 0;
        m_mButtonHeld = 0; 

        if (bIsPlayerInputEnabled())
        {
            for (int i = 0; i < m_aCtrlMap.Length; ++i)
            {
                int iMask = 1 << i;

                // Checked in this order: axis first, then a KeyCode other than None, then the
                // named button.
                if(m_aCtrlMap[i].m_bIsAxis)
                {
                    m_aCtrlMap[i].m_fAxis = UnityEngine.Input.GetAxis(m_aCtrlMap[i].m_szUnityCtrlName);
                }
                else if (m_aCtrlMap[i].m_eKeyCode != KeyCode.None)
                {
                    UnityEngine.Input.GetKey(m_aCtrlMap[i].m_eKeyCode);
                    // GetKeyDown is true only on the frame the key goes down, so a KeyCode control
                    // is nonzero for that single frame.
                    if (UnityEngine.Input.GetKeyDown(m_aCtrlMap[i].m_eKeyCode))
                        m_aCtrlMap[i].m_fAxis = 1.0f;
                    else
                        m_aCtrlMap[i].m_fAxis = 0.0f;
                }
                else if(UnityEngine.Input.GetButton(m_aCtrlMap[i].m_szUnityCtrlName))
                {
                    m_aCtrlMap[i].m_fAxis = 1.0f;
                }
                else
                {
                    m_aCtrlMap[i].m_fAxis = 0.0f;
                }

                // Trace for Activate: frame 1 button down sets held 1 and pressed 1; frame 2 still
                // down sets held only; frame 3 up sets released, since the last held bit was 1.
                if (m_aCtrlMap[i].m_fAxis != 0)
                {
                    m_mButtonHeld |= iMask;
                    if ((m_mLastButtonHeld & iMask) == 0)
                    {
                        m_mButtonPressed |= iMask;
                    }
                }
                else if ((m_mLastButtonPressed & iMask) != 0 || (m_mLastButtonHeld & iMask) != 0)
                {
                    // A release is reported only on the first frame after the control was held or
                    // pressed.
                    m_mButtonReleased |= iMask;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_aCtrlMap.Length; ++i)
            {
                // No bits are set here because the masks were already zeroed, so disabling input
                // also suppresses release events.
                m_aCtrlMap[i].m_fAxis = 0.0f;
            }
        }
    }

    /**********************************************************************/
    public float    fGetAxis(EControl eCtrl)
    {
        return m_aCtrlMap[(int)eCtrl].m_fAxis;
    }
    /**********************************************************************/
    public bool  bCtrlJustPressed(EControl eCtrl)
    {
        // Shift binds tighter than &, so this tests the control's own bit.
        return (m_mButtonPressed & 1 << (int)eCtrl) != 0;
    }
    /**********************************************************************/
    public bool  bCtrlJustReleased(EControl eCtrl)
    {
        return (m_mButtonReleased & 1 << (int)eCtrl) != 0;
    }
    /**********************************************************************/
    public bool  bCtrlPressed(EControl eCtrl)
    {
        return (m_mButtonHeld & 1 << (int)eCtrl) != 0;
    }    
    /**********************************************************************/
    public void clearCtrl(EControl eCtrl)
    {
        // Clears the control in all three masks until the next Update. Because the held bit is
        // gone, the next frame treats a still-held control as newly pressed and reports no
        // release.
        m_mButtonHeld     &= ~(1 << (((int)eCtrl) & 0x1F));
        m_mButtonPressed  &= ~(1 << (((int)eCtrl) & 0x1F));
        m_mButtonReleased &= ~(1 << (((int)eCtrl) & 0x1F));
    }
}
