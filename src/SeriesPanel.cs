/*
 * Builds a vertical strip with one fixed-size tile per game of the series, up to the configured
 * maximum. Create stores the settings in a static field and reads only MaxGames from them. Each
 * tile gets a number label, a picture box and two empty score labels. All of them are named with
 * the zero-based game index, while the visible number is one-based.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Scoreman
{
    class SeriesPanel
    {
        private static Settings settings = new Settings();

        public static FlowLayoutPanel Create(Settings newSettings)
        {
            settings = newSettings;

            var seriesPanel = new FlowLayoutPanel();
            seriesPanel.Name = "seriesPanel";
            seriesPanel.AutoSize = true;
            // AutoSize grows the panel to fit its tiles, and the cap is 120 wide by 60 pixels per
            // game. With MaxGames = 5 the cap is 300 pixels, exactly five tiles.
            seriesPanel.MaximumSize = new Size(120, 60 * settings.MaxGames);
            seriesPanel.FlowDirection = FlowDirection.TopDown;

            // A MaxGames of zero or less creates no tiles.
            for (int i = 0; i < settings.MaxGames; i++)
            {
                var gamePanel = new Panel();
                gamePanel.Width = 120;
                gamePanel.Height = 60;
                gamePanel.Name = string.Format("game{0}Panel", i);
                // Tag holds the zero-based index as a boxed int.
                gamePanel.Tag = i;
                // Zero margin keeps the tiles touching, so their combined height equals the cap
                // set above.
                gamePanel.Margin = new Padding(0);

                // Shades alternate by parity, so tiles for games 1, 3 and 5 get the lighter
                // colour.
                if (i % 2 == 0)
                { gamePanel.BackColor = Color.FromArgb(78, 77, 78); }
                else
                { gamePanel.BackColor = Color.FromArgb(68, 67, 68); }
                
                // Zoom scales any assigned image to fit the 80x50 box without distorting it.
                var gamePictureBox = new PictureBox { Name = string.Format("game{0}PictureBox", i), SizeMode = PictureBoxSizeMode.Zoom };
                gamePictureBox.Width = 80;
                gamePictureBox.Height = 50;
                
                // With i = 0 the name is game0NumberLabel but the text is 1.
                var gameNumberLabel = new Label
                {
                    Name = string.Format("game{0}NumberLabel",i),
                    Text = (i + 1).ToString(),
                    Tag = "NumberLabel",
                    ForeColor = Color.White,
                    BackColor = Color.FromArgb(31, 30, 31),
                    Font = new Font("Microsoft Sans Serif", 12.0f, FontStyle.Bold),
                    AutoSize = true
                };

                var gameScoreALabel = new Label
                {
                    Name = string.Format("game{0}ScoreALabel", i),
                    ForeColor = Color.Silver,
                    Font = new Font("Microsoft Sans Serif", 16.0f),
                    TextAlign = ContentAlignment.MiddleCenter,
                    AutoSize = true
                };

                var gameScoreBLabel = new Label
                {
                    Name = string.Format("game{0}ScoreBLabel", i),
                    ForeColor = Color.Silver,
                    Font = new Font("Microsoft Sans Serif", 16.0f),
                    TextAlign = ContentAlignment.MiddleCenter,
                    AutoSize = true
                };

                // The number label is added first, so it is drawn in front of the picture box
                // where the two overlap near the top left.
                gamePanel.Controls.Add(gameNumberLabel);
                gamePanel.Controls.Add(gamePictureBox);
                gamePanel.Controls.Add(gameScoreALabel);
                gamePanel.Controls.Add(gameScoreBLabel);

                gameNumberLabel.Location = new Point(8, 0);
                gamePictureBox.Location = new Point(20, 5);
                // Both score labels sit at y=18: A at the left edge and B at x=98, on either side
                // of the picture box that starts at x=20.
                gameScoreALabel.Location = new Point(0, 18);
                gameScoreBLabel.Location = new Point(98, 18);
                seriesPanel.Controls.Add(gamePanel);
            }

            return seriesPanel;
        }
    }
}
