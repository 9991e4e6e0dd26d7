// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: parts of a GameObject; MonoBehaviours get Unity's messages from PlayerLoop.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.m_Transform; } }

        // A component's name is its GameObject's name.
        public override string name
        {
            get { return ReferenceEquals(m_GameObject, null) ? base.name : m_GameObject.name; }
            set
            {
                if (ReferenceEquals(m_GameObject, null))
                {
                    base.name = value;
                }
                else
                {
                    m_GameObject.name = value;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(Assembly.GetCallingAssembly()); }

        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        // Member-wise copy for Instantiate; the copy is re-homed by the caller.
        internal virtual Component CloneComponent()
        {
            Component c = (Component)MemberwiseClone();
            c.m_InstanceId = NextId();
            c.m_Destroyed = false;
            c.m_GameObject = null;
            return c;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        // Enabling or disabling a MonoBehaviour on an active object sends OnEnable/OnDisable.
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (!ReferenceEquals(mb, null) && !ReferenceEquals(m_GameObject, null))
                {
                    PlayerLoop.Sync(mb);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !ReferenceEquals(m_GameObject, null) && m_GameObject.activeInHierarchy; }
        }
    }

    // Unity's messages (private or public, no parameters) are found by name: Awake, OnEnable, Start, Update,
    // LateUpdate, OnDisable, OnDestroy. PlayerLoop.Frame sends Start/Update/LateUpdate and steps coroutines.
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnableSent;

        // Runs the routine now up to its first yield, then each frame (see Coroutine.Step for the yields understood).
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine != null)
            {
                PlayerLoop.StopCoroutines(this, routine);
            }
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this, null);
        }

        // Calls the method of that name (no parameters) after time seconds of game time.
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Invoke(this, methodName, time);
        }

        internal override Component CloneComponent()
        {
            MonoBehaviour mb = (MonoBehaviour)base.CloneComponent();
            mb.m_Awoken = false;
            mb.m_Started = false;
            mb.m_EnableSent = false;
            return mb;
        }
    }
}
