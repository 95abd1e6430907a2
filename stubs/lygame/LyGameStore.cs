// Stand-in for the lygame game server's stored data (the real server is not available here).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace lygame
{
    /// <summary>
    /// The server's data kept in one JSON file, per mode id: the local player ("self") and other
    /// players' scores ("players"). Loaded on first use, saved after every change.
    /// </summary>
    internal static class LyGameStore
    {
        internal class SelfData
        {
            [JsonProperty("user_name")] public string UserName;
            [JsonProperty("sex")] public int Sex;
            [JsonProperty("head_id")] public string HeadId;
            [JsonProperty("score")] public string Score;
            [JsonProperty("goods")] public Dictionary<string, int> Goods = new Dictionary<string, int>();
        }

        internal class PlayerData
        {
            [JsonProperty("user_name")] public string UserName;
            [JsonProperty("sex")] public int Sex;
            [JsonProperty("head_id")] public string HeadId;
            [JsonProperty("score")] public string Score;
        }

        internal class ModeData
        {
            [JsonProperty("self")] public SelfData Self;
            [JsonProperty("players")] public List<PlayerData> Players = new List<PlayerData>();
        }

        private static Dictionary<string, ModeData> modes;

        /// <summary>LYGAME_DATA, else .blackhole/lygame.json under the current directory.</summary>
        internal static string DataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("LYGAME_DATA");
                if (string.IsNullOrWhiteSpace(path))
                {
                    path = Path.Combine(".blackhole", "lygame.json");
                }
                return Path.GetFullPath(path);
            }
        }

        /// <summary>
        /// The mode's data, created (not saved) when missing; a hand-written file may leave out "self".
        /// </summary>
        internal static ModeData Mode(string modeId)
        {
            if (modes == null)
            {
                modes = Load();
            }
            string key = modeId ?? string.Empty;
            ModeData mode;
            if (!modes.TryGetValue(key, out mode))
            {
                mode = new ModeData();
                modes[key] = mode;
            }
            if (mode.Self == null)
            {
                mode.Self = new SelfData();
            }
            return mode;
        }

        internal static void Save()
        {
            string path = DataPath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(modes, Formatting.Indented));
            File.Move(temp, path, true);
        }

        private static Dictionary<string, ModeData> Load()
        {
            string path = DataPath;
            if (!File.Exists(path))
            {
                return new Dictionary<string, ModeData>();
            }
            return JsonConvert.DeserializeObject<Dictionary<string, ModeData>>(File.ReadAllText(path));
        }
    }
}
