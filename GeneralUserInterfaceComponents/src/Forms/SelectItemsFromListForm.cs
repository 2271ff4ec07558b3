/*
 * Shows the items as check boxes under a prompt, ticks those in the initial selection, and after
 * the dialog returns the ticked ones in list order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GeneralUserInterfaceComponents.Forms
{
    /// <summary>
    /// Lets the user tick any number of the items of a list.
    /// </summary>
    public class SelectItemsFromListForm : Form
    {
        private readonly Label _promptLabel = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(3) };
        /// <summary>
        /// CheckOnClick toggles a box with a single click instead of first selecting the row.
        /// </summary>
        private readonly CheckedListBox _checkedListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false, HorizontalScrollbar = true };

        public SelectItemsFromListForm()
        {
            Text = "Select Items";
            Size = new Size(600, 500);
            Controls.Add(_checkedListBox);
            Controls.Add(_promptLabel);
            DialogButtons.Add(this, true);
        }

        /// <summary>The ticked items; none when the dialog was cancelled.</summary>
        public object[] SelectedItems => DialogResult == DialogResult.Cancel ? new object[0] : _checkedListBox.CheckedItems.Cast<object>().ToArray();

        public void Init(string prompt, object[] items, object[] initialSelection)
        {
            _promptLabel.Text = prompt;
            // Pre-ticking matches items by Equals and GetHashCode; the list is cleared first so
            // Init can be called again.
            var preselected = new HashSet<object>(initialSelection ?? new object[0]);
            _checkedListBox.BeginUpdate();
            _checkedListBox.Items.Clear();
            foreach (var item in items) _checkedListBox.Items.Add(item, preselected.Contains(item));
            _checkedListBox.EndUpdate();
        }
    }
}
