// Stand-in for UnityEngine.GameObject: a named node holding a Transform and components, with active state.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Dying;
        internal bool m_IsAsset; // a loaded template (Resources.Load), not in the scene
        int m_Layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.Register(this);
            PlayerLoop.Attach(new Transform(), this);
        }

        // A GameObject without a Transform yet (Instantiate fills it).
        internal GameObject(bool bare)
        {
            PlayerLoop.Register(this);
        }

        public Transform transform { get { return m_Transform; } }

        public int layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_Dying || m_IsAsset || !m_ActiveSelf)
                {
                    return false;
                }
                Transform p = m_Transform == null ? null : m_Transform.m_Parent;
                return ReferenceEquals(p, null) || p.m_GameObject.activeInHierarchy;
            }
        }

        // Activating or deactivating sends Awake/OnEnable/OnDisable to the behaviours below, as in Unity.
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            PlayerLoop.SyncTree(this);
        }

        // Not Unity's: who makes blank stand-ins for a prefab's nodes (the game's CPanel) answers for a part one of them
        // lacks, told which assembly asks (the stand-ins' own look-ups are not the game's); null: there is none.
        public static Func<GameObject, Type, Assembly, Component> missingPart;

        // Any component (no constraint on T): the first one that is a T, or else missingPart's answer, or default.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetComponent<T>()
        {
            return GetComponent<T>(Assembly.GetCallingAssembly());
        }

        internal T GetComponent<T>(Assembly asker)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && c is T)
                {
                    return (T)(object)c;
                }
            }
            Component part = missingPart == null ? null : missingPart(this, typeof(T), asker);
            return part is T ? (T)(object)part : default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        // This object's components and its descendants', depth first; inactive objects only if includeInactive.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy))
            {
                return;
            }
            for (int i = 0; i < go.m_Components.Count; i++)
            {
                Component c = go.m_Components[i];
                if (!c.m_Destroyed && c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            List<Transform> children = go.m_Transform.m_Children;
            for (int i = 0; i < children.Count; i++)
            {
                Collect(children[i].m_GameObject, includeInactive, found);
            }
        }

        // Adds a new component of type T (any Component type, no constraint), with Awake/OnEnable if active.
        public T AddComponent<T>()
        {
            return (T)(object)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                throw new ArgumentException("AddComponent: " + componentType.FullName + " is not a component type that can be added.");
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            PlayerLoop.Attach(c, this);
            return c;
        }

        // Calls the method of that name on every MonoBehaviour of this object (with the argument if it takes one).
        public void SendMessage(string methodName)
        {
            PlayerLoop.SendMessage(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            PlayerLoop.SendMessage(this, methodName, value, true);
        }

        // A GameObject named after the primitive, with a MeshRenderer (nothing is drawn).
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            return go;
        }
    }
}
