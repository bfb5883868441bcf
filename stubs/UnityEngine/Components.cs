// Stand-in for the Unity engine's built-in components and assets (audio, animation, rendering, IMGUI, attributes):
// silent and invisible; they remember what the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public class AudioClip : Object
    {
        public float length { get { return 1f; } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public float volume = 1f;
        public bool isPlaying;
        public int playCount;
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public sealed class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void Play(string stateName) { }
    }

    public sealed class AnimationState
    {
        public float length = 1f;
        public float time;
        public float speed = 1f;
        public string endEvent; // the clip's animation event at its end: a method sent to the object's scripts
    }

    // A clip plays for its length in scaled time, then its end event is sent.
    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        public string lastPlayed;
        public bool isPlaying;
        float m_Played;
        public AnimationState this[string name]
        {
            get { AnimationState s; if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState(); return s; }
        }
        public bool Play() { return Play(lastPlayed ?? "default"); }
        public bool Play(string animation) { isPlaying = true; lastPlayed = animation; m_Played = 0; return true; }
        internal void Advance(float deltaTime)
        {
            if (!isPlaying) return;
            AnimationState clip = this[lastPlayed];
            if ((m_Played += deltaTime) < clip.length) return;
            isPlaying = false;
            if (clip.endEvent != null) gameObject.SendMessage(clip.endEvent);
        }
        public void Stop() { isPlaying = false; }
        public void Stop(string name) { if (lastPlayed == name) isPlaying = false; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
    }
    public sealed class SpriteRenderer : Renderer { }
    public sealed class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
        public void SetVertexCount(int count) { }
        public void SetWidth(float start, float end) { }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public enum TextureFormat { ARGB32, RGBA32, RGB24 }
    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }
        public void Apply(bool updateMipmaps) { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIElement : Behaviour { }
    public sealed class GUIText : GUIElement
    {
        public string text;
        public int fontSize;
        public TextAnchor anchor;
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
    }

    public sealed class GUISkin : ScriptableObject { }
    public sealed class GUILayoutOption { }
    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }
    public sealed class Event
    {
        static readonly Event s_Current = new Event { type = EventType.Repaint };
        public static Event current { get { return s_Current; } }
        public EventType type { get; set; }
    }

    // IMGUI: what is drawn is recorded for the player's `show`; a button answers true when the player pressed it.
    public class GUI
    {
        public static Color color = Color.white;
        public static int depth { get; set; }
        internal static bool Pressed(string text)
        {
            Engine.GuiButtons.Add(text);
            if (Engine.GuiPress != text) return false;
            Engine.GuiPress = null;
            return true;
        }
        public static bool Button(Rect position, string text) { return Pressed(text); }
        public static void Label(Rect position, string text) { Engine.GuiLabels.Add(text); }
        public static void DrawTexture(Rect position, Texture image) { }
    }
    public class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
        public static void Label(string text, params GUILayoutOption[] options) { Engine.GuiLabels.Add(text); }
    }
}
