using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Scoreman.Tests
{
    public class MatchTests : ProgramTest
    {
        [Fact]
        public void StartEmptiesOutputAndWritesItAll()
        {
            File.WriteAllText("output/stale.txt", "old");

            Start();

            Assert.False(File.Exists("output/stale.txt"));
            Assert.Equal("0", Output("output/MatchScoreA.txt"));
            Assert.Equal("0", Output("output/series/Game5ScoreB.txt"));
            Assert.True(File.Exists("output/TeamA.txt"));
            Assert.Equal("@", Output("output/CommentatorATwitter.txt"));
            Assert.NotNull(Find<Label>("mapLabel"));
            // The update check found no server and left the title as it was.
            Assert.Equal("Scoreman (Build 7)", Find<Label>("titleLabel").Text);
        }

        [Fact]
        public void MatchScoreButtonsMoveTheScoreAndItsFile()
        {
            Start();

            Find<Button>("matchScoreAPlus").PerformClick();
            Find<Button>("matchScoreAPlus").PerformClick();
            Find<Button>("matchScoreAMinus").PerformClick();
            Find<Button>("matchScoreBMinus").PerformClick();

            Assert.Equal("1", Find<Label>("matchScoreALabel").Text);
            Assert.Equal("1", Output("output/MatchScoreA.txt"));
            Assert.Equal("-1", Output("output/MatchScoreB.txt"));
            Assert.Equal(Color.ForestGreen, Find<Button>("outputButton").BackColor);
        }

        [Fact]
        public void WithoutAutomaticOutputAScoreOnlyMarksOutputPending()
        {
            EditSettings(s => s["AutomaticOutput"] = false);
            Start();
            Find<Button>("outputButton").PerformClick();

            Find<Button>("matchScoreBPlus").PerformClick();

            Assert.Equal("1", Find<Label>("matchScoreBLabel").Text);
            Assert.Equal("0", Output("output/MatchScoreB.txt"));
            Assert.Equal(Color.RoyalBlue, Find<Button>("outputButton").BackColor);
        }

        [Fact]
        public void MapScoreFollowsTheActiveGame()
        {
            Start();

            Find<Button>("mapScoreAPlus").PerformClick();
            Find<Button>("mapScoreBMinus").PerformClick();

            Assert.Equal("1", Find<Label>("mapScoreALabel").Text);
            Assert.Equal("1", Output("output/MapScoreA.txt"));
            Assert.Equal("-1", Output("output/MapScoreB.txt"));
            Assert.Equal("1", Find<Label>("game0ScoreALabel").Text);
        }

        [Fact]
        public void SeriesTilesSwitchGamesAndAreWrittenOut()
        {
            Start();

            Click(Find<Label>("game1NumberLabel"));
            Find<Button>("mapScoreAPlus").PerformClick();
            Pick<FormEditMap>("dor");
            Click(Find<Label>("mapLabel"), MouseButtons.Right);
            Click(Find<Panel>("game0Panel"));

            Assert.Equal(Color.ForestGreen, Find<Label>("game0NumberLabel").BackColor);
            Assert.Equal(Color.FromArgb(31, 30, 31), Find<Label>("game1NumberLabel").BackColor);
            Assert.Equal("Map", Find<Label>("mapLabel").Text);
            Assert.Equal("0", Find<Label>("mapScoreALabel").Text);
            Assert.Equal("1", Find<Label>("game1ScoreALabel").Text);
            WaitFor(() => Find<PictureBox>("game1PictureBox").Image != null);

            Find<Button>("seriesButton").PerformClick();
            Assert.False(Find<FlowLayoutPanel>("seriesPanel").Visible);
            Find<Button>("seriesButton").PerformClick();
            Assert.True(Find<FlowLayoutPanel>("seriesPanel").Visible);

            Find<Button>("outputButton").PerformClick();
            Assert.Equal("Dorado", Output("output/series/Game2Map.txt"));
            Assert.Equal("1", Output("output/series/Game2ScoreA.txt"));
            Assert.Equal("0", Output("output/series/Game2ScoreB.txt"));
        }

        [Fact]
        public void SwapMovesTeamsAndScoresToTheOtherSide()
        {
            Start();
            Pick<FormEditTeam>("fal");
            Click(Find<Label>("sideALabel"), MouseButtons.Right);
            Assert.False(Find<Button>("swapButton").Enabled);
            Pick<FormEditTeam>("har");
            Click(Find<Label>("sideBLabel"), MouseButtons.Right);
            Find<Button>("matchScoreAPlus").PerformClick();
            Find<Button>("mapScoreAPlus").PerformClick();

            Find<Button>("swapButton").PerformClick();

            Assert.Equal("Harbor", Find<Label>("sideALabel").Text);
            Assert.Equal("Falcons", Find<Label>("sideBLabel").Text);
            Assert.Equal("Harbor", Output("output/TeamA.txt"));
            Assert.StartsWith("Gale", Find<Label>("rosterALabel").Text);
            Assert.Equal("0", Output("output/MatchScoreA.txt"));
            Assert.Equal("1", Output("output/MatchScoreB.txt"));
            Assert.Equal("1", Find<Label>("game0ScoreBLabel").Text);
            Assert.Equal("1", Output("output/MapScoreB.txt"));
        }

        [Fact]
        public void SwapInThePlayerPackMovesPlayersAndCharacters()
        {
            EditSettings(s => s["GamePack"]["Name"] = "Smash Melee");
            Start();
            Pick<FormEditPlayer>("ali");
            Click(Find<Label>("sideALabel"), MouseButtons.Right);
            Pick<FormEditPlayer>("bob");
            Click(Find<Label>("sideBLabel"), MouseButtons.Right);
            WaitFor(() => File.Exists("output/CharacterA.txt"));

            Find<Button>("swapButton").PerformClick();

            Assert.Equal("Bob", Find<Label>("sideALabel").Text);
            Assert.Equal("Alice", Output("output/PlayerB.txt"));
            WaitFor(() => File.Exists("output/CharacterB.txt"));
            Assert.Equal("Fox", Output("output/CharacterB.txt"));
        }

        [Fact]
        public void TeamAndMapJobsRunWithRostersCustomTextAndSeriesOff()
        {
            EditSettings(s => { s["RosterEnabled"] = false; s["CustomTextEnabled"] = false; s["SeriesEnabled"] = false; });
            Start();
            Assert.False(Find<Button>("seriesButton").Visible);
            Assert.False(Find<FlowLayoutPanel>("seriesPanel").Visible);
            Pick<FormEditTeam>("fal");
            Click(Find<Label>("sideALabel"), MouseButtons.Right);
            Pick<FormEditTeam>("har");
            Click(Find<Label>("sideBLabel"), MouseButtons.Right);
            Find<Button>("swapButton").PerformClick();
            Pick<FormEditMap>("dor");
            Click(Find<Label>("mapLabel"), MouseButtons.Right);
            Find<Button>("mapScoreAPlus").PerformClick();

            Find<Button>("outputButton").PerformClick();

            Assert.Equal("Harbor", Output("output/TeamA.txt"));
            Assert.Equal("Dorado", Output("output/Map.txt"));
            Assert.Equal("1", Output("output/MapScoreA.txt"));
            Assert.Empty(Directory.GetFiles("output/custom"));
            Find<Button>("clearButton").PerformClick();
            Assert.Equal("Team A", Find<Label>("sideALabel").Text);
            Assert.Equal("0", Output("output/MapScoreA.txt"));
        }

        [Fact]
        public void ClearResetsTheMatch()
        {
            Start();
            Pick<FormEditTeam>("fal");
            Click(Find<Label>("sideALabel"), MouseButtons.Right);
            Find<Button>("matchScoreAPlus").PerformClick();
            Find<Button>("mapScoreBPlus").PerformClick();

            Find<Button>("clearButton").PerformClick();

            Assert.Equal("Team A", Find<Label>("sideALabel").Text);
            Assert.Equal("0", Find<Label>("matchScoreALabel").Text);
            Assert.Equal("0", Find<Label>("mapScoreBLabel").Text);
            Assert.Equal("0", Output("output/MatchScoreA.txt"));
            Assert.Equal("0", Output("output/MapScoreB.txt"));
            Assert.Equal("", Output("output/TeamA.txt"));
        }
    }
}
