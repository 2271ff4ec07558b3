/*
 * Keeps a user's ordered choice out of a fixed set of options, using two list boxes with buttons
 * between them. Init sets the options and the starting choice. The right list is the only stored
 * record of what is chosen, and RefreshDeselected always rebuilds the left list as the options
 * minus the right list. Buttons and double-clicks move items across or reorder the right list, and
 * each such action ends by raising OnMultipleOptionChooserControlChanged with the kind of change;
 * Init raises nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GeneralUserInterfaceComponents.Controls
{
    /// <summary>
    /// Chooses an ordered selection out of a set of options: the options not chosen are listed on the left,
    /// the chosen ones, in order, on the right.
    /// </summary>
    public class MultipleOptionChooserControl : UserControl
    {
        public class MultipleOptionChooserControlChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Tells which user action changed the chosen list; the three Was/Were methods below
            /// test this value.
            /// </summary>
            public enum ChangeType { ItemsAdded, ItemDeleted, HighlightedSelectionMoved }

            public readonly ChangeType Change;

            public MultipleOptionChooserControlChangedEventArgs(ChangeType change)
            {
                Change = change;
            }

            public bool WereItemsAdded() => Change == ChangeType.ItemsAdded;

            public bool WasItemDeleted() => Change == ChangeType.ItemDeleted;

            public bool WasHighlightedSelectionMoved() => Change == ChangeType.HighlightedSelectionMoved;
        }

        public event EventHandler<MultipleOptionChooserControlChangedEventArgs> OnMultipleOptionChooserControlChanged;

        private readonly Label _deselectedLabel = new Label { Dock = DockStyle.Fill, Text = "Available:" };
        private readonly Label _selectedLabel = new Label { Dock = DockStyle.Fill, Text = "Selected:" };
        /// <summary>
        /// Only the left list allows extended multiple selection, so several options can be added
        /// at once; the right list highlights one item at a time, which the remove and move actions
        /// rely on.
        /// </summary>
        private readonly ListBox _deselectedListBox = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
        private readonly ListBox _selectedListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private object[] _options = new object[0];
        private bool _sortOptions;
        private IComparer _comparer;

        public MultipleOptionChooserControl()
        {
            // The two lists share the width equally around a fixed 90-pixel column for the
            // 80-pixel buttons, and a fixed 20-pixel row holds the captions above the lists.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(0, 30, 0, 0) };
            buttons.Controls.Add(MakeButton("Add >", (sender, e) => AddHighlighted()));
            buttons.Controls.Add(MakeButton("< Remove", (sender, e) => RemoveHighlighted()));
            buttons.Controls.Add(MakeButton("Move Up", (sender, e) => MoveHighlighted(-1)));
            buttons.Controls.Add(MakeButton("Move Down", (sender, e) => MoveHighlighted(1)));
            table.Controls.Add(_deselectedLabel, 0, 0);
            table.Controls.Add(_selectedLabel, 2, 0);
            table.Controls.Add(_deselectedListBox, 0, 1);
            table.Controls.Add(buttons, 1, 1);
            table.Controls.Add(_selectedListBox, 2, 1);
            Controls.Add(table);
            // Double-clicking an option moves it across: from the left list it is added, from the
            // right list it is removed.
            _deselectedListBox.DoubleClick += (sender, e) => AddHighlighted();
            _selectedListBox.DoubleClick += (sender, e) => RemoveHighlighted();
        }

        public string DeselectedOptionsText
        {
            get => _deselectedLabel.Text;
            set => _deselectedLabel.Text = value;
        }

        public string SelectedOptionsText
        {
            get => _selectedLabel.Text;
            set => _selectedLabel.Text = value;
        }

        /// <summary>The chosen options, in their chosen order.</summary>
        public object[] SelectedObjects => _selectedListBox.Items.Cast<object>().ToArray();

        /// <param name="options">All the options.</param>
        /// <param name="selectedOptions">The options chosen to begin with, in order.</param>
        /// <param name="sortOptions">List the options not chosen sorted (by the comparer, or else by name) rather than in the given order.</param>
        /// <param name="comparer">The sort order of the options not chosen, or null.</param>
        public void Init(object[] options, object[] selectedOptions, bool sortOptions, IComparer comparer)
        {
            _options = options ?? new object[0];
            _sortOptions = sortOptions;
            _comparer = comparer;
            _selectedListBox.Items.Clear();
            // Starting choices that are not among the options are dropped; the match is by Equals.
            _selectedListBox.Items.AddRange((selectedOptions ?? new object[0]).Where(o => _options.Contains(o)).ToArray());
            RefreshDeselected();
        }

        private static Button MakeButton(string text, EventHandler onClick)
        {
            var button = new Button { Text = text, Width = 80 };
            button.Click += onClick;
            return button;
        }

        private void RefreshDeselected()
        {
            IEnumerable<object> deselected = _options.Where(o => !_selectedListBox.Items.Contains(o));
            if (_sortOptions)
            {
                var sorted = deselected.ToArray();
                // Without a comparer, options are ordered by their ToString text,
                // case-insensitively in the current culture; a null option compares as a null
                // string and so comes first.
                if (_comparer != null) Array.Sort(sorted, _comparer);
                else Array.Sort(sorted, (a, b) => string.Compare(a?.ToString(), b?.ToString(), StringComparison.CurrentCultureIgnoreCase));
                deselected = sorted;
            }
            // BeginUpdate and EndUpdate keep the list from repainting while it is cleared and
            // refilled.
            _deselectedListBox.BeginUpdate();
            _deselectedListBox.Items.Clear();
            _deselectedListBox.Items.AddRange(deselected.ToArray());
            _deselectedListBox.EndUpdate();
        }

        private void AddHighlighted()
        {
            var toAdd = _deselectedListBox.SelectedItems.Cast<object>().ToArray();
            if (!toAdd.Any()) return;
            // Highlighted options go to the end of the chosen list in their left-list order, and
            // the last one added is highlighted there.
            _selectedListBox.Items.AddRange(toAdd);
            _selectedListBox.SelectedItem = toAdd.Last();
            RefreshDeselected();
            RaiseChanged(MultipleOptionChooserControlChangedEventArgs.ChangeType.ItemsAdded);
        }

        private void RemoveHighlighted()
        {
            int index = _selectedListBox.SelectedIndex;
            if (index < 0) return;
            _selectedListBox.Items.RemoveAt(index);
            // Highlights the item that took the removed one's place, or the new last item when the
            // last was removed: removing index 2 of 3 highlights index 1. An emptied list keeps no
            // highlight.
            if (_selectedListBox.Items.Count > 0) _selectedListBox.SelectedIndex = Math.Min(index, _selectedListBox.Items.Count - 1);
            RefreshDeselected();
            RaiseChanged(MultipleOptionChooserControlChangedEventArgs.ChangeType.ItemDeleted);
        }

        private void MoveHighlighted(int offset)
        {
            int index = _selectedListBox.SelectedIndex;
            int newIndex = index + offset;
            // Ignores a move with nothing highlighted or past either end, such as moving the top
            // item up.
            if (index < 0 || newIndex < 0 || newIndex >= _selectedListBox.Items.Count) return;
            object item = _selectedListBox.Items[index];
            _selectedListBox.Items.RemoveAt(index);
            _selectedListBox.Items.Insert(newIndex, item);
            // Reselecting the new index keeps the moved item highlighted, so repeated clicks keep
            // moving it; the left list is not rebuilt because the set of chosen options is
            // unchanged.
            _selectedListBox.SelectedIndex = newIndex;
            RaiseChanged(MultipleOptionChooserControlChangedEventArgs.ChangeType.HighlightedSelectionMoved);
        }

        private void RaiseChanged(MultipleOptionChooserControlChangedEventArgs.ChangeType change)
        {
            OnMultipleOptionChooserControlChanged?.Invoke(this, new MultipleOptionChooserControlChangedEventArgs(change));
        }
    }
}
