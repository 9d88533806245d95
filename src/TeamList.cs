using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvHelper;

namespace Scoreman
{
    /// <summary>
    /// Teams kept in input/teams.csv: a Name column, then the main roster in the columns after it.
    /// </summary>
    public class TeamList : List<Team>
    {
        public void Load()
        {
            Clear();

            string teamsPath = "input/teams.csv";

            if (File.Exists(teamsPath))
            {
                using (var reader = File.OpenText(teamsPath))
                using (var csv = new CsvReader(reader))
                {
                    csv.Configuration.MissingFieldFound = null;
                    csv.Read();
                    // The header is the file's first line.
                    csv.ReadHeader();
                    int nameIndex = Array.IndexOf(csv.Context.HeaderRecord, "Name");

                    while (csv.Read())
                    {
                        Team newTeam = new Team();
                        newTeam.Name = csv.GetField(nameIndex);
                        // Empty cells are left out, so a short roster has no blank names.
                        newTeam.RosterMain = csv.Context.Record.Skip(nameIndex + 1).Where(x => x != "").ToList();
                        Add(newTeam);
                    }
                }
            }
        }
    }
}
