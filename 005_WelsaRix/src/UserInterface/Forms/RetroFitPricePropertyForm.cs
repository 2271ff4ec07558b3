/*
 * Builds a dialog for choosing a codes file and whether spaces in codes are ignored. The work runs
 * while the form is closing with OK. The file must exist, and then RetroFitPricePropertyManager
 * processes it against the records that have a price record. Any report lines are shown afterwards
 * in an InfoBoxForm.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GeneralUserInterfaceComponents.Forms;
using WelsaRix.ProjectData;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    /// Adds the price property (the index of each unit's pricing record) to the lines of an existing codes file.
    /// </summary>
    internal class RetroFitPricePropertyForm : Form
    {
        private readonly TextBox _codesFileTextBox = new TextBox();
        private readonly CheckBox _ignoreSpacesCheckBox = new CheckBox { Text = "Ignore spaces in codes", AutoSize = true };
        private ProjectDatabaseRecord[] _records = new ProjectDatabaseRecord[0];

        public RetroFitPricePropertyForm()
        {
            Text = "Retro-fit Price Property";
            var fields = DialogLayout.Fields(3);
            DialogLayout.AddField(fields, "Codes File:", _codesFileTextBox);
            // AddField returns the button, so docking it Left here overrides the Fill that
            // AddField just set.
            var browseButton = DialogLayout.AddField(fields, "", new Button { Text = "Browse..." });
            browseButton.Dock = DockStyle.Left;
            browseButton.Click += (sender, e) =>
            {
                using (var dialog = new OpenFileDialog { Filter = "Codes Files|*.BuCode;*.WuCode|All files (*.*)|*.*", CheckFileExists = true })
                    if (dialog.ShowDialog() == DialogResult.OK)
                        _codesFileTextBox.Text = dialog.FileName;
            };
            DialogLayout.AddField(fields, "", _ignoreSpacesCheckBox);
            DialogLayout.Arrange(this, fields, new Size(520, 140));
            FormClosing += OnFormClosing;
        }

        public void Init(ProjectDatabaseRecord[] records)
        {
            // Records without a price record are dropped. If Init is never called, the manager
            // gets an empty array.
            _records = records.Where(r => r.PriceRecord != null).ToArray();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel closes without touching the codes file.
            if (DialogResult != DialogResult.OK) return;
            var codesFilePath = _codesFileTextBox.Text.Trim();
            if (!File.Exists(codesFilePath))
            {
                MessageBox.Show("Codes file \"" + codesFilePath + "\" does not exist!", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }
            var report = new List<string>();
            // The same report list goes to both the constructor and Process, so lines from either
            // appear in one report.
            var manager = new RetroFitPricePropertyManager(_records, codesFilePath, _ignoreSpacesCheckBox.Checked, report);
            var processed = manager.Process(report);
            // An empty report shows nothing. The title depends on whether Process returned true.
            // Once processing has started, the dialog closes whether or not there were issues.
            if (report.Any())
                InfoBoxForm.DisplayText(report, processed ? "Price Property Added, With Issues" : "Price Property Not Added", true);
        }
    }
}
