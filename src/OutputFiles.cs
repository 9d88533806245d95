/*
 * Writes the current match state as text and image files at relative paths taken from an
 * OutputPaths instance. OutputAll drives the process, walking the teams, rosters, current game,
 * series, players, match scores and commentators of a MatchInfo. It calls OutputText for strings,
 * and OutputImage for PNG copies, either directly or through OutputTeamLogo and OutputMap. Text
 * writes overwrite unconditionally, while images are copied only when the source file exists, so a
 * missing source leaves the previous output image in place. OutputPaths supplies the default file
 * names, with array entries used as a prefix and suffix around a 1-based number.
 */
using System.IO;

namespace Scoreman
{
    public static class OutputFiles
    {
        /// <summary>
        /// Creates or overwrites the whole file; its directory must already exist.
        /// </summary>
        public static void OutputText(string str, string outputPath)
        {
            File.WriteAllText(outputPath, str);
        }

        public static void OutputTeamLogo(Team team, string outputFileName)
        {
            // For a team named Alpha this looks for input/team_logos/Alpha.png. The name is used
            // verbatim, so it has to be usable as a file name.
            string inputPath = string.Format("input/team_logos/{0}.png", team.Name);

            // Falls back to the default logo; if that file is missing too, OutputImage copies
            // nothing.
            if (!File.Exists(inputPath))
            { inputPath = "input/team_logos/_default.png"; }

            OutputImage(inputPath, outputFileName);
        }

        public static void OutputMap(string mapName, MatchInfo match, OutputPaths output)
        {
            // For pack Foo and map Bar the source is games/Foo/map_images/Bar.png.
            string mapPath = string.Format("games/{0}/map_images/{1}.png", match.GamePack.Name, mapName);
            // The image is replaced only when a file for this map exists, but the name text is
            // written either way, so the text and image can refer to different maps.
            if (File.Exists(mapPath))
            {
                OutputImage(mapPath, output.CurrentMapImage);
            }

            OutputText(mapName, output.CurrentMapText);
        }

        public static void OutputImage(string inputPath, string outputPath)
        {
            // A missing source file is skipped without error.
            if (File.Exists(inputPath))
            {
                // Overwriting is allowed so that repeated calls replace the previous image.
                File.Copy(inputPath, outputPath, true);
                // File.Copy keeps the source's modification time, so the time is reset to mark the
                // output as written now.
                File.SetLastWriteTime(outputPath, System.DateTime.Now);
            }
        }

        public static void OutputAll(MatchInfo match, OutputPaths output)
        {
            // CreateDirectory also creates the parent output folder, which every later write in
            // this method relies on.
            Directory.CreateDirectory("output/roster");

            // Team, roster, current-map and series files are written only for game packs that have
            // maps enabled.
            if (match.GamePack.MapEnabled)
            {
                if (match.TeamA != null)
                {
                    OutputText(match.TeamA.Name, output.TeamAText);
                    OutputTeamLogo(match.TeamA, output.TeamALogo);
                    
                    if (match.TeamA.RosterMain != null)
                    {
                        // Roster entries are numbered from 1, so with the default paths the first
                        // entry goes to output/roster/PlayerA1.txt. Only present entries are
                        // written, and files with higher numbers from earlier calls are left as
                        // they are.
                        int x = 1;
                        foreach (var item in match.TeamA.RosterMain)
                        {
                            OutputText(item, string.Format("{0}{1}{2}", output.RosterAText[0], x, output.RosterAText[1]));
                            x++;
                        }
                    }
                }

                if (match.TeamB != null)
                {
                    OutputText(match.TeamB.Name, output.TeamBText);
                    OutputTeamLogo(match.TeamB, output.TeamBLogo);
                    
                    if (match.TeamB.RosterMain != null)
                    {
                        int x = 1;
                        foreach (var item in match.TeamB.RosterMain)
                        {
                            OutputText(item, string.Format("{0}{1}{2}", output.RosterBText[0], x, output.RosterBText[1]));
                            x++;
                        }
                    }
                }

                // ActiveGame indexes into Series to pick the current game. That game's scores are
                // written even when it has no map.
                if (match.Series[match.ActiveGame].Map != null)
                {
                    OutputMap(match.Series[match.ActiveGame].Map.Name, match, output);
                }

                OutputText(match.Series[match.ActiveGame].ScoreA.ToString(), output.CurrentMapScoreA);
                OutputText(match.Series[match.ActiveGame].ScoreB.ToString(), output.CurrentMapScoreB);

                Directory.CreateDirectory("output/series");
                
                if (match.Series != null)
                {
                    // x is the 1-based game number, so the third game writes
                    // output/series/Game3Map.txt, Game3Map.png, Game3ScoreA.txt and
                    // Game3ScoreB.txt.
                    int x = 1;
                    foreach (var item in match.Series)
                    {
                        // A game without a map skips its map text and image, leaving any earlier
                        // files for that number unchanged.
                        if (item.Map != null)
                        {
                            OutputText(item.Map.Name, string.Format("{0}{1}{2}", output.SeriesMapText[0], x, output.SeriesMapText[1]));
                            OutputImage(string.Format("games/{0}/map_images/{1}.png", match.GamePack.Name, item.Map.Name),
                                        string.Format("{0}{1}{2}", output.SeriesMapImage[0], x, output.SeriesMapImage[1]));

                        }

                        OutputText(item.ScoreA.ToString(), string.Format("{0}{1}{2}", output.SeriesScoreA[0], x, output.SeriesScoreA[1]));
                        OutputText(item.ScoreB.ToString(), string.Format("{0}{1}{2}", output.SeriesScoreB[0], x, output.SeriesScoreB[1]));
                        x++;
                    }
                }
            }

            // Player, character and handle files are written only for this one game-pack name,
            // independently of the map flag.
            if (match.GamePack.Name == "Smash Melee")
            {
                if (match.PlayerA != null)
                {
                    OutputText(match.PlayerA.Name, output.PlayerA);
                }
                if (match.PlayerA != null && match.PlayerA.Character != null)
                {
                    OutputText(match.PlayerA.Character, output.CharacterAText);
                    // Character icons are looked up as
                    // games/<pack>/character_icons/<character>.png and copied only if present.
                    OutputImage(string.Format("games/{0}/character_icons/{1}.png", match.GamePack.Name, match.PlayerA.Character), output.CharacterAImage);
                }
                // A null or empty handle skips the write, so the previous file remains; otherwise
                // the handle gets an @ prefix.
                if (match.PlayerA != null && string.IsNullOrEmpty(match.PlayerA.Twitter) == false)
                {
                    OutputText("@" + match.PlayerA.Twitter, output.PlayerATwitter);
                }

                if (match.PlayerB != null)
                {
                    OutputText(match.PlayerB.Name, output.PlayerB);
                }
                if (match.PlayerB != null && match.PlayerB.Character != null)
                {
                    OutputText(match.PlayerB.Character, output.CharacterBText);
                    OutputImage(string.Format("games/{0}/character_icons/{1}.png", match.GamePack.Name, match.PlayerB.Character), output.CharacterBImage);
                }
                if (match.PlayerB != null && string.IsNullOrEmpty(match.PlayerB.Twitter) == false)
                {
                    OutputText("@" + match.PlayerB.Twitter, output.PlayerBTwitter);
                }
            }

            // Match scores and commentators are written for every game pack.
            OutputText(match.ScoreA.ToString(), output.MatchScoreA);
            OutputText(match.ScoreB.ToString(), output.MatchScoreB);

            //commentators
            OutputText(match.CommentatorA.Name, output.CommentatorA);
            // Here the @ is prefixed unconditionally, unlike the player handles.
            OutputText("@" + match.CommentatorA.Twitter, output.CommentatorATwitter);
            OutputText(match.CommentatorB.Name, output.CommentatorB);
            OutputText("@" + match.CommentatorB.Twitter, output.CommentatorBTwitter);
        }
    }

    /// <summary>
    /// Holds default relative output paths; any property can be replaced before OutputAll is
    /// called.
    /// </summary>
    public class OutputPaths
    {
        public string TeamAText { get; set; } = "output/TeamA.txt";
        public string TeamALogo { get; set; } = "output/TeamA.png";
        public string TeamBText { get; set; } = "output/TeamB.txt";
        public string TeamBLogo { get; set; } = "output/TeamB.png";
        public string PlayerA   { get; set; } = "output/PlayerA.txt";
        public string PlayerATwitter { get; set; } = "output/PlayerATwitter.txt";
        public string PlayerB   { get; set; } = "output/PlayerB.txt";
        public string PlayerBTwitter { get; set; } = "output/PlayerBTwitter.txt";
        public string MatchScoreA { get; set; } = "output/MatchScoreA.txt";
        public string MatchScoreB { get; set; } = "output/MatchScoreB.txt";
        public string CharacterAText { get; set; } = "output/CharacterA.txt";
        public string CharacterAImage { get; set; } = "output/CharacterA.png";
        public string CharacterBText { get; set; } = "output/CharacterB.txt";
        public string CharacterBImage { get; set; } = "output/CharacterB.png";
        public string CurrentMapText { get; set; } = "output/Map.txt";
        public string CurrentMapImage { get; set; } = "output/Map.png";
        public string CurrentMapScoreA { get; set; } = "output/MapScoreA.txt";
        public string CurrentMapScoreB { get; set; } = "output/MapScoreB.txt";
        /// <summary>
        /// Each two-element array gives a prefix at index 0 and a suffix at index 1, which
        /// OutputAll joins around a number. For example, output/roster/PlayerA + 2 + .txt gives
        /// output/roster/PlayerA2.txt.
        /// </summary>
        public string[] RosterAText { get; set; } = { "output/roster/PlayerA", ".txt" };
        public string[] RosterBText { get; set; } = { "output/roster/PlayerB", ".txt" };
        public string[] SeriesMapText { get; set; } = { "output/series/Game", "Map.txt" };
        public string[] SeriesMapImage { get; set; } = { "output/series/Game", "Map.png" };
        public string[] SeriesScoreA { get; set; } = { "output/series/Game", "ScoreA.txt" };
        public string[] SeriesScoreB { get; set; } = { "output/series/Game", "ScoreB.txt" };
        public string CommentatorA { get; set; } = "output/CommentatorA.txt";
        public string CommentatorATwitter { get; set; } = "output/CommentatorATwitter.txt";
        public string CommentatorB { get; set; } = "output/CommentatorB.txt";
        public string CommentatorBTwitter { get; set; } = "output/CommentatorBTwitter.txt";
    }
}
