// Stand-in for the Unity engine's runtime: scenes, lifecycle messages, the frame loop, coroutines, Instantiate,
// Destroy and the scene's inspector slots. The example player (stubs/Player) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> s_Destroys = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<string, Action> s_SceneBuilders = new Dictionary<string, Action>();
        static readonly List<string> s_SceneNames = new List<string>();
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly MainThreadScheduler s_Scheduler = new MainThreadScheduler();
        static bool s_Loading;
        static string s_PendingLevel;

        public static string LoadedLevelName = "";
        public static int LoadedLevel = -1;
        public static int FrameCount;
        public static float TimeScaled, LevelLoadTime;
        public static bool QuitRequested;
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static string GuiPress;
        public static readonly List<string> GuiLabels = new List<string>();
        public static readonly List<string> GuiButtons = new List<string>();
        public static readonly List<string> Errors = new List<string>();

        // ---------- scenes and prefabs (set up by the player) ----------
        public static void RegisterScene(string name, Action build) { s_SceneBuilders[name] = build; s_SceneNames.Add(name); }
        public static void RegisterPrefab(string path, GameObject prefab) { MarkAsset(prefab); FillSlots(prefab, prefab); s_Prefabs[path] = prefab; }
        public static GameObject GetPrefab(string path) { GameObject go; s_Prefabs.TryGetValue(path, out go); return go; }
        public static IEnumerable<GameObject> Objects { get { return s_Objects.ToArray(); } }

        // Resets the engine's whole state (tests start from here).
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray()) Kill(go);
            s_Objects.Clear(); s_Coroutines.Clear(); s_Destroys.Clear(); s_SceneBuilders.Clear(); s_SceneNames.Clear(); s_Prefabs.Clear();
            s_PendingLevel = null; LoadedLevelName = ""; LoadedLevel = -1; FrameCount = 0; TimeScaled = LevelLoadTime = 0;
            QuitRequested = false; KeysDown.Clear(); GuiPress = null; GuiLabels.Clear(); GuiButtons.Clear(); Errors.Clear();
            Time.timeScale = 1f; PlayerPrefs.Unload(); s_Scheduler.Clear(); SocialRecord.progress.Clear();
        }

        public static void RequestLoad(string name)
        {
            if (!s_SceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_PendingLevel = name;
        }
        public static void RequestLoad(int index)
        {
            if (index < 0 || index >= s_SceneNames.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            s_PendingLevel = s_SceneNames[index];
        }

        public static void LoadNow(string name)
        {
            Action build = s_SceneBuilders[name];
            foreach (GameObject go in s_Objects.ToArray()) Kill(go);
            s_Objects.Clear(); s_Coroutines.Clear(); s_Destroys.Clear();
            LoadedLevelName = name; LoadedLevel = s_SceneNames.IndexOf(name); LevelLoadTime = TimeScaled;
            s_Loading = true;
            try { build(); }
            finally { s_Loading = false; }
            foreach (GameObject go in s_Objects.ToArray())
                if (go.transform.parent == null) FillSlots(go, null);
            foreach (GameObject go in s_Objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
        }

        // ---------- the frame loop ----------
        public static void Step() { RunOnMainThread(Frame); }
        // Runs an action on the main thread as a frame does: the task continuations it starts run at the next frame.
        public static void RunOnMainThread(Action action)
        {
            Task task = new Task(action);
            task.RunSynchronously(s_Scheduler);
            if (task.IsFaulted) throw task.Exception.InnerException;
        }
        // Runs an action at the start of the next frame, as a service's answer arrives (its exceptions are logged).
        internal static void Later(Action action) { new Task(() => { try { action(); } catch (Exception e) { LogException(e); } }).Start(s_Scheduler); }
        public static void Wait(float seconds) { int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4); for (int i = 0; i < frames && !QuitRequested; i++) Step(); }

        static void Frame()
        {
            FrameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            TimeScaled += Time.deltaTime;
            s_Scheduler.RunPending();
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.m_Started && Runs(mb)) { mb.m_Started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && Runs(mb)) Call(mb, "Update");
            StepCoroutines();
            foreach (GameObject go in s_Objects.ToArray())
                foreach (Component c in go.m_Components.ToArray()) { Animation a = c as Animation; if (a != null && a.enabled && go.activeInHierarchy) a.Advance(Time.deltaTime); }
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && Runs(mb)) Call(mb, "LateUpdate");
            GuiLabels.Clear(); GuiButtons.Clear();
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && Runs(mb)) Call(mb, "OnGUI");
            GuiPress = null; KeysDown.Clear();
            for (int i = s_Destroys.Count - 1; i >= 0; i--)
                if (s_Destroys[i].Key <= TimeScaled) { Object o = s_Destroys[i].Value; s_Destroys.RemoveAt(i); DestroyNow(o); }
            if (s_PendingLevel != null) { string level = s_PendingLevel; s_PendingLevel = null; LoadNow(level); }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects)
                foreach (Component c in go.m_Components) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null) list.Add(mb); }
            return list;
        }
        static bool Runs(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, bool anyArity)
        {
            string key = type.FullName + ":" + name + anyArity;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && (m.GetParameters().Length == 0 || (anyArity && m.GetParameters().Length == 1))) { found = m; break; }
            s_Methods[key] = found;
            return found;
        }
        internal static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, false);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, null);
                if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }
        public static void LogException(Exception e)
        {
            Errors.Add(e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine("[Exception] " + e);
        }

        // ---------- lifecycle ----------
        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static void MarkAsset(GameObject go)
        {
            go.m_IsAsset = true; s_Objects.Remove(go);
            foreach (Transform t in go.transform.m_Children) MarkAsset(t.gameObject);
        }

        static void Activate(GameObject go)
        {
            if (s_Loading || go.m_IsAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && !mb.m_OnEnableCalled && go.activeInHierarchy) { mb.m_OnEnableCalled = true; Call(mb, "OnEnable"); }
            }
            foreach (Transform t in go.transform.m_Children.ToArray()) if (t.gameObject.m_ActiveSelf) Activate(t.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                StopCoroutines(mb);
                if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
            }
            foreach (Transform t in go.transform.m_Children.ToArray()) if (t.gameObject.m_ActiveSelf) Deactivate(t.gameObject);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_ActiveSelf == value) return;
            bool wasActive = go.activeInHierarchy;
            go.m_ActiveSelf = value;
            if (go.m_IsAsset) return;
            if (!wasActive && go.activeInHierarchy) Activate(go);
            else if (wasActive && !go.activeInHierarchy) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.m_Awoken || s_Loading || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.m_OnEnableCalled) { mb.m_OnEnableCalled = true; Call(mb, "OnEnable"); }
            else if (!mb.enabled && mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            go.Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !s_Loading && !go.m_IsAsset && go.activeInHierarchy)
            {
                mb.m_Awoken = true; Call(mb, "Awake");
                if (mb.enabled) { mb.m_OnEnableCalled = true; Call(mb, "OnEnable"); }
            }
            return c;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!Object.Alive(obj)) return;
            s_Destroys.Add(new KeyValuePair<float, Object>(TimeScaled + t, obj));
        }
        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            Component comp = obj as Component;
            if (comp != null && !(comp is Transform))
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null) { StopCoroutines(mb); if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); } if (mb.m_Awoken) Call(mb, "OnDestroy"); }
                comp.m_Destroyed = true; comp.gameObject.m_Components.Remove(comp);
                return;
            }
            GameObject go = comp != null ? comp.gameObject : obj as GameObject;
            if (go == null) { obj.m_Destroyed = true; return; }
            if (go.activeInHierarchy && !go.m_IsAsset) Deactivate(go);
            if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
            Kill(go);
        }
        static void Kill(GameObject go)
        {
            foreach (Transform t in go.transform.m_Children.ToArray()) Kill(t.gameObject);
            foreach (Component c in go.m_Components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_Awoken && !mb.m_Destroyed) { StopCoroutines(mb); Call(mb, "OnDestroy"); }
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        // ---------- finding ----------
        public static string PathOf(Transform t) { return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name; }

        internal static GameObject Find(string name)
        {
            foreach (GameObject go in s_Objects)
                if (go.activeInHierarchy && (go.name == name || PathOf(go.transform) == name.TrimStart('/'))) return go;
            return null;
        }
        internal static List<Object> FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in s_Objects)
            {
                if (!go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { list.Add(go); continue; }
                foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }
        internal static Object FindObjectOfType(Type type) { List<Object> all = FindObjectsOfType(type); return all.Count > 0 ? all[0] : null; }

        // The scene's component of a type, active ones first (for the player's `call`).
        public static Component FindInScene(Type type)
        {
            Component inactive = null;
            foreach (GameObject go in s_Objects)
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c))
                    {
                        if (go.activeInHierarchy) return c;
                        if (inactive == null) inactive = c;
                    }
            return inactive;
        }

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), methodName, true);
                if (m == null) continue;
                received = true;
                object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { LogException(e.InnerException); }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return new Coroutine { done = true };
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (co.owner == (object)owner) { co.done = true; s_Coroutines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = FrameCount;
            co.waitUntil = -1; co.waitFor = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.done = true; break; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
                if (cur is WaitForSeconds) { co.waitUntil = TimeScaled + ((WaitForSeconds)cur).m_Seconds; return; }
                if (cur is Coroutine) { if (((Coroutine)cur).done) continue; co.waitFor = (Coroutine)cur; return; }
                return;
            }
            s_Coroutines.Remove(co);
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.done || co.lastFrame == FrameCount) continue;
                if (!Object.Alive(co.owner) || !co.owner.gameObject.activeInHierarchy) { co.done = true; s_Coroutines.Remove(co); continue; }
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (co.waitUntil >= 0 && TimeScaled < co.waitUntil - 1e-5f) continue;
                Advance(co);
            }
        }

        // ---------- Instantiate: a deep copy of the hierarchy and its components' fields ----------
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool loading = s_Loading;
            s_Loading = true;
            GameObject clone;
            try
            {
                clone = CloneTree(src, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            finally { s_Loading = loading; }
            clone.name = src.name + "(Clone)";
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            if (clone.activeInHierarchy) Activate(clone);
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf; go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly || f.FieldType.IsSubclassOf(typeof(Delegate))) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.DeclaringType.Assembly == typeof(Engine).Assembly;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    object v = f.GetValue(from);
                    object copy;
                    if (CloneValue(v, map, out copy)) f.SetValue(to, copy);
                }
        }

        static bool CloneValue(object v, Dictionary<Object, Object> map, out object copy)
        {
            copy = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            Object uo = v as Object;
            if (uo != null) { Object m; if (map.TryGetValue(uo, out m)) copy = m; return true; }
            Array arr = v as Array;
            if (arr != null)
            {
                Array a = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) { object e; CloneValue(arr.GetValue(i), map, out e); a.SetValue(e, i); }
                copy = a; return true;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) { object e; CloneValue(item, map, out e); list.Add(e); }
                copy = list; return true;
            }
            if (type.IsSerializable || type.Assembly == typeof(Engine).Assembly)
            {
                object o = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, o, map);
                copy = o; return true;
            }
            return false;
        }

        // ---------- the inspector's slots: every public or [SerializeField] reference field left null ----------
        // A slot for one of the game's scripts gets the scene's object of that type, or stays empty (a slot cannot
        // point into another scene); any other slot gets a new blank placeholder object.
        static void FillSlots(GameObject root, GameObject prefabRoot)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>())
            {
                if (c.GetType().Assembly == typeof(Engine).Assembly) continue;
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsStatic || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                        Type ft = f.FieldType;
                        if (ft.IsArray && IsSlotType(ft.GetElementType()))
                        {
                            if (f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                        }
                        else if (IsSlotType(ft) && !Object.Alive((Object)f.GetValue(c)))
                            f.SetValue(c, Placeholder(ft, c.GetType().Name + "." + f.Name, prefabRoot));
                    }
            }
        }
        static bool IsSlotType(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

        static Object Placeholder(Type type, string name, GameObject prefabRoot)
        {
            if (type.Assembly != typeof(Engine).Assembly) return prefabRoot == null ? FindInScene(type) : null;
            bool loading = s_Loading;
            s_Loading = true;
            try
            {
                GameObject go = new GameObject("~" + name);
                if (prefabRoot != null) { go.transform.m_Parent = prefabRoot.transform; prefabRoot.transform.m_Children.Add(go.transform); MarkAsset(go); }
                if (type == typeof(GameObject)) return go;
                if (type == typeof(Transform)) return go.transform;
                Type concrete = type.IsAbstract ? null : type;
                return concrete == null ? null : go.AddComponent(concrete);
            }
            finally { s_Loading = loading; }
        }

        sealed class MainThreadScheduler : TaskScheduler
        {
            readonly List<Task> m_Queue = new List<Task>();
            protected override void QueueTask(Task task) { lock (m_Queue) m_Queue.Add(task); }
            protected override bool TryExecuteTaskInline(Task task, bool previouslyQueued) { return TryExecuteTask(task); }
            protected override IEnumerable<Task> GetScheduledTasks() { lock (m_Queue) return m_Queue.ToArray(); }
            public void Clear() { lock (m_Queue) m_Queue.Clear(); }
            public void RunPending()
            {
                Task[] tasks;
                lock (m_Queue) { tasks = m_Queue.ToArray(); m_Queue.Clear(); }
                foreach (Task t in tasks) TryExecuteTask(t);
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int lastFrame;
        internal float waitUntil = -1;
        internal Coroutine waitFor;
    }
}
