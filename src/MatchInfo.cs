/*
 * Plain data for one match: the game pack, each side's team, score, player and character, a
 * per-game series list and two commentators. Every reference property except GamePack starts as a
 * new empty object, so callers can set members without null checks.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Scoreman
{
    public class MatchInfo
    {
        public GamePack GamePack { get; set; }
        public int ActiveGame { get; set; }
        public Team TeamA { get; set; } = new Team();
        public Team TeamB { get; set; } = new Team();
        public int ScoreA { get; set; }
        public int ScoreB { get; set; }
        public Player PlayerA { get; set; } = new Player();
        public Player PlayerB { get; set; } = new Player();
        public string CharacterA { get; set; } = "";
        public string CharacterB { get; set; } = "";
        public List<GameInfo> Series { get; set; } = new List<GameInfo>();
        public Player CommentatorA { get; set; } = new Player();
        public Player CommentatorB { get; set; } = new Player();
    }

    /// <summary>
    /// Records one game of Series: its map and both sides' scores for that game.
    /// </summary>
    public class GameInfo
    {
        public Map Map { get; set; }
        public int ScoreA { get; set; }
        public int ScoreB { get; set; }
    }
}
