// Stand-in for UnityEngine.Object: named engine objects that compare equal to null once destroyed; Destroy and Instantiate.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;

        internal int m_InstanceId = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name;

        public virtual string name
        {
            get { return m_Name ?? string.Empty; }
            set { m_Name = value; }
        }

        public int GetInstanceID() { return m_InstanceId; }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode() { return m_InstanceId; }

        // Destroyed at the end of the current frame (PlayerLoop.Frame), as in Unity.
        public static void Destroy(Object obj) { PlayerLoop.ScheduleDestroy(obj, 0f); }

        // Destroyed at the end of the first frame at least t seconds of game time from now.
        public static void Destroy(Object obj, float t) { PlayerLoop.ScheduleDestroy(obj, t); }

        // No scenes are loaded or unloaded here, so every object already survives a scene change.
        public static void DontDestroyOnLoad(Object target) { }

        // Copies the object; a GameObject (or a component's GameObject) is copied with its whole hierarchy.
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            return PlayerLoop.Clone(original);
        }

        // Copy of a plain asset object (not a GameObject or component).
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = ++s_NextId;
            copy.m_Name = name + "(Clone)";
            return copy;
        }

        internal static int NextId() { return ++s_NextId; }
    }
}
