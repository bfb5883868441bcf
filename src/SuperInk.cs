/*
 * Inks its own caster with a fixed-size effect. It is allowed only when a battle controller exists
 * and no enemy is already inked. It queues a three-second "Super Ink!" message and sound for
 * Casting, then applies an ink effect whose tile range is pinned to two.
 */
using UnityEngine;

public class SuperInk : Spell
{
    public SuperInk(CharacterBase parent) : base(parent)
    {
        m_DisplayName = "Super Ink!";
        m_ShowAbility = false;
    }

    public override bool CanExecute()
    {
        if (!base.CanExecute())
            return false;

        BattleController battleController = (BattleController)GameObject.FindObjectOfType(typeof(BattleController));

        if (battleController == null)
            return false;

        // A single inked enemy is enough to block the cast.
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
        InkStatusEffect effect = new InkStatusEffect();
        // Setting the minimum and maximum to the same value leaves a range of exactly one value,
        // two.
        effect.minTiles = 2;
        effect.maxTiles = 2;
        m_User.ApplyStatusEffect(m_User, effect);
    }

    protected override void OnBegin()
    {
        base.OnBegin();

        //add casting action
        ActionInfo castActionInfo = new ActionInfo();
        castActionInfo.actionTime = 3.0f;
        castActionInfo.message = "Super Ink!";
        castActionInfo.sound = "Ink";
        AddAction(SpellPhase.Casting.ToString(), castActionInfo);
    }


}
