using System.IO;
using System.Linq;
using Xunit;

namespace Scoreman.Tests
{
    public class DataTests : ProgramTest
    {
        [Fact]
        public void TeamRostersSkipEmptyCellsAndShortRows()
        {
            File.WriteAllText("input/teams.csv", "Name,P1,P2,P3\nSolo,Ann\nDuo,Ben,,Cy\n");
            var teams = new TeamList();
            teams.Add(new Team { Name = "Old" });

            teams.Load();

            Assert.Equal(new[] { "Solo", "Duo" }, teams.Select(x => x.Name));
            Assert.Equal(new[] { "Ann" }, teams[0].RosterMain);
            Assert.Equal(new[] { "Ben", "Cy" }, teams[1].RosterMain);
        }

        [Fact]
        public void SettingsLoadReplacesListsAndLoadsThePack()
        {
            var settings = new Settings();

            settings.Load();
            settings.Load();

            Assert.Equal(new[] { "Event", "Round", "Caster" }, settings.CustomFields);
            Assert.Equal(5, settings.GamePack.Maps.Count);
            Assert.True(settings.GamePack.MapEnabled);
        }
    }
}
