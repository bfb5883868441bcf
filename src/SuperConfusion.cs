/*
 * Confuses its own caster with a fixed-size effect. It is allowed only when a battle controller
 * exists and no enemy is already confused. It queues a three-second "Confuse!" message and sound
 * for Casting, then applies a confusion effect whose tile range is pinned to three.
 */
using UnityEngine;

public class SuperConfusion : Spell
{
    public SuperConfusion(CharacterBase parent) : base(parent)
    {
        m_DisplayName = "Super Confuse!";
        m_ShowAbility = false;
    }

    public override bool CanExecute()
    {
        if (!base.CanExecute())
            return false;

        BattleController battleController = (BattleController)GameObject.FindObjectOfType(typeof(BattleController));

        if (battleController == null)
            return false;

        // A single confused enemy is enough to block the cast.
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
        ConfusionStatusEffect effect = new ConfusionStatusEffect();
        // Setting the minimum and maximum to the same value leaves a range of exactly one value,
        // three.
        effect.minTiles = 3;
        effect.maxTiles = 3;
        m_User.ApplyStatusEffect(m_User, effect);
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
