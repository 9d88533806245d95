/*
 * A borderless dialog for choosing one team from the supplied list, with a live name filter and a
 * logo preview. Each edit to the search box rebuilds the list box from teamList and selects the
 * first match. Each selection change loads that team's PNG logo, or a default one if none exists.
 * Accept copies the team with the selected name into SelectedTeam. Dragging the title panel or the
 * form itself moves the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Scoreman
{
    public class FormEditTeam : Form
    {
        public Team SelectedTeam { get; set; }

        private bool mouseDown;
        private Point lastLocation;

        private System.ComponentModel.IContainer components;
        private Button acceptButton;
        private Button cancelButton;
        private TextBox searchTextBox;
        private ListBox searchListBox;
        private PictureBox teamLogoPictureBox;
        private Panel panel3;
        private Label titleLabel;
        private Panel panel1;

        private List<Team> teamList = new List<Team>();

        /// <summary>
        /// The list is kept by reference, and filtering only ever rebuilds the list box's items,
        /// never teamList.
        /// </summary>
        public FormEditTeam(List<Team> teams)
        {
            InitializeComponent();

            // Assign all teams to listbox
            teamList = teams;
            foreach (var item in teamList)
            {
                searchListBox.Items.Add(item.Name);
            }

            searchListBox.SelectedIndexChanged += (e, i) => LoadTeamLogo();

            // Focus on textbox
            searchTextBox.Focus();
        }

        private void LoadTeamLogo()
        {
            // Clearing the list for a new search leaves no selection, and so no logo to load.
            if (searchListBox.SelectedItem == null)
                return;
            var path = "input/team_logos/" + searchListBox.SelectedItem.ToString() + ".png";

            // Check if path is valid
            // Set to default image if no logo is found
            if (!File.Exists(path))
            {
                path = "input/team_logos/_default.png";
            }

            // A Bitmap loaded from a file keeps that file locked, so the image is copied and the
            // loaded one is disposed at once.
            Bitmap temp = new Bitmap(path);
            Bitmap bmp = new Bitmap(temp);
            temp.Dispose();
            // The old image is disposed before being replaced so that repeated selections do not
            // pile up undisposed bitmaps.
            if (teamLogoPictureBox.Image != null)
                teamLogoPictureBox.Image.Dispose();
            teamLogoPictureBox.Image = bmp;
        }

        private void TeamSearchTextBox_TextChanged(object sender, EventArgs e)
        {
            searchListBox.BeginUpdate();
            searchListBox.Items.Clear();

            foreach (var item in teamList)
            {
                // The match is a case-insensitive substring test, so "un" matches both "United"
                // and "Dundee".
                if (item.Name.ToLower().Contains(searchTextBox.Text.ToLower()))
                    searchListBox.Items.Add(item.Name);
            }
            
            searchListBox.EndUpdate();

            // With no matches, index 0 throws and the empty catch leaves nothing selected;
            // otherwise SelectedIndexChanged loads the first match's logo.
            try
            {
                searchListBox.SelectedIndex = 0;
            }
            catch
            {
                // Do nothing
            }
        }

        private void AcceptButton_Click(object sender, EventArgs e)
        {
            // With no team selected nothing is accepted
            if (searchListBox.SelectedItem == null)
            {
                // acceptButton's own DialogResult of OK would close the form, so resetting it to
                // None keeps the dialog open.
                DialogResult = DialogResult.None;
                return;
            }
            // Get the selected team from listbox
            // Then save it to property
            SelectedTeam = teamList.Find(i => i.Name == searchListBox.SelectedItem.ToString());
        }

        #region Form

        private void FormEditTeam_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
            lastLocation = e.Location;
        }

        private void FormEditTeam_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                // The form shifts by how far the cursor moved from its press point: form at
                // (100,100), pressed at (10,5), now at (15,8) gives (105,103).
                this.Location = new Point(
                    (this.Location.X - lastLocation.X) + e.X, (this.Location.Y - lastLocation.Y) + e.Y);

                this.Update();
            }
        }

        private void FormEditTeam_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDown = false;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.acceptButton = new Button();
            this.cancelButton = new Button();
            this.searchTextBox = new TextBox();
            this.searchListBox = new ListBox();
            this.teamLogoPictureBox = new PictureBox();
            this.panel3 = new Panel();
            this.titleLabel = new Label();
            this.panel1 = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.teamLogoPictureBox)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // acceptButton
            // 
            this.acceptButton.BackColor = Color.RoyalBlue;
            this.acceptButton.DialogResult = DialogResult.OK;
            this.acceptButton.FlatAppearance.BorderSize = 0;
            this.acceptButton.FlatStyle = FlatStyle.Flat;
            this.acceptButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.acceptButton.ForeColor = SystemColors.ControlLightLight;
            this.acceptButton.Location = new Point(271, 240);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new Size(70, 30);
            this.acceptButton.TabIndex = 17;
            this.acceptButton.Text = "Accept";
            this.acceptButton.UseVisualStyleBackColor = false;
            this.acceptButton.Click += new EventHandler(this.AcceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = Color.FromArgb(78, 77, 78);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatStyle = FlatStyle.Flat;
            this.cancelButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.ForeColor = SystemColors.ControlLightLight;
            this.cancelButton.Location = new Point(11, 240);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(70, 30);
            this.cancelButton.TabIndex = 18;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = false;
            // 
            // searchTextBox
            // 
            this.searchTextBox.BackColor = Color.FromArgb(31, 30, 31);
            this.searchTextBox.BorderStyle = BorderStyle.None;
            this.searchTextBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.searchTextBox.ForeColor = Color.Silver;
            this.searchTextBox.Location = new Point(5, 5);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new Size(191, 19);
            this.searchTextBox.TabIndex = 0;
            this.searchTextBox.TextChanged += new EventHandler(this.TeamSearchTextBox_TextChanged);
            // 
            // searchListBox
            // 
            this.searchListBox.BackColor = Color.FromArgb(31, 30, 31);
            this.searchListBox.BorderStyle = BorderStyle.None;
            this.searchListBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.searchListBox.ForeColor = Color.Silver;
            this.searchListBox.FormattingEnabled = true;
            this.searchListBox.ItemHeight = 20;
            this.searchListBox.Location = new Point(15, 78);
            this.searchListBox.Name = "searchListBox";
            this.searchListBox.Size = new Size(201, 140);
            this.searchListBox.TabIndex = 20;
            // 
            // teamLogoPictureBox
            // 
            this.teamLogoPictureBox.BackColor = Color.FromArgb(31, 30, 31);
            this.teamLogoPictureBox.Location = new Point(223, 78);
            this.teamLogoPictureBox.Name = "teamLogoPictureBox";
            this.teamLogoPictureBox.Size = new Size(120, 100);
            this.teamLogoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.teamLogoPictureBox.TabIndex = 25;
            this.teamLogoPictureBox.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = SystemColors.MenuHighlight;
            this.panel3.Controls.Add(this.titleLabel);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(353, 27);
            this.panel3.TabIndex = 35;
            this.panel3.MouseDown += new MouseEventHandler(this.FormEditTeam_MouseDown);
            this.panel3.MouseMove += new MouseEventHandler(this.FormEditTeam_MouseMove);
            this.panel3.MouseUp += new MouseEventHandler(this.FormEditTeam_MouseUp);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new Font("Segoe UI", 14.25F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = SystemColors.ControlLightLight;
            this.titleLabel.Location = new Point(3, 1);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(100, 25);
            this.titleLabel.TabIndex = 34;
            this.titleLabel.Text = "Edit Team";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(31, 30, 31);
            this.panel1.Controls.Add(this.searchTextBox);
            this.panel1.Location = new Point(15, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(201, 29);
            this.panel1.TabIndex = 0;
            // 
            // FormEditTeam
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(58, 57, 58);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(353, 282);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.teamLogoPictureBox);
            this.Controls.Add(this.searchListBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormEditTeam";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormEditTeam";
            this.MouseDown += new MouseEventHandler(this.FormEditTeam_MouseDown);
            this.MouseMove += new MouseEventHandler(this.FormEditTeam_MouseMove);
            this.MouseUp += new MouseEventHandler(this.FormEditTeam_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.teamLogoPictureBox)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
