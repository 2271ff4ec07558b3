/*
 * Shows items under a prompt and lets the user pick one; OK is enabled only while an item is
 * highlighted, and a double-click on an item also accepts.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GeneralUserInterfaceComponents.Forms
{
    /// <summary>
    /// Lets the user pick one item of a list.
    /// </summary>
    public class SingleListSelectItemForm : Form
    {
        private readonly Label _promptLabel = new Label { Dock = DockStyle.Top, Height = 24, Padding = new Padding(3) };
        private readonly ListBox _listBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
        private readonly Button _okButton;

        public SingleListSelectItemForm()
        {
            Text = "Select Item";
            Size = new Size(400, 360);
            Controls.Add(_listBox);
            Controls.Add(_promptLabel);
            _okButton = DialogButtons.Add(this, true);
            // Keeps the OK button in step with the highlight as it changes.
            _listBox.SelectedIndexChanged += (sender, e) => _okButton.Enabled = _listBox.SelectedItem != null;
            _listBox.DoubleClick += (sender, e) =>
            {
                if (_listBox.SelectedItem != null) DialogResult = DialogResult.OK;
            };
        }

        /// <summary>The item chosen; nothing when the dialog was cancelled.</summary>
        public object SelectedItem => DialogResult == DialogResult.Cancel ? null : _listBox.SelectedItem;

        public void Init(object[] items, string prompt, object defaultItem)
        {
            _promptLabel.Text = prompt;
            _listBox.Items.Clear();
            _listBox.Items.AddRange(items);
            _listBox.SelectedItem = defaultItem;
            // Set directly because a null or unknown default leaves nothing highlighted and may
            // raise no change event; OK then stays disabled until the user picks an item.
            _okButton.Enabled = _listBox.SelectedItem != null;
        }
    }
}
