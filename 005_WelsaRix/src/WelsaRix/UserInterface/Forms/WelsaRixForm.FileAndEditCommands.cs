/*
 * Implements the form's file and edit commands: it builds a new project from reverse-engineered
 * unit codes files or from a pricing file chosen by the user, updates the project's pricing, adds
 * manufacturer appliances, writes catalogue bundles and template-driven spreadsheets, and handles
 * undo, redo and copying units to the clipboard. These methods share the form's state, chiefly
 * _codesDatabase, the appliance file path and content, _appliancePricingDataSource, the undo and
 * redo stacks and _dataIsDirty. Each replacement or structural change of the codes database is
 * made while holding _autoBackupManager.Mutex, so other code that takes that mutex sees either the
 * old state or the finished one. GetUsersPricingDatabase is the shared step that asks for a
 * pricing file and turns it into a pricing data source for the project-building and update
 * commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using WelsaRix.ArticadEmbedded;
using WelsaRix.CatalogueProduction;
using WelsaRix.ProjectData;
using WelsaRix.ProjectStorage;
using WelsaRix.SpreadsheetProduction;
using WelsaRix.UserInterface.ControlHelpers;
using WelsaRix.UserInterface.Controls;
using WelsaRix.UserInterface.Forms;
using WelsaRix.Units;
using CatalogueBasedPricing.PublicAccess;
using CatalogueBasedPricing.UserInterface.Forms;
using CatalogueBasedPricing.Utilities;
using GeneralUserInterfaceComponents;
using GeneralUserInterfaceComponents.Forms;


namespace WelsaRix.UserInterface.Forms
{
    internal sealed partial class WelsaRixForm
    {







        /// <summary>
        /// Runs the whole new-project command in order: offer to save, collect file choices, load
        /// appliances and pricing sources, validate and read the codes files, build the database
        /// under the backup lock, then show any collected issues. Pricing and appliance problems
        /// are added to the report and do not stop the command; a missing codes file or a read
        /// failure does stop it.
        /// </summary>
        private void NewProjectFromReverseEngineeringCodesFiles()
        {
            // False means the user chose not to proceed at the save prompt, so the current project
            // is left untouched.
            if (!OptionallySaveDirtyData()) 
                return;

            // Collects non-fatal issues from every later step; it is shown once at the end, and
            // only when it holds at least one line.
            List<string> report = new List<string>();

            // Establish the minimum information we need at this stage.
            string baseUnitCodesFilePath, wallUnitCodesFilePath, layeredItemCategoriesFilePath, pricingFilePath;
            bool pricesAreDecimals;
            string manufacturerName, manufacturerId, appliancePricingFilePath;
            bool appliancePricesAreDecimals;
            // Placeholder pricing source, kept unless a pricing file is named, exists and yields a
            // non-null data source.
            INonJalnetixPricingDataSource pricingDataSource = NonJalnetixPriceDataCreator.CreateDefault("Internal");
            // All dialog values are copied into locals or fields inside the using block, before
            // the form is disposed.
            using (ReverseEngineerFilesSelectionForm form = new ReverseEngineerFilesSelectionForm())
            {
                if (form.ShowDialog() != DialogResult.OK) 
                    return;

                baseUnitCodesFilePath = form.BaseUnitCodesFilePath;
                wallUnitCodesFilePath = form.WallUnitCodesFilePath;
                layeredItemCategoriesFilePath = form.LayeredItemCategoriesFilePath;
                // The appliances path goes straight into the form field used later by catalogue
                // writing, and the content is reset to empty so content from the previous project
                // is not kept if the new file cannot be read.
                _catalogueAppliancesFilePath = form.AppliancesFilePath;
                _catalogueAppliancesFileContent = string.Empty;
                pricingFilePath = form.PricingFilePath;
                pricesAreDecimals = form.PricesAreDecimals;
                manufacturerName = form.ManufacturerName;
                manufacturerId = form.ManufacturerId;
                appliancePricingFilePath = form.AppliancePricingFilePath;
                appliancePricesAreDecimals = form.AppliancePricesAreDecimals;
            }

            // Every return and branch end below calls ApplicationWait.Cursor.End before showing a
            // message or leaving.
            ApplicationWait.Cursor.Begin();
            // An appliances file is optional; a read failure is recorded in the report rather than
            // ending the command, and the content then stays empty.
            if (_catalogueAppliancesFilePath != string.Empty)
            {
                try
                {
                    _catalogueAppliancesFileContent = File.ReadAllText(_catalogueAppliancesFilePath);
                    // The file name without folder or extension becomes the manufacturer name,
                    // e.g. "C:\Data\Maker.xml" gives "Maker".
                    string manName = Path.GetFileNameWithoutExtension(_catalogueAppliancesFilePath);
                    _applianceUiHelper.AddExtraApplianceDefinitions(manName, _catalogueAppliancesFileContent);
                }
                catch (Exception ex)
                {
                    report.Add($"Could not read appliances file \"{_catalogueAppliancesFilePath}\": {ex.Message}");
                }
            }


            // A blank path, or one naming a file that does not exist, falls through to the else
            // branch and keeps the placeholder source.
            if (!String.IsNullOrWhiteSpace(pricingFilePath) && File.Exists(pricingFilePath))
            {
                // The pricing types file path is needed by the creator call below; if it cannot be
                // established the whole command is abandoned.
                if (!EnsurePricingTypesFilePathExists())
                {
                    ApplicationWait.Cursor.End();
                    return;
                }

                // A null result leaves the placeholder pricing source in place; the manufacturer
                // name and id are passed exactly as entered, even if blank.
                INonJalnetixPricingDataSource ds = NonJalnetixPriceDataCreator.CreateUntitledFromPricingFile(pricingFilePath, _pricingTypesFilePath, manufacturerName, manufacturerId, pricesAreDecimals, true, report);
                if (ds != null)
                    pricingDataSource = ds;
            }
            else
            {
                // Only an exactly empty path gets the "not specified" note; a whitespace-only path
                // such as "  " gets the "does not exist" wording.
                if (pricingFilePath == String.Empty)
                    report.Add("No pricing file specified - a place-holder pricing database will be used instead.");
                else
                    report.Add($"Pricing file \"{pricingFilePath}\" does not exist - a place-holder pricing database will be used instead.");
            }

            // Three outcomes for appliance pricing: an empty path clears the source, an existing
            // file builds a new one, and a missing file is reported and also clears it.
            if (appliancePricingFilePath == "")
                _appliancePricingDataSource = null;
            else
            {
                if (File.Exists(appliancePricingFilePath))
                {
                    // Checked again here because the main pricing branch above may have been
                    // skipped.
                    if (!EnsurePricingTypesFilePathExists())
                    {
                        ApplicationWait.Cursor.End();
                        return;
                    }

                    // Unlike the main pricing call, a blank manufacturer name or id is replaced by
                    // "Unknown" here.
                    _appliancePricingDataSource = NonJalnetixPriceDataCreator.CreateUntitledFromPricingFile(appliancePricingFilePath, _pricingTypesFilePath, String.IsNullOrWhiteSpace(manufacturerName) ? "Unknown" : manufacturerName,
                        String.IsNullOrWhiteSpace(manufacturerId) ? "Unknown" : manufacturerId, appliancePricesAreDecimals, true, report);
                }
                else
                {
                    report.Add($"Appliance Pricing file \"{appliancePricingFilePath}\" does not exist.");
                    _appliancePricingDataSource = null;
                }
            }


            // Each codes file is optional, so an empty path is allowed, but a named file that does
            // not exist shows an error and no database is built; values already set in fields
            // above, such as the appliance path and appliance pricing source, keep their new
            // values.
            if (!String.IsNullOrEmpty(baseUnitCodesFilePath) && !File.Exists(baseUnitCodesFilePath))
            {
                ApplicationWait.Cursor.End();
                MessageBox.Show($"ERROR: file \"{baseUnitCodesFilePath}\" does not exist.", "Base Unit Codes File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (!String.IsNullOrEmpty(wallUnitCodesFilePath) && !File.Exists(wallUnitCodesFilePath))
            {
                ApplicationWait.Cursor.End();
                MessageBox.Show($"ERROR: file \"{wallUnitCodesFilePath}\" does not exist.", "Wall Unit Codes File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Start as empty arrays so that a project can be built from only one of the two
                // codes files; an unused side reaches BuildFromCodes as an empty array.
                string[] buLines = new string[0];
                string[] wuLines = new string[0];
                try
                {
                    if (!String.IsNullOrEmpty(baseUnitCodesFilePath))
                    {
                        // Read with Encoding.Default, not the encoding detection File.ReadAllText
                        // uses when none is given.
                        string content = File.ReadAllText(baseUnitCodesFilePath, System.Text.Encoding.Default);
                        buLines = UnitDefinitionsProcessor.DivideDefinitionsFileTextIntoDiscreteLines(content, true);
                    }

                    if (!String.IsNullOrEmpty(wallUnitCodesFilePath))
                    {
                        string content = File.ReadAllText(wallUnitCodesFilePath, System.Text.Encoding.Default);
                        wuLines = UnitDefinitionsProcessor.DivideDefinitionsFileTextIntoDiscreteLines(content, true);
                    }
                }
                catch (Exception ex)
                {
                    // Any read or split failure on either codes file ends the command before the
                    // current database is touched.
                    ApplicationWait.Cursor.End();
                    MessageBox.Show("ERROR: " + ex.Message, "Error Loading Codes Files", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Stays null when no categories file is given or it does not exist, which skips
                // ApplyLayeredItemCategories below; problems met by Init go into the report.
                LayeredItemCatergoriesInterpreter layeredItemsInfo = null;
                if (!String.IsNullOrEmpty(layeredItemCategoriesFilePath) && File.Exists(layeredItemCategoriesFilePath))
                {
                    layeredItemsInfo = new LayeredItemCatergoriesInterpreter();
                    layeredItemsInfo.Init(layeredItemCategoriesFilePath, report);
                }



                // Two callbacks are handed over: the first installs the appliance manufacturer
                // file from _catalogueAppliancesFilePath, which may be empty here, and the second
                // shows an error naming that file.
                _articadBlackBox.WhenInitialised(() => _articadBlackBox.InstallApplianceManufacturer(_catalogueAppliancesFilePath), 
                    () => MessageBox.Show("Could not install appliance file " + 
                                          _catalogueAppliancesFilePath + ".", "Manufacturer's Appliances Error",
                                          MessageBoxButtons.OK, MessageBoxIcon.Error));
                // Catalogue bundle state is cleared before the old database is replaced.
                _catalogueBundleManager.Clear();
                // The database field is replaced and built while the backup mutex is held, so code
                // holding the same mutex never sees a half-built project.
                lock (_autoBackupManager.Mutex)
                {
                    _codesDatabase = new ProjectDatabase();
                    // Each codes source is labelled with a "[Reverse] " prefix, e.g. "[Reverse]
                    // C:\codes\bu.txt"; an unused file gives just "[Reverse] ".
                    _codesDatabase.BuildFromCodes(buLines, $"[Reverse] {baseUnitCodesFilePath}", wuLines, $"[Reverse] {wallUnitCodesFilePath}", _baseUnitDefinitions, _wallUnitDefinitions, _applianceUiHelper.ApplianceDefinitions, _doorArrangmentUiHelper.AllDoorArrangementDefinitions, pricingDataSource, report);
                    if (layeredItemsInfo != null) _codesDatabase.ApplyLayeredItemCategories(layeredItemsInfo);
                }

                // Duplicate codes do not stop project creation; they are listed in the report,
                // each indented by four spaces.
                string[] duplicateCodes = _codesDatabase.FindDuplicateCodes();
                if (duplicateCodes.Any())
                {
                    report.Add("ERROR: the following codes are duplicated within the data - it is recommended that you address this before continuing:");
                    report.AddRange(duplicateCodes.Select(code => "    " + code));
                }


                // The cursor is ended before the menus, grid and report dialog are updated.
                ApplicationWait.Cursor.End();
                MenuProduceSpreadsheet.Enabled = true;
                UpdateMiscellaneousText();
                RefreshGrid();
                // Automatic backups are activated only after the new database exists.
                _autoBackupManager.Activate();
                MenuRestorePricing.Enabled = _codesDatabase.CanRestorePricing;
                // A freshly built project has never been saved, so it starts dirty and the user is
                // prompted before it is discarded.
                _dataIsDirty = true;
                UpdateFormTitle();

                if (report.Any())
                    InfoBoxForm.DisplayText(report, "Issues While Creating Project", true, 1024, 600, false);

                // Called last, after the report dialog has been shown.
                CheckSystemFilesPresent(true);
            }
        }

        /// <summary>
        /// Returns null if the user cancels or no pricing source can be created; otherwise builds a
        /// new, unassigned database from that source, labelled with the chosen file path. The
        /// caller decides whether to install the result.
        /// </summary>
        private ProjectDatabase CreateProjectFromUsersPricingDatabase(string title, List<string> report)
        {
            string filePath;
            // Passing true means a .csv or .dbf file prompts for full pricing details rather than
            // only the decimal question.
            INonJalnetixPricingDataSource pricingDataSource = GetUsersPricingDatabase(title, out filePath, true, report);
            if (pricingDataSource == null) 
                return null;
             
            ApplicationWait.Cursor.Begin();
            ProjectDatabase codesDatabase = new ProjectDatabase();
            codesDatabase.BuildFromNonJalnetixDataSource(pricingDataSource, filePath, report);
            
            ApplicationWait.Cursor.End();
            return codesDatabase;
        }

        /// <summary>
        /// Asks for a pricing file and returns a data source created from it, or null on cancel or
        /// failure. filePath is set to empty first so it has a value on every return, and after the
        /// dialog it holds the chosen path even when a later step returns null.
        /// </summary>
        private INonJalnetixPricingDataSource GetUsersPricingDatabase(string title, out string filePath, bool insistOnMetaData, List<string> report)
        {
            filePath = string.Empty;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.AutoUpgradeEnabled = true;
                dialog.RestoreDirectory = true;
                // No FilterIndex is set, so the first filter is selected when the dialog opens.
                dialog.Filter = "ArtiCAD Pricing Files (*.Prices)|*.Prices|ArtiCAD Old Pricing Files (*.DBF)|*.DBF|Comma Separated Value Files (*.csv)|*.csv";
                
                if (dialog.ShowDialog() != DialogResult.OK) 
                    return null;
                filePath = dialog.FileName;
            }

            // If file is a 'dbf' or a 'csv' file, we need to specify whether prices are expressed with a decimal point or not.
            bool pricesAreDecimal = false;
            // Files with the .Prices extension always keep these defaults, with pricesAreDecimal
            // false.
            string manufacturerName = "Unknown";
            string manufacturerId = "Unknown";
            
            // The comparison ignores case, e.g. "LIST.CSV" gives ".csv"; a file with no extension
            // matches neither type.
            bool isCsvFile = Path.GetExtension(filePath)?.ToLowerInvariant() == ".csv";
            bool isDbfFile = Path.GetExtension(filePath)?.ToLowerInvariant() == ".dbf";
            
            if (isCsvFile || isDbfFile)
            {
                // With insistOnMetaData true the details form supplies decimals, manufacturer name
                // and id, and cancelling it returns null; otherwise only the decimal question is
                // asked and the manufacturer stays "Unknown".
                if (insistOnMetaData)
                {
                    using (PricingFileDetailsForm dialog = new PricingFileDetailsForm())
                    {
                        dialog.Text = $"Pricing Details for \"{filePath}\"";
                        // Told whether the file is a CSV so the form can adapt to the file type.
                        dialog.Init(isCsvFile); 
                        if (dialog.ShowDialog() != DialogResult.OK) 
                            return null;

                        pricesAreDecimal = dialog.PricesAreDecimals;
                        manufacturerName = dialog.ManufacturerName;
                        manufacturerId = dialog.ManufacturerId;
                    }
                }
                else 
                    pricesAreDecimal = MessageBox.Show("Do the prices in this file contain decimal points (i.e. they are expressed in pounds rather than in pence)?", "Pricing File Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
            }
            

            // Checked after the dialogs so that nothing is created when the pricing types path
            // cannot be established.
            if (!EnsurePricingTypesFilePathExists())
                return null;

            ApplicationWait.Cursor.Begin();

            // Create the codes database.
            INonJalnetixPricingDataSource pricingDataSource = NonJalnetixPriceDataCreator.CreateUntitledFromPricingFile(filePath, _pricingTypesFilePath, manufacturerName, manufacturerId, pricesAreDecimal, true, report);

            ApplicationWait.Cursor.End();
            return pricingDataSource;
        }

        /// <summary>
        /// Merges a pricing file into the open project: with justAddNewItems true only new records
        /// are added, otherwise existing records are overwritten field by field. Afterwards
        /// IntegratePricingWithChecks receives the codes that existed before the merge.
        /// </summary>
        private void UpdateProjectFromLocalPricesFile(bool justAddNewItems)
        {
            // Without a loaded project there is nothing to update; a refusal at the save prompt
            // also ends the command.
            if (_codesDatabase == null || !OptionallySaveDirtyData()) 
                return;

            // The stacks are cleared before the file dialog, so they are cleared even if the user
            // then cancels.
            ClearStacks();

            // Open the specified pricing file.
            List<string> report = new List<string>();
            string filePath;
            // insistOnMetaData is false here, so CSV and DBF files get only the decimal question
            // and manufacturer details stay "Unknown".
            INonJalnetixPricingDataSource pricingDataSource = GetUsersPricingDatabase(justAddNewItems ? "Select File Containing New Unit Definitions" : "Open Updated Version of Pricing File", out filePath, false, report);
            if (pricingDataSource == null)
            {
                // Issues are shown only when there are some; a plain cancel returns silently, and
                // filePath is then empty.
                if (report.Any())
                    InfoBoxForm.DisplayText($"Failed to update project from file \"{filePath}\":", report, "Update Project", true, 500, 400, false);
                return;
            }

            // If there were any issues raised, ask the user if he really wants to proceed.
            if (report.Any())
            {
                InfoQuestionBoxForm dialog = new InfoQuestionBoxForm { Text = "Update Project" };
                // The issues follow an explanatory line and a blank line, one per line; the update
                // goes ahead only if the dialog returns OK.
                dialog.Init("Do you wish to continue with the update?", true, "The following issues were found while loading the updated pricing file." + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, report), MessageBoxIcon.Exclamation, 1024, 600);
                if (dialog.ShowDialog() != DialogResult.OK) 
                    return;
            }

            ApplicationWait.Cursor.Begin();

            // Check which codes exist now - we'll need that list if "recostCodes" == true.
            string[] existingCodes = _codesDatabase.PricingDataSource.AllRecords.Select(rec => rec.Code).ToArray();

            // The merge happens under the backup mutex; existingCodes was captured before it so
            // new codes can later be told apart from those already present.
            lock (_autoBackupManager.Mutex)
            {
                if (justAddNewItems) 
                    _codesDatabase.PricingDataSource.AddNewRecords(pricingDataSource.AllRecords);
                else
                    _codesDatabase.PricingDataSource.OverwriteRecordsFieldByField(pricingDataSource.AllRecords);
            }
            
            ApplicationWait.Cursor.End();

            // The description passed in reads e.g. update from "C:\prices\new.Prices".
            IntegratePricingWithChecks(existingCodes, $"update from \"{filePath}\"");
        }

        /// <summary>
        /// Lets the user choose a new appliances file and optional appliance pricing file. The
        /// previous path and content are saved first and restored if the new file cannot be read or
        /// loaded.
        /// </summary>
        private void AddOrUpdateManufacturersAppliances()
        {
            // Keep the existing file path and content
            string originalAppliancePath = _catalogueAppliancesFilePath;
            string originalApplianceContent = _catalogueAppliancesFileContent;

            using (AddAppliancesFileSelectionForm form = new AddAppliancesFileSelectionForm())
            {
                form.Init(_catalogueAppliancesFilePath, "", false);
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                // Check whether there's a pricing file.
                if (File.Exists(form.AppliancePricingFilePath))
                {
                    // Returning here leaves every appliance field unchanged.
                    if (!EnsurePricingTypesFilePathExists())
                        return;

                    List<string> report = new List<string>();
                    // The appliance pricing source is replaced even when issues are reported; if
                    // the pricing file does not exist, the existing source is kept.
                    _appliancePricingDataSource = NonJalnetixPriceDataCreator.CreateUntitledFromPricingFile(form.AppliancePricingFilePath, _pricingTypesFilePath, form.ManufacturerName, form.ManufacturerId, form.PricesAreDecimals, true, report);
                    if (report.Any())
                        InfoBoxForm.DisplayText(report, "Pricing Data Errors", true, 1000, 400, false);
                }


                // Store the appliances file and data.
                _catalogueAppliancesFilePath = form.AppliancesFilePath;

                // LoadInManufacturersApplianceData runs only after the new path and content are
                // stored; an exception from the read or the load restores both.
                try
                {
                    _catalogueAppliancesFileContent = File.ReadAllText(_catalogueAppliancesFilePath);
                    LoadInManufacturersApplianceData();
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Could not read file \"{_catalogueAppliancesFilePath}\": {ex.Message}", "Manufacturer's Appliance File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Re-instate the old ones
                    _catalogueAppliancesFilePath = originalAppliancePath;
                    _catalogueAppliancesFileContent = originalApplianceContent;
                }
            }
        }


        /// <summary>
        /// Writes the catalogue bundle for the given database: data check, duplicate scan,
        /// configuration dialog, metadata, optional range check, bundle write, then optional
        /// deletion of input files and a result notice.
        /// </summary>
        private void ProduceCatalogueFiles(ProjectDatabase codesDatabase)
        {
            // Nothing happens when CheckDataPresent returns false.
            if (!CheckDataPresent())
                return;

            // Called before the duplicate scan and the bundle write.
            AbsorbGenericProperties(false);



            // Check for duplicate codes.
            List<string> issues = new List<string>();
            // Duplicates do not block the write; they are passed to the configuration dialog as
            // issues, each indented by six spaces.
            string[] duplicateCodes = codesDatabase.FindDuplicateCodes();
            if (duplicateCodes.Any())
            {
                issues.Add("The following codes are duplicated within the data:");
                issues.AddRange(duplicateCodes.Select(code => "      " + code));
            }

            using (CatalogueBundleConfigurationForm dialog = new CatalogueBundleConfigurationForm())
            {
                // The dialog is pre-filled from the bundle manager's current path, id and title
                // and from the current appliances path.
                dialog.Init(issues.ToArray(), _catalogueBundleManager.CatalogueFilePath, _catalogueBundleManager.CatalogueId, _catalogueBundleManager.CatalogueTitle, _catalogueAppliancesFilePath);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;



                // Set Catalogue Metadata
                try
                {
                    // Both a false result and an exception stop the command before any file is
                    // written.
                    if (!_catalogueBundleManager.SetCatalogueMetaData(dialog.CatalogueTitle, dialog.CatalogueYear, dialog.CatalogueId, dialog.CatalogueFilePath))
                    {
                        MessageBox.Show("There were problems setting the catalogue metadata.", "Catalogue Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("There were problems setting the catalogue metadata:" + Environment.NewLine + ex.Message, "Catalogue Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                
                
                Cursor = Cursors.WaitCursor;

                // Shared by the range check and the write, so a write failure message also lists
                // any range issues found earlier.
                List<string> bundleIssues = new List<string>();
                if (!string.IsNullOrEmpty(dialog.DoorsFilePath))
                {
                    // Ranges are checked only when a doors file is given, and a failed check is a
                    // warning; generation continues.
                    bool rangesOk = CatalogueRangeChecker.CheckRanges(dialog.DoorsFilePath, codesDatabase.PricingDataSource, bundleIssues);
                    if (!rangesOk)
                        InfoBoxForm.DisplayText("Although the catalogue will still be generated, there were extra ranges detected in the price list and/or door codes file.", bundleIssues, "Ranges Error", true, 1000, 400, false);
                }

                // A title already present in the pricing database is kept.
                codesDatabase.PricingDataSource.SetPricingDatabaseTitleIfEmpty(dialog.CatalogueTitle);
                bool writeResult = _catalogueBundleManager.WriteCatalogueBundle(codesDatabase, _baseUnitDefinitions.ToArray(), _wallUnitDefinitions.ToArray(), WelsaRix.Properties.Settings.Default.IncludePriceProperty, dialog.UnitSortOrder, dialog.IniFilePath, dialog.DoorsFilePath,
                    _catalogueAppliancesFilePath, _catalogueAppliancesFileContent, _appliancePricingDataSource, bundleIssues);

                Cursor = Cursors.Default;

                // On failure Explorer, if requested, opens on the first of the catalogue, base
                // unit codes and wall unit codes files that exists; returning here also skips the
                // file deletions below.
                if (!writeResult)
                {
                    MessageBox.Show("There were problems writing the catalogue:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, bundleIssues), "Catalogue Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (dialog.OpenWindowsExplorer)
                    {
                        if (File.Exists(_catalogueBundleManager.CatalogueFilePath))
                            OpenFolderInWindowsExplorerAndSelectFile(_catalogueBundleManager.CatalogueFilePath);
                        else if (File.Exists(_catalogueBundleManager.BuCodesFilePath))
                            OpenFolderInWindowsExplorerAndSelectFile(_catalogueBundleManager.BuCodesFilePath);
                        else if (File.Exists(_catalogueBundleManager.WuCodesFilePath))
                            OpenFolderInWindowsExplorerAndSelectFile(_catalogueBundleManager.WuCodesFilePath);
                    }
                    return;
                }


                // Input files are deleted only after a successful write; each deletion is tried
                // separately, and a failure is shown without stopping the others.
                if (dialog.DeleteDoorsFile)
                {
                    try
                    {
                        File.Delete(dialog.DoorsFilePath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("ERROR: Could not delete Doors file: " + ex.Message);
                    }

                }

                if (dialog.DeleteIniFile)
                {
                    try
                    {
                        File.Delete(dialog.IniFilePath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("ERROR: Could not delete .ini file: " + ex.Message);
                    }
                }

                // Deletes the file at the current appliances path; the field keeps that path and
                // the content already read stays in memory.
                if (dialog.DeleteOriginalApplianceFile)
                {
                    try
                    {
                        File.Delete(_catalogueAppliancesFilePath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("ERROR: Could not delete original appliance file: " + ex.Message);
                    }
                }



                // On success Explorer, if requested, opens on the catalogue path chosen in the
                // dialog.
                if (dialog.OpenWindowsExplorer)
                    OpenFolderInWindowsExplorerAndSelectFile(dialog.CatalogueFilePath);
                else
                    MessageBox.Show("Catalogue files have been written.", "Catalogue Written Successfully", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Asks for a template file, reads it all, asks where to save, then writes the spreadsheet
        /// CSV. The template is read before the save dialog so an unreadable template fails before
        /// the user picks an output file; each failure shows a message and stops.
        /// </summary>
        private void ProduceSpreadsheet(ProjectDatabase codesDatabase)
        {
            // Ask for the template location.
            string templateFile = "";
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Select Template File";
                dialog.Filter = "Teplate Files (*.txt)|*.txt";
                dialog.CheckFileExists = true;
                dialog.Multiselect = false;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                templateFile = dialog.FileName;
            }

            // Check it can be read
            string[] templateLines;
            try
            {
                templateLines = File.ReadAllLines(templateFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR: Could not process template file \"" + templateFile + "\": " + ex.Message, "Produce Spreadsheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Ask for the save location.
            string filePath = "";
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = "Select Spreadsheet CSV File";
                dialog.Filter = "Spreadsheet CSV|*.csv";
                // The .csv extension is added when the user types a name without one.
                dialog.DefaultExt = ".csv";
                dialog.CheckPathExists = true;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                filePath = dialog.FileName;
            }


            // Generate the file
            try
            {
                // Any exception from generation is shown as an error and the success message is
                // skipped.
                SpreadsheetGenerator.Create(codesDatabase, templateLines, filePath, _baseUnitDefinitions, _wallUnitDefinitions, _articadRoomSystemName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR: Could not produce spreadsheet \"" + filePath + "\": " + ex.Message, "Produce Spreadsheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show("Spreadsheet saved as \"" + filePath + "\".", "Produce Spreadsheet", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// Pops the latest undo record, reverts its field changes, re-inserts its deleted records
        /// and removes its added ones under the backup mutex, then moves it to the redo stack. Once
        /// the undo stack is empty the data is marked clean.
        /// </summary>
        private void UndoLastEdit()
        {
            if (_undoStack.Any())
            {
                // Undo the last change.
                UndoRecord undoRecord = _undoStack.Pop(); 
                // The same call is used by RedoLastUndo, which relies on it to apply the record in
                // the other direction.
                undoRecord.PerformUndoOnChangedRecords();

                lock (_autoBackupManager.Mutex)
                {
                    // Each deleted record is re-added after its recorded predecessor so it returns
                    // to its former place.
                    foreach (UndoRecord.RecordWithPredecessor recordWithPredecessor in undoRecord.GetDeletedRecords()) 
                        _codesDatabase.AddRecord(recordWithPredecessor.Record, recordWithPredecessor.Predecessor);
                    foreach (UndoRecord.RecordWithPredecessor recordWithPredecessor in undoRecord.GetNewRecords()) 
                        _codesDatabase.DeleteRecord(recordWithPredecessor.Record);
                }
                
                // Push it to the redo stack.
                _redoStack.Push(undoRecord);
                // The redo menu is enabled because the record just pushed can now be redone.
                MenuRedo.Enabled = true;

                // Update the grid
                if (undoRecord.ContainsNoNewOrDeletedRecords())
                    _gridControl.UpdateRecords(undoRecord.GetChangedRecords(), true);
                else 
                    RefreshGrid();
            }

            // If no more undo, disable button and mark as not dirty (again).
            if (!_undoStack.Any())
            {
                // An empty undo stack, including one that was already empty on entry, disables
                // Undo and clears the dirty flag.
                MenuUndo.Enabled = false;
                _dataIsDirty = false;
            }

            // And set the form title.
            UpdateFormTitle();
        }

        /// <summary>
        /// Mirrors UndoLastEdit: pops a redo record, reapplies its field changes, re-adds its new
        /// records and removes its deleted ones under the backup mutex, then pushes it back on the
        /// undo stack.
        /// </summary>
        private void RedoLastUndo()
        {
            if (_redoStack.Any())
            {
                // Redo the last change
                UndoRecord undoRecord = _redoStack.Pop();
                undoRecord.PerformUndoOnChangedRecords();

                lock (_autoBackupManager.Mutex)
                {
                    foreach (UndoRecord.RecordWithPredecessor recordWithPredecessor in undoRecord.GetNewRecords()) 
                        _codesDatabase.AddRecord(recordWithPredecessor.Record, recordWithPredecessor.Predecessor);
                    foreach (UndoRecord.RecordWithPredecessor recordWithPredecessor in undoRecord.GetDeletedRecords()) 
                        _codesDatabase.DeleteRecord(recordWithPredecessor.Record);
                }
                
                // Push it to the undo stack.
                _undoStack.Push(undoRecord);
                // The undo menu is enabled because the record just pushed can be undone again.
                MenuUndo.Enabled = true;

                // Update the grid
                if (undoRecord.ContainsNoNewOrDeletedRecords())
                    _gridControl.UpdateRecords(undoRecord.GetChangedRecords(), true);
                else 
                    RefreshGrid();

                // Set dirty flag.
                _dataIsDirty = true;
                UpdateFormTitle();
            }

            // If no more redos, disable button.
            if (!_redoStack.Any())
                MenuRedo.Enabled = false;

            // Set here whether or not a redo happened on this call.
            _dataIsDirty = true;

            // And set the form title.
            UpdateFormTitle();
        }



        /// <summary>
        /// Updates the copy menu item from the current selection through FormUtilities.ThreadSafe.
        /// With none selected it is disabled; one record gives e.g. "Copy Selected Unit: B600",
        /// three give "Copy the 3 Selected Units"; the ampersand marks the access key.
        /// </summary>
        private void AdjustCopyMenuItem()
        {
            FormUtilities.ThreadSafe(this, () =>
            {
                switch (CurrentlySelectedRecords.Length)
                {
                    case 0:
                        MenuCopySelectedUnits.Enabled = false;
                        MenuCopySelectedUnits.Text = "&Copy Selected Unit(s)";
                        break;
                    case 1:
                        MenuCopySelectedUnits.Enabled = true;
                        MenuCopySelectedUnits.Text = "&Copy Selected Unit: " + CurrentlySelectedRecords.First().Code;
                        break;
                    default:
                        MenuCopySelectedUnits.Enabled = true;
                        MenuCopySelectedUnits.Text = $"&Copy the {CurrentlySelectedRecords.Length} Selected Units";
                        break;
                }
            });
        }

        /// <summary>
        /// Rebuilds the paste menu item from the records on the clipboard. A null or empty result
        /// disables it; one record makes the item itself paste on click; several records turn it
        /// into a submenu with one item per record and remove its Ctrl+V shortcut.
        /// </summary>
        private void AdjustPasteMenuItem()
        {
            FormUtilities.ThreadSafe(this, () =>
            {
                ProjectDatabaseRecord[] clipboardRecords = GetClipboardProjectDatabaseRecords();
                // The handler is removed first so that repeated calls never attach it more than
                // once; only the single-record case adds it back.
                MenuPasteSettings.Click -= PasteSingleUnitSettings_Click;
                switch (clipboardRecords?.Length ?? 0)
                {
                    case 0:
                        MenuPasteSettings.Enabled = false;
                        MenuPasteSettings.ShortcutKeys = Keys.V | Keys.Control;
                        MenuPasteSettings.Text = "&Paste Unit Settings";
                        MenuPasteSettings.DropDownItems.Clear();
                        break;
                    case 1:
                        MenuPasteSettings.Enabled = true;
                        MenuPasteSettings.ShortcutKeys = Keys.V | Keys.Control;
                        MenuPasteSettings.Text = "&Paste Unit Settings: " + clipboardRecords.First().Code;
                        MenuPasteSettings.DropDownItems.Clear();
                        MenuPasteSettings.Click += PasteSingleUnitSettings_Click;
                        break;
                    default:
                        MenuPasteSettings.Enabled = true;
                        MenuPasteSettings.ShortcutKeys = Keys.None;
                        MenuPasteSettings.Text = "&Paste Unit Settings";

                        List<ToolStripItem> items = new List<ToolStripItem>(clipboardRecords.Length);
                        for (int recordIndex = 0; recordIndex < clipboardRecords.Length; recordIndex++)
                        {
                            ProjectDatabaseRecord clipboardRecord = clipboardRecords[recordIndex];
                            // A copy is taken because every lambda would otherwise capture the
                            // same loop variable and see its final value; with the copy, the third
                            // item pastes index 2.
                            int index = recordIndex;
                            // A record with a null code gets an item with empty text.
                            ToolStripMenuItem item = new ToolStripMenuItem(clipboardRecord.Code ?? "", null, (s, e) => PasteSettings(index));
                            items.Add(item);
                        }

                        MenuPasteSettings.DropDownItems.Clear();
                        MenuPasteSettings.DropDownItems.AddRange(items.ToArray());
                        break;
                }
            });
        }
      
        /// <summary>
        /// Serialises the selected records as XML, a Records element with one Record element each
        /// written by the record itself, and puts the text on the clipboard under the form's own
        /// data format. With nothing selected it shows a warning and only refreshes the paste menu.
        /// </summary>
        private void CopySelectedUnits()
        {
            // Get the selected records
            ProjectDatabaseRecord[] selectedRecords = CurrentlySelectedRecords;
            if (!selectedRecords.Any())
            {
                MessageBox.Show("There are no records selected!", "Clipboard Copy Redundant", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                AdjustPasteMenuItem();
                return;
            }

            MemoryStream memoryStream = new MemoryStream();
            XmlWriter xml = XmlWriter.Create(memoryStream, new XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false), Indent = false }); // no byte order mark: the text is read back as UTF-8
            xml.WriteStartDocument();
            xml.WriteStartElement("Records");
            foreach (ProjectDatabaseRecord selectedRecord in selectedRecords)
            {
                xml.WriteStartElement("Record");
                selectedRecord.WriteXml(xml);
                xml.WriteEndElement();
            }
            xml.WriteEndElement();
            xml.WriteEndDocument();
            // Closing flushes the writer, so the buffer holds the whole document before ToArray
            // reads it.
            xml.Close();

            string content = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
            DataObject dataObject = new DataObject();
            dataObject.SetData(WelsaRixClipboardDataFormat, content);

            // Placed with SetDataObject's single-argument form, which does not ask for the data to
            // stay on the clipboard after the application exits.
            Clipboard.SetDataObject(dataObject);
            // Refreshed so the paste menu reflects the records just copied.
            AdjustPasteMenuItem();
        }






    }
}
