/*
 * Heals every given target below full health by a percentage of its maximum. CanExecute reads
 * "target" or "targets" from Info, keeps the characters under full health, and stores them as
 * "finalTargets". OnBegin queues one heal action per stored target, and OnCast adds the health.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealAll : HealOther
{
    public HealAll(CharacterBase user) : base(user)
    {
        m_DisplayName = "Heal All!";
    }

    /// <summary>
    /// Does not call the base checks, so the inherited single-target selection never runs for this
    /// spell.
    /// </summary>
    public override bool CanExecute()
    {
        List<CharacterBase> possibleTargets = new List<CharacterBase>();

        if (Info.ContainsKey("target"))
        {
            possibleTargets.Add((Info["target"] as CharacterBase));
        }
        else if (Info.ContainsKey("targets"))
        {
            possibleTargets.AddRange((Info["targets"] as List<CharacterBase>));
        }

        if (possibleTargets.Count == 0)
        {
            return false;
        }

        List<CharacterBase> finalTargets = new List<CharacterBase>();

        foreach (CharacterBase character in possibleTargets)
        {
            // A ratio of 1 or more means no health is missing; for example, 50 of 50 gives 1 and
            // that character is left out.
            float percentHealth = character.Health / character.MaxHealth;
            if (percentHealth < 1.0f)
            {
                finalTargets.Add(character);
            }
        }

        if (finalTargets.Count == 0)
            return false;

        Info["finalTargets"] = finalTargets;

        return true;
    }

    protected override void OnCast()
    {
        // Does not call HealOther.OnCast, so only the list is healed; with healPercent 40, a
        // target with MaxHealth 80 gains 32.
        if (Info.ContainsKey("finalTargets") && Info.ContainsKey("healPercent"))
        {
            List<CharacterBase> finalTargets = (List<CharacterBase>)Info["finalTargets"];

            foreach (CharacterBase target in finalTargets)
            {
                target.vAddHealth((float)Info["healPercent"] * 0.01f * target.MaxHealth);
            }
        }
    }

    protected override void OnBegin()
    {
        //add casting action

        List<CharacterBase> finalTargets = (List<CharacterBase>)Info["finalTargets"];
        int index = 0;
        foreach (CharacterBase target in finalTargets)
        {
            ActionInfo castActionInfo = new ActionInfo();
            castActionInfo.actionTime = 3.0f;
            castActionInfo.message = "Heal!";
            castActionInfo.vfxTarget = target.gameObject;
            castActionInfo.vfx = "Heal";
            // Only the first action carries the sound, so several heal actions starting together
            // play it once.
            if (index == 0)
            {
                castActionInfo.sound = "Heal";
            
            }
            AddAction(SpellPhase.Casting.ToString(), castActionInfo);
            index++;
        }


        // This method replaces the base OnBegin without calling it, so the ability bubble logic is
        // repeated here.
        if (m_ShowAbility)
        {
            if (m_User != null && !m_User.IsPlayer())
            {
                EnemySpawned enemy = m_User as EnemySpawned;

                enemy.ShowAbilityBubble(m_DisplayName);
            }
        }
    }


}
