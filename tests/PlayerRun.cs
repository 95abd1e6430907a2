/*
 * Starts UnityPlayer.dll from the test output in a process of its own, keeps its working
 * directory, data file, prefs file and log inside a fresh temporary directory, and returns
 * everything the player printed. Dispose removes the directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace BlackHole.Tests
{
    /// <summary>Runs the console player as a user does, on data files of its own.</summary>
    public sealed class PlayerRun : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each run's files apart from every other run's.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "blackhole-" + Guid.NewGuid().ToString("N"));

        public PlayerRun(string rankData = null)
        {
            Directory.CreateDirectory(Dir);
            if (rankData != null)
            {
                // Without rankData no data file exists, so the player starts from an empty store.
                File.WriteAllText(DataFile, rankData);
            }
        }

        public string DataFile => Path.Combine(Dir, "lygame.json");
        public string PrefsFile => Path.Combine(Dir, "prefs.json");
        /// <summary>
        /// Reread on every access, so it reflects whatever the last run saved for mode hddts.
        /// </summary>
        public JObject Self => (JObject)JObject.Parse(File.ReadAllText(DataFile))["hddts"]["self"];
        public bool Comment { get; set; }

        /// <summary>Feeds the commands (then quit) and returns what the player printed.</summary>
        public string Run(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"))
            {
                WorkingDirectory = Dir,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardInputEncoding = new UTF8Encoding(false),
                UseShellExecute = false,
            };
            start.Environment["LYGAME_DATA"] = DataFile;
            start.Environment["UNITY_PLAYERPREFS"] = PrefsFile;
            start.Environment["UNITY_LOG"] = Path.Combine(Dir, "player.log");
            // isComment accepts "1", so Comment switches the review offer on, and "0" keeps it
            // off.
            start.Environment["LYGAME_COMMENT"] = Comment ? "1" : "0";
            using Process player = Process.Start(start);
            player.StandardInput.WriteLine(string.Join("\n", commands) + "\nquit");
            // Closing stdin lets the player reach end of input after its final quit command.
            player.StandardInput.Close();
            // The output is read to the end before WaitForExit, so a full output pipe cannot stall
            // the child process.
            string output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
            return output;
        }

        public void Dispose() => Directory.Delete(Dir, true);
    }
}
