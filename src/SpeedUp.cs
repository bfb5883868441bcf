/*
 * Spell that speeds up the player's word wick. It is blocked while the player already has the
 * speedup effect. It applies the effect directly in OnBegin and queues a three-second steam
 * effect, alarm sound and "Speed!" message on the caster for Casting.
 */
using UnityEngine;

public class SpeedUp : Spell
{
    public SpeedUp(CharacterBase parent) : base(parent)
    {
        m_DisplayName = "Speed!";
        m_ShowAbility = false;
    }

    public override bool CanExecute()
    {
        if (!base.CanExecute())
            return false;

        BattleController battleController = (BattleController)GameObject.FindObjectOfType(typeof(BattleController));

        if (battleController == null)
            return false;

        CharacterBase player = battleController.Player;

        if (player.HasStatusEffect(typeof(WordWickSpeedupEffect)))
        {
            return false;
        }

        return true;
    }

    protected override void OnBegin()
    {
        base.OnBegin();

		ActionInfo chargeActionInfo = new ActionInfo();
		chargeActionInfo.actionTime = 3f;
		chargeActionInfo.message = "Speed!";
		chargeActionInfo.vfx = "Steam";
		chargeActionInfo.sound = "ClockAlarm";
		chargeActionInfo.vfxTarget = m_User.gameObject;
		AddAction(SpellPhase.Casting.ToString(), chargeActionInfo);

        BattleController battleController = (BattleController)GameObject.FindObjectOfType(typeof(BattleController));
        // Applied in OnBegin, so the speedup starts as soon as the spell executes, before the
        // casting action plays.
        battleController.Player.ApplyStatusEffect(m_User, new WordWickSpeedupEffect());
    }

    
}
