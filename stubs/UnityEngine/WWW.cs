// Stand-in for Unity's WWW (engine stand-in): no network, so web requests end with an error; local files are read.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string m_Url;
        private byte[] m_Bytes;
        private string m_Error;
        private Texture2D m_Texture;

        /// <summary>
        /// Unity's WWW downloads in the background. This stub instead reads a local file at once in
        /// the constructor and never fetches a web URL. That is why isDone is true and progress is
        /// 1 from the start.
        /// </summary>
        public WWW(string url)
        {
            m_Url = url ?? "";
            string path = LocalPath(m_Url);
            if (path != null && File.Exists(path))
            {
                m_Bytes = File.ReadAllBytes(path);
            }
            else if (path != null)
            {
                m_Error = "Cannot open file " + path;
            }
            else
            {
                m_Error = "Cannot connect to destination host (no network)";
                Debug.Log("WWW: no network for " + m_Url);
            }
        }

        private static string LocalPath(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                return url.Substring(7);
            }
            if (url.Contains("://"))
            {
                return null;
            }
            return url;
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public string error
        {
            get { return m_Error; }
        }

        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    if (m_Bytes != null)
                    {
                        m_Texture.LoadImage(m_Bytes);
                    }
                }
                return m_Texture;
            }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public void Dispose()
        {
        }
    }
}
