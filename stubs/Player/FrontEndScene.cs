// The example player's set-up of scene 1, NewFrontEnd (the map).
using UnityEngine;

namespace ExamplePlayer
{
    public static partial class Scenes
    {
        static void BuildFrontEnd()
        {
        }
    }
}
