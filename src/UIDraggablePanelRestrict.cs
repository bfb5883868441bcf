using UnityEngine;

public class UIDraggablePanelRestrict : MonoBehaviour {

	public float left = 0;
	public float right = 0;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if (-transform.localPosition.x < left)
		{
			transform.localPosition = new Vector3(-left, transform.localPosition.y, transform.localPosition.z); 
		}
		else if(-transform.localPosition.x > right)
		{
			transform.localPosition = new Vector3(-right, transform.localPosition.y, transform.localPosition.z); 
		}
	}
}
