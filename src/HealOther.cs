/*
 * Heals the single most wounded candidate by a percentage of its maximum health, 40 percent by
 * default. CanExecute reads "target" or "targets" from Info and stores the character with the
 * lowest health ratio below full as "finalTarget". OnBegin queues a heal effect on that character,
 * and OnCast adds the health.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealOther : Spell
{
    public HealOther(CharacterBase user) : base(user)
    {
        Info.Add("healPercent", 40.0f);
        m_DisplayName = "Heal!";
        m_ShowAbility = false;
    }


    public override bool CanExecute()
    {
        if (!base.CanExecute())
            return false;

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

        // Starting at 1 means a full-health character is never chosen; with ratios 0.5 and 0.3,
        // the 0.3 character is picked.
        float lowestHealth = 1.0f;
        foreach (CharacterBase character in possibleTargets)
        {
            float percentHealth = character.Health / character.MaxHealth;
            if (percentHealth < 1.0f && percentHealth < lowestHealth)
            {
                lowestHealth = percentHealth;
                Info["finalTarget"] = character;
            }
        }

        // The entry stays in Info after this call, so OnBegin and OnCast can read the chosen
        // character later.
        if (Info.ContainsKey("finalTarget"))
            return true;

        return false;
    }

    protected override void OnCast()
    {
        base.OnCast();

        if (Info.ContainsKey("finalTarget") && Info.ContainsKey("healPercent"))
        {
            CharacterBase target = (Info["finalTarget"] as CharacterBase);
            // The percentage becomes a share of maximum health; for example, 40 percent of
            // MaxHealth 50 adds 20.
            target.vAddHealth((float)Info["healPercent"] * 0.01f * target.MaxHealth);
        }
    }

    protected override void OnBegin()
    {
        base.OnBegin();

        //add casting action
        ActionInfo castActionInfo = new ActionInfo();
        castActionInfo.actionTime = 3.0f;
        castActionInfo.message = "Heal!";
        castActionInfo.vfxTarget = (Info["finalTarget"] as CharacterBase).gameObject;
        castActionInfo.vfx = "Heal";
        castActionInfo.sound = "Heal";
        AddAction(SpellPhase.Casting.ToString(), castActionInfo);


    }


}
