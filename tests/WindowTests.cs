/*
 * Drives the main window end to end through its buttons, dialogs and mouse handlers, each test
 * starting in the fresh folder with copied data that the base class prepares. Settings are edited
 * before Start so the form is built from them. The tests then check the text files written under
 * output and Match1, the settings file rewritten by the settings dialog, and the layout rebuilt
 * after a clear or a game change. Dialog actions are queued with OnDialog or Pick before the click
 * that opens the modal dialog, because that click blocks until the dialog closes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Scoreman.Tests
{
    public class WindowTests : ProgramTest
    {
        [Fact]
        public void OutputButtonWritesEverythingAndTheCustomFields()
        {
            // Automatic output is switched off before Start so that the files checked below come
            // from the output button click.
            EditSettings(s => s["AutomaticOutput"] = false);
            Start();
            Find<TextBox>("EventCustomTextBox").Text = "Grand Final";

            Find<Button>("outputButton").PerformClick();

            // Round gets its own name although nothing was typed in it, so an empty custom field
            // is expected to output its field name; 0 is the starting match score.
            Assert.Equal("Grand Final", Output("output/custom/Event.txt"));
            Assert.Equal("Round", Output("output/custom/Round.txt"));
            Assert.Equal("0", Output("output/MatchScoreA.txt"));
            Assert.Equal(Color.ForestGreen, Find<Button>("outputButton").BackColor);
        }

        [Fact]
        public void AcceptedSettingsAreWrittenAndReloaded()
        {
            Start();
            // The folder must exist before Accept, since the cancel test shows that Accept is
            // refused for a replay folder that does not exist.
            Directory.CreateDirectory("clips");
            OnDialog<FormConfig>(dialog =>
            {
                ((CheckBox)dialog.Controls.Find("BGGCompatibilityCheckBox", true)[0]).Checked = true;
                ((NumericUpDown)dialog.Controls.Find("MaxGamesNumericUpDown", true)[0]).Value = 3;
                dialog.Controls.Find("ReplayPathTextBox", true)[0].Text = "clips";
                // The comma-separated text is expected to be split and trimmed into the two names
                // checked below.
                dialog.Controls.Find("CustomFieldsTextBox", true)[0].Text = "Host, Stage";
                ((Button)dialog.AcceptButton).PerformClick();
            });

            Find<Button>("settingsButton").PerformClick();

            JObject saved = JObject.Parse(File.ReadAllText("settings.json"));
            Assert.True((bool)saved["BGGCompatibility"]);
            Assert.Equal(3, (int)saved["MaxGames"]);
            Assert.Equal("clips", (string)saved["ReplayPath"]);
            Assert.Equal(new[] { "Host", "Stage" }, saved["CustomFields"].Values<string>());
            // Neither value was edited in the dialog, so these checks show that Accept keeps
            // settings it has no control for.
            Assert.True((bool)saved["AutomaticOutput"]);
            Assert.Equal("Overwatch", (string)saved["GamePack"]["Name"]);
            // BGG paths apply at once; the layout follows on the next clear.
            Find<Button>("clearButton").PerformClick();
            // The score path has already moved to Match1, but StageCustomTextBox only exists once
            // the clear has rebuilt the layout from the new custom fields.
            Assert.Equal("0", Output("Match1/t1Score.txt"));
            Assert.Null(Find<Panel>("game3Panel"));
            Find<TextBox>("StageCustomTextBox").Text = "Main";
            Find<Button>("outputButton").PerformClick();
            Assert.Equal("Main", Output("output/custom/Stage.txt"));
        }

        [Fact]
        public void SectionsTickedOnInSettingsAreLeftAloneUntilTheNextClear()
        {
            // Both sections start off, so the controls the dialog turns on are absent until a
            // clear rebuilds the layout.
            EditSettings(s => { s["PreviewEnabled"] = false; s["RosterEnabled"] = false; });
            Start();
            OnDialog<FormConfig>(dialog =>
            {
                ((CheckBox)dialog.Controls.Find("PreviewEnabledCheckBox", true)[0]).Checked = true;
                ((CheckBox)dialog.Controls.Find("RosterEnabledCheckBox", true)[0]).Checked = true;
                dialog.Controls.Find("CustomFieldsTextBox", true)[0].Text = "Event, Host";
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Find<Button>("settingsButton").PerformClick();

            // The pick is queued before the right-click on the side label opens the team dialog;
            // the search fal is expected to match the team written as Falcons below.
            Pick<FormEditTeam>("fal");
            Click(Find<Label>("sideALabel"), MouseButtons.Right);
            Pick<FormEditMap>("dor");
            Click(Find<Label>("mapLabel"), MouseButtons.Right);
            // A game with no map clears the map preview, which is not built yet.
            Click(Find<Panel>("game1Panel"));
            Find<Button>("outputButton").PerformClick();

            Assert.Equal("Falcons", Output("output/TeamA.txt"));
            Assert.Equal("Dorado", Output("output/series/Game1Map.txt"));
            Assert.Equal("Event", Output("output/custom/Event.txt"));
            // Host was added in the dialog but has no text box before the clear, so no file is
            // expected for it, while Event, left empty, outputs its name.
            Assert.False(File.Exists("output/custom/Host.txt"));
            Find<Button>("clearButton").PerformClick();
            // After the clear, the roster label and map picture that were ticked on in the dialog
            // exist.
            Assert.NotNull(Find<Label>("rosterALabel"));
            Assert.NotNull(Find<PictureBox>("mapPictureBox"));
        }

        [Fact]
        public void CancelledSettingsWriteNothing()
        {
            Start();
            // The baseline is read after Start, so the comparison covers only what the dialog
            // does.
            string before = File.ReadAllText("settings.json");
            OnDialog<FormConfig>(dialog =>
            {
                ((CheckBox)dialog.Controls.Find("ReplaysEnabledCheckBox", true)[0]).Checked = false;
                ((Button)dialog.CancelButton).PerformClick();
            });

            Find<Button>("settingsButton").PerformClick();

            Assert.Equal(before, File.ReadAllText("settings.json"));

            // Nor does Accept with a replay folder that does not exist.
            OnDialog<FormConfig>(dialog =>
            {
                // This folder is never created, so Accept is expected to be refused and leave the
                // dialog open; Cancel then closes it, otherwise ShowDialog would not return.
                dialog.Controls.Find("ReplayPathTextBox", true)[0].Text = "missing";
                ((Button)dialog.AcceptButton).PerformClick();
                ((Button)dialog.CancelButton).PerformClick();
            });
            Find<Button>("settingsButton").PerformClick();
            Assert.Equal(before, File.ReadAllText("settings.json"));
        }

        [Fact]
        public void GameMenuSwitchesThePackAndRebuildsTheLayout()
        {
            Start();

            // The first pack has player sides with character pictures and no map or roster
            // sections; the second switches back to team sides.
            ChooseGame("Smash Melee");

            Assert.Equal("Smash Melee", (string)JObject.Parse(File.ReadAllText("settings.json"))["GamePack"]["Name"]);
            Assert.Equal("Player A", Find<Label>("sideALabel").Text);
            Assert.NotNull(Find<PictureBox>("characterAPictureBox"));
            Assert.Null(Find<Label>("mapLabel"));
            Assert.Null(Find<Panel>("rostersPanel"));
            Assert.False(Find<Button>("seriesButton").Visible);

            ChooseGame("Team Fortress 2");

            Assert.Equal("Team A", Find<Label>("sideALabel").Text);
            Assert.Null(Find<PictureBox>("characterAPictureBox"));
            Assert.NotNull(Find<Panel>("game4Panel"));
            // An empty search is expected to list every map of the pack, in the order asserted
            // below.
            var listed = Pick<FormEditMap>("");
            Click(Find<Label>("mapLabel"), MouseButtons.Right);
            Assert.Equal(new[] { "Badwater Basin", "Upward", "Gold Rush", "Granary" }, listed);
        }

        private void ChooseGame(string name)
        {
            // OnClick is raised directly to open the game menu, which sits in a FlowLayoutPanel on
            // the form; Single fails if no label, or more than one, shows the name.
            Raise(Find<PictureBox>("gamePictureBox"), "OnClick", EventArgs.Empty);
            Label choice = Form.Controls.OfType<FlowLayoutPanel>().SelectMany(x => x.Controls.OfType<Label>()).Single(x => x.Text == name);
            Click(choice);
        }

        [Fact]
        public void BggCompatibilityWritesUnderMatch1()
        {
            // In BGG mode the files are expected under Match1 names such as t1Name, t1p1Name and
            // m5t2Score, and nothing under output/TeamA.txt.
            EditSettings(s => s["BGGCompatibility"] = true);
            Start();
            Pick<FormEditTeam>("fal");
            Click(Find<Label>("sideALabel"), MouseButtons.Right);

            Find<Button>("outputButton").PerformClick();

            Assert.Equal("Falcons", Output("Match1/t1Name.txt"));
            Assert.True(File.Exists("Match1/t1Logo.png"));
            Assert.Equal("0", Output("Match1/t2Score.txt"));
            Assert.Equal("Ace", Output("Match1/t1p1Name.txt"));
            Assert.Equal("0", Output("Match1/m5t2Score.txt"));
            Assert.False(File.Exists("output/TeamA.txt"));
        }

        [Fact]
        public void ModuleHeaderCollapsesAndRestoresItsSection()
        {
            Start();
            Panel rosters = Find<Panel>("rostersPanel");

            Find<Button>("rostersPanelToggle").PerformClick();
            // A collapsed section keeps only its 24-pixel header and hides its contents; the
            // second click restores the full 160 pixels.
            Assert.Equal(24, rosters.Height);
            Assert.False(Find<Label>("rosterALabel").Visible);

            Find<Button>("rostersPanelToggle").PerformClick();
            Assert.Equal(160, rosters.Height);
            Assert.True(Find<Label>("rosterALabel").Visible);
        }

        [Fact]
        public void TitleBarDragsTheWindowAndXClosesIt()
        {
            Start();
            Point start = Form.Location;
            Panel titleBar = Find<Panel>("titlePanel");

            // Pressing at (10,5) and moving to (14,8) gives an offset of (4,3); after the button
            // is released, the move to (30,30) with no button must not shift the window, so it
            // ends at start plus (4,3).
            Raise(titleBar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0));
            Raise(titleBar, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 14, 8, 0));
            Raise(titleBar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 14, 8, 0));
            Raise(titleBar, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 30, 30, 0));

            Assert.Equal(new Point(start.X + 4, start.Y + 3), Form.Location);
            Find<Button>("closeButton").PerformClick();
            Assert.True(Form.IsDisposed);
        }

        /// <summary>
        /// A published Build 8 is newer than the program's Build 7 and adds the notice to the
        /// title, while an equal build leaves the plain title.
        /// </summary>
        [Theory]
        [InlineData("Build 8\n", "Scoreman (Build 7) New Build Available")]
        [InlineData("Build 7\n", "Scoreman (Build 7)")]
        public void UpdateCheckComparesTheServersVersion(string published, string title)
        {
            var listener = new HttpListener();
            // A random port from 20000 to 39999 makes clashes less likely; BeginGetContext is
            // called once, so only one request is answered.
            int port = 20000 + new Random().Next(20000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.BeginGetContext(result =>
            {
                HttpListenerContext context = listener.EndGetContext(result);
                byte[] body = Encoding.UTF8.GetBytes(published);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);
            EditSettings(s => s["UpdateUrl"] = "http://127.0.0.1:" + port + "/version");

            // The title is read right after Start with no wait, so the update check is expected to
            // finish within Start.
            Start();
            listener.Close();

            Assert.Equal(title, Find<Label>("titleLabel").Text);
        }

        [Fact]
        public void NewReplayGetsAButtonThatSendsItToOutput()
        {
            Start();
            // Builds a one-second 160x120 solid red clip at 10 frames per second with an encoder
            // found on the path; exit code 0 is required before the clip is used.
            var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg",
                "-nostdin -v error -f lavfi -i color=c=red:size=160x120:rate=10:duration=1 clip.mkv") { UseShellExecute = false });
            ffmpeg.WaitForExit();
            Assert.Equal(0, ffmpeg.ExitCode);

            // The recordings folder is watched: the third space-separated token of this name,
            // 10-00-00.mkv, becomes both the copy's name under input/replays and the button text.
            File.Copy("clip.mkv", "recordings/Replay 2026-12-13 10-00-00.mkv");

            FlowLayoutPanel replays = Find<FlowLayoutPanel>("replaysFlowPanel");
            WaitFor(() => replays.Controls.Count == 1);
            Button replay = (Button)replays.Controls[0];
            Assert.Equal("10-00-00.mkv", replay.Text);
            Assert.Equal(File.ReadAllBytes("clip.mkv"), File.ReadAllBytes("input/replays/10-00-00.mkv"));
            Assert.Equal(new Size(160, 120), replay.BackgroundImage.Size);
            // Pixel (80,60) is the centre of the 160x120 thumbnail, which must be strongly red.
            Color pixel = ((Bitmap)replay.BackgroundImage).GetPixel(80, 60);
            Assert.True(pixel.R > 200 && pixel.G < 60 && pixel.B < 60, "the thumbnail shows the clip's red frame");

            // The click copies the replay to output/Replay.mkv and turns the button border green.
            replay.PerformClick();

            Assert.Equal(File.ReadAllBytes("clip.mkv"), File.ReadAllBytes("output/Replay.mkv"));
            Assert.Equal(Color.ForestGreen, replay.FlatAppearance.BorderColor);

            // A later replay with the same third token, and one with fewer than three, get buttons
            // too.
            File.Copy("clip.mkv", "recordings/Replay 2026-12-14 10-00-00.mkv");
            // This name has the same third token as the first replay, and the button count still
            // rising to 2 shows that it is not dropped.
            WaitFor(() => replays.Controls.Count == 2);
            // A name without spaces has fewer than three tokens, so the whole name is expected as
            // both the button text and the copied file name.
            File.Copy("clip.mkv", "recordings/Replay_1.mkv");
            WaitFor(() => replays.Controls.Count == 3);
            Assert.Equal("Replay_1.mkv", replays.Controls[2].Text);
            Assert.True(File.Exists("input/replays/Replay_1.mkv"));
        }
    }
}
