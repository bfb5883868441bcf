// Stand-in for the Cartoon FX pack's pool (CFX_SpawnSystem, CFX_AutoDestructShuriken): plain; the pool hands out blank objects.
using UnityEngine;

public class CFX_SpawnSystem : MonoBehaviour
{
    public static bool AllObjectsLoaded
    {
        get { return true; }
    }

    // A new blank object named after the effect, active as asked.
    public static GameObject GetNextObject(GameObject sourceObj, bool activateObject = true)
    {
        GameObject go = new GameObject(sourceObj == null ? "CFX effect" : sourceObj.name);
        go.SetActive(activateObject);
        return go;
    }
}

public class CFX_AutoDestructShuriken : MonoBehaviour
{
}
