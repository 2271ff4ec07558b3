/*
 * Filters a fixed list of items by the trimmed search text, matching anywhere in each item's
 * ToString text regardless of case, and lets the user pick one. Init stores the items and fills
 * the list. Every edit of the search box refills the list through DoSearch, which keeps the
 * highlighted item when it still matches.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GeneralUserInterfaceComponents.Forms
{
    /// <summary>
    /// Lets the user pick one item of a list, narrowed down by the text typed into the search box.
    /// </summary>
    public class ListSearchForm : Form
    {
        private object[] _items = new object[0];
        private readonly TextBox _searchTextBox = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox _listBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };

        public ListSearchForm()
        {
            Text = "Search";
            Size = new Size(420, 500);
            Controls.Add(_listBox);
            Controls.Add(_searchTextBox);
            Controls.Add(new Label { Text = "Search for:", Dock = DockStyle.Top, Height = 18 });
            DialogButtons.Add(this, true);
            _searchTextBox.TextChanged += (sender, e) => DoSearch();
            _listBox.DoubleClick += (sender, e) =>
            {
                if (_listBox.SelectedItem == null) return;
                DialogResult = DialogResult.OK;
            };
        }

        /// <summary>The item chosen; nothing when the dialog was cancelled.</summary>
        public object SelectedItem
        {
            // Before the dialog is shown DialogResult is None, so this reads the current
            // highlight; OK with nothing highlighted also gives null.
            get => DialogResult == DialogResult.Cancel ? null : _listBox.SelectedItem;
            set
            {
                // An item hidden by the filter is brought back by clearing the search text, whose
                // change event refills the list with every item before the selection is set.
                if (value != null && !_listBox.Items.Contains(value)) _searchTextBox.Text = string.Empty;
                _listBox.SelectedItem = value;
            }
        }

        public void Init(object[] items)
        {
            _items = items ?? new object[0];
            DoSearch();
        }

        private void DoSearch()
        {
            string searchFor = _searchTextBox.Text.Trim();
            object selected = _listBox.SelectedItem;
            _listBox.BeginUpdate();
            _listBox.Items.Clear();
            // An empty search text matches every item; null items are never listed.
            _listBox.Items.AddRange(_items.Where(item => item != null && item.ToString().IndexOf(searchFor, StringComparison.OrdinalIgnoreCase) >= 0).ToArray());
            if (selected != null && _listBox.Items.Contains(selected)) _listBox.SelectedItem = selected;
            else if (_listBox.Items.Count == 1) _listBox.SelectedIndex = 0;
            _listBox.EndUpdate();
        }
    }
}
