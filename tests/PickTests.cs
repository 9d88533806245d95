using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Scoreman.Tests
{
    public class PickTests : ProgramTest
    {
        [Fact]
        public void PickedTeamFillsItsSide()
        {
            Start();
            // Accept with no team matching the search picks nothing.
            OnDialog<FormEditTeam>(dialog =>
            {
                Only<TextBox>(dialog).Text = "zzz";
                ((Button)dialog.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                ((Button)dialog.CancelButton).PerformClick();
            });
            Click(Find<Label>("sideALabel"), MouseButtons.Right);
            Assert.Equal("Team A", Find<Label>("sideALabel").Text);

            var listed = Pick<FormEditTeam>("HAR");
            Click(Find<Label>("sideALabel"), MouseButtons.Right);

            Assert.Equal(new[] { "Harbor" }, listed);
            Assert.Equal("Harbor", Find<Label>("sideALabel").Text);
            Assert.Equal(new[] { "Gale", "Haze", "Iris", "Jolt", "Kite" }, Find<Label>("rosterALabel").Text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal("Harbor", Output("output/TeamA.txt"));
            // Harbor has no logo of its own, so the default one stands in.
            Assert.Equal(File.ReadAllBytes("input/team_logos/_default.png"), File.ReadAllBytes("output/TeamA.png"));
            WaitFor(() => Find<PictureBox>("teamAPictureBox").Image != null);
        }

        [Fact]
        public void PickedPlayerFillsItsSideAndRestoresTheirCharacter()
        {
            EditSettings(s => s["GamePack"]["Name"] = "Smash Melee");
            Start();

            var listed = Pick<FormEditPlayer>("li");
            Click(Find<Label>("sideALabel"), MouseButtons.Right);

            Assert.Equal(new[] { "Alice" }, listed);
            Assert.Equal("Alice", Find<Label>("sideALabel").Text);
            Assert.Equal("Alice", Output("output/PlayerA.txt"));
            Assert.Equal("@alice_gg", Output("output/PlayerATwitter.txt"));
            WaitFor(() => File.Exists("output/CharacterA.txt"));
            Assert.Equal("Fox", Output("output/CharacterA.txt"));
        }

        [Fact]
        public void PickedCharacterIsShownWrittenAndSavedAsLastUsed()
        {
            EditSettings(s => s["GamePack"]["Name"] = "Smash Melee");
            Start();
            Pick<FormEditPlayer>("bob");
            Click(Find<Label>("sideBLabel"), MouseButtons.Right);
            PictureBox icon = Find<PictureBox>("characterBPictureBox");
            Point opened = Point.Empty;
            OnDialog<FormEditCharacter>(dialog => opened = dialog.Location);
            var listed = Pick<FormEditCharacter>("ma");

            Click(icon);

            Assert.Equal(new[] { "Marth" }, listed);
            // The dialog opens where Form1 places it, below the icon.
            Assert.Equal(new Point(Form.Location.X + icon.Location.X - 200, Form.Location.Y + icon.Location.Y + 68), opened);
            WaitFor(() => File.Exists("output/CharacterB.txt"));
            Assert.Equal("Marth", Output("output/CharacterB.txt"));
            Assert.True(File.Exists("output/CharacterB.png"));
            var players = new PlayerList();
            players.Load();
            Assert.Equal("Marth", players.Single(x => x.Name == "Bob").LastUsed);
            Assert.Equal("alice_gg", players.Single(x => x.Name == "Alice").Twitter);
        }

        [Fact]
        public void PickedMapGoesToTheActiveGame()
        {
            Start();

            var listed = Pick<FormEditMap>("row");
            Click(Find<Label>("mapLabel"), MouseButtons.Right);

            Assert.Equal(new[] { "King's Row" }, listed);
            Assert.Equal("King's Row", Find<Label>("mapLabel").Text);
            Assert.Equal("King's Row", Output("output/Map.txt"));
            Assert.True(File.Exists("output/Map.png"));
            WaitFor(() => Find<PictureBox>("game0PictureBox").Image != null && Find<PictureBox>("mapPictureBox").Image != null);
        }

        [Fact]
        public void PickedCommentatorsAreWrittenWithTheirHandles()
        {
            Start();

            Pick<FormEditPlayer>("car");
            Click(Find<Label>("commentatorALabel"), MouseButtons.Right);
            Pick<FormEditPlayer>("bob");
            Click(Find<Label>("commentatorBLabel"), MouseButtons.Right);

            Assert.Equal("🎙 Carol", Find<Label>("commentatorALabel").Text);
            Assert.Equal("Carol", Output("output/CommentatorA.txt"));
            Assert.Equal("@carol_plays", Output("output/CommentatorATwitter.txt"));
            Assert.Equal("Bob", Output("output/CommentatorB.txt"));
            Assert.Equal("@", Output("output/CommentatorBTwitter.txt"));
        }

        [Fact]
        public void CancelledPickChangesNothing()
        {
            Start();
            OnDialog<FormEditMap>(dialog => ((Button)dialog.CancelButton).PerformClick());

            Click(Find<Label>("mapLabel"), MouseButtons.Right);

            Assert.Equal("Map", Find<Label>("mapLabel").Text);
            Assert.False(File.Exists("output/Map.txt"));
        }
    }
}
