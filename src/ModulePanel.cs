/*
 * Builds the stacked, collapsible module panels of the form. Create stores the passed settings in
 * a static field, then adds a panel for each enabled module to a top-down flow layout. Each added
 * panel gets an order index that counts only panels actually added, so row colours alternate among
 * visible panels. Every module panel comes from GenerateModulePanel, which adds a header toggle
 * button named after the panel. HeaderButton_Click collapses a panel to its header or restores its
 * saved height.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Scoreman
{
    class ModulePanel
    {
        /// <summary>
        /// Shared by all builders. GenerateCustomFieldsPanel reads CustomFields from it, so Create
        /// must assign it before that builder runs; each Create call replaces the reference.
        /// </summary>
        static Settings settings = new Settings();

        public static FlowLayoutPanel Create(Settings newSettings)
        {
            settings = newSettings;

            FlowLayoutPanel modulePanel = new FlowLayoutPanel();
            modulePanel.Name = "modulePanel";
            modulePanel.Margin = new Padding(0, 0, 0, 0);
            // AutoSize grows the flow panel to fit its stacked children, starting from a small
            // 10-pixel height.
            modulePanel.AutoSize = true;
            modulePanel.Height = 10;
            modulePanel.FlowDirection = FlowDirection.TopDown;

            // Create panels, each 548 wide

            int i = 0;

            // Preview and rosters need both the game pack's flag and the user setting; the other
            // modules depend only on settings. The order is fixed: preview, rosters, commentators,
            // custom, replays.
            if (settings.GamePack.MapEnabled && settings.PreviewEnabled)
            {
                Panel previewPanel = GeneratePreviewPanel("previewPanel", i);
                modulePanel.Controls.Add(previewPanel);
                i++;
            }

            if (settings.GamePack.RosterEnabled && settings.RosterEnabled)
            {
                Panel rostersPanel = GenerateRostersPanel("rostersPanel", i);
                modulePanel.Controls.Add(rostersPanel);
                i++;
            }

            if (settings.CommentatorsEnabled)
            {
                Panel commentatorsPanel = GenerateCommentatorsPanel("commentatorsPanel", i);
                modulePanel.Controls.Add(commentatorsPanel);
                i++;
            }

            if (settings.CustomTextEnabled)
            {
                Panel customFieldsPanel = GenerateCustomFieldsPanel("customFieldsPanel", i);
                modulePanel.Controls.Add(customFieldsPanel);
                i++;
            }
            if (settings.ReplaysEnabled)
            {
                Panel replaysPanel = GenerateReplaysPanel("replaysPanel", i);
                modulePanel.Controls.Add(replaysPanel);
                i++;
            }
            return modulePanel;
        }

        public static Panel GenerateCommentatorsPanel(string name, int order)
        {
            Panel panel = GenerateModulePanel(name, "Commentators", order);
            // The header row is 24 high and the 29-high label strip sits below it at y=24, so 60
            // leaves a few pixels below the strip.
            panel.Height = 60;

            Panel subPanel = new Panel();
            subPanel.Size = new Size(388, 29);
            subPanel.BackColor = Color.FromArgb(31, 30, 31);

            Label labelA = GenerateCommentatorLabel("commentatorALabel", "🎙 Commentator A");
            labelA.Location = new Point(10, 3);
            subPanel.Controls.Add(labelA);

            Label labelB = GenerateCommentatorLabel("commentatorBLabel", "🎙 Commentator B");
            // Places B 10 pixels right of A: A starts at x=10 and is 174 wide, so B starts at 20 +
            // 174 = 194.
            labelB.Location = new Point(20 + labelA.Width, 3);
            subPanel.Controls.Add(labelB);

            // Finds the header button by the name GenerateModulePanel gave it (name + "Toggle")
            // and pins it to the right edge.
            Button button = (Button)panel.Controls.Find(name + "Toggle", true).FirstOrDefault();
            button.Location = new Point(panel.Width - button.Width, 0);

            subPanel.Location = new Point(0, 24);

            panel.Controls.Add(subPanel);

            return panel;
        }

        private static Label GenerateCommentatorLabel(string name, string text)
        {
            return new Label
            {
                Name = name,
                BackColor = Color.FromArgb(31, 30, 31),
                Font = new Font("Arial Black", 12, FontStyle.Bold),
                ForeColor = Color.Silver,
                Text = text,
                TextAlign = ContentAlignment.MiddleCenter,
                Size = new Size(174, 23)
            };
        }

        public static Panel GenerateReplaysPanel(string name, int order)
        {
            Panel panel = GenerateModulePanel(name, "Replays", order);
            // The inner flow panel starts at y=25, just below the 24-high header row.
            panel.Height = 110;

            FlowLayoutPanel replaysFlowPanel = new FlowLayoutPanel();
            replaysFlowPanel.Name = "replaysFlowPanel";
            replaysFlowPanel.Size = new Size(537, 91);
            replaysFlowPanel.Location = new Point(6, 25);

            panel.Controls.Add(replaysFlowPanel);

            return panel;
        }

        public static Panel GeneratePreviewPanel(string name, int order)
        {
            // No height is set, so the panel keeps the default Panel height, and the 80-high
            // picture boxes at y=10 fit inside it.
            Panel panel = GenerateModulePanel(name, "Preview", order);

            PictureBox teamAPictureBox = GeneratePreviewPictureBox("teamAPictureBox", new Size(100, 80));
            teamAPictureBox.Location = new Point(97, 10);
            panel.Controls.Add(teamAPictureBox);

            PictureBox teamBPictureBox = GeneratePreviewPictureBox("teamBPictureBox", new Size(100, 80));
            teamBPictureBox.Location = new Point(327, 10);
            panel.Controls.Add(teamBPictureBox);

            // Left to right the boxes are team A at 97, map at 202 and team B at 327, with 5-pixel
            // gaps: 97+100+5=202 and 202+120+5=327.
            PictureBox mapPictureBox = GeneratePreviewPictureBox("mapPictureBox", new Size(120, 80));
            mapPictureBox.Location = new Point(202, 10);
            panel.Controls.Add(mapPictureBox);

            return panel;
        }

        /// <summary>
        /// Zoom scales any assigned image to fit the box while keeping its aspect ratio.
        /// </summary>
        public static PictureBox GeneratePreviewPictureBox(string name, Size size)
        {
            return new PictureBox
            {
                Name = name,
                BackColor = Color.FromArgb(31, 30, 31),
                SizeMode = PictureBoxSizeMode.Zoom,
                Size = size
            };
        }

        public static Panel GenerateRostersPanel(string name, int order)
        {
            Panel panel = GenerateModulePanel(name, "Rosters", order);
            // 160 fits the 142-high roster labels placed at y=8.
            panel.Height = 160;

            Label rosterALabel = GenerateRostersLabel("rosterALabel");
            // The two 176-wide columns sit at x=65 and x=284, leaving a 43-pixel gap between them
            // (65+176=241).
            rosterALabel.Location = new Point(65, 8);
            panel.Controls.Add(rosterALabel);

            Label rosterBLabel = GenerateRostersLabel("rosterBLabel");
            rosterBLabel.Location = new Point(284, 8);
            panel.Controls.Add(rosterBLabel);

            return panel;
        }

        public static Panel GenerateCustomFieldsPanel(string name, int order)
        {
            Panel panel = GenerateModulePanel(name, "Custom", order);

            FlowLayoutPanel customFlowLayoutPanel = new FlowLayoutPanel();

            // Adds one 148-wide dark tile per configured field. With the default 3-pixel margins
            // each tile takes 154 pixels, so three fit per row in the 528-wide flow panel.
            foreach (string field in settings.CustomFields)
            {
                Panel subPanel = new Panel();
                subPanel.BackColor = Color.FromArgb(31, 30, 31);
                subPanel.Width = 148;
                subPanel.Height = 29;

                TextBox customTextBox = new TextBox();
                // Tag keeps the field name, and the box starts out showing that same name as its
                // text.
                customTextBox.Tag = field;
                customTextBox.Name = field + "CustomTextBox";
                customTextBox.Text = customTextBox.Tag.ToString();
                customTextBox.TabStop = false;
                customTextBox.Width = 138;
                customTextBox.BackColor = Color.FromArgb(31, 30, 31);
                customTextBox.ForeColor = Color.Silver;
                customTextBox.BorderStyle = BorderStyle.None;
                customTextBox.Font = new Font("Microsoft Sans Serif", 12);
                subPanel.Controls.Add(customTextBox);
                customTextBox.Location = new Point(5, 5);

                customFlowLayoutPanel.Controls.Add(subPanel);
            }

            // Rows are the field count divided by three, rounded up, each 35 high, plus 20. For
            // example, 4 fields give (4+2)/3 = 2 rows and 20+70 = 90; zero fields give 20.
            int customHeight = 20 + 35 * ((settings.CustomFields.Count + (3 - 1)) / 3);
            customFlowLayoutPanel.Size = new Size(528, customHeight);
            customFlowLayoutPanel.Location = new Point(10, 20);
            // The module panel is sized from the flow panel, so 4 fields make it 100 high.
            panel.Size = new Size(548, customFlowLayoutPanel.Height + 10);
            panel.Controls.Add(customFlowLayoutPanel);

            return panel;
        }

        /// <summary>
        /// Starts with six placeholder lines, centred in a 176 by 142 box.
        /// </summary>
        public static Label GenerateRostersLabel(string name)
        {
            return new Label
            {
                Name = name,
                BackColor = Color.FromArgb(31, 30, 31),
                Font = new Font("Arial", 14),
                ForeColor = Color.Silver,
                Text = "Player 1\nPlayer 2\nPlayer 3\nPlayer 4\nPlayer 5\nPlayer 6",
                TextAlign = ContentAlignment.MiddleCenter,
                Size = new Size(176, 142)
            };
        }

        public static Panel GenerateModulePanel(string name, string buttonText, int order)
        {
            Panel panel = new Panel();
            panel.Name = name;

            // Grey and dark grey rows
            if (order % 2 == 0)
            {
                // GenerateHeaderButton repeats this even/odd test, so the header button matches
                // this background.
                panel.BackColor = Color.FromArgb(78, 77, 78);
            }
            else
            {
                panel.BackColor = Color.FromArgb(68, 67, 68);
            }

            panel.Margin = new Padding(0, 0, 0, 0);
            panel.Width = 548;

            Button button = GenerateHeaderButton(name + "Toggle", buttonText, order);
            // The button is AutoSize, so its width comes from its text; subtracting that width
            // from 548 pins it to the right edge.
            button.Location = new Point(panel.Width - button.Width, 0);
            panel.Controls.Add(button);

            return panel;
        }

        public static Button GenerateHeaderButton(string name, string text, int order)
        {
            Button button = new Button();
            button.Name = name;

            // Make button color same as panel
            if (order % 2 == 0)
            {
                button.BackColor = Color.FromArgb(78, 77, 78);
                button.ForeColor = Color.FromArgb(50, 50, 50);
            }
            else
            {
                button.BackColor = Color.FromArgb(68, 67, 68);
                button.ForeColor = Color.FromArgb(100, 100, 100);
            }

            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = new Font("Lucida Console", 10, FontStyle.Bold);
            button.Text = text;
            button.TabStop = false;
            button.AutoSize = true;
            // The handler casts the button's parent to Panel, which holds for every button built
            // through GenerateModulePanel.
            button.Click += HeaderButton_Click;
            return button;
        }

        public static void HeaderButton_Click(object sender, EventArgs e)
        {
            // Minimize of maximize panel when header is clicked
            Button button = (Button)sender;
            // The parent is the module panel itself, not the outer flow layout.
            Panel modulePanel = (Panel)button.Parent;

            // Anything taller than the collapsed 24 counts as expanded. The current height is saved
            // in the button's Tag so the expand branch can restore it.
            if (modulePanel.Height > 24)
            {
                button.Tag = modulePanel.Height.ToString();
                modulePanel.Height = 24;
                foreach (Control control in modulePanel.Controls)
                {
                    control.Visible = false;
                    // The header button is itself in Controls, so it is hidden with the rest and
                    // shown again right after, leaving the header clickable.
                    button.Visible = true;
                }
            }
            else
            {
                // Restores the height saved on collapse; Convert.ToInt16 parses the stored string,
                // so "160" becomes 160.
                modulePanel.Height = Convert.ToInt16(button.Tag);
                foreach (Control control in modulePanel.Controls)
                {
                    // Expanding shows every child, including any that were hidden before the
                    // collapse.
                    control.Visible = true;
                }
            }
        }
    }
}
