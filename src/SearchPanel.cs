/*
 * Builds a 200x200 panel holding a text box above a list box, which shows the given strings and
 * narrows them as the user types. The list box is filled once with every entry. On each text
 * change the handler rebuilds it from the same captured list.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Scoreman
{
    class SearchPanel
    {
        public static Panel Create(string name, List<string> list)
        {
            var outerPanel = new Panel();
            outerPanel.Name = name;
            outerPanel.Height = 200;
            outerPanel.Width = 200;
            outerPanel.BackColor = Color.FromArgb(68, 67, 68);

            var searchBox = new TextBox();
            searchBox.BackColor = Color.FromArgb(31, 30, 31);
            searchBox.ForeColor = Color.Silver;
            searchBox.Font = new Font("Microsoft Sans Serif", 12F);
            searchBox.BorderStyle = BorderStyle.None;
            searchBox.Width = 140;
            searchBox.TabIndex = 0;

            var searchListBox = new ListBox();
            searchListBox.Name = "listBox";
            searchListBox.BackColor = Color.FromArgb(31, 30, 31);
            searchListBox.ForeColor = Color.Silver;
            searchListBox.Font = new Font("Microsoft Sans Serif", 12F);
            searchListBox.BorderStyle = BorderStyle.None;
            searchListBox.Width = 140;

            foreach (var item in list)
            {
                searchListBox.Items.Add(item);
            }

            // Matching is a case-insensitive substring test, and an empty search text matches
            // every entry, which restores the full list. BeginUpdate and EndUpdate suppress
            // redrawing while the items are rebuilt.
            searchBox.TextChanged += (e, i) =>
            {
                searchListBox.BeginUpdate();
                searchListBox.Items.Clear();

                foreach (var item in list)
                {
                    if (item.ToLower().Contains(searchBox.Text.ToLower()))
                    {
                        searchListBox.Items.Add(item);
                    }
                }

                searchListBox.EndUpdate();

                // Selects the first match. When nothing matches, setting index 0 throws, and the
                // empty catch leaves the list with no selection.
                try
                {
                    searchListBox.SelectedIndex = 0;
                }
                catch { }

            };

            // The list box goes directly under the text box, whose height depends on its font.
            searchListBox.Location = new Point(searchBox.Location.X, searchBox.Location.Y + searchBox.Height);

            outerPanel.Controls.Add(searchBox);
            outerPanel.Controls.Add(searchListBox);

            return outerPanel;
        }
    }
}
