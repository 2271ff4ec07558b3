/*
 * Builds a seven-row DialogLayout form for a manufacturer's appliance file, an optional pricing
 * file, the manufacturer's name and ID, and whether prices contain decimals. Init can prefill the
 * paths and the decimal flag before the form is shown. The public properties return the trimmed
 * text of each box. Closing with OK is refused while the appliance path names no existing file.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    /// Chooses a manufacturer's appliance (.app) file and, optionally, the pricing file of its appliances with its details.
    /// </summary>
    internal class AddAppliancesFileSelectionForm : Form
    {
        private readonly TextBox _appliancesFileTextBox = new TextBox();
        private readonly TextBox _pricingFileTextBox = new TextBox();
        private readonly TextBox _manufacturerNameTextBox = new TextBox();
        private readonly TextBox _manufacturerIdTextBox = new TextBox();
        private readonly CheckBox _pricesAreDecimalsCheckBox = new CheckBox { Text = "Prices contain decimal points", AutoSize = true };

        public string AppliancesFilePath => _appliancesFileTextBox.Text.Trim();
        public string AppliancePricingFilePath => _pricingFileTextBox.Text.Trim();
        public string ManufacturerName => _manufacturerNameTextBox.Text.Trim();
        public string ManufacturerId => _manufacturerIdTextBox.Text.Trim();
        public bool PricesAreDecimals => _pricesAreDecimalsCheckBox.Checked;

        public AddAppliancesFileSelectionForm()
        {
            Text = "Add Manufacturer's Appliances";
            // Seven rows, one for each AddField call below; each browse button takes its own row,
            // with an empty label, under the box it fills.
            var fields = DialogLayout.Fields(7);
            DialogLayout.AddField(fields, "Appliances File:", _appliancesFileTextBox);
            DialogLayout.AddField(fields, "", BrowseButton(_appliancesFileTextBox, "ArtiCAD Appliance Files|*.app|All files (*.*)|*.*"));
            DialogLayout.AddField(fields, "Pricing File (optional):", _pricingFileTextBox);
            DialogLayout.AddField(fields, "", BrowseButton(_pricingFileTextBox, "Pricing Files|*.xml;*.csv;*.dbf|All files (*.*)|*.*"));
            DialogLayout.AddField(fields, "Manufacturer Name:", _manufacturerNameTextBox);
            DialogLayout.AddField(fields, "Manufacturer ID:", _manufacturerIdTextBox);
            DialogLayout.AddField(fields, "", _pricesAreDecimalsCheckBox);
            DialogLayout.Arrange(this, fields, new Size(560, 260));
            // Only an OK close is checked, and only the appliance file; the pricing file may be
            // left blank. Setting e.Cancel keeps the dialog open so the path can be corrected.
            FormClosing += (sender, e) =>
            {
                // Uses the trimmed path, the same value the caller reads from AppliancesFilePath.
                if (DialogResult != DialogResult.OK || File.Exists(AppliancesFilePath)) return;
                MessageBox.Show("Appliances file \"" + AppliancesFilePath + "\" does not exist!", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            };
        }

        public void Init(string appliancesFilePath, string appliancePricingFilePath, bool pricesAreDecimals)
        {
            // Null paths become empty boxes.
            _appliancesFileTextBox.Text = appliancesFilePath ?? "";
            _pricingFileTextBox.Text = appliancePricingFilePath ?? "";
            _pricesAreDecimalsCheckBox.Checked = pricesAreDecimals;
        }

        /// <summary>
        /// Each button captures its own target box and filter. The open dialog starts from the
        /// box's current text and writes back only when the user confirms a file that exists.
        /// </summary>
        private static Button BrowseButton(TextBox target, string filter)
        {
            var button = new Button { Text = "Browse...", Dock = DockStyle.Left };
            button.Click += (sender, e) =>
            {
                using (var dialog = new OpenFileDialog { Filter = filter, CheckFileExists = true, FileName = target.Text })
                    if (dialog.ShowDialog() == DialogResult.OK)
                        target.Text = dialog.FileName;
            };
            return button;
        }
    }
}
