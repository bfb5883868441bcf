// Stand-in for iTween: plain; the target takes its end scale or rotation at once.
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { target.transform.localScale = scale; }
    public static void ScaleBy(GameObject target, Vector3 amount, float time) { target.transform.localScale = Vector3.Scale(target.transform.localScale, amount); }
    public static void RotateBy(GameObject target, Vector3 amount, float time) { target.transform.Rotate(amount.x * 360f, amount.y * 360f, amount.z * 360f); }
}
