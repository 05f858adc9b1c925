using System;
using System.IO;
using Example;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the game as the example does, in a fresh data folder, and drives it with the player's commands.</summary>
    public sealed class Play : IDisposable
    {
        public readonly StringWriter Log = new StringWriter();
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        readonly Commands commands;
        readonly bool ownsDir;

        /// <summary>A data folder that is given stays after the test, for the next start to read.</summary>
        public Play(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, string dataDir = null)
        {
            ownsDir = dataDir == null;
            if (dataDir != null) DataDir = dataDir;
            Host.Setup(new Options { Platform = platform, DataDir = DataDir });
            commands = new Commands(TextWriter.Synchronized(Log));
        }

        public Play Do(params string[] lines)
        {
            foreach (string line in lines) commands.Run(line);
            return this;
        }

        /// <summary>Runs frames until the condition holds; false if it never does within the time.</summary>
        public bool Until(Func<bool> condition, float seconds = 10f)
        {
            for (float t = 0f; t < seconds; t += Engine.FrameStep)
            {
                if (condition()) return true;
                Engine.Step();
            }
            return condition();
        }

        /// <summary>From the start command to the main menu.</summary>
        public Play ToMain()
        {
            Engine.LoadScene(Scenes.Logos);
            Assert.True(Until(() => Engine.SceneName == Scenes.Main, 20f), Log.ToString());
            Engine.Run(1f);
            return this;
        }

        /// <summary>From the main menu, a touch held until the game starts, past the first run's tutorial message.</summary>
        public Play StartRun()
        {
            ToMain();
            Do("touch down");
            Assert.True(Until(() => UnityEngine.GameObject.FindWithTag("PlayerCamera").GetComponent<Camera>().enabled), Log.ToString());
            Do("call ModalMsgMenu.Deactivate");
            return this;
        }

        public static Transform Player { get { return GameObject.FindWithTag("Player").transform; } }
        public static AudioSource Music { get { return System.Linq.Enumerable.First(Engine.Objects, g => g.name == "Music").GetComponent<AudioSource>(); } }

        /// <summary>An object with a trigger box where the player stands, and a component of its own.</summary>
        public static T AtPlayer<T>(Vector3 offset, bool trigger = true) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.transform.position = Player.position + offset;
            go.AddComponent<BoxCollider>().isTrigger = trigger;
            return go.AddComponent<T>();
        }

        public string Screen()
        {
            int start = Log.GetStringBuilder().Length;
            commands.Run("screen");
            return Log.ToString().Substring(start);
        }

        public void Dispose()
        {
            Engine.Reset();
            if (ownsDir) try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
