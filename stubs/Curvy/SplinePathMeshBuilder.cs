// Stand-in for the Curvy spline plugin's SplinePathMeshBuilder: plain; holds ToTF, Refresh does nothing.
using UnityEngine;

public class SplinePathMeshBuilder : MonoBehaviour
{
    public float ToTF = 1f;

    public void Refresh()
    {
    }
}
