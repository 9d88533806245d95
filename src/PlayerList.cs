/*
 * Keeps the known players as a list that is loaded from and written back to input/players.csv
 * using CsvHelper. Load replaces the list's contents, and WriteToDisk overwrites the file with
 * those contents sorted by name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;

namespace Scoreman
{
    public class PlayerList : List<Player>
    {
        public void Load()
        {
            // Clearing first means a missing file leaves the list empty rather than stale.
            Clear();

            string playersPath = "input/players.csv";

            if (File.Exists(playersPath))
            {            
                using (var reader = File.OpenText(playersPath))
                using (var csv = new CsvReader(reader))
                {
                    // Setting this to null stops CsvHelper from throwing when a row lacks a
                    // column.
                    csv.Configuration.MissingFieldFound = null;
                    csv.Read();         //skips the first line, which is a description
                    csv.ReadHeader();

                    while (csv.Read())
                    {
                        Player newPlayer = new Player();

                        // Only Name, Twitter and LastUsed are read, so Character and Team stay
                        // null.
                        newPlayer.Name      = csv.GetField("Name");
                        newPlayer.Twitter   = csv.GetField("Twitter");
                        newPlayer.LastUsed  = csv.GetField("LastUsed");
                        Add(newPlayer);
                    }
                }
            }
        }

        public void WriteToDisk()
        {
            using (var writer = new StreamWriter("input/players.csv"))
            using (var csv = new CsvWriter(writer))
            {
                // Rows are written in Name order; the list itself is not reordered.
                csv.WriteRecords(this.OrderBy(x => x.Name));
            }
        }
    }
}
