// Stand-in for UnityWebRequest and WWW: real HTTP on the machine's HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    /// <summary>Requests go out one after another, in the order they were sent.</summary>
    public class UnityWebRequest : IDisposable
    {
        internal static readonly HttpClient client = new HttpClient();
        static readonly List<Task> inFlight = new List<Task>();
        static Task last = Task.CompletedTask;
        byte[] body;
        volatile bool done;
        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        public bool isDone => done;
        public bool isHttpError { get; private set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public static UnityWebRequest Put(string url, byte[] data) => new UnityWebRequest { url = url, method = "PUT", body = data };
        public static UnityWebRequest Get(string url) => new UnityWebRequest { url = url };

        /// <summary>
        /// Each request is chained onto the previous one, so only one is on the network at a time
        /// and they finish in send order; Unity runs web requests concurrently.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this, isDone = false };
            var msg = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null) msg.Content = new ByteArrayContent(body);
            var cts = timeout > 0 ? new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new System.Threading.CancellationTokenSource();
            Task t;
            lock (inFlight) t = last = last.ContinueWith(async _ =>
            {
                try
                {
                    using var resp = await client.SendAsync(msg, cts.Token);
                    responseCode = (long)resp.StatusCode;
                    downloadHandler.data = await resp.Content.ReadAsByteArrayAsync();
                    // Any status outside 2xx counts as an HTTP error here, while Unity sets
                    // isHttpError only for codes of 400 and above.
                    if (!resp.IsSuccessStatusCode) { isHttpError = true; error = "HTTP/1.1 " + responseCode; }
                }
                catch (Exception e) { isNetworkError = true; error = e.GetBaseException().Message; }
                done = true;
            }).Unwrap();
            lock (inFlight) inFlight.Add(t);
            op.isDone = false;
            t.ContinueWith(_ => op.isDone = true);
            return op;
        }

        /// <summary>Waits for requests still on their way (the player lets them finish when it quits).</summary>
        public static void WaitPending(int milliseconds)
        {
            Task[] all;
            lock (inFlight) { all = inFlight.ToArray(); inFlight.Clear(); }
            Task.WaitAll(all, milliseconds);
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Dispose releases the request's resources.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest req;
        public WWW(string url)
        {
            req = Networking.UnityWebRequest.Get(url);
            req.timeout = 30;
            req.SendWebRequest();
        }
        public override bool keepWaiting => !req.isDone;
        public string url => req.url;
        public string error => req.isDone ? req.error : null;
        public byte[] bytes => req.downloadHandler.data;
        public Texture2D texture { get { var t = new Texture2D(2, 2); return bytes != null && t.LoadImage(bytes) ? t : null; } }
        public void LoadImageIntoTexture(Texture2D t) { if (bytes != null) t.LoadImage(bytes); }
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
    }
}
