/*
 * Unity component whose virtual OnBegin and OnEnd hooks are empty for subclasses to override.
 */
using UnityEngine;

public class TutorialStep : MonoBehaviour {
	private UIPanel m_panel;
	private UIButton m_button;
	private UILabel m_label;
	
	
	void Start () {

	}
	
	void Update () {

	
	}
	
	public virtual void OnBegin(){
		
	}
	
	public virtual void OnEnd(){
		
	}
}
