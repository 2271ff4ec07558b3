/*
 * Asks for one line of text in a small dialog. When input is required, the OK button is enabled
 * only while the box holds text other than white space. UpdateOkButton runs on each edit and once
 * at the end of Init.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GeneralUserInterfaceComponents.Forms
{
    /// <summary>
    /// Asks the user for one line of text.
    /// </summary>
    public class SingleLineTextInputForm : Form
    {
        private readonly bool _inputRequired;
        private readonly Label _promptLabel = new Label { Dock = DockStyle.Top, Height = 36, Padding = new Padding(3) };
        private readonly TextBox _inputTextBox = new TextBox { Dock = DockStyle.Top };
        private readonly Button _okButton;

        /// <param name="inputRequired">OK is only possible once some text has been entered.</param>
        public SingleLineTextInputForm(bool inputRequired)
        {
            _inputRequired = inputRequired;
            Text = "Enter Text";
            ClientSize = new Size(360, 110);
            MinimumSize = new Size(180, 150);
            MaximizeBox = false;
            // The text box is added before the label, so the label docks topmost and the text box
            // sits beneath it.
            Controls.Add(_inputTextBox);
            Controls.Add(_promptLabel);
            _okButton = DialogButtons.Add(this, true);
            _inputTextBox.TextChanged += (sender, e) => UpdateOkButton();
        }

        public void Init(string prompt, string caption, string initialText)
        {
            _promptLabel.Text = prompt;
            Text = caption;
            _inputTextBox.Text = initialText ?? string.Empty;
            // Selects the starting text so typing replaces it.
            _inputTextBox.SelectAll();
            // Needed here because setting Text to the value it already has, such as an empty
            // start, raises no TextChanged.
            UpdateOkButton();
        }

        /// <summary>The text entered; nothing when the dialog was cancelled.</summary>
        public string GetInputText()
        {
            return DialogResult == DialogResult.Cancel ? null : _inputTextBox.Text.Trim();
        }

        private void UpdateOkButton()
        {
            _okButton.Enabled = !_inputRequired || _inputTextBox.Text.Trim().Length > 0;
        }
    }
}
