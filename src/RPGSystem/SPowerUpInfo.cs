/*
 * Describes a single power-up: its type, whether it applies to the attacker, and an icon object. A
 * new instance starts as none and false.
 */
using UnityEngine;

namespace RPGSystem
{
    public class SPowerUpInfo  {

        public ETilePowerUpType eType;
        public bool applyToAttacker;

        public GameObject icon;

        public SPowerUpInfo()
        {
            eType = ETilePowerUpType.none;
            applyToAttacker = false;
        }

    }
}
