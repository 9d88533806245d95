using System.Collections.Generic;

namespace Scoreman
{
    /// <summary>
    /// One row of input/teams.csv: the team's name and its main roster's player names.
    /// </summary>
    public class Team
    {
        public string Name { get; set; }
        public List<string> RosterMain { get; set; }
    }
}
