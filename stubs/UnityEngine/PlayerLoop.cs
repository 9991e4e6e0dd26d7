// Stand-in for the Unity player's frame loop (no Unity counterpart by this name): the host calls PlayerLoop.Frame once a frame.
//
// Use (stubs/Player, tests):
//     var go = new GameObject("Game"); go.AddComponent<Game>();   // Awake and OnEnable run here
//     while (running) { PlayerLoop.Frame(1f / 30f); }            // Start, Update, coroutines, LateUpdate, Destroy
//     PlayerLoop.RootObjects()                                    // the live root GameObjects (to show the screen)
//     PlayerLoop.Reset()                                          // drop every object and zero the clock (between tests)
//     PlayerLoop.RethrowExceptions = true                         // a test wants a script's exception thrown, not logged
//
// One Frame(dt): Time advances (deltaTime = dt * timeScale, time, frameCount, realtimeSinceStartup += dt);
// due Invoke calls run; Start runs once on each active, enabled MonoBehaviour not yet started; Update on each;
// coroutines resume (null: next frame; WaitForSeconds: after that much game time; WWW/AsyncOperation: when isDone;
// Coroutine: when it ends; a nested IEnumerator runs inside); LateUpdate; WaitForEndOfFrame coroutines resume;
// objects passed to Destroy are destroyed (OnDisable, OnDestroy). An exception in a script is logged and the frame
// goes on, as in Unity, unless RethrowExceptions is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        struct PendingInvoke
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        struct PendingDestroy
        {
            public Object target;
            public float time;
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // When true, an exception thrown by a script (message, coroutine, Invoke) is rethrown instead of logged.
        public static bool RethrowExceptions { get; set; }

        // Runs one frame of dt seconds (see the top of this file).
        public static void Frame(float deltaTime)
        {
            if (deltaTime < 0f)
            {
                deltaTime = 0f;
            }
            Time.frameCount++;
            // Time.deltaTime is the given step times timeScale with no upper limit, unlike Unity,
            // which caps it at Time.maximumDeltaTime after a long frame.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // realtimeSinceStartup grows by the unscaled step passed to Frame, not by wall-clock
            // time as in Unity, so it stands still between calls.
            Time.realtimeSinceStartup += deltaTime;

            RunInvokes();

            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            MonoBehaviour[] behaviours = s_Behaviours.ToArray();
            for (int i = 0; i < behaviours.Length; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (Running(mb) && !mb.m_Started)
                {
                    mb.m_Started = true;
                    IEnumerator routine = Send(mb, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
            for (int i = 0; i < behaviours.Length; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (Running(mb) && mb.m_Started)
                {
                    Send(mb, "Update");
                }
            }
            StepCoroutines(false);
            for (int i = 0; i < behaviours.Length; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (Running(mb) && mb.m_Started)
                {
                    Send(mb, "LateUpdate");
                }
            }
            StepCoroutines(true);
            RunDestroys();
        }

        // The live GameObjects that have no parent, in creation order.
        public static GameObject[] RootObjects()
        {
            s_Objects.RemoveAll(g => g.m_Destroyed);
            List<GameObject> roots = new List<GameObject>();
            for (int i = 0; i < s_Objects.Count; i++)
            {
                GameObject g = s_Objects[i];
                if (!g.m_IsAsset && !ReferenceEquals(g.m_Transform, null) && ReferenceEquals(g.m_Transform.m_Parent, null))
                {
                    roots.Add(g);
                }
            }
            return roots.ToArray();
        }

        // Forgets every object (no messages are sent), every coroutine and pending call, and zeroes Time.
        public static void Reset()
        {
            for (int i = 0; i < s_Objects.Count; i++)
            {
                GameObject g = s_Objects[i];
                for (int j = 0; j < g.m_Components.Count; j++)
                {
                    g.m_Components[j].m_Destroyed = true;
                }
                g.m_Destroyed = true;
            }
            for (int i = 0; i < s_Coroutines.Count; i++)
            {
                s_Coroutines[i].Stop();
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
        }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_EnableSent;
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            if (RethrowExceptions)
            {
                ExceptionDispatchInfo.Capture(e).Throw();
            }
            Debug.LogError(e);
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_Methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_Methods[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(name, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            byName[name] = found;
            return found;
        }

        // Calls the parameterless method of that name if the behaviour has one; returns its result.
        internal static object Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(mb, null);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
        {
            Component[] comps = go.m_Components.ToArray();
            for (int i = 0; i < comps.Length; i++)
            {
                MonoBehaviour mb = comps[i] as MonoBehaviour;
                if (ReferenceEquals(mb, null) || mb.m_Destroyed)
                {
                    continue;
                }
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo found = null;
                    object[] args = null;
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (m.Name != methodName)
                        {
                            continue;
                        }
                        ParameterInfo[] ps = m.GetParameters();
                        if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                        {
                            found = m;
                            args = new object[] { value };
                            break;
                        }
                        if (ps.Length == 0)
                        {
                            found = m;
                            args = null;
                        }
                    }
                    if (found != null)
                    {
                        try
                        {
                            found.Invoke(mb, args);
                        }
                        catch (Exception e)
                        {
                            Report(e);
                        }
                        break;
                    }
                }
            }
        }

        // ---- object life ----

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        // Puts a new component on a GameObject; a MonoBehaviour gets Awake/OnEnable if the object is active.
        internal static void Attach(Component c, GameObject go)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            Transform t = c as Transform;
            if (!ReferenceEquals(t, null))
            {
                go.m_Transform = t;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null))
            {
                s_Behaviours.Add(mb);
                Sync(mb);
            }
        }

        // Brings a behaviour's messages in line with its state: Awake once active, OnEnable/OnDisable as it runs or stops.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || ReferenceEquals(mb.m_GameObject, null))
            {
                return;
            }
            bool active = mb.m_GameObject.activeInHierarchy;
            if (active && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
                active = mb.m_GameObject.activeInHierarchy && !mb.m_Destroyed;
            }
            bool run = active && mb.m_Enabled;
            if (run && !mb.m_EnableSent)
            {
                mb.m_EnableSent = true;
                Send(mb, "OnEnable");
            }
            else if (!run && mb.m_EnableSent)
            {
                mb.m_EnableSent = false;
                Send(mb, "OnDisable");
            }
            if (!active)
            {
                StopCoroutines(mb, null);
            }
        }

        // Sync for every behaviour on an object and below it (after its active state or parent changed).
        internal static void SyncTree(GameObject go)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            CollectBehaviours(go, list);
            for (int i = 0; i < list.Count; i++)
            {
                Sync(list[i]);
            }
        }

        static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
        {
            for (int i = 0; i < go.m_Components.Count; i++)
            {
                MonoBehaviour mb = go.m_Components[i] as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                {
                    list.Add(mb);
                }
            }
            if (ReferenceEquals(go.m_Transform, null))
            {
                return;
            }
            Transform[] children = go.m_Transform.m_Children.ToArray();
            for (int i = 0; i < children.Length; i++)
            {
                CollectBehaviours(children[i].m_GameObject, list);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            PendingDestroy d;
            d.target = obj;
            d.time = Time.time + (delay > 0f ? delay : 0f);
            s_Destroys.Add(d);
        }

        static void RunDestroys()
        {
            if (s_Destroys.Count == 0)
            {
                return;
            }
            float now = Time.time;
            List<Object> due = new List<Object>();
            s_Destroys.RemoveAll(d =>
            {
                if (d.time <= now)
                {
                    due.Add(d.target);
                    return true;
                }
                return false;
            });
            for (int i = 0; i < due.Count; i++)
            {
                DestroyNow(due[i]);
            }
            s_Objects.RemoveAll(g => g.m_Destroyed);
        }

        static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (!ReferenceEquals(c, null))
            {
                if (c is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + c.name + "'. Destroy the GameObject instead.");
                    return;
                }
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null))
            {
                if (mb.m_EnableSent)
                {
                    mb.m_EnableSent = false;
                    Send(mb, "OnDisable");
                }
                if (mb.m_Awoken)
                {
                    Send(mb, "OnDestroy");
                }
                StopCoroutines(mb, null);
                s_Invokes.RemoveAll(p => ReferenceEquals(p.target, mb));
            }
            c.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            // OnDisable everywhere below first, then OnDestroy, then the objects are gone.
            go.m_Dying = true;
            SyncTree(go);
            List<GameObject> all = new List<GameObject>();
            CollectObjects(go, all);
            for (int i = all.Count - 1; i >= 0; i--)
            {
                GameObject g = all[i];
                Component[] comps = g.m_Components.ToArray();
                for (int j = comps.Length - 1; j >= 0; j--)
                {
                    DestroyComponent(comps[j]);
                }
                g.m_Destroyed = true;
            }
            Transform p = go.m_Transform.m_Parent;
            if (!ReferenceEquals(p, null))
            {
                p.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
            }
        }

        static void CollectObjects(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            Transform[] children = go.m_Transform.m_Children.ToArray();
            for (int i = 0; i < children.Length; i++)
            {
                CollectObjects(children[i].m_GameObject, all);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (ReferenceEquals(go, null) && ReferenceEquals(comp, null))
            {
                return original.CloneAsset();
            }
            if (ReferenceEquals(go, null))
            {
                go = comp.m_GameObject;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> copies = new List<Component>();
            GameObject root = CopyTree(go, null, map, copies);
            root.name = go.name + "(Clone)";
            // the copy stands where the original stands in the world
            root.m_Transform.localPosition = go.m_Transform.position;
            root.m_Transform.localRotation = go.m_Transform.rotation;
            for (int i = 0; i < copies.Count; i++)
            {
                RemapFields(copies[i], map);
            }
            for (int i = 0; i < copies.Count; i++)
            {
                MonoBehaviour mb = copies[i] as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                {
                    s_Behaviours.Add(mb);
                }
            }
            SyncTree(root);
            return ReferenceEquals(comp, null) ? (Object)root : (Object)map[comp];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> copies)
        {
            GameObject g = new GameObject(true);
            g.name = src.name;
            g.layer = src.layer;
            g.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = g;
            for (int i = 0; i < src.m_Components.Count; i++)
            {
                Component c = src.m_Components[i];
                if (c.m_Destroyed)
                {
                    continue;
                }
                Component copy = c.CloneComponent();
                copy.m_GameObject = g;
                g.m_Components.Add(copy);
                Transform t = copy as Transform;
                if (!ReferenceEquals(t, null))
                {
                    g.m_Transform = t;
                }
                map[c] = copy;
                copies.Add(copy);
            }
            if (!ReferenceEquals(parent, null))
            {
                g.m_Transform.m_Parent = parent;
                parent.m_Children.Add(g.m_Transform);
            }
            Transform[] children = src.m_Transform.m_Children.ToArray();
            for (int i = 0; i < children.Length; i++)
            {
                if (!children[i].m_Destroyed)
                {
                    CopyTree(children[i].m_GameObject, g.m_Transform, map, copies);
                }
            }
            return g;
        }

        // A copied component's references into the copied hierarchy point at the copies; lists and arrays are
        // copied (not shared with the original); C# delegates are not copied (Unity does not copy them either).
        static void RemapFields(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                FieldInfo[] fields = t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                for (int i = 0; i < fields.Length; i++)
                {
                    FieldInfo f = fields[i];
                    object v = f.GetValue(c);
                    if (v == null || f.FieldType.IsValueType)
                    {
                        continue;
                    }
                    if (v is Delegate)
                    {
                        f.SetValue(c, null);
                        continue;
                    }
                    if (v is Object)
                    {
                        object mapped;
                        if (map.TryGetValue(v, out mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                        continue;
                    }
                    Array arr = v as Array;
                    if (arr != null && arr.Rank == 1)
                    {
                        Array copy = (Array)arr.Clone();
                        for (int k = 0; k < copy.Length; k++)
                        {
                            copy.SetValue(Remap(copy.GetValue(k), map), k);
                        }
                        f.SetValue(c, copy);
                        continue;
                    }
                    Type vt = v.GetType();
                    if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList src = (IList)v;
                        IList copy = (IList)Activator.CreateInstance(vt);
                        for (int k = 0; k < src.Count; k++)
                        {
                            copy.Add(Remap(src[k], map));
                        }
                        f.SetValue(c, copy);
                        continue;
                    }
                    // Dictionary entries are carried into the copy here, with keys and values
                    // remapped; Unity does not serialize dictionaries, so its Instantiate does not
                    // carry their entries over.
                    if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                    {
                        IDictionary src = (IDictionary)v;
                        IDictionary copy = (IDictionary)Activator.CreateInstance(vt);
                        foreach (DictionaryEntry e in src)
                        {
                            copy[Remap(e.Key, map)] = Remap(e.Value, map);
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            object mapped;
            if (v is Object && map.TryGetValue(v, out mapped))
            {
                return mapped;
            }
            return v;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new ArgumentNullException("routine");
            }
            if (mb.m_Destroyed || ReferenceEquals(mb.m_GameObject, null) || !mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(mb, routine);
            c.m_StartFrame = Time.frameCount;
            s_Coroutines.Add(c);
            c.Step(false);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            for (int i = 0; i < s_Coroutines.Count; i++)
            {
                Coroutine c = s_Coroutines[i];
                if (ReferenceEquals(c.m_Owner, owner) && (routine == null || ReferenceEquals(c.m_Routine, routine)))
                {
                    c.Stop();
                }
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            s_Coroutines.RemoveAll(c => c.m_Done);
            Coroutine[] list = s_Coroutines.ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                Coroutine c = list[i];
                if (c.m_Done)
                {
                    continue;
                }
                if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
                {
                    c.Stop();
                    continue;
                }
                if (!endOfFrame && c.m_StartFrame == Time.frameCount && !c.m_WaitsEndOfFrame)
                {
                    continue; // started during this frame's Update: its first yield returns next frame
                }
                if (endOfFrame && !c.m_WaitsEndOfFrame)
                {
                    continue;
                }
                c.Step(endOfFrame);
            }
        }

        internal static void Invoke(MonoBehaviour mb, string methodName, float delay)
        {
            PendingInvoke p;
            p.target = mb;
            p.method = methodName;
            p.time = Time.time + (delay > 0f ? delay : 0f);
            s_Invokes.Add(p);
        }

        static void RunInvokes()
        {
            if (s_Invokes.Count == 0)
            {
                return;
            }
            float now = Time.time;
            List<PendingInvoke> due = new List<PendingInvoke>();
            s_Invokes.RemoveAll(p =>
            {
                if (p.time <= now)
                {
                    due.Add(p);
                    return true;
                }
                return false;
            });
            due.Sort((a, b) => a.time.CompareTo(b.time));
            for (int i = 0; i < due.Count; i++)
            {
                PendingInvoke p = due[i];
                if (p.target.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(p.target.GetType(), p.method);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.method + " couldn't be called.");
                    continue;
                }
                try
                {
                    m.Invoke(p.target, null);
                }
                catch (Exception e)
                {
                    Report(e);
                }
            }
        }
    }
}
