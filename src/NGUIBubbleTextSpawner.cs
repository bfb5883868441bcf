/*
 * Scene-wide factory that clones prefabs held on one NGUIBubbleTextSpawner instance and parents
 * the clones under a caller-given transform. The static methods reach that instance through
 * getCmp, which searches the scene and caches the result. createNew returns a bubble text already
 * initialised, while slashInstance and powInstance return their clone's FadeAndDestroy component,
 * or null if the prefab lacks one.
 */
using UnityEngine;


public class NGUIBubbleTextSpawner : MonoBehaviour
{
	public GameObject fontPrefab;
	public GameObject letterPrefab;
	public GameObject slashPrefab;
	public GameObject powPrefab;
	private static NGUIBubbleTextSpawner m_Spawner = null;

	public NGUIBubbleTextSpawner() {}

	/// <summary>
	/// The scene is searched again whenever the cached reference compares equal to null, for
	/// example after the spawner object is destroyed.
	/// </summary>
	public static NGUIBubbleTextSpawner getCmp() {
		if(m_Spawner == null) {
			m_Spawner = (NGUIBubbleTextSpawner)FindObjectOfType(typeof(NGUIBubbleTextSpawner));
		}
		return m_Spawner;
	}
	/// <summary>
	/// bLetters picks letterPrefab over fontPrefab; the defaults give 0.5 s of full display, a rise
	/// of 480 units per second and a 1 s fade.
	/// </summary>
	public static NGUIBubbleText createNew(Transform parentTransform, string szText, float fOffsetY, bool bLetters, float fLifeTime = 0.5f, float fSpeed = 480.0f, float fFadeOutTime = 1.0f)
	{
		GameObject shape;

		if (bLetters)
		{
			shape = Instantiate(getCmp().letterPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		}
		else
		{
			shape = Instantiate(getCmp().fontPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		}
		shape.transform.parent = parentTransform;

		NGUIBubbleText textObject = shape.GetComponent<NGUIBubbleText>();
		textObject.init(parentTransform, szText, fOffsetY, fLifeTime, fSpeed, fFadeOutTime);
		
		// Only the root object's layer is set; children keep the layer from the prefab.
		shape.layer = LayerMask.NameToLayer("NGUI");

		return textObject;
	}
	
	public static FadeAndDestroy slashInstance(Transform parentTransform)
	{
		GameObject shape = Instantiate(getCmp().slashPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		shape.transform.parent = parentTransform;

		// Integer Random.Range excludes its upper bound, so the slash turns 1 to 359 degrees about
		// z.
		int rndRot = Random.Range(1, 360);
		shape.transform.localPosition = new Vector3(0, 0, 0);
		shape.transform.Rotate(0, 0, rndRot);
		
		return shape.GetComponent<FadeAndDestroy>();
	}

	public static FadeAndDestroy powInstance(Transform parentTransform)
	{
		GameObject shape = Instantiate(getCmp().powPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		shape.transform.parent = parentTransform;

		shape.transform.localPosition = new Vector3(0, 0, 0);
		shape.transform.Rotate(0, 0, 0);
		
		return shape.GetComponent<FadeAndDestroy>();
	}
}
