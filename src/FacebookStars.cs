/*
 * Sets this object's UISprite to one of four star images for 0 to 3 stars.
 */
using UnityEngine;

public class FacebookStars : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetStars( int nStars )
	{
		UISprite thisSprite = gameObject.GetComponent<UISprite>();
		if(thisSprite)
		{
			// Any other count keeps the current sprite name, though the sprite is still marked
			// changed.
			switch( nStars )
			{
			case 0:
				thisSprite.spriteName = "facebook_stars_0";
				break;
			case 1:
				thisSprite.spriteName = "facebook_stars_1";
				break;
			case 2:
				thisSprite.spriteName = "facebook_stars_2";
				break;
			case 3:
				thisSprite.spriteName = "facebook_stars_3";
				break;
			}
			
			thisSprite.MarkAsChanged();
		}
	}
}
