/*
 * Carries out a word played on the board as a series of per-tile attacks. WordAttackInfo holds the
 * word's tiles, its targets and any letter or word bonuses. WordAttack replaces the phase loop
 * with its own Update: each frame it either waits out a timer, or sends the first remaining tile
 * through the stat system, plays feedback, resets the tile and removes it. When no tiles or no
 * targets remain, it marks the spell Done.
 */
using UnityEngine;
using System.Collections.Generic;


public class WordAttackInfo
{
    public List<Tile> tiles;
    public string word;
    public List<CharacterBase> damageTargets;
	public bool m_LastTile;

    public List<BoardPower> wordSpecials = new List<BoardPower>();
    public Dictionary<Tile, BoardPower> tileSpecials = new Dictionary<Tile, BoardPower>();

    public WordAttackInfo()
    {
        tiles = new List<Tile>();
        word = string.Empty;
        damageTargets = new List<CharacterBase>();
    }
}

public class WordAttack : Spell
{
    

    protected WordAttackInfo m_WordAttackInfo;
    /// <summary>
    /// Seconds left before the next tile is handled; subclasses raise it to delay the first tile.
    /// </summary>
    protected float m_fWaitTimer = 0;

    public WordAttack(CharacterBase user, WordAttackInfo attackInfo) : base(user)
    {
        m_WordAttackInfo = attackInfo;
        m_ShowAbility = false;
    }

    /// <summary>
    /// Does not call Spell.Update, so phases are never stepped here; setting m_Phase to Done is
    /// what lets IsDone report finished, since no actions are queued.
    /// </summary>
    public override void Update()
    {
        if (m_fWaitTimer > 0.0f)
        {
            m_fWaitTimer -= Time.deltaTime;
            return;
        }

        BattleController bc = GameObject.FindObjectOfType(typeof(BattleController)) as BattleController;

        bool anyTargetsAvailable = m_User.AnyTargetsAvailable();

        // With no targets left, the attack stops at once and any remaining tiles are never
        // handled.
        if (!anyTargetsAvailable)
        {
            m_Phase = SpellPhase.Done;
            return;
        }

        //check if the target is alive
        //(ie, if the player spins around the board and manages to kill the foe,
        //the word attack system needs to redirect
        if (m_User.IsPlayer() && m_WordAttackInfo.damageTargets.Count == 1 && m_WordAttackInfo.damageTargets[0].Health <= 0.0f)
        {
            // Only the first living enemy becomes the new target, so the rest of the word hits
            // that one foe.
            m_WordAttackInfo.damageTargets.Clear();
            foreach (CharacterBase character in bc.Enemies)
            {
                if (character.IsAlive)
                {
                    m_WordAttackInfo.damageTargets.Add(character);
                    break;
                }
            }
        }

        //do the word attack
        if (m_WordAttackInfo.tiles.Count > 0)
        {
			//Show attack animation
			SaveGameData.m_bAttackComplete = false;
			m_User.vPlayAttackAnim();
			if(bc.m_RoundInfo.turnOwner.IsPlayer()){
				m_fWaitTimer = 0.6f;
			}else{
				m_fWaitTimer = 0.6f;
			}


            // Tiles are taken from the front, one per Update, so the word resolves in letter
            // order.
            Tile tile = m_WordAttackInfo.tiles[0];

            //create new attack info
            StatSystem statSystem = GameObject.FindObjectOfType<StatSystem>();
			
			//powerup letters are attacks.
			if (tile.powerUpInfo != null && tile.powerUpInfo.applyToAttacker == true)
			{
				// A powerup tile that applies to the attacker produces one zero-damage attack with
				// no target, instead of one hit per target.
				SingleTileAttackInfo newTileAttackInfo = new SingleTileAttackInfo();
				newTileAttackInfo.theTile = tile;
				newTileAttackInfo.damageAmount = 0;
			    newTileAttackInfo.attacker = m_User;
			    newTileAttackInfo.target = null;

				statSystem.vDoAttack(newTileAttackInfo);
			}
			else
			{
                foreach (CharacterBase target in m_WordAttackInfo.damageTargets)
                {
                    if (!target.IsAlive)
                        continue;

                    SingleTileAttackInfo newTileAttackInfo = new SingleTileAttackInfo();
                    newTileAttackInfo.theTile = tile;
                    // For example, a score of 3 on a TripleLetter tile gives 9, and a DoubleWord
                    // bonus then makes it 18.
                    newTileAttackInfo.damageAmount = tile.score;

                    if (m_WordAttackInfo.tileSpecials.ContainsKey(tile))
                    {
                        if (m_WordAttackInfo.tileSpecials[tile] == BoardPower.DoubleLetter)
                        {
                            newTileAttackInfo.damageAmount *= 2;
                        }
                        else if (m_WordAttackInfo.tileSpecials[tile] == BoardPower.TripleLetter)
                        {
                            newTileAttackInfo.damageAmount *= 3;
                        }
                    }

                    // DoubleWord is checked first, so if both word bonuses are listed, only the
                    // doubling applies.
                    if (m_WordAttackInfo.wordSpecials.Contains(BoardPower.DoubleWord))
                    {
                        newTileAttackInfo.damageAmount *= 2;
                    }

                    else if (m_WordAttackInfo.wordSpecials.Contains(BoardPower.TripleWord))
                    {
                        newTileAttackInfo.damageAmount *= 3;
                    }

                    newTileAttackInfo.attacker = m_User;

                    newTileAttackInfo.target = target;

                    statSystem.vDoAttack(newTileAttackInfo);

                    // For enemy attackers, the letter and its damage are shown in a bubble for
                    // each target hit.
                    if (!m_User.IsPlayer())
                    {
                        EnemySpawned enemy = (EnemySpawned)m_User;
                        enemy.StartCoroutine(enemy.ShowLetterBubble(tile.letter, newTileAttackInfo.damageAmount));
                    }
                }
			}
            //flag whether this is the last tile of the word
            if(m_WordAttackInfo.tiles.Count == 1){
				// Set from the count before removal, so a count of 1 means this tile ends the
				// word.
				SaveGameData.b_lastTile = true;
			}else{
				SaveGameData.b_lastTile = false;
			}

			// The sound is chosen from the tile's powerup type, read here before vDeletePowerup
			// runs below.
			if (tile.powerUpInfo != null && tile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.drain)
			{
				bc.sfxPlayer.PlayNamedSound ("Drain");
			}
			else if (tile.powerUpInfo != null && tile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.health)
			{
				bc.sfxPlayer.PlayNamedSound ("Heal");
			}
			else if (tile.powerUpInfo != null && tile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.poison)
			{
				bc.sfxPlayer.PlayNamedSound ("Poison");
			}
			else if (tile.powerUpInfo != null && tile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.multiplier_2x)
			{
				bc.sfxPlayer.PlayNamedSound ("Double_Damage");
			}
			else if (tile.powerUpInfo != null && tile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.freeze)
			{
				bc.sfxPlayer.PlayNamedSound ("Freeze");
			}
			else
			{
				bc.sfxPlayer.PlayNamedSound ("Explosion");
			}

            // The tile is then returned to a plain look: powerup removed, bonus sprite and
            // sparkles hidden, a bounce played and the standard colour set.
            tile.vDeletePowerup();

            if (tile.BonusSprite != null)
                NGUITools.SetActive(tile.BonusSprite.gameObject, false);

			Animation anim = tile.GetComponentInChildren<Animation>();
			if(anim)
			{
				anim.Play("Bounce");
			}

            tile.vSetTileColor("tile_standard");
            NGUITools.SetActive(tile.sparkleBack, false);
            NGUITools.SetActive(tile.sparkleFront, false);

            // Removing the handled tile makes the next Update process the following one.
            m_WordAttackInfo.tiles.RemoveAt(0);
        }
        else
        {
			//All tiles have attacked - ensure the selected tiles are snapped to the board
			foreach (Tile t in bc.m_selectedTiles) 
			{
				bc.SnapTileToBoard (t);
			}
			SaveGameData.m_bAttackComplete = true;
			// Resetting the shared flags and the total score marks the whole word as finished for
			// other code that reads SaveGameData.
			SaveGameData.m_iTotalWordScore = 0;
            m_Phase = SpellPhase.Done;
        }
    }
}
