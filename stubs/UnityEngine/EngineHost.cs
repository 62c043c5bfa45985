// The host side of the Unity engine stand-in: not Unity API, but what Unity's player does around the
// scripts. It loads a scene built in code (Awake and OnEnable for the active objects, then Start before
// the first Update), runs frames with game time, delivers pointer clicks, key presses and OnGUI button
// presses, and quits. Device settings come from environment variables (see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static int ScreenWidth, ScreenHeight, AndroidSdkLevel;
        public static float Dpi;
        public static NetworkReachability Reachability;
        public static string AppVersion, PrefsPath;

        public static bool QuitRequested { get; internal set; }

        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static readonly List<string> GuiDrawn = new List<string>();
        internal static string GuiPress;

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Tuple<MonoBehaviour, string, float>> s_Invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static bool s_Loading;

        static EngineHost() { ReadSettings(); }

        /// <summary>Reads the device settings from the environment, with plain defaults.</summary>
        static void ReadSettings()
        {
            string[] screen = Env("PLAYER_SCREEN", "1280x720").Split('x');
            ScreenWidth = int.Parse(screen[0]);
            ScreenHeight = int.Parse(screen[1]);
            Dpi = float.Parse(Env("PLAYER_DPI", "320"), System.Globalization.CultureInfo.InvariantCulture);
            string network = Env("PLAYER_NETWORK", "wifi");
            Reachability = network == "none" ? NetworkReachability.NotReachable
                : network == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork
                : NetworkReachability.ReachableViaLocalAreaNetwork;
            AppVersion = Env("PLAYER_APP_VERSION", "1.0");
            AndroidSdkLevel = int.Parse(Env("PLAYER_ANDROID_SDK", "28"));
            PrefsPath = Env("PLAYER_PREFS", "player.prefs.json");
        }

        static string Env(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public static IList<GameObject> Roots { get { return s_Roots.AsReadOnly(); } }

        /// <summary>What OnGUI drew in the last frame.</summary>
        public static IList<string> LastGui { get { return GuiDrawn.AsReadOnly(); } }

        public static IEnumerable<GameObject> AllObjects()
        {
            return s_Roots.ToArray().SelectMany(Subtree);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.m_Transform.m_Children.ToArray())
                foreach (var g in Subtree(child.m_GameObject)) yield return g;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>A new launch: the old scene is destroyed, game time starts at 0, PlayerPrefs are read
        /// again, build makes the objects (no script runs meanwhile), then the active ones awake.</summary>
        public static void LoadScene(Action build)
        {
            UnloadScene();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Application.targetFrameRate = -1;
            AudioListener.volume = 1f;
            QuitRequested = false;
            Input.mousePosition = Vector3.zero;
            KeysDown.Clear();
            GuiPress = null;
            PlayerPrefs.Load();
            s_Loading = true;
            try { build(); }
            finally { s_Loading = false; }
            foreach (var root in s_Roots.ToArray()) Activate(root);
        }

        static void UnloadScene()
        {
            foreach (var root in s_Roots.ToArray()) DestroyNow(root);
            s_PendingDestroy.Clear();
            s_Invokes.Clear();
        }

        /// <summary>Takes a built object out of the scene, as a prefab asset: its scripts don't run.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.m_IsAsset = true;
            s_Roots.Remove(go);
        }

        /// <summary>One frame at the scene's frame rate (30 when none is set).</summary>
        public static void Step()
        {
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (var b in Behaviours().Where(b => b.m_OnEnabled && !b.m_Started))
            {
                b.m_Started = true;
                var routine = Call(b, "Start") as IEnumerator;
                if (routine != null) StartCoroutine(b, routine);
            }
            foreach (var b in Behaviours().Where(b => b.m_OnEnabled && b.m_Started)) Call(b, "Update");
            foreach (var invoke in s_Invokes.Where(i => i.Item3 <= Time.time).ToList())
            {
                s_Invokes.Remove(invoke);
                if (invoke.Item1) CallByName(invoke.Item1, invoke.Item2);
            }
            foreach (var b in Behaviours())
                foreach (var co in b.m_Coroutines.ToArray())
                    if (!co.m_Done && co.m_Frame != Time.frameCount && Time.time >= co.m_WaitUntil) Advance(b, co);
            foreach (var b in Behaviours().Where(b => b.m_OnEnabled && b.m_Started)) Call(b, "LateUpdate");
            GuiDrawn.Clear();
            // OnGUI is called once per frame here, where Unity calls it several times a frame,
            // once for each GUI event such as layout and repaint. Counters or side effects kept
            // inside OnGUI therefore run fewer times than on a device.
            foreach (var b in Behaviours().Where(b => b.m_OnEnabled && b.m_Started)) Call(b, "OnGUI");
            GuiPress = null;
            foreach (var pending in s_PendingDestroy.Where(p => p.Value <= Time.time).ToList())
            {
                s_PendingDestroy.Remove(pending);
                DestroyNow(pending.Key);
            }
            KeysDown.Clear();
        }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds - 0.0001f;
            while (Time.time < end && !QuitRequested) Step();
        }

        /// <summary>Pointer down, up and click on the object, each to the nearest handler up the
        /// hierarchy; the pointer is at the object's screen position.</summary>
        public static void Click(GameObject go)
        {
            var camera = Camera.main;
            Vector3 screen = camera != null ? camera.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Input.mousePosition = screen;
            var data = new PointerEventData(EventSystem.current) { position = screen };
            // The object given is hit directly, with no raycast, so anything drawn on top of it on
            // screen, such as a blocking panel, does not take the click as it would through
            // Unity's input module. Each of down, up and click also finds its own handler up the
            // hierarchy, where Unity sends the click only to the object that took the press. No
            // enter, exit or drag events are sent.
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>Held down during the next frame.</summary>
        public static void PressKey(KeyCode key) { KeysDown.Add(key); }

        /// <summary>GUI.Button with this label returns true in the next frame's OnGUI.</summary>
        public static void PressGuiButton(string label) { GuiPress = label; }

        /// <summary>Application.Quit as the device does it: OnApplicationQuit, PlayerPrefs written, the
        /// scene destroyed.</summary>
        public static void Quit()
        {
            foreach (var b in Behaviours()) Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            UnloadScene();
        }

        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Debug.LogException(inner);
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo method;
            if (s_Methods.TryGetValue(key, out method)) return method;
            for (var t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                          .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
            s_Methods[key] = method;
            return method;
        }

        static object Call(MonoBehaviour b, string message)
        {
            var method = Find(b.GetType(), message);
            object result = null;
            if (method != null && !b.m_Destroyed) Guard(() => result = method.Invoke(b, null));
            return result;
        }

        static void CallByName(MonoBehaviour b, string name)
        {
            if (Find(b.GetType(), name) == null) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
            else Call(b, name);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go) && !go.m_IsAsset) s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            if (s_Loading || was == go.activeInHierarchy) return;
            if (was) Deactivate(go);
            else Activate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var g in Subtree(go).ToList())
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!g.activeInHierarchy) break;
                    Wake(mb);
                }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnabled && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_OnEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (var g in Subtree(go).ToList())
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToArray())
                {
                    mb.StopAllCoroutines();
                    if (!mb.m_OnEnabled) continue;
                    mb.m_OnEnabled = false;
                    Call(mb, "OnDisable");
                }
        }

        internal static void ComponentAdded(Component component)
        {
            var mb = component as MonoBehaviour;
            if (!s_Loading && mb != null && mb.m_GameObject.activeInHierarchy) Wake(mb);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            var mb = behaviour as MonoBehaviour;
            if (s_Loading || mb == null || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Wake(mb);
            else if (mb.m_OnEnabled)
            {
                mb.m_OnEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj) s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null)
            {
                var all = Subtree(go).ToList();
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var mb in all.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList()) Dispose(mb);
                foreach (var g in all)
                {
                    g.m_Destroyed = true;
                    foreach (var c in g.m_Components) c.m_Destroyed = true;
                }
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                else s_Roots.Remove(go);
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else if (component != null)
            {
                var mb = component as MonoBehaviour;
                if (mb != null && mb.m_OnEnabled)
                {
                    mb.m_OnEnabled = false;
                    Call(mb, "OnDisable");
                }
                if (mb != null) Dispose(mb);
                component.m_GameObject.m_Components.Remove(component);
                component.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        static void Dispose(MonoBehaviour mb)
        {
            mb.StopAllCoroutines();
            s_Invokes.RemoveAll(i => i.Item1 == mb);
            if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine();
            co.m_Stack.Push(routine);
            mb.m_Coroutines.Add(co);
            Advance(mb, co);
            return co;
        }

        /// <summary>Runs the coroutine to its next yield: null waits a frame, WaitForSeconds game time, a
        /// nested IEnumerator runs first.</summary>
        static void Advance(MonoBehaviour mb, Coroutine co)
        {
            co.m_Frame = Time.frameCount;
            co.m_WaitUntil = 0f;
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool moved = false;
                Guard(() => moved = top.MoveNext());
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count > 0) continue;
                    co.m_Done = true;
                    mb.m_Coroutines.Remove(co);
                    return;
                }
                var wait = top.Current as WaitForSeconds;
                var nested = top.Current as IEnumerator;
                if (wait != null) co.m_WaitUntil = Time.time + wait.m_Seconds;
                if (nested == null) return;
                co.m_Stack.Push(nested);
            }
        }

        internal static void Invoke(MonoBehaviour mb, string name, float time)
        {
            s_Invokes.Add(Tuple.Create(mb, name, Time.time + time));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return s_Invokes.Any(i => i.Item1 == mb && i.Item2 == name);
        }

        /// <summary>Instantiate: the object tree of a GameObject (or of a component's GameObject) with
        /// new components whose serialized fields are copied, references inside the tree pointing at the
        /// copies; runtime listeners and non-serialized state are not copied.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            var source = original as GameObject ?? ((Component)original).m_GameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopySerialized(pair.Key, pair.Value, map);
            clone.m_Transform.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(clone.m_Transform);
            else AddRoot(clone);
            if (!s_Loading && clone.activeInHierarchy) Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.m_Transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            s_Roots.Remove(go);
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;
            map[source.m_Transform] = go.m_Transform;
            foreach (var c in source.m_Components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.m_Transform.m_Children)
            {
                var childCopy = CloneTree(child.m_GameObject, map);
                childCopy.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        static void CopySerialized(object source, object target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    object value;
                    if (CloneValue(f.GetValue(source), map, out value)) f.SetValue(target, value);
                }
        }

        static bool CloneValue(object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            var obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                if (map.TryGetValue(obj, out mapped)) result = mapped;
                return true;
            }
            var type = value.GetType();
            if (value is Delegate || value is IDictionary) return false;
            // A serialized UnityEvent on the clone is a new, empty instance, so listeners set in
            // the Inspector are dropped along with runtime ones. Unity's Instantiate copies the
            // persistent listeners and drops only those added at runtime.
            if (value is UnityEngine.Events.UnityEventBase)
            {
                result = Activator.CreateInstance(type, true);
                return true;
            }
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item;
                    if (CloneValue(array.GetValue(i), map, out item)) copy.SetValue(item, i);
                }
                result = copy;
                return true;
            }
            var list = value as IList;
            if (list != null)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var element in list)
                {
                    object item;
                    copy.Add(CloneValue(element, map, out item) ? item : null);
                }
                result = copy;
                return true;
            }
            if ((type.Attributes & TypeAttributes.Serializable) == 0) return false;
            result = Activator.CreateInstance(type, true);
            CopySerialized(value, result, map);
            return true;
        }
    }
}
