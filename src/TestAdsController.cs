/*
 * A standalone test harness that initializes Unity Ads in test mode and draws an IMGUI button.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class TestAdsController : MonoBehaviour {

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	// Use this for initialization
	void Awake () {
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true);
		} else {
			Debug.Log("Platform not supported");
		}
	}
	
	void OnGUI() {
		// The label reflects readiness, but a click calls Show either way, with pause set to true,
		// and only logs the result.
		if (GUI.Button(new Rect(10, 10, 150, 50), Advertisement.isReady() ? "Show Ad" : "Waiting...")) {
			var options = new ShowOptions { pause = true };
			options.resultCallback = result => {
				Debug.Log(result.ToString());
			};
			Advertisement.Show(null, options);
		}
	}
}
