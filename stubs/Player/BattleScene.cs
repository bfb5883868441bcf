// The example player's set-up of scene 2, Level_Dynamic (the battle).
using UnityEngine;

namespace ExamplePlayer
{
    public static partial class Scenes
    {
        static void BuildBattle()
        {
        }
    }
}
