/*
 * Parses the command line into an Options object, then starts the local services and the engine
 * through Host and hands standard input to Commands one line at a time. Each flag that takes a
 * value uses up the next argument. An unknown flag or platform name stops start-up with exit code
 * 2 before anything is started. The input loop ends on a quit request, at the end of input, or
 * when a command returns false, and the process then exits with 0.
 */
using System;
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;
using Unity.Cloud.UserReporting.Plugin;

namespace Example
{
    /// <summary>
    /// The start of the game: sets up the device, registers the scenes, loads Logos and runs the
    /// player loop, reading the player's commands one per line from standard input.
    /// </summary>
    public static class Program
    {
        public const string Usage = "usage: Example [--platform NAME] [--data DIR] [--report-url URL] [--upload-url URL] [--mic none|present] [--log Game,Crystal,...]";

        public static int Main(string[] args)
        {
            // Both the default for new threads and the current thread use the invariant culture,
            // so numbers print and parse the same way whatever the machine's locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var options = new Options();
            for (int i = 0; i < args.Length; i++)
            {
                // A flag given last gets a null value. It is still read, and i still skips past
                // the end, so a trailing --report-url leaves the URL null and Host.Start starts
                // the local service instead.
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--platform":
                        if (!Enum.TryParse(value, out options.Platform)) return Fail("unknown platform " + value);
                        i++;
                        break;
                    case "--report-url":
                        options.ReportUrl = value;
                        i++;
                        break;
                    case "--upload-url":
                        options.UploadUrl = value;
                        i++;
                        break;
                    case "--data":
                        options.DataDir = value;
                        i++;
                        break;
                    case "--mic":
                        // Anything but the exact word none, a missing value included, means a
                        // microphone is present.
                        options.Mic = value != "none";
                        i++;
                        break;
                    case "--log":
                        foreach (string cat in (value ?? string.Empty).Split(','))
                            typeof(Crystal.LogWrap).GetField("Dbg" + cat)?.SetValue(null, true);
                        i++;
                        break;
                    default:
                        return Fail("unknown option " + args[i]);
                }
            }
            Host.Start(options);
            var commands = new Commands(Console.Out);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!commands.Run(line)) break;
            }
            // Ends the time fetch's threads too.
            Environment.Exit(0);
            return 0;
        }

        static int Fail(string message)
        {
            Console.Error.WriteLine(message);
            Console.Error.WriteLine(Usage);
            // Exit code 2 marks a usage error, while a normal run exits with 0.
            return 2;
        }
    }

    public class Options
    {
        public RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        /// <summary>Whether the device has a microphone.</summary>
        public bool Mic = true;
        /// <summary>The user report service; by default one started on this machine.</summary>
        public string ReportUrl;
        /// <summary>The GIF upload service; by default one started on this machine.</summary>
        public string UploadUrl;
        public string DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-game");
    }

    /// <summary>The host's set-up, shared by the example and the tests.</summary>
    public static class Host
    {
        public static void Setup(Options options)
        {
            Engine.Reset();
            Engine.Platform = options.Platform;
            Engine.DataPath = options.DataDir;
            Engine.SetMicrophone(options.Mic);
            Directory.CreateDirectory(options.DataDir);
            UnityUserReporting.Endpoint = options.ReportUrl;
            UnityUserReporting.ProjectIdentifier = "runner-example";
            Giphy.UploadUrl = options.UploadUrl;
            Scenes.Register();
        }

        public static void Start(Options options)
        {
            // A missing URL is filled in with a service started here, before Setup copies both
            // URLs into UnityUserReporting and Giphy; uploads are kept under DataDir/uploads.
            options.ReportUrl = options.ReportUrl ?? new ReportService().Url;
            options.UploadUrl = options.UploadUrl ?? new UploadService.UploadServer(Path.Combine(options.DataDir, "uploads")).Url;
            if (TimeServer.Server.Start()) Settings.TimeServerAddr = TimeServer.Server.Address;
            Setup(options);
            Engine.LoadScene(Scenes.Logos);
        }
    }
}
