/*
 * Carries a damage amount and a damage type, which defaults to melee.
 */
using UnityEngine;

public class SDamageInfo
{
    public enum EDamageType
    {
        eDamage_Melee,
    }

    public EDamageType damageType;
    public float fDamage;

    public SDamageInfo()
    {
        damageType = EDamageType.eDamage_Melee;
    }
}
