/*
 * Holds Inspector references to the tutorial's UI elements and has no behaviour of its own.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public UISprite Icon;
	
	public UILabel	Text;
	
	public UIButton Button;

	public BoxCollider blockercollider;

	public UISprite DarkenSprite;

	public UITexture TutorialCharacter;

	public GameObject TutorialStuff;
}
