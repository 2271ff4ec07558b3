/*
 * Drives the door arrangement panel of the main form, working on several selected project records
 * at once. It holds system door arrangement definitions loaded from a file and a separate set of
 * custom definitions, and lists custom ones first. SetupDoorArrangementUserInterfaceSettings turns
 * the selected records into one settings object per door arrangement index, and the index combo's
 * selection picks which object is shown in the controls. Control and attribute changes are written
 * back into that object, and UpdateRecordDoorDefinitionAsPerControls later copies every object
 * into a record. Whenever the code sets a control itself, it detaches the form's change handlers
 * first and reattaches them after, so only user edits trigger a preview update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelsaRix.ArticadEmbedded;
using WelsaRix.Doors;
using WelsaRix.ProjectData;
using WelsaRix.UnitProperties;
using WelsaRix.UserInterface.Forms;
using WelsaRix.Units;

namespace WelsaRix.UserInterface.ControlHelpers
{
	internal class DoorArrangmentUiHelper
	{
		/// <summary>
		/// True once a system file has produced at least one definition; custom definitions are not
		/// counted.
		/// </summary>
		public bool DoorSystemFilesPresent => _doorArrangementDefinitions.Any();
		private DoorArrangementDefinition[] _doorArrangementDefinitions;
		/// <summary>
		/// Custom definitions come first, so every FirstOrDefault lookup over this list prefers a
		/// custom match, and the arrangement combo lists them above the system ones. A new array is
		/// built on each access.
		/// </summary>
		public DoorArrangementDefinition[] AllDoorArrangementDefinitions => _customDoorArrangementFileDefinitions.Concat(_doorArrangementDefinitions).ToArray();
		private DoorArrangementDefinition[] _customDoorArrangementFileDefinitions;
		/// <summary>
		/// Holds one entry per door arrangement index, and entry i belongs to item i of the index
		/// combo, so code indexes this list with that combo's SelectedIndex. It is filled by
		/// SetupDoorArrangementUserInterfaceSettings or ResetApplianceUiSettings and emptied at the
		/// start of both.
		/// </summary>
		private readonly List<DoorArrangementPropertyUserInterfaceSettings> _allDoorArrangementPropertyUserInterfaceSettings = new List<DoorArrangementPropertyUserInterfaceSettings>();
		private readonly WelsaRixForm _welsaRixForm;
		private readonly ToolTip _toolTip;
		private readonly ComboBox _ttypeComboBox;
		private readonly ComboBox _doorArrangementIndexComboBox;
		private readonly Label _doorLevelLabel;
		private readonly PictureBox _doorLockedPictureBox;
		private readonly PictureBox _doorMustHaveValuePictureBox;
		private readonly PictureBox _doorHiddenPictureBox;
		private readonly ComboBox _doorArrangementsComboBox;
		private readonly ComboBox _doorHingingComboBox;
		private readonly ComboBox _doorFrameComboBox;
		private readonly Button _doorArrangementSearchButton;
		private readonly Button _selectDoorArrangmentButton;
		private readonly TableLayoutPanel _doorArrangementTableLayoutPanel;
		private readonly ArticadBlackBox _articadBlackBox;


		/// <summary>
		/// Only stores the controls; no items, tooltips or attribute managers exist until the Init
		/// methods run.
		/// </summary>
		public DoorArrangmentUiHelper(WelsaRixForm welsaRixForm, ArticadBlackBox articadBlackBox,
			ToolTip toolTip,
			ComboBox ttypeComboBox, ComboBox doorArrangementIndexComboBox, Label doorLevelLabel,
			PictureBox doorLockedPictureBox, PictureBox doorMustHaveValuePictureBox, PictureBox doorHiddenPictureBox,
			ComboBox doorArrangementsComboBox, ComboBox doorHingingComboBox, ComboBox doorFrameComboBox, Button doorArrangementSearchButton,
			Button selectDoorArrangmentButton, TableLayoutPanel doorArrangementTableLayoutPanel)
		{
			// Both definition arrays start empty rather than null, so
			// AllDoorArrangementDefinitions and DoorSystemFilesPresent work before any file is
			// loaded.
			_doorArrangementDefinitions = new DoorArrangementDefinition[0];
			_customDoorArrangementFileDefinitions = new DoorArrangementDefinition[0];
			_welsaRixForm = welsaRixForm;
			_articadBlackBox = articadBlackBox;
			_toolTip = toolTip;
			_ttypeComboBox = ttypeComboBox;
			_doorArrangementIndexComboBox = doorArrangementIndexComboBox;
			_doorLevelLabel = doorLevelLabel;
			_doorLockedPictureBox = doorLockedPictureBox;
			_doorMustHaveValuePictureBox = doorMustHaveValuePictureBox;
			_doorHiddenPictureBox = doorHiddenPictureBox;
			_doorArrangementsComboBox = doorArrangementsComboBox;
			_doorHingingComboBox = doorHingingComboBox;
			_doorFrameComboBox = doorFrameComboBox;
			_doorArrangementSearchButton = doorArrangementSearchButton;
			_selectDoorArrangmentButton = selectDoorArrangmentButton;
			_doorArrangementTableLayoutPanel = doorArrangementTableLayoutPanel;
		}

		/// <summary>
		/// Puts the panel into its empty state: the index combo holds only the null option, hinging
		/// and frame offer "no change" plus their fixed choices, and the panel is disabled.
		/// </summary>
		public void InitialiseDoorArrangementControls()
		{
			// The handler is removed before the items and selection change, so this reset does not
			// reach the form as a user change.
			_doorArrangementIndexComboBox.SelectedIndexChanged -= _welsaRixForm.DoorArrangementIndexComboBox_SelectedIndexChanged;
			_doorArrangementIndexComboBox.Items.Clear();
			// A lone NullOption item marks "no door arrangement indices"; the other methods test
			// SelectedItem against it and treat that case like no selection.
			_doorArrangementIndexComboBox.Items.Add(GenericOptions.NullOption);
			_doorArrangementIndexComboBox.SelectedIndex = 0;
			_doorArrangementIndexComboBox.SelectedIndexChanged += _welsaRixForm.DoorArrangementIndexComboBox_SelectedIndexChanged;

			InitialiseDoorArrangementsComboBox();

			_doorHingingComboBox.SelectedIndexChanged -= _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;
			_doorHingingComboBox.Items.Clear();
			// The "no change" option is placed at index 0 and selected, so a multi-record edit
			// leaves hinging untouched unless the user picks a value.
			_doorHingingComboBox.Items.Add(GenericOptions.NoChangeOption);
			_doorHingingComboBox.Items.Add(DoorHinging.GetHingingObject(DoorHinging.DoorHingingType.Omit));
			_doorHingingComboBox.Items.Add(DoorHinging.GetHingingObject(DoorHinging.DoorHingingType.Left));
			_doorHingingComboBox.Items.Add(DoorHinging.GetHingingObject(DoorHinging.DoorHingingType.Right));
			_doorHingingComboBox.Items.Add(DoorHinging.GetHingingObject(DoorHinging.DoorHingingType.None));
			_doorHingingComboBox.Items.Add(DoorHinging.GetHingingObject(DoorHinging.DoorHingingType.Automatic));
			_doorHingingComboBox.SelectedIndex = 0;
			_doorHingingComboBox.SelectedIndexChanged += _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;

			_doorFrameComboBox.SelectedIndexChanged -= _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;
			_doorFrameComboBox.Items.Clear();
			// As with hinging, index 0 is "no change" so existing frame values survive unless
			// changed.
			_doorFrameComboBox.Items.Add(GenericOptions.NoChangeOption);
			_doorFrameComboBox.Items.Add(DoorFrame.GetFrameObject(DoorFrame.DoorFrameType.Omit));
			_doorFrameComboBox.Items.Add(DoorFrame.GetFrameObject(DoorFrame.DoorFrameType.Default));
			_doorFrameComboBox.Items.Add(DoorFrame.GetFrameObject(DoorFrame.DoorFrameType.ForceOn));
			_doorFrameComboBox.Items.Add(DoorFrame.GetFrameObject(DoorFrame.DoorFrameType.ForceOff));
			_doorFrameComboBox.SelectedIndex = 0;
			_doorFrameComboBox.SelectedIndexChanged += _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;

			// Stays disabled until DoorArrangementIndexComboBoxSelectedIndexChangedDoor sees a
			// real index selected.
			_doorArrangementTableLayoutPanel.Enabled = false;

		}

		/// <summary>
		/// Rebuilds the arrangement list as "no change", the null option, then every custom and
		/// system definition. It is called again after custom IDs change, so the listed items
		/// reflect the current IDs.
		/// </summary>
		private void InitialiseDoorArrangementsComboBox()
		{
			_doorArrangementsComboBox.TextChanged -= _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;
			_doorArrangementsComboBox.Items.Clear();
			_doorArrangementsComboBox.Items.Add(GenericOptions.NoChangeOption);
			_doorArrangementsComboBox.Items.Add(GenericOptions.NullOption);
			_doorArrangementsComboBox.Items.AddRange(AllDoorArrangementDefinitions.Cast<object>().ToArray());
			// The text is blanked while TextChanged is detached, so clearing it is not treated as
			// the user choosing the null option.
			_doorArrangementsComboBox.Text = "";
			_doorArrangementsComboBox.TextChanged += _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;
		}

		/// <summary>
		/// Sets the hover help for the door arrangement controls.
		/// </summary>
		public void InitToolTips()
		{
			_toolTip.SetToolTip(_doorArrangementIndexComboBox, "Select which instance of the door arrangement properties to edit");
			_toolTip.SetToolTip(_doorArrangementsComboBox, "Select a door arrangement for the selected units.");
			_toolTip.SetToolTip(_doorArrangementSearchButton, "Search for an appropriate door arrangement for the selected units.");
			_toolTip.SetToolTip(_selectDoorArrangmentButton, "Select or customise a door arrangement for the selected units.");
			_toolTip.SetToolTip(_doorHingingComboBox, "Select left or right hinging for the door arrangment.");
			_toolTip.SetToolTip(_doorFrameComboBox, "Select whether or not to force the door arrangement to have a frame.");
		}

		/// <summary>
		/// Each manager is stored in its control's Tag, and UpdateCurrentDoorArrangementControls
		/// and DoorArrangementPropertyAttributeChanged read it back from there. If this has not run
		/// yet, the `as` casts there give null and the attribute controls are silently skipped.
		/// </summary>
		public void InitPropertyAttributeControls()
		{
			_doorLevelLabel.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.Level, _doorLevelLabel,
				_toolTip, "Door Arrangement", DoorArrangementPropertyAttributeChanged);
			_doorLockedPictureBox.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.Locked, _doorLockedPictureBox,
				_toolTip, "Door Arrangement", DoorArrangementPropertyAttributeChanged);
			_doorMustHaveValuePictureBox.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.MustHaveValue, _doorMustHaveValuePictureBox,
				_toolTip, "Door Arrangement", DoorArrangementPropertyAttributeChanged);
			_doorHiddenPictureBox.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.Hidden, _doorHiddenPictureBox,
				_toolTip, "Door Arrangement", DoorArrangementPropertyAttributeChanged);
		}

		/// <summary>
		/// Reads the path saved in application settings; if no file exists there, the previous
		/// system definitions, empty at start, are kept.
		/// </summary>
		public void LoadSystemFiles()
		{
			if (File.Exists(Properties.Settings.Default.LastDoorArrangementFile))
				_doorArrangementDefinitions = LoadDoorArrangements(Properties.Settings.Default.LastDoorArrangementFile, false);
		}

		/// <summary>
		/// Splits the file on the platform newline and drops empty lines; a file of only blank
		/// lines returns an empty array without calling the processor. markAsCustom is passed
		/// through to flag the results.
		/// </summary>
		private static DoorArrangementDefinition[] LoadDoorArrangements(string filePath, bool markAsCustom)
		{
			var allText = File.ReadAllText(filePath);
			var data = allText.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			if (!data.Any()) return new DoorArrangementDefinition[0];
			return DoorArrangementDefinitionsProcessor.ProcessData(data, markAsCustom);
		}

		/// <summary>
		/// The principal record is the first selected record whose original unit definition has the
		/// strictly largest number of door arrangement properties. For example, counts of 2, 3 and
		/// 3 make the second record principal with a maximum of 3. Records whose original
		/// definition is null are skipped.
		/// </summary>
		public void SetupDoorArrangementUserInterfaceSettings()
		{
			// Get the largest amount of door arrangementItems that is relevant
			int maxAmountOfDoorArrangements = 0;
			ProjectDatabaseRecord principalSelectedRecord = null;
			foreach (var record in _welsaRixForm.CurrentlySelectedRecords)
			{
				UnitDefinition unitDef = _welsaRixForm.GetOriginalUnitdefinition(record);
				if (unitDef == null) continue;
				var count = unitDef.DoorArrangementPropertyDefinitions.Length;
				if (count <= maxAmountOfDoorArrangements) continue;
				maxAmountOfDoorArrangements = count;
				principalSelectedRecord = record;
			}

			_allDoorArrangementPropertyUserInterfaceSettings.Clear();
			// When no selected record has any door arrangement properties, the panel is reset and
			// the select button is left as it was.
			if (maxAmountOfDoorArrangements == 0 || principalSelectedRecord == null)
			{
				InitialiseDoorArrangementControls();
				return;
			}

			// Updates the select button's enabled state from the same selected records.
			ConditionallyEnableSelectArrangementButton();


			//Setup UI
			int selectedDoorArrangementIndexPreserve = _doorArrangementIndexComboBox.SelectedIndex;
			_doorArrangementIndexComboBox.Items.Clear();
			// Labels read "1 of 3", "2 of 3", "3 of 3" for a maximum of three.
			for (int i = 0; i < maxAmountOfDoorArrangements; i++)
				_doorArrangementIndexComboBox.Items.Add($"{i + 1} of {maxAmountOfDoorArrangements}");

			//Ensure each selected record has a door arrangement for each expected element (to avoid index outof range)
			while (principalSelectedRecord.DoorArrangementPropertyDefinitions.Count < maxAmountOfDoorArrangements)
				principalSelectedRecord.DoorArrangementPropertyDefinitions.Add(new DoorArrangementPropertyDefinition());

			//Setup the user interface setting objects
			for (int doorArrangementIndex = 0; doorArrangementIndex < maxAmountOfDoorArrangements; doorArrangementIndex++)
			{
				DoorArrangementPropertyUserInterfaceSettings doorArrangementPropertyUserInterfaceSettings =
					new DoorArrangementPropertyUserInterfaceSettings();
				_allDoorArrangementPropertyUserInterfaceSettings.Add(doorArrangementPropertyUserInterfaceSettings);
				DoorArrangementPropertyDefinition doorArrangementPropertyDefinition =
					principalSelectedRecord.DoorArrangementPropertyDefinitions[doorArrangementIndex];

				//Process door arrangement ID
				string principalSelectedRecordDoorArrangementId = doorArrangementPropertyDefinition.DoorArrangementId;
				// The custom flag is compared alongside the ID because a custom and a system
				// definition can carry the same ID.
				bool principalSelectedRecordDoorArrangementIsCustom = doorArrangementPropertyDefinition.DoorArrangementDefinition?.IsCustom ?? false;
				// A selected record with no entry at this index counts as a mismatch.
				bool doorArrangementIdMatchesAllUnits = _welsaRixForm.CurrentlySelectedRecords
					.All(r=>r.DoorArrangementPropertyDefinitions.Count > doorArrangementIndex
					        && r.DoorArrangementPropertyDefinitions[doorArrangementIndex].DoorArrangementId == principalSelectedRecordDoorArrangementId
					        && (r.DoorArrangementPropertyDefinitions[doorArrangementIndex].DoorArrangementDefinition?.IsCustom ?? false) == principalSelectedRecordDoorArrangementIsCustom);
				// The arrangement choice works out as follows. A null ID with all records matching
				// gives the null option. A non-null ID with all records matching looks up the
				// definition. Any mismatch gives "no change".
				doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement = GenericOptions.NoChangeOption;
				if (principalSelectedRecordDoorArrangementId == null)
					doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement = GenericOptions.NullOption;
				if (doorArrangementIdMatchesAllUnits && principalSelectedRecordDoorArrangementId != null)
				{
					// SingleOrDefault throws if more than one definition has this ID and custom
					// flag, so those pairs must stay unique. When no definition matches, the raw
					// ID is kept as override text, and the combo then shows the ID even though it
					// is not in the list.
					doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement =
						AllDoorArrangementDefinitions.SingleOrDefault(i => i.ArrangementId == principalSelectedRecordDoorArrangementId && i.IsCustom == principalSelectedRecordDoorArrangementIsCustom);
					if (doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement == null)
						doorArrangementPropertyUserInterfaceSettings.DoorArrangementTextOverride = principalSelectedRecordDoorArrangementId;
				}
				else if (!doorArrangementIdMatchesAllUnits)
					doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement = GenericOptions.NoChangeOption;

				//Process door hinging type
				DoorHinging.DoorHingingType principalSelectedRecordHingingDefinition = doorArrangementPropertyDefinition.DoorHingingType;
				bool doorHingingTypeMatchesAllUnits = _welsaRixForm.CurrentlySelectedRecords.All(record => record.DoorArrangementPropertyDefinitions.Count > doorArrangementIndex
				                                                                                    && record.DoorArrangementPropertyDefinitions[doorArrangementIndex].DoorHingingType == principalSelectedRecordHingingDefinition);
				doorArrangementPropertyUserInterfaceSettings.SelectedHinging = GenericOptions.NoChangeOption;
				// The lookup searches the items already in the hinging combo, so
				// InitialiseDoorArrangementControls must have filled them. A hinging type with no
				// matching item falls back to "no change".
				if (doorHingingTypeMatchesAllUnits)
					doorArrangementPropertyUserInterfaceSettings.SelectedHinging = _doorHingingComboBox.Items.OfType<DoorHinging>()
						.SingleOrDefault(option => option.HingingType == principalSelectedRecordHingingDefinition) ?? (object)GenericOptions.NoChangeOption;

				//Process door frame type
				DoorFrame.DoorFrameType principalSelectedRecordFrameDefinition = doorArrangementPropertyDefinition.DoorFrameType;
				bool doorFrameTypeMatchesAllUnits = _welsaRixForm.CurrentlySelectedRecords.All(record => record.DoorArrangementPropertyDefinitions.Count > doorArrangementIndex
				                                                                                      && record.DoorArrangementPropertyDefinitions[doorArrangementIndex].DoorFrameType == principalSelectedRecordFrameDefinition);
				doorArrangementPropertyUserInterfaceSettings.SelectedFrame = GenericOptions.NoChangeOption;
				// Same lookup as for hinging, against the frame combo's DoorFrame items.
				if (doorFrameTypeMatchesAllUnits)
					doorArrangementPropertyUserInterfaceSettings.SelectedFrame = _doorFrameComboBox.Items.OfType<DoorFrame>()
						.SingleOrDefault(option => option.FrameType == principalSelectedRecordFrameDefinition) ?? (object)GenericOptions.NoChangeOption;

				//Process property attributes
				var currentDoorArrangementIndex = doorArrangementIndex;
				// Records without an entry at this index contribute the defaults "0" for level and
				// "No" for the other attributes. The form's GetAttributeSetting combines the
				// per-record values.
				doorArrangementPropertyUserInterfaceSettings.PropertyLevelDefinition = _welsaRixForm.GetAttributeSetting(r =>
					r.DoorArrangementPropertyDefinitions.Count > currentDoorArrangementIndex
						? r.DoorArrangementPropertyDefinitions[currentDoorArrangementIndex].LevelDefinition
						: "0");
				doorArrangementPropertyUserInterfaceSettings.PropertyLockedDefinition = _welsaRixForm.GetAttributeSetting(r =>
					r.DoorArrangementPropertyDefinitions.Count > currentDoorArrangementIndex
						? r.DoorArrangementPropertyDefinitions[currentDoorArrangementIndex].LockedDefinition
						: "No");
				doorArrangementPropertyUserInterfaceSettings.PropertyMustHaveValueDefinition = _welsaRixForm.GetAttributeSetting(r =>
					r.DoorArrangementPropertyDefinitions.Count > currentDoorArrangementIndex
						? r.DoorArrangementPropertyDefinitions[currentDoorArrangementIndex].MustHaveValueDefinition
						: "No");
				doorArrangementPropertyUserInterfaceSettings.PropertyHiddenDefinition = _welsaRixForm.GetAttributeSetting(r =>
					r.DoorArrangementPropertyDefinitions.Count > currentDoorArrangementIndex
						? r.DoorArrangementPropertyDefinitions[currentDoorArrangementIndex].HiddenDefinition
						: "No");

			}

			// A preserved index of 2 with only two items falls back to 0. A preserved -1 passes
			// the first test and leaves nothing selected.
			if (selectedDoorArrangementIndexPreserve < _doorArrangementIndexComboBox.Items.Count)
				_doorArrangementIndexComboBox.SelectedIndex = selectedDoorArrangementIndexPreserve;
			else if (_doorArrangementIndexComboBox.Items.Count > 0)
				_doorArrangementIndexComboBox.SelectedIndex = 0;

		}

		/// <summary>
		/// Copies the settings object of the selected index into the attribute controls and the
		/// three combos, so the panel shows that index's values.
		/// </summary>
		private void UpdateCurrentDoorArrangementControls()
		{
			var currentDoorArrangementIndex = _doorArrangementIndexComboBox.SelectedIndex;
			// Returns without change when nothing is selected or only the null option exists;
			// otherwise the index is assumed to be within the settings list.
			if (currentDoorArrangementIndex == -1 || _doorArrangementIndexComboBox.SelectedItem == GenericOptions.NullOption) return;
			var doorArrangementPropertyUserInterfaceSettings = _allDoorArrangementPropertyUserInterfaceSettings[currentDoorArrangementIndex];

			(_doorLevelLabel.Tag as PropertyAttributeImageManager)?.ConfigureControlAppearance(doorArrangementPropertyUserInterfaceSettings.PropertyLevelDefinition);
			(_doorLockedPictureBox.Tag as PropertyAttributeImageManager)?.ConfigureControlAppearance(doorArrangementPropertyUserInterfaceSettings.PropertyLockedDefinition);
			(_doorMustHaveValuePictureBox.Tag as PropertyAttributeImageManager)?.ConfigureControlAppearance(doorArrangementPropertyUserInterfaceSettings.PropertyMustHaveValueDefinition);
			(_doorHiddenPictureBox.Tag as PropertyAttributeImageManager)?.ConfigureControlAppearance(doorArrangementPropertyUserInterfaceSettings.PropertyHiddenDefinition);

			// Handlers are detached for each combo so that showing stored values does not write
			// back into the settings or trigger a preview.
			_doorArrangementsComboBox.TextChanged -= _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;
			_doorArrangementsComboBox.SelectedItem = doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement;
			// Override text replaces the displayed text for IDs that have no definition in the
			// list.
			if (doorArrangementPropertyUserInterfaceSettings.DoorArrangementTextOverride != null) _doorArrangementsComboBox.Text = doorArrangementPropertyUserInterfaceSettings.DoorArrangementTextOverride;
			_doorArrangementsComboBox.TextChanged += _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;

			_doorHingingComboBox.SelectedIndexChanged -= _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;
			_doorHingingComboBox.SelectedItem = doorArrangementPropertyUserInterfaceSettings.SelectedHinging;
			_doorHingingComboBox.SelectedIndexChanged += _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;

			_doorFrameComboBox.SelectedIndexChanged -= _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;
			_doorFrameComboBox.SelectedItem = doorArrangementPropertyUserInterfaceSettings.SelectedFrame;
			_doorFrameComboBox.SelectedIndexChanged += _welsaRixForm.DoorArrangementControlChangedNeedingUpdatePreview;
		}

		/// <summary>
		/// Copies every index's settings onto one record; values left at "no change" or null keep
		/// the record's current data.
		/// </summary>
		public void UpdateRecordDoorDefinitionAsPerControls(ProjectDatabaseRecord record)
		{
			var doorArrangementsCount = _allDoorArrangementPropertyUserInterfaceSettings.Count;
			for (int doorArrangementIndex = 0; doorArrangementIndex < doorArrangementsCount; doorArrangementIndex++)
			{
				// Returning here ends the whole loop, so the record's later indices are also left
				// untouched.
				if (doorArrangementIndex >= record.DoorArrangementPropertyDefinitions.Count) return; //Note: should never happen
				var doorArrangementPropertyDefinition = record.DoorArrangementPropertyDefinitions[doorArrangementIndex];
				var doorArrangementPropertyUserInterfaceSettings = _allDoorArrangementPropertyUserInterfaceSettings[doorArrangementIndex];

				//If the user wishes to update the door arrangement info, reflect these changes in the record
				if (doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement != GenericOptions.NoChangeOption
				    && doorArrangementPropertyUserInterfaceSettings.DoorArrangementTextOverride != GenericOptions.NoChangeOption.ToString())
				{
					// The null option, override text equal to the null option's text, or empty
					// override text all clear the record's arrangement ID.
					if ((doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement == GenericOptions.NullOption
					     || doorArrangementPropertyUserInterfaceSettings.DoorArrangementTextOverride == GenericOptions.NullOption.ToString())
					    || doorArrangementPropertyUserInterfaceSettings.DoorArrangementTextOverride == "")
						doorArrangementPropertyDefinition.DoorArrangementId = null;
					else
					{
						UnitDefinition originalUnitDefinition = _welsaRixForm.GetOriginalUnitdefinition(record);
						// The record is filled from its original unit definition before the
						// arrangement is assigned below.
						record.InjectFixedDataFromOriginalDefinition(originalUnitDefinition); //Needed to ensure the below assignment has everything correct.
						var doorArrangementDefinition = doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement as DoorArrangementDefinition;
						// No definition object means the ID was typed in, so only the ID is set,
						// with empty text stored as null; the record's existing definition object
						// is kept.
						if (doorArrangementDefinition == null)
						{
							doorArrangementPropertyDefinition.DoorArrangementId = doorArrangementPropertyUserInterfaceSettings.DoorArrangementTextOverride;
							if (doorArrangementPropertyDefinition.DoorArrangementId == "") doorArrangementPropertyDefinition.DoorArrangementId = null;
						}
						else
						{
							// Both the ID and the definition object are set, so the record also
							// keeps the custom flag that the setup lookups compare.
							doorArrangementPropertyDefinition.DoorArrangementId = doorArrangementDefinition.ArrangementId;
							doorArrangementPropertyDefinition.DoorArrangementDefinition = doorArrangementDefinition;
						}
					}
				}

				//Same thing but for door hinging
				if (doorArrangementPropertyUserInterfaceSettings.SelectedHinging != GenericOptions.NoChangeOption)
				{
					// The `as` cast gives null for any non-hinging value, and the record then
					// keeps its hinging type.
					var doorHinging = doorArrangementPropertyUserInterfaceSettings.SelectedHinging as DoorHinging;
					if (doorHinging != null) doorArrangementPropertyDefinition.DoorHingingType = doorHinging.HingingType;
				}

				//And for door frame
				if (doorArrangementPropertyUserInterfaceSettings.SelectedFrame != GenericOptions.NoChangeOption)
				{
					var doorFrame = doorArrangementPropertyUserInterfaceSettings.SelectedFrame as DoorFrame;
					if (doorFrame != null) doorArrangementPropertyDefinition.DoorFrameType = doorFrame.FrameType;
				}

				//And for property attributes
				if (doorArrangementPropertyUserInterfaceSettings.PropertyLevelDefinition != null) doorArrangementPropertyDefinition.LevelDefinition = doorArrangementPropertyUserInterfaceSettings.PropertyLevelDefinition;
				if (doorArrangementPropertyUserInterfaceSettings.PropertyLockedDefinition != null) doorArrangementPropertyDefinition.LockedDefinition = doorArrangementPropertyUserInterfaceSettings.PropertyLockedDefinition;
				if (doorArrangementPropertyUserInterfaceSettings.PropertyMustHaveValueDefinition != null) doorArrangementPropertyDefinition.MustHaveValueDefinition = doorArrangementPropertyUserInterfaceSettings.PropertyMustHaveValueDefinition;
				if (doorArrangementPropertyUserInterfaceSettings.PropertyHiddenDefinition != null) doorArrangementPropertyDefinition.HiddenDefinition = doorArrangementPropertyUserInterfaceSettings.PropertyHiddenDefinition;
			}
		}

		/// <summary>
		/// Opens the search dialog, seeded with the current definition when one can be worked out,
		/// and selects whatever the user confirms.
		/// </summary>
		public void SearchDoorArrangements()
		{
			var currentlySelectedItem = _doorArrangementsComboBox.SelectedItem as DoorArrangementDefinition;
			// When the combo holds no definition, the starting item is taken from the unit
			// definition selected in the type combo at the current index, matched by ID and custom
			// flag.
			if (currentlySelectedItem == null)
			{
				// Setup to allow for identification of the current item in the list
				var currentDoorArrangementIndex = _doorArrangementIndexComboBox.SelectedIndex;
				if (currentDoorArrangementIndex != -1 && _doorArrangementIndexComboBox.SelectedItem != GenericOptions.NullOption)
				{
					UnitDefinition selectedUnit = _ttypeComboBox.SelectedItem as UnitDefinition;

					if (selectedUnit != null && selectedUnit.DoorArrangementPropertyDefinitions.Length > currentDoorArrangementIndex)
					{
						var doorArrangement = selectedUnit.DoorArrangementPropertyDefinitions[currentDoorArrangementIndex];
						var originalDoorArrangementId = doorArrangement.DoorArrangementId;
						var originalDoorArrangementIsCustom = doorArrangement.DoorArrangementDefinition?.IsCustom ?? false;
						currentlySelectedItem =
							AllDoorArrangementDefinitions.SingleOrDefault(def =>
								def.ArrangementId == originalDoorArrangementId && def.IsCustom == originalDoorArrangementIsCustom); //Note: no problem with not finding this item (like if "No Change" or "No Life Safety" is selected)
					}
				}
			}

			using (DoorArrangmentListSearchForm doorArrangmentListSearchForm = new DoorArrangmentListSearchForm())
			{
				// Every combo item, including "no change" and the null option, is offered. The
				// last argument is -1 when there is no starting item.
				doorArrangmentListSearchForm.Init(_doorArrangementsComboBox.Items.Cast<object>().ToArray(), currentlySelectedItem, currentlySelectedItem?.GroupId, currentlySelectedItem==null?-1:3);
				// Only an OK result changes the selection, and TextChanged stays attached here,
				// unlike the programmatic updates elsewhere.
				if (doorArrangmentListSearchForm.ShowDialog() == DialogResult.OK)
					_doorArrangementsComboBox.SelectedItem = doorArrangmentListSearchForm.SelectedItem;
			}
		}

		/// <summary>
		/// Reassigning IDs has to be followed by rebuilding the combo so it lists the renamed
		/// definitions; the rebuild also blanks the combo text.
		/// </summary>
		private void ReworkCustomDoorArrangementIds()
		{
			ReassignUniqueCustomDoorArrangementIds();
			InitialiseDoorArrangementsComboBox();
		}

		/// <summary>
		/// This method ensures that custom door arrangement definitions in the clever file that are used by the same entities in the articad project
		/// are accountable as different arrangements that must have unique IDs.
		/// This is all a bit of a hack to make it so that custom door arrangement definitions other than the one selected for a specific arrangment
		/// instance must still be found without new code
		/// It works like this:
		/// 1) iterate through the custom door arrangement definitions
		/// 2) get the IDs that are used by more than one different definition
		/// 3) Get-or-define an ID that has not yet been used by any door arrangement (either before or during execution) and assign this to all but one of each of the definitions
		/// that share an ID
		/// </summary>
		private void ReassignUniqueCustomDoorArrangementIds()
		{
			// Holds every distinct ID found among the custom definitions, shared or not.
			var customDoorArrangementsUsingNonUniqueIds = _customDoorArrangementFileDefinitions
				.Select(arr => arr.ArrangementId)
				.Distinct()
				.ToArray();
			// Keep track of the IDs that are already used...
			var usedIDs = new List<int>();
			foreach (var usedId in customDoorArrangementsUsingNonUniqueIds)
			{
				// IDs that are not integers are not reserved, but definitions sharing them are
				// still renumbered below.
				if (!int.TryParse(usedId, out int id)) continue;
				usedIDs.Add(id);
			}

			// ... and make sure they are sorted from smallest to largest
			usedIDs.Sort();

			//Then reassign IDs as needed
			foreach (var usedId in customDoorArrangementsUsingNonUniqueIds)
			{
				// Definitions are taken in array order, and the first one keeps the shared ID. For
				// custom IDs "7", "7", "8", the reserved set is 7 and 8, and the second "7"
				// becomes "0".
				var definitions = _customDoorArrangementFileDefinitions.Where(arr => arr.ArrangementId == usedId).ToArray();
				foreach (var definition in definitions.Skip(1)) //Don't reassign the first definition, as it is already using the ID
				{
					var uniqueId = GetUniqueId(usedIDs);
					definition.ArrangementId = uniqueId.ToString();
					// The new ID is reserved at once, so the next duplicate gets a different one.
					usedIDs.Add(uniqueId);
				}
			}
		}

		/// <summary>
		/// Replaces the custom list with the project's definitions. Older custom definitions are
		/// kept after them, unless a project definition UsesSameDefinition with them. IDs are then
		/// made unique and the combo rebuilt.
		/// </summary>
		public void AssimilateProjectSpecificCustomDoorArrangements(DoorArrangementDefinition[] projectSpecificCustomDoorArrangements)
		{
			//Clear out custom door arrangements that were loaded into the user interface during a previous project, but were already defined in the file and succesfully selected
			var oldNonReferencedCustomDoorArrangements = _customDoorArrangementFileDefinitions
				.Where(customDoorArrangementFileDefinition => projectSpecificCustomDoorArrangements.All(
					projectDoorArrangmentDefinition => !projectDoorArrangmentDefinition.UsesSameDefinition(customDoorArrangementFileDefinition))).ToArray();
			_customDoorArrangementFileDefinitions = projectSpecificCustomDoorArrangements.Concat(oldNonReferencedCustomDoorArrangements).ToArray();

			ReworkCustomDoorArrangementIds();
		}

		/// <summary>
		/// Sorts the list and returns the lowest non-negative integer below the first gap. For used
		/// IDs 0, 1 and 3, the count reaches 2 and stops at 3, giving 2. For 2 and 5 it stops at
		/// once, giving 0. The sort also reorders the caller's list.
		/// </summary>
		private static int GetUniqueId(List<int> usedIDs)
		{
			usedIDs.Sort();
			var uniqueId = 0;
			foreach (var usedId in usedIDs)
			{
				if (usedId > uniqueId) break;
				uniqueId++;
			}

			return uniqueId;
		}


		//Code that responds to updates to a combobox value usually does NOT respond when its value is indirectly changed by the program
		//If that is the desired effect then this method should return false
		public bool DoorArrangementControlChangedNeedingUpdatePreview(ComboBox comboBox)
		{
			//Get the current arrangement configuration
			var currentDoorArrangementIndex = _doorArrangementIndexComboBox.SelectedIndex;
			if (currentDoorArrangementIndex == -1 || _doorArrangementIndexComboBox.SelectedItem == GenericOptions.NullOption) return false;
			if (comboBox == null) return false;
			var doorArrangementPropertyUserInterfaceSettings = _allDoorArrangementPropertyUserInterfaceSettings[currentDoorArrangementIndex];

			// "No change" is tested before the null option, and each is matched by either the
			// selected item or the typed text. Empty text counts as the null option.
			if (comboBox == _doorArrangementsComboBox)
			{
				//Update the door rrangement control settings depending on what the user has selected with the controls
				if (comboBox.SelectedItem == GenericOptions.NoChangeOption || comboBox.Text == GenericOptions.NoChangeOption.ToString())
					doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement = GenericOptions.NoChangeOption;
				else if ((comboBox.SelectedItem == GenericOptions.NullOption || comboBox.Text == GenericOptions.NullOption.ToString()) || comboBox.Text == "")
					doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement = GenericOptions.NullOption;
				else
				{
					// Text matching no list item leaves a null definition and stores the typed
					// text as the override that UpdateRecordDoorDefinitionAsPerControls writes as
					// the ID.
					var selectedDoorArrangement = comboBox.SelectedItem as DoorArrangementDefinition;
					doorArrangementPropertyUserInterfaceSettings.SelectedDoorArrangement = selectedDoorArrangement;
					if (selectedDoorArrangement == null) doorArrangementPropertyUserInterfaceSettings.DoorArrangementTextOverride = comboBox.Text;
				}

				return true;
			}

			if (comboBox == _doorHingingComboBox)
			{
				if (comboBox.SelectedItem == GenericOptions.NoChangeOption)
					doorArrangementPropertyUserInterfaceSettings.SelectedHinging = GenericOptions.NoChangeOption;
				else
					doorArrangementPropertyUserInterfaceSettings.SelectedHinging = comboBox.SelectedItem as DoorHinging;
				return true;
			}

			if (comboBox == _doorFrameComboBox)
			{
				if (comboBox.SelectedItem == GenericOptions.NoChangeOption)
					doorArrangementPropertyUserInterfaceSettings.SelectedFrame = GenericOptions.NoChangeOption;
				else
					doorArrangementPropertyUserInterfaceSettings.SelectedFrame = comboBox.SelectedItem as DoorFrame;

				return true;
			}

			// False tells the caller that the combo was not one of the three door arrangement
			// combos.
			return false;
		}

		/// <summary>
		/// Handles a click on a level, locked, must-have-value or hidden control: the manager's new
		/// setting is stored for the current index, and a preview refresh is requested.
		/// </summary>
		private void DoorArrangementPropertyAttributeChanged(object sender, EventArgs e)
		{
			//Get the current arrangement configuration
			var currentDoorArrangementIndex = _doorArrangementIndexComboBox.SelectedIndex;
			if (currentDoorArrangementIndex == -1 || _doorArrangementIndexComboBox.SelectedItem == GenericOptions.NullOption)
				return;

			//Load the attribute setting
			Control control = sender as Control;
			// Senders without a PropertyAttributeImageManager in their Tag are ignored.
			if (!(control?.Tag is PropertyAttributeImageManager propertyAttributeSettingManager)) return;
			var userSelectedAttributeSetting = propertyAttributeSettingManager.GetSetting();
			// A null setting leaves the stored value alone, but the control's appearance is still
			// refreshed and the preview is still requested.
			if (userSelectedAttributeSetting != null)
			{
				var doorArrangementPropertyUserInterfaceSettings = _allDoorArrangementPropertyUserInterfaceSettings[currentDoorArrangementIndex];
				if (sender == _doorLevelLabel)
					doorArrangementPropertyUserInterfaceSettings.PropertyLevelDefinition = userSelectedAttributeSetting;
				else if (sender == _doorLockedPictureBox)
					doorArrangementPropertyUserInterfaceSettings.PropertyLockedDefinition = userSelectedAttributeSetting;
				else if (sender == _doorMustHaveValuePictureBox)
					doorArrangementPropertyUserInterfaceSettings.PropertyMustHaveValueDefinition = userSelectedAttributeSetting;
				else if (sender == _doorHiddenPictureBox)
					doorArrangementPropertyUserInterfaceSettings.PropertyHiddenDefinition = userSelectedAttributeSetting;
			}

			propertyAttributeSettingManager.ConfigureControlAppearance();
			_welsaRixForm.ControlChangedNeedingUpdatePreview(sender, e);
		}

		/// <summary>
		/// Builds fresh settings for a single unit: each index starts with the null arrangement and
		/// takes its hinging and frame from the unit definition. unitDefinition must have at least
		/// unitDoorArrangementCount properties. A count of 2 adds "1 of 2" and "2 of 2".
		/// </summary>
		public void ResetApplianceUiSettings(int unitDoorArrangementCount, UnitDefinition unitDefinition)
		{
			_allDoorArrangementPropertyUserInterfaceSettings.Clear();
			// For zero indices, the null option gives the index combo an item, so setting
			// SelectedIndex to 0 below is valid.
			if (unitDoorArrangementCount == 0) _doorArrangementIndexComboBox.Items.Add(GenericOptions.NullOption);
			for (int i = 0; i < unitDoorArrangementCount; i++)
			{
				_allDoorArrangementPropertyUserInterfaceSettings.Add(new DoorArrangementPropertyUserInterfaceSettings()
				{
					SelectedDoorArrangement = GenericOptions.NullOption,
					SelectedHinging = DoorHinging.GetHingingObject(unitDefinition.DoorArrangementPropertyDefinitions[i].DoorHingingType),
					SelectedFrame = DoorFrame.GetFrameObject(unitDefinition.DoorArrangementPropertyDefinitions[i].DoorFrameType)
				});
				_doorArrangementIndexComboBox.Items.Add($"{i + 1} of {unitDoorArrangementCount}");
			}

			_doorArrangementIndexComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Enables the panel and shows the stored values for a real index; otherwise it disables
		/// the panel.
		/// </summary>
		public void DoorArrangementIndexComboBoxSelectedIndexChangedDoor()
		{
			var currentDoorArrangementIndex = _doorArrangementIndexComboBox.SelectedIndex;
			if (currentDoorArrangementIndex == -1 || _doorArrangementIndexComboBox.SelectedItem == GenericOptions.NullOption)
			{
				_doorArrangementTableLayoutPanel.Enabled = false;
			}
			else
			{
				_doorArrangementTableLayoutPanel.Enabled = true;
				UpdateCurrentDoorArrangementControls();
			}
		}

		/// <summary>
		/// The two reasons are discarded here; only the overall result sets the button's state.
		/// </summary>
		private void ConditionallyEnableSelectArrangementButton()
		{
			_selectDoorArrangmentButton.Enabled = CanSelectDoorArrangementFromRecords(_welsaRixForm.CurrentlySelectedRecords,
				out bool problemWithUnitDefinition, out bool unitsAreDifferent);
		}

		/// <summary>
		/// Selecting is allowed only when there is at least one record, ArtiCAD is initialised, and
		/// every record's unit data can be read. Every record must also match the first one in unit
		/// definition ID, layer index and additional properties, compared with ==; unit codes are
		/// read but not compared. The out flags say which check failed, and a single readable
		/// record passes.
		/// </summary>
		public bool CanSelectDoorArrangementFromRecords(ProjectDatabaseRecord[] records, out bool problemWithUnitDefinition, out bool unitsAreDifferent)
		{
			problemWithUnitDefinition = false;
			unitsAreDifferent = false;

			if (!records.Any()) return false;
			if (!_articadBlackBox.IsInitialised()) return false;

			//Ensure the item and all others have the same layer
			if (!_welsaRixForm.GetUnitIdCodeLayerAndPropertiesFromRecord(records.First(), out int initialUnitDefinitionId, out var initialUnitCode, out int initialUnitCurrentLayerIndex,
				out var initialUnitCurrentAdditionalProperties))
			{
				problemWithUnitDefinition = true;
				return false;
			}

			//Make sure there are no units with a different layer
			foreach (var record in records.Skip(1))
			{
				if (!_welsaRixForm.GetUnitIdCodeLayerAndPropertiesFromRecord(record, out int unitDefinitionId, out var unitCode, out int unitCurrentLayerIndex,
					out var unitCurrentAdditionalProperties))
				{
					problemWithUnitDefinition = true;
					return false;
				}

				if (!(unitDefinitionId == initialUnitDefinitionId &&
				      unitCurrentLayerIndex == initialUnitCurrentLayerIndex &&
				      unitCurrentAdditionalProperties == initialUnitCurrentAdditionalProperties))
				{
					unitsAreDifferent = true;
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Lets ArtiCAD choose or customise the door arrangement of the current door property, with the project's custom
		/// arrangements available, and selects the result in the door arrangement controls.
		/// </summary>
		public void SelectOrCustomiseDoorArrangement(int unitTtype, int roomLayer, string propertyOverrides,
			Dictionary<DoorArrangementDefinition, List<ProjectDatabaseRecord>> customDoorArrangementsInUse)
		{
			// Nothing is done unless a real door arrangement index is selected.
			var doorArrangementIndex = _doorArrangementIndexComboBox.SelectedIndex;
			if (doorArrangementIndex < 0 || _doorArrangementIndexComboBox.SelectedItem == GenericOptions.NullOption) return;

			// The custom definitions in use are written to a temporary file so that ArtiCAD can
			// offer them. After the call returns, they are unloaded and the file is deleted.
			var customDoorArrangementFilePath = Path.GetTempFileName();
			CatalogueProduction.CatalogueBundleManager.OutputDoorArrangementDefinitions(customDoorArrangementsInUse.Keys.ToArray(), customDoorArrangementFilePath);
			var result = _articadBlackBox.SelectOrCustomiseDoorArrangement(unitTtype, roomLayer, propertyOverrides, doorArrangementIndex, customDoorArrangementFilePath);
			_articadBlackBox.UnloadTemporaryCustomDoorArrangements(customDoorArrangementFilePath);
			File.Delete(customDoorArrangementFilePath);
			// An empty result or one starting with "-" leaves the selection unchanged.
			if (string.IsNullOrWhiteSpace(result) || result.StartsWith("-")) return;

			// The result is split on CR and LF, and the first definition the processor parses from
			// it, marked as custom, is used.
			var resultLines = result.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			var chosen = DoorArrangementDefinitionsProcessor.ProcessData(resultLines, true).FirstOrDefault();
			// If nothing parses, the whole trimmed result is taken as the ID of a system
			// definition; custom definitions are not searched here.
			if (chosen == null)
				chosen = _doorArrangementDefinitions.FirstOrDefault(definition => definition.ArrangementId == result.Trim());
			else
			{
				// An equivalent definition already listed is reused, so the combo selects the same
				// item object.
				var existing = AllDoorArrangementDefinitions.FirstOrDefault(definition => definition.UsesSameDefinition(chosen));
				if (existing != null) chosen = existing;
				else
				{
					// A new custom definition is appended and IDs are reworked, which may renumber
					// it before it is selected.
					_customDoorArrangementFileDefinitions = _customDoorArrangementFileDefinitions.Concat(new[] { chosen }).ToArray();
					ReworkCustomDoorArrangementIds();
					_doorArrangementsComboBox.Items.Add(chosen);
				}
			}
			if (chosen != null) _doorArrangementsComboBox.SelectedItem = chosen;
		}
	}
}
