/*
 * Builds a three-row dialog: an appliance file combo, a list of that file's appliances, and a
 * checked list of alternative groups. Changing the file selection refills the appliance list from
 * the definitions that Init stored. Init must run before the form is shown, because that is where
 * the file list is filled and _applianceDefinitions is set. The Selected properties hand back the
 * chosen items as plain objects. An OK close is refused until an appliance is selected.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelsaRix.Appliances;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    /// Chooses a unit's appliance in a friendlier way: the appliance file, the appliance in it, and the groups of
    /// appliances that may be chosen instead.
    /// </summary>
    internal class AppliancePropertyConfigurationForm : Form
    {
        private readonly ComboBox _fileComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ListBox _appliancesListBox = new ListBox { IntegralHeight = false };
        private readonly CheckedListBox _groupsListBox = new CheckedListBox { CheckOnClick = true, IntegralHeight = false };
        private AllApplianceDefinitions _applianceDefinitions;

        public object SelectedFile => _fileComboBox.SelectedItem;
        public object SelectedAppliance => _appliancesListBox.SelectedItem;
        public object[] SelectedGroups => _groupsListBox.CheckedItems.Cast<object>().ToArray();

        public AppliancePropertyConfigurationForm()
        {
            Text = "Configure Appliance";
            var fields = DialogLayout.Fields(3);
            DialogLayout.AddField(fields, "Appliance File:", _fileComboBox);
            DialogLayout.AddField(fields, "Appliance:", _appliancesListBox);
            DialogLayout.AddField(fields, "Alternative Groups:", _groupsListBox);
            // DialogLayout.Fields adds no row styles, so these three map in order to the file,
            // appliance and group rows. The combo keeps its natural height, and the two lists
            // share the rest in a 60:40 split.
            fields.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            fields.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
            fields.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
            _fileComboBox.SelectedIndexChanged += (sender, e) => ListAppliancesOfFile();
            DialogLayout.Arrange(this, fields, new Size(560, 480));
        }

        /// <summary>
        /// groupSelection: 0 ticks the default groups; otherwise the selected appliance's own group is ticked as well.
        /// </summary>
        public void Init(AllApplianceDefinitions applianceDefinitions, string currentFileName, ApplianceDefinition selectedApplianceDefinition,
            string selectedApplianceGroupId, int groupSelection, object[] applianceGroupDefinitions, object[] defaultGroupRecordDefinitions)
        {
            // Must be assigned before the file selection below, because that selection raises
            // SelectedIndexChanged and ListAppliancesOfFile reads this field.
            _applianceDefinitions = applianceDefinitions;
            _fileComboBox.Items.Clear();
            _fileComboBox.Items.AddRange(applianceDefinitions.GetAvailableFileObjects());
            var fileObject = applianceDefinitions.GetFileObjectForInternalName(currentFileName);
            // When the current file name is not found, the first file is chosen. If there are no
            // files at all, nothing is selected and the appliance list stays empty.
            if (fileObject != null) _fileComboBox.SelectedItem = fileObject;
            else if (_fileComboBox.Items.Count > 0) _fileComboBox.SelectedIndex = 0;
            // Placed after the file selection, because only then does the appliance list hold that
            // file's appliances.
            if (selectedApplianceDefinition != null) _appliancesListBox.SelectedItem = selectedApplianceDefinition;

            _groupsListBox.Items.Clear();
            foreach (var group in applianceGroupDefinitions)
            {
                // With groupSelection 0, only the default groups are ticked. With any other value,
                // the group whose GroupId equals selectedApplianceGroupId is ticked too. An item
                // that is not an ApplianceGroupDefinition yields a null id, which matches only
                // when selectedApplianceGroupId is null.
                var isDefault = defaultGroupRecordDefinitions.Contains(group) ||
                                groupSelection != 0 && (group as ApplianceGroupDefinition)?.GroupId == selectedApplianceGroupId;
                _groupsListBox.Items.Add(group, isDefault);
            }
        }

        private void ListAppliancesOfFile()
        {
            // The file name is null when the selected item is not an ApplianceFileUiObject.
            var fileName = (_fileComboBox.SelectedItem as ApplianceFileUiObject)?.FileName;
            _appliancesListBox.Items.Clear();
            _appliancesListBox.Items.AddRange(_applianceDefinitions.GetApplianceDefinitionObjects(fileName));
        }

        /// <summary>
        /// e.Cancel is set before the base call, so FormClosing subscribers already see the close
        /// as cancelled.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && _appliancesListBox.SelectedItem == null)
            {
                MessageBox.Show("Select an appliance first.", "No Appliance Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }
    }
}
