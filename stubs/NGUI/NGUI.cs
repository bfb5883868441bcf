// Stand-in for NGUI 3.x: plain widgets that hold what the scripts set; buttons, triggers and delegates really call their targets.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIWidget : UIRect
{
    public Color color = new Color(1, 1, 1, 1);
    public int width = 100;
    public int height = 100;
    public void MarkAsChanged() { }
}

public abstract class UIBasicSprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : UIRect
{
    public Vector2 clipOffset;
}

public class UIAtlas : MonoBehaviour { }
public class UISpriteAnimation : MonoBehaviour { }
public class UIGrid : MonoBehaviour
{
    public void Reposition() { }
}

public class UIProgressBar : MonoBehaviour
{
    public float value = 1f;
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}

public class UIButton : MonoBehaviour
{
    // As in NGUI, a button is enabled through its collider: a disabled one takes no tap.
    public bool isEnabled
    {
        set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; }
    }
}

public class TweenAlpha : MonoBehaviour
{
    public float value = 1f;
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        tween.value = alpha;
        foreach (UIRect rect in go.GetComponents<UIRect>()) rect.alpha = alpha;
        return tween;
    }
}

// Calls its target's method by name when its object is clicked.
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    void OnClick()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public void Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName)) return;
        MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if (m != null) m.Invoke(target, null);
    }
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    void OnPress(bool pressed) { if (pressed) EventDelegate.Execute(onPress); }
}

// Passes the player's taps to an object: OnPress(true), OnPress(false), then OnClick, as NGUI's camera does
// (an object whose collider is off takes no taps).
public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
    public static bool IsHighlighted(GameObject go) { return hoveredObject == go; }
    public static void Click(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        if (collider != null && !collider.enabled) return;
        hoveredObject = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        if (go) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (go) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        hoveredObject = null;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }
    public static void SetActiveSelf(GameObject go, bool state) { if (go) go.SetActive(state); }
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
    public static int AdjustDepth(GameObject go, int adjustment) { return 0; }
    public static void Destroy(Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }
    public static void DestroyImmediate(Object obj) { Object.DestroyImmediate(obj); }
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }
}
