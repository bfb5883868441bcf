/*
 * Base for battle abilities. A caller checks CanExecute, calls Execute, and then calls Update each
 * frame until IsDone returns true. With these defaults an ability can always run and is finished
 * at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A string-keyed bag of values that subclasses use for their settings and for the targets they
/// pick.
/// </summary>
public class AbilityInfo : Dictionary<string, object>
{
}

public class Ability
{
    protected CharacterBase m_User;
    protected CharacterBase m_Target;
    private AbilityInfo m_Info = new AbilityInfo();
    protected string m_DisplayName = "Ability!";
    protected bool m_ShowAbility = true;

    public Ability(CharacterBase user)
    {
        m_User = user;
    }

    public AbilityInfo Info
    {
        get { return m_Info; }
        set { m_Info = value; }
    }

    public virtual bool CanExecute()
    {
        return true;
    }

    public virtual void Execute()
    {

    }

    public virtual bool IsDone()
    {
        return true;
    }

    public virtual void Update()
    {

    }
}
