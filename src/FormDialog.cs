using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Scoreman
{
    /// <summary>
    /// Borderless dialog in FormEditTeam's colours: a title bar to drag it by, the content below it,
    /// and Accept and Cancel buttons at the bottom.
    /// </summary>
    public class FormDialog : Form
    {
        private bool mouseDown;
        private Point lastLocation;

        public FormDialog(string title, Control content)
        {
            var titlePanel = new Panel
            {
                BackColor = SystemColors.MenuHighlight,
                Dock = DockStyle.Top,
                Height = 27
            };
            titlePanel.Controls.Add(new Label
            {
                AutoSize = true,
                Font = new Font("Segoe UI", 14.25F, FontStyle.Bold | FontStyle.Italic),
                ForeColor = SystemColors.ControlLightLight,
                Location = new Point(3, 1),
                Text = title
            });
            titlePanel.MouseDown += Form_MouseDown;
            titlePanel.MouseMove += Form_MouseMove;
            titlePanel.MouseUp += Form_MouseUp;

            content.Location = new Point(15, 37);
            content.TabIndex = 0;

            int width = Math.Max(content.Right + 15, 240);
            var cancelButton = GenerateButton("cancelButton", "Cancel", Color.FromArgb(78, 77, 78), DialogResult.Cancel);
            cancelButton.Location = new Point(11, content.Bottom + 10);
            var acceptButton = GenerateButton("acceptButton", "Accept", Color.RoyalBlue, DialogResult.OK);
            acceptButton.Location = new Point(width - 81, content.Bottom + 10);
            // Keeps the dialog open when Accept has nothing to take.
            acceptButton.Click += (sender, e) => { if (!Accept()) DialogResult = DialogResult.None; };

            AcceptButton = acceptButton;
            CancelButton = cancelButton;
            BackColor = Color.FromArgb(58, 57, 58);
            ClientSize = new Size(width, acceptButton.Bottom + 12);
            Controls.Add(content);
            Controls.Add(titlePanel);
            Controls.Add(cancelButton);
            Controls.Add(acceptButton);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = title;
            MouseDown += Form_MouseDown;
            MouseMove += Form_MouseMove;
            MouseUp += Form_MouseUp;
        }

        /// <summary>
        /// Takes the dialog's values when Accept is clicked; false keeps the dialog open.
        /// </summary>
        protected virtual bool Accept()
        {
            return true;
        }

        private static Button GenerateButton(string name, string text, Color color, DialogResult result)
        {
            var button = new Button
            {
                Name = name,
                BackColor = color,
                DialogResult = result,
                Font = new Font("Microsoft Sans Serif", 9F),
                ForeColor = SystemColors.ControlLightLight,
                Size = new Size(70, 30),
                Text = text,
                UseVisualStyleBackColor = false
            };
            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = FlatStyle.Flat;
            return button;
        }

        private void Form_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
            lastLocation = e.Location;
        }

        private void Form_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                Location = new Point((Location.X - lastLocation.X) + e.X, (Location.Y - lastLocation.Y) + e.Y);
                Update();
            }
        }

        private void Form_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDown = false;
        }
    }

    /// <summary>
    /// A dialog made of a SearchPanel: the user filters the list and accepts the selected entry.
    /// </summary>
    public class FormSearchDialog : FormDialog
    {
        private readonly ListBox listBox;

        public FormSearchDialog(string title, List<string> items) : this(title, SearchPanel.Create("searchPanel", items))
        {
        }

        private FormSearchDialog(string title, Panel searchPanel) : base(title, searchPanel)
        {
            listBox = (ListBox)searchPanel.Controls["listBox"];
        }

        protected string SelectedItem
        {
            get { return listBox.SelectedItem == null ? null : listBox.SelectedItem.ToString(); }
        }
    }
}
