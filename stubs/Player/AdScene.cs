// The example player's set-up of scene 3, Ad (the rewarded-video offer).
using UnityEngine;

namespace ExamplePlayer
{
    public static partial class Scenes
    {
        static void BuildAd()
        {
        }
    }
}
