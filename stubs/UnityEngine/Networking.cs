// Stand-in for the engine's web requests (UnityEngine.Networking.UnityWebRequest, its download and
// upload handlers, and the older UnityEngine.WWW): real HTTP through HttpClient, run in the
// background; a coroutine that yields the request waits until the reply is in. file:// addresses
// are read from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal volatile byte[] received;
        public byte[] data { get { return received; } }
        /// <summary>
        /// Text is always decoded as UTF-8 here, unlike Unity, which takes the charset from the
        /// reply's Content-Type and falls back to UTF-8.
        /// </summary>
        public string text { get { return received == null ? null : System.Text.Encoding.UTF8.GetString(received); } }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        internal byte[] payload;
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        readonly System.Collections.Generic.List<(string name, string value)> headers = new System.Collections.Generic.List<(string, string)>();
        UnityWebRequestAsyncOperation operation;
        long expected = -1;
        long read;

        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        /// <summary>Seconds before the request is given up; 0 waits for ever.</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public bool isDone { get { return operation != null && operation.isDone; } }
        public float downloadProgress
        {
            get
            {
                if (isDone) return 1f;
                long total = Interlocked.Read(ref expected);
                return total > 0 ? Math.Min(1f, Interlocked.Read(ref read) / (float)total) : 0f;
            }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a request header with a null or empty name");
            if (value == null) throw new ArgumentException("Cannot set a request header with a null value");
            headers.RemoveAll(h => string.Equals(h.name, name, StringComparison.OrdinalIgnoreCase));
            headers.Add((name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            operation = new UnityWebRequestAsyncOperation();
            Task.Run(Run);
            return operation;
        }

        async Task Run()
        {
            Result outcome;
            string message = null;
            byte[] body = null;
            using (var cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
            {
                try
                {
                    var uri = new Uri(url);
                    if (uri.IsFile)
                    {
                        body = await File.ReadAllBytesAsync(uri.LocalPath, cancel.Token);
                                                outcome = Result.Success;
                    }
                    else
                    {
                        using (HttpRequestMessage request = BuildRequest(uri))
                        using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                        {
                            long code = (long)response.StatusCode;
                            Interlocked.Exchange(ref expected, response.Content.Headers.ContentLength ?? -1);
                            body = await ReadBody(response, cancel.Token);
                            outcome = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                            if (outcome == Result.ProtocolError)
                                message = "HTTP/1.1 " + code + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (OperationCanceledException) { outcome = Result.ConnectionError; message = "Request timeout"; }
                catch (HttpRequestException) { outcome = Result.ConnectionError; message = "Cannot connect to destination host"; }
                catch (IOException ex) { outcome = Result.ConnectionError; message = ex.Message; }
                catch (UriFormatException) { outcome = Result.ConnectionError; message = "Cannot resolve destination host"; }
            }
            if (downloadHandler != null) downloadHandler.received = body ?? new byte[0];
            error = message;
            result = outcome;
            Thread.MemoryBarrier();
            operation.isDone = true;
        }

        HttpRequestMessage BuildRequest(Uri uri)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), uri);
            if (uploadHandler != null && uploadHandler.payload != null)
                request.Content = new ByteArrayContent(uploadHandler.payload);
            foreach (var (name, value) in headers)
            {
                if (request.Headers.TryAddWithoutValidation(name, value)) continue;
                if (request.Content == null) request.Content = new ByteArrayContent(new byte[0]);
                request.Content.Headers.Remove(name);
                request.Content.Headers.TryAddWithoutValidation(name, value);
            }
            return request;
        }

        async Task<byte[]> ReadBody(HttpResponseMessage response, CancellationToken token)
        {
            using (Stream stream = await response.Content.ReadAsStreamAsync(token))
            using (var buffer = new MemoryStream())
            {
                var chunk = new byte[8192];
                int n;
                while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, token)) > 0)
                {
                    buffer.Write(chunk, 0, n);
                    Interlocked.Add(ref read, n);
                }
                return buffer.ToArray();
            }
        }

        public void Dispose()
        {
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }
    }
}

namespace UnityEngine
{
    /// <summary>The older download call: a GET of the address, waited on by yielding it.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest request;

        public WWW(string url)
        {
            request = Networking.UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public bool isDone { get { return request.isDone; } }
        public string error { get { return request.isDone ? request.error : null; } }
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                if (request.isDone && request.downloadHandler.data != null) tex.LoadImage(request.downloadHandler.data);
                return tex;
            }
        }
        public override bool keepWaiting { get { return !request.isDone; } }
        public void Dispose() { request.Dispose(); }
    }
}
