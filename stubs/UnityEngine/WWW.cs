// Stand-in for UnityEngine.WWW: reads file:// URLs (text, bytes, assetBundle); other URLs end with an error (no network here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly string m_Url;
        readonly string m_Path;
        byte[] m_Bytes;
        string m_Error;
        AssetBundle m_Bundle;
        bool m_BundleLoaded;
        readonly Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null)
        {
        }

        // The load finishes at once (isDone is true on return).
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            // postData and headers are ignored; Unity sends them with the request, as a POST when
            // postData is given.
            m_Url = url ?? string.Empty;
            if (!m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                m_Error = "Cannot connect to destination host (the headless player reads only file:// URLs): " + m_Url;
                return;
            }
            m_Path = Uri.UnescapeDataString(m_Url.Substring("file://".Length));
            if (m_Path.Length > 2 && m_Path[0] == '/' && m_Path[2] == ':')
            {
                m_Path = m_Path.Substring(1); // file:///C:/...
            }
            if (File.Exists(m_Path))
            {
                m_Bytes = File.ReadAllBytes(m_Path);
                m_ResponseHeaders["Content-Length"] = m_Bytes.Length.ToString();
            }
            else if (!Directory.Exists(m_Path))
            {
                m_Error = "Couldn't open file " + m_Path;
            }
        }

        public string url { get { return m_Url; } }

        public bool isDone { get { return true; } }

        public float progress { get { return 1f; } }

        // null when the load worked.
        public string error { get { return m_Error; } }

        // The file's bytes (null for a folder, or on error).
        public byte[] bytes { get { return m_Bytes; } }

        public string text { get { return m_Bytes == null ? string.Empty : Encoding.UTF8.GetString(m_Bytes); } }

        public Dictionary<string, string> responseHeaders { get { return m_ResponseHeaders; } }

        // The file or folder read as an asset bundle (see AssetBundle); null on error.
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_BundleLoaded)
                {
                    m_BundleLoaded = true;
                    if (m_Error == null)
                    {
                        m_Bundle = AssetBundle.LoadFromFile(m_Path);
                    }
                }
                return m_Bundle;
            }
        }

        public void Dispose()
        {
            m_Bytes = null;
        }
    }
}
