/*
 * Moves project records through several bulk edits: pasting settings from the clipboard, guessing
 * silo and Ttype values, absorbing generic properties, and relinking records to an edited pricing
 * database. Each edit takes its records from the grid selection, the grid filter or
 * _codesDatabase. Most edits call CreateUndoRecord before changing anything, then set
 * _dataIsDirty, update the title and refresh the grid. Pricing changes to the database's records
 * are made while holding _autoBackupManager.Mutex. Long-running steps are wrapped in matching
 * ApplicationWait.Cursor.Begin and End calls.
 */
using System;
using GeneralUserInterfaceComponents.Forms;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WelsaRix.ProjectData;
using WelsaRix.ProjectStorage;
using WelsaRix.UserInterface.Controls;
using WelsaRix.Units;
using WelsaRix.Doors;
using WelsaRix.UserInterface.ControlHelpers;
using GeneralUserInterfaceComponents;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text;

namespace WelsaRix.UserInterface.Forms
{
    internal sealed partial class WelsaRixForm : Form
    {
        /// <summary>
        /// Copies the clipboard record at clipboardRecordIndex into every selected record. For
        /// example, if the clipboard holds two records, index 1 pastes the second one and index 2
        /// pastes nothing.
        /// </summary>
        private void PasteSettings(int clipboardRecordIndex)
        {
            // The selection is read once, so the undo snapshot, the copy and the grid update all
            // use the same set of records.
            var selectedRecords = CurrentlySelectedRecords;
            if (!selectedRecords.Any())
            {
                MessageBox.Show("There are no selected records to paste data to!", "Clipboard Paste Redundant",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The snapshot is recorded before any record is modified, so the paste can be undone
            // as one step.
            CreateUndoRecord(selectedRecords);

            var records = GetClipboardProjectDatabaseRecords();
            // A clipboard with no readable records, or fewer records than the index needs, ends
            // the paste without changing anything.
            if (records == null || !records.Any() || records.Length <= clipboardRecordIndex)
                return;

            foreach (var record in selectedRecords)
                record.CopyFrom(records[clipboardRecordIndex], true);

            _dataIsDirty = true;
            UpdateFormTitle();
            _gridControl.UpdateRecords(selectedRecords, false);
        }

        /// <summary>
        /// Returns null when the clipboard holds no DataObject, lacks the custom WelsaRix format,
        /// or holds an empty string. Otherwise it parses the XML and inflates one new record from
        /// each Record element. Malformed XML makes LoadXml throw.
        /// </summary>
        private static ProjectDatabaseRecord[] GetClipboardProjectDatabaseRecords()
        {
            if (!(Clipboard.GetDataObject() is DataObject dataObjects))
                return null;
            if (!dataObjects.GetDataPresent(WelsaRixClipboardDataFormat))
                return null;
            var strRecordsXml = dataObjects.GetData(WelsaRixClipboardDataFormat) as string;

            if (string.IsNullOrEmpty(strRecordsXml))
                return null;

            // Setting XmlResolver to null stops the parser from fetching any external DTD or
            // entity that the clipboard XML refers to.
            var recordsDocument = new XmlDocument { XmlResolver = null };
            recordsDocument.LoadXml(strRecordsXml);
            // The absolute path matches only Record elements directly under a root Records
            // element. XML with any other root gives an empty array, which callers treat the same
            // as no data.
            var recordNodes = recordsDocument.SelectNodes("/Records/Record")?.Cast<XmlNode>().ToArray();

            if (recordNodes == null)
                return null;

            var records = new List<ProjectDatabaseRecord>(recordNodes.Length);
            foreach (var recordNode in recordNodes)
            {
                var record = new ProjectDatabaseRecord();

                record.Inflate(recordNode);
                records.Add(record);
            }
            return records.ToArray();
        }

        private void SelectAllUnits()
        {
            // Selects every record that passes the grid's current filter, not every record in the
            // database.
            _gridControl.SetSelectedRecords(_gridControl.GetFilteredRecords(), false);
        }

        /// <summary>
        /// Does nothing when no database is loaded or the system-file check fails. Otherwise it
        /// autofills either the filtered grid records or all database records.
        /// </summary>
        private void AutoFillBlankSilosAndTtypes(bool onlyDoFilteredRecords)
        {
            if (_codesDatabase == null)
                return;
            if (!CheckSystemFilesPresent(false)) return;

            var records = onlyDoFilteredRecords ? _gridControl.GetFilteredRecords() : _codesDatabase.GetAllRecords();

            AutoFillSiloAndTtype(records);
        }

        /// <summary>
        /// Works in two passes. The first pass assigns guessed silos and collects Ttype guesses in
        /// _lastTtypeGuesses. The second pass applies only the guesses whose match rank reaches a
        /// threshold derived from the spread of all the ranks.
        /// </summary>
        private void AutoFillSiloAndTtype(ProjectDatabaseRecord[] recordsToAutoFill)
        {
            CreateUndoRecord(recordsToAutoFill);
            ApplicationWait.Cursor.Begin();

            // _lastTtypeGuesses is also handed to the autofill configuration dialog, so clearing
            // it leaves only this run's guesses for that dialog to show.
            _lastTtypeGuesses.Clear();

            // Unit definitions are parsed with the current configuration before any record is
            // scored, because GetBestTtype compares records against these parsed definitions.
            Parallel.ForEach(_baseUnitDefinitions, definition => definition.ParseDescription(_autoFillConfigurationData));
            Parallel.ForEach(_wallUnitDefinitions, definition => definition.ParseDescription(_autoFillConfigurationData));

            Parallel.ForEach(recordsToAutoFill, record =>
            {
                // A silo is guessed only for records not already in base or wall units. Records
                // that already have one of those silos get their silo comment cleared instead.
                if (record.Silo != UnitSilo.SiloType.BaseUnits &&
                    record.Silo != UnitSilo.SiloType.WallUnits)
                    record.GuessAndAssignSilo(_autoFillConfigurationData);
                else
                    record.AutoSiloComment = "";

                // This check runs after the silo guess, so a record that was just guessed into
                // base or wall units also gets a Ttype guess. That guess uses only the definitions
                // for its silo. The guess is stored here and applied later, not assigned now.
                if (record.Ttype == "" && (record.Silo == UnitSilo.SiloType.BaseUnits ||
                                           record.Silo == UnitSilo.SiloType.WallUnits))
                    _lastTtypeGuesses.GetOrAdd(record, record.GetBestTtype(_autoFillConfigurationData,
                        record.Silo == UnitSilo.SiloType.BaseUnits
                            ? _baseUnitDefinitions.ToArray()
                            : _wallUnitDefinitions.ToArray()));
                else
                    record.AutoTtypeComment = "";
            });

            // With no guesses, DefaultIfEmpty makes both bounds the default value, zero.
            var matchRankLow = _lastTtypeGuesses.Select(mapping => mapping.Value.Item2).DefaultIfEmpty().Min();
            var matchRankHigh = _lastTtypeGuesses.Select(mapping => mapping.Value.Item2).DefaultIfEmpty().Max();
            // The threshold interpolates between the lowest and highest rank. For example, a low
            // of 0.2, a high of 0.8 and a threshold setting of 0.5 give 0.2 + 0.6 × 0.5 = 0.5.
            var acceptanceDefinition = matchRankLow + (matchRankHigh - matchRankLow) * _autoFillConfigurationData
                .PotentialMatchAcceptanceThreshold;
            foreach (var kvPair in _lastTtypeGuesses)
            {
                // Ranks strictly below the threshold are skipped, and equal ranks are accepted. So
                // when every guess has the same rank, all of them are applied.
                if (kvPair.Value.Item2 < acceptanceDefinition)
                    continue;
                {
                    kvPair.Key.Ttype = kvPair.Value.Item1.Ttype;
                    var bestUnitDefinition = kvPair.Value.Item1;
                    kvPair.Key.Ttype = bestUnitDefinition.Ttype;
                    kvPair.Key.TtypeDescription = bestUnitDefinition.DescriptionWithoutSet;
                    // no need to update silo as that will automatically have been set earlier on
                }
            }
            _dataIsDirty = true;
            ApplicationWait.Cursor.End();
            _gridControl.UpdateRecords(recordsToAutoFill, false);
        }

        /// <summary>
        /// Passes all record titles (or an empty array when no database is loaded), the last Ttype
        /// guesses and both definition lists to the configuration dialog. PersistData runs only
        /// when the dialog returns OK.
        /// </summary>
        private void ConfigureAutofillData()
        {
            var titles = _codesDatabase?.GetAllRecords().Select(record => record.Title).ToArray() ?? new string[0];
            using var form = new ConfigureAutoFillDataForm();

            form.Init(_autoFillConfigurationData, _lastTtypeGuesses, _baseUnitDefinitions.ToArray(),
                _wallUnitDefinitions.ToArray(), titles);

            if (form.ShowDialog() != DialogResult.OK)
                return;

            _autoFillConfigurationData.PersistData();
        }

        /// <summary>
        /// Runs the absorb on deep copies, so the real records stay untouched until the user
        /// confirms the summary. A copy is kept only when its AbsorbGenericProperties call returns
        /// true. Any error lines are stored against that copy.
        /// </summary>
        private void AbsorbGenericProperties(bool userInitiated)
        {
            var allRecords = _codesDatabase.GetAllRecords();
            var dictionary = new Dictionary<ProjectDatabaseRecord, ProjectDatabaseRecord>(allRecords.Length);
            var absorbErrorDictionary = new Dictionary<ProjectDatabaseRecord, List<string>>();

            var doorArrangementDefinitions = _doorArrangmentUiHelper.AllDoorArrangementDefinitions;
            foreach (var projectRecord in allRecords)
            {
                var errorLog = new List<string>();
                var deepCopy = new ProjectDatabaseRecord(projectRecord);
                if (!deepCopy.AbsorbGenericProperties(doorArrangementDefinitions, _applianceUiHelper.ApplianceDefinitions, errorLog))
                    continue;

                dictionary.Add(projectRecord, deepCopy);
                if (errorLog.Any())
                    absorbErrorDictionary.Add(deepCopy, errorLog);
            }

            // When nothing would change, only a user-initiated run shows a message; an automatic
            // run returns silently.
            if (!dictionary.Any())
            {
                if (userInitiated)
                    MessageBox.Show("No records were changed.", "Absorb Generic Properties", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                return;
            }

            var sb = new StringBuilder();
            sb.Append(userInitiated
                ? "Absorbing Generic Properties would result in changes to the items as shown below:"
                : "It is recommended that you absorb generic appliance and door arrangement properties into the corresponding custom properties. Items would be affected as shown below:");
            sb.Append(Environment.NewLine + Environment.NewLine);
            foreach (var kvPair in dictionary)
            {
                // The absorbed count is the number of override indexes for a key before the absorb
                // minus the number after. For example, 3 "door" indexes before and 1 after report
                // 2 door arrangements absorbed.
                var originalDa = kvPair.Key.GenericPropertyOverrides.GetPropertyIndexes("door").Length;
                var originalAppl = kvPair.Key.GenericPropertyOverrides.GetPropertyIndexes("appl").Length;
                var finishedDa = kvPair.Value.GenericPropertyOverrides.GetPropertyIndexes("door").Length;
                var finishedAppl = kvPair.Value.GenericPropertyOverrides.GetPropertyIndexes("appl").Length;
                var changedDa = originalDa - finishedDa;
                var changedAppl = originalAppl - finishedAppl;
                sb.Append(kvPair.Key.Code);
                if (changedDa > 0)
                    sb.Append($": door arrangements absorbed: {changedDa}");
                if (changedAppl > 0)
                    sb.Append($": appliances absorbed: {changedAppl}");
                sb.Append(Environment.NewLine);
                // The error lines for a record are appended directly after that record's summary
                // line.
                if (absorbErrorDictionary.ContainsKey(kvPair.Value))
                    sb.Append(string.Join(Environment.NewLine, absorbErrorDictionary[kvPair.Value]));
            }

            using (var dialog = new InfoQuestionBoxForm {Text = "Absorb Generic Properties"})
            {
                // Cancelling this dialog discards every deep copy and leaves the project
                // unchanged.
                dialog.Init("Would you like to go ahead and make the proposed changes?", true, sb.ToString(), MessageBoxIcon.Error,
                    800, 600);

                if (dialog.ShowDialog() != DialogResult.OK) return;
            }

            // Only the records that will actually change go into the undo snapshot.
            CreateUndoRecord(dictionary.Keys.ToArray());

            // The results are copied back into the original objects rather than replacing them, so
            // anything holding references to those records keeps the same instances.
            foreach (var kvPair in dictionary)
                kvPair.Key.CopyFrom(kvPair.Value, false);

            // The selection and scroll position are saved before RefreshGrid and restored after
            // it, so the user's place in the grid survives the rebuild.
            var pos = _gridControl.GetGridSelectionAndScrollPosition();

            RefreshGrid(); // necessary since TELMERIX was previously just looking at the generic properties when pulling up details and
            //                filtering by TELMERIX option
            _dataIsDirty = true;
            UpdateFormTitle();

            pos.Restore();
        }

        /// <summary>
        /// Returns true at once when the stored path points to an existing file. Otherwise the user
        /// can cancel the prompt, cancel the file dialog, or pick a file. Only picking a file
        /// stores the path, marks the data dirty and returns true.
        /// </summary>
        private bool EnsurePricingTypesFilePathExists()
        {
            if (!string.IsNullOrEmpty(_pricingTypesFilePath) && File.Exists(_pricingTypesFilePath))
                return true;

            if (
                MessageBox.Show(
                    "In order to set up pricing data for the first time in this project on this machine, it is necessary to locate the DefaultPricingTypes.PricingTypes file in the appropriate Room System." +
                    Environment.NewLine + Environment.NewLine +
                    "Click OK to continue and find the file and continue to edit pricing, or Cancel to return to editing the main project.",
                    "Pricing Types File Required", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) ==
                DialogResult.Cancel)
            {
                return false;
            }

            using var dialog = new OpenFileDialog
            {
                Title = "Select Room system DefaultPricingTypes.PricingTypes File",
                Filter = "ArtiCAD Pricing Types files (*.PricingTypes)|*.PricingTypes",
                CheckFileExists = true,
                Multiselect = false
            };

            if (dialog.ShowDialog() != DialogResult.OK)
                return false;
            _pricingTypesFilePath = dialog.FileName;
            _dataIsDirty = true;
            // explicity not calling UpdateFormTitle() as it doesn't apply to these stored settings
            return true;
        }

        /// <summary>
        /// After the catalogue browser reports success, relinks every project record to the edited
        /// pricing records by code. Each record's matching information and modification time are
        /// updated to describe the outcome.
        /// </summary>
        private void EditPricing()
        {
            if (!EnsurePricingTypesFilePathExists())
                return;

            // the project keeps its own pricing: the chooser's edits must not be saved to the file it was made from
            if (_codesDatabase.PricingDataSource is CatalogueBasedPricing.NonJalnetixDataSources.NonJalnetixPricingDataSource pricing) pricing.FilePath = null;
            var launcher = new CatalogueBasedPricing.PublicAccess.NonJalnetixCatalogueEditorLauncher();
            launcher.Init(_codesDatabase.PricingDataSource, _pricingTypesFilePath);
            if (!launcher.LaunchCatalogueBrowser(true))
                return;

            ApplicationWait.Cursor.Begin();
            var records = _codesDatabase.PricingDataSource.AllRecords.ToList();
            // The "s" format gives a sortable timestamp, and one value is shared by every record
            // changed in this edit.
            var modificationDateTime = DateTime.Now.ToString("s");
            var newPricingRecordsWithIndexByCode = new Dictionary<string, PricingRecordWithIndex>();
            var codesWithDuplicates = new Dictionary<string, int>();
            // The first record with a given code wins the slot in the dictionary. For example, a
            // code at indexes 4, 9 and 12 maps to index 4 and gets a duplicate count of 3.
            for (var i = 0; i < records.Count; i++)
            {
                var record = records[i];
                var code = record.Code;
                if (newPricingRecordsWithIndexByCode.ContainsKey(code))
                {
                    // The count starts at 2 on the first repeat, because it includes the original
                    // record.
                    if (codesWithDuplicates.ContainsKey(code)) codesWithDuplicates[code]++;
                    else codesWithDuplicates[code] = 2;
                }
                else newPricingRecordsWithIndexByCode[code] = new PricingRecordWithIndex {Index = i, Record = record};
            }
            // The lock is held while records are changed in parallel. The two dictionaries are
            // only read inside the loop.
            lock (_autoBackupManager.Mutex)
            {
                Parallel.ForEach(_codesDatabase.GetAllRecords(), projectRecord =>
                {
                    // Matching uses the code of the pricing record the project record held before
                    // the edit.
                    var code = projectRecord.PriceRecord?.Code;
                    var pricingMatchingPackage = !string.IsNullOrEmpty(code) &&
                                                 newPricingRecordsWithIndexByCode.ContainsKey(code)
                        ? newPricingRecordsWithIndexByCode[code]
                        : null;
                    CatalogueBasedPricing.PublicAccess.INonJalnetixPriceDataRecord newMatchingPricingRecord =
                        pricingMatchingPackage?.Record;
                    var newPricingRecordIndex = pricingMatchingPackage?.Index ?? -1;
                    projectRecord.PriceRecord = newMatchingPricingRecord;
                    var previousPricingRecordIndex = projectRecord.PriceRecordIndex;
                    projectRecord.PriceRecordIndex = newPricingRecordIndex;
                    // When the index is unchanged, the text and timestamp are rewritten only if
                    // the text does not already start with "Matched exactly". This keeps the
                    // modification time of untouched records from moving.
                    if (projectRecord.PriceRecordIndex == previousPricingRecordIndex)
                    {
                        if (!projectRecord.PriceRecordMatchingInformation.StartsWith("Matched exactly"))
                        {
                            projectRecord.PriceRecordMatchingInformation = "Matched exactly";
                            projectRecord.ModificationDateTime = modificationDateTime;
                        }
                    }
                    else
                    {
                        projectRecord.PriceRecordMatchingInformation =
                            $"Record index went from {previousPricingRecordIndex} to {projectRecord.PriceRecordIndex} following pricing database edit";
                        projectRecord.ModificationDateTime = modificationDateTime;
                    }

                    // nCopies is above zero only for codes that repeat in the edited pricing data,
                    // and it is then always at least 2.
                    var nCopies =
                        string.IsNullOrEmpty(code) ? 0 :
                        codesWithDuplicates.ContainsKey(code)
                            ? codesWithDuplicates[code]
                            : 0;
                    if (nCopies > 0)
                    {
                        projectRecord.PriceRecordMatchingInformation += $" [first of {nCopies} records with duplicate codes]";
                    }

                    // A record that had a code but no longer has a match gets the "lost" text.
                    // This replaces any text set above, including the duplicate note. An empty
                    // code that finds no match also lands here.
                    if (code != null && newMatchingPricingRecord == null)
                    {
                        projectRecord.PriceRecordMatchingInformation =
                            "Record lost following pricing database edit";
                        projectRecord.ModificationDateTime = modificationDateTime;
                    }
                });
            }

            ApplicationWait.Cursor.End();

            RefreshGrid();
            _dataIsDirty = true;
            UpdateFormTitle();
        }

        /// <summary>
        /// Reintegrates pricing under the lock, then reports two kinds of issue: records that lost
        /// their pricing, and codes repeated in the pricing data. Pricing records whose codes were
        /// not in previousPricingCodes are then assigned to matching project records. Finally the
        /// user is offered project records for any pricing records left unlinked.
        /// </summary>
        private void IntegratePricingWithChecks(string[] previousPricingCodes, string cause)
        {
            ApplicationWait.Cursor.Begin();
            ProjectDatabaseRecord[] missingRecords;
            lock (_autoBackupManager.Mutex)
            {
                missingRecords = _codesDatabase.ReintegratePricingRecords();
            }
            RefreshGrid();
            _dataIsDirty = true;
            UpdateFormTitle();

            // Groups pricing records by code and keeps only the groups with more than one member,
            // together with their counts.
            var sameCodesMultipleTimes =
                (from entry in from record in _codesDatabase.PricingDataSource.AllRecords
                        group record by record.Code
                        into grp
                        select new {grp, count = grp.Count()}
                    where entry.count > 1
                    select new {code = entry.grp.First().Code, count = entry.count}).ToArray();

            var lines = new List<string>();
            if (missingRecords.Any())
            {
                lines.Add(
                    "These TELMERIX units have just lost their pricing records, and have therefore been marked as " +
                    "Discontinued, with details in their PriceRecord Matching Information:");
                lines.AddRange(missingRecords.Select(rec => $"    {rec.Code} - {rec.Title}"));
            }

            if (sameCodesMultipleTimes.Any())
            {
                lines.Add(
                    "These codes are duplicated in the pricing database - this will probably result in all but the first instance in each case being redundant:");
                lines.AddRange(sameCodesMultipleTimes.Select(rec => string.Format(
                    "    {0}: {1} instances", rec.code, rec.count)));
            }

            ApplicationWait.Cursor.End();

            // The issues window appears only when at least one issue was found.
            if (lines.Any())
            {
                InfoBoxForm.DisplayText("The following issues have been caused by the updating of pricing:" +
                                        Environment.NewLine, lines, "Pricing Issues", true, 1024, 600, false);
            }

            // The new pricing records are those whose code was absent from the caller's list of
            // codes taken before the change.
            var newPricingRecords = _codesDatabase.PricingDataSource.AllRecords
                .Where(rec => !previousPricingCodes.Contains(rec.Code)).ToArray();

            if (!newPricingRecords.Any())
                return;

            var addedRecords = _codesDatabase.AssignPricingRecordsWhereCodesMatch(newPricingRecords, cause);
            // The create step refreshes the grid itself when it creates records. The grid is
            // refreshed here only when that step returns false.
            if (!CreateTelmerixRecordsForUnlinkedPricingRecords(addedRecords, true))
            {
                RefreshGrid();
            }
        }

        /// <summary>
        /// Lists the pricing records that no project record links to, with initialSelection
        /// pre-checked, and creates project records for the ones the user chooses. Returns true
        /// only when records were created.
        /// </summary>
        private bool CreateTelmerixRecordsForUnlinkedPricingRecords(
            CatalogueBasedPricing.PublicAccess.INonJalnetixPriceDataRecord[] initialSelection = null,
            bool silentReturnIfRedundant = false)
        {
            var pricingRecordsWithoutLinks = _codesDatabase.GetUnlinkedPriceRecords();

            // With silentReturnIfRedundant false, the dialog is shown even when the list is empty.
            if (!pricingRecordsWithoutLinks.Any() & silentReturnIfRedundant)
                return false;

            CatalogueBasedPricing.PublicAccess.INonJalnetixPriceDataRecord[] selectedRecords;
            using (var dialog = new SelectItemsFromListForm
                {Text = @"Unlinked Pricing Records"})
            {
                dialog.Init("The following are pricing database records unlinked to any project record. Please select" +
                            " which ones to create Codes Project records for:",
                    pricingRecordsWithoutLinks.Cast<object>().ToArray(),
                    initialSelection?.Cast<object>().ToArray());
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                selectedRecords = dialog.SelectedItems.Cast<CatalogueBasedPricing.PublicAccess.INonJalnetixPriceDataRecord>().ToArray();
            }

            // Confirming the dialog with nothing selected creates nothing and returns false.
            if (!selectedRecords.Any())
                return false;

            var actionsLog = new List<string>();

            lock (_autoBackupManager.Mutex)
            {
                // Issues met while creating the records are collected in actionsLog, which decides
                // which message follows.
                _codesDatabase.AugmentFromNonJalnetixPriceDataRecords(selectedRecords, "Main pricing database",
                    actionsLog);
            }

            if (actionsLog.Any())
            {
                InfoBoxForm.DisplayText("The following issues occurred during creation of the new units:", actionsLog,
                    "New Project Records Created", true, 1024, 500, false);
            }
            else
            {
                // The message uses the plural form for any count other than one. For example, 1
                // gives "1 new project record created." and 3 gives "3 new project records
                // created."
                MessageBox.Show(
                    $"{selectedRecords.Length} new project record{(selectedRecords.Length == 1 ? "" : "s")} created.",
                    "Creation of Project Records from Pricing Records",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            RefreshGrid();
            _dataIsDirty = true;
            UpdateFormTitle();

            return true;
        }

        private void CopyPricingDescriptionsToUnits()
        {
            var allRecords = _codesDatabase.GetAllRecords();
            // A null or empty selection from SelectRecordsToCopy means nothing is copied and the
            // wait cursor never starts.
            var recordsToCopy = PricingDescriptionsToUnitTitlesCopyManager.SelectRecordsToCopy(allRecords);
            if (recordsToCopy == null || !recordsToCopy.Any()) return;

            ApplicationWait.Cursor.Begin();

            // The undo snapshot covers only the chosen records and is taken before DoCopy changes
            // them.
            CreateUndoRecord(recordsToCopy);
            PricingDescriptionsToUnitTitlesCopyManager.DoCopy(recordsToCopy);

            RefreshGrid();
            _dataIsDirty = true;
            UpdateFormTitle();

            ApplicationWait.Cursor.End();
        }
    }
}
