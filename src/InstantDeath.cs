/*
 * Spell that kills a fixed target given at construction. On Casting it deals melee-typed damage
 * equal to twice the target's maximum health, while a three-second "Death!" message and sound
 * play.
 */
using UnityEngine;

public class InstantDeath : Spell
{
    public InstantDeath(CharacterBase caster, CharacterBase target) : base(caster)
    {
        m_Target = target;
        m_DisplayName = "Death!";
        m_ShowAbility = false;
    }

    protected override void OnCast()
    {
        if (m_Target != null)
        {
            SDamageInfo damageInfo = new SDamageInfo();
            // Twice MaxHealth is more than a full health bar; for example, 200 damage against a
            // maximum of 100.
            damageInfo.fDamage = m_Target.MaxHealth * 2;
            damageInfo.damageType = SDamageInfo.EDamageType.eDamage_Melee;
            m_Target.vApplyDamage(damageInfo);
        }
    }

    protected override void OnBegin()
    {
        base.OnBegin();

        ActionInfo castActionInfo = new ActionInfo();
        castActionInfo.actionTime = 3.0f;
        castActionInfo.message = "Death!";
        castActionInfo.vfxTarget = m_Target.gameObject;
        castActionInfo.sound = "Death";
        AddAction(SpellPhase.Casting.ToString(), castActionInfo);
    }
}
