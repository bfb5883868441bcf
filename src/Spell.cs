/*
 * Runs an ability as a fixed sequence of phases: Began, Charging, Casting, Succeeded, then Done.
 * Execute enters Began. Each SetPhase starts the actions queued for that phase and then calls the
 * matching hook, and Update moves to the next phase once every running action has finished.
 * Subclasses queue actions with AddAction, usually from OnBegin for a later phase, and apply their
 * effect in a hook such as OnCast.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spell : Ability
{
    public enum SpellPhase
    {
        Began,
        Charging,
        Casting,
        Succeeded,
        Done
    }

    protected SpellPhase m_Phase;
    /// <summary>
    /// Queued action settings, keyed by phase name; the Action objects started from them are kept
    /// in m_CurrentActions.
    /// </summary>
    protected Dictionary<string, List<ActionInfo>> m_Actions = new Dictionary<string, List<ActionInfo>>();
    private List<Action> m_CurrentActions = new List<Action>();

    public Spell(CharacterBase user) : base(user)
    {

    }

    public override void Execute()
    {
        SetPhase(SpellPhase.Began);
    }

    public override bool IsDone()
    {
        // Reaching Done is not enough on its own; any actions started in the Done phase must also
        // finish.
        return m_Phase == SpellPhase.Done && m_CurrentActions.Count == 0;
    }

    public override void Update()
    {
        if (m_Phase == SpellPhase.Done)
            return;

        //if the phase is done, move to next
        if (m_CurrentActions.Count == 0)
        {
            // With no running actions, a phase ends on the next Update, so a phase with nothing
            // queued lasts one frame.
            NextPhase();
        }
        else
        {
            // Finished actions are collected first and removed after the loop, because removing
            // items from a List while enumerating it throws.
            List<Action> completeActions = new List<Action>();

            foreach (Action action in m_CurrentActions)
            {
                action.Update();

                if (action.done)
                    completeActions.Add(action);
            }

            foreach (Action action in completeActions)
            {
                m_CurrentActions.Remove(action);
            }
        }
    }

    public virtual void SetPhase(SpellPhase phase)
    {
        m_Phase = phase;

        //perform actions
        ExecuteActionsForPhase(m_Phase);

        // Actions start before the hook runs, so anything a hook queues for its own phase will not
        // play; it has to target a later phase.
        switch (m_Phase)
        {
            case SpellPhase.Began:
                {
                    OnBegin();
                    break;
                }
            case SpellPhase.Charging:
                {
                    OnCharged();
                    break;
                }
            case SpellPhase.Casting:
                {
                    OnCast();
                    break;
                }
            case SpellPhase.Succeeded:
                {
                    OnSucceeded();
                    break;
                }
            case SpellPhase.Done:
                {
                    OnDone();
                    break;
                }
        }
    }

    private void NextPhase()
    {
        // Steps through the enum in order; from Succeeded (3) the next phase is Done (4), and the
        // bound keeps the value from going past Done.
        var next = ((int)m_Phase + 1 < 5) ? (SpellPhase)((int)m_Phase + 1) : SpellPhase.Done;
        SetPhase(next);
    }

    private void ExecuteActionsForPhase(SpellPhase phase)
    {
        if (HasActionsForPhase(phase))
        {
            foreach (ActionInfo ainfo in m_Actions[phase.ToString()])
            {
				Action actionToExecute = new Action();
                actionToExecute.info = ainfo;
                actionToExecute.Start();

                m_CurrentActions.Add(actionToExecute);
            }
        }
    }

    private bool HasActionsForPhase(SpellPhase phase)
    {
        return m_Actions.ContainsKey(phase.ToString());
    }

    #region Overridable Methods
    protected virtual void OnBegin()
    {
        if (m_ShowAbility)
        {
            if (m_User != null && !m_User.IsPlayer())
            {
                EnemySpawned enemy = m_User as EnemySpawned;

                enemy.ShowAbilityBubble(m_DisplayName);
            }
        }
    }

    protected virtual void OnCharged()
    {

    }

    protected virtual void OnCast()
    {

    }

    protected virtual void OnSucceeded()
    {

    }

    protected virtual void OnDone()
    {
        if (m_ShowAbility)
        {
            if (m_User != null && !m_User.IsPlayer())
            {
                EnemySpawned enemy = m_User as EnemySpawned;

                enemy.HideAbilityBubble();
            }
        }
    }
    #endregion

    protected virtual void AddAction(string phase, ActionInfo ainfo)
    {
        if (!m_Actions.ContainsKey(phase))
        {
            // The list is created on first use so that several actions can share one phase.
            m_Actions[phase] = new List<ActionInfo>();
        }

        m_Actions[phase].Add(ainfo);
    }
}
