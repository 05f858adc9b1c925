// Stand-in for Unity's web requests: a multipart POST sent for real (System.Net.Http), with its
// upload progress, reply text and errors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Builds a multipart body from the sections and posts it through one shared HttpClient on a
    /// thread-pool task, so the reply fields and isDone are written off the calling thread, unlike
    /// Unity, which completes requests on the main thread.
    /// </summary>
    public interface IMultipartFormSection { }

    public class MultipartFormDataSection : IMultipartFormSection
    {
        internal readonly string Name, Data;
        public MultipartFormDataSection(string name, string data) { Name = name; Data = data; }
    }

    public class MultipartFormFileSection : IMultipartFormSection
    {
        internal readonly string Name, FileName, ContentType;
        internal readonly byte[] Data;
        public MultipartFormFileSection(string name, byte[] data, string fileName, string contentType)
        {
            Name = name; Data = data; FileName = fileName; ContentType = contentType;
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient Client = new HttpClient();
        readonly string url;
        readonly List<IMultipartFormSection> form;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        long sent, total = 1;

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        /// <summary>
        /// Counts only the bytes of file sections, as they go out in pieces of 16384; text sections
        /// add nothing here, unlike Unity's value, which follows the whole upload body.
        /// </summary>
        public float uploadProgress { get { return Math.Min(1f, (float)Interlocked.Read(ref sent) / total); } }

        UnityWebRequest(string url, List<IMultipartFormSection> form) { this.url = url; this.form = form; }

        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            return new UnityWebRequest(uri, multipartFormSections);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            var content = new MultipartFormDataContent();
            foreach (IMultipartFormSection s in form)
            {
                if (s is MultipartFormFileSection f)
                {
                    var part = new Progress(f.Data, this);
                    part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.ContentType ?? "application/octet-stream");
                    content.Add(part, f.Name, f.FileName);
                }
                else if (s is MultipartFormDataSection d) content.Add(new StringContent(d.Data ?? string.Empty), d.Name);
            }
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage reply = await Client.PostAsync(url, content, cancel.Token);
                    responseCode = (long)reply.StatusCode;
                    downloadHandler.text = await reply.Content.ReadAsStringAsync();
                    isHttpError = !reply.IsSuccessStatusCode;
                    if (isHttpError) error = "HTTP/1.1 " + responseCode + " " + reply.ReasonPhrase;
                }
                catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is InvalidOperationException)
                {
                    isNetworkError = true;
                    error = e.Message;
                }
                op.isDone = true;
            });
            return op;
        }

        public void Abort() { cancel.Cancel(); }
        public void Dispose() { cancel.Dispose(); }

        /// <summary>A file part written in pieces, counting what has gone out.</summary>
        sealed class Progress : HttpContent
        {
            readonly byte[] data;
            readonly UnityWebRequest req;
            public Progress(byte[] data, UnityWebRequest req) { this.data = data; this.req = req; req.total = Math.Max(1, data.Length); }
            protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
            {
                for (int i = 0; i < data.Length; i += 16384)
                {
                    await stream.WriteAsync(data, i, Math.Min(16384, data.Length - i));
                    Interlocked.Add(ref req.sent, Math.Min(16384, data.Length - i));
                }
            }
            protected override bool TryComputeLength(out long length) { length = data.Length; return true; }
        }
    }
}
