/*
 * Spell that inks its own caster. It is allowed only when a battle controller exists and no enemy
 * is already inked. It queues a three-second "Ink!" message and sound for Casting, and applies a
 * default ink effect to the user when that phase starts.
 */
using UnityEngine;

public class Ink : Spell
{
    public Ink(CharacterBase parent) : base(parent)
    {
        m_DisplayName = "Ink!";
        m_ShowAbility = false;
    }

    public override bool CanExecute()
    {
        if (!base.CanExecute())
            return false;

        BattleController battleController = (BattleController)GameObject.FindObjectOfType(typeof(BattleController));

        if (battleController == null)
            return false;

        // A single inked enemy is enough to block another cast.
        foreach (CharacterBase character in battleController.Enemies)
        {
            if (character.HasStatusEffect(typeof(InkStatusEffect)))
            {
                return false;
            }
        }

        return true;
    }

    protected override void OnCast()
    {
        base.OnCast();

        m_User.ApplyStatusEffect(m_User, new InkStatusEffect());
    }

    protected override void OnBegin()
    {
        base.OnBegin();
        

        //add casting action
        ActionInfo castActionInfo = new ActionInfo();
        castActionInfo.actionTime = 3.0f;
        castActionInfo.message = "Ink!";
        castActionInfo.sound = "Ink";
        AddAction(SpellPhase.Casting.ToString(), castActionInfo);

    }


}
