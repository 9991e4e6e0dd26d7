// Stand-in for UnityEngine.TextAsset, AssetBundle, AssetBundleCreateRequest, AsyncOperation, ScriptableObject and Resources: assets read from files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // A text or binary file's content. ToString() is the text, as in Unity.
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = new UTF8Encoding(false).GetBytes(text ?? string.Empty);
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public byte[] bytes { get { return m_Bytes; } }

        // UTF-8, without a leading byte order mark.
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public override string ToString() { return text; }

        internal static TextAsset FromFile(string path)
        {
            return new TextAsset(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(path));
        }
    }

    public class ScriptableObject : Object
    {
        // An asset of this type that Resources finds saved as a text file gets the file's text here (Unity reads its
        // serialized fields).
        protected internal virtual void FromText(string text)
        {
        }
    }

    // A finished (or, for a scene, waiting-for-activation) load. Yield it from a coroutine to wait until isDone.
    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene; // a scene load waiting for allowSceneActivation
        bool m_Allow = true;

        // A scene load stops at 0.9 until allowSceneActivation is true, as in Unity.
        public bool allowSceneActivation
        {
            get { return m_Allow; }
            set { m_Allow = value; }
        }

        public bool isDone
        {
            get
            {
                if (m_Scene != null && m_Allow)
                {
                    SceneManagement.SceneManager.Activate(m_Scene);
                    m_Scene = null;
                }
                return m_Scene == null;
            }
        }

        public float progress { get { return isDone ? 1f : 0.9f; } }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;

        public AssetBundle assetBundle { get { return m_Bundle; } }
    }

    // An "asset bundle" here is a file (one TextAsset of its content) or a folder (one TextAsset per file in it).
    public class AssetBundle : Object
    {
        string m_Folder;
        string m_File;
        byte[] m_Memory;
        List<Object> m_Loaded = new List<Object>();

        // null if there is no such file or folder.
        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            AssetBundle b = new AssetBundle();
            b.name = Path.GetFileNameWithoutExtension(path.TrimEnd('/', '\\'));
            if (Directory.Exists(path))
            {
                b.m_Folder = path;
                return b;
            }
            if (File.Exists(path))
            {
                b.m_File = path;
                return b;
            }
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            AssetBundleCreateRequest r = new AssetBundleCreateRequest();
            r.m_Bundle = LoadFromFile(path);
            return r;
        }

        // A bundle of one TextAsset holding these bytes (null for no bytes).
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null)
            {
                return null;
            }
            AssetBundle b = new AssetBundle();
            b.m_Memory = binary;
            return b;
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            AssetBundleCreateRequest r = new AssetBundleCreateRequest();
            r.m_Bundle = LoadFromMemory(binary);
            return r;
        }

        // Every asset: the file's TextAsset, or one TextAsset per file of the folder (by file name).
        public Object[] LoadAllAssets()
        {
            List<Object> all = new List<Object>();
            if (m_Memory != null)
            {
                all.Add(new TextAsset(name, m_Memory));
            }
            else if (m_File != null)
            {
                all.Add(TextAsset.FromFile(m_File));
            }
            else if (m_Folder != null)
            {
                string[] files = Directory.GetFiles(m_Folder);
                Array.Sort(files, StringComparer.Ordinal);
                for (int i = 0; i < files.Length; i++)
                {
                    all.Add(TextAsset.FromFile(files[i]));
                }
            }
            m_Loaded.AddRange(all);
            return all.ToArray();
        }

        // The TextAsset of <folder>/<name> (or name.csv/.txt/.bytes/.json) if it exists, else a blank T.
        public T LoadAsset<T>(string assetName) where T : Object
        {
            if (m_Folder != null)
            {
                string[] exts = { "", ".csv", ".txt", ".bytes", ".json" };
                for (int i = 0; i < exts.Length; i++)
                {
                    string p = Path.Combine(m_Folder, assetName + exts[i]);
                    if (File.Exists(p) && typeof(T).IsAssignableFrom(typeof(TextAsset)))
                    {
                        TextAsset t = TextAsset.FromFile(p);
                        m_Loaded.Add(t);
                        return (T)(Object)t;
                    }
                }
            }
            T blank = Resources.Blank<T>(assetName);
            if (blank != null)
            {
                m_Loaded.Add(blank);
            }
            return blank;
        }

        public Object LoadAsset(string assetName)
        {
            return LoadAsset<Object>(assetName);
        }

        // The bundle is gone (equals null); with true, the assets loaded from it too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                for (int i = 0; i < m_Loaded.Count; i++)
                {
                    m_Loaded[i].m_Destroyed = true;
                }
            }
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }

    // Resources.Load reads under Resources.path (default <Application.dataPath>/Resources).
    public static class Resources
    {
        static string s_Path;
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static string path
        {
            get { return s_Path ?? Application.dataPath + "/Resources"; }
            set { s_Path = value; }
        }

        // TextAsset: the file <path>/<name>(.txt/.csv/.bytes/.json/.xml), or null. GameObject (no prefabs exist):
        // a blank template named after the path's last part. Any other asset type: a blank one of that type; a
        // ScriptableObject with a file at the path reads the file's text.
        // The same object is returned for the same path and type, as Unity does.
        public static T Load<T>(string assetPath) where T : Object
        {
            string key = typeof(T).FullName + "|" + assetPath;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && !Object.IsNull(cached))
            {
                return (T)cached;
            }
            T result = null;
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && typeof(T) != typeof(Object))
            {
                string file = FindFile(assetPath);
                result = file == null ? null : (T)(Object)TextAsset.FromFile(file);
            }
            else if (typeof(T) == typeof(Object))
            {
                string file = FindFile(assetPath);
                result = file != null ? (T)(Object)TextAsset.FromFile(file) : Blank<T>(assetPath);
            }
            else
            {
                result = Blank<T>(assetPath);
                string file = result is ScriptableObject ? FindFile(assetPath) : null;
                if (file != null)
                {
                    ((ScriptableObject)(Object)result).FromText(TextAsset.FromFile(file).text);
                }
            }
            if (result != null)
            {
                s_Cache[key] = result;
            }
            return result;
        }

        // As Load<Object>: the text file if there is one, else a blank GameObject template.
        public static Object Load(string assetPath)
        {
            return Load<Object>(assetPath);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        static string FindFile(string assetPath)
        {
            string[] exts = { ".txt", ".csv", ".bytes", ".json", ".xml", "" };
            for (int i = 0; i < exts.Length; i++)
            {
                string p = Path.Combine(path, assetPath + exts[i]);
                if (File.Exists(p))
                {
                    return p;
                }
            }
            return null;
        }

        // A blank asset of type T named after the last part of the path. A GameObject (or a component's
        // GameObject) is a template outside the scene: Instantiate puts copies in the scene.
        internal static T Blank<T>(string assetPath) where T : Object
        {
            string n = assetPath ?? string.Empty;
            int slash = n.LastIndexOfAny(new[] { '/', '\\' });
            if (slash >= 0)
            {
                n = n.Substring(slash + 1);
            }
            Type t = typeof(T) == typeof(Object) ? typeof(GameObject) : typeof(T);
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = new GameObject(n);
                go.m_IsAsset = true;
                if (t == typeof(GameObject))
                {
                    return (T)(Object)go;
                }
                if (t == typeof(Transform))
                {
                    return (T)(Object)go.transform;
                }
                Component c = (Component)Activator.CreateInstance(t, true);
                PlayerLoop.Attach(c, go);
                return (T)(Object)c;
            }
            if (t.IsAbstract)
            {
                return null;
            }
            T blank = t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? (T)Activator.CreateInstance(t, true)
                : (T)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            if (blank.m_InstanceId == 0)
            {
                blank.m_InstanceId = Object.NextId();
            }
            blank.name = n;
            return blank;
        }
    }
}
