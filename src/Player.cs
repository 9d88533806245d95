/*
 * A plain data record holding a player's name, character, team, Twitter handle and LastUsed value.
 */
namespace Scoreman
{
    public class Player
    {
        public string Name { get; set; }
        public string Character { get; set; }
        public Team Team { get; set; }
        public string Twitter { get; set; }
        public string LastUsed { get; set; }
    }
}
