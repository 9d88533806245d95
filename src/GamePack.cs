/*
 * Holds a game's name, maps and characters, and fills them from disk. Load first sets three
 * feature flags from the name. It then reads games/<Name>/maps.txt into Map records and
 * games/<Name>/characters.txt into strings, one entry per line. Name must be set before Load is
 * called.
 */
using System.Collections.Generic;
using System.IO;

namespace Scoreman
{
    public class GamePack
    {
        public string Name { get; set; }
        public List<Map> Maps { get; set; }
        public List<string> Characters { get; set; }
        public bool MapEnabled { get; set; }
        public bool SeriesEnabled { get; set; }
        public bool RosterEnabled { get; set; }

        public void Load()
        {
            // Only two exact, case-sensitive names turn all three features on. Any other name,
            // including null, turns them all off.
            if (Name == "Team Fortress 2" || Name == "Overwatch")
            {
                MapEnabled = true;
                SeriesEnabled = true;
                RosterEnabled = true;
            }
            else
            {
                MapEnabled = false;
                SeriesEnabled = false;
                RosterEnabled = false;
            }

            string mapsTxtPath = "games/" + Name + "/maps.txt";
            // The path is relative, so it resolves against the process's working directory. If the
            // file is absent, Maps keeps its previous value, which is null on a fresh instance.
            if (File.Exists(mapsTxtPath))
            {
                Maps = new List<Map>();
                using (StreamReader reader = new StreamReader(mapsTxtPath))
                {
                    string line;
                    // Each line, blank ones included, becomes one Map whose Name is the raw line
                    // text.
                    while ((line = reader.ReadLine()) != null)
                    {
                        Map record = new Map
                        {
                            Name = line
                        };
                        Maps.Add(record);
                    }
                }
            }

            string charactersTxtPath = "games/" + Name + "/characters.txt";
            if (File.Exists(charactersTxtPath))
            {
                Characters = new List<string>();
                using (StreamReader reader = new StreamReader(charactersTxtPath))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Characters.Add(line);
                    }
                }
            }
        }
    }
}
