/*
 * Shows a count on a label and badge background; a count of zero blanks the label and hides the
 * background, any other count shows both. Missing references are skipped.
 */
using UnityEngine;

public class ShowFacebookMailCount : MonoBehaviour {

	public UILabel lblCount;
	public UISprite background;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetMailCount(int count)
	{
		if(lblCount)
		{
			lblCount.text = (count == 0) ? string.Empty : count.ToString();
		}
		if(background)
		{
			if(count == 0)
			{
				NGUITools.SetActive(background.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(background.gameObject, true);
			}
		}
	}
}
