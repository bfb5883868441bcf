/*
 * Coroutine that waits until WordGameSocial is no longer resolving, then clears every ScoreInfo
 * slot. It then requests as many top scores for the level as there are slots and fills the slots
 * in result order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;

public class HighScoresList : MonoBehaviour 
{

	public ScoreInfo[] scores;

	// Use this for initialization
	void Start () 
	{
	}
	
	public IEnumerator ShowForLevel(int nLevel)
	{
		while (WordGameSocial.isBusyResolving) {
			yield return null;
		}
		if(scores == null || scores.Length == 0 )
		{
			Debug.Log("High Scores List has no ScoreInfo elements!");
			yield break;
			}
			
			for(int i = 0; i < scores.Length; ++i)
			{
				scores[i].Clear();
			}

		Debug.Log ("[High Scores] Show for level - calling WordGameSocial::GetTopScores");
		List<WordGameSocial.TopScoreInfo> results = WordGameSocial.GetTopScores(nLevel, scores.Length);
		if (results != null) {
			Debug.Log("WordGameSocial.GetTopScores returned " + results.Count + " results.");
			int nCount = 0;
			foreach (WordGameSocial.TopScoreInfo scoreInfo in results) {
				// Results beyond the slot count are counted but not shown.
				if (nCount < scores.Length) {
					scores[nCount].SetResult(scoreInfo);
				}
				++nCount;
			}
		} else {
			Debug.LogError("WordGameSocial.GetTopScores returned NULL!");
		}
	}
}
