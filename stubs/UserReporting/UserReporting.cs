// Replacement for the Unity Cloud user reporting plug-in: builds the report and sends it to the
// report service URL a setting names. Filled by issue 11.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Cloud.UserReporting
{
    public struct UserReportNamedValue
    {
        public UserReportNamedValue(string name, string value) { Name = name; Value = value; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class UserReport
    {
        public List<UserReportNamedValue> DeviceMetadata { get; set; } = new List<UserReportNamedValue>();
        public List<UserReportNamedValue> Dimensions { get; set; } = new List<UserReportNamedValue>();
        public List<UserReportNamedValue> Fields { get; set; } = new List<UserReportNamedValue>();
        public string ProjectIdentifier { get; set; }
        public string Summary { get; set; }
    }
}

namespace Unity.Cloud.UserReporting.Client
{
    public class UserReportingClient
    {
        public bool IsSelfReporting { get; set; }
        public bool SendEventsToAnalytics { get; set; }
        public void CreateUserReport(Action<UserReport> callback) { throw new NotImplementedException("issue 11"); }
        public void SendUserReport(UserReport userReport, Action<bool, UserReport> callback) { throw new NotImplementedException("issue 11"); }
    }
}

namespace Unity.Cloud.UserReporting.Plugin
{
    using Unity.Cloud.UserReporting.Client;

    public static class UnityUserReporting
    {
        public static UserReportingClient CurrentClient { get; private set; }
        public static void Configure() { throw new NotImplementedException("issue 11"); }
    }

    public class UnityUserReportingUpdater : IEnumerator
    {
        public object Current { get { return null; } }
        public bool MoveNext() { return false; }
        public void Reset() { }
    }
}
