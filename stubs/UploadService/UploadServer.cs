// Replacement for the GIF hosting service's upload API, which can't be had here: a loopback HTTP
// server that stores each uploaded file and answers the link to its page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace UploadService
{
    /// <summary>
    /// Serves a free loopback port from a background thread until disposed. A POST to /upload has
    /// its multipart part named file saved in the folder as gif1.gif, gif2.gif and so on, and gets
    /// JSON with the id and a link made from Url with upload changed to gifs/gif1. Without that
    /// part it gets 400, and any other request gets 404.
    /// </summary>
    public sealed class UploadServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder;
        int count;

        /// <summary>The upload address.</summary>
        public string Url { get; }
        /// <summary>Paths of the files stored so far.</summary>
        public List<string> Files { get; } = new List<string>();

        public UploadServer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
            int port = FreePort();
            string root = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(root);
            listener.Start();
            Url = root + "upload";
            new Thread(Serve) { IsBackground = true }.Start();
        }

        static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
                int status = 404;
                string reply = "{\"meta\":{\"msg\":\"Not Found\"}}";
                if (ctx.Request.HttpMethod == "POST" && ctx.Request.Url.AbsolutePath == "/upload")
                {
                    var body = new MemoryStream();
                    ctx.Request.InputStream.CopyTo(body);
                    byte[] file = FilePart(body.ToArray(), ctx.Request.ContentType);
                    if (file == null) { status = 400; reply = "{\"meta\":{\"msg\":\"No file\"}}"; }
                    else
                    {
                        string id = "gif" + Interlocked.Increment(ref count);
                        string path = Path.Combine(folder, id + ".gif");
                        File.WriteAllBytes(path, file);
                        lock (Files) Files.Add(path);
                        status = 200;
                        reply = "{\"data\":{\"id\":\"" + id + "\",\"url\":\"" + Url.Replace("upload", "gifs/" + id) + "\"}}";
                    }
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        /// <summary>The content of the multipart part named "file", or null.</summary>
        static byte[] FilePart(byte[] body, string contentType)
        {
            string boundary = contentType?.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("boundary="))?.Substring(9).Trim('"');
            if (boundary == null) return null;
            string text = Encoding.Latin1.GetString(body);
            foreach (string part in text.Split("--" + boundary))
            {
                int head = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (head < 0 || !part.Substring(0, head).Contains("name=file") && !part.Substring(0, head).Contains("name=\"file\"")) continue;
                string content = part.Substring(head + 4);
                if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
                return Encoding.Latin1.GetBytes(content);
            }
            return null;
        }

        public void Dispose() { listener.Close(); }
    }
}
