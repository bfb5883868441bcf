/*
 * Fills the enemy info panel for one enemy of the first wave of the intro level chosen in
 * frontEnd. It loads the level and enemy libraries on demand and looks the enemy up by name. It
 * then converts the enemy's stats into small display numbers. ExitEnemyIntro hides the panel and
 * hands control back to the level intro state.
 */
using UnityEngine;

public class EnemyInfoScreen : MonoBehaviour {

	public GameObject MonsterInfoBox;
	public UIPanel pan_EnemyInfo;
	public UILabel EnemyNameLabel;
	public UISprite EnemySprite;
	public UILabel EnemyDescription;
	public UILabel EnemIntLabel;
	public UILabel EnemHealthLabel;
	public UILabel EnemyTurnLabel;
	public FrontEndUI frontEnd;
	public TextDatabase textDatabase;
	public LevelIntro levelIntro;
	public SFXPlayer sfxplayer;

	public void MonsterInfoPressed(int EnemyNumber, LevelInfo lvlInfo)
	{
		NGUITools.SetActive(pan_EnemyInfo.gameObject, true);
		sfxplayer.PlayNamedSound("Popup", 0.8f);
		if(!LevelLibrary.IsLoaded())
			LevelLibrary.Initialize();
		if(!EnemyLibrary.IsLoaded())
			EnemyLibrary.Initialize();

		string name = string.Empty;
		// The level comes from world 0 at frontEnd.iIntroLevelNumber, replacing the lvlInfo
		// argument; when the first wave has only one enemy, index 0 is used whatever EnemyNumber
		// is.
		lvlInfo = LevelLibrary.GetWorldInfo(0).levels[frontEnd.iIntroLevelNumber];

		//Get the name of the enemy
		if(lvlInfo.waves[0].enemies.Count > 1)
			name = lvlInfo.waves[0].enemies[EnemyNumber].name;
		else
			name = lvlInfo.waves[0].enemies[0].name;

		Debug.Log("Name is " + name);
		//Look up the enemy by name
		CharacterBaseInfo enemyInfo = EnemyLibrary.GetEnemyInfo(name);
		if(enemyInfo == null)
		{
			Debug.Log("Character info is null!");
			return;
		}
		//Set all of the labels to their correct amounts
		EnemyNameLabel.text = enemyInfo.title.ToString();
		// Shows only the first character of the intelligence text, e.g. 75 gives "7"; 100 or more
		// is shown as "10".
		EnemIntLabel.text = enemyInfo.intelligence.ToString()[0].ToString();
		if(enemyInfo.intelligence >= 100)
			EnemIntLabel.text = "10";
		// Maps health onto a 1 to 9 scale by bands, e.g. 12 is over 10 and at most 14, so it shows
		// 3, while anything above 50 shows 9.
		int HealthDevider = 0;
		
		if(enemyInfo.health <= 6)
			HealthDevider = 1;
		else if(enemyInfo.health <= 10)
			HealthDevider = 2;
		else if(enemyInfo.health <= 14)
			HealthDevider = 3;
		else if(enemyInfo.health <= 20)
			HealthDevider = 4;
		else if(enemyInfo.health <= 26)
			HealthDevider = 5;
		else if(enemyInfo.health <= 33)
			HealthDevider = 6;
		else if(enemyInfo.health <= 41)
			HealthDevider = 7;
		else if(enemyInfo.health <= 50)
			HealthDevider = 8;
		else if(enemyInfo.health > 50)
			HealthDevider = 9;
		
		EnemHealthLabel.text = HealthDevider.ToString();
		
		EnemyTurnLabel.text = enemyInfo.cooldown.ToString();

		EnemyDescription.text = enemyInfo.description;

		Debug.Log(name.ToString());
		
		EnemySprite.spriteName = levelIntro.GetEnemyTexture(name.ToString());
	}
	public void ExitEnemyIntro()
	{
		frontEnd.InEnemyInfo = false;
		frontEnd.InLevelIntro = true;
		sfxplayer.PlayNamedSound("Tap", 0.2f);
		NGUITools.SetActive(pan_EnemyInfo.gameObject, false);
	}
}
