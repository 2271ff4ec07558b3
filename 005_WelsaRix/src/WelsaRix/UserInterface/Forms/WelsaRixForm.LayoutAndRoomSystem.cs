/*
 * Sets up the main form's attribute icons and option lists, lays out its split panels from saved
 * settings, picks the ArtiCAD room system, loads base and wall unit definitions and starts new
 * projects from pricing data. SelectRoomSystem writes the system file paths into Settings.Default,
 * and LoadSystemFiles later reads them back from there. The door arrangement and appliance helpers
 * load before the unit files, because unit parsing is given their definitions.
 * _baseUnitDefinitions, _wallUnitDefinitions, _codesDatabase and _dataIsDirty are shared with the
 * rest of the form, and CheckSystemFilesPresent guards work that needs the unit data.
 */
using WelsaRix.ArticadEmbedded;
using WelsaRix.CatalogueProduction;
using WelsaRix.ProjectData;
using WelsaRix.ProjectStorage;
using WelsaRix.Properties;
using WelsaRix.UnitProperties;
using WelsaRix.Units;
using WelsaRix.UserInterface.ControlHelpers;
using WelsaRix.UserInterface.Controls;
using WelsaRix.UserInterface.Forms;
using CatalogueBasedPricing.PublicAccess;
using GeneralUserInterfaceComponents.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GeneralUserInterfaceComponents;
using LocalisedStrings;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    ///     Main form for WelsaRix application
    /// </summary>
    internal sealed partial class WelsaRixForm : Form
    {
        /// <summary>
        /// Gives each attribute icon control a PropertyAttributeImageManager in its Tag. The
        /// manager is built from the attribute kind, the control, the shared ToolTip, a property
        /// name and the PropertyAttributeChanged callback. Four kinds (Level, Locked,
        /// MustHaveValue, Hidden) use one table each, and the same property names recur across the
        /// tables.
        /// </summary>
        private void InitPropertyAttributeControls()
        {
            // Each key is a control and each value is the property name passed to its manager. The
            // name is given to the manager together with ToolTip, so the same text appears for
            // every attribute kind of one property.
            var propertyAttributeLabelLevelDictionaries = new Dictionary<Control, string>
                {
                    { PlinthLevelLabel, "Plinth" },
                    { WorktopLevelLabel, "Worktop" },
                    { PelmetLevelLabel, "Pelmet" },
                    { CorniceLevelLabel, "Cornice" },
                    { WidthLevelLabel, "Width" },
                    { DepthLevelLabel, "Depth" },
                    { HeightLevelLabel, "Height" },
                    { ShelvesLevelLabel, "Number of Shelves" }
                };
            var propertyAttributeLabelLockedDictionaries = new Dictionary<Control, string>
                {
                    { PlinthLockedPictureBox, "Plinth" },
                    { WorktopLockedPictureBox, "Worktop" },
                    { PelmetLockedPictureBox, "Pelmet" },
                    { CorniceLockedPictureBox, "Cornice" },
                    { WidthLockedPictureBox, "Width" },
                    { DepthLockedPictureBox, "Depth" },
                    { HeightLockedPictureBox, "Height" },
                    { ShelvesLockedPictureBox, "Number of Shelves" }
                };
            // Only four properties have a must-have-value icon: Width, Depth, Height and Number of
            // Shelves. The four attachment properties (Plinth, Worktop, Pelmet, Cornice) have no
            // entry here.
            var propertyAttributeLabelMustHaveValueDictionaries = new Dictionary<Control, string>
                {
                    { WidthMustHaveValuePictureBox, "Width" },
                    { DepthMustHaveValuePictureBox, "Depth" },
                    { HeightMustHaveValuePictureBox, "Height" },
                    { ShelvesMustHaveValuePictureBox, "Number of Shelves" }
                };
            var propertyAttributeLabelHiddenDictionaries = new Dictionary<Control, string>
                {
                    { PlinthHiddenPictureBox, "Plinth" },
                    { WorktopHiddenPictureBox, "Worktop" },
                    { PelmetHiddenPictureBox, "Pelmet" },
                    { CorniceHiddenPictureBox, "Cornice" },
                    { WidthHiddenPictureBox, "Width" },
                    { DepthHiddenPictureBox, "Depth" },
                    { HeightHiddenPictureBox, "Height" },
                    { ShelvesHiddenPictureBox, "Number of Shelves" }
                };

            // Storing the manager in Tag replaces whatever Tag held before, so the manager travels
            // with its control.
            foreach (var control in propertyAttributeLabelLevelDictionaries.Keys)
                control.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.Level,
                    control, ToolTip, propertyAttributeLabelLevelDictionaries[control],
                    PropertyAttributeChanged);
            foreach (var control in propertyAttributeLabelLockedDictionaries.Keys)
                control.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.Locked,
                    control,
                    ToolTip, propertyAttributeLabelLockedDictionaries[control], PropertyAttributeChanged);
            foreach (var control in propertyAttributeLabelMustHaveValueDictionaries.Keys)
                control.Tag = new PropertyAttributeImageManager(
                    PropertyAttributeImageManager.AttributeType.MustHaveValue, control, ToolTip,
                    propertyAttributeLabelMustHaveValueDictionaries[control], PropertyAttributeChanged);
            foreach (var control in propertyAttributeLabelHiddenDictionaries.Keys)
                control.Tag = new PropertyAttributeImageManager(PropertyAttributeImageManager.AttributeType.Hidden,
                    control,
                    ToolTip, propertyAttributeLabelHiddenDictionaries[control], PropertyAttributeChanged);

            // The door arrangement and appliance helpers set up their own attribute controls after
            // the form's controls are done.
            _doorArrangmentUiHelper.InitPropertyAttributeControls();
            _applianceUiHelper.InitPropertyAttributeControls();
        }

        /// <summary>
        /// Fills the four attachment combo boxes with the same four entries in a fixed order:
        /// no-change, null, Yes, No.
        /// </summary>
        private void InitAttachmentsOptions()
        {
            var comboBoxes = new[] { PlinthComboBox, WorktopComboBox, PelmetComboBox, CorniceComboBox };
            foreach (var comboBox in comboBoxes)
            {
                comboBox.Items.Add(GenericOptions.NoChangeOption);
                comboBox.Items.Add(GenericOptions.NullOption);
                comboBox.Items.Add("Yes");
                comboBox.Items.Add("No");
                // Index 1 is the second item added, GenericOptions.NullOption, so every attachment
                // box starts on the null entry rather than on no-change.
                comboBox.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// The handler is removed while the list is filled. Otherwise setting SelectedIndex would
        /// raise StatusComboBox_SelectedIndexChanged during start-up. Index 0 selects the no-change
        /// entry, and the handler is attached again afterwards.
        /// </summary>
        private void InitStatusOptions()
        {
            StatusComboBox.SelectedIndexChanged -= StatusComboBox_SelectedIndexChanged;
            StatusComboBox.Items.Add(GenericOptions.NoChangeOption);
            StatusComboBox.Items.Add(ActiveStatusType);
            StatusComboBox.Items.Add(PendingStatusType);
            StatusComboBox.Items.Add(DiscontinuedStatusType);
            StatusComboBox.SelectedIndex = 0;
            StatusComboBox.SelectedIndexChanged += StatusComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Follows the same pattern as the status list: handler detached, items added, index 0
        /// (no-change) selected, handler reattached.
        /// </summary>
        private void InitSiloOptions()
        {
            SiloComboBox.SelectedIndexChanged -= SiloComboBox_SelectedIndexChanged;
            SiloComboBox.Items.Add(GenericOptions.NoChangeOption);
            SiloComboBox.Items.Add(BaseUnitSiloOptionType);
            SiloComboBox.Items.Add(WallUnitSiloOptionType);
            SiloComboBox.Items.Add(UndefinedSiloOptionType);
            SiloComboBox.SelectedIndex = 0;
            SiloComboBox.SelectedIndexChanged += SiloComboBox_SelectedIndexChanged;
        }

        #region Controls Layout / Form Orientation

        /// <summary>
        /// Sets splitter orientations and distances for either the horizontal or the vertical
        /// layout. Each saved distance of -1 means "compute a default" instead of using the stored
        /// value. Horizontal mode stacks the top and bottom areas and puts controls beside the
        /// preview. Vertical mode turns the same containers around, and TopFromBottomSplitContainer
        /// then divides left from right.
        /// </summary>
        private void ConfigureFormOrientation()
        {
            // The default width scales with the font, and the int cast truncates. For example, a
            // 9pt font gives 990 and 8.25pt gives 907.5, which becomes 907.
            var defaultUpdateControlsEtcSplitterDistance = (int)(Font.Size * 110f);
            var heightOfUpdateControls = ControlsTableLayoutPanel.Height;
            var flowLayoutHackXPadding = 0;
            // flowLayoutHackXPadding becomes the negative height of the last table row, so adding
            // it removes that row from the controls height. With no rows it stays 0.
            var rows = ControlsTableLayoutPanel.GetRowHeights();
            if (rows.Length > 0)
                flowLayoutHackXPadding = -rows[rows.Length - 1];

            if (Settings.Default.UseHorizontalConfiguration)
            {
                TopFromBottomSplitContainer.Orientation = Orientation.Horizontal;
                ControlsFromPreviewSplitContainer.Orientation = Orientation.Vertical;
                UpdateControlsEtcSplitContainer.Orientation = Orientation.Vertical;
                // The default leaves room at the bottom for the update controls. For example, with
                // container height 800, table height 200, last row 30 and splitter width 4, the
                // distance is 800 - (200 - 30) - 4 = 626.
                TopFromBottomSplitContainer.SplitterDistance = Settings.Default.TopFromBottomSplitterDistance == -1
                    ? TopFromBottomSplitContainer.Height - (heightOfUpdateControls + flowLayoutHackXPadding) -
                      TopFromBottomSplitContainer.SplitterWidth
                    : Settings.Default.TopFromBottomSplitterDistance;
                // The default is three quarters of TopFromBottomSplitContainer's width, using
                // integer division. A width of 1202 gives 3606 / 4 = 901.
                ControlsFromPreviewSplitContainer.SplitterDistance =
                    Settings.Default.ControlsFromPreviewSplitterDistanceHorizontal == -1
                        ? TopFromBottomSplitContainer.Width * 3 / 4
                        : Settings.Default.ControlsFromPreviewSplitterDistanceHorizontal;

                UpdateControlsEtcSplitContainer.SplitterDistance =
                    Settings.Default.UpdateControlsEtcSplitterDistanceHorizontal == -1
                        ? defaultUpdateControlsEtcSplitterDistance
                        : Settings.Default.UpdateControlsEtcSplitterDistanceHorizontal;
            }
            else
            {
                TopFromBottomSplitContainer.Orientation = Orientation.Vertical;
                ControlsFromPreviewSplitContainer.Orientation = Orientation.Horizontal;
                UpdateControlsEtcSplitContainer.Orientation = Orientation.Horizontal;
                // In vertical mode this container separates left from right and has its own saved
                // setting. The default leaves the font-scaled width for the right-hand side: a
                // width of 1400 with a 9pt font gives 1400 - 990 = 410.
                TopFromBottomSplitContainer.SplitterDistance = Settings.Default.LeftFromRightSplitterDistance == -1
                    ? TopFromBottomSplitContainer.Width - defaultUpdateControlsEtcSplitterDistance
                    : Settings.Default.LeftFromRightSplitterDistance;
                // The default is two thirds of the outer container's height, for example 900 * 2 /
                // 3 = 600.
                ControlsFromPreviewSplitContainer.SplitterDistance =
                    Settings.Default.ControlsFromPreviewSplitterDistanceVertical == -1
                        ? TopFromBottomSplitContainer.Height * 2 / 3
                        : Settings.Default.ControlsFromPreviewSplitterDistanceVertical;

                // The default equals the controls table height without its last row, for example
                // 200 + (-30) = 170.
                UpdateControlsEtcSplitContainer.SplitterDistance =
                    Settings.Default.UpdateControlsEtcSplitterDistanceVertical == -1
                        ? heightOfUpdateControls + flowLayoutHackXPadding
                        : Settings.Default.UpdateControlsEtcSplitterDistanceVertical;
            }
        }

        /// <summary>
        /// Switches back to horizontal mode and sets all six saved distances to -1, so
        /// ConfigureFormOrientation computes every splitter position afresh. Settings are changed
        /// here but not saved.
        /// </summary>
        private void ResetFormLayout()
        {
            Settings.Default.UseHorizontalConfiguration = true;
            Settings.Default.TopFromBottomSplitterDistance = -1;
            Settings.Default.ControlsFromPreviewSplitterDistanceHorizontal = -1;
            Settings.Default.UpdateControlsEtcSplitterDistanceHorizontal = -1;
            Settings.Default.LeftFromRightSplitterDistance = -1;
            Settings.Default.ControlsFromPreviewSplitterDistanceVertical = -1;
            Settings.Default.UpdateControlsEtcSplitterDistanceVertical = -1;
            ConfigureFormOrientation();
        }

        /// <summary>
        /// Only the mode flag changes. Distances saved earlier for the target orientation are
        /// reused unless they are -1.
        /// </summary>
        private void FlipFormOrientation()
        {
            Settings.Default.UseHorizontalConfiguration = !Settings.Default.UseHorizontalConfiguration;
            ConfigureFormOrientation();
        }

        #endregion

        /// <summary>
        /// Returns the form to a no-project state. The database is dropped and auto-backup is
        /// deactivated before the grid refresh, so the grid redraws empty. The dirty flag is
        /// cleared before UpdateFormTitle, and the project path is cleared after it.
        /// </summary>
        private void EmptyData()
        {
            ClearStacks();
            _codesDatabase = null;
            MenuProduceSpreadsheet.Enabled = false;
            _autoBackupManager.Deactivate();
            RefreshGrid();
            _dataIsDirty = false;
            UpdateFormTitle();
            _currentProjectPath = "";
        }

        #region Room System / ArtiCAD System Files Selection

        /// <summary>
        /// Returns false without changing anything if the ArtiCAD black box is not initialised,
        /// ending the wait cursor on that path as well. Otherwise it switches systems and reloads
        /// every system file without asking. CheckSystemFilesPresent may then ask the user if base
        /// or wall definitions are still empty.
        /// </summary>
        private bool ChangeToRoomSystem(int roomSystemIndex)
        {
            ApplicationWait.Cursor.Begin();
            if (!_articadBlackBox.IsInitialised())
            {
                ApplicationWait.Cursor.End();
                return false;
            }

            _articadBlackBox.ChangeToRoomSystem(roomSystemIndex);
            LoadSystemFiles(true, false);
            CheckSystemFilesPresent(true);
            ApplicationWait.Cursor.End();
            return true;
        }

        /// <summary>
        /// Lets the user choose a room system and stores the choice. It returns false on a
        /// RoomSystemManager error, when no systems exist, when the dialog is cancelled, or when
        /// the selected item is not a RoomSystemTag. On success the system's file paths are saved
        /// into Settings for LoadSystemFiles to use.
        /// </summary>
        private bool SelectRoomSystem()
        {
            var rsManager = new RoomSystemManager();
            if (!string.IsNullOrEmpty(rsManager.LastError))
            {
                MessageBox.Show("Could not determine available Room Systems : " + rsManager.LastError,
                    "Start-up Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The index and name are set from the default system before the dialog opens. If the
            // user then cancels, these fields keep the default while the method returns false. The
            // name is null when no system has a matching index.
            _articadRoomSystemIndex = rsManager.DefaultRoomSystem.SystemIndex;
            _articadRoomSystemName = rsManager.RoomSystems
                .FirstOrDefault(rs => rs.SystemIndex == _articadRoomSystemIndex)
                ?.SystemName;

            using (var form = new SingleListSelectItemForm())
            {
                object[] items = rsManager.RoomSystems.Cast<object>().ToArray();
                // An empty room system list is reported against the ArtiCAD root path before any
                // dialog is shown.
                if (!items.Any())
                {
                    MessageBox.Show("There are no Room Systems available in folder " + rsManager.ArticadRootPath,
                        "Start-up Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                form.Init(items, "Select Room System:", rsManager.DefaultRoomSystem);
                form.Text = "Room System Selection";
                if (form.ShowDialog() != DialogResult.OK) return false;

                // The as-cast yields null for any item that is not a RoomSystemTag, and that case
                // ends the method with false.
                var selectedRoomSystem = form.SelectedItem as RoomSystemManager.RoomSystemTag;
                if (selectedRoomSystem == null) return false;

                _articadRoomSystemIndex = selectedRoomSystem.SystemIndex;
                // The chosen index becomes the manager's default, so it is preselected next time,
                // and the name is looked up again for the new index.
                rsManager.SetDefaultRoomSystem(_articadRoomSystemIndex);
                _articadRoomSystemName = rsManager.RoomSystems
                    .FirstOrDefault(rs => rs.SystemIndex == _articadRoomSystemIndex)
                    ?.SystemName;

                // These seven paths are saved with Settings.Default.Save(), and LoadSystemFiles
                // reads the same settings. The pricing types path is kept only in a field and is
                // not saved.
                Settings.Default.LastDoorArrangementFile = rsManager.DoorArrangementsFilePath;
                Settings.Default.LastApplianceDefinitionsFile = rsManager.DefaultApplianceDefinitionsFilePath;
                Settings.Default.LastApplianceGroupsFile = rsManager.ApplianceGroupsFilePath;
                Settings.Default.LastBaseUnitFile = rsManager.BaseUnitDefinitionsFilePath;
                Settings.Default.LastUserBaseUnitFile = rsManager.UserBaseUnitDefinitionsFilePath;
                Settings.Default.LastWallUnitFile = rsManager.WallUnitDefinitionsFilePath;
                Settings.Default.LastUserWallUnitFile = rsManager.UserWallUnitDefinitionsFilePath;
                Settings.Default.Save();
                _pricingTypesFilePath = rsManager.PricingTypesFilePath;
            }

            return true;
        }

        #endregion

        #region UI Control Modifiers

        private void EnableUpdateButtons(bool flag)
        {
            UpdateSelectedButton.Enabled = flag;
            PreviewProposedChangeButton.Enabled = flag;
        }

        /// <summary>
        /// Mixes two colours channel by channel, with ratio as the weight of colour1. A ratio of 1
        /// gives colour1 and 0 gives colour2. For example, red 200 and 100 at ratio 0.25 gives
        /// 200*0.25 + 100*0.75 = 125. The byte cast truncates fractions, and the result is opaque
        /// because no alpha is passed.
        /// </summary>
        private static Color BlendColours(Color colour1, Color colour2, double ratio)
        {
            var red = (byte)(colour1.R * ratio + colour2.R * (1.0 - ratio));
            var green = (byte)(colour1.G * ratio + colour2.G * (1.0 - ratio));
            var blue = (byte)(colour1.B * ratio + colour2.B * (1.0 - ratio));
            return Color.FromArgb(red, green, blue);
        }
        #endregion

        #region Hot Key Edit Menu

        /// <summary>
        /// Puts hot-swappable Edit menu items back if they have been removed. Each one is inserted
        /// directly after the previous item in the list, starting after the separator, so the list
        /// order is restored. Items still in the menu stay where they are but serve as the anchor
        /// for the next item.
        /// </summary>
        private void ResetMainFormEditMenu(object sender, EventArgs e)
        {
            ToolStripItem previousMenuItem = MenuSeparatorHotSwappableStart;
            foreach (var menuItem in _hotSwappableMenuItems)
            {
                if (!MenuEdit.DropDownItems.Contains(menuItem))
                    MenuEdit.DropDownItems.Insert(1 + MenuEdit.DropDownItems.IndexOf(previousMenuItem),
                        menuItem);
                previousMenuItem = menuItem;
            }
        }
        /// <summary>
        /// Moves UnitPreviewsControl between the preview panel and a separate window, following the
        /// menu item's checked state. Detaching builds a new 800x600 window and collapses the
        /// now-empty panel. Attaching moves the control back, shows the panel again and drops the
        /// window reference.
        /// </summary>
        private void TogglePreviewWindowAttachment()
        {
            var detatched = MenuDetachPreviewWindow.Checked;

            if (detatched)
            {
                _externalPreviewForm = new Form();
                ControlsFromPreviewSplitContainer.Panel2.Controls.Remove(UnitPreviewsControl);
                ControlsFromPreviewSplitContainer.Panel2Collapsed = true;

                // The icon is read from this form's resources so the preview window shows the same
                // icon as the main form.
                var resources = new ComponentResourceManager(typeof(WelsaRixForm));
                _externalPreviewForm.SuspendLayout();

                _externalPreviewForm.ClientSize = new Size(800, 600);
                _externalPreviewForm.Controls.Add(UnitPreviewsControl);
                _externalPreviewForm.Icon = ((Icon)
                    resources.GetObject("$this.Icon"));
                _externalPreviewForm.Name = "WelsaRixUnitPreviewForm";
                _externalPreviewForm.Text = "ArtiCAD Catalogue Editor Unit Preview";
                _externalPreviewForm.ResumeLayout(false);
                _externalPreviewForm.PerformLayout();

                // Closing the preview window runs the same handler as the detach menu item, so
                // closing it by hand goes through the same toggle.
                _externalPreviewForm.Closed += MenuDetachPreviewWindow_Click;
                _externalPreviewForm.Show(this);
            }
            else
            {
                // There is nothing to reattach when no preview window exists.
                if (_externalPreviewForm == null) return;

                _externalPreviewForm.Hide();
                _externalPreviewForm.Controls.Remove(UnitPreviewsControl);
                // The Closed handler is removed before the reference is cleared, so the hidden
                // window no longer calls back into the menu handler.
                _externalPreviewForm.Closed -= MenuDetachPreviewWindow_Click;
                ControlsFromPreviewSplitContainer.Panel2.Controls.Add(UnitPreviewsControl);
                ControlsFromPreviewSplitContainer.Panel2Collapsed = false;
                _externalPreviewForm = null;
            }
        }
        #endregion

        /// <summary>
        /// Returns true at once when base and wall definitions are both non-empty and, if
        /// notJustBaseAndWallUnitFiles is set, the door and appliance helpers also report their
        /// files present. Otherwise it asks the user. Answering No returns false, and Yes returns
        /// LoadSystemFiles' result, which tells whether loading went ahead rather than rechecking
        /// the data.
        /// </summary>
        private bool CheckSystemFilesPresent(bool notJustBaseAndWallUnitFiles)
        {
            if (_baseUnitDefinitions != null && _baseUnitDefinitions.Length > 0 &&
                _wallUnitDefinitions != null && _wallUnitDefinitions.Length > 0 &&
                !(notJustBaseAndWallUnitFiles &&
                  (!_doorArrangmentUiHelper.DoorSystemFilesPresent ||
                   !_applianceUiHelper.ApplianceSystemFilesPresent)))
                return true;
            bool load = MessageBox.Show("ArtiCAD system files need to be loaded. Would you like to load them now?",
                    "No ArtiCAD System Files Loaded", MessageBoxButtons.YesNo, MessageBoxIcon.Error) ==
                DialogResult.Yes;
            return load && LoadSystemFiles(notJustBaseAndWallUnitFiles, true);
        }

        /// <summary>
        /// When askUser is set, a cancelled selection dialog returns false before any data changes.
        /// The door and appliance helpers load first because LoadUnitDefinitions passes their
        /// definitions to the parser. A missing base or wall file leaves its current array as it
        /// was. Parsing problems are shown in an info box, but the method still returns true.
        /// </summary>
        private bool LoadSystemFiles(bool notJustBaseAndWallUnitFiles, bool askUser)
        {
            if (askUser)
                using (var dialog = new SystemFilesSelectionForm())
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return false;
            var report = new List<string>();
            if (notJustBaseAndWallUnitFiles)
            {
                _doorArrangmentUiHelper.LoadSystemFiles();
                _applianceUiHelper.LoadSystemFiles();
            }

            if (File.Exists(Settings.Default.LastBaseUnitFile))
                _baseUnitDefinitions =
                    LoadUnitDefinitions(Settings.Default.LastBaseUnitFile, report);
            // User definitions are applied after the main base file, so their entries replace
            // matching ones from it.
            if (File.Exists(Settings.Default.LastUserBaseUnitFile))
            {
                UnitDefinition[] baseOverrideDefinitions =
                    LoadUnitDefinitions(Settings.Default.LastUserBaseUnitFile, report);
                OverrideDefinitions(ref _baseUnitDefinitions, baseOverrideDefinitions);
            }

            if (File.Exists(Settings.Default.LastWallUnitFile))
                _wallUnitDefinitions =
                    LoadUnitDefinitions(Settings.Default.LastWallUnitFile, report);
            if (File.Exists(Settings.Default.LastUserWallUnitFile))
            {
                UnitDefinition[] wallOverrideDefinitions =
                    LoadUnitDefinitions(Settings.Default.LastUserWallUnitFile, report);
                OverrideDefinitions(ref _wallUnitDefinitions, wallOverrideDefinitions);
            }

            // Returns quietly when none of the files produced a report line.
            if (!report.Any()) return true;

            using (var form = new InfoBoxForm())
            {
                form.Text = "Issues Found In System Files";
                form.SetText(
                    "The following problems were found in the ArtiCAD System Files:" + Environment.NewLine +
                    Environment.NewLine + string.Join(Environment.NewLine, report), true);
                form.ShowDialog();
            }

            return true;
        }

        /// <summary>
        /// Merges overrides into the array by Ttype. For each override, every existing entry with
        /// the same Ttype is removed and the override is appended, so replaced entries move to the
        /// end. For example, A(t1), B(t2) with overrides B'(t2), C(t3) becomes A, B', C. When two
        /// overrides share a Ttype, the later one wins.
        /// </summary>
        private static void OverrideDefinitions(ref UnitDefinition[] unitDefinitions, UnitDefinition[] overrides)
        {
            var existing = unitDefinitions.ToList();
            foreach (UnitDefinition unitDefinition in overrides)
            {
                existing.RemoveAll(def => def.Ttype == unitDefinition.Ttype);
                existing.Add(unitDefinition);
            }

            unitDefinitions = existing.ToArray();
        }

        /// <summary>
        /// Reads a whole definitions file with Encoding.Default and parses it against the current
        /// appliance definitions and all door arrangement definitions. Problems found while parsing
        /// go into a temporary list. They reach the shared report only when there are some, under a
        /// line naming the file and indented by four spaces.
        /// </summary>
        private UnitDefinition[] LoadUnitDefinitions(
            string filePath, List<string> report)
        {
            var reportTemp = new List<string>();

            var readData = new StringBuilder(File.ReadAllText(filePath, Encoding.Default));
            string readString = readData.ToString();

            // Any() on a string tests for characters, so an empty file gives an empty array and
            // adds nothing to the report.
            if (!readString.Any()) return new UnitDefinition[0];

            UnitDefinition[] resultantDefinitions = UnitDefinitionsProcessor.ProcessData(readString,
                _applianceUiHelper.ApplianceDefinitions,
                _doorArrangmentUiHelper.AllDoorArrangementDefinitions, reportTemp);
            if (!reportTemp.Any()) return resultantDefinitions;

            report.Add("In file \"" + filePath + "\":");
            report.AddRange(reportTemp.Select(line => "    " + line));
            return resultantDefinitions;
        }

        #region Project Open & Save

        /// <summary>
        /// Replaces the current project with one built from a pricing source chosen in the smart
        /// catalogue form. It stops if the user declines to deal with unsaved data or no source
        /// comes back. The new project is marked dirty because it has never been saved. Build
        /// issues are listed afterwards, then the system files are checked.
        /// </summary>
        private void NewProjectFromSmartServer()
        {
            if (!OptionallySaveDirtyData()) return;

            var fetcher = new SmartCatalogueFetcher();
            string pricingsPath = FolderLocationFinder.GetPricingFolderPath();
            string defaultExchangeRateFilename = FolderLocationFinder.GetDefaultPricingFactorsFilename();
            fetcher.Init(pricingsPath, defaultExchangeRateFilename);
            INonJalnetixPricingDataSource chosenDataSource = fetcher.LaunchSmartCatalogueFetcherForm();

            if (chosenDataSource == null) return;

            _catalogueBundleManager.Clear();
            var report = new List<string>();
            // The new database is created and filled while holding the auto-backup manager's
            // mutex, so any code that locks the same mutex cannot run during the swap.
            lock (_autoBackupManager.Mutex)
            {
                _codesDatabase = new ProjectDatabase();
                // The project title is the source title prefixed with "[Smart] ".
                _codesDatabase.BuildFromNonJalnetixDataSource(chosenDataSource, "[Smart] " + chosenDataSource.Title,
                    report);
            }

            MenuProduceSpreadsheet.Enabled = true;
            UpdateMiscellaneousText();
            RefreshGrid();
            MenuRestorePricing.Enabled = _codesDatabase.CanRestorePricing;
            _dataIsDirty = true;
            UpdateFormTitle();
            _autoBackupManager.Activate();

            if (report.Any())
                InfoBoxForm.DisplayText(report, "Issues While Creating Project", true, 1024, 600,
                    false);
            CheckSystemFilesPresent(true);
        }

        /// <summary>
        /// Builds a project from a local pricing file chosen by the user. When building fails, the
        /// current project stays, but any report lines are still shown. On success, codes that
        /// appear more than once are added to the report as an error.
        /// </summary>
        private void NewProjectFromLocalPricesFile()
        {
            if (!OptionallySaveDirtyData()) return;

            var report = new List<string>();
            ProjectDatabase newDatabase =
                CreateProjectFromUsersPricingDatabase("Open Non-JALNETIX Pricing File", report);
            if (newDatabase != null)
            {
                _codesDatabase = newDatabase;
                MenuProduceSpreadsheet.Enabled = true;
                _catalogueBundleManager.Clear();
                UpdateMiscellaneousText();
                RefreshGrid();
                _autoBackupManager.Activate();
                MenuRestorePricing.Enabled = _codesDatabase.CanRestorePricing;
                _dataIsDirty = true;
                UpdateFormTitle();

                // Each duplicated code is listed on its own line, indented four spaces, under one
                // error heading.
                string[] duplicateCodes = _codesDatabase.FindDuplicateCodes();
                if (duplicateCodes.Any())
                {
                    report.Add(
                        "ERROR: the following codes are duplicated within the data - it is recommended that you address this before continuing:");
                    report.AddRange(duplicateCodes.Select(code => "    " + code));
                }

                CheckSystemFilesPresent(true);
            }

            // The report collects both creation issues and duplicate codes, so it is shown whether
            // or not a database was produced.
            if (report.Any())
                InfoBoxForm.DisplayText(report, "Issues While Creating Project", true, 1024, 600,
                    false);
        }

        #endregion
    }
}
