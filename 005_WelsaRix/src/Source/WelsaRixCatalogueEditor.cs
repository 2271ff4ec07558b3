/*
 * Declares the state, controls and start-up sequence of the main editor form, which hosts an
 * embedded ArtiCAD instance for unit previews beside a grid of project database records. The
 * constructor creates the ArtiCAD black box first and wires the preview control's callbacks to it.
 * It then builds the door and appliance helpers, shares the hot-swappable edit menu items with the
 * grid, and starts the timers and the auto-backup manager. InitialiseForm is a second phase: it
 * chooses orientation and room system, launches ArtiCAD asynchronously, loads system files,
 * initialises the option controls and grid, and finally offers to recover or delete a leftover
 * auto-backup file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CatalogueBasedPricing.PublicAccess;
using CatalogueBasedPricing.UserInterface.CustomControls;
using CatalogueBasedPricing.UserInterfaceHelperClasses;
using WelsaRix.ArticadEmbedded;
using WelsaRix.CatalogueProduction;
using WelsaRix.ProjectData;
using WelsaRix.ProjectStorage;
using WelsaRix.UserInterface.ControlHelpers;
using WelsaRix.UserInterface.Controls;
using WelsaRix.Units;
using GridControl = WelsaRix.UserInterface.Controls.GridControl;

namespace WelsaRix.UserInterface.Forms
{
	internal sealed partial class WelsaRixForm : Form
	{
		private bool _dataIsDirty; // If true, the current record set and pricing data are out of sync and an update is needed!
		private bool _manualUpdateInProgress; // If true, the update has been triggered by a manual push of the update button
		/// <summary>
		/// Project database holding the records edited through the grid and controls; it is not
		/// assigned anywhere in the constructor or InitialiseForm.
		/// </summary>
		private ProjectDatabase _codesDatabase;

		private string _currentProjectPath;
		/// <summary>
		/// Both helpers are created once in the constructor from controls made by
		/// InitializeComponent, so they can only be built after that call.
		/// </summary>
		private readonly DoorArrangmentUiHelper _doorArrangmentUiHelper;
		private readonly ApplianceUiHelper _applianceUiHelper;

		private string _catalogueAppliancesFilePath;
		private string _catalogueAppliancesFileContent;
		private INonJalnetixPricingDataSource _appliancePricingDataSource;
		private string _pricingTypesFilePath;

		/// <summary>
		/// Created in the constructor with Timeout.Infinite as both due time and period, so it
		/// never fires until something calls Change on it; its UpdateContols callback then runs on
		/// a thread-pool thread, not the UI thread.
		/// </summary>
		private readonly System.Threading.Timer _updateContolsScheduler;
		/// <summary>
		/// Created in the constructor with the black box as state: first check after 5000 ms, then
		/// every 1000 ms, on a thread-pool thread.
		/// </summary>
		private readonly System.Threading.Timer _articadBlackBoxLaunchFailurePoller;

		private int _articadRoomSystemIndex; // The 0-based index of the room system (for objects whose definitions can be room-system dependent). Usually 0, but ARTICAD MARINE has more than one room system
		private string _articadRoomSystemName;					// The name of room system selected in SelectRoomSystem, used for Smart Server pricing retrieval etc.
		private readonly ArticadBlackBox _articadBlackBox; // Passed in to most methods that need to be able to speak with ARICAD
		/// <summary>
		/// Reopening the door manufacturer and range selection re-renders this record, and does
		/// nothing when it is still null.
		/// </summary>
		private Form _externalPreviewForm;
		private ProjectDatabaseRecord _lastPreviewedRecord;

		/// <summary>
		/// Both references are taken from UnitPreviewsControl in the constructor rather than
		/// created here, so they share that control's lifetime.
		/// </summary>
		private readonly OpenGlPreviewerControl _openGlPreviewerControl;
		private readonly PictureBox _planHost;

		/// <summary>
		/// Must match exactly on the copy and paste sides, because a clipboard format is found only
		/// by its exact name.
		/// </summary>
		private const string WelsaRixClipboardDataFormat = "ArtiCAD_WelsaRix_RecordArray";

		/// <summary>
		/// Start as empty arrays rather than null, so any code reading them before the system files
		/// load sees zero definitions.
		/// </summary>
		private Units.UnitDefinition[] _baseUnitDefinitions = new Units.UnitDefinition[0];
		private Units.UnitDefinition[] _wallUnitDefinitions = new Units.UnitDefinition[0];
		/// <summary>
		/// Undo and redo are separate stacks of UndoRecord, so the most recent change is always the
		/// one popped first.
		/// </summary>
		private readonly Stack<UndoRecord> _undoStack = new Stack<UndoRecord>();
		private readonly Stack<UndoRecord> _redoStack = new Stack<UndoRecord>();

		private readonly CatalogueBundleManager _catalogueBundleManager = new CatalogueBundleManager();

		/// <summary>
		/// Filled in the constructor with exactly three items: copy selected units, paste settings
		/// and select all units.
		/// </summary>
		private readonly ToolStripItem[] _hotSwappableMenuItems;

		private readonly Stack<ProjectDatabaseRecord[]> _updateControlsRequests = new Stack<ProjectDatabaseRecord[]>(); // We need a stack because the text to show could be at the top, a stored array in UpdateControlsWhenCurrentlySelectedRecordsAreOnlyCategory and so on. We really need to show /all/ of what the current combination is, rather than just the one-at-a-time/last-wins behaviour of the original code

		internal ProjectDatabaseRecord[] CurrentlySelectedRecords { get; private set; } // Our interface to the filtering/grid/whatever system...fully abstracted

		/// <summary>
		/// Created eagerly so autofill configuration exists before any project or system file has
		/// been loaded.
		/// </summary>
		private readonly AutoFillConfigurationData _autoFillConfigurationData = new AutoFillConfigurationData();

		/// <summary>
		/// Thread-safe map from a record to a unit definition paired with a double, so it can be
		/// read and written from non-UI threads.
		/// </summary>
		private readonly ConcurrentDictionary<ProjectDatabaseRecord, Tuple<Units.UnitDefinition, double>> _lastTtypeGuesses = new ConcurrentDictionary<ProjectDatabaseRecord, Tuple<Units.UnitDefinition, double>>();

		/// <summary>
		/// A WinForms timer, so its ticks run on the UI thread; it starts disabled. At 25 ms per
		/// tick, the 1500 ms flash period below spans about 60 ticks.
		/// </summary>
		private readonly System.Windows.Forms.Timer _updateButtonFlashTimer = new System.Windows.Forms.Timer { Enabled = false, Interval = 25 };
		private const int UpdateButtonFlashPeriod = 1500; // in milliseconds, how long to 'flash' the update button for - this is a super-long value to really mark the button out

		/// <summary>
		/// Created last in the constructor; if it fails to initialise, the form still opens and
		/// only an error message is shown.
		/// </summary>
		private readonly AutoBackupManager _autoBackupManager;

		#region Controls

		/// <summary>
		/// Designer container; it stays null until InitializeComponent runs.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private MenuStrip MenuStrip;
		private ToolStripMenuItem MenuFile;
		private ToolStripMenuItem MenuNew;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem MenuOpenProject;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem MenuSaveProject;
		private ToolStripMenuItem MenuProduceCodesFiles;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem MenuExit;
		private ToolStripMenuItem MenuSaveProjectAs;
		private GridControl _gridControl;
		private ComboBox TtypeComboBox;
		private Label label2;
		private ComboBox DoorArrangementsComboBox;
		private Button UpdateSelectedButton;
		private ComboBox SiloComboBox;
		private Label label6;
		private SplitContainer UpdateControlsEtcSplitContainer;
		private TextBox MiscellaneousTextBox;
		private SplitContainer TextBoxesSplitContainer;
		private TextBox SelectedItemsDefinitionsTextBox;
		private ComboBox TitleComboBox;
		private ToolStripMenuItem MenuOverrideArticadSystemFiles;
		private Label label12;
		private ComboBox CommentsComboBox;
		private Button TtypeSearchButton;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem MenuUpdateProject;
		private ToolStripMenuItem MenuEdit;
		private ToolStripMenuItem MenuUndo;
		private ToolStripMenuItem MenuRedo;
		private ComboBox AttachmentsComboBox;
		private ComboBox ThreeDComboBox;
		private ComboBox PlanComboBox;
		private Label label23;
		private Label label22;
		private Label label7;
		private Label label17;
		private Label label18;
		private ToolStripMenuItem optionsToolStripMenuItem;
		private ToolStripMenuItem MenuSaveFiltersWithProject;
		private ContextMenuStrip contextMenuStrip;
		private Label label14;
		private TextBox FreeTextPropertiesTextBox;
		private ToolStripMenuItem MenuSelectGridColumns;
		private Label label11;
		private ComboBox HeightComboBox;
		private Label label10;
		private ComboBox DepthComboBox;
		private Label label8;
		private ComboBox WidthComboBox;
		private TableLayoutPanel DimensionsTableLayoutPanel;
		private ToolStripMenuItem FromSmartServerToolStripMenuItem;
		private ToolStripMenuItem FromLocalPricesFileToolStripMenuItem;
		private TableLayoutPanel PlanAnd3DTableLayoutPanel;
		private TableLayoutPanel AttachmentsAndDragDropTableLayoutPanel;
		private ComboBox DragDropComboBox;
		private Label label9;
		private TableLayoutPanel AttachmentBooleansTableLayoutPanel;
		private ComboBox ShelvesComboBox;
		private Label label13;
		private ComboBox PelmetComboBox;
		private ComboBox WorktopComboBox;
		private ComboBox PlinthComboBox;
		private Label label19;
		private Label label20;
		private Label label21;
		private ComboBox CorniceComboBox;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem MenuAutoFillAllBlankSilosAndTtypes;
		private ToolStripMenuItem MenuConfigureAutofillData;
		private Button BothSilosButton;
		private Label label16;
		private Label PlinthLevelLabel;
		private Label WorktopLevelLabel;
		private Label PelmetLevelLabel;
		private Label CorniceLevelLabel;
		private Label WidthLevelLabel;
		private Label DepthLevelLabel;
		private Label HeightLevelLabel;
		private Label ShelvesLevelLabel;
		private Label DoorLevelLabel;
		private ToolStripMenuItem MenuIncludePriceProperty;
		private ToolStripMenuItem MenuAutoFillFilteredBlankSilosAndTtypes;
		private PictureBox ArticadHostPictureBox;
		private SplitContainer ControlsFromPreviewSplitContainer;
		private SplitContainer TopFromBottomSplitContainer;
		private Button PreviewProposedChangeButton;
		private Label label24;
		private ComboBox DoorHingingComboBox;
		private Label label15;
		private ComboBox DoorFrameComboBox;
		private PictureBox DoorLockedPictureBox;
		private PictureBox DoorMustHaveValuePictureBox;
		private PictureBox DoorHiddenPictureBox;
		private PictureBox ShelvesLockedPictureBox;
		private PictureBox ShelvesMustHaveValuePictureBox;
		private PictureBox ShelvesHiddenPictureBox;
		private PictureBox CorniceHiddenPictureBox;
		private PictureBox CorniceLockedPictureBox;
		private PictureBox PelmetHiddenPictureBox;
		private PictureBox PelmetLockedPictureBox;
		private PictureBox WorktopHiddenPictureBox;
		private PictureBox WorktopLockedPictureBox;
		private PictureBox PlinthHiddenPictureBox;
		private PictureBox PlinthLockedPictureBox;
		private PictureBox HeightHiddenPictureBox;
		private PictureBox HeightMustHaveValuePictureBox;
		private PictureBox HeightLockedPictureBox;
		private PictureBox DepthHiddenPictureBox;
		private PictureBox DepthMustHaveValuePictureBox;
		private PictureBox DepthLockedPictureBox;
		private PictureBox WidthHiddenPictureBox;
		private PictureBox WidthMustHaveValuePictureBox;
		private PictureBox WidthLockedPictureBox;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem MenuFlipOrientation;
		private ToolStripMenuItem MenuResetLayout;
		private Button DoorArrangementSearchButton;
		private ToolStripMenuItem MenuRetroFitPricePropertiesToCodesFile;
		private CheckBox ShowPropertyDialogCheckBox;
		private GenericPropertyOverridesControl GenericPropertyOverridesControl;
		private Button MakeLeftAndRightButton;
		private ToolStripMenuItem MenuDetachPreviewWindow;
		private ToolTip ToolTip;
		private ToolStripMenuItem MenuRemoveDoorsInPreview;
		private Label label5;
		private PictureBox ApplianceLockedPictureBox;
		private PictureBox ApplianceMustHaveValuePictureBox;
		private PictureBox ApplianceHiddenPictureBox;
		private Label ApplianceLevelLabel;
		private ComboBox ApplianceIndexComboBox;
		private Label label3;
		private ComboBox AppliancesComboBox;
		private TableLayoutPanel AppliancesTableLayoutPanel;
		private Button AppliancesConfigureButton;
		private ComboBox ApplianceGroupsComboBox;
		private ComboBox DoorArrangementIndexComboBox;
		private TableLayoutPanel DoorArrangementTableLayoutPanel;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem MenuAbsorbGenericProperties;
		private Button DuplicateButton;
		private ToolStripMenuItem ReverseEngineerFromCodesFilesToolStripMenuItem;
		private TableLayoutPanel ControlsTableLayoutPanel;
		private TableLayoutPanel Row1TableLayoutPanel;
		private TableLayoutPanel Row2TableLayoutPanel;
		private TableLayoutPanel Row3TableLayoutPanel;
		private TableLayoutPanel ShelvesAndExtrasTableLayoutPanel;
		private ToolStripMenuItem MenuAddNewItems;
		private ToolStripSeparator MenuSeparatorHotSwappableStart;
		private ToolStripMenuItem MenuCopySelectedUnits;
		private ToolStripMenuItem MenuPasteSettings;
		private ToolStripMenuItem MenuSelectAllUnits;
		private ToolStripMenuItem MenuFileProduceCodesFilesFromCurrentlyFilteredRecords;
		private ComboBox StatusComboBox;
		private Label label4;
		private CheckBox AllowChoiceFromSetCheckBox;
		private ComboBox ApplianceFileComboBox;
		private ToolStripMenuItem MenuDefaultFont;
		private ToolStripSeparator toolStripSeparator8;
		private TableLayoutPanel TableLayoutPanel;
		private ToolStripMenuItem MenuSelectGridColumnAutoSizeMode;
		private Button SelectDoorArrangmentButton;
		private Label label25;
		private ComboBox CategoryComboBox;
		private Button CategorySearchAddButton;
		private ToolStripMenuItem MenuRetroFitLayeredItemCategories;
		private ToolStripMenuItem MenuAddUpdateManufacturersAppliances;
		private Button RestoreOriginalButton;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem MenuEditPricing;
		private ToolStripMenuItem MenuCreatePricingRecordsForUnpricedUnits;
		private ToolStripMenuItem MenuCreateUnitsFromUnlinkedPricingRecords;
		private ToolStripMenuItem MenuRepairMismatchedPricing;
		private UnitPreviewsControl UnitPreviewsControl;
		private Button PriceButton;
		private ToolStripMenuItem MenuSelectRoomSystem;
		private ToolStripMenuItem pricingToolStripMenuItem;
		private ToolStripMenuItem MenuRestorePricing;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem MenuCopyPricingDescriptionsToUnits;
		private ToolStripMenuItem MenuCopyUnitTitlesToPricingDescriptions;
		private ToolStripSeparator toolStripSeparator12;
		private Button CategorySortButton;
		private ToolStripMenuItem MenuProduceSpreadsheet;

		#endregion

		#region Interop over-the-top file opening stuff

		/// <summary>
		/// Shell32 imports. ILCreateFromPathW turns a file path into an item ID list,
		/// SHOpenFolderAndSelectItems opens that item's folder in Explorer with it selected, and
		/// each list from ILCreateFromPathW must be released with ILFree. CharSet.Unicode matches
		/// the wide-character W entry point.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr ILCreateFromPathW(string pszPath);

		[DllImport("shell32.dll")]
		private static extern int SHOpenFolderAndSelectItems(IntPtr pidlFolder, int cild, IntPtr apidl, int dwFlags);

		[DllImport("shell32.dll")]
		private static extern void ILFree(IntPtr pidl);

		#endregion
		public WelsaRixForm()
		{
			// Must run first: every control field is null until it does, and the whole constructor
			// below uses them.
			InitializeComponent();
			// Readd the default font to get everything on the form
			ApplyDefaultFont();
			// Starts as an empty array, so code reading the selection before the grid reports one
			// sees zero records rather than null.
			CurrentlySelectedRecords = new ProjectDatabaseRecord[0];

			string blackBoxLaunchError;
			// The black box draws into ArticadHostPictureBox and calls OnArticadSuddenDeath if
			// ArtiCAD dies. A launch error comes back through the out parameter, but it is only
			// shown after the preview control has its waiting message, so that text is in place
			// before the modal box appears.
			_articadBlackBox = new ArticadBlackBox(ArticadHostPictureBox, this, OnArticadSuddenDeath, out blackBoxLaunchError);
			string waitForInitMessage = @"This is the preview window. It will be operational once ArtiCAD has initialised." + Environment.NewLine +
				"You can continue to use the other features while it initialises, but don't forget to respond to any dialog boxes that come up during initialisation!";
			// The first callback reopens the door manufacturer and range choice and, only if that
			// returns true, re-renders the last previewed record. The second shows the unit
			// properties dialog and, only on true, calls UpdatePreviews with null.
			UnitPreviewsControl.Init(waitForInitMessage,
				() => { if (!_articadBlackBox.SelectDoorManufacturerAndRange()) return; if (_lastPreviewedRecord != null) UpdatePreviews(_lastPreviewedRecord); },
				() => { if (!_articadBlackBox.ShowUnitPropertiesDialog()) return; UpdatePreviews(null); }
				);
			_openGlPreviewerControl = UnitPreviewsControl.OpenGlPreviewerControl;
			_planHost = UnitPreviewsControl.PlanHost;
			// Registers a success and a failure callback. On success the preview control is given
			// an OpenGlPreviewerInterop wired to the same sudden-death handler as the black box,
			// so either side dying is handled in one place.
			_articadBlackBox.WhenInitialised(() => UnitPreviewsControl.InitialisationFinalisation(new OpenGlPreviewerInterop(OnArticadSuddenDeath)), () => MessageBox.Show(@"An unknown error prevented initialisation of the unit preview control", @"Initialisation Error", MessageBoxButtons.OK, MessageBoxIcon.Hand));
			if (!string.IsNullOrEmpty(blackBoxLaunchError)) MessageBox.Show(blackBoxLaunchError, @"ArtiCAD Initialisation Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

			if (_articadBlackBox == null)  throw new Exception("Failed to initialise ArtiCAD Black Box");

			// The door helper also needs the black box, so it must follow the black box
			// construction; both helpers share the form's ToolTip and TtypeComboBox.
			_doorArrangmentUiHelper = new DoorArrangmentUiHelper(this, _articadBlackBox, ToolTip, TtypeComboBox, DoorArrangementIndexComboBox, DoorLevelLabel, DoorLockedPictureBox, DoorMustHaveValuePictureBox, DoorHiddenPictureBox, DoorArrangementsComboBox, DoorHingingComboBox, DoorFrameComboBox, DoorArrangementSearchButton, SelectDoorArrangmentButton, DoorArrangementTableLayoutPanel);
			_applianceUiHelper = new ApplianceUiHelper(this, ToolTip, TtypeComboBox, ApplianceIndexComboBox, ApplianceLockedPictureBox, ApplianceMustHaveValuePictureBox, ApplianceHiddenPictureBox, ApplianceLevelLabel, ApplianceFileComboBox, AppliancesComboBox, ApplianceGroupsComboBox, AppliancesConfigureButton, AppliancesTableLayoutPanel);

			// A ToolStripItem belongs to only one ToolStrip at a time, so handing these same
			// instances to the grid's context menu moves them out of the Edit menu. The grid is
			// given ResetMainFormEditMenu to call when they need to go back.
			_hotSwappableMenuItems = new ToolStripItem[] { MenuCopySelectedUnits, MenuPasteSettings, MenuSelectAllUnits };
			_gridControl.SetContextMenuItems(_hotSwappableMenuItems, ResetMainFormEditMenu);

			// The flash timer's tick handler and the button's EnabledChanged handler are attached
			// once, here, before anything can enable either.
			_updateButtonFlashTimer.Tick += UpdateButtonFlashTimerOnTick;
			UpdateSelectedButton.EnabledChanged += UpdateSelectedButton_EnableChanged;

			_dataIsDirty = false; // We only get dirty through the user hitting the UpdateControls button - until then, we're clean by definition!

			// Create a timer that will request a UI update once it reaches its timeout
			_updateContolsScheduler = new System.Threading.Timer(UpdateContols, this, Timeout.Infinite, Timeout.Infinite);
			// A launch report may already exist straight after construction; its lines are joined
			// one per line and shown as override text in the preview pane instead of a dialog.
			var articadLaunchReport = _articadBlackBox.GetLaunchReport();
			if (articadLaunchReport.Any())
			{
				var textToDisplay = @"There was a problem with launching ArtiCAD:" + Environment.NewLine + string.Join(Environment.NewLine, articadLaunchReport);
				UnitPreviewsControl.ShowTextOverride(textToDisplay);
			}

			// Run after the hot-swappable items are wired up, so the copy and paste items start in
			// a state set by these methods.
			AdjustCopyMenuItem();
			AdjustPasteMenuItem();

			// Started only after the launch report above has been shown, so the first poll, 5 s
			// later, sees a fully constructed form.
			_articadBlackBoxLaunchFailurePoller = new System.Threading.Timer(MonitorArticadBlackBoxLauncher, _articadBlackBox, 5000, 1000);

			// Passed the form itself; the recovery file it finds is handled later, in
			// InitialiseForm, not here.
			_autoBackupManager = new AutoBackupManager(this);
			if (!_autoBackupManager.Initialised)
			{
				// Most likely cause - permissions issue!
				MessageBox.Show(@"Unable to initialise auto-backup manager: " + _autoBackupManager.InitialisationError, @"Initialisation Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		#region Form Initialisation

		private void InitialiseForm() // Doing this in Load causes the Articad black box component to hang during its initialisation...which now puts its window inside mine! IT was causing the weirdest problems!
		{
			// Begin with selecting the orientation first of all - there's more to this...
			ConfigureFormOrientation();

			// A false return closes the form and returns before ArtiCAD is launched or any system
			// file is loaded.
			if (!SelectRoomSystem())
			{
				Close();
				return;
			}
			// Launch ARTICAD: WelsaRixForm contains an ArticadBlackBox, which serves as an interop for us to ARTICAD.
			// This will become our model to start with - so we now tell ARTICAD not to (re-)do things and NOT to exit when we close it
			// It is important that the Init stuff is done BEFORE the Articad is launched: whether it has launched or not, Articad expects the static message hooks to be setup!
			if (!_articadBlackBox.LaunchArticadAsync())
			{
				// Same reporting as in the constructor: a failed asynchronous launch shows its
				// report lines in the preview pane, and start-up continues without ArtiCAD.
				var articadLaunchReport = _articadBlackBox.GetLaunchReport();
				if (articadLaunchReport.Any())
				{
					var textToDisplay = @"There was a problem with launching ArtiCAD:" + Environment.NewLine + string.Join(Environment.NewLine, articadLaunchReport);
					UnitPreviewsControl.ShowTextOverride(textToDisplay);
				}
			}

			// System files are loaded and checked before any combo box, helper or grid is
			// initialised.
			LoadSystemFiles(true, false);
			CheckSystemFilesPresent(true);
			InitStatusOptions();
			InitSiloOptions();
			_doorArrangmentUiHelper.InitialiseDoorArrangementControls();
			_applianceUiHelper.InitialiseApplianceControls();
			InitAttachmentsOptions();
			InitPropertyAttributeControls();
			InitGeneralToolTips();

			// The grid is set up last, so a recovered project below loads into fully initialised
			// controls. If the user exits from the prompts, nothing is written back.
			InitialiseGridControl();

			// If there's a recovery file, ask - note that we don't want to initialise things
			// if the user chooses to exit - there may be a problem with the codes files and we don't want to attempt to overwrite them

			if (string.IsNullOrEmpty(_autoBackupManager.RecoveryFilePath)) return;
			// Reached only when a recovery file path exists, since an empty path returns just
			// above.
			if (MessageBox.Show(@"It appears this utility did not shut down properly last time. There is an auto-backup file available. Would you like to load it?", @"Auto-backup Recovery", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
			 {
			   // On a successful load the data is marked dirty and the manager is told the backup
			   // was used (true) before being activated. In this method, only this path calls
			   // Activate.
			   if (LoadProject(_autoBackupManager.RecoveryFilePath))
			   {
			     _dataIsDirty = true;
			     _autoBackupManager.AutoBackupDealtWith(true);
			     _autoBackupManager.Activate();
			   }
			   else MessageBox.Show(@"Unable to recover auto-backup file """ + _autoBackupManager.RecoveryFilePath + @""". This file will be left as is for you to try to manually recover or delete as you wish.", @"Major catastrophe", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			 }
			 else
			 {
			   // Declining recovery leads to a second prompt; answering No there does nothing, and
			   // the recovery file stays where it is.
			   if (MessageBox.Show(@"The auto-backup file is """ + _autoBackupManager.RecoveryFilePath + @""". Can this file be deleted now?", @"Auto-backup File", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			   {
			     _autoBackupManager.AutoBackupDealtWith(false);
			   }
			 }


		}

		/// <summary>
		/// Add tool tips for the non-grid controls
		/// </summary>
		private void InitGeneralToolTips()
		{
			// Tool tips here cover only the controls the form owns directly; the door and
			// appliance controls get theirs from their helpers at the end of this method.
			ToolTip.SetToolTip(StatusComboBox, @"Select Active, Pending or Discontinued for the selected units.");
			ToolTip.SetToolTip(SiloComboBox, @"Select Base Units or Wall Units for the selected units.");
			ToolTip.SetToolTip(BothSilosButton, @"Make base unit and wall unit versions of the selected units.");
			ToolTip.SetToolTip(ShowPropertyDialogCheckBox, @"When selected, causes the property dialog to appear to the user when they create a new instance of any of the selected units.");
			ToolTip.SetToolTip(TtypeComboBox, @"Select a type for the selected units.");
			ToolTip.SetToolTip(TtypeSearchButton, @"Search for an appropriate type for the selected units.");
			ToolTip.SetToolTip(AllowChoiceFromSetCheckBox, @"When selected, will allow the user to select alternative items in the same set as the selected units.");
			ToolTip.SetToolTip(CategoryComboBox, @"(Optional) select a category for this unit to appear in the Layered Item Categories file.");
			ToolTip.SetToolTip(CategorySearchAddButton, @"Search for a category for this unit, or add more categories.");
			ToolTip.SetToolTip(UpdateSelectedButton, @"Apply the currently-shown settings to the selected units.");
			ToolTip.SetToolTip(RestoreOriginalButton, @"Restore the original BuCode/WuCode definitions to the selected units.");
			ToolTip.SetToolTip(MakeLeftAndRightButton, @"Create left- and right-handed versions of the selected units.");
			ToolTip.SetToolTip(DuplicateButton, @"Create a duplicate of the selected units - you will have to supply a new Code.");
			ToolTip.SetToolTip(PreviewProposedChangeButton, @"Preview what the selected units ould look like if the currently-shown settings were applied.");
			ToolTip.SetToolTip(TitleComboBox, @"The unit title, originally the Description from the pricing file.");
			ToolTip.SetToolTip(WidthComboBox, @"The width of the selected unit(s).");
			ToolTip.SetToolTip(DepthComboBox, @"The depth of the selected unit(s).");
			ToolTip.SetToolTip(HeightComboBox, @"The height of the selected unit(s).");
			ToolTip.SetToolTip(PlinthComboBox, @"Select whether the selected units should have a plinth or not.");
			ToolTip.SetToolTip(WorktopComboBox, @"Select whether the selected units should have a worktop or not.");
			ToolTip.SetToolTip(PelmetComboBox, @"Select whether the selected units should have a pelemt or not.");
			ToolTip.SetToolTip(CorniceComboBox, @"Select whether the selected units should have a cornice or not.");
			ToolTip.SetToolTip(PlanComboBox, @"Select the Plan definition.");
			ToolTip.SetToolTip(ThreeDComboBox, @"Select the 3D definition.");
			ToolTip.SetToolTip(AttachmentsComboBox, @"Select the Attachments definition.");
			ToolTip.SetToolTip(DragDropComboBox, @"Select the Drag & Drop definition.");
			ToolTip.SetToolTip(ShelvesComboBox, @"Select the number of shelves for the selected units.");
			ToolTip.SetToolTip(FreeTextPropertiesTextBox, @"Add properties here that aren't in the main unit definition.");
			ToolTip.SetToolTip(CommentsComboBox, @"General comments about the selected unit(s).");
			// Both helpers were built in the constructor with the same ToolTip component, so their
			// tips are added to this one instance.
			_doorArrangmentUiHelper.InitToolTips();
			_applianceUiHelper.InitToolTips();
		}
		#endregion

	}
}
