using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Scoreman
{
    /// <summary>
    /// Shows the settings it is handed; Accept writes the changed values to disk, Cancel writes
    /// nothing. The game pack is chosen from the game icon's menu instead.
    /// </summary>
    public class FormConfig : FormDialog
    {
        private readonly Settings settings;

        public FormConfig(Settings settings) : base("Settings", GenerateConfigPanel(settings))
        {
            this.settings = settings;
        }

        private static Panel GenerateConfigPanel(Settings settings)
        {
            var panel = new Panel { Name = "configPanel", Size = new Size(300, 290) };

            // One check box a switch, named after the setting it holds.
            int y = 0;
            foreach (var setting in new[] {
                Tuple.Create("AutomaticOutput", "Automatic output", settings.AutomaticOutput),
                Tuple.Create("BGGCompatibility", "BGG compatibility", settings.BGGCompatibility),
                Tuple.Create("PreviewEnabled", "Preview", settings.PreviewEnabled),
                Tuple.Create("RosterEnabled", "Rosters", settings.RosterEnabled),
                Tuple.Create("CommentatorsEnabled", "Commentators", settings.CommentatorsEnabled),
                Tuple.Create("CustomTextEnabled", "Custom text", settings.CustomTextEnabled),
                Tuple.Create("ReplaysEnabled", "Replays", settings.ReplaysEnabled),
                Tuple.Create("SeriesEnabled", "Series", settings.SeriesEnabled) })
            {
                panel.Controls.Add(new CheckBox
                {
                    Name = setting.Item1 + "CheckBox",
                    Text = setting.Item2,
                    Checked = setting.Item3,
                    ForeColor = Color.Silver,
                    Font = new Font("Microsoft Sans Serif", 12F),
                    Location = new Point(0, y),
                    Size = new Size(300, 24)
                });
                y += 26;
            }

            panel.Controls.Add(GenerateLabel("Max games", y));
            panel.Controls.Add(new NumericUpDown
            {
                Name = "MaxGamesNumericUpDown",
                Value = settings.MaxGames,
                // Set after Value, which it raises to 1: a map pack's map row needs one game.
                Minimum = 1,
                BackColor = Color.FromArgb(31, 30, 31),
                ForeColor = Color.Silver,
                Location = new Point(150, y),
                Width = 60
            });
            panel.Controls.Add(GenerateLabel("Replay folder", y + 28));
            panel.Controls.Add(GenerateTextBox("ReplayPathTextBox", settings.ReplayPath, y + 28));
            panel.Controls.Add(GenerateLabel("Custom fields", y + 56));
            panel.Controls.Add(GenerateTextBox("CustomFieldsTextBox", string.Join(", ", settings.CustomFields), y + 56));

            return panel;
        }

        private static Label GenerateLabel(string text, int y)
        {
            return new Label
            {
                Text = text,
                ForeColor = Color.Silver,
                Font = new Font("Microsoft Sans Serif", 12F),
                Location = new Point(0, y),
                Size = new Size(150, 24)
            };
        }

        private static TextBox GenerateTextBox(string name, string text, int y)
        {
            return new TextBox
            {
                Name = name,
                Text = text,
                BackColor = Color.FromArgb(31, 30, 31),
                ForeColor = Color.Silver,
                BorderStyle = BorderStyle.None,
                Font = new Font("Microsoft Sans Serif", 12F),
                Location = new Point(150, y),
                Width = 150
            };
        }

        protected override bool Accept()
        {
            // The replay watcher follows this folder at once and at every start, and a folder that
            // does not exist stops both.
            if (!Directory.Exists(Controls.Find("ReplayPathTextBox", true)[0].Text))
                return false;
            Func<string, bool> isChecked = name => ((CheckBox)Controls.Find(name + "CheckBox", true)[0]).Checked;
            settings.AutomaticOutput = isChecked("AutomaticOutput");
            settings.BGGCompatibility = isChecked("BGGCompatibility");
            settings.PreviewEnabled = isChecked("PreviewEnabled");
            settings.RosterEnabled = isChecked("RosterEnabled");
            settings.CommentatorsEnabled = isChecked("CommentatorsEnabled");
            settings.CustomTextEnabled = isChecked("CustomTextEnabled");
            settings.ReplaysEnabled = isChecked("ReplaysEnabled");
            settings.SeriesEnabled = isChecked("SeriesEnabled");
            settings.MaxGames = (int)((NumericUpDown)Controls.Find("MaxGamesNumericUpDown", true)[0]).Value;
            settings.ReplayPath = Controls.Find("ReplayPathTextBox", true)[0].Text;
            // Field names are separated by commas; blanks around them are dropped.
            settings.CustomFields = Controls.Find("CustomFieldsTextBox", true)[0].Text
                .Split(',').Select(x => x.Trim()).Where(x => x != "").ToList();
            settings.WriteToDisk();
            return true;
        }
    }
}
