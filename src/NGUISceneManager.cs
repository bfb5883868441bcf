/*
 * Shows or hides up to three enemy-selection button sprites, addressed by ID or all together. Both
 * helpers skip a null sprite or label and switch the sprite's collider along with its look, so a
 * hidden or disabled button also stops taking input.
 */
using UnityEngine;

[AddComponentMenu("WGB Example Project/NGUI Scene Manager")]


public class NGUISceneManager : MonoBehaviour {

	public UISprite selectEnemy1;
	public UISprite selectEnemy2;
	public UISprite selectEnemy3;

	
	/// <summary>
	/// A disabled button keeps its sprite visible at alpha 0.25 (0.75 when enabled) and makes its
	/// label fully transparent.
	/// </summary>
	void vEnableButton(UISprite btnSprite, UILabel btnLabel, bool bEnable) {

		if(btnSprite) {
			btnSprite.GetComponent<Collider>().enabled = bEnable;
			btnSprite.color = new Color(btnSprite.color.r, btnSprite.color.g, btnSprite.color.b, bEnable?0.75f:0.25f);
		}
		if(btnLabel) {
			btnLabel.color = new Color(btnLabel.color.r, btnLabel.color.g, btnLabel.color.b, bEnable?1.0f:0.0f);
		}
	}

	/// <summary>
	/// Unlike vEnableButton, this turns the sprite component off rather than dimming it.
	/// </summary>
	void vShowButton(UISprite btnSprite, UILabel btnLabel, bool bShow) {

		if(btnSprite) {
			btnSprite.GetComponent<Collider>().enabled = bShow;
			btnSprite.enabled = bShow; 
		}
		if(btnLabel) {
			btnLabel.color = new Color(btnLabel.color.r, btnLabel.color.g, btnLabel.color.b, bShow ? 1.0f:0.0f);
		}
	}

	public NGUISceneManager() {}

	public void vShowChooseEnemyUI(int nID, bool bShow)
	{
		// IDs other than 1, 2 and 3 are ignored.
		switch (nID)
		{
			case 1: vShowButton(selectEnemy1, null, bShow); break;
			case 2: vShowButton(selectEnemy2, null, bShow); break;
			case 3: vShowButton(selectEnemy3, null, bShow); break;
		}
	}
	public void vShowAllChooseEnemyUI(bool bShow)
	{
		vShowButton(selectEnemy1, null, bShow);
		vShowButton(selectEnemy2, null, bShow);
		vShowButton(selectEnemy3, null, bShow);
	}
}
