/*
 * Spell that confuses its own caster. It may run only while a battle controller exists and no
 * enemy already has a confusion status effect. It queues a three-second "Confuse!" message with
 * sound for the Casting phase, and the effect is applied when that phase starts.
 */
using UnityEngine;

public class Confusion : Spell
{
    public Confusion(CharacterBase parent) : base(parent)
    {
        m_DisplayName = "Confuse!";
        m_ShowAbility = false;
    }

    public override bool CanExecute()
    {
        if (!base.CanExecute())
            return false;

        BattleController battleController = (BattleController)GameObject.FindObjectOfType(typeof(BattleController));

        if (battleController == null)
            return false;

        // A single confused enemy is enough to block the cast, so confusion is never stacked
        // across the enemy side.
        foreach (CharacterBase character in battleController.Enemies)
        {
            if (character.HasStatusEffect(typeof(ConfusionStatusEffect)))
            {
                return false;
            }
        }

        return true;
    }

    protected override void OnCast()
    {
        base.OnCast();
        m_User.ApplyStatusEffect(m_User, new ConfusionStatusEffect());
    }

    protected override void OnBegin()
    {
        base.OnBegin();

        //add casting action
        ActionInfo castActionInfo = new ActionInfo();
        castActionInfo.actionTime = 3.0f;
        castActionInfo.message = "Confuse!";
        castActionInfo.sound = "Confuse";
        AddAction(SpellPhase.Casting.ToString(), castActionInfo);


    }
}
