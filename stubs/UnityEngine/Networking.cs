// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP GET over HttpClient (its timeout in seconds;
// HttpClient honours HTTP_PROXY). The request completes inside SendWebRequest, so the coroutine that yields on it
// resumes on the next frame.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        readonly Uri m_Uri;

        UnityWebRequest(Uri uri) { m_Uri = uri; }

        public static UnityWebRequest Get(Uri uri) => new UnityWebRequest(uri);
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(new Uri(uri));

        public int timeout { get; set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                // A timeout of 0 means no timeout in Unity, but here it gives HttpClient a
                // 100-second limit.
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeout > 0 ? timeout : 100) };
                using HttpResponseMessage response = client.GetAsync(m_Uri).GetAwaiter().GetResult();
                responseCode = (long)response.StatusCode;
                downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException)
            {
                isNetworkError = true;
                error = e.InnerException?.Message ?? e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        public void Dispose() { }
    }
}
