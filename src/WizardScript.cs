/*
 * Component with two public methods, Cackle and DarknessOn, whose bodies are empty.
 */
using UnityEngine;

public class WizardScript : MonoBehaviour
{
    public void Cackle()
    {
    }

    public void DarknessOn()
    {
    }
}
