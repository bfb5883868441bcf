/*
 * Spell that spawns another enemy of the caster's own type. It can run when the battle has fewer
 * than three enemies or has a dead one. On Casting it instantiates that enemy's prefab and either
 * adds it to the battle or puts it in the first dead enemy's slot, then makes it drawn and alive.
 */
using UnityEngine;

public class Duplicate : Spell
{
    public Duplicate(CharacterBase parent) : base(parent)
    {
        m_DisplayName = "Duplicate!";
        m_ShowAbility = false;
    }

    public override bool CanExecute()
    {
        if (!base.CanExecute())
            return false;

        BattleController battleController = (BattleController)GameObject.FindObjectOfType(typeof(BattleController));

        if (battleController == null)
            return false;

        // With fewer than three enemies a new one is simply added; at three or more, a dead
        // enemy's slot must be available to reuse.
        if (battleController.Enemies.Count < 3)
            return true;

        foreach(CharacterBase character in battleController.Enemies)
        {
            if(!character.IsAlive)
            {
                return true;
            }
        }

        return false;
    }

    protected override void OnCast()
    {
        base.OnCast();

        // Treats the caster as an EnemySpawned; its library id selects the same kind of enemy to
        // copy.
        CharacterBaseInfo info = EnemyLibrary.GetEnemyInfo((m_User as EnemySpawned).Info.id);
        if (info == null)
        {
            Debug.LogWarning("Duplicate failed! Enemy Info not found!");
            return;
        }

        BattleController battleController = (BattleController)GameObject.FindObjectOfType(typeof(BattleController));
        Object newEnemy = Resources.Load("Prefabs/Enemies/" + info.prefab);
        GameObject newEnemyObj = (GameObject)GameObject.Instantiate(newEnemy, Vector3.zero, Quaternion.identity);

        EnemySpawned script = null;
        if (newEnemyObj != null)
        {
            newEnemyObj.name = info.title;
            script = newEnemyObj.GetComponent<EnemySpawned>();
            script.Setup(info);
        }
        else
        {
            Debug.Log("Duplicate Spell failed to spawn enemy of type: " + info.title);
        }


        // Same room rule as CanExecute, applied to the enemy list as it stands when the spell is
        // cast.
        if (battleController.Enemies.Count < 3)
        {
            battleController.AddEnemyDuringBattle(script);
        }
        else
        {
            foreach (CharacterBase character in battleController.Enemies)
            {
                if (!character.IsAlive)
                {
                    //move the new enemy into the (dead) enemy's position
                    if (newEnemyObj != null)
                    {
                        // Copying the dead enemy's parent and scale, with a zero local position,
                        // puts the newcomer exactly where that enemy stood.
                        newEnemyObj.transform.parent = character.gameObject.transform.parent;
                        newEnemyObj.transform.localScale = character.gameObject.transform.localScale;
                        newEnemyObj.transform.localPosition = Vector3.zero;

                        //replace the enemy
                        battleController.ReplaceEnemy(character, script);
                    }

                    // Only the first dead enemy found is replaced.
                    break;
                }
            }
        }

        //finalize enemy
        script.BecomeDrawn();
        script.ComeAlive();
    }

    protected override void OnBegin()
    {
        base.OnBegin();

        //add casting action
        ActionInfo castActionInfo = new ActionInfo();
        // OnCast runs as soon as this casting action starts, so the copy appears while the message
        // is still showing.
        castActionInfo.actionTime = 3.0f;
        castActionInfo.message = "Duplicate!";
        castActionInfo.sound = "Split";
        AddAction(SpellPhase.Casting.ToString(), castActionInfo);
    }
}
