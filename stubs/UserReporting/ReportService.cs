// Stand-in for the user report service: an HTTP listener on this machine (loopback only) that takes
// reports posted as JSON, keeps them and prints their summary. The example and the tests point
// UnityUserReporting.Endpoint at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;

namespace StandIn
{
    public sealed class ReportService : IDisposable
    {
        readonly HttpListener Listener = new HttpListener();
        readonly List<string> Reports = new List<string>();

        /// <summary>The URL reports are posted to.</summary>
        public string Url { get; }

        /// <summary>The reports received, as their JSON text.</summary>
        public string[] Received { get { lock (Reports) return Reports.ToArray(); } }

        public ReportService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            Listener.Prefixes.Add(Url);
            Listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await Listener.GetContextAsync(); }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                try
                {
                    using (JsonDocument doc = JsonDocument.Parse(body))
                    {
                        lock (Reports) Reports.Add(body);
                        doc.RootElement.TryGetProperty("Summary", out JsonElement summary);
                        Engine.Trace("report-service", "report received: " + summary);
                    }
                    ctx.Response.StatusCode = 200;
                }
                catch (JsonException)
                {
                    ctx.Response.StatusCode = 400;
                }
                ctx.Response.Close();
            }
        }

        public void Dispose() { Listener.Close(); }
    }
}
