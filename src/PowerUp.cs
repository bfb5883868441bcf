/*
 * Runs a coroutine that places random power-ups on board tiles before a round, then tells the
 * battle controller to start play. How many power-ups appear depends on the current level against
 * the tutorial controller's slot thresholds, and which kind appears depends on the last level
 * played against each power-up's intro level. Each placed power-up gets an instantiated icon
 * parented to its tile, a tile sprite, a visual effect and a SPowerUpInfo stored on the tile.
 * Tutorial states override both the count and the kind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RPGSystem;

public class PowerUp : MonoBehaviour
{
    public GameObject iconPoisonPrefab;
    public GameObject iconHealthPrefab;
    public GameObject iconDamagePrefab;
    public GameObject iconFreezePrefab;
    public GameObject iconDrainPrefab;
    public VFXPlayer vfxPlayer;
    public BattleController m_battleController;

    public void vStartGeneratingPowerups()
    {
        StartCoroutine(GeneratePowerUps());
    }

    /// <summary>
    /// Waits one second, then half a second after each placement, so placements appear one by one;
    /// the battle controller is flagged and started only after the last one.
    /// </summary>
    public IEnumerator GeneratePowerUps()
    {
        TutorialController tutorialController = TutorialController.getCmp();
        int iPowerupTutorial = tutorialController.iCheckForPowerupTutorial();

        yield return new WaitForSeconds(1.0f);

        int nPowerUpCount = 0;

        // Integer ranges exclude the top value: past slot 3 the count is 0 to 3, past slot 2 it is
        // 0 to 2, and with the double power-up done it is 0 or 1; otherwise it stays 0.
        if (PersistentData.iCurrentLevel >= tutorialController.i_Powerup_Slot_3)
        {
            nPowerUpCount = Random.Range(0, 4);
        }
        else
        if (PersistentData.iCurrentLevel >= tutorialController.i_Powerup_Slot_2)
        {
            nPowerUpCount = Random.Range(0, 3);
        }
        else if (SaveGameData.b_Pow_Double_Complete)
        {
            nPowerUpCount = Random.Range(0, 2);
        }

        // A player with no rounds played gets no power-ups, though an active power-up tutorial
        // below still forces exactly one.
        if (SaveGameData.m_nRoundsPlayed < 1)
        {
            nPowerUpCount = 0;
        }

        if (iPowerupTutorial > 0)
        {
            nPowerUpCount = 1;
        }

        var gamePlayTiles = new List<Tile>();
        var tilePool = TileSpawner.getCmp().getTilePool();

        // Clearing powerUpInfo on every tile first drops any power-up left from a previous round
        // before new ones are assigned.
        foreach (var tile in tilePool)
        {
            gamePlayTiles.Add(tile);
            tile.powerUpInfo = null;
        }

        Debug.Log("Powerup Count = " + nPowerUpCount);

        for (int i = 0; i < nPowerUpCount; i++)
        {
            int nTileIndex = Random.Range(0, gamePlayTiles.Count);

            // The tutorial always targets tile 5 of the copied list.
            if (iPowerupTutorial > 0)
            {
                nTileIndex = 5;
            }

            // Each later intro level widens the roll range, unlocking one more band below: 0..24
            // gives only damage, 0..49 adds health, 0..74 poison, 0..89 drain and 0..99 freeze.
            // Before any intro level the chance stays 0, which means damage.
            int nPowerupChance = 0;

            if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_Freeze)
            {
                nPowerupChance = Random.Range(0, 100);
            }
            else if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_Vampire)
            {
                nPowerupChance = Random.Range(0, 90);
            }
            else if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_Poison)
            {
                nPowerupChance = Random.Range(0, 75);
            }
            else if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_Health)
            {
                nPowerupChance = Random.Range(0, 50);
            }
            else if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_DoubleDamage)
            {
                nPowerupChance = Random.Range(0, 25);
            }

            Debug.Log("Powerup Chance = " + nPowerupChance);

            // Tutorial steps 1 to 5 pick a value inside each band in turn: 1 damage, 26 health, 51
            // poison, 76 drain, 99 freeze.
            if (iPowerupTutorial == 0)
            {
                //do nothing
            }
            else if (iPowerupTutorial == 1)
            {
                nPowerupChance = 1;
            }
            else if (iPowerupTutorial == 2)
            {
                nPowerupChance = 26;
            }
            else if (iPowerupTutorial == 3)
            {
                nPowerupChance = 51;
            }
            else if (iPowerupTutorial == 4)
            {
                nPowerupChance = 76;
            }
            else if (iPowerupTutorial == 5)
            {
                nPowerupChance = 99;
            }


            if (nPowerupChance >= 90)
            {
                SetupFreezePowerup(gamePlayTiles[nTileIndex]);
            }
            else if (nPowerupChance >= 75)
            {
                SetupDrainPowerup(gamePlayTiles[nTileIndex]);
            }
            else if (nPowerupChance >= 50)
            {
                SetupPoisonPowerup(gamePlayTiles[nTileIndex]);
            }
            else if (nPowerupChance >= 25)
            {
                SetupHealthPowerup(gamePlayTiles[nTileIndex]);
            }
            else
            {
                SetupDamagePowerup(gamePlayTiles[nTileIndex]);
            }
            // Removing the chosen tile from the copy stops two power-ups landing on the same tile
            // in one pass.
            gamePlayTiles.RemoveAt(nTileIndex);

            yield return new WaitForSeconds(0.5f);

            Debug.Log("Powerup Count = " + nPowerUpCount.ToString());
        }
        Debug.Log("Generate Powerups Complete");

        // The completion flag is set before StartGameplay is called.
        m_battleController.m_PowerUpPhaseComplete = true;
        m_battleController.StartGameplay();
    }

    /// <summary>
    /// Attaches the power-up icon as a child of the tile, centres it at the tile's origin with unit
    /// scale, then records the power-up on the tile.
    /// </summary>
    public void SetTilePowerup(Tile tile, RPGSystem.SPowerUpInfo powerUp)
    {
        powerUp.icon.transform.parent = tile.gameObject.transform;
        powerUp.icon.transform.localPosition = new Vector3(0f, 0f, 0f);
        powerUp.icon.transform.localScale = new Vector3(1f, 1f, 1f);

        tile.powerUpInfo = powerUp;
    }

    public void SetupDrainPowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo newPowerup = new RPGSystem.SPowerUpInfo();

        newPowerup.eType = RPGSystem.ETilePowerUpType.drain;
        tile.vSetTileColor("tile_powerup_drain");
        // Drain keeps its score label visible and forces it to opaque white; freeze, poison and
        // health hide the label instead.
        tile.scoreLabel.color = new Color(1f, 1f, 1f, 1f);
        // applyToAttacker is false for drain, freeze and damage, and true for poison and health.
        newPowerup.applyToAttacker = false;
        newPowerup.icon = Instantiate(iconDrainPrefab) as GameObject;

        vfxPlayer.vBatCloud (tile.gameObject.transform.position, tile.gameObject);

        SetTilePowerup(tile, newPowerup);
    }
    public void SetupFreezePowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo newPowerup = new RPGSystem.SPowerUpInfo();

        newPowerup.eType = RPGSystem.ETilePowerUpType.freeze;
        tile.vSetTileColor("tile_powerup_stun");
        newPowerup.applyToAttacker = false;
        newPowerup.icon = Instantiate(iconFreezePrefab) as GameObject;

        tile.scoreLabel.enabled = false;

        vfxPlayer.vDiamondPickup(tile.gameObject.transform.position, tile.gameObject);

        SetTilePowerup(tile, newPowerup);
    }

    public void SetupPoisonPowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo newPowerup = new RPGSystem.SPowerUpInfo();

        newPowerup.eType = RPGSystem.ETilePowerUpType.poison;
        tile.vSetTileColor("tile_powerup_poison");
        tile.scoreLabel.enabled = false;
        newPowerup.applyToAttacker = true;
        newPowerup.icon = Instantiate(iconPoisonPrefab) as GameObject;

        vfxPlayer.vPickupSkull1(tile.gameObject.transform.position, tile.gameObject);

        SetTilePowerup(tile, newPowerup);
    }
    public void SetupHealthPowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo newPowerup = new RPGSystem.SPowerUpInfo();

        newPowerup.eType = RPGSystem.ETilePowerUpType.health;
        tile.vSetTileColor("tile_powerup_health");
        tile.scoreLabel.enabled = false;
        newPowerup.applyToAttacker = true;
        newPowerup.icon = Instantiate(iconHealthPrefab) as GameObject;

        vfxPlayer.vPickupHeart1(tile.gameObject.transform.position, tile.gameObject);

        SetTilePowerup(tile, newPowerup);
    }
    public void SetupDamagePowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo newPowerup = new RPGSystem.SPowerUpInfo();

        newPowerup.eType = RPGSystem.ETilePowerUpType.multiplier_2x;
        tile.vSetTileColor("tile_powerup_doubledamage");
        newPowerup.applyToAttacker = false;
        newPowerup.icon = Instantiate(iconDamagePrefab) as GameObject;

        // If the label text does not parse, TryParse leaves 0, so the tile's score becomes 0.
        int nCurrScore = 0;

        int.TryParse(tile.scoreLabel.text, out nCurrScore);
        nCurrScore *= 2;
        Debug.Log("New Score = " + nCurrScore);
        // setScore stores the doubled value and writes it into the label.
        tile.setScore(nCurrScore);

        // The label is then rewritten to half the doubled value, so it shows the original number
        // while the stored score is doubled: label "3" gives score 6 and label "3".
        tile.scoreLabel.text = string.Empty + (nCurrScore / 2);

        SetTilePowerup(tile, newPowerup);
    }
}
