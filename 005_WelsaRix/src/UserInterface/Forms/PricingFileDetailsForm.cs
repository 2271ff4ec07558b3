/*
 * Builds a three-row dialog for the manufacturer name, the manufacturer ID and whether prices
 * contain decimal points. The text values are returned trimmed. Init presets the decimal box from
 * the file type, and the user can still change it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    /// Asks for what a CSV or DBF pricing file does not say itself: its manufacturer and whether its prices have decimal points.
    /// </summary>
    internal class PricingFileDetailsForm : Form
    {
        private readonly TextBox _manufacturerNameTextBox = new TextBox();
        private readonly TextBox _manufacturerIdTextBox = new TextBox();
        private readonly CheckBox _pricesAreDecimalsCheckBox = new CheckBox { Text = "Prices contain decimal points (pounds rather than pence)", AutoSize = true };

        public string ManufacturerName => _manufacturerNameTextBox.Text.Trim();
        public string ManufacturerId => _manufacturerIdTextBox.Text.Trim();
        public bool PricesAreDecimals => _pricesAreDecimalsCheckBox.Checked;

        public PricingFileDetailsForm()
        {
            Text = "Pricing File Details";
            var fields = DialogLayout.Fields(3);
            DialogLayout.AddField(fields, "Manufacturer Name:", _manufacturerNameTextBox);
            DialogLayout.AddField(fields, "Manufacturer ID:", _manufacturerIdTextBox);
            DialogLayout.AddField(fields, "", _pricesAreDecimalsCheckBox);
            DialogLayout.Arrange(this, fields, new Size(480, 150));
        }

        /// <summary>
        /// A CSV file starts with the decimal box ticked; any other file starts with it cleared.
        /// </summary>
        public void Init(bool isCsvFile)
        {
            _pricesAreDecimalsCheckBox.Checked = isCsvFile;
        }
    }
}
