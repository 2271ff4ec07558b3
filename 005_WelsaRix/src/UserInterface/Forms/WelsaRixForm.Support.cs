using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CatalogueBasedPricing.Utilities;
using GeneralUserInterfaceComponents;
using GeneralUserInterfaceComponents.Forms;
using WelsaRix.ArticadEmbedded;
using WelsaRix.ProjectData;
using WelsaRix.Properties;
using WelsaRix.UserInterface.ControlHelpers;
using WelsaRix.Units;

namespace WelsaRix.UserInterface.Forms
{
    internal sealed partial class WelsaRixForm
    {
        private const int UpdateControlsDelayMilliseconds = 100;

        #region Edit panel

        /// <summary>
        /// Asks for the edit controls to show the given records, once the selection has settled.
        /// </summary>
        private void StackControlsUpdateRequest(ProjectDatabaseRecord[] selectedRecords)
        {
            lock (_updateControlsRequests)
                _updateControlsRequests.Push(selectedRecords);
            _updateContolsScheduler.Change(UpdateControlsDelayMilliseconds, Timeout.Infinite);
        }

        /// <summary>
        /// Loads the latest requested selection of records into the edit controls.
        /// </summary>
        private void UpdateContols(object state)
        {
            ProjectDatabaseRecord[] records;
            lock (_updateControlsRequests)
            {
                if (!_updateControlsRequests.Any()) return;
                records = _updateControlsRequests.Pop();
                _updateControlsRequests.Clear();
            }
            FormUtilities.ThreadSafe(this, () =>
            {
                CurrentlySelectedRecords = records;
                if (!records.Any()) return;
                SetupStatusUserInterfacesettings();
                var firstRecordSilo = records.First().Silo;
                var allSilosEqual = records.All(r => r.Silo == firstRecordSilo);
                SiloComboBox.SelectedItem = !allSilosEqual ? (object)GenericOptions.NoChangeOption
                    : firstRecordSilo == UnitSilo.SiloType.BaseUnits ? BaseUnitSiloOptionType
                    : firstRecordSilo == UnitSilo.SiloType.WallUnits ? WallUnitSiloOptionType
                    : UndefinedSiloOptionType;
                UpdateTristateCheckbox(ShowPropertyDialogCheckBox, r => r.ShowPropertyDialog);
                UpdateTtypeControls(allSilosEqual, firstRecordSilo);
                UpdateVariableListComboBox(TitleComboBox, r => r.Title);
                UpdateTristateCheckbox(AllowChoiceFromSetCheckBox, r => r.AllowChoiceFromSet);
                UpdateCategoryControls(allSilosEqual, firstRecordSilo);

                UpdateVariableListComboBox(WidthComboBox, r => r.WidthDefinition);
                UpdatePropertyAttributeControl(WidthLevelLabel, r => r.WidthLevelDefinition);
                UpdatePropertyAttributeControl(WidthLockedPictureBox, r => r.WidthLockedDefinition);
                UpdatePropertyAttributeControl(WidthMustHaveValuePictureBox, r => r.WidthMustHaveValueDefinition);
                UpdatePropertyAttributeControl(WidthHiddenPictureBox, r => r.WidthHiddenDefinition);
                UpdateVariableListComboBox(DepthComboBox, r => r.DepthDefinition);
                UpdatePropertyAttributeControl(DepthLevelLabel, r => r.DepthLevelDefinition);
                UpdatePropertyAttributeControl(DepthLockedPictureBox, r => r.DepthLockedDefinition);
                UpdatePropertyAttributeControl(DepthMustHaveValuePictureBox, r => r.DepthMustHaveValueDefinition);
                UpdatePropertyAttributeControl(DepthHiddenPictureBox, r => r.DepthHiddenDefinition);
                UpdateVariableListComboBox(HeightComboBox, r => r.HeightDefinition);
                UpdatePropertyAttributeControl(HeightLevelLabel, r => r.HeightLevelDefinition);
                UpdatePropertyAttributeControl(HeightLockedPictureBox, r => r.HeightLockedDefinition);
                UpdatePropertyAttributeControl(HeightMustHaveValuePictureBox, r => r.HeightMustHaveValueDefinition);
                UpdatePropertyAttributeControl(HeightHiddenPictureBox, r => r.HeightHiddenDefinition);
                UpdateFixedListComboBox(PlinthComboBox, r => r.PlinthDefinition);
                UpdatePropertyAttributeControl(PlinthLevelLabel, r => r.PlinthLevelDefinition);
                UpdatePropertyAttributeControl(PlinthLockedPictureBox, r => r.PlinthLockedDefinition);
                UpdatePropertyAttributeControl(PlinthHiddenPictureBox, r => r.PlinthHiddenDefinition);
                UpdateFixedListComboBox(WorktopComboBox, r => r.WorktopDefinition);
                UpdatePropertyAttributeControl(WorktopLevelLabel, r => r.WorktopLevelDefinition);
                UpdatePropertyAttributeControl(WorktopLockedPictureBox, r => r.WorktopLockedDefinition);
                UpdatePropertyAttributeControl(WorktopHiddenPictureBox, r => r.WorktopHiddenDefinition);
                UpdateFixedListComboBox(PelmetComboBox, r => r.PelmetDefinition);
                UpdatePropertyAttributeControl(PelmetLevelLabel, r => r.PelmetLevelDefinition);
                UpdatePropertyAttributeControl(PelmetLockedPictureBox, r => r.PelmetLockedDefinition);
                UpdatePropertyAttributeControl(PelmetHiddenPictureBox, r => r.PelmetHiddenDefinition);
                UpdateFixedListComboBox(CorniceComboBox, r => r.CorniceDefinition);
                UpdatePropertyAttributeControl(CorniceLevelLabel, r => r.CorniceLevelDefinition);
                UpdatePropertyAttributeControl(CorniceLockedPictureBox, r => r.CorniceLockedDefinition);
                UpdatePropertyAttributeControl(CorniceHiddenPictureBox, r => r.CorniceHiddenDefinition);

                _doorArrangmentUiHelper.SetupDoorArrangementUserInterfaceSettings();
                _applianceUiHelper.SetupApplianceUserInterfaceSettings();
                UpdateGenericPropertyOverridesControls();
                UpdateFreeTextPropertiesControls();

                UpdateVariableListComboBox(PlanComboBox, r => r.PlanDefinition);
                UpdateVariableListComboBox(ThreeDComboBox, r => r.ThreeDDefinition);
                UpdateVariableListComboBox(AttachmentsComboBox, r => r.AttachmentsDefinition);
                UpdateVariableListComboBox(DragDropComboBox, r => r.DragDropDefinition);
                UpdateVariableListComboBox(ShelvesComboBox, r => r.ShelvesDefinition);
                UpdatePropertyAttributeControl(ShelvesLevelLabel, r => r.ShelvesLevelDefinition);
                UpdatePropertyAttributeControl(ShelvesLockedPictureBox, r => r.ShelvesLockedDefinition);
                UpdatePropertyAttributeControl(ShelvesMustHaveValuePictureBox, r => r.ShelvesMustHaveValueDefinition);
                UpdatePropertyAttributeControl(ShelvesHiddenPictureBox, r => r.ShelvesHiddenDefinition);
                UpdateVariableListComboBox(CommentsComboBox, r => r.UserComment);
                EnableUpdateButtons(false);
            });
        }

        #endregion

        #region Previews

        /// <summary>
        /// Shows a unit in ArtiCAD's previews: the given record, or the last one previewed when null.
        /// </summary>
        private void UpdatePreviews(ProjectDatabaseRecord record)
        {
            if (record != null) _lastPreviewedRecord = record;
            record = _lastPreviewedRecord;
            if (record == null || !_articadBlackBox.IsInitialised()) return;
            if (!GetUnitIdCodeLayerAndPropertiesFromRecord(record, out var unitId, out var code, out var roomLayer, out var propertyOverrides)) return;

            _articadBlackBox.SetCustomObject(code, unitId, roomLayer, propertyOverrides);
            var planBitmap = _articadBlackBox.DrawCustomObjectPlanAsBitmap(Math.Max(1, _planHost.Width), Math.Max(1, _planHost.Height));
            _planHost.Image = planBitmap == IntPtr.Zero ? null : Image.FromHbitmap(planBitmap);
        }

        /// <summary>
        /// What ArtiCAD needs to draw a record's unit: its ttype as a number, code, room layer (0 base units, 1 wall units) and property overrides.
        /// </summary>
        internal bool GetUnitIdCodeLayerAndPropertiesFromRecord(ProjectDatabaseRecord record, out int unitId, out string code, out int roomLayer, out string propertyOverrides)
        {
            unitId = -1;
            code = record.Code;
            roomLayer = record.Silo == UnitSilo.SiloType.BaseUnits ? 0 : 1;
            propertyOverrides = null;
            if (record.Silo == UnitSilo.SiloType.Undefined) return false;
            if (!int.TryParse(record.Ttype.TrimStart('-'), out unitId)) return false;
            propertyOverrides = record.GetPropertyOverridesDefinition(_baseUnitDefinitions, _wallUnitDefinitions, Settings.Default.IncludePriceProperty);
            return true;
        }

        /// <summary>
        /// Polls ArtiCAD's launch; once it has finished, shows any problems in the preview panel and stops polling.
        /// </summary>
        private void MonitorArticadBlackBoxLauncher(object state)
        {
            var articadBlackBox = (ArticadBlackBox)state;
            if (!articadBlackBox.IsInitialised() && IsHandleCreated) return;
            _articadBlackBoxLaunchFailurePoller.Change(Timeout.Infinite, Timeout.Infinite);
            if (!IsHandleCreated) return; // the window has closed
            var launchReport = articadBlackBox.GetLaunchReport();
            if (!launchReport.Any()) return;
            FormUtilities.ThreadSafe(this, () => UnitPreviewsControl.ShowTextOverride(
                @"There was a problem with launching ArtiCAD:" + Environment.NewLine + string.Join(Environment.NewLine, launchReport)));
        }

        #endregion

        #region Options

        private void ApplyDefaultFont()
        {
            Font = Settings.Default.DefaultFont;
        }

        private void UserSelectDefaultFont()
        {
            using (var dialog = new FontDialog { Font = Settings.Default.DefaultFont })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                Settings.Default.DefaultFont = dialog.Font;
                Settings.Default.Save();
            }
            ApplyDefaultFont();
        }

        private void SelectGridColumns()
        {
            using (var form = new GridColumnChooserForm())
            {
                form.Init(_gridControl.GetGridColumnManager());
                if (form.ShowDialog(this) != DialogResult.OK) return;
            }
            _gridControl.InitColumns();
            RefreshGrid();
        }

        private void SelectGridColumnAutoSizeMode()
        {
            using (var form = new SingleListSelectItemForm())
            {
                var modes = Enum.GetValues(typeof(DataGridViewAutoSizeColumnMode)).Cast<object>().Where(mode => (DataGridViewAutoSizeColumnMode)mode != DataGridViewAutoSizeColumnMode.NotSet).ToArray();
                form.Init(modes, "Select how the grid's columns size themselves:", Settings.Default.GridColumnAutoSizeMode);
                form.Text = "Grid Column Auto-size Mode";
                if (form.ShowDialog(this) != DialogResult.OK || form.SelectedItem == null) return;
                Settings.Default.GridColumnAutoSizeMode = (DataGridViewAutoSizeColumnMode)form.SelectedItem;
                Settings.Default.Save();
            }
            _gridControl.GetGridColumnManager().UpdateAutoSizeMode();
        }

        #endregion

        #region Pricing repairs

        private void CreatePricingRecordsForUnpricedUnits(ProjectDatabaseRecord[] initialSelection)
        {
            if (_codesDatabase == null) return;
            var unpricedRecords = _codesDatabase.GetAllRecords().Where(record => record.PriceRecord == null).ToArray();
            if (!unpricedRecords.Any())
            {
                MessageBox.Show("All units have pricing records.", "Unpriced Units", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ProjectDatabaseRecord[] selectedRecords;
            using (var dialog = new SelectItemsFromListForm { Text = @"Unpriced Units" })
            {
                dialog.Init("The following units have no pricing record. Please select which ones to create placeholder pricing records for:",
                    unpricedRecords.Cast<object>().ToArray(), initialSelection?.Cast<object>().ToArray());
                if (dialog.ShowDialog() != DialogResult.OK) return;
                selectedRecords = dialog.SelectedItems.Cast<ProjectDatabaseRecord>().ToArray();
            }
            if (!selectedRecords.Any()) return;

            CreateUndoRecord(selectedRecords);
            lock (_autoBackupManager.Mutex)
                _codesDatabase.CreatePricingRecordsUnits(selectedRecords);
            RefreshGrid();
            _dataIsDirty = true;
            UpdateFormTitle();
        }

        private void CopyUnitTitlesToPricingDescriptions()
        {
            var copyManager = new UnitTitlesToPricingDescriptionsCopyManager();
            var recordsToCopy = copyManager.SelectRecordsToCopy(_codesDatabase.GetAllRecords());
            if (recordsToCopy == null || !recordsToCopy.Any()) return;

            ApplicationWait.Cursor.Begin();
            lock (_autoBackupManager.Mutex)
                copyManager.DoCopy(recordsToCopy);
            RefreshGrid();
            _dataIsDirty = true;
            UpdateFormTitle();
            ApplicationWait.Cursor.End();
        }

        private void RepairMismatchedPricing()
        {
            var report = new List<string>();
            ApplicationWait.Cursor.Begin();
            lock (_autoBackupManager.Mutex)
                _codesDatabase.RepairPricingRecordLinks(true, 20, true, report);
            RefreshGrid();
            _dataIsDirty = true;
            UpdateFormTitle();
            ApplicationWait.Cursor.End();
            if (report.Any())
                InfoBoxForm.DisplayText(report, "Pricing Repairs", true, 1024, 600, false);
        }

        private void RestorePricing()
        {
            var report = new List<string>();
            bool restored;
            ApplicationWait.Cursor.Begin();
            lock (_autoBackupManager.Mutex)
            {
                restored = _codesDatabase.RestorePricing(_pricingTypesFilePath, report);
                if (restored) _codesDatabase.RepairPricingRecordLinks(true, 20, true, report);
            }
            ApplicationWait.Cursor.End();
            if (restored)
            {
                RefreshGrid();
                _dataIsDirty = true;
                UpdateFormTitle();
            }
            MenuRestorePricing.Enabled = _codesDatabase.CanRestorePricing;
            if (report.Any())
                InfoBoxForm.DisplayText(report, restored ? "Pricing Restored" : "Pricing Not Restored", true, 1024, 600, false);
        }

        #endregion
    }
}
