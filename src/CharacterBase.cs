/*
 * A MonoBehaviour base for battle combatants that mirrors health into a health bar, runs a turn
 * cycle and holds status effects that can block targeting. TakeTurn opens a turn and clears the
 * selected tiles. PerformWordAttack waits, then installs a WordAttack as the active ability, and
 * UpdateTurn ticks it each frame until IsDone. EndTurn then advances the status effects, removes
 * finished ones and calls OnTurnEnd, which drops the ability. Damage and healing change Health,
 * write the bar's label, fire Animator states and spawn floating text, while static SaveGameData
 * flags steer the hurt reset and the score shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RPGSystem;

public class CharacterBase : MonoBehaviour
{
	//
	// INTERFACE
	//
	protected HealthBar m_HealthBar;
	protected UILabel m_HealthLabel;
	/// <summary>
	/// Both health fields start from PersistentData.GetMaxHealth() when the fields are initialized,
	/// so a new character begins at full health.
	/// </summary>
	private float m_fMaxHealth = PersistentData.GetMaxHealth();

	public float MaxHealth
    {
        get { return m_fMaxHealth; }
        set
        {
            // The bar shows current health over the new maximum, so 30 health with a new max of 60
            // gives 0.5.
            m_fMaxHealth = value;
            if (m_HealthBar != null)
            {
                m_HealthBar.vSetPercent(m_fHealth / m_fMaxHealth);
                m_HealthBar.label_health.text = m_fHealth.ToString();
            }
        }
    }

	private float m_fHealth = PersistentData.GetMaxHealth();

	public float Health
    {
        get { return m_fHealth; }
        set
        {
            // Stores the value unclamped; vAddHealth and vApplyDamage do their own clamping after
            // assigning.
            m_fHealth = value;
            if (m_HealthBar != null)
            {
				m_HealthBar.vSetPercent(m_fHealth / m_fMaxHealth);
				m_HealthBar.label_health.text = m_fHealth.ToString();
            }

        }
    }

	public float HealthRatio
    {
        // Reads through the properties, so 25 health of 100 gives 0.25.
        get { return Health / MaxHealth; }
    }
	
	public bool IsAlive
    {
        // Alive means strictly above zero, so exactly 0 counts as dead.
        get { return (Health > 0f) ? true : false; }
    }
	
	private CharacterBaseInfo m_info;
	public CharacterBaseInfo Info
    {
        get { return m_info; }
        set { m_info = value; }
    }

	//check whether this character can be targeted with words formed from the given set of tiles
	public virtual bool CanTargetWithTiles( List<Tile> tiles )
    {
        if ( !IsAlive ) { return false; }
        if ( tiles == null || tiles.Count == 0 ) { return false; }
        //check status effects
        foreach ( StatusEffect effect in m_StatusEffects )
        {
            if ( effect is LetterImmunityEffect )
            {
                LetterImmunityEffect letterImmunity = (LetterImmunityEffect) effect;
                // Only the first tile's letter is compared, case-insensitively, with each
                // LetterImmunityEffect's weaknessLetter, and any mismatch rejects the whole set:
                // with 'Q' as the weakness, tiles starting with 'q' pass and tiles starting with
                // 'A' fail.
                if ( char.ToLower( tiles[0].letter ) != char.ToLower( letterImmunity.weaknessLetter ) ) 
                { return false; }
            }
        }
        return true;
    }
    //
    // IMPLEMENTATION
    //
    //common properties
    protected bool m_bTurnComplete = true;
	/// <summary>
	/// Static, so every character waits the same 4 seconds between a timeout and EndTurn.
	/// </summary>
	private static float TimesUpWaitTime = 4;
	
	//ability execution
	protected Ability m_ActiveAbility;
	
	//used to keep track of attacks / powers used this turn
	protected List< Tile > m_SelectedTiles = new List< Tile >();
	
	//global references
	protected BattleController m_BattleController;
	
	//miscellaneous information
	protected float m_fWaitTimer;
	
	//status effects
	protected List< StatusEffect > m_StatusEffects = new List< StatusEffect >();
	
	//animation
	protected Animator m_Animator;
	
	public bool IsAttacking()
    {
        // True from the moment WaitThenAttack installs a WordAttack until OnTurnEnd clears it.
        if ( m_ActiveAbility != null ) { return true; }
        return false;
    }
	
	//
	// INITIALIZATION
	//

    void Awake()
    {
        // Awake runs before Start, so Info exists before Setup is called.
        m_info = new CharacterBaseInfo();
    }
	
	public virtual void Setup()
    {
        // Takes the first BattleController in the scene; the Animator is looked up on this object
        // first, then on its children.
        m_BattleController = FindObjectOfType( typeof( BattleController ) ) as BattleController;
		
		m_Animator = GetComponent<Animator>();
		if ( !m_Animator )
		{
			m_Animator = GetComponentInChildren<Animator>();
		}
	}
	
	// Use this for initialization
	void Start()
    {
        Setup();
    }
	
	public void resetSelectedTiles()
    {
        m_SelectedTiles.Clear();
    }
    public virtual bool IsTurnComplete()
    {
        return m_bTurnComplete;
    }

    //reset to default state (mainly for restarting battles)
    public virtual void Reset()
    {
        // Goes through the property so the health bar is refreshed too.
        Health = MaxHealth;
    }

    public virtual Transform GetDamageNumbersTarget ( )
	{
        return transform;
    }

    //apply damage to this character
	public virtual void vApplyDamage( SDamageInfo damageInfo )
    {
        float fDamage = damageInfo.fDamage;
		
        // Damage to a dead character is ignored entirely, with no text and no animation.
        if ( IsAlive )
		{
			Health -= fDamage;
			m_HealthBar.label_health.text = Health.ToString();
			// A hit that takes health to zero or below is pinned at 0 before OnDeath runs.
			if ( Health <= 0 )
            {
                Health = 0f;
				m_HealthBar.label_health.text = Health.ToString();
				OnDeath();
            }

			if(m_Animator)
            {
				m_Animator.SetTrigger( "Hurt" );

                // With b_lastTile set, WaitForAnimation sets ReactOver true after 0.6 seconds and
                // clears the flag; otherwise ReactOver is set false at once.
                if (SaveGameData.b_lastTile)
                {
					StartCoroutine(WaitForAnimation());
                }
                else
                {
					m_Animator.SetBool("ReactOver", false);
				}
            }
			else
			{
				// If no Animator is cached yet, it is looked up the same way as in Setup and the
				// hurt logic is repeated.
				m_Animator = GetComponent<Animator>();
				if ( !m_Animator )
				{
					m_Animator = GetComponentInChildren<Animator>();
				}
				if(m_Animator)
				{
					m_Animator.SetTrigger( "Hurt" );
					
					if (SaveGameData.b_lastTile)
					{
						StartCoroutine(WaitForAnimation());
					}
					else
					{
						m_Animator.SetBool("ReactOver", false);
					}
				}
				
			}
			// Damage is truncated, so 12.7 becomes 12, and it is stored as the word score only
			// while m_bAttackComplete is false; the floating text shows that stored score, which
			// may belong to an earlier hit.
			int damage = (int)fDamage;
			if(!SaveGameData.m_bAttackComplete)
				SaveGameData.m_iTotalWordScore = damage;

            int targetPos = 0;
            // Non-player characters pass 800 as the target position for the floating text.
            if(!IsPlayer())
                targetPos = 800;

			Transform damageTxt = GetDamageNumbersTarget();
			NGUIBubbleText text = NGUIBubbleTextSpawner.createNew(damageTxt, "-"+SaveGameData.m_iTotalWordScore.ToString("0"), targetPos, false, 0.5f, 480, 1);

			//display sword slice attack animation
			NGUIBubbleTextSpawner.slashInstance(transform);
			
            //check it critical
            if (damageInfo.fDamage > 10)
            {
                //display critical animation
                NGUIBubbleTextSpawner.powInstance(transform);
            }
            // The text is styled after it is spawned: size 32, red.
            text.vSetFontSize(32);
			text.vSetFontColor(255,0,0);
        }
    }
    protected IEnumerator WaitForAnimation()
	{
		yield return new WaitForSeconds(0.6f);
		m_Animator.SetBool("ReactOver", true);
		SaveGameData.b_lastTile = false;
	}
	
	//add health to this character
	public virtual void vAddHealth( float fHealthAmount )
    {
		// Players can be healed even when dead, while other characters only heal while alive.
		if ( IsAlive || IsPlayer( ) )
		{
			NGUIBubbleText text = null;
			int targetPos = 0;
			if(!IsPlayer())
				targetPos = 500;
			// A positive amount shows green "+N"; zero or a negative amount shows yellow, with the
			// sign coming from the number's formatting, so -5 reads "-5".
			if(fHealthAmount > 0)
			{
				text = NGUIBubbleTextSpawner.createNew(transform, "+"+fHealthAmount.ToString("0"), targetPos, false, 2f, 200, 1);
				text.vSetFontColor(0f, 255f, 0f);
			}
			
			else
			{
				text = NGUIBubbleTextSpawner.createNew(transform, string.Empty + fHealthAmount.ToString("0"), targetPos, false, 0.5f, 480, 1);
				text.vSetFontColor(255f, 255f, 0f);
			}
			
			text.vSetFontSize(32);
			Health += fHealthAmount;
			// Clamped into 0 to MaxHealth; a result of 0 is then raised to 1, so health 3 with an
			// amount of -10 ends at 1 rather than killing.
			Health = Mathf.Clamp( m_fHealth, 0, MaxHealth );
			m_HealthBar.label_health.text = Health.ToString();

			if ( Health <= 0 )
			{
				Health = 1f;
				m_HealthBar.label_health.text = Health.ToString();
			}
		}
	}
	
	//inform this character when their time is up during battle
	public virtual void OnTurnTimeout()
    {
		// The timeout sequence runs as a coroutine so it can wait before ending the turn.
		StartCoroutine( this.RanOutOfTime() );
    }

    public IEnumerator RanOutOfTime()
    {
        //hide slots and tiles for some players to see
        m_BattleController.SetBoardSlotsVisible( false, 99 );
        m_BattleController.SetLetterTilesVisible( false );
		
        yield return new WaitForSeconds( TimesUpWaitTime );

        EndTurn( );
    }
	
	//apply a power up
	public virtual void vApplyPowerUp( RPGSystem.SPowerUpInfo powerUp )
    {
        // Every case breaks without doing anything, so in this class a power-up has no effect.
        switch ( powerUp.eType )
        {
        case RPGSystem.ETilePowerUpType.health:
            break;
        case RPGSystem.ETilePowerUpType.poison:
            break;

        default:
            break;
        }
    }

    public void vUpdateHealthFill()
    {
        if(m_HealthBar)
		{
			m_HealthBar.vStartUpdate(0.5f);
		}
    }
    public virtual void KilledCharacter( CharacterBase cb )
    {
        //to be overriden
    }

    public bool AnyTargetsAvailable()
    {
        // A player looks for any living enemy; an enemy only checks whether the player is alive.
        if ( IsPlayer() )
        {
            bool bAnyTargetsAvailable = false;
            foreach ( CharacterBase enemy in m_BattleController.Enemies )
            {
                if ( enemy.IsAlive )
                {
                    bAnyTargetsAvailable = true;
                    break;
                }
            }

            return bAnyTargetsAvailable;
        }
        else
        {
            //this is an enemy,  check if player is dead
            return ( m_BattleController.Player.IsAlive );
        }
    }
	
	
	//perform actions for this character's turn
	public virtual void TakeTurn()
    {
		// A dead character's turn completes at once, and OnTurnBegin is not called.
		if ( !IsAlive )
        {
            m_bTurnComplete = true;
            return;
        }
		
		m_bTurnComplete = false;
        m_SelectedTiles.Clear();
		
		OnTurnBegin();
	}
	
	public virtual void UpdateTurn()
    {
        if ( m_bTurnComplete )
        {
            return;
        }
        
        // While the timer is positive, each frame only counts it down and the ability is not
        // updated.
        if ( m_fWaitTimer > 0.0f )
        {
            m_fWaitTimer -= Time.deltaTime;
            return;
        }
        
        // With no active ability the turn stays open until EndTurn is called elsewhere, for
        // example by RanOutOfTime or OnDeath.
        if ( m_ActiveAbility != null )
        {
            m_ActiveAbility.Update();
            bool bAbilityComplete = m_ActiveAbility.IsDone();
            if ( bAbilityComplete )
            {
                EndTurn();
            }
        }
    }
	
	public virtual void OnTurnBegin()
    {
		if(m_HealthBar)
		{
			m_HealthBar.vStartUpdate(0.5f);
		}
    }
	
	public virtual void OnTurnEnd()
    {
		if(m_HealthBar)
		{
			m_HealthBar.vStartUpdate(0.5f);
		}
		
		// Clearing the ability makes IsAttacking return false again.
		m_ActiveAbility = null;
	}
	
	public virtual void OnDeath()
    {
		// A character killed during its own turn ends that turn first, so the turn is not left
		// open.
		if ( !m_bTurnComplete )
		{
			EndTurn();
		}

        if ( m_Animator )
            m_Animator.SetBool( "Dead", true );
    }

	public virtual void vPlayAttackAnim()
    {
		if ( m_Animator )
        {
			m_Animator.SetTrigger( "Attack" );
			m_Animator.SetBool( "AttackOver", false );
		}
		else
		{
			// If no Animator is cached yet, it is looked up the same way as in Setup.
			m_Animator = GetComponent<Animator>();
			if ( !m_Animator )
			{
				m_Animator = GetComponentInChildren<Animator>();
			}
			if(m_Animator)
			{
				m_Animator.SetTrigger( "Attack" );
				m_Animator.SetBool( "AttackOver", false );
			}
        }
	}

    public virtual void vPlayIdleAnim()
    {
    }

	public void vPlaySpellAnim()
    {
		// Unlike the attack animation, this does not look up a missing Animator, so it does
		// nothing until one is cached.
		if ( m_Animator )
        {
			m_Animator.SetTrigger( "Spell" );
			m_Animator.SetBool( "SpellOver", false );
		}
	}
    public virtual void OnAnyCharacterTurnCompleted()
    {
        vUpdateHealthFill( );
        vPlayIdleAnim( );
    }

    public virtual bool IsPlayer()
    {
        return false;
    }
	public virtual void PerformWordAttack( WordAttackInfo info )
    {
        StartCoroutine( this.WaitThenAttack( info ) );
    }
    public IEnumerator WaitThenAttack( WordAttackInfo info )
    {
        // A player waits 0.1 seconds and an enemy waits 2 seconds; after that the ability
        // executes, the turn is marked open and the controller receives the word.
        if(IsPlayer())
            yield return new WaitForSeconds( 0.1f );
        else
            yield return new WaitForSeconds( 2f );
		
        WordAttack attack = new WordAttack( this, info );
        
        m_ActiveAbility = attack;
        //execute word attack, end turn when done
        m_ActiveAbility.Execute();
        
        m_bTurnComplete = false;
        m_BattleController.OnSubmitWord(info);
    }
    public void EndTurn()
    {
		// Only non-players have AttackOver and SpellOver set true here.
		if(!IsPlayer())
		{
			if(m_Animator)
            {
                m_Animator.SetBool("AttackOver", true);
				m_Animator.SetBool("SpellOver", true);
            }
    	}
    	
		m_bTurnComplete = true;
		
		// Each effect ticks once per turn end, and finished effects are removed only after all of
		// them have ticked.
		foreach ( StatusEffect effect in m_StatusEffects )
        {
			effect.UpdateOnTurn();
		}
		CleanupStatusEffects();
		
		OnTurnEnd();
	}
	
	protected void CleanupStatusEffects()
    {
        // Finished effects are gathered first because removing items from m_StatusEffects while
        // looping over it with foreach would throw.
        List< StatusEffect > finishedEffects = new List< StatusEffect >();
        
        foreach ( StatusEffect effect in m_StatusEffects )
        {
            if ( effect.isDone )
            {
                finishedEffects.Add( effect );
            }
        }
        
        foreach ( StatusEffect effect in finishedEffects )
        {
            m_StatusEffects.Remove( effect );
        }
    }
	
	public virtual void OnNewRound()
    {
    }
	
	public virtual void OnRoundEnd()
    {
    }
	
	public virtual void ApplyStatusEffect( CharacterBase caster, StatusEffect effect )
    {
        // Begin runs before the effect is stored, and there is no duplicate check, so the same
        // effect type can be stacked.
        effect.Begin( caster, this );
        
        m_StatusEffects.Add( effect );
	}
	
	public virtual bool HasStatusEffect( System.Type effectType )
    {
        foreach ( StatusEffect effect in m_StatusEffects )
        {
            // Matches the exact runtime type only, so a subclass of effectType is not found.
            if ( effect.GetType() == effectType )
            {
                return true;
            }
        }
        return false;
	}
	
	public virtual StatusEffect GetStatusEffectOfType( System.Type effectType )
    {
        foreach ( StatusEffect effect in m_StatusEffects )
        {
            if ( effect.GetType() == effectType )
            {
                return effect;
            }
        }
        return null;
	}
	
    public virtual void OnEnterBattle( BattleController bc )
    {
        
    }
    public virtual void OnTurnCountDown()
    {
    }
}
