/*
 * Controls a fuse-like bar whose child named "Unlit" carries a spline mesh. setFill sets how far
 * along the path that mesh is drawn, and SetColor tints its material. BlinkToColor flickers
 * between the old and new tints for two seconds, then settles on the new one.
 */
using UnityEngine;

public class WordWick : MonoBehaviour
{
    private SplinePathMeshBuilder m_UnlitMeshBuilder;

    private float m_fBlinkTimer;
    private Color m_BlinkColor;
    private Color m_PreBlinkColor;

    void Start()
    {
        // If this child is missing, setFill does nothing, but SetColor and BlinkToColor need it to
        // exist.
        Transform unlitPart = this.transform.FindChild("Unlit");

        if( unlitPart != null)
        {
            m_UnlitMeshBuilder  =   unlitPart.gameObject.GetComponent<SplinePathMeshBuilder>();
        }
       
    }
    
    public void SetColor(Color c)
    {
        m_UnlitMeshBuilder.GetComponent<Renderer>().material.SetColor("_Color", c);
    }


    void Update()
    {
        if (m_fBlinkTimer > 0.0f)
        {
            m_fBlinkTimer -= Time.deltaTime;

            if (m_fBlinkTimer <= 0.0f)
            {
                SetColor(m_BlinkColor);
            }
            else
            {
                // The colour alternates every 0.1 seconds. A timer of 1.95 gives 19, which is odd,
                // so the old colour shows; 1.85 gives 18, which is even, so the new colour shows.
                int NormalOrNot = (int)(m_fBlinkTimer * 10f) % 2;

                if (NormalOrNot == 0)
	            {
                    SetColor(m_BlinkColor);
	            }
                else
                {
                    SetColor(m_PreBlinkColor);
                }
            }
            
        }
    }

    public void enableParts(bool bEnable)
    {
        Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();

        foreach (var r in renderers)
        {
            r.enabled = bEnable;
        }
    }

    public void BlinkToColor(Color newColor)
    {
        m_fBlinkTimer = 2f;
        m_BlinkColor = newColor;
        m_PreBlinkColor = m_UnlitMeshBuilder.GetComponent<Renderer>().material.GetColor("_Color");
        
    }

    public void setFill( float fPercent )
    {
        if(m_UnlitMeshBuilder != null)
        {
            m_UnlitMeshBuilder.ToTF     =   fPercent;
            m_UnlitMeshBuilder.Refresh();
        }
    }
}
