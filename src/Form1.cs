/*
 * Runs a frameless control window for a live scoreboard: the constructor loads settings, teams and
 * players, builds per-game series data, checks for a newer build, picks output paths, clears the
 * output folder, builds the layout and starts watching for replays. Most controls are created at
 * runtime by the layout builders and reached only through Controls.Find by name, so those names
 * are the contract between this form and the generated panels. Edits go through right-click
 * dialogs that update the shared match object first and then set a label's text. That text change
 * fires OutputSelective, which writes only the changed files when automatic output is on, or turns
 * the output button back to blue otherwise. PopulateSeries must run before SetupLayout, because
 * SetupLayout calls SetActiveGame(0), which indexes match.Series.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CsvHelper;
using DotImaging;
using DotImaging.IO;
using System.Drawing.Imaging;
using System.IO;
using System.ComponentModel;

namespace Scoreman
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shared by every handler here; the settings dialog and the game picker reload or replace
        /// its values in place.
        /// </summary>
        Settings settings = new Settings();
        /// <summary>
        /// Reloaded after the settings dialog closes and handed to the team picker dialog.
        /// </summary>
        public TeamList teams = new TeamList();
        public PlayerList players = new PlayerList();
        public List<Map> maps = new List<Map>();
        /// <summary>
        /// Holds everything currently shown: sides, scores, commentators, the series list and the
        /// active game index. ClearAll replaces it with a fresh instance.
        /// </summary>
        MatchInfo match = new MatchInfo();
        /// <summary>
        /// Target file paths for each output; SetOutputPaths overwrites some of them in
        /// compatibility mode.
        /// </summary>
        OutputPaths output = new OutputPaths();
        /// <summary>
        /// Appended to the window title and passed to the update check as the current build.
        /// </summary>
        private const string version = "Build 7";
        /// <summary>
        /// Drag state shared by the three mouse handlers: set on press, cleared on release.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// Cursor position at press time, relative to the control that was pressed, used as the
        /// drag anchor.
        /// </summary>
        private Point lastLocation;
        /// <summary>
        /// Created once with the form; StartReplayWatcher sets it up, and the settings dialog only
        /// changes its Path afterwards.
        /// </summary>
        readonly FileSystemWatcher replayWatcher = new FileSystemWatcher();

        /// <summary>
        /// The order below matters: settings must load before anything reads them, output paths
        /// must be set before SetupLayout writes its first full output, and series data must exist
        /// before SetupLayout selects game 0.
        /// </summary>
        public Form1()
        {
            // Populate self
            InitializeComponent();

            // Add a nice title
            titleLabel.Text += " (" + version + ")";

            // Load settings
            settings.Load();
            // The match keeps its own reference to the pack; ClearAll and the game picker repeat
            // this assignment after replacing match or the pack.
            match.GamePack = settings.GamePack;

            // Load teams
            teams.Load();

            // Load players
            players.Load();

            // Check for existence of series data
            PopulateSeries();

            // Check for updates
            CheckForUpdates();

            // Optionally redirect outputs for BGG compatibility
            SetOutputPaths();

            // Delete old stuff
            DeleteOutput();

            // Bulid the layout from the ground up
            SetupLayout();

            // Start replay watcher
            StartReplayWatcher();
        }

        /// <summary>
        /// Empties the relative "output" folder, deleting every file and every subfolder with its
        /// contents. The folder itself has to exist already, or GetFiles throws.
        /// </summary>
        private void DeleteOutput()
        {
            DirectoryInfo di = new DirectoryInfo("output");

            // Deleting while enumerating is fine here because GetFiles returns an array snapshot,
            // not a live view.
            foreach (FileInfo file in di.GetFiles())
                file.Delete();
            // The true argument deletes recursively, so nested folders such as output/custom
            // disappear along with their files.
            foreach (DirectoryInfo subDirectory in di.GetDirectories())
                subDirectory.Delete(true);
        }

        // Optionally redirect outputs for BGG compatibility
        void SetOutputPaths()
        {
            // Only the true branch assigns anything, so the remaining fields keep their
            // OutputPaths defaults. Because the settings dialog calls this again, switching
            // compatibility off later leaves the Match1 paths in place until the form is rebuilt.
            if(settings.BGGCompatibility)
            {
                output.TeamAText            = "Match1/t1Name.txt";
                output.TeamALogo            = "Match1/t1Logo.png";
                output.TeamBText            = "Match1/t2Name.txt";
                output.TeamBLogo            = "Match1/t2Logo.png";
                output.MatchScoreA          = "Match1/t1Score.txt";
                output.MatchScoreB          = "Match1/t2Score.txt";
                // These entries are two-part arrays, a leading and a trailing part of a path,
                // rather than single full paths like the fields above.
                output.RosterAText          = new string[] { "Match1/t1p", "Name.txt" };
                output.RosterBText          = new string[] { "Match1/t2p", "Name.txt" };
                output.SeriesMapText        = new string[] { "Match1/m", "Map.txt" };
                output.SeriesMapImage       = new string[] { "Match1/m", "Map.png" };
                output.SeriesScoreA         = new string[] { "Match1/m", "t1Score.txt" };
                output.SeriesScoreB         = new string[] { "Match1/m", "t2Score.txt" };
            }
        }

        // Multi-game matches need lots of info stored
        void PopulateSeries()
        {
            // Series data is built whenever the game pack has series, because the map row shows
            // its active game even with Series off in the settings. Each game starts empty, and a
            // MaxGames of 0 leaves an empty list.
            if (settings.GamePack.SeriesEnabled)
            {
                // A new list replaces any earlier one, so a changed MaxGames takes effect and old
                // per-game maps and scores are dropped.
                match.Series = new List<GameInfo>();

                // Example: MaxGames 5 gives Series indices 0 to 4, the only valid values for
                // match.ActiveGame.
                for(int i = 0; i < settings.MaxGames; i++)
                {
                    GameInfo game = new GameInfo();
                    match.Series.Add(game);
                }
            } else
                seriesButton.Visible = false;
        }

        // Start watching for new replay files
        void StartReplayWatcher()
        {
            // FileSystemWatcher needs an existing directory here; a missing ReplayPath throws from
            // this setter.
            replayWatcher.Path = settings.ReplayPath;
            // Matches only names that begin with "Replay".
            replayWatcher.Filter = "Replay*";
            // Created is raised on a worker thread, not the UI thread, so everything
            // OnCreatedReplay reaches must stay off direct control access.
            replayWatcher.Created += new FileSystemEventHandler(OnCreatedReplay);
            replayWatcher.EnableRaisingEvents = true;
        }

        // New replay found -> create button
        void OnCreatedReplay(object source, FileSystemEventArgs e)
        {
            // Blocks the watcher thread for one second before reading; Created fires when the file
            // appears, which can be before the writer has finished with it.
            Thread.Sleep(1000);
            // The copy is named after the third space-separated token of the file name, e.g.
            // "Replay 01 clip.mkv" becomes "clip.mkv". A name with fewer than three tokens keeps
            // its whole name.
            string destFileName = e.Name.Split(' ').Skip(2).FirstOrDefault() ?? e.Name;
            // A replay whose third token matches an earlier copy replaces it.
            File.Copy(e.FullPath, "input/replays/" + destFileName, true);

            // Every replay is also copied to one fixed name that each new replay overwrites, and
            // the thumbnail is read from that copy.
            File.Copy(e.FullPath, "input/replays/_thumbnail.mp4", true);
            // Stays null if the capture yields no frame to convert; the button then has no
            // background image.
            Bitmap thumbnail = null;
            using (var capture = new FileCapture("input/replays/_thumbnail.mp4"))
            {
                // Reads only the first frame, as an 8-bit BGR image.
                var frame = capture.ReadAs<Bgr<byte>>();
                // Converted inside the using block, before the capture is disposed.
                thumbnail = frame.ToBitmap();
            }
            // The button text is the copied file's name, which the button's click handler uses to
            // find the file again.
            CreateReplayButton(destFileName, thumbnail);
        }

        // Add replay button to flow panel
        void CreateReplayButton(string destFileName, Bitmap image)
        {
            // The true argument searches nested children as well; a missing panel makes
            // FirstOrDefault return null, and the cast of null succeeds.
            FlowLayoutPanel replaysFlowPanel = (FlowLayoutPanel)this.Controls.Find("replaysFlowPanel", true).FirstOrDefault();
            // With Replays off there is no panel, and the copied replay gets no button.
            if (replaysFlowPanel == null)
                return;

            // Built on the watcher thread; only the final Add is marshalled to the UI thread.
            Button replayButton = new Button();
            replayButton.Text = destFileName;
            // 128×72 is a 16:9 shape, matching the Zoom layout for the frame image.
            replayButton.Size = new Size(128, 72);
            replayButton.BackColor = Color.RoyalBlue;
            replayButton.ForeColor = Color.White;
            replayButton.FlatStyle = FlatStyle.Flat;
            replayButton.FlatAppearance.BorderSize = 2;
            replayButton.FlatAppearance.BorderColor = Color.RoyalBlue;
            // A click publishes this replay by overwriting output/Replay.mkv, then marks it as
            // selected.
            replayButton.Click += (e, i) =>
            {
                // Reads the file name back from the button text, so renaming the button text would
                // break playback selection.
                File.Copy("input/replays/" + replayButton.Text, "output/Replay.mkv", true);
                // Resets every border in the panel first so that only the clicked button ends up
                // green; the loop casts each child to Button.
                foreach (Button button in replaysFlowPanel.Controls)
                    button.FlatAppearance.BorderColor = Color.RoyalBlue;
                replayButton.FlatAppearance.BorderColor = Color.ForestGreen;
            };
            replayButton.BackgroundImage = image;
            replayButton.BackgroundImageLayout = ImageLayout.Zoom;

            // Invoke runs the Add on the panel's UI thread, since this method is reached from the
            // watcher thread.
            replaysFlowPanel.Invoke((MethodInvoker)(() => { replaysFlowPanel.Controls.Add(replayButton); }));
        }

        // Check for updates
        void CheckForUpdates()
        {
            // Runs once from the constructor; it is not repeated after the settings dialog changes
            // UpdateUrl.
            SylerexNetworking.Updater updater = new SylerexNetworking.Updater();
            // Any failure, for example no network or a bad URL, is swallowed and leaves the title
            // unchanged.
            try
            {
                // Item1 of the returned tuple decides whether the notice is shown.
                if (updater.CheckVersion(settings.UpdateUrl, version).Item1)
                {
                    // The title is rebuilt from scratch rather than appended to, so the version
                    // appears only once.
                    titleLabel.Text = "Scoreman" + " (" + version + ")" + " New Build Available";
                }
            }
            catch { }
        }

        // Team setter
        void EditTeam(object sender, MouseEventArgs e)
        {
            // Only right clicks open the picker; left clicks on the side labels do nothing here.
            if (e.Button == MouseButtons.Right)
            {
                // The dialog is disposed after use; its SelectedTeam is read before the using
                // block ends.
                using (FormEditTeam newForm = new FormEditTeam(teams))
                {
                    DialogResult result = newForm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // One handler serves both sides, and the side comes from the label's name.
                        Label label = (Label)sender;
                        if (label.Name == "sideALabel")
                        {
                            // match must be updated before the label text changes, because that
                            // text change fires OutputSelective and the logo preview, and both
                            // read match.TeamA.
                            match.TeamA = newForm.SelectedTeam;
                            label.Text = match.TeamA.Name;
                            // Null when the layout has no roster label; DisplayRoster then returns
                            // without doing anything.
                            Label rosterLabel = (Label)this.Controls.Find("rosterALabel", true).FirstOrDefault();
                            // Rosters belong to team games, so player-only packs never fill them.
                            if (settings.GamePack.MapEnabled)
                                DisplayRoster(rosterLabel, match.TeamA);
                        }
                        else if (label.Name == "sideBLabel")
                        {
                            match.TeamB = newForm.SelectedTeam;
                            label.Text = match.TeamB.Name;
                            Label rosterLabel = (Label)this.Controls.Find("rosterBLabel", true).FirstOrDefault();
                            if (settings.GamePack.MapEnabled)
                                DisplayRoster(rosterLabel, match.TeamB);
                        }
                    }
                }
            }
        }

        // Player setter
        void EditPlayer(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The same dialog serves players and commentators; the label name decides which
                // match field receives the selection.
                using (FormEditPlayer newForm = new FormEditPlayer(players))
                {
                    DialogResult result = newForm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        Label label = (Label)sender;
                        // sideA or sideB
                        if (label.Name == "sideALabel")
                        {
                            // As with teams, the match field is set before the label text so that
                            // the TextChanged output sees the new player.
                            match.PlayerA = newForm.SelectedPlayer;
                            label.Text = match.PlayerA.Name;
                            // An empty LastUsed means no remembered character, and the current
                            // icon is left as it is.
                            if (match.PlayerA.LastUsed != "")
                            {
                                // Restores the character last saved for this player by
                                // EditCharacter.
                                match.PlayerA.Character = match.PlayerA.LastUsed;
                                PictureBox characterPictureBox = (PictureBox)this.Controls.Find("characterAPictureBox", true).FirstOrDefault();
                                // Icons live at games/<pack name>/character_icons/<character>.png;
                                // a missing file falls back inside LoadImage.
                                LoadImage("games/" + settings.GamePack.Name + "/character_icons/" + match.PlayerA.Character + ".png", characterPictureBox);
                            }
                        }
                        else if (label.Name == "sideBLabel")
                        {
                            match.PlayerB = newForm.SelectedPlayer;
                            label.Text = match.PlayerB.Name;
                            if (match.PlayerB.LastUsed != "")
                            {
                                match.PlayerB.Character = match.PlayerB.LastUsed;
                                PictureBox characterPictureBox = (PictureBox)this.Controls.Find("characterBPictureBox", true).FirstOrDefault();
                                LoadImage("games/" + settings.GamePack.Name + "/character_icons/" + match.PlayerB.Character + ".png", characterPictureBox);
                            }
                        }
                        // commentatorA or commentatorB
                        else if (label.Name == "commentatorALabel")
                        {
                            match.CommentatorA = newForm.SelectedPlayer;
                            // The microphone prefix is only on screen; OutputSelective writes the
                            // bare name from match.CommentatorA.
                            label.Text = "🎙 " + match.CommentatorA.Name;
                        }
                        else if (label.Name == "commentatorBLabel")
                        {
                            match.CommentatorB = newForm.SelectedPlayer;
                            label.Text = "🎙 " + match.CommentatorB.Name;
                        }
                    }
                }
            }
        }

        // Map setter
        void EditMap (object sender, MouseEventArgs e)
        {
            // Right click only, like the team and player pickers.
            if (e.Button == MouseButtons.Right)
            {
                // The map list comes from the current game pack.
                using (FormEditMap newForm = new FormEditMap(settings.GamePack))
                {
                    DialogResult result = newForm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // Only the active game's map changes; match.ActiveGame must be a valid
                        // index into Series, which SetupLayout guarantees by selecting game 0.
                        match.Series[match.ActiveGame].Map = newForm.SelectedMap;
                        Label label = (Label)sender;
                        // This text change triggers the mapLabel handlers, which write the map
                        // output and refresh the tile and preview images.
                        label.Text = match.Series[match.ActiveGame].Map.Name;
                    }
                }
            }
        }
    
        // Load image async
        void LoadImage(string filePath, PictureBox target)
        {
            // A box whose section is not in the layout (off, or turned on since it was built) is
            // left alone.
            if (target == null)
                return;
            // The fallback is the default team logo for every caller, including character and map
            // images.
            if (!File.Exists(filePath))
                filePath = "input/team_logos/_default.png";
            // Loads in the background; PictureBox raises LoadCompleted afterwards, which the
            // character boxes use to trigger their output.
            target.LoadAsync(filePath);
        }

        // Show roster
        void DisplayRoster(Label label, Team team)
        {
            // A label whose section is not in the layout is left alone.
            if (label == null)
                return;
            // Clears the old roster first; without this, names would be added to the previous
            // team's list.
            label.ResetText();
            
            // Roster label handler
            if(team.RosterMain != null)
            foreach (string player in team.RosterMain)
            {
                // Each player gets one line, with a trailing newline after the last; a null
                // RosterMain leaves the label empty.
                label.Text += player + Environment.NewLine;
            }
        }
        
        // Make output button green
        void GreenOutputButton()
        {
            // The green check signals that the files on disk match what is shown.
            outputButton.BackColor = Color.ForestGreen;
            outputButton.Text = "✓";
        }

        // Make output button selective
        void ResetOutputButton()
        {
            // With automatic output the button is left as it is, since every change has already
            // been written.
            if(!settings.AutomaticOutput)
            {
                outputButton.BackColor = Color.RoyalBlue;
                outputButton.Text = "📥";
            }
        }
        
        // Reset everything back to 0
        void ClearAll()
        {
            // Drops teams, players, commentators, scores and the active game, but the lists loaded
            // from disk stay as they are.
            match = new MatchInfo();
            match.GamePack = settings.GamePack;
            // Gives the fresh match its own empty series before the layout selects game 0.
            PopulateSeries();
            // Rebuilding disposes the generated panels and their handlers, wipes the output folder
            // and writes the blank match.
            SetupLayout();
        }

        // Output button handler
        private void OutputButton_Click(object sender, EventArgs e)
        {
            // Writes every standard output for the current match, regardless of the automatic
            // output setting.
            OutputFiles.OutputAll(match, output);
            // Does nothing if the folder already exists.
            Directory.CreateDirectory("output/custom");
            foreach (string field in settings.CustomFields)
            {
                // Each custom field needs a TextBox named field + "CustomTextBox", e.g. field
                // "caster" uses "casterCustomTextBox" and writes output/custom/caster.txt. A field
                // with no box in the layout (Custom off, or added since it was built) is skipped.
                TextBox textBox = (TextBox)this.Controls.Find(field + "CustomTextBox", true).FirstOrDefault();
                // A field with no matching box writes nothing and raises no error.
                if (textBox != null)
                    OutputFiles.OutputText(textBox.Text, "output/custom/" + field + ".txt");
            }
            // Turns the button green even if some custom fields were skipped.
            GreenOutputButton();
        }

        // Swap sides
        void SwapSides()
        {
            // Assigning the new texts below fires each label's TextChanged, so the swapped sides
            // are written out as part of the swap.
            Label sideAText = (Label)this.Controls.Find("sideALabel", true).FirstOrDefault();
            Label sideBText = (Label)this.Controls.Find("sideBLabel", true).FirstOrDefault();

            // Game
            if (settings.GamePack.MapEnabled)
            {
                Team swapTeam = match.TeamA;
                match.TeamA = match.TeamB;
                match.TeamB = swapTeam;

                // Both fields are swapped before either label changes, so each output already sees
                // the final arrangement.
                sideAText.Text = match.TeamA.Name;
                sideBText.Text = match.TeamB.Name;
            }
            else
            {
                Player swapPlayer = match.PlayerA;
                match.PlayerA = match.PlayerB;
                match.PlayerB = swapPlayer;

                sideAText.Text = match.PlayerA.Name;
                sideBText.Text = match.PlayerB.Name;
            }

            // Rosters follow their teams to the other side.
            Label rosterALabel = (Label)this.Controls.Find("rosterALabel", true).FirstOrDefault();
            if (settings.GamePack.MapEnabled)
                DisplayRoster(rosterALabel, match.TeamA);

            Label rosterBLabel = (Label)this.Controls.Find("rosterBLabel", true).FirstOrDefault();
            if (settings.GamePack.MapEnabled)
                DisplayRoster(rosterBLabel, match.TeamB);

            // Example: a match score of 2–1 becomes 1–2, and each label update writes its score
            // file.
            int swap = match.ScoreA;
            match.ScoreA = match.ScoreB;
            match.ScoreB = swap;
            ((Label)this.Controls.Find("matchScoreALabel", true).FirstOrDefault()).Text = match.ScoreA.ToString();
            ((Label)this.Controls.Find("matchScoreBLabel", true).FirstOrDefault()).Text = match.ScoreB.ToString();

            // Per-game scores swap too, with the tile labels updated by index. Example: game 0 at
            // 3–1 shows 1–3 in game0ScoreALabel and game0ScoreBLabel.
            if (settings.GamePack.MapEnabled)
            {
                int i = 0;
                foreach (var game in match.Series)
                {
                    swap = game.ScoreA;
                    game.ScoreA = game.ScoreB;
                    game.ScoreB = swap;
                    ((Label)this.Controls.Find(String.Format("game{0}ScoreALabel", i), true).FirstOrDefault()).Text = match.Series[i].ScoreA.ToString();
                    ((Label)this.Controls.Find(String.Format("game{0}ScoreBLabel", i), true).FirstOrDefault()).Text = match.Series[i].ScoreB.ToString();
                    // i mirrors the foreach position, so it matches the game index used in the
                    // tile names.
                    i++;
                }
                ((Label)this.Controls.Find("mapScoreALabel", true).FirstOrDefault()).Text = match.Series[match.ActiveGame].ScoreA.ToString();
                ((Label)this.Controls.Find("mapScoreBLabel", true).FirstOrDefault()).Text = match.Series[match.ActiveGame].ScoreB.ToString();
            }

            // Characters belong to each Player object, so after the swap each box reloads the icon
            // of the player now on its side.
            if(settings.GamePack.Name == "Smash Melee")
            {
                PictureBox characterAPictureBox = (PictureBox)this.Controls.Find("characterAPictureBox", true).FirstOrDefault();
                LoadImage("games/" + settings.GamePack.Name + "/character_icons/" + match.PlayerA.Character + ".png", characterAPictureBox);
                PictureBox characterBPictureBox = (PictureBox)this.Controls.Find("characterBPictureBox", true).FirstOrDefault();
                LoadImage("games/" + settings.GamePack.Name + "/character_icons/" + match.PlayerB.Character + ".png", characterBPictureBox);
            }
        }

        // Clear button handler
        void ClearButton_Click(object sender, EventArgs e)
        {
            ClearAll();
        }

        // Settings button handler
        void SettingsButton_Click(object sender, EventArgs e)
        {
            using (FormConfig newForm = new FormConfig(settings))
            {
                newForm.ShowDialog();
                settings.Load();
                teams.Load();
                players.Load();
                replayWatcher.Path = settings.ReplayPath;
                SetOutputPaths();
            }
        }

        // Scoreboarf score controls are wired to this method with different parameters
        void ChangeScore(object sender, Label label)
        {
            // The branch depends only on the button's name; the label argument is whichever
            // display the caller bound to that button.
            switch (((Button)sender).Name)
            {
                case "matchScoreAMinus":
                    // There is no lower or upper bound: pressing minus at 0 shows -1.
                    match.ScoreA--;
                    label.Text = match.ScoreA.ToString();
                    break;
                case "matchScoreAPlus":
                    match.ScoreA++;
                    label.Text = match.ScoreA.ToString();
                    break;
                case "matchScoreBMinus":
                    match.ScoreB--;
                    label.Text = match.ScoreB.ToString();
                    break;
                case "matchScoreBPlus":
                    match.ScoreB++;
                    label.Text = match.ScoreB.ToString();
                    break;
                case "mapScoreAMinus":
                    // Map buttons change the active game's score only; the mapScore label's
                    // TextChanged then copies it to that game's tile.
                    match.Series[match.ActiveGame].ScoreA--;
                    label.Text = match.Series[match.ActiveGame].ScoreA.ToString();
                    break;
                case "mapScoreAPlus":
                    match.Series[match.ActiveGame].ScoreA++;
                    label.Text = match.Series[match.ActiveGame].ScoreA.ToString();
                    break;
                case "mapScoreBMinus":
                    match.Series[match.ActiveGame].ScoreB--;
                    label.Text = match.Series[match.ActiveGame].ScoreB.ToString();
                    break;
                case "mapScoreBPlus":
                    match.Series[match.ActiveGame].ScoreB++;
                    label.Text = match.Series[match.ActiveGame].ScoreB.ToString();
                    break;
            }
        }

        // Close button
        void CloseButton_Click(object sender, EventArgs e)
        {
            // Closing the main form ends the application's message loop.
            this.Close();
        }

        // Move the timeline indicator for a new game
        void SetActiveGame(int i)
        {
            ((Label)this.Controls.Find(String.Format("game{0}NumberLabel", match.ActiveGame), true).FirstOrDefault()).BackColor = Color.FromArgb(31, 30, 31);
            // The old tile is reset to the dark color before the index changes, so exactly one
            // number label is green afterwards.
            match.ActiveGame = i;
            ((Label)this.Controls.Find(String.Format("game{0}NumberLabel", match.ActiveGame), true).FirstOrDefault()).BackColor = Color.ForestGreen;
            // Filling the map row from the new game fires its TextChanged handlers, which refresh
            // the outputs and images for that game.
            Label mapLabel = (Label)this.Controls.Find("mapLabel", true).FirstOrDefault();
            // An unpicked game shows the "Map" placeholder.
            if (match.Series[match.ActiveGame].Map != null)
                mapLabel.Text = match.Series[match.ActiveGame].Map.Name;
            else
                mapLabel.Text = "Map";
            ((Label)this.Controls.Find("mapScoreALabel", true).FirstOrDefault()).Text = match.Series[match.ActiveGame].ScoreA.ToString();
            ((Label)this.Controls.Find("mapScoreBLabel", true).FirstOrDefault()).Text = match.Series[match.ActiveGame].ScoreB.ToString();
        }

        //Window form-dragging
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            // Shared by the form, the title panel and the title label, so the whole top strip
            // works as a drag handle.
            mouseDown = true;
            lastLocation = e.Location;
        }
        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                // Moves the window by how far the cursor has moved from the press point. Example:
                // pressed at (10,5) and now at (15,8), the window shifts by (5,3).
                this.Location = new Point(
                    (this.Location.X - lastLocation.X) + e.X, (this.Location.Y - lastLocation.Y) + e.Y);

                // Repaints at once so the window does not lag behind the cursor.
                this.Update();
            }
        }
        private void Form1_MouseUp(object sender, MouseEventArgs e)
        {
            // Any release ends the drag; further moves are ignored until the next press.
            mouseDown = false;
        }

        /// <summary>
        /// Series panel actions
        /// </summary>

        // Series hide/show
        void SeriesButton_Click(object sender, EventArgs e)
        {
            // Assumes the series panel exists; the Series button is only made visible when
            // SetupLayout has created it.
            FlowLayoutPanel seriesPanel = (FlowLayoutPanel)this.Controls.Find("seriesPanel", true).FirstOrDefault();
            if (seriesPanel.Visible)
                seriesPanel.Visible = false;
            else
                seriesPanel.Visible = true;
        }

        /// <summary>
        /// Layout management
        /// </summary>

        // Setup layout for Panel Menu
        void SetupLayout()
        {
            // Remove controls
            List<Control> panels = new List<Control>();
            // These are the controls a previous SetupLayout added; on the first run each lookup
            // yields null and is skipped below.
            panels.Add(this.Controls.Find("matchPanel", true).FirstOrDefault());
            panels.Add(this.Controls.Find("seriesPanel", true).FirstOrDefault());
            panels.Add(this.Controls.Find("modulePanel", true).FirstOrDefault());
            // The character boxes are looked up and disposed on their own, apart from the three
            // panels.
            panels.Add(this.Controls.Find("characterAPictureBox", true).FirstOrDefault());
            panels.Add(this.Controls.Find("characterBPictureBox", true).FirstOrDefault());
            foreach (Control panel in panels)
            {
                if (panel != null)
                {
                    // Dispose also removes the control from its parent, which detaches the
                    // handlers added to it by the previous build.
                    panel.Dispose();
                }
            }

            // Delete dem cache files
            DeleteOutput();

            // Generate main panel
            Panel matchPanel = MatchPanel.Create(settings);
            // Placed just below the 27-pixel title strip.
            matchPanel.Location = new Point(20, 40);
            Controls.Add(matchPanel);
            // Sent to the back so the designer's settings, clear and output buttons, which sit
            // inside its area, stay on top.
            matchPanel.SendToBack();

            // Generate modules panel
            FlowLayoutPanel modulePanel = ModulePanel.Create(settings);
            // Sits under the match panel at y 128; replays are looked up by name as
            // replaysFlowPanel, searching nested children as well.
            modulePanel.Location = new Point(0, 128);
            Controls.Add(modulePanel);

            // Add command handlers
            AddMatchScoreboardHandlers();
            // Looked up again after AddMatchScoreboardHandlers so the placeholder texts can be
            // set.
            Label sideALabel = (Label)this.Controls.Find("sideALabel", true).FirstOrDefault();
            Label sideBLabel = (Label)this.Controls.Find("sideBLabel", true).FirstOrDefault();
            if (settings.GamePack.MapEnabled)
            {
                // These placeholders are what the swap-button check compares against, so changing
                // them means changing that check too.
                sideALabel.Text = "Team A";
                sideBLabel.Text = "Team B";
                AddMapScoreboardHandlers();
                // The tiles hold the map row's active game, so they are built for every series
                // pack; with Series off they and the Series button stay hidden.
                if (settings.GamePack.SeriesEnabled)
                {
                    // Placed right of the Series button, which sits at x 534 with width 29.
                    FlowLayoutPanel seriesPanel = SeriesPanel.Create(settings);
                    seriesPanel.Location = new Point(563, 39);
                    // The Series setting only decides whether the tiles are visible; they are
                    // still built and kept up to date.
                    seriesPanel.Visible = settings.SeriesEnabled;
                    Controls.Add(seriesPanel);
                    AddSeriesHandlers();
                    seriesButton.Visible = settings.SeriesEnabled;
                }
                // Highlights the first tile and fills the map row from match.Series[0], which
                // PopulateSeries has already created.
                SetActiveGame(0);
            }
            // Only this pack uses character icons, and the player names stay on the side labels.
            if (settings.GamePack.Name == "Smash Melee")
            {
                PictureBox characterAPictureBox = (PictureBox)this.Controls.Find("characterAPictureBox", true).FirstOrDefault();
                LoadImage("games/" + settings.GamePack.Name + "/character_icons/_default.png", characterAPictureBox);
                PictureBox characterBPictureBox = (PictureBox)this.Controls.Find("characterBPictureBox", true).FirstOrDefault();
                LoadImage("games/" + settings.GamePack.Name + "/character_icons/_default.png", characterBPictureBox);
                // Character outputs are wired to LoadCompleted, so the default icons loaded above
                // may trigger them once loading finishes.
                AddCharacterSelectHandlers();
                // Hidden even if the pack has series, because this pack's layout does not use the
                // tiles.
                seriesButton.Visible = false;
            }
            // Without this setting the commentator labels get no click or output handlers.
            if (settings.CommentatorsEnabled)
            {
                AddCommentatorHandlers();
            }
            // Writes the full output right after DeleteOutput wiped the folder, so the files
            // reflect the fresh layout.
            OutputFiles.OutputAll(match, output);
            // The icon in the title strip opens the game picker when clicked.
            gamePictureBox.LoadAsync("games/" + settings.GamePack.Name + "/icon.png");
        }

        // Add event handlers for match scoreboard
        void AddMatchScoreboardHandlers()
        {
            // Found inside the freshly created match panel; the previous panel's button was
            // disposed along with its handlers.
            Button swapButton = (Button)this.Controls.Find("swapButton", true).FirstOrDefault();
            // The swap button has no other enabling or disabling here besides the two TextChanged
            // handlers below.
            swapButton.Click += (object sender, EventArgs e) => SwapSides();
            Label sideALabel = (Label)this.Controls.Find("sideALabel", true).FirstOrDefault();
            Label sideBLabel = (Label)this.Controls.Find("sideBLabel", true).FirstOrDefault();
            // Team packs open the team picker and player packs open the player picker; both branch
            // on the label name.
            if (settings.GamePack.MapEnabled)
                sideALabel.MouseClick += new MouseEventHandler(EditTeam);
            else
                sideALabel.MouseClick += new MouseEventHandler(EditPlayer);
            // Subscribed before the lambda below, so output runs first when the text changes.
            sideALabel.TextChanged += new EventHandler(OutputSelective);
            sideALabel.TextChanged += (object sender, EventArgs e) => {
                // The logo preview only applies to team packs with preview on; LoadImage ignores a
                // null box.
                if (settings.PreviewEnabled && settings.GamePack.MapEnabled) {
                    PictureBox teamAPictureBox = (PictureBox)this.Controls.Find("teamAPictureBox", true).FirstOrDefault();
                    LoadImage("input/team_logos/" + match.TeamA.Name + ".png", teamAPictureBox);
                }
                // Swap becomes possible once both sides have names. Example: A is set but B still
                // reads "Team B", so the button stays disabled.
                if (sideBLabel.Text != "Team B" && sideBLabel.Text != "Player B")
                    swapButton.Enabled = true; };
            // Mirrors side A's wiring.
            if (settings.GamePack.MapEnabled)
                sideBLabel.MouseClick += new MouseEventHandler(EditTeam);
            else
                sideBLabel.MouseClick += new MouseEventHandler(EditPlayer);
            sideBLabel.TextChanged += new EventHandler(OutputSelective);
            sideBLabel.TextChanged += (object sender, EventArgs e) => {
                if (settings.PreviewEnabled && settings.GamePack.MapEnabled) {
                    PictureBox teamBPictureBox = (PictureBox)this.Controls.Find("teamBPictureBox", true).FirstOrDefault();
                    LoadImage("input/team_logos/" + match.TeamB.Name + ".png", teamBPictureBox);
                }
                // Same check as for side A, with the roles reversed.
                if (sideALabel.Text != "Team A" && sideALabel.Text != "Player A")
                    swapButton.Enabled = true;
            };
            Label matchScoreALabel = (Label)this.Controls.Find("matchScoreALabel", true).FirstOrDefault();
            // Score changes made by ChangeScore and SwapSides reach the output through this
            // subscription.
            matchScoreALabel.TextChanged += new EventHandler(OutputSelective);
            Label matchScoreBLabel = (Label)this.Controls.Find("matchScoreBLabel", true).FirstOrDefault();
            matchScoreBLabel.TextChanged += new EventHandler(OutputSelective);
            ((Button)this.Controls.Find("matchScoreAMinus", true).FirstOrDefault()).Click += (object sender, EventArgs e) => ChangeScore(sender, matchScoreALabel);
            ((Button)this.Controls.Find("matchScoreAPlus", true).FirstOrDefault()).Click += (object sender, EventArgs e) => ChangeScore(sender, matchScoreALabel);
            ((Button)this.Controls.Find("matchScoreBMinus", true).FirstOrDefault()).Click += (object sender, EventArgs e) => ChangeScore(sender, matchScoreBLabel);
            ((Button)this.Controls.Find("matchScoreBPlus", true).FirstOrDefault()).Click += (object sender, EventArgs e) => ChangeScore(sender, matchScoreBLabel);
        }

        // Add event handlers for map scoreboard
        void AddMapScoreboardHandlers()
        {
            // The preview box may be missing, and is looked up once here.
            Label mapLabel = (Label)this.Controls.Find("mapLabel", true).FirstOrDefault();
            PictureBox mapPictureBox = (PictureBox)this.Controls.Find("mapPictureBox", true).FirstOrDefault();
            mapLabel.MouseClick += new MouseEventHandler(EditMap);
            mapLabel.TextChanged += new EventHandler(OutputSelective);
            // Runs after OutputSelective, because it was subscribed second.
            mapLabel.TextChanged += (object sender, EventArgs e) => {
                // Tile images update only when the series panel is shown, that is, when the user
                // setting and the pack both allow it.
                if (settings.SeriesEnabled && settings.GamePack.SeriesEnabled) { 
                        PictureBox gamePictureBox = (PictureBox)this.Controls.Find(String.Format("game{0}PictureBox", match.ActiveGame), true).FirstOrDefault();
                        // Any exception, such as the active game having no map yet, is swallowed
                        // and the tile keeps its previous image.
                        try { LoadImage("games/" + settings.GamePack.Name + "/map_images/" + match.Series[match.ActiveGame].Map.Name + ".png", gamePictureBox); } catch {}
                    }

                // Shows the chosen map's image, or clears the preview when the game has no map.
                if (match.Series[match.ActiveGame].Map != null && settings.PreviewEnabled)
                    LoadImage("games/" + settings.GamePack.Name + "/map_images/" + match.Series[match.ActiveGame].Map.Name + ".png", mapPictureBox);
                else if (settings.PreviewEnabled && mapPictureBox != null)
                    mapPictureBox.Image = null;
            };
            Label mapScoreALabel = (Label)this.Controls.Find("mapScoreALabel", true).FirstOrDefault();
            mapScoreALabel.TextChanged += new EventHandler(OutputSelective);
            // Copies the active game's score to its tile; the tile is found by ActiveGame when the
            // event fires, so it always follows the current selection.
            mapScoreALabel.TextChanged += (object sender, EventArgs e) => {
                ((Label)this.Controls.Find(String.Format("game{0}ScoreALabel", match.ActiveGame), true).FirstOrDefault()).Text = match.Series[match.ActiveGame].ScoreA.ToString();
            };
            Label mapScoreBLabel = (Label)this.Controls.Find("mapScoreBLabel", true).FirstOrDefault();
            mapScoreBLabel.TextChanged += new EventHandler(OutputSelective);
            // The B side counterpart of the tile update above.
            mapScoreBLabel.TextChanged += (object sender, EventArgs e) => {
                ((Label)this.Controls.Find(String.Format("game{0}ScoreBLabel", match.ActiveGame), true).FirstOrDefault()).Text = match.Series[match.ActiveGame].ScoreB.ToString();
            };
            ((Button)this.Controls.Find("mapScoreAMinus", true).FirstOrDefault()).Click += (object sender, EventArgs e) => ChangeScore(sender, mapScoreALabel);
            ((Button)this.Controls.Find("mapScoreAPlus", true).FirstOrDefault()).Click += (object sender, EventArgs e) => ChangeScore(sender, mapScoreALabel);
            ((Button)this.Controls.Find("mapScoreBMinus", true).FirstOrDefault()).Click += (object sender, EventArgs e) => ChangeScore(sender, mapScoreBLabel);
            ((Button)this.Controls.Find("mapScoreBPlus", true).FirstOrDefault()).Click += (object sender, EventArgs e) => ChangeScore(sender, mapScoreBLabel);
        }

        // Add event handlers for game panels
        void AddSeriesHandlers()
        {
            // Each direct child of the series panel is cast to Panel and is expected to carry its
            // game index in Tag.
            foreach (Panel gamePanel in this.Controls.Find("seriesPanel", true).FirstOrDefault().Controls) 
            {
                // Tag is converted when clicked. Example: a tile tagged 2 calls SetActiveGame(2).
                gamePanel.MouseClick += (object sender, MouseEventArgs e) => SetActiveGame(Convert.ToInt16(gamePanel.Tag));
                // Mouse clicks do not bubble up to the parent in WinForms, so each child control
                // of a tile gets the same handler; deeper descendants are not wired.
                foreach (Control element in gamePanel.Controls)
                    element.MouseClick += (object sender, MouseEventArgs e) => SetActiveGame(Convert.ToInt16(gamePanel.Tag));
            }
        }

        // Add event handlers for character select
        void AddCharacterSelectHandlers()
        {
            PictureBox characterAPictureBox = (PictureBox)this.Controls.Find("characterAPictureBox", true).FirstOrDefault();
            characterAPictureBox.MouseClick += new MouseEventHandler(EditCharacter);
            // Output waits for the async image load, and the sender is the box itself, so
            // OutputSelective's name switch picks the right character.
            characterAPictureBox.LoadCompleted += new AsyncCompletedEventHandler(OutputSelective);
            PictureBox characterBPictureBox = (PictureBox)this.Controls.Find("characterBPictureBox", true).FirstOrDefault();
            characterBPictureBox.MouseClick += new MouseEventHandler(EditCharacter);
            characterBPictureBox.LoadCompleted += new AsyncCompletedEventHandler(OutputSelective);
        }

        // Add event handlers for commentators
        void AddCommentatorHandlers()
        {
            // Commentators share EditPlayer with the sides; it tells them apart by label name.
            Label commentatorALabel = (Label)this.Controls.Find("commentatorALabel", true).FirstOrDefault();
            commentatorALabel.MouseClick += new MouseEventHandler(EditPlayer);
            // A change writes both the name and the handle files for that commentator.
            commentatorALabel.TextChanged += new EventHandler(OutputSelective);
            Label commentatorBLabel = (Label)this.Controls.Find("commentatorBLabel", true).FirstOrDefault();
            commentatorBLabel.MouseClick += new MouseEventHandler(EditPlayer);
            commentatorBLabel.TextChanged += new EventHandler(OutputSelective);
        }

        // Edit character popup
        void EditCharacter(object sender, MouseEventArgs e)
        {
            // Opens on any mouse button, unlike the right-click-only pickers.
            using (FormEditCharacter newForm = new FormEditCharacter(settings))
            {
                PictureBox sourcePictureBox = (PictureBox)sender;
                // The popup is placed below the clicked box, offset from the form's screen
                // position; side B's popup opens 160 pixels further left than side A's.
                if (sourcePictureBox.Name == "characterAPictureBox")
                    newForm.Location = new Point(this.Location.X + sourcePictureBox.Location.X - 40, this.Location.Y + sourcePictureBox.Location.Y + 68);
                else
                    newForm.Location = new Point(this.Location.X + sourcePictureBox.Location.X - 200, this.Location.Y + sourcePictureBox.Location.Y + 68);
                DialogResult result = newForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (sourcePictureBox.Name == "characterAPictureBox")
                    {
                        // LastUsed is what EditPlayer restores the next time this player is
                        // picked.
                        match.PlayerA.Character = newForm.SelectedCharacter;
                        match.PlayerA.LastUsed = newForm.SelectedCharacter;
                    }
                    else
                    {
                        match.PlayerB.Character = newForm.SelectedCharacter;
                        match.PlayerB.LastUsed = newForm.SelectedCharacter;
                    }
                    // Persists LastUsed for every player in the list.
                    players.WriteToDisk();
                    // When loading finishes, LoadCompleted calls OutputSelective, which writes the
                    // character name and image.
                    LoadImage("games/" + settings.GamePack.Name + "/character_icons/" + newForm.SelectedCharacter + ".png", sourcePictureBox);
                }
            }
        }

        // Output only what has changed
        void OutputSelective(object sender, EventArgs e)
        {
            // Only automatic mode writes here; otherwise the button turns blue to show that the
            // files are out of date.
            if (settings.AutomaticOutput)
            {
                // The control's name selects the files to write; senders whose names match no case
                // write nothing.
                switch (((Control)sender).Name)
                {
                    case "sideALabel":
                        if (settings.GamePack.MapEnabled)
                        {
                            OutputFiles.OutputText(match.TeamA.Name, output.TeamAText);
                            OutputFiles.OutputTeamLogo(match.TeamA, output.TeamALogo);
                        }
                        else
                        {
                            OutputFiles.OutputText(match.PlayerA.Name, output.PlayerA);
                            // The handle is written with a leading "@", even when it is empty.
                            OutputFiles.OutputText("@" + match.PlayerA.Twitter, output.PlayerATwitter);
                        }
                        break;
                    case "sideBLabel":
                        if (settings.GamePack.MapEnabled)
                        {
                            OutputFiles.OutputText(match.TeamB.Name, output.TeamBText);
                            OutputFiles.OutputTeamLogo(match.TeamB, output.TeamBLogo);
                        }
                        else
                        {
                            OutputFiles.OutputText(match.PlayerB.Name, output.PlayerB);
                            OutputFiles.OutputText("@" + match.PlayerB.Twitter, output.PlayerBTwitter);
                        }
                        break;
                    case "matchScoreALabel":
                        OutputFiles.OutputText(match.ScoreA.ToString(), output.MatchScoreA);
                        break;
                    case "matchScoreBLabel":
                        OutputFiles.OutputText(match.ScoreB.ToString(), output.MatchScoreB);
                        break;
                    case "mapLabel":
                        // No file is written until the active game has a map.
                        if(match.Series[match.ActiveGame].Map != null)
                            OutputFiles.OutputMap(match.Series[match.ActiveGame].Map.Name, match, output);
                        break;
                    case "mapScoreALabel":
                        // Writes the active game's score to the current-map file, whichever game
                        // is selected.
                        OutputFiles.OutputText(match.Series[match.ActiveGame].ScoreA.ToString(), output.CurrentMapScoreA);
                        break;
                    case "mapScoreBLabel":
                        OutputFiles.OutputText(match.Series[match.ActiveGame].ScoreB.ToString(), output.CurrentMapScoreB);
                        break;
                    case "characterAPictureBox":
                        // A player without a chosen character writes nothing.
                        if (match.PlayerA.Character != null)
                        {
                            OutputFiles.OutputText(match.PlayerA.Character, output.CharacterAText);
                            // Copies the pack's icon file to the output image path.
                            OutputFiles.OutputImage("games/" + settings.GamePack.Name + "/character_icons/" + match.PlayerA.Character + ".png", output.CharacterAImage);
                        }
                        break;
                    case "characterBPictureBox":
                        if (match.PlayerB.Character != null)
                        {
                            OutputFiles.OutputText(match.PlayerB.Character, output.CharacterBText);
                            OutputFiles.OutputImage("games/" + settings.GamePack.Name + "/character_icons/" + match.PlayerB.Character + ".png", output.CharacterBImage);
                        }
                        break;
                    case "commentatorALabel":
                        OutputFiles.OutputText(match.CommentatorA.Name, output.CommentatorA);
                        OutputFiles.OutputText("@" + match.CommentatorA.Twitter, output.CommentatorATwitter);
                        break;
                    case "commentatorBLabel":
                        OutputFiles.OutputText(match.CommentatorB.Name, output.CommentatorB);
                        OutputFiles.OutputText("@" + match.CommentatorB.Twitter, output.CommentatorBTwitter);
                        break;
                }
                // Turns green after any handled sender, including names that matched no case.
                GreenOutputButton();
            }
            else
                ResetOutputButton();
        }

        private void GameChangePanel_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void GamePictureBox_Click(object sender, EventArgs e)
        {
            // Builds a small drop-down menu of game packs under the title strip icon.
            FlowLayoutPanel flowPanel = new FlowLayoutPanel();
            flowPanel.FlowDirection = FlowDirection.TopDown;
            flowPanel.AutoSize = true;
            flowPanel.BackColor = Color.RoyalBlue;
            // Starts with zero height and grows by one label height per entry, so three packs give
            // 81 pixels.
            flowPanel.Size = new Size(150, 0);
            // These names are used as-is in games/<name>/ paths throughout this form, and "Smash
            // Melee" also switches on character handling.
            List <string> games = new List<string>() { "Overwatch", "Team Fortress 2", "Smash Melee" };

            foreach(string game in games)
            {
                Label label = new Label();
                label.Text = game;
                label.BackColor = Color.RoyalBlue;
                label.ForeColor = Color.Silver;
                label.Font = new Font("Lucida Console", 10.0F, FontStyle.Bold);
                label.AutoSize = false;
                label.Width = 150;
                label.Height = 27;
                label.TextAlign = ContentAlignment.MiddleLeft;
                // Hover highlight, matching the green used for selected items elsewhere.
                label.MouseEnter += (object s, EventArgs args) => { label.BackColor = Color.ForestGreen; };
                label.MouseLeave += (object s, EventArgs args) => { label.BackColor = Color.RoyalBlue; };
                label.MouseClick += (object s, MouseEventArgs args) =>
                {
                    // A new pack object with only its Name is saved and then read back through
                    // settings.Load, so later code uses the pack as Load returns it.
                    settings.GamePack = new GamePack() { Name = label.Text };
                    settings.WriteToDisk();
                    settings.Load();
                    // Teams, players and scores in match are kept; only the pack, the series list
                    // and the layout are renewed.
                    match.GamePack = settings.GamePack;
                    PopulateSeries();
                    SetupLayout();
                    // Choosing a pack removes the menu; it is not closed in any other way here.
                    flowPanel.Dispose();
                };
                flowPanel.Controls.Add(label);
                flowPanel.Height += 27;
            }
            // Shifted 130 pixels left so the 150-pixel menu ends near the icon: the icon at x 833
            // puts the menu at 703 to 853, just below the 27-pixel strip.
            flowPanel.Location = new Point(gamePictureBox.Location.X - 130, gamePictureBox.Location.Y + 27);
            Controls.Add(flowPanel);
            // Brought to the front so the generated panels do not cover it.
            flowPanel.BringToFront();
        }
    }
}
