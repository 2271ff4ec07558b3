/*
 * Lets the user edit a list of pricing factor groups in a grid and save them, closing with OK only
 * once a save has succeeded. Init fills the grid from the file, or with a single "Default" group
 * when there is no file yet. OK saves to the current path and asks for one only when there is
 * none, while Save As always asks. Either way, SaveFile first reads and checks every row through
 * GetPricingFactorSets, which reports all the bad cells in one message. Any error, whether from
 * checking or from writing, leaves the form open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CatalogueBasedPricing.Pricing;

namespace CatalogueBasedPricing.UserInterface.Forms
{
    /// <summary>
    /// Edits the pricing factor groups of a pricing factors file: a name, a retail multiplier and a discount each.
    /// OK saves the file (asking where when it has no path yet).
    /// </summary>
    public class PricingFactorsEditorForm : Form
    {
        /// <summary>
        /// AllowUserToAddRows keeps an empty new-row placeholder at the bottom, which
        /// GetPricingFactorSets has to skip.
        /// </summary>
        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            AllowUserToAddRows = true, AllowUserToDeleteRows = true
        };
        private readonly Label _pathLabel = new Label { Dock = DockStyle.Top, Height = 22 };
        private readonly Button _okButton = new Button { Text = "OK", Name = "OkButton" };
        private readonly Button _saveAsButton = new Button { Text = "Save As...", Name = "SaveAsButton" };
        /// <summary>
        /// Its DialogResult closes the dialog without a click handler, so Cancel never saves
        /// anything.
        /// </summary>
        private readonly Button _cancelButton = new Button { Text = "Cancel", Name = "CancelButton", DialogResult = DialogResult.Cancel };

        /// <summary>
        /// The pricing factors file edited, and saved when the form closes with OK.
        /// </summary>
        public string LastPricingFactorsFilePath { get; private set; }

        public PricingFactorsEditorForm()
        {
            Text = "Pricing Factors";
            Size = new System.Drawing.Size(560, 360);
            StartPosition = FormStartPosition.CenterParent;
            _grid.Columns.Add("Name", "Name");
            _grid.Columns.Add("RetailMultiplier", "Retail multiplier");
            _grid.Columns.Add("DiscountPercent", "Discount %");

            // With right-to-left flow the first control added sits rightmost, so the buttons read
            // Save As, OK, Cancel from left to right.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.AddRange(new Control[] { _cancelButton, _okButton, _saveAsButton });
            // The grid is added first so that its Fill docking takes only the space the label and
            // button panel leave.
            Controls.Add(_grid);
            Controls.Add(_pathLabel);
            Controls.Add(buttons);
            AcceptButton = _okButton;
            CancelButton = _cancelButton;

            _okButton.Click += (sender, args) =>
            {
                // The condition short-circuits, so the save dialog appears only when there is no
                // path yet. DialogResult is set, and the form closes, only after both choosing and
                // saving succeed.
                if ((LastPricingFactorsFilePath != null || ChooseFilePath()) && SaveFile())
                    DialogResult = DialogResult.OK;
            };
            _saveAsButton.Click += (sender, args) =>
            {
                // A chosen path is kept even if the save then fails, so a later OK writes there
                // without asking again.
                if (ChooseFilePath() && SaveFile())
                    DialogResult = DialogResult.OK;
            };
        }

        /// <summary>
        /// Shows the groups of the file; a file that does not exist yet starts with one group, "Default", that changes nothing.
        /// </summary>
        public void Init(string pricingFactorsFilePath)
        {
            LastPricingFactorsFilePath = pricingFactorsFilePath;
            // Showing the path lets the user see which file OK will write.
            _pathLabel.Text = pricingFactorsFilePath ?? "(new file)";
            // A path that is null, empty or not yet on disk gets a single "Default" group so there
            // is something to edit.
            var sets = !string.IsNullOrEmpty(pricingFactorsFilePath) && File.Exists(pricingFactorsFilePath)
                ? PricingFactorSet.Load(pricingFactorsFilePath)
                : new List<PricingFactorSet> { new PricingFactorSet { Name = "Default" } };
            // Clearing first means that calling Init again replaces the rows instead of adding to
            // them.
            _grid.Rows.Clear();
            // Values are written with the invariant culture so GetPricingFactorSets reads them
            // back the same way on any system. For example, 1.5 shows as "1.5" and not as "1,5".
            foreach (var set in sets)
                _grid.Rows.Add(set.Name, set.RetailMultiplier.ToString(CultureInfo.InvariantCulture), set.DiscountPercent.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The groups as edited; null, after telling the user, when a value can't be read.
        /// </summary>
        public List<PricingFactorSet> GetPricingFactorSets()
        {
            var sets = new List<PricingFactorSet>();
            var errors = new List<string>();
            foreach (DataGridViewRow row in _grid.Rows)
            {
                // This skips the placeholder row that AllowUserToAddRows keeps at the bottom.
                if (row.IsNewRow)
                    continue;
                // An empty cell gives an empty name, and a name made only of spaces trims down to
                // empty, so both are reported.
                var name = Convert.ToString(row.Cells[0].Value)?.Trim() ?? "";
                if (name.Length == 0)
                    errors.Add($"Row {row.Index + 1} has no name.");
                // NumberStyles.Float accepts a sign, a decimal point and an exponent but no
                // thousands separator. "2e0" parses as 2, while "1,5" fails. A multiplier of 0 is
                // allowed.
                if (!double.TryParse(Convert.ToString(row.Cells[1].Value), NumberStyles.Float, CultureInfo.InvariantCulture, out var multiplier) || multiplier < 0)
                    errors.Add($"Row {row.Index + 1}: the retail multiplier must be a number of 0 or more.");
                // Both limits are inclusive: "100" passes and "100.5" fails.
                if (!double.TryParse(Convert.ToString(row.Cells[2].Value), NumberStyles.Float, CultureInfo.InvariantCulture, out var discount) || discount < 0 || discount > 100)
                    errors.Add($"Row {row.Index + 1}: the discount must be a percentage from 0 to 100.");
                // The set is added even when its row has errors, but the whole list is thrown away
                // below whenever any error was found.
                sets.Add(new PricingFactorSet { Name = name, RetailMultiplier = multiplier, DiscountPercent = discount });
            }

            // Every bad row is collected before anything is shown, so the user sees all the
            // problems in one message.
            if (errors.Count == 0)
                return sets;
            MessageBox.Show(this, string.Join(Environment.NewLine, errors), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return null;
        }

        private bool ChooseFilePath()
        {
            // The dialog opens on the current path when there is one.
            using (var dialog = new SaveFileDialog { Filter = "Pricing factors files (*.PricingFactors)|*.PricingFactors", FileName = LastPricingFactorsFilePath ?? "" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                // The path is stored before saving, so SaveFile writes to the file that was just
                // chosen.
                LastPricingFactorsFilePath = dialog.FileName;
                _pathLabel.Text = dialog.FileName;
                return true;
            }
        }

        private bool SaveFile()
        {
            // A null result has already been reported to the user, so it only stops the save here.
            var sets = GetPricingFactorSets();
            if (sets == null)
                return false;
            // Any exception from writing is shown and turns into false, so the form stays open for
            // another try.
            try
            {
                PricingFactorSet.Save(LastPricingFactorsFilePath, sets);
                return true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, $"Could not save \"{LastPricingFactorsFilePath}\": {exception.Message}", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
    }
}
