/*
 * On start, totals stars across all saved level scores, stores and saves that total, and writes it
 * to the first child UILabel found.
 */
using UnityEngine;

public class StarCounter : MonoBehaviour {
	
	int m_TotalStars;
	
	// Use this for initialization
	void Start () {
		m_TotalStars = CountStars();
		UILabel label = gameObject.GetComponentInChildren<UILabel>();
		if(label) {
			label.text = m_TotalStars.ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Negative scores are skipped but still advance the level index passed to
	/// AARManager.StarsForScore. Progress goes out as percentages: 60 stars gives 50 for collector,
	/// 25 for star_catcher and about 16.7 for perfectionist.
	/// </summary>
	public int CountStars()
	{
		int starcount = 0;
		int nLevel = 0;

		foreach (int levelscore in SaveGameData.LevelScores)
		{
			if (levelscore >= 0)
			{
				int stars = AARManager.StarsForScore(levelscore, nLevel);
				starcount += stars;
			}
			nLevel++;
		}

		SaveGameData.m_nStarsEarned = starcount;
		
		SaveSystem.SaveGame();

		Achievements.UpdateAchievementProgress("collector", starcount / 120.0f * 100.0f);
		Achievements.UpdateAchievementProgress("star_catcher", starcount / 240.0f * 100.0f);
		Achievements.UpdateAchievementProgress("perfectionist", starcount / 360.0f * 100.0f);

		return starcount;
	}
}
