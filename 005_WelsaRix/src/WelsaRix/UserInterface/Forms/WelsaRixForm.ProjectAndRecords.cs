/*
 * Lets the user edit the records of a catalogue project, manage undo state and open or save
 * project files, keeping the grid, preview text and window title in step with the loaded data.
 * Edit controls feed UpdateRecordAsPerUserControls, which writes into either real selected records
 * (UpdateRecordsFromEditControls) or throwaway copies for previews (PreviewProposedChanges,
 * UpdateManufacturersCodesTextBox). Changes go through CreateUndoRecord before records are
 * touched. The form state shared by these methods is _codesDatabase, _currentProjectPath and
 * _dataIsDirty; the last two drive UpdateFormTitle. Loading replaces the database and clears the
 * undo and redo stacks, and saving clears the dirty flag only when ProjectStorer reports success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using WelsaRix.ProjectData;
using WelsaRix.Units;
using WelsaRix.UnitProperties;
using System.IO;
using System.Xml;
using WelsaRix.Properties;
using System.Linq;
using WelsaRix.ProjectStorage;
using WelsaRix.UserInterface.ControlHelpers;
using CatalogueBasedPricing.Utilities;
using GeneralUserInterfaceComponents;
using static GeneralUserInterfaceComponents.Forms.InfoBoxForm;

namespace WelsaRix.UserInterface.Forms
{
	internal sealed partial class WelsaRixForm : Form
	{
		/// <summary>
		/// Rebuilds the Ttype and Category lists for the chosen silo. Each list starts with the
		/// no-change and null options, so index 0 is no-change. Base and wall silos get their own
		/// unit definitions; any other silo, or null, leaves only the two generic options.
		/// </summary>
		private void ChangeSilo(UnitSilo siloOption)
		{
			TtypeComboBox.Items.Clear();
			TtypeComboBox.Items.Add(GenericOptions.NoChangeOption);
			TtypeComboBox.Items.Add(GenericOptions.NullOption);
			if (siloOption != null)
			{
				if (siloOption.Silo == UnitSilo.SiloType.BaseUnits)
					TtypeComboBox.Items.AddRange(_baseUnitDefinitions.Cast<object>().ToArray());
				else if (siloOption.Silo == UnitSilo.SiloType.WallUnits)
					TtypeComboBox.Items.AddRange(_wallUnitDefinitions.Cast<object>().ToArray());
			}
			// Resets the list to the first item, the no-change option, so switching silo does not
			// by itself pick a type.
			TtypeComboBox.SelectedIndex = 0;

			CategoryComboBox.Items.Clear();
			CategoryComboBox.Items.Add(GenericOptions.NoChangeOption);
			CategoryComboBox.Items.Add(GenericOptions.NullOption);
			// The check is by reference, so only the UndefinedSiloOptionType instance itself is
			// excluded from the category lookup.
			if (siloOption != null && !ReferenceEquals(siloOption, UndefinedSiloOptionType))
				CategoryComboBox.Items.AddRange(_codesDatabase.GetCategories(siloOption.Silo).Cast<object>().ToArray());
			CategoryComboBox.SelectedIndex = 0;

			// Runs once both lists are reset, so the preview sees the no-change selections.
			ShowUpdatePreview(showChanges: true);
		}

		/// <summary>
		/// Makes each selected record a base unit and adds a wall-unit copy of it, but only when
		/// its code appears once in the whole database. For example, with A and B selected, A
		/// present twice and B once, only B is duplicated and A is listed in the warning.
		/// </summary>
		private void MakeDuplicateSiloUnits()
		{
			GridSelectionAndScrollPosition selection = _gridControl.GetGridSelectionAndScrollPosition();
			HashSet<string> duplicateCodes = new HashSet<string>();
			ProjectDatabaseRecord[] allRecords = _codesDatabase.GetAllRecords();
			foreach (ProjectDatabaseRecord record in selection.Records)
			{
				// Takes the database without this record and checks whether any remaining record
				// still shares its code. A hit means a copy of that code already exists.
				if (allRecords.Except(new[] { record }).Any(r => r.Code == record.Code))
					duplicateCodes.Add(record.Code);
			}
			ProjectDatabaseRecord[] recordsToDuplicate = selection.Records.Where(record => !duplicateCodes.Contains(record.Code)).ToArray();
			if (recordsToDuplicate.Any())	// Ignore duplicate codes ....
			{
				// The undo record is created and pushed before any silo field is changed or any
				// copy is added.
				UndoRecord undoRecord = CreateUndoRecord(recordsToDuplicate);
				int changes = 0;
				foreach (ProjectDatabaseRecord originalRecord in recordsToDuplicate)
				{
					if (duplicateCodes.Contains(originalRecord.Code))
					{
						continue;
					}
					// The copy starts from the original's data. Then the original is forced to
					// base units and the copy to wall units, whatever silo the original had.
					ProjectDatabaseRecord duplicateRecord = new ProjectDatabaseRecord(originalRecord);
					originalRecord.Silo = UnitSilo.SiloType.BaseUnits;
					duplicateRecord.Silo = UnitSilo.SiloType.WallUnits;
					_codesDatabase.AddRecord(duplicateRecord, originalRecord);
					// Registers the new record with the same original, so the undo record knows
					// about the added copy as well as the changed originals.
					undoRecord.AddNewRecord(duplicateRecord, originalRecord);
					changes++;
				}

				if (changes > 0)
				{
					// The selection is restored after the grid is reloaded, because RefreshGrid
					// reinitialises the grid data.
					RefreshGrid();
					_dataIsDirty = true;
					UpdateFormTitle();
					selection.Restore();
				}
			}

			// The warning runs whether or not anything was duplicated, so a mixed selection both
			// changes data and reports the skipped codes.
			if (duplicateCodes.Any())
				MessageBox.Show("The following Codes already have duplicate units, and so were not duplicated this time:" + Environment.NewLine + Environment.NewLine +
												string.Join(Environment.NewLine, duplicateCodes),
								"Code Duplication", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}


		/// <summary>
		/// Pushes an undo record, then applies the current edit controls to every selected record.
		/// All of them get one shared modification timestamp. The grid is updated in place for just
		/// these records, not fully reloaded.
		/// </summary>
		private void UpdateRecordsFromEditControls(ProjectDatabaseRecord[] selectedRecords)
		{
			CreateUndoRecord(selectedRecords);

			string modificationDateTime = DateTime.Now.ToString("s");    // Use sortable sub-set of ISO 8601, sans time zone, of form 2008-04-10T06:30:00
			foreach (ProjectDatabaseRecord record in selectedRecords)
			{
				UpdateRecordAsPerUserControls(record);
				record.ModificationDateTime = modificationDateTime;
			}

			_gridControl.UpdateRecords(selectedRecords, false);
			_dataIsDirty = true;
			UpdateFormTitle();
			UpdateMiscellaneousText();
		}

		/// <summary>
		/// Pushes a new undo entry for the given records and enables the Undo menu. The entry is
		/// returned so callers such as MakeDuplicateSiloUnits can add newly created records to it.
		/// </summary>
		private UndoRecord CreateUndoRecord(ProjectDatabaseRecord[] selectedRecords)
		{
			UndoRecord undoRecord = new UndoRecord(selectedRecords);
			_undoStack.Push(undoRecord);
			MenuUndo.Enabled = true;
			return undoRecord;
		}
		/// <summary>
		/// Empties both history stacks and disables both menus. It is used after a project loads,
		/// since old entries refer to the previous database.
		/// </summary>
		private void ClearStacks()
		{
			_undoStack.Clear();
			_redoStack.Clear();
			MenuUndo.Enabled = false;
			MenuRedo.Enabled = false;
		}


		/// <summary>
		/// Returns true when the caller may go on replacing the current data. Clean data needs no
		/// prompt. Yes returns whatever SaveProject reports, No discards the changes and returns
		/// true, and Cancel returns false.
		/// </summary>
		private bool OptionallySaveDirtyData()
		{
			if (_dataIsDirty == false)
				return true;
			string message = "Do you want to save changes to " + (String.IsNullOrEmpty(_currentProjectPath) ? "Untitled" : Path.GetFileName(_currentProjectPath)) + "?";
			switch (MessageBox.Show(message, "Project about to change", MessageBoxButtons.YesNoCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1))
			{
				case DialogResult.Cancel:
					return false;
				case DialogResult.Yes:
					return SaveProject();
				default:
					return true;
			}
		}


		/// <summary>
		/// Asks to save pending changes, lets the user pick a project file, then loads it. The
		/// previous path is kept so the title can revert if loading fails.
		/// </summary>
		private void OpenProject()
		{
			if (OptionallySaveDirtyData() == false)
				return;
			string previousProjectPath = _currentProjectPath;

			using (var dialog = new OpenFileDialog
			               {
			               	Title = "Select ArtiCAD Catalogue Project File",
			               	Filter = @"ArtiCAD Catalogue Project files (*.acp)|*.acp|All files (*.*)|*.*",
			               	CheckFileExists = true,
			               	Multiselect = false
			               }
			      )
			{
				// The file name is pre-filled only when the remembered file still exists. The
				// folder is tried anyway, because Path.GetDirectoryName throws on invalid or
				// overlong paths and those exceptions are swallowed.
				if (File.Exists(Settings.Default.LastManufacturersCodesProjectFile))
					dialog.FileName = Path.GetFileName(Settings.Default.LastManufacturersCodesProjectFile);
				try
				{
					dialog.InitialDirectory = Path.GetDirectoryName(Settings.Default.LastManufacturersCodesProjectFile);
				}
				catch (ArgumentException) { } // In case last file selected was invalid
				catch (PathTooLongException) { } // In case last file selected was invalid
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				_currentProjectPath = dialog.FileName;
				// The chosen file is remembered in settings before loading, so it is stored even
				// if the load then fails.
				Settings.Default.LastManufacturersCodesProjectFile = dialog.FileName;
				Settings.Default.Save();
			}
			// _currentProjectPath is already set to the chosen file, so a failed load must put the
			// old path back and redraw the title.
			if (LoadProject(_currentProjectPath) == false)
			{
				_currentProjectPath = previousProjectPath;
				UpdateFormTitle();
			}
		}

		/// <summary>
		/// Replaces the database and related project fields through ProjectStorer, which assigns
		/// them by ref and calls back into this form. The auto-backup mutex is held during this, so
		/// a backup cannot run against half-replaced fields. On success, undo history is reset, the
		/// grid is reloaded with the previous selection and the data is marked clean. Any issues
		/// collected in report are shown whether or not loading succeeded.
		/// </summary>
		private bool LoadProject(string filePath)
		{
			ApplicationWait.Cursor.Begin();
			GridSelectionAndScrollPosition selection = _gridControl.GetGridSelectionAndScrollPosition();
			List<string> report = new List<string>();
			bool projectLoaded;
			lock (_autoBackupManager.Mutex)
			{
				projectLoaded = ProjectStorer.LoadProject(filePath,
				                           ref _codesDatabase,
				                           ref _articadRoomSystemIndex,
				                           ChangeToRoomSystem, // Call back
				                           ref _pricingTypesFilePath,
				                           ref _catalogueAppliancesFilePath,
				                           ref _catalogueAppliancesFileContent,
				                           ref _appliancePricingDataSource,
				                           () => LoadInManufacturersApplianceData(), // call back
				                           unitDef => GetOriginalUnitdefinition(unitDef), // call back
				                           _doorArrangmentUiHelper,
				                           sxl => _gridControl.BuildFiltersFromXml(sxl),
				                           selection,
				                           report);
			}
			ApplicationWait.Cursor.End();

			if (projectLoaded)
			{
				// The title set here may still show [Edited] from the previous project. It is
				// refreshed again once _dataIsDirty is cleared below.
				UpdateFormTitle();
				ClearStacks();
				UpdateMiscellaneousText();
				RefreshGrid();
				selection.Restore();
				_dataIsDirty = false;
				MenuRestorePricing.Enabled = _codesDatabase.CanRestorePricing;
				UpdateFormTitle();
				AbsorbGenericProperties(false);
				// Auto-backup is activated only after a successful load, once the new data is in
				// place.
				_autoBackupManager.Activate();

				MenuProduceSpreadsheet.Enabled = true;
			}

			if (report.Any())
				DisplayText(report, "Data Issues", true, 1000, 400, false);
			return projectLoaded;
		}

		/// <summary>
		/// Installs the loaded appliance file content in two places, both under the file name
		/// without its extension. The ArtiCAD black box installs it once initialised, or else shows
		/// an error, and the appliance UI helper gets it as extra definitions.
		/// </summary>
		private void LoadInManufacturersApplianceData()
		{
			string title = Path.GetFileNameWithoutExtension(_catalogueAppliancesFilePath);
			_articadBlackBox.WhenInitialised(
				() => _articadBlackBox.InstallApplianceManufacturerData(title, _catalogueAppliancesFileContent),
				() => MessageBox.Show("Could not set up appliance data in main ArtiCAD system.", "Manufacturer's Appliances Error", MessageBoxButtons.OK, MessageBoxIcon.Error)
				);

			string applianceDataFile = Path.GetFileNameWithoutExtension(_catalogueAppliancesFilePath);
			_applianceUiHelper.AddExtraApplianceDefinitions(applianceDataFile, _catalogueAppliancesFileContent);
		}

		/// <summary>
		/// Falls back to Save As when the current path is empty or no longer exists on disk, since
		/// File.Exists is false for both. Success is read from the dirty flag, which
		/// SaveProject(string) clears only when storing succeeds.
		/// </summary>
		private bool SaveProject()
		{
			if (File.Exists(_currentProjectPath) == false)
				return SaveProjectAs();
			SaveProject(_currentProjectPath);
			return _dataIsDirty == false;
		}

		/// <summary>
		/// Shows a save dialog that opens in the folder of the last project, when that folder can
		/// be worked out. The chosen path is stored in settings before saving. It becomes the
		/// current project path only if the save left the data clean.
		/// </summary>
		private bool SaveProjectAs()
		{
			using (var dialog = new SaveFileDialog
			               {
			               	Title = "Save ArtiCAD Catalogue Project",
			               	Filter = @"ArtiCAD Catalogue Project|*.acp",
			               	DefaultExt = ".acp",
			               	CheckPathExists = true
			               })
			{
				var initialDirectory = String.Empty;
				try
				{
					initialDirectory = Path.GetDirectoryName(Settings.Default.LastManufacturersCodesProjectFile);
				}
				catch (ArgumentException) { } // In case last file selected was invalid
				catch (PathTooLongException) { } // In case last file selected was invalid
				if (String.IsNullOrEmpty(initialDirectory) == false)
					dialog.InitialDirectory = initialDirectory;
				if (dialog.ShowDialog() != DialogResult.OK)
					return false;
				Settings.Default.LastManufacturersCodesProjectFile = dialog.FileName;
				Settings.Default.Save();
				SaveProject(dialog.FileName);
				if (_dataIsDirty)
					return false;
				_currentProjectPath = dialog.FileName;
				UpdateFormTitle();
				return true;
			}
		}


		/// <summary>
		/// Saves to the given path and passes the grid's filter exporter only when Save Filters
		/// With Project is checked; otherwise it passes null. On failure the collected issues are
		/// shown with the path; on success the data is marked clean.
		/// </summary>
		private void SaveProject(string filePath)
		{
			ApplicationWait.Cursor.Begin();
			var report = new List<string>();
			var exportFiltersToXml = (Action<XmlWriter>)null;
			if (MenuSaveFiltersWithProject.Checked)
				exportFiltersToXml = _gridControl.ExportFiltersToXml;
			bool ret = SaveProjectInternal(filePath, exportFiltersToXml, report);

			ApplicationWait.Cursor.End();

			if (ret == false)
				DisplayText("The following issues arose while trying to save the project to file " + filePath + ":",
								  report,
								  "Save Project Failure",
								  true,
								  1000,
								  400,
								  true);
			else
			{
				_dataIsDirty = false;
				UpdateFormTitle();
			}
		}


		/// <summary>
		/// Captures the current grid selection and scroll position so it is stored along with the
		/// project data.
		/// </summary>
		public bool SaveProjectInternal(string filePath, Action<XmlWriter> exportFiltersToXml, List<string> report)
		{
			GridSelectionAndScrollPosition selection = _gridControl.GetGridSelectionAndScrollPosition();
			return ProjectStorer.SaveProject(filePath,
						   _codesDatabase,
						   _articadRoomSystemIndex,
						   _catalogueAppliancesFilePath,
						   _catalogueAppliancesFileContent,
						   _appliancePricingDataSource,
						   exportFiltersToXml,
						   selection,
						   _pricingTypesFilePath,
						   report);
		}


		/// <summary>
		/// For example, a dirty project at Kitchen.acp gives "ArtiCAD Catalogue Editor: Kitchen.acp
		/// [Edited]", and with no path the title is just the editor name.
		/// </summary>
		private void UpdateFormTitle()
		{
			Text = "ArtiCAD Catalogue Editor" + (String.IsNullOrEmpty(_currentProjectPath) ? "" : (": " + _currentProjectPath)) + (_dataIsDirty ? " [Edited]" : "");
		}

		private void UpdateMiscellaneousText()
		{
			MiscellaneousTextBox.Text = _codesDatabase.GetMiscellaneousText();
		}

		/// <summary>
		/// The button is disabled first. A preview is built only when exactly one record is
		/// selected, by applying the controls to a copy so the real record stays unchanged.
		/// </summary>
		private void PreviewProposedChanges()
		{
			PreviewProposedChangeButton.Enabled = false;
			ProjectDatabaseRecord[] selectedRecords = CurrentlySelectedRecords;
				if (selectedRecords.Length != 1)
				return;
			ProjectDatabaseRecord record = selectedRecords.First();
			ProjectDatabaseRecord updatedRecord = new ProjectDatabaseRecord(record);
			UpdateRecordAsPerUserControls(updatedRecord);
			UpdatePreviews(updatedRecord);
		}

		/// <summary>
		/// Lets the user pick categories for the selected records and puts the result into the
		/// Category combo box, without changing the records yet. An undefined silo on the first
		/// record shows an error, and a selection with mixed silos is ignored silently. The dialog
		/// starts from the union of all categories the selected records already use.
		/// </summary>
		private void SearchAndAddCategories()
		{
			if (CurrentlySelectedRecords.Any() == false)
				return;

			ProjectDatabaseRecord firstRecord = CurrentlySelectedRecords.First();
			UnitSilo.SiloType firstRecordSilo = firstRecord.Silo;
			if (firstRecordSilo == UnitSilo.SiloType.Undefined)
				MessageBox.Show("ERROR: Selected unit(s) must be defined as wall units or base units.", "Categories Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
			{
				if (CurrentlySelectedRecords.Skip(1).Any(record => record.Silo != firstRecordSilo))
					return;

				// A single record is identified by its ToString text; otherwise by a count, such
				// as "3 selected units".
				string commonIdentifier = CurrentlySelectedRecords.Length == 1 ? CurrentlySelectedRecords.First().ToString() : $"{CurrentlySelectedRecords.Length} selected units";

				string[] availableCategories = _codesDatabase.GetCategories(firstRecordSilo);
				var allUsedCategories = new HashSet<string>();
				foreach (ProjectDatabaseRecord record in CurrentlySelectedRecords)
				{
					foreach (var category in record.Categories)
						allUsedCategories.Add(category);
				}
				using (var dialog = new CategoriesSelectionForm())
				{
					dialog.Init(commonIdentifier, availableCategories, allUsedCategories.ToArray());
					if (dialog.ShowDialog() != DialogResult.OK)
						return;
					string[] chosenCategories = dialog.GetSelectedCategories();
					string selectedCategoriesText = "";
					// Several choices are joined with commas, for example "Doors" and "Drawers"
					// become "Doors,Drawers".
					if (chosenCategories.Length == 0)
						CategoryComboBox.SelectedItem = GenericOptions.NullOption;
					else if (chosenCategories.Length == 1)
						selectedCategoriesText = chosenCategories.First();
					else
						selectedCategoriesText = String.Join(",", chosenCategories);
					var tmp = CategoryComboBox.Items.OfType<string>().FirstOrDefault(item => item == selectedCategoriesText);
					if (tmp is null)
					{
						// A new combined entry goes in at index 2, after the no-change and null
						// options, so those stay at the top of the list.
						if (CategoryComboBox.Items.Count >= 2)
							CategoryComboBox.Items.Insert(2, selectedCategoriesText);
						else
							CategoryComboBox.Items.Add(selectedCategoriesText);
						CategoryComboBox.SelectedItem = selectedCategoriesText;
					}
					else
						CategoryComboBox.SelectedItem = tmp;
				}
			}
		}


		/// <summary>
		/// Sends the base and wall category lists to the sorter dialog and stores both returned
		/// orders. The data is marked dirty, but the title is not refreshed here.
		/// </summary>
		private void SortCategories()
		{
			using (var dialog = new ItemCategoriesSorterForm())
			{
				dialog.Init(_codesDatabase.GetCategories(UnitSilo.SiloType.BaseUnits), _codesDatabase.GetCategories(UnitSilo.SiloType.WallUnits));
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				_codesDatabase.SetCategoriesSortOrder(UnitSilo.SiloType.BaseUnits, dialog.SortedBaseUnitCategories);
				_codesDatabase.SetCategoriesSortOrder(UnitSilo.SiloType.WallUnits, dialog.SortedWallUnitCategories);
				_dataIsDirty = true;
			}
		}

		/// <summary>
		/// Skipped while a manual update is in progress or nothing is selected.
		/// </summary>
		private void ShowUpdatePreview(bool showChanges)
		{
			if (_manualUpdateInProgress)
				return;
			if (CurrentlySelectedRecords.Any() == false)
				return;
			UpdateManufacturersCodesTextBox(showChanges);
		}

		/// <summary>
		/// Builds the text for the selected records' manufacturer's code strings. With showChanges,
		/// each record gives three lines: its code, "== " with its current string, and "=&gt; "
		/// with the string from a copy that has the edit controls applied. Otherwise each record
		/// gives its current string on one line. The string is built first, and only the text box
		/// and button updates run inside the ThreadSafe callback.
		/// </summary>
		private void UpdateManufacturersCodesTextBox(bool showChanges)
		{
			string newString;
			bool includePriceProperty = Settings.Default.IncludePriceProperty;
			if (showChanges)
			{
				var output = new StringBuilder();
				foreach (ProjectDatabaseRecord record in CurrentlySelectedRecords)
				{
					ProjectDatabaseRecord changedRecord = new ProjectDatabaseRecord(record);
					UpdateRecordAsPerUserControls(changedRecord);
					output.Append(record.Code + Environment.NewLine);
					output.Append("== " + record.GetManufacturersCodeString(_baseUnitDefinitions, _wallUnitDefinitions, includePriceProperty) + Environment.NewLine);
					output.Append("=> " + changedRecord.GetManufacturersCodeString(_baseUnitDefinitions, _wallUnitDefinitions, includePriceProperty) + Environment.NewLine);
				}
				newString = output.ToString();
			}
			else
			{
				IEnumerable<string> strings = CurrentlySelectedRecords.Select(r => r.GetManufacturersCodeString(_baseUnitDefinitions, _wallUnitDefinitions, includePriceProperty));
				newString = String.Join(Environment.NewLine, strings);
			}
			this.ThreadSafe(() =>
			                {
			                	SelectedItemsDefinitionsTextBox.Text = newString;
			                	EnableUpdateButtons(showChanges);
			                });
		}

		private void InitialiseGridControl()
		{
			_gridControl.InitColumns();
		}

		private void RefreshGrid()
		{
			ApplicationWait.Cursor.Begin();
			// A null database gives an empty record array, so the grid is cleared rather than left
			// with stale rows.
			_gridControl.InitData(_codesDatabase == null 
							? new ProjectDatabaseRecord[0] 
							: _codesDatabase.GetAllRecords(),
							true,
							true);
			ApplicationWait.Cursor.End();
		}


		/// <summary>
		/// Returns false and tells the user when no database is loaded.
		/// </summary>
		private bool CheckDataPresent()
		{
			if (_codesDatabase != null)
				return true;
			MessageBox.Show("There is no data loaded!", "No Catalogue Present", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}


		/// <summary>
		/// Opens Explorer on the file's folder with the file selected. ILCreateFromPathW builds a
		/// shell item ID list for the path, SHOpenFolderAndSelectItems is called with no child
		/// items, and ILFree releases the list.
		/// </summary>
		private static void OpenFolderInWindowsExplorerAndSelectFile(string filePath)
		{
			if (filePath == null) throw new ArgumentNullException("filePath");
			IntPtr nativeFolder = ILCreateFromPathW(filePath);
			SHOpenFolderAndSelectItems(nativeFolder, 0, IntPtr.Zero, 0);
			ILFree(nativeFolder);
		}


		/// <summary>
		/// Copies every edit control's state into the record's fields. Controls left at no-change,
		/// indeterminate or with no setting keep the record's existing value, so one form state can
		/// be applied to many selected records. It is run both on real records and on copies used
		/// for previews.
		/// </summary>
		private void UpdateRecordAsPerUserControls(ProjectDatabaseRecord record)
		{
			// Assumes that there is no need to check the original value is the special
			// value that means 'No Change'

			UpdateRecordStatusAsPerComboBox(record);
			UpdateRecordSiloAsPerComboBox(record);
			UpdateFieldAsPerTristateCheckbox(ref record.ShowPropertyDialog, ShowPropertyDialogCheckBox);

			UpdateRecordTtypeAsPerComboBox(record);

			UpdateFieldAsPerVariableListComboBox(ref record.Title, TitleComboBox);
			UpdateFieldAsPerTristateCheckbox(ref record.AllowChoiceFromSet, AllowChoiceFromSetCheckBox);
			// CategoriesText is read into a local and written back, since the helper needs a ref
			// to a variable.
			string childText = record.CategoriesText;
			UpdateFieldAsPerFixedListComboBox(ref childText, CategoryComboBox);
			record.CategoriesText = childText;

			UpdateFieldAsPerVariableListComboBox(ref record.WidthDefinition, WidthComboBox);
			UpdateFieldAsPerAttributeControl(ref record.WidthLevelDefinition, WidthLevelLabel);
			UpdateFieldAsPerAttributeControl(ref record.WidthLockedDefinition, WidthLockedPictureBox);
			UpdateFieldAsPerAttributeControl(ref record.WidthMustHaveValueDefinition, WidthMustHaveValuePictureBox);
			UpdateFieldAsPerAttributeControl(ref record.WidthHiddenDefinition, WidthHiddenPictureBox);
			UpdateFieldAsPerVariableListComboBox(ref record.DepthDefinition, DepthComboBox);
			UpdateFieldAsPerAttributeControl(ref record.DepthLevelDefinition, DepthLevelLabel);
			UpdateFieldAsPerAttributeControl(ref record.DepthLockedDefinition, DepthLockedPictureBox);
			UpdateFieldAsPerAttributeControl(ref record.DepthMustHaveValueDefinition, DepthMustHaveValuePictureBox);
			UpdateFieldAsPerAttributeControl(ref record.DepthHiddenDefinition, DepthHiddenPictureBox);
			UpdateFieldAsPerVariableListComboBox(ref record.HeightDefinition, HeightComboBox);
			UpdateFieldAsPerAttributeControl(ref record.HeightLevelDefinition, HeightLevelLabel);
			UpdateFieldAsPerAttributeControl(ref record.HeightLockedDefinition, HeightLockedPictureBox);
			UpdateFieldAsPerAttributeControl(ref record.HeightMustHaveValueDefinition, HeightMustHaveValuePictureBox);
			UpdateFieldAsPerAttributeControl(ref record.HeightHiddenDefinition, HeightHiddenPictureBox);
			UpdateFieldAsPerFixedListComboBox(ref record.PlinthDefinition, PlinthComboBox);
			UpdateFieldAsPerAttributeControl(ref record.PlinthLevelDefinition, PlinthLevelLabel);
			UpdateFieldAsPerAttributeControl(ref record.PlinthLockedDefinition, PlinthLockedPictureBox);
			UpdateFieldAsPerAttributeControl(ref record.PlinthHiddenDefinition, PlinthHiddenPictureBox);
			UpdateFieldAsPerFixedListComboBox(ref record.WorktopDefinition, WorktopComboBox);
			UpdateFieldAsPerAttributeControl(ref record.WorktopLevelDefinition, WorktopLevelLabel);
			UpdateFieldAsPerAttributeControl(ref record.WorktopLockedDefinition, WorktopLockedPictureBox);
			UpdateFieldAsPerAttributeControl(ref record.WorktopHiddenDefinition, WorktopHiddenPictureBox);
			UpdateFieldAsPerFixedListComboBox(ref record.PelmetDefinition, PelmetComboBox);
			UpdateFieldAsPerAttributeControl(ref record.PelmetLevelDefinition, PelmetLevelLabel);
			UpdateFieldAsPerAttributeControl(ref record.PelmetLockedDefinition, PelmetLockedPictureBox);
			UpdateFieldAsPerAttributeControl(ref record.PelmetHiddenDefinition, PelmetHiddenPictureBox);
			UpdateFieldAsPerFixedListComboBox(ref record.CorniceDefinition, CorniceComboBox);
			UpdateFieldAsPerAttributeControl(ref record.CorniceLevelDefinition, CorniceLevelLabel);
			UpdateFieldAsPerAttributeControl(ref record.CorniceLockedDefinition, CorniceLockedPictureBox);
			UpdateFieldAsPerAttributeControl(ref record.CorniceHiddenDefinition, CorniceHiddenPictureBox);

			// Door, appliance, generic-override and free-text settings are delegated to their own
			// helpers and controls.
			_doorArrangmentUiHelper.UpdateRecordDoorDefinitionAsPerControls(record);
			_applianceUiHelper.UpdateRecordApplianceDefinitionAsPerControls(record);
			UpdateRecordGenericPropertyOverridesAsPerControl(record);
			UpdateRecordFreeTextPropertiesAsPerTextBox(record);

			UpdateFieldAsPerVariableListComboBox(ref record.PlanDefinition, PlanComboBox);
			UpdateFieldAsPerVariableListComboBox(ref record.ThreeDDefinition, ThreeDComboBox);
			UpdateFieldAsPerVariableListComboBox(ref record.AttachmentsDefinition, AttachmentsComboBox);
			UpdateFieldAsPerVariableListComboBox(ref record.DragDropDefinition, DragDropComboBox);
			UpdateFieldAsPerVariableListComboBox(ref record.ShelvesDefinition, ShelvesComboBox);
			UpdateFieldAsPerAttributeControl(ref record.ShelvesLevelDefinition, ShelvesLevelLabel);
			UpdateFieldAsPerAttributeControl(ref record.ShelvesLockedDefinition, ShelvesLockedPictureBox);
			UpdateFieldAsPerAttributeControl(ref record.ShelvesMustHaveValueDefinition, ShelvesMustHaveValuePictureBox);
			UpdateFieldAsPerAttributeControl(ref record.ShelvesHiddenDefinition, ShelvesHiddenPictureBox);
			UpdateFieldAsPerVariableListComboBox(ref record.UserComment, CommentsComboBox);
		}


		/// <summary>
		/// Checked writes "Yes" and Unchecked writes "No". Indeterminate keeps the existing value.
		/// </summary>
		private static void UpdateFieldAsPerTristateCheckbox(ref string field, CheckBox checkBox)
		{
			switch (checkBox.CheckState)
			{
				case CheckState.Checked:
					field = "Yes";
					return;
				case CheckState.Unchecked:
					field = "No";
					return;
				case CheckState.Indeterminate:
					return; // In this case we let the previous value stand, to allow multiple selections from the grid.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Handles combo boxes the user can type into. Both the selected item and the typed text
		/// are compared with the no-change option, so typing that option's text also counts as no
		/// change. Anything else, even empty text, overwrites the field.
		/// </summary>
		private static void UpdateFieldAsPerVariableListComboBox(ref string field, ComboBox comboBox)
		{
			if ((comboBox.SelectedItem != GenericOptions.NoChangeOption) && (comboBox.Text != GenericOptions.NoChangeOption.ToString()))
				field = comboBox.Text;
		}

		/// <summary>
		/// Handles lists with fixed choices. The null option writes an empty string, and any other
		/// item is written only as a string; an item that is not a string gives null.
		/// </summary>
		private static void UpdateFieldAsPerFixedListComboBox(ref string field, ComboBox comboBox)
		{
			if (comboBox.SelectedItem == GenericOptions.NoChangeOption)
				return;
			field = comboBox.SelectedItem == GenericOptions.NullOption
					? ""
					: comboBox.SelectedItem as string;
		}

		/// <summary>
		/// The control's Tag carries the attribute manager. With no manager, or a null setting, the
		/// field is left unchanged.
		/// </summary>
		private static void UpdateFieldAsPerAttributeControl(ref string field, Control control)
		{
			PropertyAttributeImageManager tmp = control.Tag as PropertyAttributeImageManager;
			string s = tmp == null ? null : tmp.GetSetting();
			if (s == null)
				return;
			field = s;
		}


		/// <summary>
		/// Text equal to the no-change option's text leaves the record's free-text definitions
		/// unchanged.
		/// </summary>
		private void UpdateRecordFreeTextPropertiesAsPerTextBox(ProjectDatabaseRecord record)
		{
			if (FreeTextPropertiesTextBox.Text != GenericOptions.NoChangeOption.ToString())
				record.FreeTextPropertyDefinitions = FreeTextPropertiesTextBox.Text;
		}

		/// <summary>
		/// Passes the override instructions from the generic-property control to the record's own
		/// override set.
		/// </summary>
		private void UpdateRecordGenericPropertyOverridesAsPerControl(ProjectDatabaseRecord record)
		{
			PropertyOverrideInstructions overrideInstructions = GenericPropertyOverridesControl.CollectOverrideInstructions();
			record.GenericPropertyOverrides.Override(overrideInstructions);
		}
	}
}
