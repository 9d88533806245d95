using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Scoreman
{
    /// <summary>
    /// The user's settings, kept in settings.json in the working folder.
    /// </summary>
    public class Settings
    {
        public GamePack GamePack { get; set; } = new GamePack();
        public bool AutomaticOutput { get; set; }
        public bool BGGCompatibility { get; set; }
        public bool SeriesEnabled { get; set; }
        public int MaxGames { get; set; }
        public string ReplayPath { get; set; }
        public bool PreviewEnabled { get; set; }
        public bool RosterEnabled { get; set; }
        public bool CommentatorsEnabled { get; set; }
        public bool CustomTextEnabled { get; set; }
        public List<string> CustomFields { get; set; } = new List<string>();
        public bool ReplaysEnabled { get; set; }
        public string UpdateUrl { get; set; }

        private const string path = "settings.json";

        /// <summary>
        /// Fills this same instance from disk, replacing lists rather than appending to them, then
        /// loads the pack's maps and characters.
        /// </summary>
        public void Load()
        {
            JsonConvert.PopulateObject(File.ReadAllText(path), this,
                new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
            GamePack.Load();
        }

        public void WriteToDisk()
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}
