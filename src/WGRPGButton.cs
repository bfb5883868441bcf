/*
 * Drives a button that fades and scales in and out through four states: disabled, intro, idle and
 * outro. vEnableButton starts a half-second transition of label alpha and transform scale. Update
 * advances both each frame, and when both finish the state settles to idle or disabled. The
 * collider is on only from the end of the intro to the start of the outro. OnClick forwards its
 * message only while idle, so clicks during a fade are dropped.
 */
using UnityEngine;

public class WGRPGButton : MonoBehaviour {

    private UISprite m_BtnSprite;
    private UILabel m_BtnLabel;

    public AudioClip audioClip_Click;
    public float volume = 1f;
    public float pitch = 1f;

    public GameObject messageReceiver;
    public string OnClickMessage;

    private Vector3 m_vecOriginalScale;
    private float m_vecOriginalAlpa;

    public float initialAlpah;

    public UILabel RoundNumberLabel;

    enum EBtnState
    {
        eIntro,
        eIdle,
        eOuttro,
        eDisabled
    }

    /// <summary>
    /// Because the button starts disabled, the first vEnableButton(true) is what shows it.
    /// </summary>
    private EBtnState m_eState = EBtnState.eDisabled;
    public float activeScaleX = 1f;
    public float activeScaleY = 1f;

    /// <summary>
    /// Eases one float from a start value to a target over a fixed time, advancing by
    /// Time.deltaTime on each fUpdate call.
    /// </summary>
    private class CFloatTransition
    {
        private float m_fTotalTime;
        private float m_fTimer;
        private float m_fStartValue;
        private float m_fTargetValue;

        public void vSetTarget( float fCurrentValue, float fTarget, float fTransitionTime )
        {
            m_fTotalTime    =      fTransitionTime;
            m_fTimer        =      0.0f;
            m_fStartValue   =      fCurrentValue;

            // A zero or negative time makes the target equal the start, so the value stays where
            // it is.
            if( m_fTotalTime > 0.0f )
            {
                m_fTargetValue  =   fTarget;
            }
            else
            {
                m_fTargetValue  =   fCurrentValue;
            }
        }

        public float fUpdate()
        {
            float fValue;

            if( m_fTotalTime > 0.0f )
            {
                m_fTimer           +=  Time.deltaTime;

                float   fTF        =   m_fTimer / m_fTotalTime;

                if( fTF > 1.0f )
                {
                    // Past the end, time is clamped and total time is set to zero, which is what
                    // bIsComplete checks. Later calls then return the target directly.
                    fTF     =   1.0f;
                    m_fTotalTime    =   0.0f;
                }
                else
                    if( fTF < 0.0f )
                    {
                        fTF     =   0.0f;
                    }


		        // This is the smoothstep curve 3t² − 2t³. At t 0.25 it gives 0.15625, at 0.5 it
		        // gives 0.5 and at 1 it gives 1, so motion is slow at both ends.
		        float   fTF2    =   3 * fTF * fTF - 2 * fTF * fTF * fTF;  // acceleration followed by deceleration

		        if( fTF2 > 1.0f )
			        fTF2 = 1.0f;
		        else
			        if( fTF2 < 0.0f )
				        fTF2 = 0.0f;


                fValue  =       m_fStartValue + ( m_fTargetValue - m_fStartValue ) * fTF2;

            }
            else
            {
                fValue                  =   m_fTargetValue;
            }

            return fValue;
        }

        public bool bIsComplete()
        {
            return  ( m_fTotalTime == 0.0f );
        }
    }

    /// <summary>
    /// Uses the same timing and curve as CFloatTransition, applied to a Vector3.
    /// </summary>
    private class CVector3Transition
    {
        private float                   m_fTotalTime;
        private float                   m_fTimer;
        private Vector3                 m_vecStartValue;
        private Vector3                 m_vecTargetValue;

        public void vSetTarget( Vector3 vecCurrentValue, Vector3 vecTarget, float fTransitionTime )
        {
            m_fTotalTime    =      fTransitionTime;
            m_fTimer        =      0.0f;
            m_vecStartValue =      vecCurrentValue;
          
            if( m_fTotalTime > 0.0f )
            {
                m_vecTargetValue    =   vecTarget;
            }
            else
            {
                m_vecTargetValue    =   vecCurrentValue;
            }
        }

        public Vector3  vecUpdate()
        {
            Vector3 vecValue;

            if( m_fTotalTime > 0.0f )
            {
                m_fTimer           +=  Time.deltaTime;

                float fTF          =   m_fTimer / m_fTotalTime;

                if( fTF > 1.0f )
                {
                    fTF               =   1.0f;
                    m_fTotalTime      =   0.0f;
                }
                else
                    if( fTF < 0.0f )
                    {
                        fTF     =   0.0f;
                    }


		        float fTF2          =   3 * fTF * fTF - 2 * fTF * fTF * fTF;

		        if( fTF2 > 1.0f )
			        fTF2                =   1.0f;
		        else
			        if( fTF2 < 0.0f )
				        fTF2            =   0.0f;


                vecValue            =   Vector3.Lerp( m_vecStartValue, m_vecTargetValue, fTF2 );

                // Only x and y move; z keeps the start value throughout the transition.
                vecValue.z          =   m_vecStartValue.z;

            }
            else
            {
                vecValue            =   m_vecTargetValue;
            }

            return vecValue;
        }

        public bool bIsComplete()
        {
            return  ( m_fTotalTime == 0.0f );
        }
    }

    /// <summary>
    /// Intro and outro share these two transitions. Each vEnableButton call restarts them from the
    /// current values, so reversing mid-fade carries on from where the fade had reached.
    /// </summary>
    CFloatTransition    m_alpahTransform    =   new CFloatTransition();
    CVector3Transition  m_scaleTransform    =   new CVector3Transition();

    void Awake()
    {
        // A UISprite and a UILabel are expected among the children. The sprite copies the label's
        // alpha each frame.
        m_BtnSprite = GetComponentInChildren<UISprite>();
        m_BtnLabel = GetComponentInChildren<UILabel>();

        // The outro shrinks the button back to this load-time scale.
        m_vecOriginalScale = this.transform.localScale;

        m_vecOriginalAlpa = initialAlpah;

        m_BtnLabel.alpha = initialAlpah;
        m_BtnSprite.color = new Color(m_BtnSprite.color.r, m_BtnSprite.color.g, m_BtnSprite.color.b, m_BtnLabel.alpha);
    }

    void OnClick()
    {
        Debug.Log("OnClick");
        // Clicks outside the idle state play no sound and send no message.
        if (m_eState == EBtnState.eIdle)
        {
            NGUITools.PlaySound(this.audioClip_Click, this.volume, this.pitch);

            if (messageReceiver != null && OnClickMessage != null)
            {
                messageReceiver.SendMessage(OnClickMessage);
            }
        }

    }
    public void vEnableButton(bool bEnable)
    {
        if (bEnable)
        {
            // Enabling during an outro turns it back into an intro from the current alpha and
            // scale. Enabling an idle or intro button changes nothing.
            if (m_eState == EBtnState.eDisabled || m_eState == EBtnState.eOuttro)
            {
                m_eState = EBtnState.eIntro;
                this.gameObject.active = true;
                m_alpahTransform.vSetTarget(m_BtnLabel.alpha, 1.0f, 0.5f);
                m_scaleTransform.vSetTarget(this.transform.localScale, new Vector3(activeScaleX, activeScaleY, m_vecOriginalScale.y), 0.5f);

                // The label is overwritten with the next round number; for example, 4 rounds
                // played shows "Round 5".
                m_BtnLabel.text = "Round " + (SaveGameData.m_nRoundsPlayed + 1).ToString();
            }
        }
        else
        {
            if (m_eState == EBtnState.eIdle || m_eState == EBtnState.eIntro)
            {
                m_eState = EBtnState.eOuttro;
                m_alpahTransform.vSetTarget(m_BtnLabel.alpha, 0.0f, 0.5f);
                m_scaleTransform.vSetTarget(this.transform.localScale, m_vecOriginalScale, 0.5f);
                // The collider goes off at once, before the fade starts.
                this.GetComponent<Collider>().enabled = false;
            }
        }
    }

	void Update () 
    {
        

        switch (m_eState)
        {
            case EBtnState.eIntro:
                m_BtnLabel.alpha = m_alpahTransform.fUpdate();
                this.transform.localScale = m_scaleTransform.vecUpdate();
                m_BtnSprite.color = new Color(m_BtnSprite.color.r, m_BtnSprite.color.g, m_BtnSprite.color.b, m_BtnLabel.alpha);


                // The state changes only after both alpha and scale have finished.
                if (m_alpahTransform.bIsComplete() && m_scaleTransform.bIsComplete())
                {
                    m_eState = EBtnState.eIdle;
                    this.GetComponent<Collider>().enabled = true;
                    Debug.Log("Enable collider");
                }
                break;
            case EBtnState.eIdle:
                break;
            case EBtnState.eOuttro:
                m_BtnLabel.alpha = m_alpahTransform.fUpdate();
                this.transform.localScale = m_scaleTransform.vecUpdate();
                m_BtnSprite.color = new Color(m_BtnSprite.color.r, m_BtnSprite.color.g, m_BtnSprite.color.b, m_BtnLabel.alpha);


                if (m_alpahTransform.bIsComplete() && m_scaleTransform.bIsComplete())
                {
                    m_eState = EBtnState.eDisabled;
                    // Deactivating the object at the end of the outro stops Update until the
                    // button is enabled again.
                    this.gameObject.active = false;
                }
                break;
            case EBtnState.eDisabled:
                break;
        }
        
	}
}
