/*
 * Word attack that first turns every tile of the word into a damage powerup and shows the drain
 * visual effect at the user. It then delays the inherited per-tile attack loop by two seconds.
 */
using UnityEngine;

public class doubledamage : WordAttack
{
    public doubledamage(CharacterBase user, WordAttackInfo attackInfo) : base(user, attackInfo)
    {
        m_DisplayName = "doubledamage!";
        m_ShowAbility = false;
    }

    public override void Execute()
    {
        base.Execute();
        BattleController bc = GameObject.FindObjectOfType(typeof(BattleController)) as BattleController;

        //Play effect
        bc.vfxPlayer.PlayNamedEffect("Drain", m_User.transform.position);

        //Change the tiles to the new powerup...
        foreach (Tile tile in m_WordAttackInfo.tiles)
        {
            tile.vDeletePowerup();
            bc.PowerupController.SetupDamagePowerup(tile);
        }
        m_fWaitTimer = 2.0f;

    }

   
}
