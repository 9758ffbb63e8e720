// Stand-in for the Unity engine's WWW: an HTTP GET on a worker thread, waited on by a coroutine. The device
// reaches no outside address here: the PROGRAM_SERVER setting (HOST:PORT) takes the place of every URL's host.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> request;

        public WWW(string url)
        {
            this.url = url;
            var uri = new UriBuilder(url);
            var server = Environment.GetEnvironmentVariable("PROGRAM_SERVER");
            if (!string.IsNullOrEmpty(server))
            {
                var colon = server.LastIndexOf(':');
                uri.Host = server.Substring(0, colon);
                uri.Port = int.Parse(server.Substring(colon + 1));
            }
            request = client.GetByteArrayAsync(uri.Uri);
        }

        public string url { get; }
        public bool isDone => request.IsCompleted;
        public override bool keepWaiting => !isDone;
        public string error => request.IsFaulted ? request.Exception.GetBaseException().Message : request.IsCanceled ? "timed out" : null;
        public byte[] bytes => request.IsCompletedSuccessfully ? request.Result : new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D();
                t.LoadImage(bytes);
                return t;
            }
        }
        public void Dispose() { }
    }
}
