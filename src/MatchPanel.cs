/*
 * Builds the match control strip as a tree of Windows Forms controls, sized and placed by fixed
 * pixel coordinates. Create stores the given settings in a static field, then assembles a 500x72
 * panel from a score row, an optional map-score row and, for one hard-coded game-pack name, two
 * character picture boxes with relabelled side labels. Each private Generate helper returns one
 * newly styled control with its Name set. Create later finds the side labels again by those names,
 * so the names and the lookups must stay in step. No event handlers are attached here.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Scoreman
{
    class MatchPanel
    {
        /// <summary>
        /// Shared by every call; each Create replaces it, and only the game-pack values are read
        /// from it here.
        /// </summary>
        private static Settings settings = new Settings();

        public static Panel Create(Settings newSettings)
        {
            settings = newSettings;

            var matchPanel = new Panel();
            matchPanel.Name = "matchPanel";
            matchPanel.Size = new Size(500, 72);

            // At x=235 its 29-pixel width spans 235 to 264, which is the gap between the side
            // labels (69 to 229 and 272 to 432). It starts disabled.
            var swapButton = new Button
            {
                Name = "swapButton",
                BackColor = System.Drawing.Color.RoyalBlue,
                Font = new System.Drawing.Font("Microsoft Sans Serif", 13F),
                ForeColor = System.Drawing.SystemColors.ControlLightLight,
                TabStop = false,
                Text = "⇄",
                Size = new System.Drawing.Size(29, 29),
                Location = new System.Drawing.Point(235, 0),
                Enabled = false
            };
            swapButton.FlatAppearance.BorderSize = 0;
            swapButton.FlatStyle = FlatStyle.Flat;
            // It is added before the score panel, so it sits in front of that panel in the z-order
            // and stays visible where the two overlap.
            matchPanel.Controls.Add(swapButton);

            var scorePanel = GenerateMatchScoreboardPanel("scorePanel");
            scorePanel.Location = new Point(0, 0);
            matchPanel.Controls.Add(scorePanel);

            // The map row is centred under the score row: (500 - 326) / 2 = 87.
            if (settings.GamePack.MapEnabled)
            {
                var mapPanel = GenerateMapScoreboardPanel("mapPanel");
                mapPanel.Location = new Point(87, 44);
                matchPanel.Controls.Add(mapPanel);
            }
            
            // Only this exact, case-sensitive game-pack name switches the strip to player mode.
            if (settings.GamePack.Name == "Smash Melee")
            {
                // The 24x24 boxes sit at y=3 inside the score row's area, so they fit within its
                // 29-pixel height.
                var characterA = GenerateCharacterPictureBox("characterAPictureBox");
                characterA.Location = new Point(71, 3);
                matchPanel.Controls.Add(characterA);

                var characterB = GenerateCharacterPictureBox("characterBPictureBox");
                characterB.Location = new Point(405, 3);
                matchPanel.Controls.Add(characterB);

                // Find searches child controls recursively by Name. If the label were renamed in
                // GenerateMatchScoreboardPanel, FirstOrDefault would yield null and the next line
                // would throw.
                var sideAPlayerLabel = (Label)scorePanel.Controls.Find("sideALabel", true).FirstOrDefault();
                sideAPlayerLabel.Text = "Player A";
                sideAPlayerLabel.Location = new Point (83, 3);

                var sideBPlayerLabel = (Label)scorePanel.Controls.Find("sideBLabel", true).FirstOrDefault();
                sideBPlayerLabel.Text = "Player B";
                sideBPlayerLabel.Location = new Point(258, 3);

                // Controls added later sit behind earlier ones, so the picture boxes would
                // otherwise be hidden under the score panel. Sending the score panel back brings
                // them to the front.
                scorePanel.SendToBack();
            }

            return matchPanel;
        }

        /// <summary>
        /// Lays out a 500-pixel score row symmetrically. Team A has its minus button at x=0 (the
        /// default location), its score label at 21 and its plus button at 44. Team B mirrors this
        /// at 436, 457 and 480, so its 20-wide plus button ends exactly at 500. The two side labels
        /// fill the middle.
        /// </summary>
        private static Panel GenerateMatchScoreboardPanel(string name)
        {
            var scorePanel = new Panel
            {
                Name = name,
                Size = new System.Drawing.Size(500, 29),
                BackColor = System.Drawing.Color.FromArgb(31, 30, 31)
            };

            var scoreAMinus = GenerateScoreButton("matchScoreAMinus", "-");
            scorePanel.Controls.Add(scoreAMinus);
            var scoreAPlus = GenerateScoreButton("matchScoreAPlus", "+");
            scoreAPlus.Location = new Point(44, 0);
            scorePanel.Controls.Add(scoreAPlus);

            var scoreBMinus = GenerateScoreButton("matchScoreBMinus", "-");
            scoreBMinus.Location = new Point(436, 0);
            scorePanel.Controls.Add(scoreBMinus);
            var scoreBPlus = GenerateScoreButton("matchScoreBPlus", "+");
            scoreBPlus.Location = new Point(480, 0);
            scorePanel.Controls.Add(scoreBPlus);

            var scoreALabel = GenerateScoreLabel("matchScoreALabel");
            scoreALabel.Location = new Point(21, 2);
            scorePanel.Controls.Add(scoreALabel);
            var scoreBLabel = GenerateScoreLabel("matchScoreBLabel");
            scoreBLabel.Location = new Point(457, 2);
            scorePanel.Controls.Add(scoreBLabel);

            var sideALabel = GenerateSideLabel("sideALabel", "Team A");
            sideALabel.Location = new Point(69, 3);
            scorePanel.Controls.Add(sideALabel);
            var sideBLabel = GenerateSideLabel("sideBLabel", "Team B");
            sideBLabel.Location = new Point(272, 3);
            scorePanel.Controls.Add(sideBLabel);

            return scorePanel;
        }

        /// <summary>
        /// Uses the same layout as the score row but is 326 wide. Team B's controls start at 262,
        /// again 64 pixels from the right edge, and the 179-wide map label at 74 spans 74 to 253
        /// between the two score groups.
        /// </summary>
        private static Panel GenerateMapScoreboardPanel(string name)
        {
            var mapPanel = new Panel
            {
                Name = name,
                Size = new System.Drawing.Size(326, 29),
                BackColor = System.Drawing.Color.FromArgb(31, 30, 31)
            };

            var mapScoreAMinus = GenerateScoreButton("mapScoreAMinus", "-");
            mapPanel.Controls.Add(mapScoreAMinus);
            var mapScoreAPlus = GenerateScoreButton("mapScoreAPlus", "+");
            mapScoreAPlus.Location = new Point(44, 0);
            mapPanel.Controls.Add(mapScoreAPlus);

            var mapScoreBMinus = GenerateScoreButton("mapScoreBMinus", "-");
            mapScoreBMinus.Location = new Point(262, 0);
            mapPanel.Controls.Add(mapScoreBMinus);
            var mapScoreBPlus = GenerateScoreButton("mapScoreBPlus", "+");
            mapScoreBPlus.Location = new Point(306, 0);
            mapPanel.Controls.Add(mapScoreBPlus);

            var mapScoreALabel = GenerateScoreLabel("mapScoreALabel");
            mapScoreALabel.Location = new Point(21, 2);
            mapPanel.Controls.Add(mapScoreALabel);
            var mapScoreBLabel = GenerateScoreLabel("mapScoreBLabel");
            mapScoreBLabel.Location = new Point(283, 2);
            mapPanel.Controls.Add(mapScoreBLabel);

            var mapLabel = GenerateMapLabel("mapLabel");
            mapLabel.Location = new Point(74, 5);
            mapPanel.Controls.Add(mapLabel);

            return mapPanel;
        }

        /// <summary>
        /// An empty placeholder; no image is assigned here.
        /// </summary>
        private static PictureBox GenerateCharacterPictureBox(string name)
        {
            return new PictureBox
            {
                Name = name,
                BackColor = Color.FromArgb(31, 30, 31),
                Size = new Size(24, 24)
            };
        }

        /// <summary>
        /// Sets the shared style for every plus and minus button: 20x29, flat, with no border and
        /// skipped by Tab. Callers set Location; otherwise the button stays at (0, 0).
        /// </summary>
        private static Button GenerateScoreButton(string name, string text)
        {
            var button = new Button
            {
                Name = name,
                BackColor = System.Drawing.Color.FromArgb(78, 77, 78),
                Font = new System.Drawing.Font("Arial", 12F),
                ForeColor = System.Drawing.Color.Silver,
                TabStop = false,
                Text = text,
                Size = new System.Drawing.Size(20, 29)
            };
            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = FlatStyle.Flat;

            return button;
        }

        /// <summary>
        /// The score display starts at "0" and is 24x25 with centred text, so it fits between a
        /// minus and a plus button.
        /// </summary>
        private static Label GenerateScoreLabel(string name)
        {
            var label = new Label()
            {
                Name = name,
                BackColor = Color.FromArgb(31, 30, 31),
                Font = new Font("Microsoft Sans Serif", 16),
                ForeColor = Color.Silver,
                Text = "0",
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Size = new Size(24, 25)
            };

            return label;
        }

        /// <summary>
        /// The label is 160 wide, so two of them plus the swap button fit between the score
        /// controls of the 500-pixel row.
        /// </summary>
        private static Label GenerateSideLabel(string name, string text)
        {
            var label = new Label()
            {
                Name = name,
                BackColor = Color.FromArgb(31, 30, 31),
                Font = new Font("Arial Black", 12, FontStyle.Bold),
                ForeColor = Color.Silver,
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Size = new Size(160, 23)
            };
            return label;
        }

        private static Label GenerateMapLabel(string name)
        {
            var label = new Label()
            {
                Name = name,
                BackColor = Color.FromArgb(31, 30, 31),
                Font = new Font("Microsoft Sans Serif", 12),
                ForeColor = Color.Silver,
                Text = "Map",
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Size = new Size(179, 19)
            };
            
            return label;
        }
    }
}
