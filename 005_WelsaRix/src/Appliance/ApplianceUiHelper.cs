/*
 * Connects the form's appliance controls to the appliance data of the selected project records.
 * Appliance definitions are loaded from the file in the settings, and from each file listed in an
 * APPL.COD beside it. Group definitions are loaded from their own file.
 * SetupApplianceUserInterfaceSettings builds one settings entry per appliance index from the
 * selected records. Selecting an index copies that entry into the controls, edits in the controls
 * are written back into the entry, and UpdateRecordApplianceDefinitionAsPerControls applies the
 * entries to a record. Form handlers are detached while controls are filled from code so they
 * don't treat those fills as user edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CatalogueBasedPricing.DataEncryption;
using WelsaRix.Appliances;
using WelsaRix.ProjectData;
using WelsaRix.Properties;
using WelsaRix.UnitProperties;
using WelsaRix.Units;
using WelsaRix.UserInterface.Forms;
using GeneralUserInterfaceComponents.Forms;

namespace WelsaRix.UserInterface.ControlHelpers
{
    /// <summary>
    /// Holds no appliance data of its own beyond the loaded definitions and the per-index settings
    /// list, so every other value it works with is read from the form or from the controls at call
    /// time.
    /// </summary>
    internal class ApplianceUiHelper
    {
        /// <summary>
        /// Owning form; supplies the selected records, original unit definitions, the event
        /// handlers that are detached and reattached here, and the preview refresh called after
        /// each edit.
        /// </summary>
        private readonly WelsaRixForm _welsaRixForm;
        private readonly ToolTip _toolTip;
        /// <summary>
        /// Read only in ConfigureApplianceProperty, where its selected item is taken as the
        /// UnitDefinition whose original appliance values serve as dialog defaults.
        /// </summary>
        private readonly ComboBox _ttypeComboBox;
        private readonly ComboBox _applianceIndexComboBox;
        private readonly Label _applianceLevelLabel;
        private readonly PictureBox _applianceLockedPictureBox;
        private readonly PictureBox _applianceMustHaveValuePictureBox;
        private readonly PictureBox _applianceHiddenPictureBox;
        private readonly ComboBox _applianceFileComboBox;
        private readonly ComboBox _appliancesComboBox;
        private readonly ComboBox _applianceGroupsComboBox;
        private readonly Button _appliancesConfigureButton;
        private readonly TableLayoutPanel _appliancesTableLayoutPanel;
        /// <summary>
        /// One entry per appliance index, looked up by the index combo box's SelectedIndex. Its
        /// count and order must therefore match the "n of m" items in that combo box. It is rebuilt
        /// by SetupApplianceUserInterfaceSettings or ResetApplianceUiSettings.
        /// </summary>
        private readonly List<AppliancePropertyUserInterfaceSettings> _allAppliancePropertyUserInterfaceSettings = new List<AppliancePropertyUserInterfaceSettings>();

        /// <summary>
        /// Starts empty, so lookups and ApplianceSystemFilesPresent work before LoadSystemFiles has
        /// found any file.
        /// </summary>
        public AllApplianceDefinitions ApplianceDefinitions { get; private set; } = new AllApplianceDefinitions();
        public ApplianceGroupDefinition[] ApplianceGroupDefinitions { get; private set; } = new ApplianceGroupDefinition[0];

        /// <summary>
        /// True only when at least one definition is returned for a null file argument and at least
        /// one group definition is loaded; either file missing from disk leaves this false.
        /// </summary>
        public bool ApplianceSystemFilesPresent => ApplianceDefinitions.GetApplianceDefinitionObjects(null).Any() && ApplianceGroupDefinitions.Any();
        /// <summary>
        /// The file combo box holds ApplianceFileUiObject items and generic option entries; a file
        /// object yields its FileName, a plain string item is used as is, and anything else gives
        /// null.
        /// </summary>
        private string CurrentApplianceFileName => (_applianceFileComboBox.SelectedItem as ApplianceFileUiObject)?.FileName ?? _applianceFileComboBox.SelectedItem as string;
        /// <summary>
        /// Computed again on every access from the file combo box's current selection, so it
        /// changes as soon as that selection does.
        /// </summary>
        private ApplianceDefinition[] CurrentApplianceDefinitions => ApplianceDefinitions.GetApplianceDefinitions(CurrentApplianceFileName);

        /// <summary>
        /// Only stores the controls; nothing is filled until InitialiseApplianceControls,
        /// InitToolTips and InitPropertyAttributeControls are called.
        /// </summary>
        public ApplianceUiHelper(WelsaRixForm welsaRixForm, ToolTip toolTip, ComboBox ttypeComboBox, ComboBox applianceIndexComboBox, PictureBox applianceLockedPictureBox, PictureBox applianceMustHaveValuePictureBox, PictureBox applianceHiddenPictureBox, Label applianceLevelLabel, ComboBox applianceFileComboBox, ComboBox appliancesComboBox, ComboBox applianceGroupsComboBox, Button appliancesConfigureButton, TableLayoutPanel appliancesTableLayoutPanel)
        {
            _welsaRixForm = welsaRixForm;
            _toolTip = toolTip;
            _ttypeComboBox = ttypeComboBox;
            _applianceIndexComboBox = applianceIndexComboBox;
            _applianceLevelLabel = applianceLevelLabel;
            _applianceLockedPictureBox = applianceLockedPictureBox;
            _applianceMustHaveValuePictureBox = applianceMustHaveValuePictureBox;
            _applianceHiddenPictureBox = applianceHiddenPictureBox;

            _applianceFileComboBox = applianceFileComboBox;
            _appliancesComboBox = appliancesComboBox;
            _applianceGroupsComboBox = applianceGroupsComboBox;
            _appliancesConfigureButton = appliancesConfigureButton;
            _appliancesTableLayoutPanel = appliancesTableLayoutPanel;
        }

        /// <summary>
        /// Puts every appliance control into its empty state. For each combo box the form's handler
        /// is removed before the items change and added back afterwards, so clearing and
        /// reselecting from code does not reach the form. Removing a handler that is not attached
        /// does nothing, so repeated calls never subscribe twice.
        /// </summary>
        public void InitialiseApplianceControls()
        {
            _applianceFileComboBox.SelectedIndexChanged -= _welsaRixForm.ApplianceFileComboBox_SelectedIndexChanged;
            _applianceFileComboBox.Items.Clear();
            // The null option is added first so that SelectedIndex 0 below selects "none" for the
            // file.
            _applianceFileComboBox.Items.Add(GenericOptions.NullOption);
            _applianceFileComboBox.Items.Add(GenericOptions.NoChangeOption);
            // File objects come from the definitions loaded at the time of the call, so this
            // method must run again after loading or adding definitions for new files to appear.
            _applianceFileComboBox.Items.AddRange(ApplianceDefinitions.GetAvailableFileObjects());
            _applianceFileComboBox.SelectedIndex = 0;
            _applianceFileComboBox.SelectedIndexChanged += _welsaRixForm.ApplianceFileComboBox_SelectedIndexChanged;

            _applianceIndexComboBox.SelectedIndexChanged -= _welsaRixForm.ApplianceIndexComboBox_SelectedIndexChanged;
            _applianceIndexComboBox.Items.Clear();
            // With only the null option present, the other methods treat the index combo box as
            // having no appliance index and skip all edits.
            _applianceIndexComboBox.Items.Add(GenericOptions.NullOption);
            _applianceIndexComboBox.SelectedIndex = 0;
            _applianceIndexComboBox.SelectedIndexChanged += _welsaRixForm.ApplianceIndexComboBox_SelectedIndexChanged;

            _appliancesComboBox.TextChanged -= _welsaRixForm.ApplianceControlChangedNeedingUpdatePreview;
            _appliancesComboBox.Items.Clear();
            _appliancesComboBox.Items.Add(GenericOptions.NoChangeOption);
            _appliancesComboBox.Items.Add(GenericOptions.NullOption);
            // The text is cleared instead of selecting an item, so no appliance and no generic
            // option is shown.
            _appliancesComboBox.Text = "";
            _appliancesComboBox.TextChanged += _welsaRixForm.ApplianceControlChangedNeedingUpdatePreview;

            _applianceGroupsComboBox.TextChanged -= _welsaRixForm.ApplianceControlChangedNeedingUpdatePreview;
            _applianceGroupsComboBox.Items.Clear();
            _applianceGroupsComboBox.Text = "";
            _applianceGroupsComboBox.TextChanged += _welsaRixForm.ApplianceControlChangedNeedingUpdatePreview;

            // Stays disabled until ApplianceIndexComboBoxSelectedIndexChanged sees a real
            // appliance index.
            _appliancesTableLayoutPanel.Enabled = false;
        }

        public void InitToolTips()
        {
            _toolTip.SetToolTip(_applianceIndexComboBox, "Select which instance of the appliance properties to edit");
            _toolTip.SetToolTip(_applianceFileComboBox, "Select which appliance manufacturer/file the appliance should come from (or \"omit\" to leave that choice to the user).");
            _toolTip.SetToolTip(_appliancesComboBox, "Select an appliance for the selected units.");
            _toolTip.SetToolTip(_applianceGroupsComboBox, "Select which alternative groups can be chosen for the selected units.");
            _toolTip.SetToolTip(_appliancesConfigureButton, "Press to configure the appliance definition in a more user-friendly way.");
        }

        /// <summary>
        /// Each attribute control keeps its PropertyAttributeImageManager in Tag;
        /// UpdateCurrentApplianceControls and AppliancePropertyAttributeChanged find the manager
        /// through that Tag, and every manager reports changes to
        /// AppliancePropertyAttributeChanged.
        /// </summary>
        public void InitPropertyAttributeControls()
        {
            _applianceLevelLabel.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.Level, _applianceLevelLabel, _toolTip, "Appliance", AppliancePropertyAttributeChanged);
            _applianceLockedPictureBox.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.Locked, _applianceLockedPictureBox, _toolTip, "Appliance", AppliancePropertyAttributeChanged);
            _applianceMustHaveValuePictureBox.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.MustHaveValue, _applianceMustHaveValuePictureBox, _toolTip, "Appliance", AppliancePropertyAttributeChanged);
            _applianceHiddenPictureBox.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.Hidden, _applianceHiddenPictureBox, _toolTip, "Appliance", AppliancePropertyAttributeChanged);
        }

        /// <summary>
        /// Each property is replaced only when its file exists. A missing file keeps the previous
        /// value, which is empty on first use.
        /// </summary>
        public void LoadSystemFiles()
        {
            // If there was an error last time, perhaps it can't find the most recent file(s)? Make sure it still exists:
            if (File.Exists(Settings.Default.LastApplianceDefinitionsFile)) ApplianceDefinitions = LoadApplianceDefinitions(Settings.Default.LastApplianceDefinitionsFile);
            // Groups load independently of the appliance definitions, so one can succeed while the
            // other is absent.
            if (File.Exists(Settings.Default.LastApplianceGroupsFile)) ApplianceGroupDefinitions = LoadApplianceGroupDefinitions(Settings.Default.LastApplianceGroupsFile);
        }

        /// <summary>
        /// Builds the full definition set in two stages. First the given file is read as UTF-8 and
        /// split on Environment.NewLine with empty lines kept, and its definitions are registered
        /// with a null manufacturer and file. Then each line of APPL.COD in the same folder names a
        /// manufacturer, a relative file and an optional key. Problems are collected instead of
        /// stopping the load, and they are shown together once every line has been tried.
        /// </summary>
        private static AllApplianceDefinitions LoadApplianceDefinitions(string defaultFilePath)
        {
            var result = new AllApplianceDefinitions();
            // Collects messages for files that are missing or fail to decrypt, so one bad line
            // does not stop the others from loading.
            var lineToRecallIfAnErrorOccurs = new List<string>();

            string text = File.ReadAllText(defaultFilePath, System.Text.Encoding.UTF8);
            string[] splitData = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            if (splitData.Any())
            {
                ApplianceDefinition[] definitions = ApplianceDefinitionsProcessor.ProcessData(splitData);
                result.AddApplianceDefinitions(null, null, definitions);
            }

            var directoryPath = Path.GetDirectoryName(defaultFilePath);
            // Without a directory APPL.COD cannot be located, so only the main file's definitions
            // are returned.
            if (directoryPath == null) return result;

            var applCodPath = Path.Combine(directoryPath, "APPL.COD");
            if (!File.Exists(applCodPath)) return result;

            var applCodLines = File.ReadLines(applCodPath);
            foreach (var line in applCodLines)
            {
                // Empty pieces are dropped, so "Brand,,list.txt" yields two pieces just like
                // "Brand,list.txt". Lines with fewer than two pieces are skipped without a
                // message.
                var pieces = line.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                if (pieces.Length < 2) continue;

                var manufacturerName = pieces[0];
                var applianceDefinitionsPathRelative = pieces[1];
                // The relative path is resolved against APPL.COD's folder; for example
                // "Brand,sub/list.txt" reads sub/list.txt beside APPL.COD.
                var applianceDefinitionsPath = Path.Combine(directoryPath, applianceDefinitionsPathRelative);
                if (!File.Exists(applianceDefinitionsPath))
                {
                    lineToRecallIfAnErrorOccurs.Add("Appliance file \"" + applianceDefinitionsPath + "\" referenced in appl.cod does not exist.");
                    continue;
                }

                // A third piece switches reading from plain lines to FileEncryptionProcessor; with
                // only two pieces the file is read as plain text.
                var encKey = pieces.Length < 3 ? null : pieces[2];
                var encryptionErrors = new List<string>();

                // splitData is reused here, so the main file's lines are no longer available after
                // the first APPL.COD entry.
                if (encKey == null) splitData = File.ReadAllLines(applianceDefinitionsPath);
                else splitData = FileEncryptionProcessor.ReadAndDecryptTextFileLines(applianceDefinitionsPath, encKey, encryptionErrors);

                lineToRecallIfAnErrorOccurs.AddRange(encryptionErrors);
                // A file with any decryption error, or with no lines, adds nothing, but its
                // messages are still kept for the summary.
                if (encryptionErrors.Any() || !splitData.Any()) continue;

                var applianceDefinitions = ApplianceDefinitionsProcessor.ProcessData(splitData);
                // The file is registered under its name without folder or extension;
                // "sub/list.txt" becomes "list", alongside the manufacturer from the first piece.
                var filePath = Path.GetFileNameWithoutExtension(pieces[1]);
                result.AddApplianceDefinitions(manufacturerName, filePath, applianceDefinitions);
            }

            // Displayed once, after all APPL.COD lines have been processed. The early returns
            // above happen before any message can be collected, so no message is lost.
            if (lineToRecallIfAnErrorOccurs.Any()) InfoBoxForm.DisplayText(lineToRecallIfAnErrorOccurs, "Issues with Appliance Files", true);
            return result;
        }

        /// <summary>
        /// Adds definitions supplied as text, with fileName used as both the manufacturer and file
        /// arguments. It then rebuilds the controls so the new file is listed. That rebuild also
        /// resets the index combo box to the null option and disables the panel, so the current
        /// appliance selection is lost.
        /// </summary>
        public void AddExtraApplianceDefinitions(string fileName, string definitionsText)
        {
            string[] splitData = definitionsText.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            if (!splitData.Any()) return;

            ApplianceDefinition[] applianceDefinitions = ApplianceDefinitionsProcessor.ProcessData(splitData);
            ApplianceDefinitions.AddExtraApplianceDefinitions(fileName, fileName, applianceDefinitions);
            InitialiseApplianceControls();
        }

        /// <summary>
        /// Unlike the definitions loader, this one drops blank lines before parsing. A file holding
        /// only line breaks therefore gives an empty array instead of reaching the processor.
        /// </summary>
        private static ApplianceGroupDefinition[] LoadApplianceGroupDefinitions(string filePath)
        {
            string strGroupCodechecker = File.ReadAllText(filePath);
            string[] splitDataGroupCodechecker = strGroupCodechecker.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            if (!splitDataGroupCodechecker.Any()) return new ApplianceGroupDefinition[0];
            return ApplianceGroupDefinitionsProcessor.ProcessData(splitDataGroupCodechecker);
        }

        /// <summary>
        /// Builds one settings entry per appliance index for the current multi-record selection.
        /// The principal record is the first selected record whose original unit definition has the
        /// most appliance definitions; counts 2, 3, 3 pick the second record with a maximum of 3.
        /// At each index, a value shared by all selected records is shown as is, and values that
        /// differ become the no-change option, so applying leaves each record's own value in place.
        /// </summary>
        public void SetupApplianceUserInterfaceSettings()
        {
            // Which selected record has the most entries?
            var maxApplianceCount = 0;
            // Records with no original unit definition are skipped. Because the comparison is
            // strict, a later record with an equal count never replaces an earlier one.
            ProjectDatabaseRecord principalSelectedRecord = null;
            foreach (var record in _welsaRixForm.CurrentlySelectedRecords)
            {
                var uDef = _welsaRixForm.GetOriginalUnitdefinition(record);
                if (uDef == null) continue;
                var applianceCount = uDef.AppliancePropertyDefinitions.Length;
                if (applianceCount <= maxApplianceCount) continue;
                maxApplianceCount = applianceCount;
                principalSelectedRecord = record;
            }

            // Cleared before the early return, so with nothing to show the list is empty and the
            // index combo box is back to its null option.
            _allAppliancePropertyUserInterfaceSettings.Clear();

            if (maxApplianceCount == 0 || principalSelectedRecord == null)
            {
                InitialiseApplianceControls();
                return;
            }

            // Kept so the user stays on the same appliance number after the items are rebuilt.
            int storedApplianceIndex = _applianceIndexComboBox.SelectedIndex;

            _applianceIndexComboBox.Items.Clear();
            // Labels are one-based; a maximum of 3 gives "1 of 3", "2 of 3" and "3 of 3", matching
            // settings indices 0 to 2.
            for (int n = 0; n < maxApplianceCount; n++) _applianceIndexComboBox.Items.Add($"{n + 1} of {maxApplianceCount}");

            while (principalSelectedRecord.AppliancePropertyDefinitions.Count <= maxApplianceCount) principalSelectedRecord.AppliancePropertyDefinitions.Add(new AppliancePropertyDefinition());

            // Loop through each appliance index
            for (int applianceIndex = 0; applianceIndex < maxApplianceCount; applianceIndex++)
            {
                // Added before being filled, so its list position equals applianceIndex and the
                // index combo box item at the same position.
                var userInterfaceSettings = new AppliancePropertyUserInterfaceSettings();
                _allAppliancePropertyUserInterfaceSettings.Add(userInterfaceSettings);

                var principalSelectedRecordApplianceId = principalSelectedRecord.AppliancePropertyDefinitions[applianceIndex].ApplianceId;
                var principalSelectedRecordApplianceFile = principalSelectedRecord.AppliancePropertyDefinitions[applianceIndex].ApplianceFile;
                // True only if every selected record has an entry at this index with the same file
                // and the same appliance id as the principal. A record too short for this index
                // makes it false.
                var allApplianceFileMatch = _welsaRixForm.CurrentlySelectedRecords.All(record => record.AppliancePropertyDefinitions.Count > applianceIndex && record.AppliancePropertyDefinitions[applianceIndex].ApplianceFile == principalSelectedRecordApplianceFile && record.AppliancePropertyDefinitions[applianceIndex].ApplianceId == principalSelectedRecordApplianceId);

                // Default: no change, or null when the principal has no file. The branches below
                // then refine this.
                userInterfaceSettings.ApplianceFile = GenericOptions.NoChangeOption;
                if (principalSelectedRecordApplianceFile == null) userInterfaceSettings.ApplianceFile = GenericOptions.NullOption;

                userInterfaceSettings.SelectedAppliance = GenericOptions.NoChangeOption;
                if (principalSelectedRecordApplianceId == null) userInterfaceSettings.SelectedAppliance = GenericOptions.NullOption;

                // When everything matches and an id is present, the concrete file object and
                // definition are looked up. An id not found in that file's definitions is kept as
                // override text, so the combo box still shows it. SingleOrDefault throws if a file
                // holds the same id twice.
                if (allApplianceFileMatch && principalSelectedRecordApplianceId != null)
                {
                    userInterfaceSettings.ApplianceFile = ApplianceDefinitions.GetFileObjectForInternalName(principalSelectedRecordApplianceFile);
                    userInterfaceSettings.SelectedAppliance = ApplianceDefinitions.GetApplianceDefinitions(principalSelectedRecordApplianceFile).SingleOrDefault(i => i.ApplianceId == principalSelectedRecordApplianceId);
                    if (userInterfaceSettings.SelectedAppliance == null) userInterfaceSettings.ApplianceTextOverride = principalSelectedRecordApplianceId;
                }
                else if (!allApplianceFileMatch)
                {
                    userInterfaceSettings.ApplianceFile = GenericOptions.NoChangeOption;
                    userInterfaceSettings.SelectedAppliance = GenericOptions.NoChangeOption;
                }

                // Taken from the first selected record that has this index, not from the
                // principal; null if no record reaches this index.
                string firstRecordApplianceGroups = _welsaRixForm.CurrentlySelectedRecords.FirstOrDefault(record => record.AppliancePropertyDefinitions.Count > applianceIndex)?.AppliancePropertyDefinitions[applianceIndex].GroupsAsString;
                var allGroupsMatch = _welsaRixForm.CurrentlySelectedRecords.All(record => record.AppliancePropertyDefinitions.Count > applianceIndex && record.AppliancePropertyDefinitions[applianceIndex].GroupsAsString == firstRecordApplianceGroups);

                userInterfaceSettings.SelectedGroups = GenericOptions.NoChangeOption;
                userInterfaceSettings.GroupsTextOverride = null;

                // Options always begin with no change and null, followed by each distinct group
                // string; records "A B", "A B", "C" give no change, null, "A B", "C".
                userInterfaceSettings.GroupsOptions.Add(GenericOptions.NoChangeOption);
                userInterfaceSettings.GroupsOptions.Add(GenericOptions.NullOption);

                if (string.IsNullOrEmpty(firstRecordApplianceGroups)) userInterfaceSettings.SelectedGroups = GenericOptions.NullOption;
                userInterfaceSettings.GroupsOptions.AddRange(_welsaRixForm.CurrentlySelectedRecords.Where(record => record.AppliancePropertyDefinitions.Count > applianceIndex).Select(record => record.AppliancePropertyDefinitions[applianceIndex].GroupsAsString).Distinct());

                // Matching is done on ToString, so the string option equal to the shared groups
                // becomes the selection; if none matches, the raw text is kept as the override
                // instead.
                if (allGroupsMatch && !string.IsNullOrEmpty(firstRecordApplianceGroups))
                {
                    userInterfaceSettings.SelectedGroups = userInterfaceSettings.GroupsOptions.SingleOrDefault(i => i.ToString() == firstRecordApplianceGroups);
                    if (userInterfaceSettings.SelectedGroups == null) userInterfaceSettings.GroupsTextOverride = firstRecordApplianceGroups;
                }
                else if (!allGroupsMatch) userInterfaceSettings.SelectedGroups = GenericOptions.NoChangeOption;

                // The for-loop variable is shared by all iterations, so this copy gives the
                // lambdas below their own index value. Records lacking this index supply "0" for
                // level and "No" for the other attributes.
                var currentApplianceIndex = applianceIndex;
                userInterfaceSettings.PropertyLevelDefinition = _welsaRixForm.GetAttributeSetting(r => r.AppliancePropertyDefinitions.Count > currentApplianceIndex ? r.AppliancePropertyDefinitions[currentApplianceIndex].LevelDefinition : "0");
                userInterfaceSettings.PropertyLockedDefinition = _welsaRixForm.GetAttributeSetting(r => r.AppliancePropertyDefinitions.Count > currentApplianceIndex ? r.AppliancePropertyDefinitions[currentApplianceIndex].LockedDefinition : "No");
                userInterfaceSettings.PropertyMustHaveValueDefinition = _welsaRixForm.GetAttributeSetting(r => r.AppliancePropertyDefinitions.Count > currentApplianceIndex ? r.AppliancePropertyDefinitions[currentApplianceIndex].MustHaveValueDefinition : "No");
                userInterfaceSettings.PropertyHiddenDefinition = _welsaRixForm.GetAttributeSetting(r => r.AppliancePropertyDefinitions.Count > currentApplianceIndex ? r.AppliancePropertyDefinitions[currentApplianceIndex].HiddenDefinition : "No");
            }

            // Restores the previous appliance number when it still exists; after a drop from 3 to
            // 2 appliances, index 1 is kept but index 2 falls back to 0. The form's index handler
            // stays attached, so this selection reaches the form.
            if (storedApplianceIndex < _applianceIndexComboBox.Items.Count) _applianceIndexComboBox.SelectedIndex = storedApplianceIndex;
            else if (_applianceIndexComboBox.Items.Count > 0) _applianceIndexComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies the settings entry for the selected index into the controls. It needs a settings
        /// entry at that index, and does nothing when no index or the null option is selected.
        /// </summary>
        private void UpdateCurrentApplianceControls()
        {
            var applianceIndex = _applianceIndexComboBox.SelectedIndex;
            if (applianceIndex == -1 || _applianceIndexComboBox.SelectedItem == GenericOptions.NullOption) return;

            var applianceUiSettings = _allAppliancePropertyUserInterfaceSettings[applianceIndex];
            (_applianceLevelLabel.Tag as PropertyAttributeImageManager)?.ConfigureControlAppearance(applianceUiSettings.PropertyLevelDefinition);
            (_applianceLockedPictureBox.Tag as PropertyAttributeImageManager)?.ConfigureControlAppearance(applianceUiSettings.PropertyLockedDefinition);
            (_applianceMustHaveValuePictureBox.Tag as PropertyAttributeImageManager)?.ConfigureControlAppearance(applianceUiSettings.PropertyMustHaveValueDefinition);
            (_applianceHiddenPictureBox.Tag as PropertyAttributeImageManager)?.ConfigureControlAppearance(applianceUiSettings.PropertyHiddenDefinition);

            // Detached until the appliance text is final, so the refill and selection below are
            // not recorded as user edits. The file combo box's handler stays attached while its
            // selection is set.
            _appliancesComboBox.TextChanged -= _welsaRixForm.ApplianceControlChangedNeedingUpdatePreview;
            // With no stored file, the file object for the empty internal name is selected
            // instead.
            _applianceFileComboBox.SelectedItem = applianceUiSettings.ApplianceFile ?? ApplianceDefinitions.GetFileObjectForInternalName("");
            // Must follow the file selection, because it lists the chosen file's appliances and
            // writes the file choice back into the settings entry; it also clears the items, so
            // the appliance is selected only afterwards.
            ReloadAppliances();
            _appliancesComboBox.SelectedItem = applianceUiSettings.SelectedAppliance;
            // Applied after the selection so an id missing from the file's list is still shown as
            // typed text.
            if (applianceUiSettings.ApplianceTextOverride != null) _appliancesComboBox.Text = applianceUiSettings.ApplianceTextOverride;
            _appliancesComboBox.TextChanged += _welsaRixForm.ApplianceControlChangedNeedingUpdatePreview;

            _applianceGroupsComboBox.TextChanged -= _welsaRixForm.ApplianceControlChangedNeedingUpdatePreview;
            _applianceGroupsComboBox.Items.Clear();
            // The groups combo box takes its options from this index's entry, so different indices
            // can offer different group strings.
            _applianceGroupsComboBox.Items.AddRange(applianceUiSettings.GroupsOptions.ToArray());
            _applianceGroupsComboBox.SelectedItem = applianceUiSettings.SelectedGroups;
            if (applianceUiSettings.GroupsTextOverride != null) _applianceGroupsComboBox.Text = applianceUiSettings.GroupsTextOverride;
            _applianceGroupsComboBox.TextChanged += _welsaRixForm.ApplianceControlChangedNeedingUpdatePreview;
        }

        /// <summary>
        /// Opens the appliance configuration dialog with defaults taken from the controls. Groups
        /// are read from the groups text split on spaces and commas; "G1, G2" gives G1 and G2. When
        /// no ApplianceDefinition is selected, for example the no-change option or typed text, the
        /// appliance and groups come from the original unit definition at the current index
        /// instead. Any OK result is written back into the controls.
        /// </summary>
        public void ConfigureApplianceProperty()
        {
            var selectedAppliance = _appliancesComboBox.SelectedItem as ApplianceDefinition;
            var defaultGroupIds = _applianceGroupsComboBox.Text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            // A deferred query; it is evaluated only when passed to Init, after a possible
            // replacement below.
            var defaultGroupRecordDefinitions = ApplianceGroupDefinitions.Where(def => defaultGroupIds.Contains(def.GroupId));

            if (selectedAppliance == null)
            {
                var applianceIndex = _applianceIndexComboBox.SelectedIndex;
                if (applianceIndex != -1 && _applianceIndexComboBox.SelectedItem != GenericOptions.NullOption)
                {
                    var originalUnitDefinition = _ttypeComboBox.SelectedItem as UnitDefinition;
                    if (originalUnitDefinition != null && originalUnitDefinition.AppliancePropertyDefinitions.Length > applianceIndex)
                    {
                        var originalDefinition = originalUnitDefinition.AppliancePropertyDefinitions[applianceIndex];
                        var originalApplianceId = originalDefinition.ApplianceId;
                        // The original id is looked up in the currently selected file's
                        // definitions, so it stays null when the file combo box shows another
                        // file.
                        selectedAppliance = CurrentApplianceDefinitions.SingleOrDefault(def => def.ApplianceId == originalApplianceId);

                        var originalGroups = originalDefinition.Groups;
                        defaultGroupRecordDefinitions = ApplianceGroupDefinitions.Where(def => originalGroups.Contains(def.GroupId));
                    }
                }
            }

            using (var applianceDefinitionForm = new AppliancePropertyConfigurationForm())
            {
                applianceDefinitionForm.Init(ApplianceDefinitions,
                    CurrentApplianceFileName,
                    selectedAppliance, // selectedApplianceDefinitionOrPointer
                    selectedAppliance?.GroupId, // selectedApplianceGroupId
                    string.IsNullOrEmpty(selectedAppliance?.GroupId) ? 0 : 3,
                    ApplianceGroupDefinitions.Cast<object>().ToArray(), // applianceGroupDefinitions
                    defaultGroupRecordDefinitions.Cast<object>().ToArray() // defaultGroupRecordDefinitions
                );

                // Cancelling leaves every control and settings entry unchanged.
                if (applianceDefinitionForm.ShowDialog(_welsaRixForm) != DialogResult.OK) return;

                _applianceFileComboBox.SelectedItem = applianceDefinitionForm.SelectedFile;
                _appliancesComboBox.SelectedItem = applianceDefinitionForm.SelectedAppliance;
                // Clearing the selected index first makes the joined id text, such as "G1 G2", the
                // combo box value rather than one of its option items.
                _applianceGroupsComboBox.SelectedIndex = -1;
                _applianceGroupsComboBox.Text = string.Join(" ", applianceDefinitionForm.SelectedGroups.Cast<ApplianceGroupDefinition>().Select(def => def.GroupId));
                _welsaRixForm.ApplianceControlChangedNeedingUpdatePreview(_applianceGroupsComboBox, EventArgs.Empty); // Mono's combo box raises no TextChanged when the text names one of its items
            }
        }

        /// <summary>
        /// Writes the settings entries into one record, index by index. A no-change entry leaves
        /// that field as the record has it, so records with different values keep them. Stops at
        /// the first index the record lacks, since all later indices are missing too.
        /// </summary>
        public void UpdateRecordApplianceDefinitionAsPerControls(ProjectDatabaseRecord record)
        {
            var applianceCount = _allAppliancePropertyUserInterfaceSettings.Count;
            for (int n = 0; n < applianceCount; n++)
            {
                if (n >= record.AppliancePropertyDefinitions.Count) return;
                var applianceDefinition = record.AppliancePropertyDefinitions[n];
                var userInterfaceSettings = _allAppliancePropertyUserInterfaceSettings[n];

                if (userInterfaceSettings.ApplianceFile != GenericOptions.NoChangeOption)
                {
                    // The null option or an empty file name clears the file. Any other file first
                    // brings in the fixed data from the record's original unit definition.
                    if (userInterfaceSettings.ApplianceFile == GenericOptions.NullOption || userInterfaceSettings.ApplianceFileName == "") applianceDefinition.ApplianceFile = null;
                    else
                    {
                        var uDef = _welsaRixForm.GetOriginalUnitdefinition(record);
                        record.InjectFixedDataFromOriginalDefinition(uDef);
                        applianceDefinition.ApplianceFile = userInterfaceSettings.ApplianceFileName;
                    }
                }

                // Skipped when the appliance is no change, either as the selected option or as
                // override text equal to that option's text.
                if (userInterfaceSettings.SelectedAppliance != GenericOptions.NoChangeOption && userInterfaceSettings.ApplianceTextOverride != GenericOptions.NoChangeOption.ToString())
                {

                    // Removing an existing id marks the description "Removed"; with no id before,
                    // both stay null. So an id of "X12" becomes null with description "Removed".
                    if (userInterfaceSettings.SelectedAppliance == GenericOptions.NullOption || userInterfaceSettings.ApplianceTextOverride == GenericOptions.NullOption.ToString() || userInterfaceSettings.ApplianceTextOverride == "")
                    {
                        applianceDefinition.ApplianceDescription = applianceDefinition.ApplianceId != null ? "Removed" : null;
                        applianceDefinition.ApplianceId = null;
                    }
                    else
                    {
                        var uDef = _welsaRixForm.GetOriginalUnitdefinition(record);
                        record.InjectFixedDataFromOriginalDefinition(uDef);
                        var appDef = userInterfaceSettings.SelectedAppliance as ApplianceDefinition;
                        // Not a definition means the user typed the id: the text is stored, an
                        // empty text becomes null, and the description says it was typed in.
                        if (appDef == null)
                        {
                            applianceDefinition.ApplianceId = userInterfaceSettings.ApplianceTextOverride;
                            if (applianceDefinition.ApplianceId == "") applianceDefinition.ApplianceId = null;
                            applianceDefinition.ApplianceDescription = "Manually typed in";
                        }
                        else
                        {
                            applianceDefinition.ApplianceId = appDef.ApplianceId;
                            // The description is looked up in the file currently selected in the
                            // combo box and is empty when the id is not found there.
                            applianceDefinition.ApplianceDescription = CurrentApplianceDefinitions.SingleOrDefault(def => def.ApplianceId == applianceDefinition.ApplianceId)?.Description ?? "";
                        }
                    }
                }

                // Skipped for no change. The null option clears the groups. Otherwise the list is
                // replaced by the selected group string or, failing that, the override text, split
                // on spaces and commas, so "G1,G2 G3" gives G1, G2 and G3.
                if (userInterfaceSettings.SelectedGroups != GenericOptions.NoChangeOption && userInterfaceSettings.GroupsTextOverride != GenericOptions.NoChangeOption.ToString())
                {
                    if (userInterfaceSettings.SelectedGroups == GenericOptions.NullOption || userInterfaceSettings.GroupsTextOverride == GenericOptions.NullOption.ToString()) applianceDefinition.Groups.Clear();
                    else
                    {
                        var selectedGroupsString = userInterfaceSettings.SelectedGroups as string;
                        applianceDefinition.Groups.Clear();
                        if (selectedGroupsString == null)
                        {
                            if (userInterfaceSettings.GroupsTextOverride != null) applianceDefinition.Groups.AddRange(userInterfaceSettings.GroupsTextOverride.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries));
                        }
                        else
                        {
                            applianceDefinition.Groups.AddRange(selectedGroupsString.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries));
                        }
                    }
                }

                // Attribute values are written only when set; a null keeps the record's existing
                // value.
                if (userInterfaceSettings.PropertyLevelDefinition != null) applianceDefinition.LevelDefinition = userInterfaceSettings.PropertyLevelDefinition;
                if (userInterfaceSettings.PropertyLockedDefinition != null) applianceDefinition.LockedDefinition = userInterfaceSettings.PropertyLockedDefinition;
                if (userInterfaceSettings.PropertyMustHaveValueDefinition != null) applianceDefinition.MustHaveValueDefinition = userInterfaceSettings.PropertyMustHaveValueDefinition;
                if (userInterfaceSettings.PropertyHiddenDefinition != null) applianceDefinition.HiddenDefinition = userInterfaceSettings.PropertyHiddenDefinition;
            }
        }

        /// <summary>
        /// Replaces the settings with one entry per appliance, all set to null. Matching "n of m"
        /// items are appended to the index combo box. A count of zero appends the null option
        /// instead, so the index combo box always has an item when SelectedIndex is set to 0 below.
        /// </summary>
        public void ResetApplianceUiSettings(int unitApplianceCount)
        {
            _allAppliancePropertyUserInterfaceSettings.Clear();
            if (unitApplianceCount == 0) _applianceIndexComboBox.Items.Add(GenericOptions.NullOption);
            for (var n = 0; n < unitApplianceCount; n++)
            {
                var currentPropertyUserInterfaceSettings = new AppliancePropertyUserInterfaceSettings
                {
                    ApplianceFile = GenericOptions.NullOption,
                    SelectedAppliance = GenericOptions.NullOption,
                    SelectedGroups = GenericOptions.NullOption,
                    GroupsTextOverride = ""
                };
                _allAppliancePropertyUserInterfaceSettings.Add(currentPropertyUserInterfaceSettings);

                _applianceIndexComboBox.Items.Add($"{n + 1} of {unitApplianceCount}");
            }

            _applianceIndexComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Callback for all four attribute managers. It does nothing without a real index. The
        /// sender is matched against each control to decide which attribute of the current entry to
        /// set. A null setting leaves the entry unchanged, but the appearance is still refreshed
        /// and the preview still requested.
        /// </summary>
        private void AppliancePropertyAttributeChanged(object sender, EventArgs e)
        {
            var applianceIndex = _applianceIndexComboBox.SelectedIndex;
            if (applianceIndex == -1 || _applianceIndexComboBox.SelectedItem == GenericOptions.NullOption) return;

            var senderControl = sender as Control;
            // Senders that are not controls, or whose Tag holds no manager, are ignored.
            if (!(senderControl?.Tag is PropertyAttributeImageManager picManager)) return;
            var setting = picManager.GetSetting();
            if (setting != null)
            {
                var userInterfaceSettings = _allAppliancePropertyUserInterfaceSettings[applianceIndex];
                if (sender == _applianceLevelLabel) userInterfaceSettings.PropertyLevelDefinition = setting;
                else if (sender == _applianceLockedPictureBox) userInterfaceSettings.PropertyLockedDefinition = setting;
                else if (sender == _applianceMustHaveValuePictureBox) userInterfaceSettings.PropertyMustHaveValueDefinition = setting;
                else if (sender == _applianceHiddenPictureBox) userInterfaceSettings.PropertyHiddenDefinition = setting;
            }

            picManager.ConfigureControlAppearance();
            _welsaRixForm.ControlChangedNeedingUpdatePreview(sender, e);
        }

        /// <summary>
        /// Refills the appliance list for the selected file. Items are no change, null, then that
        /// file's definitions, and the text is cleared. It then records the file choice in the
        /// current settings entry, recognising the options by item or by text, with empty text
        /// counting as null. The TextChanged handler is detached only when called from
        /// UpdateCurrentApplianceControls, so other callers may reach the form when the text is
        /// cleared.
        /// </summary>
        public void ReloadAppliances()
        {
            _appliancesComboBox.Items.Clear();
            _appliancesComboBox.Items.Add(GenericOptions.NoChangeOption);
            _appliancesComboBox.Items.Add(GenericOptions.NullOption);
            _appliancesComboBox.Items.AddRange(CurrentApplianceDefinitions.Cast<object>().ToArray());
            _appliancesComboBox.Text = "";

            var applianceIndex = _applianceIndexComboBox.SelectedIndex;
            // The list is refilled even without a real index, but nothing is recorded then.
            if (applianceIndex == -1 || _applianceIndexComboBox.SelectedItem == GenericOptions.NullOption) return;

            if (_applianceFileComboBox == null) return;
            var userInterfaceSettings = _allAppliancePropertyUserInterfaceSettings[applianceIndex];
            if (_applianceFileComboBox.SelectedItem == GenericOptions.NoChangeOption || _applianceFileComboBox.Text == GenericOptions.NoChangeOption.ToString()) userInterfaceSettings.ApplianceFile = GenericOptions.NoChangeOption;
            else if (_applianceFileComboBox.SelectedItem == GenericOptions.NullOption || _applianceFileComboBox.Text == GenericOptions.NullOption.ToString() || _applianceFileComboBox.Text == "") userInterfaceSettings.ApplianceFile = GenericOptions.NullOption;
            else userInterfaceSettings.ApplianceFile = _applianceFileComboBox.SelectedItem;
        }

        /// <summary>
        /// The panel is enabled only for a real appliance index, and the controls are then loaded
        /// from that index's entry.
        /// </summary>
        public void ApplianceIndexComboBoxSelectedIndexChanged()
        {
            var applianceIndex = _applianceIndexComboBox.SelectedIndex;
            if (applianceIndex == -1 || _applianceIndexComboBox.SelectedItem == GenericOptions.NullOption)
            {
                _appliancesTableLayoutPanel.Enabled = false;
                return;
            }

            _appliancesTableLayoutPanel.Enabled = true;
            UpdateCurrentApplianceControls();
        }

        /// <summary>
        /// Records an edit of the appliance or groups combo box into the current settings entry and
        /// then requests a preview. The no-change text is checked before the null text, and empty
        /// text counts as null. Text typed into the appliance combo box that does not select a
        /// definition, such as "X12", is kept as override text, and applying it stores "X12" as a
        /// typed-in id. Any other text in the groups combo box is kept as the group string.
        /// </summary>
        public void ApplianceControlChangedNeedingUpdatePreview(object sender, EventArgs e)
        {
            var applianceIndex = _applianceIndexComboBox.SelectedIndex;
            if (applianceIndex == -1 || _applianceIndexComboBox.SelectedItem == GenericOptions.NullOption) return;

            var senderCombobox = sender as ComboBox;
            // Only combo boxes are handled; other senders get no update and no preview.
            if (senderCombobox == null) return;

            var userInterfaceSettings = _allAppliancePropertyUserInterfaceSettings[applianceIndex];
            if (senderCombobox.SelectedItem == GenericOptions.NoChangeOption || senderCombobox.Text == GenericOptions.NoChangeOption.ToString())
            {
                if (sender == _appliancesComboBox) userInterfaceSettings.SelectedAppliance = GenericOptions.NoChangeOption;
                else if (sender == _applianceGroupsComboBox) userInterfaceSettings.SelectedGroups = GenericOptions.NoChangeOption;
                _welsaRixForm.ControlChangedNeedingUpdatePreview(sender, e);
            }
            else if (senderCombobox.SelectedItem == GenericOptions.NullOption || senderCombobox.Text == GenericOptions.NullOption.ToString() || senderCombobox.Text == "")
            {
                if (sender == _appliancesComboBox) userInterfaceSettings.SelectedAppliance = GenericOptions.NullOption;
                else if (sender == _applianceGroupsComboBox) userInterfaceSettings.SelectedGroups = GenericOptions.NullOption;
                _welsaRixForm.ControlChangedNeedingUpdatePreview(sender, e);
            }
            else if (sender == _appliancesComboBox)
            {
                var appDefinition = senderCombobox.SelectedItem as ApplianceDefinition;
                userInterfaceSettings.SelectedAppliance = appDefinition;
                if (appDefinition == null) userInterfaceSettings.ApplianceTextOverride = senderCombobox.Text;

                _welsaRixForm.ControlChangedNeedingUpdatePreview(sender, e);
            }
            else
            {
                // Stores the raw text, such as "G1 G2", which
                // UpdateRecordApplianceDefinitionAsPerControls later splits into group ids.
                if (sender == _applianceGroupsComboBox) userInterfaceSettings.SelectedGroups = senderCombobox.Text;
                _welsaRixForm.ControlChangedNeedingUpdatePreview(sender, e);
            }
        }
    }
}
