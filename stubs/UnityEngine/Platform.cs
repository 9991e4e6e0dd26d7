// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass and HideInInspector: on this desktop player Java calls go nowhere.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void CallStatic(string methodName, params object[] args) { }

        // No Java here: the default of T.
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The class name is ignored here; Unity looks the Java class up by it.
        /// </summary>
        public AndroidJavaClass(string className) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
