/*
 * While enabled, sets its local position to (0, 0, -10) and clears displayUnityGUI on the first
 * BattleController found, setting it again when disabled.
 */
using UnityEngine;

[AddComponentMenu("WGB Example Project/Hide UnityGUI")]
public class HideUnityGUI : MonoBehaviour
{
    BattleController battleController;

    private void OnEnable()
    {
        transform.localPosition = Vector3.back * 10;
        if (!battleController) battleController = FindObjectOfType(typeof (BattleController)) as BattleController;
        if (battleController) battleController.displayUnityGUI = false;
    }

    private void OnDisable()
    {
        if (battleController) battleController.displayUnityGUI = true;
    }

}
