/*
 * Controls two optional child markers, TileMultiplier and WordMultiplier, found by name and hidden
 * in Awake. Setting a multiplier shows its marker and writes "x" and the number to its child
 * label, so 3 gives "x3"; clearing hides it again. A missing child makes the matching calls do
 * nothing.
 */
using UnityEngine;

public class TileMultipliers : MonoBehaviour {

	Transform tileMult;
	Transform wordMult;

	public TileMultipliers() {}
	// Use this for initialization
	void Awake () {

		tileMult = transform.FindChild("TileMultiplier");
		if(tileMult) {
			NGUITools.SetActive(tileMult.gameObject, false);
		}
		wordMult = transform.FindChild("WordMultiplier");
		if(wordMult) {
			NGUITools.SetActive(wordMult.gameObject, false);
		}

	}

	public void SetTileMultiplier(int nMult) {

		if(tileMult) {
			NGUITools.SetActive(tileMult.gameObject, true);
			UILabel theLabel = tileMult.GetComponentInChildren<UILabel>();
			if(theLabel) {
				theLabel.text = "x" + nMult;

				
			}
		}

	}

	public void SetWordMultiplier(int nMult) {
		
		if(wordMult) {
			NGUITools.SetActive(wordMult.gameObject, true);
			UILabel theLabel = wordMult.GetComponentInChildren<UILabel>();
			if(theLabel) {
				theLabel.text = "x" + nMult;
			}
		}
		
	}

	/// <summary>
	/// Hides both markers; their label text stays as last set.
	/// </summary>
	public void ClearMultipliers() {

		ClearTileMultiplier();
		ClearWordMultiplier();
	}

	public void ClearTileMultiplier() {

		if(tileMult) {
			NGUITools.SetActive(tileMult.gameObject, false);
		}
	}
	public void ClearWordMultiplier() {
		
		if(wordMult) {
			NGUITools.SetActive(wordMult.gameObject, false);
		}	
	}

}
