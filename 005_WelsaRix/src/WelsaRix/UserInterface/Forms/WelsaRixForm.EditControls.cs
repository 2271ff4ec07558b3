using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CatalogueBasedPricing.Utilities;
using WelsaRix.ProjectData;
using WelsaRix.ProjectStorage;
using WelsaRix.Properties;
using WelsaRix.UnitProperties;
using WelsaRix.Units;
using WelsaRix.UserInterface.ControlHelpers;
using WelsaRix.UserInterface.Controls;
using GeneralUserInterfaceComponents.Forms;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    /// Main form for the codes editor application.
    /// </summary>
    sealed partial class WelsaRixForm : Form
    {

        // -------------------------- FUNCTIONS FOR RIGHT PANEL CONTROLS -------------------------------

        /// <summary>
        /// Look up the original unit definition for a given project record.
        /// </summary>
        /// <param name="record">project record</param>
        /// <returns>original unit definition, or null</returns>
        internal UnitDefinition GetOriginalUnitdefinition(ProjectDatabaseRecord record)
        {
            if (record.Silo == UnitSilo.SiloType.Undefined)
                return null;
            // Any silo other than BaseUnits uses the wall unit definitions.
            UnitDefinition[] array = record.Silo == UnitSilo.SiloType.BaseUnits ? _baseUnitDefinitions : _wallUnitDefinitions;
            // Returns null when no definition has this ttype. SingleOrDefault throws if two
            // definitions share it.
            return array.SingleOrDefault(def => def.Ttype == record.Ttype);
        }


        /// <summary>
        /// Update the project record's ttype attribute as per the ttype combobox
        /// </summary>
        /// <param name="record">project record to update</param>
        private void UpdateRecordTtypeAsPerComboBox(ProjectDatabaseRecord record)
        {
            if (TtypeComboBox.SelectedItem == GenericOptions.NoChangeOption)
                return;

            // Any selection that is not a UnitDefinition is treated as the clear option.
            UnitDefinition definition = TtypeComboBox.SelectedItem as UnitDefinition;
            if (definition == null)
            {
                // user selected clear option - this includes removing any generic property overrides
                record.Ttype = "";
                record.TtypeDescription = "";
                record.GenericPropertyOverrides = new GenericPropertyOverrides();
            }
            else
            {
                // Overrides belong to a specific ttype, so they are discarded only when the ttype
                // actually changes. Reselecting the current ttype keeps them.
                if (record.Ttype != definition.Ttype)
                    record.GenericPropertyOverrides = new GenericPropertyOverrides();
                record.Ttype = definition.Ttype;
                record.TtypeDescription = definition.DescriptionWithoutSet;
            }
        }


        /// <summary>
        /// Update the project record's status attribute as per the status combobox
        /// </summary>
        /// <param name="record">project record to update</param>
        private void UpdateRecordStatusAsPerComboBox(ProjectDatabaseRecord record)
        {
            // The no change option leaves the record's status untouched. Any other item that is
            // not a UnitStatus is ignored as well.
            if (StatusComboBox.SelectedItem == GenericOptions.NoChangeOption)
                return;

            if (StatusComboBox.SelectedItem is UnitStatus status) 
                record.Status = status.Status;
        }


        /// <summary>
        /// Update the project record's silo attribute as per the silo combobox
        /// </summary>
        /// <param name="record">project record to update</param>
        private void UpdateRecordSiloAsPerComboBox(ProjectDatabaseRecord record)
        {
            // The no change option leaves the record's silo untouched. Any other item that is not
            // a UnitSilo is ignored as well.
            if (SiloComboBox.SelectedItem == GenericOptions.NoChangeOption)
                return;

            if (SiloComboBox.SelectedItem is UnitSilo silo) 
                record.Silo = silo.Silo;
        }


        /// <summary>
        /// Update the controls associated with unit status, selecting the no change option
        /// if the selected records are not all the same.
        /// </summary>
        private void SetupStatusUserInterfacesettings()
        {

            // STATUS

            UnitStatus.StatusType firstRecordStatus = CurrentlySelectedRecords.First().Status;
            // Needs at least one selected record, as First() above throws on an empty selection.
            bool allStatusesEqual = CurrentlySelectedRecords.All(r => r.Status == firstRecordStatus);
            if (!allStatusesEqual)
                FormUtilities.ThreadSafe(this, () => StatusComboBox.SelectedItem = GenericOptions.NoChangeOption);
            else
            {
                // A status with no matching combobox entry falls back to the no change option.
                switch (firstRecordStatus)
                {
                    case UnitStatus.StatusType.Active:
                        FormUtilities.ThreadSafe(this, () => StatusComboBox.SelectedItem = ActiveStatusType);
                        break;
                    case UnitStatus.StatusType.Pending:
                        FormUtilities.ThreadSafe(this, () => StatusComboBox.SelectedItem = PendingStatusType);
                        break;
                    case UnitStatus.StatusType.Discontinued:
                        FormUtilities.ThreadSafe(this, () => StatusComboBox.SelectedItem = DiscontinuedStatusType);
                        break;
                    default:
                        FormUtilities.ThreadSafe(this, () => StatusComboBox.SelectedItem = GenericOptions.NoChangeOption);
                        break;
                }
            }
        }


        /// <summary>
        /// Update the tristate checkbox with the checkstate of the selected records
        /// </summary>
        /// <param name="checkBox">the checkbox to update</param>
        /// <param name="dataGetter">function to get the property from the project record</param>
        private void UpdateTristateCheckbox(CheckBox checkBox, Func<ProjectDatabaseRecord, string> dataGetter)
        {

            // find the first definition of the record property
            string firstRecordDefinition = dataGetter(CurrentlySelectedRecords.First());

            // check if all property values are the same
            bool allDefinitionsEqual = CurrentlySelectedRecords.All(record => dataGetter(record) == firstRecordDefinition);

            // then set indicator correctly
            CheckState requiredCheckState = CheckState.Indeterminate;

            // handle blank property first
            if (string.IsNullOrEmpty(firstRecordDefinition))
                requiredCheckState = CheckState.Unchecked;

            // Indeterminate is reached only when the first value is non-blank and the values
            // differ. A blank first value gives Unchecked even if later records differ. Any value
            // other than exactly "Yes", case-sensitive, gives Unchecked.
            if (allDefinitionsEqual && !string.IsNullOrEmpty(firstRecordDefinition))
                requiredCheckState = firstRecordDefinition == "Yes" ? CheckState.Checked : CheckState.Unchecked;

            FormUtilities.ThreadSafe(this, () => { checkBox.CheckState = requiredCheckState; });
        }


        /// <summary>
        /// Update the required variable list combobox with the variable definition to show for
        /// the selected records.
        /// </summary>
        /// <param name="comboBox">the combobox to update</param>
        /// <param name="dataGetter">function to get the property from the project record</param>
        private void UpdateVariableListComboBox(ComboBox comboBox, Func<ProjectDatabaseRecord, string> dataGetter)
        {

            // gather up all the property values for the current selections
            string[] allItems = CurrentlySelectedRecords.Select(dataGetter).Distinct().ToArray();

            // Are all the property values the same?
            bool allValuesEqual = allItems.Length == 1;

            // One entry per distinct value. When values differ, NoChangeOption goes first so index
            // 0 selects it. With no records selected the list is empty and setting index 0 throws.
            List<object> itemsToAdd = new List<object>();
            if (!allValuesEqual)
                itemsToAdd.Add(GenericOptions.NoChangeOption);
            itemsToAdd.AddRange(allItems);

            // on exit, the selected item index is set to zero, which selects either no change option, or the 
            // first variable in the list.
            FormUtilities.ThreadSafe(this, () =>
            {
                comboBox.Items.Clear();
                comboBox.Items.AddRange(itemsToAdd.ToArray());
                comboBox.SelectedIndex = 0;  // either no change, or the first item in the variable list
            });
        }


        /// <summary>
        /// Update a fixed list combobox with the deinition to show for
        /// the selected records.
        /// </summary>
        /// <param name="comboBox">the combobox to update</param>
        /// <param name="dataGetter">function to get the property from the project record</param>
        private void UpdateFixedListComboBox(ComboBox comboBox, Func<ProjectDatabaseRecord, string> dataGetter)
        {
            // find the first definition of the record property
            string firstRecordDefinition = dataGetter(CurrentlySelectedRecords.First());

            // check if all property values are the same
            bool allDefinitionsEqual = CurrentlySelectedRecords.All(record => dataGetter(record) == firstRecordDefinition);

            // then select the right one
            object itemToSelect = GenericOptions.NoChangeOption;

            // handle blank property value
            if (string.IsNullOrEmpty(firstRecordDefinition))
                itemToSelect = GenericOptions.NullOption;

            // Blank first value with all records equal gives NullOption, and blank with mixed
            // values gives NoChangeOption. For example "", "" selects NullOption; "", "A" selects
            // NoChangeOption; "A", "A" selects "A".
            if (allDefinitionsEqual && !string.IsNullOrEmpty(firstRecordDefinition))
                itemToSelect = firstRecordDefinition;
            else if (!allDefinitionsEqual)
                itemToSelect = GenericOptions.NoChangeOption;

            // set the selection on either nochange, nullvalue, or the required item.
            FormUtilities.ThreadSafe(this, () => { comboBox.SelectedItem = itemToSelect; });
        }


        /// <summary>
        /// Update a control that carries a PropertyAttributeImageManager object in its tag to make
        /// the control appearance indicate the attribute setting.
        /// </summary>
        /// <param name="control">control with PropertyAttributeImageManager object in its tag</param>
        /// <param name="definitionGetter">function to get the attribute to test from the project record</param>
        private void UpdatePropertyAttributeControl(Control control, Func<ProjectDatabaseRecord, string> definitionGetter)
        {
            string attributeValue = GetAttributeSetting(definitionGetter);
            (control.Tag as PropertyAttributeImageManager)?.ConfigureControlAppearance(attributeValue);
        }


        /// <summary>
        /// Get the value of an attribute test from the property records, or return null if not all records match
        /// </summary>
        /// <param name="definitionGetter">function to get the attribute to test from the project record</param>
        /// <returns>attribute value, or null if not all records match</returns>
        internal string GetAttributeSetting(Func<ProjectDatabaseRecord, string> definitionGetter)
        {
            if( definitionGetter == null)
                return null;

            // find the first definition of the record property
            string firstRecordDefinition;

            // check if all values are the same
            firstRecordDefinition = definitionGetter(CurrentlySelectedRecords.First());
            bool allDefinitionsEqual = CurrentlySelectedRecords.All(record => definitionGetter(record) == firstRecordDefinition);

            // then set the attribute value correctly
            string attributeSetting = null;
            // Null means the records differ, but it is also returned when every record's value is
            // null or the getter is null, so callers cannot tell these apart.
            if (allDefinitionsEqual)
                attributeSetting = firstRecordDefinition;
            return attributeSetting;
        }

        /// <summary>
        /// Update the ttype combobox with the ttype to show for the selected records.
        /// </summary>
        /// <param name="allSilosEqual">true if all records are in the same silo</param>
        /// <param name="firstRecordSilo">silo of records if all the same</param>
        private void UpdateTtypeControls(bool allSilosEqual, UnitSilo.SiloType firstRecordSilo)
        {
            // find the first definition of the record property
            string firstRecordTtype = CurrentlySelectedRecords.First().Ttype;
            // check if all properties are the same
            bool allTtypesEqual = CurrentlySelectedRecords.All(r => r.Ttype == firstRecordTtype);
            // Only one leading minus is stripped, and only for the definition lookup. "-AB" is
            // looked up as "AB", but the equality test above compares raw values, so "-AB" and
            // "AB" still count as different ttypes.
            string firstRecordTtypeWithoutMinusSign = firstRecordTtype;
            if (!string.IsNullOrEmpty(firstRecordTtypeWithoutMinusSign) && firstRecordTtypeWithoutMinusSign.StartsWith("-"))
                firstRecordTtypeWithoutMinusSign = firstRecordTtypeWithoutMinusSign.Substring(1);

            object itemToSelect;
            // Mixed silos or mixed ttypes never select a definition, because the definition list
            // depends on the silo.
            if (!allSilosEqual || !allTtypesEqual)
                itemToSelect = GenericOptions.NoChangeOption;
            else
            {
                switch (firstRecordSilo)
                {
                    case UnitSilo.SiloType.BaseUnits:
                        // Null when no definition matches, which clears the combobox selection.
                        // Throws if two definitions share the ttype.
                        itemToSelect = _baseUnitDefinitions.SingleOrDefault(o => o.Ttype == firstRecordTtypeWithoutMinusSign);
                        break;
                    case UnitSilo.SiloType.WallUnits:
                        itemToSelect = _wallUnitDefinitions.SingleOrDefault(o => o.Ttype == firstRecordTtypeWithoutMinusSign);
                        break;
                    case UnitSilo.SiloType.Undefined:
                        itemToSelect = GenericOptions.NoChangeOption;
                        break;
                    default:
                        // Reached only for a SiloType value outside the three handled here.
                        throw new ArgumentOutOfRangeException("firstRecordSilo", firstRecordSilo, null);
                }

            }

            // setting the combobox would trigger the generic property override control to update -
            // so disable it temporarily for the setting period
            TtypeComboBox.SelectedIndexChanged -= TtypeComboBoxSelectionChanged;
            TtypeComboBox.SelectedItem = itemToSelect;
            TtypeComboBox.SelectedIndexChanged += TtypeComboBoxSelectionChanged;


        }


        /// <summary>
        /// Update the category-related controls with the category to show for the selected records.
        /// </summary>
        /// <param name="allSilosEqual">true if all records are in the same silo</param>
        /// <param name="firstRecordSilo">silo of records if all the same</param>
        private void UpdateCategoryControls(bool allSilosEqual, UnitSilo.SiloType firstRecordSilo)
        {
            ProjectDatabaseRecord first = this.CurrentlySelectedRecords.First();
            string firstRecordCategoryText = first.CategoriesText;
            // check if all category entries are the same
            bool allCategoryEntriesEqual = this.CurrentlySelectedRecords.All(r => r.CategoriesText == firstRecordCategoryText);

            object itemToSelect;
            if (!allSilosEqual || !allCategoryEntriesEqual)
                itemToSelect = GenericOptions.NoChangeOption;
            else if (!first.Categories.Any())
                itemToSelect = GenericOptions.NullOption;
            else if (first.Categories.Count == 1)
                itemToSelect = first.Categories.First();
            else
            {
                itemToSelect = first.CategoriesText;
                // A combined multi-category text is not a standard entry, so it is added as an
                // item of its own. The check stops repeated selections from adding it twice, but
                // once added it stays in the list.
                if( CategoryComboBox.Items.OfType<string>().All(cat => cat != (string)itemToSelect))
                {
                    // we need to insert it after the first two entries.
                    if( CategoryComboBox.Items.Count >= 2)
                        CategoryComboBox.Items.Insert(2, itemToSelect);
                    else
                        CategoryComboBox.Items.Add(itemToSelect);
                }
            }
            CategoryComboBox.SelectedItem = itemToSelect;

            // Category search and add is only possible when the whole selection lies in one silo.
            CategorySearchAddButton.Enabled = allSilosEqual;
        }

        /// <summary>
        /// Update the generic property override control with the values from the selected items
        /// </summary>
        private void UpdateGenericPropertyOverridesControls()
        {
            // An empty selection still initialises the control, so the rest of the tray panel
            // updates.
            if (CurrentlySelectedRecords == null || !CurrentlySelectedRecords.Any())
            {
                // this allows the call to update remialing controls on the tray panel
                GenericPropertyOverridesControl.Init(null, null);
            }
            else
            {
                // check the selected records
                var first = CurrentlySelectedRecords.First();
                UnitSilo.SiloType firstSilo = first.Silo;
                string firstTtype = first.Ttype;
                bool allSilosEqual = CurrentlySelectedRecords.All(r => r.Silo == firstSilo);
                bool allTtypesEqual = CurrentlySelectedRecords.All(r => r.Ttype == firstTtype);
                // Overrides are edited against one definition, so mixed silos, mixed ttypes or a
                // blank ttype clear the control.
                if (!allSilosEqual || !allTtypesEqual || firstTtype == string.Empty)
                {
                    GenericPropertyOverridesControl.Init(null, null);
                }
                else
                {
                    UnitDefinition[] definiteArray = firstSilo == UnitSilo.SiloType.BaseUnits
                        ? _baseUnitDefinitions : _wallUnitDefinitions;
                    UnitDefinition definition = definiteArray.SingleOrDefault(def => def.Ttype == firstTtype);
                    // In this case the control is not reinitialised and keeps what it last showed.
                    if (definition == null)
                    {
                        // might happen if ttype is erroneous, avoids an unhandled exception
                        MessageBox.Show("The selected unit \"" + first.Code + "\" has an invalid unit type \"" + firstTtype + "\"",
                            "Unit Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                        FormUtilities.ThreadSafe(this, () => GenericPropertyOverridesControl.Init(definition, CurrentlySelectedRecords.Select(r => r.GenericPropertyOverrides).ToArray()));
                }
            }
        }


        /// <summary>
        /// Update the free text property control with the text from the selected items
        /// </summary>
        private void UpdateFreeTextPropertiesControls()
        {
            // find the set of free text property strings
            string textToSet = "";
            // With no records selected there are no choices and the text box is cleared. With
            // mixed values the no change option's text is shown instead.
            string[] textChoices = CurrentlySelectedRecords.Select(r => r.FreeTextPropertyDefinitions).Distinct().ToArray();
            if (textChoices.Any())
            {
                bool allChoicesOneordefined = textChoices.Length == 1;
                textToSet = allChoicesOneordefined ? textChoices.First()
                    : GenericOptions.NoChangeOption.ToString();
            }
            FormUtilities.ThreadSafe(this, () => FreeTextPropertiesTextBox.Text = textToSet);
        }


        /// <summary>
        /// Restore the selected records from their originals
        /// </summary>
        private void RestoreSelectedUnitsOriginalDefinitions()
        {

            // save the current selection
            GridSelectionAndScrollPosition gridPosition = _gridControl.GetGridSelectionAndScrollPosition();
            // temporary collection used to generate error messages as needed - reported on exit
            List<string> errorRecords = new List<string>();

            // create an undo record from the initials
            CreateUndoRecord(gridPosition.Records);

            // use the same modification date/time for all restored records
            string modificationsDateTime = DateTime.Now.ToString("s");
            
            // replace each record with one created from its original definition
            lock (_autoBackupManager.Mutex)
            {
                // Every restored record gets the same timestamp. The "s" format is the sortable,
                // culture-invariant pattern yyyy-MM-ddTHH:mm:ss.
                foreach (var record in gridPosition.Records)
                {
                    // generate the original, using properties from the old definition
                    var newRecord = _codesDatabase.CreateRecordFromCode(record.OriginalSilo, record.OriginalCodesFileDefinition,
                        "[Restored from Original]",
                        record.OriginalSilo == UnitSilo.SiloType.BaseUnits ? _baseUnitDefinitions : _wallUnitDefinitions,
                        _applianceUiHelper.ApplianceDefinitions, _doorArrangmentUiHelper.AllDoorArrangementDefinitions,
                        errorRecords);
                    // The record is updated in place, so the grid refresh below works on the same
                    // objects.
                    record.CopyFrom(newRecord, false);
                    record.ModificationDateTime = modificationsDateTime;
                }
            }

            _dataIsDirty = true;
            UpdateFormTitle();
            _gridControl.UpdateRecords(gridPosition.Records, false);
            // Errors are collected across all records and reported once, after every record has
            // been processed.
            if (errorRecords.Any())
            {
                InfoBoxForm.DisplayText("The following issues were encountered while restoring origina definition(s)",
                    errorRecords, "Restore Original Definitions", true, 1024, 500, false);
            }
        }

        /// <summary>
        /// Create left and right versions for the currently selected items
        /// </summary>
        private void CreateSelectedUnitsLeftAndRightVersions()
        {
            // remember the current selection, then show the new records as selected when done.
            GridSelectionAndScrollPosition gridPosition = _gridControl.GetGridSelectionAndScrollPosition();

            if (!gridPosition.Records.Any())
                return;

            // look for blank ttypes
            ProjectDatabaseRecord[] blanks = gridPosition.Records.Where(r => r.Ttype == "").ToArray();
            // Blank ttypes are reported by code before the silo and ttype checks, which exit
            // silently.
            if (blanks.Any())
            {
                InfoBoxForm.DisplayText("Cannot create left and right versions - the following units have no ttype defined:",
                    blanks.Select(r => r.Code).ToArray(),
                    "ERROR", true, 500, 400, false);
                return;
            }

            ProjectDatabaseRecord firstRecord = gridPosition.Records.First();
            UnitSilo.SiloType firstRecordSilo = firstRecord.Silo;
            // Undefined silo, mixed silos or mixed ttypes exit without a message, because the
            // generator works from one silo's definitions and one ttype.
            if (firstRecordSilo == UnitSilo.SiloType.Undefined)
                return;
            string firstRecordTtype = firstRecord.Ttype;

            // Early exit conditions
            if (gridPosition.Records.Any(rec => rec.Silo != firstRecordSilo || rec.Ttype != firstRecordTtype))
                return;

            UnitDefinition[] definitions =
                firstRecordSilo == UnitSilo.SiloType.BaseUnits ? _baseUnitDefinitions : _wallUnitDefinitions;
            // First match is taken here, not a single match. The result is null if the ttype is
            // unknown.
            UnitDefinition curDef = definitions.FirstOrDefault(def => def.Ttype == firstRecord.Ttype);
            LeftAndRightVersionsGenerator generator = new LeftAndRightVersionsGenerator(gridPosition.Records, definitions)
            {
                AlternativeDefinition = curDef
            };
            using (UnitLeftRightDuplicatorForm form = new UnitLeftRightDuplicatorForm())
            {
                form.Init(generator, Settings.Default.IncludePriceProperty);
                // Cancelling leaves the records, the undo history and the button state untouched.
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;

                form.CollectSettings(generator);
                generator.ProcessLeftAndRightVersions();

                // take a record of the things we're going to change here
                UndoRecord undoRecord = CreateUndoRecord(gridPosition.Records);
                foreach (var leftHandPair in generator.LeftHandRecords)
                    undoRecord.AddNewRecord(leftHandPair.Key, leftHandPair.Value);
                foreach (var rightHandPair in generator.RightHandRecords)
                    undoRecord.AddNewRecord(rightHandPair.Key, rightHandPair.Value);
                foreach (var originalRecord in gridPosition.Records)
                {
                    // The predecessor is queried here, while the originals are still in the grid,
                    // because they are deleted from the database below.
                    var prede = _gridControl.GetRecordPredecessor(originalRecord);
                    undoRecord.AddDeletedecord(originalRecord, prede);
                }


                // the database changes are locked against the auto backup
                lock (_autoBackupManager.Mutex)
                {
                    foreach (var leftHandPair in generator.LeftHandRecords)
                        _codesDatabase.AddRecord(leftHandPair.Key, leftHandPair.Value);
                    foreach (var rightHandPair in generator.RightHandRecords)
                        _codesDatabase.AddRecord(rightHandPair.Key, rightHandPair.Value);
                    // delete the original record - do this last for the sake of undo operations
                    foreach (var originalRecord in gridPosition.Records)
                        _codesDatabase.DeleteRecord(originalRecord);
                }
                RefreshGrid();

                // mark the project as modified
                _dataIsDirty = true;
                UpdateFormTitle();

                // The originals are gone, so the selection moves to the new left and right
                // records. Union drops any record present in both sets.
                gridPosition.ReplaceSelectedRecords(generator.LeftHandRecords.Keys.Union(generator.RightHandRecords.Keys)
                    .ToArray());
                gridPosition.Restore();
            }
            // Reached only after the dialog is accepted. Early exits leave the button as it was.
            MakeLeftAndRightButton.Enabled = false;  // until user selects something else
        }


        /// <summary>
        /// Create a new database record from a duplicate of the selected record and add it to the database.
        /// Only available when the user has a single record selected.
        /// </summary>
        private void CreateDuplicateItem()
        {
            GridSelectionAndScrollPosition gridPosition = _gridControl.GetGridSelectionAndScrollPosition();
            // Duplication works on exactly one selected record. Zero or several selected does
            // nothing.
            if (gridPosition.Records.Length != 1)
                return;
            var record = gridPosition.Records.First();
            var newRecord = new ProjectDatabaseRecord(record);
            // note where any associated price came from
            if (newRecord.PriceRecord != null)
                newRecord.PriceRecordMatchingInformation = "Copied when duplicated from " + record.Code;
            // get a valid code for the duplicate
            using (var dlg = new SingleLineTextInputForm(true))
            {
                // The dialog is prefilled with the current code, which fails the uniqueness check
                // below if accepted unchanged.
                dlg.Init("Select a new code for the duplicate of " + record.Code + ":", "Create Duplicate", record.Code);
                dlg.Width = 200;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // Codes are matched exactly and case-sensitively. A cancelled or rejected code
                // returns before any undo record or database change is made.
                if (_codesDatabase.GetAllRecords().Any(rec => rec.Code == dlg.GetInputText()))
                {
                    MessageBox.Show("Code must be unique. " + dlg.GetInputText() + " already exists.", "Duplicate Code", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                newRecord.Code = dlg.GetInputText();
            }
            // take a record of what we're going to do
            var undoRecord = CreateUndoRecord(gridPosition.Records);
            // The new record is registered against the original, matching the AddRecord call
            // below.
            undoRecord.AddNewRecord(newRecord, record);
            lock (_autoBackupManager.Mutex)
            {
                // insert the new record into the database
                _codesDatabase.AddRecord(newRecord, record);
            }
            _gridControl.InitData(_codesDatabase.GetAllRecords(), false, false);
            _gridControl.AddRecord(newRecord, record);
            // when we restore the selection, both the original and the new item are selected
            gridPosition.ReplaceSelectedRecords(new[] { record, newRecord });
            gridPosition.Restore();
            // mark the project as modified
            _dataIsDirty = true;
            UpdateFormTitle();
            UpdateMiscellaneousText();
            // disable the button until the selection changes
            DuplicateButton.Enabled = false; 
        }

    }
}
