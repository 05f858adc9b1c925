// Replacement for the Unity Cloud user reporting plug-in: builds the report (device metadata and a
// screenshot from the engine) and posts it as JSON to the report service URL that the setting
// UnityUserReporting.Endpoint names. Callbacks run on the main thread, from the updater coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Unity.Cloud.UserReporting
{
    public struct UserReportNamedValue
    {
        public UserReportNamedValue(string name, string value) { Name = name; Value = value; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public struct UserReportScreenshot
    {
        public int FrameNumber { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>The PNG image, base64.</summary>
        public string DataBase64 { get; set; }
    }

    public class UserReport
    {
        public List<UserReportNamedValue> DeviceMetadata { get; set; } = new List<UserReportNamedValue>();
        public List<UserReportNamedValue> Dimensions { get; set; } = new List<UserReportNamedValue>();
        public List<UserReportNamedValue> Fields { get; set; } = new List<UserReportNamedValue>();
        public List<UserReportScreenshot> Screenshots { get; set; } = new List<UserReportScreenshot>();
        public string ProjectIdentifier { get; set; }
        public string Summary { get; set; }
    }
}

namespace Unity.Cloud.UserReporting.Client
{
    using Unity.Cloud.UserReporting.Plugin;

    public class UserReportingClient
    {
        static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly List<Action> Pending = new List<Action>();

        public bool IsSelfReporting { get; set; }
        public bool SendEventsToAnalytics { get; set; }

        /// <summary>Builds the report on the next update: device metadata and a screenshot of the screen.</summary>
        public void CreateUserReport(Action<UserReport> callback)
        {
            Pending.Add(() =>
            {
                var report = new UserReport { ProjectIdentifier = UnityUserReporting.ProjectIdentifier };
                report.DeviceMetadata.Add(new UserReportNamedValue("Platform", Application.platform.ToString()));
                report.DeviceMetadata.Add(new UserReportNamedValue("Version", Application.version));
                report.DeviceMetadata.Add(new UserReportNamedValue("ScreenSize", Screen.width + "x" + Screen.height));
                Texture2D shot = ScreenCapture.CaptureScreenshotAsTexture();
                report.Screenshots.Add(new UserReportScreenshot
                {
                    FrameNumber = Time.frameCount, Width = shot.width, Height = shot.height,
                    DataBase64 = Convert.ToBase64String(shot.EncodeToPNG())
                });
                callback(report);
            });
        }

        /// <summary>Posts the report on the next update; the callback tells whether the service took it.</summary>
        public void SendUserReport(UserReport userReport, Action<bool, UserReport> callback)
        {
            Pending.Add(() =>
            {
                bool success;
                try
                {
                    var content = new StringContent(JsonSerializer.Serialize(userReport), Encoding.UTF8, "application/json");
                    using (HttpResponseMessage response = Http.Send(new HttpRequestMessage(HttpMethod.Post, UnityUserReporting.Endpoint) { Content = content }))
                        success = response.IsSuccessStatusCode;
                }
                catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is OperationCanceledException || e is ArgumentException)
                {
                    Debug.LogWarning("User report not sent: " + e.Message);
                    success = false;
                }
                callback(success, userReport);
            });
        }

        /// <summary>Runs the work queued since the last update.</summary>
        internal void Update()
        {
            Action[] work = Pending.ToArray();
            Pending.Clear();
            foreach (Action a in work) a();
        }
    }
}

namespace Unity.Cloud.UserReporting.Plugin
{
    using Unity.Cloud.UserReporting.Client;

    public static class UnityUserReporting
    {
        /// <summary>The report service URL reports are posted to.</summary>
        public static string Endpoint { get; set; }
        /// <summary>The project the reports are filed under.</summary>
        public static string ProjectIdentifier { get; set; }
        public static UserReportingClient CurrentClient { get; private set; }

        public static void Configure() { CurrentClient = new UserReportingClient(); }
    }

    /// <summary>A coroutine that runs the current client's queued work once per reset.</summary>
    public class UnityUserReportingUpdater : IEnumerator
    {
        bool Done;
        public object Current { get { return null; } }
        public bool MoveNext()
        {
            if (!Done && UnityUserReporting.CurrentClient != null) UnityUserReporting.CurrentClient.Update();
            Done = true;
            return false;
        }
        public void Reset() { Done = false; }
    }
}
