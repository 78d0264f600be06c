// Stand-in for Unity's UnityWebRequest (engine stand-in): no network, so every request finishes with an error.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text
        {
            get { return ""; }
        }

        public byte[] data
        {
            get { return new byte[0]; }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : System.IDisposable
    {
        private bool m_Done;

        public UnityWebRequest(string url)
        {
            this.url = url;
            downloadHandler = new DownloadHandler();
        }

        public string url { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public bool isDone
        {
            get { return m_Done; }
        }

        public bool isNetworkError
        {
            get { return m_Done; }
        }

        public bool isHttpError
        {
            get { return false; }
        }

        public string error
        {
            get { return m_Done ? "Cannot connect to destination host" : null; }
        }

        public long responseCode
        {
            get { return 0; }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Debug.Log("UnityWebRequest: no network for " + url);
            m_Done = true;
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            op.webRequest = this;
            op.Finish();
            return op;
        }

        public void Dispose()
        {
        }
    }
}
