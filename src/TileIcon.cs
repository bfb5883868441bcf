using UnityEngine;

public class TileIcon : MonoBehaviour {

	public float dropSpeed;

	public UISprite iconSprite;

	Vector3 m_vecTargetPos;
	Vector3 m_vecInitialDir;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable() {
		iconSprite.enabled = true;
	}

	void OnDisable() {
		iconSprite.enabled = false; 
	}

	void vSetTargetPos(Vector3 vecTargetPos) {

		m_vecTargetPos = vecTargetPos;
		m_vecInitialDir = vecTargetPos - transform.position;
		m_vecInitialDir.Normalize();
	}

	// Update is called once per frame
	void Update () {

		float dt = Time.deltaTime;

		Vector3 diff = m_vecTargetPos - transform.position;
		
		Vector3 dir = diff.normalized;
		Vector3 pos = transform.position;
		
		pos += dir * (dt * dropSpeed);
		transform.position = pos;
		
		// seek the target until the dot product swaps sign
		diff = m_vecTargetPos - transform.position;
		dir = diff.normalized;

		if(Vector3.Dot(dir, m_vecInitialDir) <= 0) {
			transform.position  = m_vecTargetPos;
		}
	}
}
