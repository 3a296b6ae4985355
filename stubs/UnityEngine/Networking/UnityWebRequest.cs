// Stand-in for Unity's UnityWebRequest (not available here): local paths and file:// URIs only, read at once when sent.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public string url;
        public DownloadHandler downloadHandler;
        public Result result { get; private set; }
        public string error { get; private set; }
        public bool isDone => result != Result.InProgress;

        public UnityWebRequest(string url, DownloadHandler downloadHandler)
        {
            this.url = url;
            this.downloadHandler = downloadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandlerBuffer());

        /// <summary>
        /// Calling this a second time reads the file again, while Unity throws an
        /// InvalidOperationException when a request is sent twice.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            bool isFile = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase);
            var path = isFile ? new Uri(url).LocalPath : url;
            if (!isFile && url.Contains("://") || !File.Exists(path))
                Fail(Result.ConnectionError, "Cannot connect to destination host: " + url);
            else
            {
                try
                {
                    downloadHandler.Receive(File.ReadAllBytes(path));
                    result = Result.Success;
                }
                catch (Exception e)
                {
                    Fail(Result.DataProcessingError, e.Message);
                }
            }
            return new UnityWebRequestAsyncOperation(this);
        }

        void Fail(Result failure, string message)
        {
            result = failure;
            error = message;
        }

        // Nothing is held open: the file was read when sent.
        public void Dispose() { }
    }

    // Always done once returned; awaitable (and usable in a coroutine's yield return).
    public class UnityWebRequestAsyncOperation
    {
        public UnityWebRequestAsyncOperation(UnityWebRequest request) => webRequest = request;

        public UnityWebRequest webRequest { get; }
        public bool isDone => webRequest.isDone;
        public Awaiter GetAwaiter() => new Awaiter(webRequest);

        public readonly struct Awaiter : INotifyCompletion
        {
            readonly UnityWebRequest m_Request;
            public Awaiter(UnityWebRequest request) => m_Request = request;
            public bool IsCompleted => true;
            public UnityWebRequest GetResult() => m_Request;
            public void OnCompleted(Action continuation) => continuation();
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; private set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);

        internal virtual void Receive(byte[] bytes) => data = bytes;
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        public AssetBundle assetBundle { get; private set; }

        internal override void Receive(byte[] bytes)
        {
            base.Receive(bytes);
            assetBundle = AssetBundle.Parse(Encoding.UTF8.GetString(bytes));
        }

        public static AssetBundle GetContent(UnityWebRequest www) => ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle;
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) => new UnityWebRequest(uri, new DownloadHandlerAssetBundle());
    }
}
