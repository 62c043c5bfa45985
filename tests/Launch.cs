// A launch of a player scene for the tests: its own PlayerPrefs file, the log captured, the
// player's commands, a restart, and the app's static state reset as a new process would have it.
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    sealed class Launch : IDisposable
    {
        public const string Level0 = "58c0086a-6689-4815-9d25-6a19b8500e4f";
        readonly StringWriter m_Log = new StringWriter();
        readonly TextWriter m_Console = Console.Out;
        readonly string m_Scene;

        /// <summary>Starts the scene on a new PlayerPrefs file, holding the save's JSON text if given.</summary>
        public Launch(string scene, string save = null)
        {
            m_Scene = scene;
            Console.SetOut(m_Log);
            EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "spotit-" + Guid.NewGuid() + ".json");
            PlayerPrefs.DeleteAll();
            if (save != null) PlayerPrefs.SetString("Save", save);
            PlayerPrefs.Save();
            try { Start(); }
            catch { Dispose(); throw; }
        }

        void Start()
        {
            SanceInTime.Clear();
            SpotIt.RateUsDelayed = 0;
            typeof(SpotIt).GetField("m_SessionStars", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Commands.Load(m_Scene);
        }

        /// <summary>Quits and launches again on the same PlayerPrefs file.</summary>
        public void Restart()
        {
            EngineHost.Quit();
            Start();
        }

        /// <summary>Runs the commands; returns what they logged.</summary>
        public string Do(params string[] lines)
        {
            int from = m_Log.GetStringBuilder().Length;
            foreach (var line in lines) Commands.Execute(line);
            return m_Log.ToString().Substring(from);
        }

        public static int Count(string text, string part) { return text.Split(part).Length - 1; }
        public string Log { get { return m_Log.ToString(); } }
        public string Show() { return Commands.Show(); }
        public static bool Shown(string path) { return Commands.Find(path) != null; }
        public static JObject Saved { get { return JObject.Parse(PlayerPrefs.GetString("Save", "{}")); } }

        /// <summary>Opens a level and waits for its ads and delayed start to settle.</summary>
        public string Open(int level) { return Do("click LevelBotton-" + level, "wait 1"); }

        /// <summary>Taps count pairs of the open level from Pair{first} on, one after another.</summary>
        public string Find(int count, int first = 1)
        {
            string log = "";
            for (int i = first; i < first + count; i++) log += Do("click Pair" + i + "/DiferenceImageLeft");
            return log;
        }

        public void Dispose()
        {
            EngineHost.Quit();
            EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Console.SetOut(m_Console);
            File.Delete(EngineHost.PrefsPath);
        }
    }
}
