/*
 * Event handlers for the catalogue editor's main form: menu items, buttons, combo boxes and grid
 * selection are routed to the form's editing, pricing, preview and file operations, and a few
 * handlers carry their own logic. Edits to project records are made while holding
 * `_autoBackupManager.Mutex`. Each such edit is followed by `RefreshGrid`, setting `_dataIsDirty`
 * and `UpdateFormTitle`. Grid selection changes clear the preview and decide which buttons are
 * enabled before a new preview is drawn. Closing first offers to save; only if that succeeds does
 * it persist splitter layout and shut down auto-backup and the embedded ArtiCAD system. Enabling
 * the Update Selected button starts a timer that flashes its background, counting ticks in the
 * timer's `Tag`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelsaRix.ArticadEmbedded;
using WelsaRix.Properties;
using WelsaRix.Units;
using WelsaRix.UnitProperties;
using WelsaRix.UserInterface.Controls;
using WelsaRix.UserInterface.ControlHelpers;
using WelsaRix.ProjectData;
using GeneralUserInterfaceComponents.Forms;


namespace WelsaRix.UserInterface.Forms
{
    internal sealed partial class WelsaRixForm : Form
    {
        /// <summary>
        /// Lets the user pick one record from the whole pricing data source and assigns it to every
        /// selected grid record. The selection and scroll snapshot is taken first so it can be
        /// restored after `RefreshGrid`. Nothing changes if there is no selection, the dialog is
        /// cancelled, nothing is picked, or the picked item does not implement
        /// `INonJalnetixPriceDataRecord`.
        /// </summary>
        private void ChoosePriceRecordForSelectedItems()
        {
            // Allow filters to be saved away to restore afterwards.
            GridSelectionAndScrollPosition gridSelectionAndScrollPosition = _gridControl.GetGridSelectionAndScrollPosition();
            // The records edited are the ones captured in the snapshot, so the set is fixed at the
            // moment the method starts.
            ProjectDatabaseRecord[] selectedRecords = gridSelectionAndScrollPosition.Records;

            if (!selectedRecords.Any()) return;

            // With one record the title shows that record's `ToString`. With three records it
            // reads "Select Pricing Record for 3 units: " followed by all three names joined with
            // commas.
            string title = selectedRecords.Length == 1
                ? $"Select Pricing Record for {selectedRecords.First()}"
                : $"Select Pricing Record for {selectedRecords.Length} units: {string.Join(", ", selectedRecords.Select(rec => rec.ToString()))}";

            // Select pricing record.
            object[] allItems = _codesDatabase.PricingDataSource.AllRecords.Cast<object>().ToArray();
            CatalogueBasedPricing.PublicAccess.INonJalnetixPriceDataRecord selectedItem;

            int newPriceRecordIndex;
            string newPriceRecordReason, nowTime;
            using (var listSearchForm = new ListSearchForm())
            {
                listSearchForm.Text = title;
                listSearchForm.Init(allItems);
                if (listSearchForm.ShowDialog() != DialogResult.OK) return; // No change made.

                if (listSearchForm.SelectedItem == null) return; // No change made.

                // The `as` cast yields null for items of any other type, and that null is tested
                // after the dialog is disposed.
                selectedItem = listSearchForm.SelectedItem as CatalogueBasedPricing.PublicAccess.INonJalnetixPriceDataRecord;
            }

            if (selectedItem == null) return; // No change made.



            // Determine a pricing index and assign it.
            newPriceRecordIndex = _codesDatabase.PricingDataSource.GetRecordIndex(selectedItem);
            // The index comes from the pricing data source for the chosen record. Every selected
            // record gets the same record, index, reason text and timestamp.
            newPriceRecordReason = "Record selected by user";
            // The "s" format gives the sortable pattern yyyy-MM-ddTHH:mm:ss in local time, with no
            // time zone.
            nowTime = DateTime.Now.ToString("s");

            // All four fields of every record are written inside one lock, so other holders of
            // this mutex never see a record with only some of them changed.
            lock (_autoBackupManager.Mutex)
            {
                foreach (ProjectDatabaseRecord itemRecord in selectedRecords)
                {
                    itemRecord.PriceRecord = selectedItem;
                    itemRecord.PriceRecordIndex = newPriceRecordIndex;
                    itemRecord.PriceRecordMatchingInformation = newPriceRecordReason;
                    itemRecord.ModificationDateTime = nowTime;
                }
            }

            // Update.
            RefreshGrid();
            // The dirty flag is set before `UpdateFormTitle`, so the title update sees the new
            // state.
            _dataIsDirty = true;
            UpdateFormTitle();

            // Restore filters.
            gridSelectionAndScrollPosition.Restore();
        }

        /// <summary>
        /// Reports a crash of the embedded ArtiCAD system twice: first in a modal message box, then
        /// as a lasting message in the previews control. It does not save, close or disable
        /// anything itself.
        /// </summary>
        private void OnArticadSuddenDeath(string errorMessage)
        {
            MessageBox.Show("A catastrophic internal error has occurred in the embedded ArtiCAD system: " + errorMessage + " It is strongly recommended that you save your work to a *different* file immediately and exit. You can then restart this editor.", "Catastrophic Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            UnitPreviewsControl.ShowFatalMessage("The embedded ArtiCAD system has crashed. Please save your work to a *different* file (in case memory has been corrupted), close down the Editor and restart.");
        }

        /// <summary>
        /// All form set-up is deferred to the `Load` event rather than done in the constructor.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            InitialiseForm();
        }

        /// <summary>
        /// If `OptionallySaveDirtyData` returns false, the close is cancelled and none of the
        /// shutdown steps run. Otherwise the base handler runs, splitter positions are stored under
        /// the keys for the current orientation, auto-backup is closed down, settings are saved,
        /// and ArtiCAD is closed last.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Ask the user if they want to save anything.
            if (!OptionallySaveDirtyData())
            {
                // Abandon close.
                e.Cancel = true;
            }
            else
            {
                base.OnFormClosing(e);

                // Store the state of the splitter for when we next reload.
                if (Settings.Default.UseHorizontalConfiguration)
                {
                    Settings.Default.TopFromBottomSplitterDistance = TopFromBottomSplitContainer.SplitterDistance;
                    Settings.Default.ControlsFromPreviewSplitterDistanceHorizontal = ControlsFromPreviewSplitContainer.SplitterDistance;
                    Settings.Default.UpdateControlsEtcSplitterDistanceHorizontal = UpdateControlsEtcSplitContainer.SplitterDistance;
                }
                else
                {
                    // In the vertical configuration, the same `TopFromBottomSplitContainer`
                    // distance is stored under the `LeftFromRight` setting.
                    Settings.Default.LeftFromRightSplitterDistance = TopFromBottomSplitContainer.SplitterDistance;
                    Settings.Default.ControlsFromPreviewSplitterDistanceVertical = ControlsFromPreviewSplitContainer.SplitterDistance;
                    Settings.Default.UpdateControlsEtcSplitterDistanceVertical = UpdateControlsEtcSplitContainer.SplitterDistance;
                }

                // Auto-backup is shut down before settings are saved and before the embedded
                // system is closed.
                _autoBackupManager.CloseDownAutoBackup();
                Settings.Default.Save();

                _articadBlackBox.CloseDown();
            }
        }

        private void MenuFileNewFromSmartServer_Click(object sender, EventArgs e)
        {
            NewProjectFromSmartServer();
        }

        private void MenuFileNewFromLocalPricesFile_Click(object sender, EventArgs e)
        {
            NewProjectFromLocalPricesFile();
        }

        /// <summary>
        /// Changing room system always unloads the project. The user is asked to confirm if there
        /// is unsaved data, or if there are loaded records even without unsaved data. `EmptyData`
        /// runs before `SelectRoomSystem`, so abandoning the choice still leaves the project
        /// cleared.
        /// </summary>
        private void MenuSelectRoomSystem_Click(object sender, EventArgs e)
        {
            // Check for data and warn the user.
            if (_dataIsDirty)
            {
                // Give user the option to abandon.
                DialogResult result = MessageBox.Show("This will require the current project to be unloaded, losing unsaved data. Are you sure you wish to continue and change the Room System?", "Change Room System", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                // Any answer other than OK leaves the project loaded and untouched.
                if (result != DialogResult.OK) return;
            }
            else if (_codesDatabase != null && _codesDatabase.GetAllRecords().Any())
            {
                DialogResult result = MessageBox.Show("This will require the current project to be unloaded (although there is currently no unsaved data). Are you sure you wish to continue and change the Room System?", "Change Room System", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                // Same as above: only OK lets the unload go ahead.
                if (result != DialogResult.OK) return;
            }

            // Eliminate existing project as it will no longer be relevant.
            EmptyData();

            // Ask the user which room system they wish to edit - show the combobox to allow this.
            if (!SelectRoomSystem())
            {
                // User has abandoned the process.
                return;
            }

            // Change the handler to this new Room System.
            if (ChangeToRoomSystem(_articadRoomSystemIndex))
            {
                // Nothing more to do.
                return;
            }

            // Go through the exit strategy.
            ArticadBlackBox articadBlackBox = _articadBlackBox;
            // `?.` makes this true only when the black box exists and reports that it is not
            // initialised. A null black box yields null rather than false, so it gets the generic
            // message.
            if (articadBlackBox?.IsInitialised() == false)
            {
                MessageBox.Show("ERROR: Could not change room system because the embedded ArtiCAD system has not finished initialising.", "Change Room System", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }            
            else
            {
                MessageBox.Show("ERROR: Could not change room system for some unknown reason.", "Change Room System", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Passes both flags as true, unlike any other caller of `LoadSystemFiles` in these
        /// handlers.
        /// </summary>
        private void MenuOverrideArticadSystemFiles_Click(object sender, EventArgs e)
        {
            // Allow reload of the base definitions file.
            LoadSystemFiles(notJustBaseAndWallUnitFiles: true, askUser: true);
        }

        private void MenuFileOpenProject_Click(object sender, EventArgs e)
        {
            OpenProject();
        }

        /// <summary>
        /// `File.Exists` is false when there is no current path or the file has been removed, and
        /// in both cases Save falls back to Save As.
        /// </summary>
        private void MenuFileSaveProject_Click(object sender, EventArgs e)
        {
            // If we have a filename for this one then use it...
            if (File.Exists(_currentProjectPath))
            {
                SaveProject(_currentProjectPath);
            }
            else
                SaveProjectAs();
        }

        /// <summary>
        /// Save As checks that data is present first; plain Save does not make that check before
        /// saving to an existing path.
        /// </summary>
        private void MenuFileSaveProjectAs_Click(object sender, EventArgs e)
        {
            if (!CheckDataPresent()) return;
            SaveProjectAs();
        }

        private void MenuFileUpdateProject_Click(object sender, EventArgs e)
        {
            // The Update Project menu passes false, while Add New Items passes true to the same
            // method.
            UpdateProjectFromLocalPricesFile(false);
        }

        private void MenuFileAddNewItems_Click(object sender, EventArgs e)
        {
            UpdateProjectFromLocalPricesFile(true);
        }

        private void MenuAddUpdateManufacturersAppliances_Click(object sender, EventArgs e)
        {
            AddOrUpdateManufacturersAppliances();
        }

        private void MenuFileProduceCatalogueFiles_Click(object sender, EventArgs e)
        {
            ProduceCatalogueFiles(_codesDatabase);
        }

        /// <summary>
        /// Builds a temporary `ProjectDatabase` holding only the grid's currently filtered records.
        /// The full pricing source is copied onto it, so catalogue output covers just the filtered
        /// units.
        /// </summary>
        private void MenuFileProduceCodesFilesFromCurrentlyFilteredRecords_Click(object sender, EventArgs e)
        {
            ProjectDatabase projectDatabase = new ProjectDatabase();
            projectDatabase.ReplaceRecords(_gridControl.GetFilteredRecords());
            projectDatabase.OverwritePricing(_codesDatabase.PricingDataSource);
            ProduceCatalogueFiles(projectDatabase);
        }

        private void MenuFileProduceSpreadsheet_Click(object sender, EventArgs e)
        {
            ProduceSpreadsheet(_codesDatabase);
        }

        /// <summary>
        /// Needs a loaded database. The retro-fit dialog is shown while the backup mutex is held,
        /// so other holders wait for the whole modal edit.
        /// </summary>
        private void MenuRetroFitPricePropertiesToCodesFile_Click(object sender, EventArgs e)
        {
            if (_codesDatabase == null)
            {
                MessageBox.Show("Load in a pricing database first!", "No Pricing Data", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            using (RetroFitPricePropertyForm retroFitPricePropertyForm = new RetroFitPricePropertyForm())
            {
                retroFitPricePropertyForm.Init(_codesDatabase.GetAllRecords());
                // The lock lasts until the dialog closes, not just for the time it takes to open
                // it.
                lock (_autoBackupManager.Mutex)
                {
                    retroFitPricePropertyForm.ShowDialog();
                }
            }

        }

        /// <summary>
        /// Loads a layered item categories text file and applies it to all records in the database.
        /// Problems found in the file are listed, and the user can still choose to apply it. The
        /// database is changed under the backup mutex, then the grid is refreshed and the project
        /// is marked dirty.
        /// </summary>
        private void MenuRetroFitLayeredItemCategories_Click(object sender, EventArgs e)
        {
            if (_codesDatabase == null)
            {
                MessageBox.Show("Load in a pricing database first!", "No Pricing Data", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            string newLayeredItemsFilename;
            using (OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Title = "Select Layered Item Categories File",
                Filter = @"Layered Item Categories Files|*.txt|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false
            })
            {
                try
                {
                    // The dialog starts in the folder of the last base unit file. If that stored
                    // path cannot be parsed, the two caught exceptions leave the dialog's default
                    // folder.
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Settings.Default.LastBaseUnitFile);
                }
                catch (ArgumentException)
                {
                }
                catch (PathTooLongException)
                {
                }
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Get the file that was selected.
                newLayeredItemsFilename = openFileDialog.FileName;
            }

            // Load the layered item categories file.
            List<string> errorMessages = new List<string>();
            var layeredItemCategoriesInterpreter = new LayeredItemCatergoriesInterpreter();
            // Problems with the file are reported back through `errorMessages`, which is checked
            // below.
            layeredItemCategoriesInterpreter.Init(newLayeredItemsFilename, errorMessages);


            // Warn the user that there were problems - but allow them to continue if there were.
            if (errorMessages.Any())
            {
                // OK means apply despite the listed problems. Any other result returns before the
                // data is touched.
                DialogResult result = InfoQuestionBoxForm.DisplayQuestion("Issues With Layered Item Categories File", "Do you wish to continue to apply these categories?", true, "The following problems were found in the file \"" + newLayeredItemsFilename + "\":", errorMessages, MessageBoxIcon.Hand);
                if (result != DialogResult.OK) return;
            }

            // Use it to update the data.
            lock (_autoBackupManager.Mutex)
            {
                _codesDatabase.ApplyLayeredItemCategories(layeredItemCategoriesInterpreter);
            }

            // Update.
            RefreshGrid();
            _dataIsDirty = true;
            UpdateFormTitle();            
        }

        private void ReverseEngineerFromCodesFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewProjectFromReverseEngineeringCodesFiles();
        }

        private void MenuFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MenuEditUndo_Click(object sender, EventArgs e)
        {
            UndoLastEdit();
        }

        private void MenuEditRedo_Click(object sender, EventArgs e)
        {
            RedoLastUndo();
        }

        private void MenuCopySelectedUnits_Click(object sender, EventArgs e)
        {
            CopySelectedUnits();
        }

        private void PasteSingleUnitSettings_Click(object sender, EventArgs e)
        {
            PasteSettings(0);
        }

        private void MenuSelectAllUnits_Click(object sender, EventArgs e)
        {
            SelectAllUnits();
        }

        /// <summary>
        /// The all-records menu passes false and the filtered-records menu below passes true.
        /// </summary>
        private void MenuAutoFillAllBlankSilosAndTtypes_Click(object sender, EventArgs e)
        {
            AutoFillBlankSilosAndTtypes(false);
        }

        private void MenuAutoFillFilteredBlankSilosAndTtypes_Click(object sender, EventArgs e)
        {
            AutoFillBlankSilosAndTtypes(true);
        }

        private void MenuConfigureAutofillData_Click(object sender, EventArgs e)
        {
            ConfigureAutofillData();
        }

        private void MenuAbsorbGenericProperties_Click(object sender, EventArgs e)
        {
            AbsorbGenericProperties(true);
        }

        private void MenuEditPricing_Click(object sender, EventArgs e)
        {
            EditPricing();
        }

        private void MenuCreatePricingRecordsForUnpricedUnits_Click(object sender, EventArgs e)
        {
            // Both create-records menus pass null as their argument.
            CreatePricingRecordsForUnpricedUnits(null);
        }

        private void MenuCreateUnitsFromUnlinkedPricingRecords_Click(object sender, EventArgs e)
        {
            CreateTelmerixRecordsForUnlinkedPricingRecords(null);
        }

        private void MenuCopyPricingDescriptionsToUnits_Click(object sender, EventArgs e)
        {
            CopyPricingDescriptionsToUnits();
        }

        private void MenuCopyUnitTitlesToPricingDescriptions_Click(object sender, EventArgs e)
        {
            CopyUnitTitlesToPricingDescriptions();
        }

        private void MenuRepairMismatchedPricing_Click(object sender, EventArgs e)
        {
            RepairMismatchedPricing();
        }

        private void MenuRestorePricing_Click(object sender, EventArgs e)
        {
            RestorePricing();
        }

        private void MenuOptionsSelectGridColumns_Click(object sender, EventArgs e)
        {
            SelectGridColumns();
        }

        private void MenuSelectGridColumnAutoSizeMode_Click(object sender, EventArgs e)
        {
            SelectGridColumnAutoSizeMode();
        }

        /// <summary>
        /// Reads the menu item's `Checked` state after the click has toggled it, and saves it to
        /// settings straight away.
        /// </summary>
        private void MenuOptionsSaveFiltersWithProject_Click(object sender, EventArgs e)
        {
            Settings.Default.SaveFiltersInProject = MenuSaveFiltersWithProject.Checked;
            Settings.Default.Save();
        }

        /// <summary>
        /// Switching the option off needs a Yes. Any other answer re-checks the menu and returns
        /// without saving the setting or refreshing the preview. Switching it on is saved without
        /// asking, and both saved paths refresh the preview with false.
        /// </summary>
        private void MenuIncludePriceProperty_Click(object sender, EventArgs e)
        {
            // Double check if we're switching this off.
            if (!MenuIncludePriceProperty.Checked)
            {
                DialogResult confirmSwitchOff = MessageBox.Show("Are you sure you want to switch off Include Price Property?" + Environment.NewLine + "You will find that new codes not in the price list will not be given a price in ArtiCAD", "Switch off Include Price Property", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (confirmSwitchOff != DialogResult.Yes)
                {
                    // Override it again.
                    MenuIncludePriceProperty.Checked = true;
                    return;
                }
            }

            // Store this change for when we next load this file.
            Settings.Default.IncludePriceProperty = MenuIncludePriceProperty.Checked;
            Settings.Default.Save();

            // Force a preview update.
            ShowUpdatePreview(false);
        }

        private void MenuResetLayout_Click(object sender, EventArgs e)
        {
            ResetFormLayout();
        }

        private void MenuFlipOrientation_Click(object sender, EventArgs e)
        {
            FlipFormOrientation();
        }

        /// <summary>
        /// `Checked` is flipped here, before `TogglePreviewWindowAttachment` runs, so that method
        /// sees the new state.
        /// </summary>
        private void MenuDetachPreviewWindow_Click(object sender, EventArgs e)
        {
            MenuDetachPreviewWindow.Checked = !MenuDetachPreviewWindow.Checked;
            TogglePreviewWindowAttachment();
        }

        /// <summary>
        /// Re-renders the previews for the last previewed record so the door option takes effect.
        /// Nothing happens if no record has been previewed yet.
        /// </summary>
        private void MenuRemoveDoorsInPreview_Click(object sender, EventArgs e)
        {
            if (_lastPreviewedRecord != null) UpdatePreviews(_lastPreviewedRecord);
        }

        private void MenuDefaultFont_Click(object sender, EventArgs e)
        {
            UserSelectDefaultFont();
        }

        /// <summary>
        /// Runs on every grid selection change. It clears the preview and disables Make Left And
        /// Right first, so every early return leaves that button off. Duplicate is enabled only for
        /// exactly one record. Restore is enabled if any selected record has a non-blank original
        /// definition.
        /// </summary>
        private void GridControl_OnItemselectionChange(object sender, GridControl.ItemSelectionChangeEventArgs args)
        {
            // Blank the preview scene.
            _openGlPreviewerControl.ClearOpenGlPreviewScene();
            MakeLeftAndRightButton.Enabled = false;

            // An empty selection returns after the button states are set but before the stack
            // controls are updated.
            var selectedRecords = args.SelectedRecords;

            DuplicateButton.Enabled = selectedRecords.Length == 1;
            RestoreOriginalButton.Enabled =
                selectedRecords.Any(record => !string.IsNullOrWhiteSpace(record.OriginalCodesFileDefinition));

            // Stop if we have no data.
            if (!selectedRecords.Any()) return;

            // Update the Unit details panel with the details of this element.
            StackControlsUpdateRequest(selectedRecords);


            // Get some data parameters.
            ProjectDatabaseRecord itemRecord = selectedRecords.First();
            // Compared with "" exactly, so a Ttype of only spaces goes on to the checks below. A
            // blank first Ttype returns before any preview is drawn.
            string firstRecordTtype = itemRecord.Ttype;
            // If an item has a blank codes definition...
            if (firstRecordTtype == "")
            {
                // Handle gracefully...
                return;
            }

            // Deal with multiple selections
            if (selectedRecords.Length != 1)
            {
                // Set up vars for scanning the selected records.
                UnitSilo.SiloType firstRecordSilo = itemRecord.Silo;
                // The first record's override string is built once and then compared with every
                // selected record's string, including its own.
                string firstRecordPropertyOverrides = itemRecord.GetPropertyOverridesDefinition(_baseUnitDefinitions, _wallUnitDefinitions, Settings.Default.IncludePriceProperty);

                // If we have different Silos, there's nothing more to do.
                if (selectedRecords.Any(rec => rec.Silo != firstRecordSilo || rec.Ttype != firstRecordTtype))
                    return;

                // Otherwise, we can assume that we can make left and right versions now.
                MakeLeftAndRightButton.Enabled = true;

                // Check that these all share the same property overrides.
                if (selectedRecords.Any(rec => rec.GetPropertyOverridesDefinition(_baseUnitDefinitions, _wallUnitDefinitions, Settings.Default.IncludePriceProperty) != firstRecordPropertyOverrides))
                {
                    return;
                }
            }
            // Reached for a single record, or for several records that share silo, Ttype and
            // overrides.
            MakeLeftAndRightButton.Enabled = true;

                        
            // Only the first selected record is previewed, since the others have been shown to
            // match it.
            UpdatePreviews(itemRecord);
        }

        /// <summary>
        /// Internal so that controls set up outside these handlers can subscribe; it always asks
        /// for a preview update with true.
        /// </summary>
        internal void ControlChangedNeedingUpdatePreview(object sender, EventArgs e)
        {
            ShowUpdatePreview(true);
        }

        /// <summary>
        /// Called when a property attribute changes: refreshes the attribute image of the sending control
        /// and then updates the preview.
        /// </summary>
        private void PropertyAttributeChanged(object sender, EventArgs e)
        {
            // Update the attribute status.
            Control sendingControl = sender as Control;
            // A sender that is not a `Control` is ignored completely, including the preview
            // update.
            if (sendingControl == null) return;

            // The control's `Tag` is expected to hold its image manager. If it holds anything
            // else, the image is not refreshed, but the preview is still updated.
            PropertyAttributeImageManager imageManager = sendingControl.Tag as PropertyAttributeImageManager;
            imageManager?.ConfigureControlAppearance();

            // Then update the preview.
            ControlChangedNeedingUpdatePreview(sender, e);
        }

        /// <summary>
        /// If the selection is not a `UnitSilo`, `ChangeSilo` receives null.
        /// </summary>
        private void SiloComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UnitSilo item = SiloComboBox.SelectedItem as UnitSilo;
            ChangeSilo(item);
        }

        private void BothSilosButton_Click(object sender, EventArgs e)
        {
            MakeDuplicateSiloUnits();
        }

        /// <summary>
        /// Repopulates the door arrangement and appliance combos for the chosen unit definition,
        /// then refreshes the preview. If the selection is not a `UnitDefinition`, each combo gets
        /// only the null option, selected at index 0. In that case the generic overrides control is
        /// not reset and no preview update is requested.
        /// </summary>
        private void TtypeComboBoxSelectionChanged(object sender, EventArgs e)
        {
            // Ensure we are blank to start with.
            DoorArrangementIndexComboBox.Items.Clear();
            ApplianceIndexComboBox.Items.Clear();

            // Configure doors for this element.
            UnitDefinition unitDefinition = TtypeComboBox.SelectedItem as UnitDefinition;
            if (unitDefinition == null)
            {
                // This is not a codes file we recognise - so offer only the null options.
                DoorArrangementIndexComboBox.Items.Add(GenericOptions.NullOption);
                DoorArrangementIndexComboBox.SelectedIndex = 0;

                ApplianceIndexComboBox.Items.Add(GenericOptions.NullOption);
                ApplianceIndexComboBox.SelectedIndex = 0;
            }
            else
            {
                var doorArrangmentDefinitionsCount = unitDefinition.DoorArrangementPropertyDefinitions.Length;
                // Each helper is reset using the number of property definitions the new unit
                // definition declares.
                _doorArrangmentUiHelper.ResetApplianceUiSettings(doorArrangmentDefinitionsCount, unitDefinition);
                
                var applianceDefinitionsCount = unitDefinition.AppliancePropertyDefinitions.Length;
                _applianceUiHelper.ResetApplianceUiSettings(applianceDefinitionsCount);

                // Configure generic properties for this unit (i.e. ones that do not affect layout).
                GenericPropertyOverridesControl.Init(unitDefinition, new GenericPropertyOverrides[0]);

                // Force a preview update.
                ShowUpdatePreview(true);
            }
        }

        private void CategoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enabling this button also starts its flash, through
            // `UpdateSelectedButton_EnableChanged`.
            UpdateSelectedButton.Enabled = true;
        }

        private void RestoreOriginalButton_Click(object sender, EventArgs e)
        {
            RestoreSelectedUnitsOriginalDefinitions();
        }

        private void MakeLeftAndRightButton_Click(object sender, EventArgs e)
        {
            CreateSelectedUnitsLeftAndRightVersions();
        }

        private void DuplicateButton_Click(object sender, EventArgs e)
        {
            CreateDuplicateItem();
        }

        private void PriceButton_Click(object sender, EventArgs e)
        {
            ChoosePriceRecordForSelectedItems();
        }

        private void UpdateSelectedButton_Click(object sender, EventArgs e)
        {
            // The selection is read once, and an empty selection does nothing.
            ProjectDatabaseRecord[] selectedRecords = CurrentlySelectedRecords;

            if (!selectedRecords.Any()) return;

            UpdateRecordsFromEditControls(selectedRecords);
        }

        private void PreviewProposedChangeButton_Click(object sender, EventArgs e)
        {
            PreviewProposedChanges();
        }

        private void TtypeSearchButton_Click(object sender, EventArgs e)
        {
            using (var listSearchForm = new ListSearchForm())
            {
                // The search list is seeded with every item in the Ttype combo and starts on the
                // current selection. The combo changes only on OK with an item picked.
                listSearchForm.Init(TtypeComboBox.Items.Cast<object>().ToArray());
                listSearchForm.SelectedItem = TtypeComboBox.SelectedItem;
                if (listSearchForm.ShowDialog() == DialogResult.OK && listSearchForm.SelectedItem != null)
                    TtypeComboBox.SelectedItem = listSearchForm.SelectedItem;
            }
        }

        private void CategorySearchAddButton_Click(object sender, EventArgs e)
        {
            SearchAndAddCategories();
        }

        private void CategorySortButton_Click(object sender, EventArgs e)
        {
            SortCategories();
        }

        private void DoorArrangementSearchButton_Click(object sender, EventArgs e)
        {
            _doorArrangmentUiHelper.SearchDoorArrangements();
        }

        /// <summary>
        /// Applies one door arrangement to all selected units. This is allowed only when the helper
        /// confirms the records are fully defined and share property definitions. A mismatch is
        /// reported ahead of missing definitions when both flags are set. If the check fails with
        /// neither flag set, the handler returns without a message.
        /// </summary>
        private void SelectDoorArrangmentButton_Click(object sender, EventArgs e)
        {
            // Check that we're set up properly.
            if (_articadBlackBox == null) return;

            // Check that we are allowed to select here.
            bool missingDefinitions;
            bool mismatch;            
            if (!_doorArrangmentUiHelper.CanSelectDoorArrangementFromRecords(CurrentlySelectedRecords, out missingDefinitions, out mismatch))
            {
                if (mismatch)
                {
                    MessageBox.Show("ERROR: The selected units all have to have the same property definitions to be able to select the same door arrangement for all of them.", "Incompatible Units", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (missingDefinitions)
                {
                    MessageBox.Show("ERROR: The selected units all have to be properly defined to be able to select the same door arrangement for all of them.", "Undefined Units", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                return;
            }
            
            // Get the attributes of this unit.
            int codeFileIndex;
            string codeLayerName;
            int componentPropertyIndex;
            string componentPropertyValue;

            // Only the first record's attributes are read; the check above has already required
            // the selection to match. If the lookup fails, nothing happens.
            if (!GetUnitIdCodeLayerAndPropertiesFromRecord(CurrentlySelectedRecords.First(), out codeFileIndex, out codeLayerName,
                out componentPropertyIndex, out componentPropertyValue)) return;

            // Passes in every custom door arrangement already used in the database, together with
            // its units.
            _doorArrangmentUiHelper.SelectOrCustomiseDoorArrangement(codeFileIndex, componentPropertyIndex, componentPropertyValue, _codesDatabase.GetAllCustomDoorArrangementDefinitionsInUseAlongWithTheirUnits());
        }

        internal void DoorArrangementIndexComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _doorArrangmentUiHelper.DoorArrangementIndexComboBoxSelectedIndexChangedDoor();
        }

        internal void DoorArrangementControlChangedNeedingUpdatePreview(object sender, EventArgs e)
        {
            // The helper decides from the sending combo whether a preview refresh is needed; a
            // non-`ComboBox` sender reaches it as null.
            if (_doorArrangmentUiHelper.DoorArrangementControlChangedNeedingUpdatePreview(sender as ComboBox))
                ControlChangedNeedingUpdatePreview(sender, e);
        }

        internal void ApplianceIndexComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _applianceUiHelper.ApplianceIndexComboBoxSelectedIndexChanged();
        }

        /// <summary>
        /// `TextChanged` is detached while the appliances reload, so changes made by the reload do
        /// not each trigger a preview. It is then reattached and a single refresh is requested.
        /// </summary>
        internal void ApplianceFileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Suppress the control changing.
            ApplianceFileComboBox.TextChanged -= ApplianceControlChangedNeedingUpdatePreview;
            _applianceUiHelper.ReloadAppliances();
            ApplianceFileComboBox.TextChanged += ApplianceControlChangedNeedingUpdatePreview;

            ControlChangedNeedingUpdatePreview(sender, e);
        }

        internal void ApplianceControlChangedNeedingUpdatePreview(object sender, EventArgs e)
        {
            _applianceUiHelper.ApplianceControlChangedNeedingUpdatePreview(sender, e);
        }

        private void AppliancesConfigureButton_Click(object sender, EventArgs e)
        {
            _applianceUiHelper.ConfigureApplianceProperty();
        }

        /// <summary>
        /// A click on an attribute control lets its tagged image manager ask the user for a choice.
        /// Non-controls and controls with any other tag do nothing.
        /// </summary>
        private void AttributeControl_Click(object sender, EventArgs e)
        {
            Control gereralControl = sender as Control;
            PropertyAttributeImageManager imageManager = gereralControl?.Tag as PropertyAttributeImageManager;
            imageManager?.GetUserSelection();
        }

        private void StatusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableUpdateButtons(true);
        }

        private void CommentsComboBox_TextChanged(object sender, EventArgs e)
        {
            EnableUpdateButtons(true);
        }

        /// <summary>
        /// Each time the button becomes enabled, the flash restarts from tick 0. When it is
        /// disabled, the timer stops and the background returns to the system control colour.
        /// </summary>
        private void UpdateSelectedButton_EnableChanged(object sender, EventArgs e)
        {
            if (UpdateSelectedButton.Enabled)
            {
                _updateButtonFlashTimer.Enabled = true;
                _updateButtonFlashTimer.Tag = 0;
                _updateButtonFlashTimer.Start();
            }
            else
            {
                _updateButtonFlashTimer.Stop();
                _updateButtonFlashTimer.Enabled = false;
                UpdateSelectedButton.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Works out where the current tick falls in the flash cycle and turns that into a blend
        /// factor that rises from 0 to 1 and back to 0 once per `UpdateButtonFlashPeriod`.
        /// </summary>
        private void UpdateButtonFlashTimerOnTick(object sender, EventArgs e)
        {
            // `Tag` holds a boxed int, which is set to 0 whenever the button is enabled; a null
            // `Tag` also counts as 0.
            int timerCount = (int)(_updateButtonFlashTimer.Tag ?? 0);

            // To avoid loss of accuracy of the Tick time, use counter of ticks to index phase in a cycle. This avoids rounding errors.
            int phaseInCycleMs = timerCount * _updateButtonFlashTimer.Interval % UpdateButtonFlashPeriod;
            double blend = (double)phaseInCycleMs / UpdateButtonFlashPeriod;
            // For example, with a 50 ms interval and a 1000 ms period: tick 5 gives phase 250,
            // blend 0.25, doubled to 0.5. Tick 10 gives 500, which is not over 0.5, so the blend
            // becomes 1.0. Tick 15 gives 750, folded to 0.25, then 0.5.
            if (blend > 0.5) blend = 1.0 - blend;
            blend *= 2;

            // Move to next stage.
            timerCount++; 
            // The incremented count is stored back in `Tag`, so the next tick moves one interval
            // further through the cycle.
            _updateButtonFlashTimer.Tag = timerCount;

            // Set the color.            
            UpdateSelectedButton.BackColor = BlendColours(Color.LightSeaGreen, SystemColors.Control, blend);
        }

        /// <summary>
        /// Disposes the designer-created components only when disposing managed resources; the base
        /// `Dispose` always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) components?.Dispose();
            base.Dispose(disposing);
        }
    }
}
