namespace WelsaRix.UserInterface.Forms
{
    sealed partial class WelsaRixForm
    {
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelsaRixForm));
            this.MenuStrip = new System.Windows.Forms.MenuStrip();
            this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.FromSmartServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FromLocalPricesFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReverseEngineerFromCodesFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSelectRoomSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOverrideArticadSystemFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSaveProject = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSaveProjectAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuUpdateProject = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuAddNewItems = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuAddUpdateManufacturersAppliances = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuProduceCodesFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFileProduceCodesFilesFromCurrentlyFilteredRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuProduceSpreadsheet = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRetroFitPricePropertiesToCodesFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRetroFitLayeredItemCategories = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSeparatorHotSwappableStart = new System.Windows.Forms.ToolStripSeparator();
            this.MenuCopySelectedUnits = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPasteSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSelectAllUnits = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuAutoFillAllBlankSilosAndTtypes = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuAutoFillFilteredBlankSilosAndTtypes = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuConfigureAutofillData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuAbsorbGenericProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.pricingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuEditPricing = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuCreatePricingRecordsForUnpricedUnits = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuCreateUnitsFromUnlinkedPricingRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuCopyPricingDescriptionsToUnits = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuCopyUnitTitlesToPricingDescriptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuRepairMismatchedPricing = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRestorePricing = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSelectGridColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSelectGridColumnAutoSizeMode = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSaveFiltersWithProject = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuIncludePriceProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuFlipOrientation = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuResetLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDefaultFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuDetachPreviewWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRemoveDoorsInPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.TopFromBottomSplitContainer = new System.Windows.Forms.SplitContainer();
            this._gridControl = new WelsaRix.UserInterface.Controls.GridControl();
            this.ControlsFromPreviewSplitContainer = new System.Windows.Forms.SplitContainer();
            this.UpdateControlsEtcSplitContainer = new System.Windows.Forms.SplitContainer();
            this.ControlsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.GenericPropertyOverridesControl = new WelsaRix.UserInterface.Controls.GenericPropertyOverridesControl();
            this.CommentsComboBox = new System.Windows.Forms.ComboBox();
            this.AppliancesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ApplianceGroupsComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ApplianceHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.ApplianceMustHaveValuePictureBox = new System.Windows.Forms.PictureBox();
            this.ApplianceLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.AppliancesComboBox = new System.Windows.Forms.ComboBox();
            this.AppliancesConfigureButton = new System.Windows.Forms.Button();
            this.ApplianceLevelLabel = new System.Windows.Forms.Label();
            this.ApplianceIndexComboBox = new System.Windows.Forms.ComboBox();
            this.ApplianceFileComboBox = new System.Windows.Forms.ComboBox();
            this.Row1TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.StatusComboBox = new System.Windows.Forms.ComboBox();
            this.SiloComboBox = new System.Windows.Forms.ComboBox();
            this.BothSilosButton = new System.Windows.Forms.Button();
            this.ShowPropertyDialogCheckBox = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.Row2TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.AllowChoiceFromSetCheckBox = new System.Windows.Forms.CheckBox();
            this.TtypeSearchButton = new System.Windows.Forms.Button();
            this.TtypeComboBox = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.CategoryComboBox = new System.Windows.Forms.ComboBox();
            this.CategorySearchAddButton = new System.Windows.Forms.Button();
            this.CategorySortButton = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.Row3TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.PriceButton = new System.Windows.Forms.Button();
            this.DuplicateButton = new System.Windows.Forms.Button();
            this.UpdateSelectedButton = new System.Windows.Forms.Button();
            this.MakeLeftAndRightButton = new System.Windows.Forms.Button();
            this.PreviewProposedChangeButton = new System.Windows.Forms.Button();
            this.RestoreOriginalButton = new System.Windows.Forms.Button();
            this.AttachmentsAndDragDropTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.DragDropComboBox = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.AttachmentsComboBox = new System.Windows.Forms.ComboBox();
            this.PlanAnd3DTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.PlanComboBox = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.ThreeDComboBox = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.TitleComboBox = new System.Windows.Forms.ComboBox();
            this.DimensionsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.HeightHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.HeightMustHaveValuePictureBox = new System.Windows.Forms.PictureBox();
            this.HeightLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.DepthHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.DepthMustHaveValuePictureBox = new System.Windows.Forms.PictureBox();
            this.DepthLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.WidthHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.WidthMustHaveValuePictureBox = new System.Windows.Forms.PictureBox();
            this.WidthComboBox = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.WidthLevelLabel = new System.Windows.Forms.Label();
            this.DepthComboBox = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.HeightComboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.DepthLevelLabel = new System.Windows.Forms.Label();
            this.HeightLevelLabel = new System.Windows.Forms.Label();
            this.WidthLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.AttachmentBooleansTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.CorniceHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.CorniceLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.PelmetHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.PelmetLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.WorktopHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.WorktopLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.WorktopLevelLabel = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.PelmetComboBox = new System.Windows.Forms.ComboBox();
            this.PlinthLevelLabel = new System.Windows.Forms.Label();
            this.WorktopComboBox = new System.Windows.Forms.ComboBox();
            this.PlinthComboBox = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.CorniceComboBox = new System.Windows.Forms.ComboBox();
            this.PelmetLevelLabel = new System.Windows.Forms.Label();
            this.CorniceLevelLabel = new System.Windows.Forms.Label();
            this.PlinthHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.PlinthLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.DoorArrangementTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SelectDoorArrangmentButton = new System.Windows.Forms.Button();
            this.DoorArrangementIndexComboBox = new System.Windows.Forms.ComboBox();
            this.DoorLevelLabel = new System.Windows.Forms.Label();
            this.DoorLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.DoorMustHaveValuePictureBox = new System.Windows.Forms.PictureBox();
            this.DoorHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.DoorArrangementsComboBox = new System.Windows.Forms.ComboBox();
            this.DoorArrangementSearchButton = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.DoorHingingComboBox = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.DoorFrameComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ShelvesAndExtrasTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ShelvesLevelLabel = new System.Windows.Forms.Label();
            this.ShelvesLockedPictureBox = new System.Windows.Forms.PictureBox();
            this.FreeTextPropertiesTextBox = new System.Windows.Forms.TextBox();
            this.ShelvesMustHaveValuePictureBox = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.ShelvesHiddenPictureBox = new System.Windows.Forms.PictureBox();
            this.ShelvesComboBox = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.TextBoxesSplitContainer = new System.Windows.Forms.SplitContainer();
            this.MiscellaneousTextBox = new System.Windows.Forms.TextBox();
            this.SelectedItemsDefinitionsTextBox = new System.Windows.Forms.TextBox();
            this.UnitPreviewsControl = new WelsaRix.UserInterface.Controls.UnitPreviewsControl();
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ArticadHostPictureBox = new System.Windows.Forms.PictureBox();
            this.MenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TopFromBottomSplitContainer)).BeginInit();
            this.TopFromBottomSplitContainer.Panel1.SuspendLayout();
            this.TopFromBottomSplitContainer.Panel2.SuspendLayout();
            this.TopFromBottomSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ControlsFromPreviewSplitContainer)).BeginInit();
            this.ControlsFromPreviewSplitContainer.Panel1.SuspendLayout();
            this.ControlsFromPreviewSplitContainer.Panel2.SuspendLayout();
            this.ControlsFromPreviewSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpdateControlsEtcSplitContainer)).BeginInit();
            this.UpdateControlsEtcSplitContainer.Panel1.SuspendLayout();
            this.UpdateControlsEtcSplitContainer.Panel2.SuspendLayout();
            this.UpdateControlsEtcSplitContainer.SuspendLayout();
            this.ControlsTableLayoutPanel.SuspendLayout();
            this.AppliancesTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ApplianceHiddenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApplianceMustHaveValuePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApplianceLockedPictureBox)).BeginInit();
            this.Row1TableLayoutPanel.SuspendLayout();
            this.Row2TableLayoutPanel.SuspendLayout();
            this.Row3TableLayoutPanel.SuspendLayout();
            this.AttachmentsAndDragDropTableLayoutPanel.SuspendLayout();
            this.PlanAnd3DTableLayoutPanel.SuspendLayout();
            this.DimensionsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeightHiddenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeightMustHaveValuePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeightLockedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DepthHiddenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DepthMustHaveValuePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DepthLockedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthHiddenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthMustHaveValuePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthLockedPictureBox)).BeginInit();
            this.AttachmentBooleansTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CorniceHiddenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CorniceLockedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PelmetHiddenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PelmetLockedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorktopHiddenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorktopLockedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlinthHiddenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlinthLockedPictureBox)).BeginInit();
            this.DoorArrangementTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DoorLockedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DoorMustHaveValuePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DoorHiddenPictureBox)).BeginInit();
            this.ShelvesAndExtrasTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ShelvesLockedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShelvesMustHaveValuePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShelvesHiddenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextBoxesSplitContainer)).BeginInit();
            this.TextBoxesSplitContainer.Panel1.SuspendLayout();
            this.TextBoxesSplitContainer.Panel2.SuspendLayout();
            this.TextBoxesSplitContainer.SuspendLayout();
            this.TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ArticadHostPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuStrip
            // 
            this.MenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.MenuEdit,
            this.pricingToolStripMenuItem,
            this.optionsToolStripMenuItem});
            this.MenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new System.Drawing.Size(1827, 28);
            this.MenuStrip.TabIndex = 0;
            this.MenuStrip.Text = "Menu";
            // 
            // MenuFile
            // 
            this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuNew,
            this.MenuSelectRoomSystem,
            this.MenuOverrideArticadSystemFiles,
            this.toolStripSeparator1,
            this.MenuOpenProject,
            this.MenuSaveProject,
            this.MenuSaveProjectAs,
            this.toolStripSeparator4,
            this.MenuUpdateProject,
            this.MenuAddNewItems,
            this.MenuAddUpdateManufacturersAppliances,
            this.toolStripSeparator2,
            this.MenuProduceCodesFiles,
            this.MenuFileProduceCodesFilesFromCurrentlyFilteredRecords,
            this.MenuProduceSpreadsheet,
            this.MenuRetroFitPricePropertiesToCodesFile,
            this.MenuRetroFitLayeredItemCategories,
            this.toolStripSeparator3,
            this.MenuExit});
            this.MenuFile.Name = "MenuFile";
            this.MenuFile.Size = new System.Drawing.Size(46, 24);
            this.MenuFile.Text = "&File";
            // 
            // MenuNew
            // 
            this.MenuNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FromSmartServerToolStripMenuItem,
            this.FromLocalPricesFileToolStripMenuItem,
            this.ReverseEngineerFromCodesFilesToolStripMenuItem});
            this.MenuNew.Name = "MenuNew";
            this.MenuNew.Size = new System.Drawing.Size(472, 26);
            this.MenuNew.Text = "&New";
            // 
            // FromSmartServerToolStripMenuItem
            // 
            this.FromSmartServerToolStripMenuItem.Name = "FromSmartServerToolStripMenuItem";
            this.FromSmartServerToolStripMenuItem.Size = new System.Drawing.Size(328, 26);
            this.FromSmartServerToolStripMenuItem.Text = "From Smart Server...";
            this.FromSmartServerToolStripMenuItem.Click += new System.EventHandler(this.MenuFileNewFromSmartServer_Click);
            // 
            // FromLocalPricesFileToolStripMenuItem
            // 
            this.FromLocalPricesFileToolStripMenuItem.Name = "FromLocalPricesFileToolStripMenuItem";
            this.FromLocalPricesFileToolStripMenuItem.Size = new System.Drawing.Size(328, 26);
            this.FromLocalPricesFileToolStripMenuItem.Text = "From Local Prices File...";
            this.FromLocalPricesFileToolStripMenuItem.Click += new System.EventHandler(this.MenuFileNewFromLocalPricesFile_Click);
            // 
            // ReverseEngineerFromCodesFilesToolStripMenuItem
            // 
            this.ReverseEngineerFromCodesFilesToolStripMenuItem.Name = "ReverseEngineerFromCodesFilesToolStripMenuItem";
            this.ReverseEngineerFromCodesFilesToolStripMenuItem.Size = new System.Drawing.Size(328, 26);
            this.ReverseEngineerFromCodesFilesToolStripMenuItem.Text = "Reverse Engineer from Codes Files...";
            this.ReverseEngineerFromCodesFilesToolStripMenuItem.Click += new System.EventHandler(this.ReverseEngineerFromCodesFilesToolStripMenuItem_Click);
            // 
            // MenuSelectRoomSystem
            // 
            this.MenuSelectRoomSystem.Name = "MenuSelectRoomSystem";
            this.MenuSelectRoomSystem.Size = new System.Drawing.Size(472, 26);
            this.MenuSelectRoomSystem.Text = "Select Room System...";
            this.MenuSelectRoomSystem.Click += new System.EventHandler(this.MenuSelectRoomSystem_Click);
            // 
            // MenuOverrideArticadSystemFiles
            // 
            this.MenuOverrideArticadSystemFiles.Name = "MenuOverrideArticadSystemFiles";
            this.MenuOverrideArticadSystemFiles.Size = new System.Drawing.Size(472, 26);
            this.MenuOverrideArticadSystemFiles.Text = "Override ArtiCAD System Files...";
            this.MenuOverrideArticadSystemFiles.Click += new System.EventHandler(this.MenuOverrideArticadSystemFiles_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(469, 6);
            // 
            // MenuOpenProject
            // 
            this.MenuOpenProject.Name = "MenuOpenProject";
            this.MenuOpenProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.MenuOpenProject.Size = new System.Drawing.Size(472, 26);
            this.MenuOpenProject.Text = "&Open Project...";
            this.MenuOpenProject.Click += new System.EventHandler(this.MenuFileOpenProject_Click);
            // 
            // MenuSaveProject
            // 
            this.MenuSaveProject.Name = "MenuSaveProject";
            this.MenuSaveProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.MenuSaveProject.Size = new System.Drawing.Size(472, 26);
            this.MenuSaveProject.Text = "&Save Project";
            this.MenuSaveProject.Click += new System.EventHandler(this.MenuFileSaveProject_Click);
            // 
            // MenuSaveProjectAs
            // 
            this.MenuSaveProjectAs.Name = "MenuSaveProjectAs";
            this.MenuSaveProjectAs.Size = new System.Drawing.Size(472, 26);
            this.MenuSaveProjectAs.Text = "Save Project &as...";
            this.MenuSaveProjectAs.Click += new System.EventHandler(this.MenuFileSaveProjectAs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(469, 6);
            // 
            // MenuUpdateProject
            // 
            this.MenuUpdateProject.Name = "MenuUpdateProject";
            this.MenuUpdateProject.Size = new System.Drawing.Size(472, 26);
            this.MenuUpdateProject.Text = "Update Project...";
            this.MenuUpdateProject.Click += new System.EventHandler(this.MenuFileUpdateProject_Click);
            // 
            // MenuAddNewItems
            // 
            this.MenuAddNewItems.Name = "MenuAddNewItems";
            this.MenuAddNewItems.Size = new System.Drawing.Size(472, 26);
            this.MenuAddNewItems.Text = "Add New Items...";
            this.MenuAddNewItems.Click += new System.EventHandler(this.MenuFileAddNewItems_Click);
            // 
            // MenuAddUpdateManufacturersAppliances
            // 
            this.MenuAddUpdateManufacturersAppliances.Name = "MenuAddUpdateManufacturersAppliances";
            this.MenuAddUpdateManufacturersAppliances.Size = new System.Drawing.Size(472, 26);
            this.MenuAddUpdateManufacturersAppliances.Text = "Add/Update Manufacturer\'s Appliances...";
            this.MenuAddUpdateManufacturersAppliances.Click += new System.EventHandler(this.MenuAddUpdateManufacturersAppliances_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(469, 6);
            // 
            // MenuProduceCodesFiles
            // 
            this.MenuProduceCodesFiles.Name = "MenuProduceCodesFiles";
            this.MenuProduceCodesFiles.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.MenuProduceCodesFiles.Size = new System.Drawing.Size(472, 26);
            this.MenuProduceCodesFiles.Text = "&Produce Catalogue Files...";
            this.MenuProduceCodesFiles.Click += new System.EventHandler(this.MenuFileProduceCatalogueFiles_Click);
            // 
            // MenuFileProduceCodesFilesFromCurrentlyFilteredRecords
            // 
            this.MenuFileProduceCodesFilesFromCurrentlyFilteredRecords.Name = "MenuFileProduceCodesFilesFromCurrentlyFilteredRecords";
            this.MenuFileProduceCodesFilesFromCurrentlyFilteredRecords.Size = new System.Drawing.Size(472, 26);
            this.MenuFileProduceCodesFilesFromCurrentlyFilteredRecords.Text = "Produce Catalogue Files from Currently-Filtered Records...";
            this.MenuFileProduceCodesFilesFromCurrentlyFilteredRecords.Click += new System.EventHandler(this.MenuFileProduceCodesFilesFromCurrentlyFilteredRecords_Click);
            // 
            // MenuProduceSpreadsheet
            // 
            this.MenuProduceSpreadsheet.Enabled = false;
            this.MenuProduceSpreadsheet.Name = "MenuProduceSpreadsheet";
            this.MenuProduceSpreadsheet.Size = new System.Drawing.Size(472, 26);
            this.MenuProduceSpreadsheet.Text = "Produce &Generic Spreadsheet...";
            this.MenuProduceSpreadsheet.Click += new System.EventHandler(this.MenuFileProduceSpreadsheet_Click);
            // 
            // MenuRetroFitPricePropertiesToCodesFile
            // 
            this.MenuRetroFitPricePropertiesToCodesFile.Name = "MenuRetroFitPricePropertiesToCodesFile";
            this.MenuRetroFitPricePropertiesToCodesFile.Size = new System.Drawing.Size(472, 26);
            this.MenuRetroFitPricePropertiesToCodesFile.Text = "Retro-Fit Price Properties to Codes File...";
            this.MenuRetroFitPricePropertiesToCodesFile.Click += new System.EventHandler(this.MenuRetroFitPricePropertiesToCodesFile_Click);
            // 
            // MenuRetroFitLayeredItemCategories
            // 
            this.MenuRetroFitLayeredItemCategories.Name = "MenuRetroFitLayeredItemCategories";
            this.MenuRetroFitLayeredItemCategories.Size = new System.Drawing.Size(472, 26);
            this.MenuRetroFitLayeredItemCategories.Text = "Retro-Fit Layered Item Categories...";
            this.MenuRetroFitLayeredItemCategories.Click += new System.EventHandler(this.MenuRetroFitLayeredItemCategories_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(469, 6);
            // 
            // MenuExit
            // 
            this.MenuExit.Name = "MenuExit";
            this.MenuExit.Size = new System.Drawing.Size(472, 26);
            this.MenuExit.Text = "E&xit";
            this.MenuExit.Click += new System.EventHandler(this.MenuFileExit_Click);
            // 
            // MenuEdit
            // 
            this.MenuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuUndo,
            this.MenuRedo,
            this.MenuSeparatorHotSwappableStart,
            this.MenuCopySelectedUnits,
            this.MenuPasteSettings,
            this.MenuSelectAllUnits,
            this.toolStripSeparator5,
            this.MenuAutoFillAllBlankSilosAndTtypes,
            this.MenuAutoFillFilteredBlankSilosAndTtypes,
            this.MenuConfigureAutofillData,
            this.toolStripSeparator7,
            this.MenuAbsorbGenericProperties});
            this.MenuEdit.Name = "MenuEdit";
            this.MenuEdit.Size = new System.Drawing.Size(49, 24);
            this.MenuEdit.Text = "&Edit";
            // 
            // MenuUndo
            // 
            this.MenuUndo.Enabled = false;
            this.MenuUndo.Name = "MenuUndo";
            this.MenuUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.MenuUndo.Size = new System.Drawing.Size(354, 26);
            this.MenuUndo.Text = "&Undo";
            this.MenuUndo.Click += new System.EventHandler(this.MenuEditUndo_Click);
            // 
            // MenuRedo
            // 
            this.MenuRedo.Enabled = false;
            this.MenuRedo.Name = "MenuRedo";
            this.MenuRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.MenuRedo.Size = new System.Drawing.Size(354, 26);
            this.MenuRedo.Text = "&Redo";
            this.MenuRedo.Click += new System.EventHandler(this.MenuEditRedo_Click);
            // 
            // MenuSeparatorHotSwappableStart
            // 
            this.MenuSeparatorHotSwappableStart.Name = "MenuSeparatorHotSwappableStart";
            this.MenuSeparatorHotSwappableStart.Size = new System.Drawing.Size(351, 6);
            // 
            // MenuCopySelectedUnits
            // 
            this.MenuCopySelectedUnits.Name = "MenuCopySelectedUnits";
            this.MenuCopySelectedUnits.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.MenuCopySelectedUnits.Size = new System.Drawing.Size(354, 26);
            this.MenuCopySelectedUnits.Text = "&Copy Selected Unit(s)";
            this.MenuCopySelectedUnits.Click += new System.EventHandler(this.MenuCopySelectedUnits_Click);
            // 
            // MenuPasteSettings
            // 
            this.MenuPasteSettings.Name = "MenuPasteSettings";
            this.MenuPasteSettings.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.MenuPasteSettings.Size = new System.Drawing.Size(354, 26);
            this.MenuPasteSettings.Text = "&Paste Unit Settings";
            // 
            // MenuSelectAllUnits
            // 
            this.MenuSelectAllUnits.Name = "MenuSelectAllUnits";
            this.MenuSelectAllUnits.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.MenuSelectAllUnits.Size = new System.Drawing.Size(354, 26);
            this.MenuSelectAllUnits.Text = "Select &All Units (in current filter)";
            this.MenuSelectAllUnits.Click += new System.EventHandler(this.MenuSelectAllUnits_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(351, 6);
            // 
            // MenuAutoFillAllBlankSilosAndTtypes
            // 
            this.MenuAutoFillAllBlankSilosAndTtypes.Name = "MenuAutoFillAllBlankSilosAndTtypes";
            this.MenuAutoFillAllBlankSilosAndTtypes.Size = new System.Drawing.Size(354, 26);
            this.MenuAutoFillAllBlankSilosAndTtypes.Text = "Auto-Fill ALL Blank Silos and Ttypes";
            this.MenuAutoFillAllBlankSilosAndTtypes.Click += new System.EventHandler(this.MenuAutoFillAllBlankSilosAndTtypes_Click);
            // 
            // MenuAutoFillFilteredBlankSilosAndTtypes
            // 
            this.MenuAutoFillFilteredBlankSilosAndTtypes.Name = "MenuAutoFillFilteredBlankSilosAndTtypes";
            this.MenuAutoFillFilteredBlankSilosAndTtypes.Size = new System.Drawing.Size(354, 26);
            this.MenuAutoFillFilteredBlankSilosAndTtypes.Text = "Auto-Fill Filtered Blank Silos and Ttypes";
            this.MenuAutoFillFilteredBlankSilosAndTtypes.Click += new System.EventHandler(this.MenuAutoFillFilteredBlankSilosAndTtypes_Click);
            // 
            // MenuConfigureAutofillData
            // 
            this.MenuConfigureAutofillData.Name = "MenuConfigureAutofillData";
            this.MenuConfigureAutofillData.Size = new System.Drawing.Size(354, 26);
            this.MenuConfigureAutofillData.Text = "Configure Auto-Fill Data...";
            this.MenuConfigureAutofillData.Click += new System.EventHandler(this.MenuConfigureAutofillData_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(351, 6);
            // 
            // MenuAbsorbGenericProperties
            // 
            this.MenuAbsorbGenericProperties.Name = "MenuAbsorbGenericProperties";
            this.MenuAbsorbGenericProperties.Size = new System.Drawing.Size(354, 26);
            this.MenuAbsorbGenericProperties.Text = "Absorb Generic Properties...";
            this.MenuAbsorbGenericProperties.Click += new System.EventHandler(this.MenuAbsorbGenericProperties_Click);
            // 
            // pricingToolStripMenuItem
            // 
            this.pricingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator9,
            this.MenuEditPricing,
            this.toolStripSeparator11,
            this.MenuCreatePricingRecordsForUnpricedUnits,
            this.MenuCreateUnitsFromUnlinkedPricingRecords,
            this.toolStripSeparator10,
            this.MenuCopyPricingDescriptionsToUnits,
            this.MenuCopyUnitTitlesToPricingDescriptions,
            this.toolStripSeparator12,
            this.MenuRepairMismatchedPricing,
            this.MenuRestorePricing});
            this.pricingToolStripMenuItem.Name = "pricingToolStripMenuItem";
            this.pricingToolStripMenuItem.Size = new System.Drawing.Size(68, 24);
            this.pricingToolStripMenuItem.Text = "Pricing";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(382, 6);
            // 
            // MenuEditPricing
            // 
            this.MenuEditPricing.Name = "MenuEditPricing";
            this.MenuEditPricing.Size = new System.Drawing.Size(385, 26);
            this.MenuEditPricing.Text = "Edit Pricing...";
            this.MenuEditPricing.Click += new System.EventHandler(this.MenuEditPricing_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(382, 6);
            // 
            // MenuCreatePricingRecordsForUnpricedUnits
            // 
            this.MenuCreatePricingRecordsForUnpricedUnits.Name = "MenuCreatePricingRecordsForUnpricedUnits";
            this.MenuCreatePricingRecordsForUnpricedUnits.Size = new System.Drawing.Size(385, 26);
            this.MenuCreatePricingRecordsForUnpricedUnits.Text = "Create Pricing Records for Unpriced Units...";
            this.MenuCreatePricingRecordsForUnpricedUnits.Click += new System.EventHandler(this.MenuCreatePricingRecordsForUnpricedUnits_Click);
            // 
            // MenuCreateUnitsFromUnlinkedPricingRecords
            // 
            this.MenuCreateUnitsFromUnlinkedPricingRecords.Name = "MenuCreateUnitsFromUnlinkedPricingRecords";
            this.MenuCreateUnitsFromUnlinkedPricingRecords.Size = new System.Drawing.Size(385, 26);
            this.MenuCreateUnitsFromUnlinkedPricingRecords.Text = "Create Units from Unlinked Pricing Records...";
            this.MenuCreateUnitsFromUnlinkedPricingRecords.Click += new System.EventHandler(this.MenuCreateUnitsFromUnlinkedPricingRecords_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(382, 6);
            // 
            // MenuCopyPricingDescriptionsToUnits
            // 
            this.MenuCopyPricingDescriptionsToUnits.Name = "MenuCopyPricingDescriptionsToUnits";
            this.MenuCopyPricingDescriptionsToUnits.Size = new System.Drawing.Size(385, 26);
            this.MenuCopyPricingDescriptionsToUnits.Text = "Copy Pricing Descriptions to Unit Titles...";
            this.MenuCopyPricingDescriptionsToUnits.Click += new System.EventHandler(this.MenuCopyPricingDescriptionsToUnits_Click);
            // 
            // MenuCopyUnitTitlesToPricingDescriptions
            // 
            this.MenuCopyUnitTitlesToPricingDescriptions.Name = "MenuCopyUnitTitlesToPricingDescriptions";
            this.MenuCopyUnitTitlesToPricingDescriptions.Size = new System.Drawing.Size(385, 26);
            this.MenuCopyUnitTitlesToPricingDescriptions.Text = "Copy Unit Titles to Pricing Descriptions...";
            this.MenuCopyUnitTitlesToPricingDescriptions.Click += new System.EventHandler(this.MenuCopyUnitTitlesToPricingDescriptions_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(382, 6);
            // 
            // MenuRepairMismatchedPricing
            // 
            this.MenuRepairMismatchedPricing.Name = "MenuRepairMismatchedPricing";
            this.MenuRepairMismatchedPricing.Size = new System.Drawing.Size(385, 26);
            this.MenuRepairMismatchedPricing.Text = "Repair Mismatched Pricing...";
            this.MenuRepairMismatchedPricing.Click += new System.EventHandler(this.MenuRepairMismatchedPricing_Click);
            // 
            // MenuRestorePricing
            // 
            this.MenuRestorePricing.Enabled = false;
            this.MenuRestorePricing.Name = "MenuRestorePricing";
            this.MenuRestorePricing.Size = new System.Drawing.Size(385, 26);
            this.MenuRestorePricing.Text = "Restore Pricing...";
            this.MenuRestorePricing.Click += new System.EventHandler(this.MenuRestorePricing_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSelectGridColumns,
            this.MenuSelectGridColumnAutoSizeMode,
            this.MenuSaveFiltersWithProject,
            this.MenuIncludePriceProperty,
            this.toolStripSeparator6,
            this.MenuFlipOrientation,
            this.MenuResetLayout,
            this.MenuDefaultFont,
            this.toolStripSeparator8,
            this.MenuDetachPreviewWindow,
            this.MenuRemoveDoorsInPreview});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(75, 24);
            this.optionsToolStripMenuItem.Text = "&Options";
            // 
            // MenuSelectGridColumns
            // 
            this.MenuSelectGridColumns.Name = "MenuSelectGridColumns";
            this.MenuSelectGridColumns.Size = new System.Drawing.Size(321, 26);
            this.MenuSelectGridColumns.Text = "Select &Grid Columns...";
            this.MenuSelectGridColumns.Click += new System.EventHandler(this.MenuOptionsSelectGridColumns_Click);
            // 
            // MenuSelectGridColumnAutoSizeMode
            // 
            this.MenuSelectGridColumnAutoSizeMode.Name = "MenuSelectGridColumnAutoSizeMode";
            this.MenuSelectGridColumnAutoSizeMode.Size = new System.Drawing.Size(321, 26);
            this.MenuSelectGridColumnAutoSizeMode.Text = "Set Grid Column Auto-Size Mode...";
            this.MenuSelectGridColumnAutoSizeMode.Click += new System.EventHandler(this.MenuSelectGridColumnAutoSizeMode_Click);
            // 
            // MenuSaveFiltersWithProject
            // 
            this.MenuSaveFiltersWithProject.Checked = global::WelsaRix.Properties.Settings.Default.SaveFiltersInProject;
            this.MenuSaveFiltersWithProject.CheckOnClick = true;
            this.MenuSaveFiltersWithProject.Name = "MenuSaveFiltersWithProject";
            this.MenuSaveFiltersWithProject.Size = new System.Drawing.Size(321, 26);
            this.MenuSaveFiltersWithProject.Text = "&Save Filters With Project";
            this.MenuSaveFiltersWithProject.Click += new System.EventHandler(this.MenuOptionsSaveFiltersWithProject_Click);
            // 
            // MenuIncludePriceProperty
            // 
            this.MenuIncludePriceProperty.Checked = global::WelsaRix.Properties.Settings.Default.IncludePriceProperty;
            this.MenuIncludePriceProperty.CheckOnClick = true;
            this.MenuIncludePriceProperty.CheckState = global::WelsaRix.Properties.Settings.Default.IncludePriceProperty ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
            this.MenuIncludePriceProperty.Name = "MenuIncludePriceProperty";
            this.MenuIncludePriceProperty.Size = new System.Drawing.Size(321, 26);
            this.MenuIncludePriceProperty.Text = "Include Price Property";
            this.MenuIncludePriceProperty.Click += new System.EventHandler(this.MenuIncludePriceProperty_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(318, 6);
            // 
            // MenuFlipOrientation
            // 
            this.MenuFlipOrientation.Name = "MenuFlipOrientation";
            this.MenuFlipOrientation.Size = new System.Drawing.Size(321, 26);
            this.MenuFlipOrientation.Text = "Flip &Orientation";
            this.MenuFlipOrientation.Click += new System.EventHandler(this.MenuFlipOrientation_Click);
            // 
            // MenuResetLayout
            // 
            this.MenuResetLayout.Name = "MenuResetLayout";
            this.MenuResetLayout.Size = new System.Drawing.Size(321, 26);
            this.MenuResetLayout.Text = "Reset &Layout";
            this.MenuResetLayout.Click += new System.EventHandler(this.MenuResetLayout_Click);
            // 
            // MenuDefaultFont
            // 
            this.MenuDefaultFont.Name = "MenuDefaultFont";
            this.MenuDefaultFont.Size = new System.Drawing.Size(321, 26);
            this.MenuDefaultFont.Text = "Default &Font...";
            this.MenuDefaultFont.Click += new System.EventHandler(this.MenuDefaultFont_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(318, 6);
            // 
            // MenuDetachPreviewWindow
            // 
            this.MenuDetachPreviewWindow.Name = "MenuDetachPreviewWindow";
            this.MenuDetachPreviewWindow.Size = new System.Drawing.Size(321, 26);
            this.MenuDetachPreviewWindow.Text = "Detach &Preview Window";
            this.MenuDetachPreviewWindow.Click += new System.EventHandler(this.MenuDetachPreviewWindow_Click);
            // 
            // MenuRemoveDoorsInPreview
            // 
            this.MenuRemoveDoorsInPreview.CheckOnClick = true;
            this.MenuRemoveDoorsInPreview.Name = "MenuRemoveDoorsInPreview";
            this.MenuRemoveDoorsInPreview.Size = new System.Drawing.Size(321, 26);
            this.MenuRemoveDoorsInPreview.Text = "Remove &Doors in Preview";
            this.MenuRemoveDoorsInPreview.Click += new System.EventHandler(this.MenuRemoveDoorsInPreview_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip.Name = "ContextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // TopFromBottomSplitContainer
            // 
            this.TopFromBottomSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TopFromBottomSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.TopFromBottomSplitContainer.Location = new System.Drawing.Point(7, 6);
            this.TopFromBottomSplitContainer.Margin = new System.Windows.Forms.Padding(4);
            this.TopFromBottomSplitContainer.Name = "TopFromBottomSplitContainer";
            this.TopFromBottomSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // TopFromBottomSplitContainer.Panel1
            // 
            this.TopFromBottomSplitContainer.Panel1.Controls.Add(this._gridControl);
            // 
            // TopFromBottomSplitContainer.Panel2
            // 
            this.TopFromBottomSplitContainer.Panel2.Controls.Add(this.ControlsFromPreviewSplitContainer);
            this.TopFromBottomSplitContainer.Size = new System.Drawing.Size(1813, 1018);
            this.TopFromBottomSplitContainer.SplitterDistance = 582;
            this.TopFromBottomSplitContainer.SplitterWidth = 5;
            this.TopFromBottomSplitContainer.TabIndex = 18;
            // 
            // GridControl
            // 
            this._gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gridControl.Location = new System.Drawing.Point(0, 0);
            this._gridControl.Margin = new System.Windows.Forms.Padding(0);
            this._gridControl.MultiSelectRecords = true;
            this._gridControl.Name = "_gridControl";
            this._gridControl.Size = new System.Drawing.Size(1813, 582);
            this._gridControl.TabIndex = 1;
            this._gridControl.OnItemselectionChange += new WelsaRix.UserInterface.Controls.GridControl.ItemSelectionChange(this.GridControl_OnItemselectionChange);
            // 
            // ControlsFromPreviewSplitContainer
            // 
            this.ControlsFromPreviewSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ControlsFromPreviewSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.ControlsFromPreviewSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.ControlsFromPreviewSplitContainer.Name = "ControlsFromPreviewSplitContainer";
            // 
            // ControlsFromPreviewSplitContainer.Panel1
            // 
            this.ControlsFromPreviewSplitContainer.Panel1.Controls.Add(this.UpdateControlsEtcSplitContainer);
            // 
            // ControlsFromPreviewSplitContainer.Panel2
            // 
            this.ControlsFromPreviewSplitContainer.Panel2.Controls.Add(this.UnitPreviewsControl);
            this.ControlsFromPreviewSplitContainer.Size = new System.Drawing.Size(1813, 431);
            this.ControlsFromPreviewSplitContainer.SplitterDistance = 1341;
            this.ControlsFromPreviewSplitContainer.SplitterWidth = 5;
            this.ControlsFromPreviewSplitContainer.TabIndex = 17;
            // 
            // UpdateControlsEtcSplitContainer
            // 
            this.UpdateControlsEtcSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UpdateControlsEtcSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.UpdateControlsEtcSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.UpdateControlsEtcSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.UpdateControlsEtcSplitContainer.Name = "UpdateControlsEtcSplitContainer";
            // 
            // UpdateControlsEtcSplitContainer.Panel1
            // 
            this.UpdateControlsEtcSplitContainer.Panel1.Controls.Add(this.ControlsTableLayoutPanel);
            // 
            // UpdateControlsEtcSplitContainer.Panel2
            // 
            this.UpdateControlsEtcSplitContainer.Panel2.Controls.Add(this.TextBoxesSplitContainer);
            this.UpdateControlsEtcSplitContainer.Size = new System.Drawing.Size(1341, 431);
            this.UpdateControlsEtcSplitContainer.SplitterDistance = 817;
            this.UpdateControlsEtcSplitContainer.SplitterWidth = 5;
            this.UpdateControlsEtcSplitContainer.TabIndex = 15;
            // 
            // ControlsTableLayoutPanel
            // 
            this.ControlsTableLayoutPanel.ColumnCount = 2;
            this.ControlsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.ControlsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ControlsTableLayoutPanel.Controls.Add(this.label12, 0, 12);
            this.ControlsTableLayoutPanel.Controls.Add(this.GenericPropertyOverridesControl, 0, 10);
            this.ControlsTableLayoutPanel.Controls.Add(this.CommentsComboBox, 1, 12);
            this.ControlsTableLayoutPanel.Controls.Add(this.AppliancesTableLayoutPanel, 0, 7);
            this.ControlsTableLayoutPanel.Controls.Add(this.Row1TableLayoutPanel, 1, 0);
            this.ControlsTableLayoutPanel.Controls.Add(this.Row2TableLayoutPanel, 1, 1);
            this.ControlsTableLayoutPanel.Controls.Add(this.label18, 0, 1);
            this.ControlsTableLayoutPanel.Controls.Add(this.Row3TableLayoutPanel, 0, 2);
            this.ControlsTableLayoutPanel.Controls.Add(this.AttachmentsAndDragDropTableLayoutPanel, 0, 9);
            this.ControlsTableLayoutPanel.Controls.Add(this.PlanAnd3DTableLayoutPanel, 0, 8);
            this.ControlsTableLayoutPanel.Controls.Add(this.label17, 0, 3);
            this.ControlsTableLayoutPanel.Controls.Add(this.TitleComboBox, 1, 3);
            this.ControlsTableLayoutPanel.Controls.Add(this.DimensionsTableLayoutPanel, 0, 4);
            this.ControlsTableLayoutPanel.Controls.Add(this.AttachmentBooleansTableLayoutPanel, 0, 5);
            this.ControlsTableLayoutPanel.Controls.Add(this.DoorArrangementTableLayoutPanel, 0, 6);
            this.ControlsTableLayoutPanel.Controls.Add(this.ShelvesAndExtrasTableLayoutPanel, 0, 11);
            this.ControlsTableLayoutPanel.Controls.Add(this.label4, 0, 0);
            this.ControlsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ControlsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.ControlsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ControlsTableLayoutPanel.Name = "ControlsTableLayoutPanel";
            this.ControlsTableLayoutPanel.RowCount = 14;
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ControlsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ControlsTableLayoutPanel.Size = new System.Drawing.Size(817, 431);
            this.ControlsTableLayoutPanel.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(0, 384);
            this.label12.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(78, 22);
            this.label12.TabIndex = 24;
            this.label12.Text = "Comments:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // GenericPropertyOverridesControl
            // 
            this.GenericPropertyOverridesControl.AutoSize = true;
            this.ControlsTableLayoutPanel.SetColumnSpan(this.GenericPropertyOverridesControl, 2);
            this.GenericPropertyOverridesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GenericPropertyOverridesControl.Location = new System.Drawing.Point(0, 317);
            this.GenericPropertyOverridesControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.GenericPropertyOverridesControl.Name = "GenericPropertyOverridesControl";
            this.GenericPropertyOverridesControl.Size = new System.Drawing.Size(817, 27);
            this.GenericPropertyOverridesControl.TabIndex = 83;
            this.GenericPropertyOverridesControl.OnGenericPropertyOverridesChanged += new WelsaRix.UserInterface.Controls.GenericPropertyOverridesControl.GenericPropertyOverridesChanged(this.ControlChangedNeedingUpdatePreview);
            // 
            // CommentsComboBox
            // 
            this.CommentsComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CommentsComboBox.FormattingEnabled = true;
            this.CommentsComboBox.Location = new System.Drawing.Point(78, 382);
            this.CommentsComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.CommentsComboBox.Name = "CommentsComboBox";
            this.CommentsComboBox.Size = new System.Drawing.Size(739, 24);
            this.CommentsComboBox.TabIndex = 12;
            this.CommentsComboBox.TextChanged += new System.EventHandler(this.CommentsComboBox_TextChanged);
            // 
            // AppliancesTableLayoutPanel
            // 
            this.AppliancesTableLayoutPanel.AutoSize = true;
            this.AppliancesTableLayoutPanel.ColumnCount = 11;
            this.ControlsTableLayoutPanel.SetColumnSpan(this.AppliancesTableLayoutPanel, 2);
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.63348F));
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.62444F));
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.46154F));
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.28054F));
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AppliancesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.AppliancesTableLayoutPanel.Controls.Add(this.ApplianceGroupsComboBox, 9, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.label3, 0, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.ApplianceHiddenPictureBox, 5, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.ApplianceMustHaveValuePictureBox, 4, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.ApplianceLockedPictureBox, 3, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.label5, 8, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.AppliancesComboBox, 7, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.AppliancesConfigureButton, 10, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.ApplianceLevelLabel, 2, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.ApplianceIndexComboBox, 1, 0);
            this.AppliancesTableLayoutPanel.Controls.Add(this.ApplianceFileComboBox, 6, 0);
            this.AppliancesTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AppliancesTableLayoutPanel.Enabled = false;
            this.AppliancesTableLayoutPanel.Location = new System.Drawing.Point(0, 225);
            this.AppliancesTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.AppliancesTableLayoutPanel.Name = "AppliancesTableLayoutPanel";
            this.AppliancesTableLayoutPanel.RowCount = 1;
            this.AppliancesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.AppliancesTableLayoutPanel.Size = new System.Drawing.Size(817, 28);
            this.AppliancesTableLayoutPanel.TabIndex = 95;
            // 
            // ApplianceGroupsComboBox
            // 
            this.ApplianceGroupsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ApplianceGroupsComboBox.FormattingEnabled = true;
            this.ApplianceGroupsComboBox.Location = new System.Drawing.Point(574, 2);
            this.ApplianceGroupsComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.ApplianceGroupsComboBox.Name = "ApplianceGroupsComboBox";
            this.ApplianceGroupsComboBox.Size = new System.Drawing.Size(148, 24);
            this.ApplianceGroupsComboBox.TabIndex = 96;
            this.ApplianceGroupsComboBox.TextChanged += new System.EventHandler(this.ApplianceControlChangedNeedingUpdatePreview);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(0, 4);
            this.label3.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 24);
            this.label3.TabIndex = 86;
            this.label3.Text = "Appliance";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ApplianceHiddenPictureBox
            // 
            this.ApplianceHiddenPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.ApplianceHiddenPictureBox.Location = new System.Drawing.Point(175, 0);
            this.ApplianceHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.ApplianceHiddenPictureBox.Name = "ApplianceHiddenPictureBox";
            this.ApplianceHiddenPictureBox.Size = new System.Drawing.Size(17, 28);
            this.ApplianceHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ApplianceHiddenPictureBox.TabIndex = 90;
            this.ApplianceHiddenPictureBox.TabStop = false;
            this.ApplianceHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // ApplianceMustHaveValuePictureBox
            // 
            this.ApplianceMustHaveValuePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceMustHaveValuePictureBox.Image = global::WelsaRix.Properties.Resources.ValueMixedNecessity;
            this.ApplianceMustHaveValuePictureBox.Location = new System.Drawing.Point(158, 0);
            this.ApplianceMustHaveValuePictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.ApplianceMustHaveValuePictureBox.Name = "ApplianceMustHaveValuePictureBox";
            this.ApplianceMustHaveValuePictureBox.Size = new System.Drawing.Size(17, 28);
            this.ApplianceMustHaveValuePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ApplianceMustHaveValuePictureBox.TabIndex = 91;
            this.ApplianceMustHaveValuePictureBox.TabStop = false;
            this.ApplianceMustHaveValuePictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // ApplianceLockedPictureBox
            // 
            this.ApplianceLockedPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.ApplianceLockedPictureBox.Location = new System.Drawing.Point(141, 0);
            this.ApplianceLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.ApplianceLockedPictureBox.Name = "ApplianceLockedPictureBox";
            this.ApplianceLockedPictureBox.Size = new System.Drawing.Size(17, 28);
            this.ApplianceLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ApplianceLockedPictureBox.TabIndex = 92;
            this.ApplianceLockedPictureBox.TabStop = false;
            this.ApplianceLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(515, 4);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 24);
            this.label5.TabIndex = 93;
            this.label5.Text = "Groups:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // AppliancesComboBox
            // 
            this.AppliancesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AppliancesComboBox.FormattingEnabled = true;
            this.AppliancesComboBox.Location = new System.Drawing.Point(310, 2);
            this.AppliancesComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.AppliancesComboBox.Name = "AppliancesComboBox";
            this.AppliancesComboBox.Size = new System.Drawing.Size(201, 24);
            this.AppliancesComboBox.TabIndex = 85;
            this.AppliancesComboBox.TextChanged += new System.EventHandler(this.ApplianceControlChangedNeedingUpdatePreview);
            // 
            // AppliancesConfigureButton
            // 
            this.AppliancesConfigureButton.AutoSize = true;
            this.AppliancesConfigureButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AppliancesConfigureButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.AppliancesConfigureButton.Location = new System.Drawing.Point(723, 0);
            this.AppliancesConfigureButton.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.AppliancesConfigureButton.Name = "AppliancesConfigureButton";
            this.AppliancesConfigureButton.Size = new System.Drawing.Size(94, 27);
            this.AppliancesConfigureButton.TabIndex = 95;
            this.AppliancesConfigureButton.Text = "Configure...";
            this.AppliancesConfigureButton.UseVisualStyleBackColor = true;
            this.AppliancesConfigureButton.Click += new System.EventHandler(this.AppliancesConfigureButton_Click);
            // 
            // ApplianceLevelLabel
            // 
            this.ApplianceLevelLabel.AutoSize = true;
            this.ApplianceLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceLevelLabel.Location = new System.Drawing.Point(125, 0);
            this.ApplianceLevelLabel.Margin = new System.Windows.Forms.Padding(0);
            this.ApplianceLevelLabel.Name = "ApplianceLevelLabel";
            this.ApplianceLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.ApplianceLevelLabel.TabIndex = 89;
            this.ApplianceLevelLabel.Text = "0";
            this.ApplianceLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ApplianceLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // ApplianceIndexComboBox
            // 
            this.ApplianceIndexComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceIndexComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ApplianceIndexComboBox.FormattingEnabled = true;
            this.ApplianceIndexComboBox.Location = new System.Drawing.Point(70, 2);
            this.ApplianceIndexComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.ApplianceIndexComboBox.Name = "ApplianceIndexComboBox";
            this.ApplianceIndexComboBox.Size = new System.Drawing.Size(55, 24);
            this.ApplianceIndexComboBox.TabIndex = 87;
            this.ApplianceIndexComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplianceIndexComboBox_SelectedIndexChanged);
            // 
            // ApplianceFileComboBox
            // 
            this.ApplianceFileComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceFileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ApplianceFileComboBox.FormattingEnabled = true;
            this.ApplianceFileComboBox.Location = new System.Drawing.Point(192, 2);
            this.ApplianceFileComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.ApplianceFileComboBox.Name = "ApplianceFileComboBox";
            this.ApplianceFileComboBox.Size = new System.Drawing.Size(118, 24);
            this.ApplianceFileComboBox.TabIndex = 97;
            this.ApplianceFileComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplianceFileComboBox_SelectedIndexChanged);
            // 
            // Row1TableLayoutPanel
            // 
            this.Row1TableLayoutPanel.AutoSize = true;
            this.Row1TableLayoutPanel.ColumnCount = 5;
            this.Row1TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Row1TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row1TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Row1TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row1TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row1TableLayoutPanel.Controls.Add(this.StatusComboBox, 0, 0);
            this.Row1TableLayoutPanel.Controls.Add(this.SiloComboBox, 2, 0);
            this.Row1TableLayoutPanel.Controls.Add(this.BothSilosButton, 3, 0);
            this.Row1TableLayoutPanel.Controls.Add(this.ShowPropertyDialogCheckBox, 4, 0);
            this.Row1TableLayoutPanel.Controls.Add(this.label6, 1, 0);
            this.Row1TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Row1TableLayoutPanel.Location = new System.Drawing.Point(78, 0);
            this.Row1TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.Row1TableLayoutPanel.Name = "Row1TableLayoutPanel";
            this.Row1TableLayoutPanel.RowCount = 1;
            this.Row1TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.Row1TableLayoutPanel.Size = new System.Drawing.Size(739, 29);
            this.Row1TableLayoutPanel.TabIndex = 15;
            // 
            // StatusComboBox
            // 
            this.StatusComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StatusComboBox.FormattingEnabled = true;
            this.StatusComboBox.Location = new System.Drawing.Point(0, 2);
            this.StatusComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.StatusComboBox.Name = "StatusComboBox";
            this.StatusComboBox.Size = new System.Drawing.Size(208, 24);
            this.StatusComboBox.TabIndex = 0;
            this.StatusComboBox.SelectedIndexChanged += new System.EventHandler(this.StatusComboBox_SelectedIndexChanged);
            // 
            // SiloComboBox
            // 
            this.SiloComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SiloComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SiloComboBox.FormattingEnabled = true;
            this.SiloComboBox.Location = new System.Drawing.Point(249, 2);
            this.SiloComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SiloComboBox.Name = "SiloComboBox";
            this.SiloComboBox.Size = new System.Drawing.Size(208, 24);
            this.SiloComboBox.TabIndex = 1;
            this.SiloComboBox.SelectedIndexChanged += new System.EventHandler(this.SiloComboBox_SelectedIndexChanged);
            // 
            // BothSilosButton
            // 
            this.BothSilosButton.AutoSize = true;
            this.BothSilosButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BothSilosButton.Location = new System.Drawing.Point(461, 0);
            this.BothSilosButton.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.BothSilosButton.Name = "BothSilosButton";
            this.BothSilosButton.Size = new System.Drawing.Size(100, 29);
            this.BothSilosButton.TabIndex = 2;
            this.BothSilosButton.Text = "Both!";
            this.BothSilosButton.UseVisualStyleBackColor = true;
            this.BothSilosButton.Click += new System.EventHandler(this.BothSilosButton_Click);
            // 
            // ShowPropertyDialogCheckBox
            // 
            this.ShowPropertyDialogCheckBox.AutoSize = true;
            this.ShowPropertyDialogCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ShowPropertyDialogCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShowPropertyDialogCheckBox.Location = new System.Drawing.Point(569, 4);
            this.ShowPropertyDialogCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.ShowPropertyDialogCheckBox.Name = "ShowPropertyDialogCheckBox";
            this.ShowPropertyDialogCheckBox.Size = new System.Drawing.Size(166, 25);
            this.ShowPropertyDialogCheckBox.TabIndex = 3;
            this.ShowPropertyDialogCheckBox.Text = "Show Property Dialog";
            this.ShowPropertyDialogCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ShowPropertyDialogCheckBox.ThreeState = true;
            this.ShowPropertyDialogCheckBox.UseVisualStyleBackColor = true;
            this.ShowPropertyDialogCheckBox.CheckStateChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(214, 4);
            this.label6.Margin = new System.Windows.Forms.Padding(6, 4, 0, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 21);
            this.label6.TabIndex = 14;
            this.label6.Text = "Silo:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Row2TableLayoutPanel
            // 
            this.Row2TableLayoutPanel.AutoSize = true;
            this.Row2TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Row2TableLayoutPanel.ColumnCount = 7;
            this.Row2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Row2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.Row2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Row2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.Row2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.Row2TableLayoutPanel.Controls.Add(this.AllowChoiceFromSetCheckBox, 2, 0);
            this.Row2TableLayoutPanel.Controls.Add(this.TtypeSearchButton, 1, 0);
            this.Row2TableLayoutPanel.Controls.Add(this.TtypeComboBox, 0, 0);
            this.Row2TableLayoutPanel.Controls.Add(this.label25, 3, 0);
            this.Row2TableLayoutPanel.Controls.Add(this.CategoryComboBox, 4, 0);
            this.Row2TableLayoutPanel.Controls.Add(this.CategorySearchAddButton, 5, 0);
            this.Row2TableLayoutPanel.Controls.Add(this.CategorySortButton, 6, 0);
            this.Row2TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Row2TableLayoutPanel.Location = new System.Drawing.Point(80, 33);
            this.Row2TableLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 0, 0, 4);
            this.Row2TableLayoutPanel.Name = "Row2TableLayoutPanel";
            this.Row2TableLayoutPanel.RowCount = 1;
            this.Row2TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.Row2TableLayoutPanel.Size = new System.Drawing.Size(737, 31);
            this.Row2TableLayoutPanel.TabIndex = 16;
            // 
            // AllowChoiceFromSetCheckBox
            // 
            this.AllowChoiceFromSetCheckBox.AutoSize = true;
            this.AllowChoiceFromSetCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.AllowChoiceFromSetCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AllowChoiceFromSetCheckBox.Location = new System.Drawing.Point(236, 4);
            this.AllowChoiceFromSetCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.AllowChoiceFromSetCheckBox.Name = "AllowChoiceFromSetCheckBox";
            this.AllowChoiceFromSetCheckBox.Size = new System.Drawing.Size(134, 27);
            this.AllowChoiceFromSetCheckBox.TabIndex = 2;
            this.AllowChoiceFromSetCheckBox.Text = "Allow Set Choice";
            this.AllowChoiceFromSetCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.AllowChoiceFromSetCheckBox.ThreeState = true;
            this.AllowChoiceFromSetCheckBox.UseVisualStyleBackColor = true;
            this.AllowChoiceFromSetCheckBox.CheckStateChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // TtypeSearchButton
            // 
            this.TtypeSearchButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TtypeSearchButton.Image = global::WelsaRix.Properties.Resources.Search;
            this.TtypeSearchButton.Location = new System.Drawing.Point(204, 0);
            this.TtypeSearchButton.Margin = new System.Windows.Forms.Padding(2, 0, 0, 2);
            this.TtypeSearchButton.Name = "TtypeSearchButton";
            this.TtypeSearchButton.Size = new System.Drawing.Size(28, 29);
            this.TtypeSearchButton.TabIndex = 1;
            this.TtypeSearchButton.UseVisualStyleBackColor = true;
            this.TtypeSearchButton.Click += new System.EventHandler(this.TtypeSearchButton_Click);
            // 
            // TtypeComboBox
            // 
            this.TtypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TtypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TtypeComboBox.FormattingEnabled = true;
            this.TtypeComboBox.Location = new System.Drawing.Point(0, 2);
            this.TtypeComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 4);
            this.TtypeComboBox.Name = "TtypeComboBox";
            this.TtypeComboBox.Size = new System.Drawing.Size(202, 24);
            this.TtypeComboBox.TabIndex = 0;
            this.TtypeComboBox.SelectedIndexChanged += new System.EventHandler(this.TtypeComboBoxSelectionChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label25.Location = new System.Drawing.Point(380, 4);
            this.label25.Margin = new System.Windows.Forms.Padding(6, 4, 0, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(69, 27);
            this.label25.TabIndex = 3;
            this.label25.Text = "Category:";
            this.label25.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CategoryComboBox
            // 
            this.CategoryComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CategoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategoryComboBox.FormattingEnabled = true;
            this.CategoryComboBox.Location = new System.Drawing.Point(449, 2);
            this.CategoryComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 4);
            this.CategoryComboBox.Name = "CategoryComboBox";
            this.CategoryComboBox.Size = new System.Drawing.Size(202, 24);
            this.CategoryComboBox.TabIndex = 4;
            this.CategoryComboBox.SelectedIndexChanged += new System.EventHandler(this.CategoryComboBox_SelectedIndexChanged);
            // 
            // CategorySearchAddButton
            // 
            this.CategorySearchAddButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CategorySearchAddButton.Image = global::WelsaRix.Properties.Resources.SearchPlus;
            this.CategorySearchAddButton.Location = new System.Drawing.Point(653, 0);
            this.CategorySearchAddButton.Margin = new System.Windows.Forms.Padding(2, 0, 0, 2);
            this.CategorySearchAddButton.Name = "CategorySearchAddButton";
            this.CategorySearchAddButton.Size = new System.Drawing.Size(28, 29);
            this.CategorySearchAddButton.TabIndex = 5;
            this.CategorySearchAddButton.UseVisualStyleBackColor = true;
            this.CategorySearchAddButton.Click += new System.EventHandler(this.CategorySearchAddButton_Click);
            // 
            // CategorySortButton
            // 
            this.CategorySortButton.AutoSize = true;
            this.CategorySortButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CategorySortButton.Location = new System.Drawing.Point(681, 0);
            this.CategorySortButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.CategorySortButton.Name = "CategorySortButton";
            this.CategorySortButton.Size = new System.Drawing.Size(56, 29);
            this.CategorySortButton.TabIndex = 6;
            this.CategorySortButton.Text = "Sort...";
            this.CategorySortButton.UseVisualStyleBackColor = true;
            this.CategorySortButton.Click += new System.EventHandler(this.CategorySortButton_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label18.Location = new System.Drawing.Point(0, 37);
            this.label18.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(78, 27);
            this.label18.TabIndex = 2;
            this.label18.Text = "ttype:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Row3TableLayoutPanel
            // 
            this.Row3TableLayoutPanel.AutoSize = true;
            this.Row3TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Row3TableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(121)))), ((int)(((byte)(90)))));
            this.Row3TableLayoutPanel.ColumnCount = 8;
            this.ControlsTableLayoutPanel.SetColumnSpan(this.Row3TableLayoutPanel, 2);
            this.Row3TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row3TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Row3TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row3TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Row3TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row3TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row3TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row3TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Row3TableLayoutPanel.Controls.Add(this.PriceButton, 6, 0);
            this.Row3TableLayoutPanel.Controls.Add(this.DuplicateButton, 5, 0);
            this.Row3TableLayoutPanel.Controls.Add(this.UpdateSelectedButton, 0, 0);
            this.Row3TableLayoutPanel.Controls.Add(this.MakeLeftAndRightButton, 4, 0);
            this.Row3TableLayoutPanel.Controls.Add(this.PreviewProposedChangeButton, 7, 0);
            this.Row3TableLayoutPanel.Controls.Add(this.RestoreOriginalButton, 2, 0);
            this.Row3TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Row3TableLayoutPanel.Location = new System.Drawing.Point(0, 68);
            this.Row3TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.Row3TableLayoutPanel.Name = "Row3TableLayoutPanel";
            this.Row3TableLayoutPanel.RowCount = 1;
            this.Row3TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.Row3TableLayoutPanel.Size = new System.Drawing.Size(817, 31);
            this.Row3TableLayoutPanel.TabIndex = 39;
            // 
            // PriceButton
            // 
            this.PriceButton.AutoSize = true;
            this.PriceButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.PriceButton.CausesValidation = false;
            this.PriceButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PriceButton.Location = new System.Drawing.Point(562, 2);
            this.PriceButton.Margin = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.PriceButton.Name = "PriceButton";
            this.PriceButton.Size = new System.Drawing.Size(62, 27);
            this.PriceButton.TabIndex = 5;
            this.PriceButton.Text = "Price...";
            this.PriceButton.UseVisualStyleBackColor = true;
            this.PriceButton.Click += new System.EventHandler(this.PriceButton_Click);
            // 
            // DuplicateButton
            // 
            this.DuplicateButton.AutoSize = true;
            this.DuplicateButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.DuplicateButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DuplicateButton.Location = new System.Drawing.Point(465, 2);
            this.DuplicateButton.Margin = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.DuplicateButton.Name = "DuplicateButton";
            this.DuplicateButton.Size = new System.Drawing.Size(89, 27);
            this.DuplicateButton.TabIndex = 2;
            this.DuplicateButton.Text = "Duplicate...";
            this.DuplicateButton.UseVisualStyleBackColor = true;
            this.DuplicateButton.Click += new System.EventHandler(this.DuplicateButton_Click);
            // 
            // UpdateSelectedButton
            // 
            this.UpdateSelectedButton.AutoSize = true;
            this.UpdateSelectedButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UpdateSelectedButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UpdateSelectedButton.Enabled = false;
            this.UpdateSelectedButton.Location = new System.Drawing.Point(0, 2);
            this.UpdateSelectedButton.Margin = new System.Windows.Forms.Padding(0, 2, 6, 2);
            this.UpdateSelectedButton.Name = "UpdateSelectedButton";
            this.UpdateSelectedButton.Size = new System.Drawing.Size(126, 27);
            this.UpdateSelectedButton.TabIndex = 0;
            this.UpdateSelectedButton.Text = "Update Selected!";
            this.UpdateSelectedButton.UseVisualStyleBackColor = true;
            this.UpdateSelectedButton.Click += new System.EventHandler(this.UpdateSelectedButton_Click);
            // 
            // MakeLeftAndRightButton
            // 
            this.MakeLeftAndRightButton.AutoSize = true;
            this.MakeLeftAndRightButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.MakeLeftAndRightButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MakeLeftAndRightButton.Enabled = false;
            this.MakeLeftAndRightButton.Location = new System.Drawing.Point(315, 2);
            this.MakeLeftAndRightButton.Margin = new System.Windows.Forms.Padding(6, 2, 0, 2);
            this.MakeLeftAndRightButton.Name = "MakeLeftAndRightButton";
            this.MakeLeftAndRightButton.Size = new System.Drawing.Size(142, 27);
            this.MakeLeftAndRightButton.TabIndex = 1;
            this.MakeLeftAndRightButton.Text = "Make Left && Right...";
            this.MakeLeftAndRightButton.UseVisualStyleBackColor = true;
            this.MakeLeftAndRightButton.Click += new System.EventHandler(this.MakeLeftAndRightButton_Click);
            // 
            // PreviewProposedChangeButton
            // 
            this.PreviewProposedChangeButton.AutoSize = true;
            this.PreviewProposedChangeButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.PreviewProposedChangeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PreviewProposedChangeButton.Enabled = false;
            this.PreviewProposedChangeButton.Location = new System.Drawing.Point(632, 2);
            this.PreviewProposedChangeButton.Margin = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.PreviewProposedChangeButton.Name = "PreviewProposedChangeButton";
            this.PreviewProposedChangeButton.Size = new System.Drawing.Size(185, 27);
            this.PreviewProposedChangeButton.TabIndex = 3;
            this.PreviewProposedChangeButton.Text = "Preview Proposed Change";
            this.PreviewProposedChangeButton.UseVisualStyleBackColor = true;
            this.PreviewProposedChangeButton.Click += new System.EventHandler(this.PreviewProposedChangeButton_Click);
            // 
            // RestoreOriginalButton
            // 
            this.RestoreOriginalButton.AutoSize = true;
            this.RestoreOriginalButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RestoreOriginalButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RestoreOriginalButton.Location = new System.Drawing.Point(160, 2);
            this.RestoreOriginalButton.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.RestoreOriginalButton.Name = "RestoreOriginalButton";
            this.RestoreOriginalButton.Size = new System.Drawing.Size(121, 27);
            this.RestoreOriginalButton.TabIndex = 4;
            this.RestoreOriginalButton.Text = "Restore Original";
            this.RestoreOriginalButton.UseVisualStyleBackColor = true;
            this.RestoreOriginalButton.Click += new System.EventHandler(this.RestoreOriginalButton_Click);
            // 
            // AttachmentsAndDragDropTableLayoutPanel
            // 
            this.AttachmentsAndDragDropTableLayoutPanel.AutoSize = true;
            this.AttachmentsAndDragDropTableLayoutPanel.ColumnCount = 4;
            this.ControlsTableLayoutPanel.SetColumnSpan(this.AttachmentsAndDragDropTableLayoutPanel, 2);
            this.AttachmentsAndDragDropTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentsAndDragDropTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.AttachmentsAndDragDropTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentsAndDragDropTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.AttachmentsAndDragDropTableLayoutPanel.Controls.Add(this.DragDropComboBox, 3, 0);
            this.AttachmentsAndDragDropTableLayoutPanel.Controls.Add(this.label23, 0, 0);
            this.AttachmentsAndDragDropTableLayoutPanel.Controls.Add(this.label9, 2, 0);
            this.AttachmentsAndDragDropTableLayoutPanel.Controls.Add(this.AttachmentsComboBox, 1, 0);
            this.AttachmentsAndDragDropTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AttachmentsAndDragDropTableLayoutPanel.Location = new System.Drawing.Point(0, 287);
            this.AttachmentsAndDragDropTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.AttachmentsAndDragDropTableLayoutPanel.Name = "AttachmentsAndDragDropTableLayoutPanel";
            this.AttachmentsAndDragDropTableLayoutPanel.RowCount = 1;
            this.AttachmentsAndDragDropTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.AttachmentsAndDragDropTableLayoutPanel.Size = new System.Drawing.Size(817, 26);
            this.AttachmentsAndDragDropTableLayoutPanel.TabIndex = 46;
            // 
            // DragDropComboBox
            // 
            this.DragDropComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DragDropComboBox.FormattingEnabled = true;
            this.DragDropComboBox.Location = new System.Drawing.Point(492, 2);
            this.DragDropComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.DragDropComboBox.Name = "DragDropComboBox";
            this.DragDropComboBox.Size = new System.Drawing.Size(325, 24);
            this.DragDropComboBox.TabIndex = 48;
            this.DragDropComboBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label23.Location = new System.Drawing.Point(0, 4);
            this.label23.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(90, 22);
            this.label23.TabIndex = 31;
            this.label23.Text = "Attachments:";
            this.label23.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(418, 4);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(74, 22);
            this.label9.TabIndex = 32;
            this.label9.Text = "DragDrop:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // AttachmentsComboBox
            // 
            this.AttachmentsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AttachmentsComboBox.FormattingEnabled = true;
            this.AttachmentsComboBox.Location = new System.Drawing.Point(90, 2);
            this.AttachmentsComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.AttachmentsComboBox.Name = "AttachmentsComboBox";
            this.AttachmentsComboBox.Size = new System.Drawing.Size(324, 24);
            this.AttachmentsComboBox.TabIndex = 30;
            this.AttachmentsComboBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // PlanAnd3DTableLayoutPanel
            // 
            this.PlanAnd3DTableLayoutPanel.AutoSize = true;
            this.PlanAnd3DTableLayoutPanel.ColumnCount = 4;
            this.ControlsTableLayoutPanel.SetColumnSpan(this.PlanAnd3DTableLayoutPanel, 2);
            this.PlanAnd3DTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.PlanAnd3DTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.PlanAnd3DTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.PlanAnd3DTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.PlanAnd3DTableLayoutPanel.Controls.Add(this.label7, 0, 0);
            this.PlanAnd3DTableLayoutPanel.Controls.Add(this.PlanComboBox, 1, 0);
            this.PlanAnd3DTableLayoutPanel.Controls.Add(this.label22, 2, 0);
            this.PlanAnd3DTableLayoutPanel.Controls.Add(this.ThreeDComboBox, 3, 0);
            this.PlanAnd3DTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PlanAnd3DTableLayoutPanel.Location = new System.Drawing.Point(0, 257);
            this.PlanAnd3DTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.PlanAnd3DTableLayoutPanel.Name = "PlanAnd3DTableLayoutPanel";
            this.PlanAnd3DTableLayoutPanel.RowCount = 1;
            this.PlanAnd3DTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PlanAnd3DTableLayoutPanel.Size = new System.Drawing.Size(817, 26);
            this.PlanAnd3DTableLayoutPanel.TabIndex = 47;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(0, 4);
            this.label7.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 22);
            this.label7.TabIndex = 27;
            this.label7.Text = "Plan:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PlanComboBox
            // 
            this.PlanComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PlanComboBox.FormattingEnabled = true;
            this.PlanComboBox.Location = new System.Drawing.Point(40, 2);
            this.PlanComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.PlanComboBox.Name = "PlanComboBox";
            this.PlanComboBox.Size = new System.Drawing.Size(371, 24);
            this.PlanComboBox.TabIndex = 26;
            this.PlanComboBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label22.Location = new System.Drawing.Point(415, 4);
            this.label22.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(30, 22);
            this.label22.TabIndex = 29;
            this.label22.Text = "3D:";
            this.label22.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ThreeDComboBox
            // 
            this.ThreeDComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ThreeDComboBox.FormattingEnabled = true;
            this.ThreeDComboBox.Location = new System.Drawing.Point(445, 2);
            this.ThreeDComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.ThreeDComboBox.Name = "ThreeDComboBox";
            this.ThreeDComboBox.Size = new System.Drawing.Size(372, 24);
            this.ThreeDComboBox.TabIndex = 28;
            this.ThreeDComboBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label17.Location = new System.Drawing.Point(0, 103);
            this.label17.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(78, 22);
            this.label17.TabIndex = 18;
            this.label17.Text = "Title:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TitleComboBox
            // 
            this.TitleComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TitleComboBox.FormattingEnabled = true;
            this.TitleComboBox.Location = new System.Drawing.Point(78, 101);
            this.TitleComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 4);
            this.TitleComboBox.Name = "TitleComboBox";
            this.TitleComboBox.Size = new System.Drawing.Size(739, 24);
            this.TitleComboBox.TabIndex = 1;
            this.TitleComboBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // DimensionsTableLayoutPanel
            // 
            this.DimensionsTableLayoutPanel.AutoSize = true;
            this.DimensionsTableLayoutPanel.ColumnCount = 18;
            this.ControlsTableLayoutPanel.SetColumnSpan(this.DimensionsTableLayoutPanel, 2);
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.DimensionsTableLayoutPanel.Controls.Add(this.HeightHiddenPictureBox, 15, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.HeightMustHaveValuePictureBox, 14, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.HeightLockedPictureBox, 13, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.DepthHiddenPictureBox, 9, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.DepthMustHaveValuePictureBox, 8, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.DepthLockedPictureBox, 7, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.WidthHiddenPictureBox, 3, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.WidthMustHaveValuePictureBox, 2, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.WidthComboBox, 5, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.label11, 16, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.WidthLevelLabel, 0, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.DepthComboBox, 11, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.label10, 10, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.HeightComboBox, 17, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.label8, 4, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.DepthLevelLabel, 6, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.HeightLevelLabel, 12, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.WidthLockedPictureBox, 1, 0);
            this.DimensionsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DimensionsTableLayoutPanel.Location = new System.Drawing.Point(0, 129);
            this.DimensionsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.DimensionsTableLayoutPanel.Name = "DimensionsTableLayoutPanel";
            this.DimensionsTableLayoutPanel.RowCount = 1;
            this.DimensionsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.DimensionsTableLayoutPanel.Size = new System.Drawing.Size(817, 28);
            this.DimensionsTableLayoutPanel.TabIndex = 10;
            // 
            // HeightHiddenPictureBox
            // 
            this.HeightHiddenPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeightHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.HeightHiddenPictureBox.Location = new System.Drawing.Point(595, 0);
            this.HeightHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.HeightHiddenPictureBox.Name = "HeightHiddenPictureBox";
            this.HeightHiddenPictureBox.Size = new System.Drawing.Size(17, 28);
            this.HeightHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.HeightHiddenPictureBox.TabIndex = 72;
            this.HeightHiddenPictureBox.TabStop = false;
            this.HeightHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // HeightMustHaveValuePictureBox
            // 
            this.HeightMustHaveValuePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeightMustHaveValuePictureBox.Image = global::WelsaRix.Properties.Resources.ValueMixedNecessity;
            this.HeightMustHaveValuePictureBox.Location = new System.Drawing.Point(578, 0);
            this.HeightMustHaveValuePictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.HeightMustHaveValuePictureBox.Name = "HeightMustHaveValuePictureBox";
            this.HeightMustHaveValuePictureBox.Size = new System.Drawing.Size(17, 28);
            this.HeightMustHaveValuePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.HeightMustHaveValuePictureBox.TabIndex = 71;
            this.HeightMustHaveValuePictureBox.TabStop = false;
            this.HeightMustHaveValuePictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // HeightLockedPictureBox
            // 
            this.HeightLockedPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeightLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.HeightLockedPictureBox.Location = new System.Drawing.Point(561, 0);
            this.HeightLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.HeightLockedPictureBox.Name = "HeightLockedPictureBox";
            this.HeightLockedPictureBox.Size = new System.Drawing.Size(17, 28);
            this.HeightLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.HeightLockedPictureBox.TabIndex = 70;
            this.HeightLockedPictureBox.TabStop = false;
            this.HeightLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // DepthHiddenPictureBox
            // 
            this.DepthHiddenPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DepthHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.DepthHiddenPictureBox.Location = new System.Drawing.Point(322, 0);
            this.DepthHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.DepthHiddenPictureBox.Name = "DepthHiddenPictureBox";
            this.DepthHiddenPictureBox.Size = new System.Drawing.Size(17, 28);
            this.DepthHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.DepthHiddenPictureBox.TabIndex = 69;
            this.DepthHiddenPictureBox.TabStop = false;
            this.DepthHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // DepthMustHaveValuePictureBox
            // 
            this.DepthMustHaveValuePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DepthMustHaveValuePictureBox.Image = global::WelsaRix.Properties.Resources.ValueMixedNecessity;
            this.DepthMustHaveValuePictureBox.Location = new System.Drawing.Point(305, 0);
            this.DepthMustHaveValuePictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.DepthMustHaveValuePictureBox.Name = "DepthMustHaveValuePictureBox";
            this.DepthMustHaveValuePictureBox.Size = new System.Drawing.Size(17, 28);
            this.DepthMustHaveValuePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.DepthMustHaveValuePictureBox.TabIndex = 68;
            this.DepthMustHaveValuePictureBox.TabStop = false;
            this.DepthMustHaveValuePictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // DepthLockedPictureBox
            // 
            this.DepthLockedPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DepthLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.DepthLockedPictureBox.Location = new System.Drawing.Point(288, 0);
            this.DepthLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.DepthLockedPictureBox.Name = "DepthLockedPictureBox";
            this.DepthLockedPictureBox.Size = new System.Drawing.Size(17, 28);
            this.DepthLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.DepthLockedPictureBox.TabIndex = 67;
            this.DepthLockedPictureBox.TabStop = false;
            this.DepthLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // WidthHiddenPictureBox
            // 
            this.WidthHiddenPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WidthHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.WidthHiddenPictureBox.Location = new System.Drawing.Point(50, 0);
            this.WidthHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.WidthHiddenPictureBox.Name = "WidthHiddenPictureBox";
            this.WidthHiddenPictureBox.Size = new System.Drawing.Size(17, 28);
            this.WidthHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.WidthHiddenPictureBox.TabIndex = 66;
            this.WidthHiddenPictureBox.TabStop = false;
            this.WidthHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // WidthMustHaveValuePictureBox
            // 
            this.WidthMustHaveValuePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WidthMustHaveValuePictureBox.Image = global::WelsaRix.Properties.Resources.ValueMixedNecessity;
            this.WidthMustHaveValuePictureBox.Location = new System.Drawing.Point(33, 0);
            this.WidthMustHaveValuePictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.WidthMustHaveValuePictureBox.Name = "WidthMustHaveValuePictureBox";
            this.WidthMustHaveValuePictureBox.Size = new System.Drawing.Size(17, 28);
            this.WidthMustHaveValuePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.WidthMustHaveValuePictureBox.TabIndex = 65;
            this.WidthMustHaveValuePictureBox.TabStop = false;
            this.WidthMustHaveValuePictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // WidthComboBox
            // 
            this.WidthComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WidthComboBox.FormattingEnabled = true;
            this.WidthComboBox.Location = new System.Drawing.Point(119, 2);
            this.WidthComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.WidthComboBox.Name = "WidthComboBox";
            this.WidthComboBox.Size = new System.Drawing.Size(149, 24);
            this.WidthComboBox.TabIndex = 3;
            this.WidthComboBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(612, 4);
            this.label11.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 24);
            this.label11.TabIndex = 44;
            this.label11.Text = "Height:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // WidthLevelLabel
            // 
            this.WidthLevelLabel.AutoSize = true;
            this.WidthLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WidthLevelLabel.Location = new System.Drawing.Point(0, 0);
            this.WidthLevelLabel.Margin = new System.Windows.Forms.Padding(0);
            this.WidthLevelLabel.Name = "WidthLevelLabel";
            this.WidthLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.WidthLevelLabel.TabIndex = 2;
            this.WidthLevelLabel.Text = "0";
            this.WidthLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.WidthLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // DepthComboBox
            // 
            this.DepthComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DepthComboBox.FormattingEnabled = true;
            this.DepthComboBox.Location = new System.Drawing.Point(392, 2);
            this.DepthComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.DepthComboBox.Name = "DepthComboBox";
            this.DepthComboBox.Size = new System.Drawing.Size(149, 24);
            this.DepthComboBox.TabIndex = 41;
            this.DepthComboBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(339, 4);
            this.label10.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 24);
            this.label10.TabIndex = 42;
            this.label10.Text = "Depth:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // HeightComboBox
            // 
            this.HeightComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HeightComboBox.FormattingEnabled = true;
            this.HeightComboBox.Location = new System.Drawing.Point(668, 2);
            this.HeightComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.HeightComboBox.Name = "HeightComboBox";
            this.HeightComboBox.Size = new System.Drawing.Size(149, 24);
            this.HeightComboBox.TabIndex = 43;
            this.HeightComboBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point(67, 4);
            this.label8.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(52, 24);
            this.label8.TabIndex = 40;
            this.label8.Text = "Width:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DepthLevelLabel
            // 
            this.DepthLevelLabel.AutoSize = true;
            this.DepthLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DepthLevelLabel.Location = new System.Drawing.Point(272, 0);
            this.DepthLevelLabel.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.DepthLevelLabel.Name = "DepthLevelLabel";
            this.DepthLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.DepthLevelLabel.TabIndex = 56;
            this.DepthLevelLabel.Text = "0";
            this.DepthLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.DepthLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // HeightLevelLabel
            // 
            this.HeightLevelLabel.AutoSize = true;
            this.HeightLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeightLevelLabel.Location = new System.Drawing.Point(545, 0);
            this.HeightLevelLabel.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.HeightLevelLabel.Name = "HeightLevelLabel";
            this.HeightLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.HeightLevelLabel.TabIndex = 57;
            this.HeightLevelLabel.Text = "0";
            this.HeightLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.HeightLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // WidthLockedPictureBox
            // 
            this.WidthLockedPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WidthLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.WidthLockedPictureBox.Location = new System.Drawing.Point(16, 0);
            this.WidthLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.WidthLockedPictureBox.Name = "WidthLockedPictureBox";
            this.WidthLockedPictureBox.Size = new System.Drawing.Size(17, 28);
            this.WidthLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.WidthLockedPictureBox.TabIndex = 64;
            this.WidthLockedPictureBox.TabStop = false;
            this.WidthLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // AttachmentBooleansTableLayoutPanel
            // 
            this.AttachmentBooleansTableLayoutPanel.AutoSize = true;
            this.AttachmentBooleansTableLayoutPanel.ColumnCount = 20;
            this.ControlsTableLayoutPanel.SetColumnSpan(this.AttachmentBooleansTableLayoutPanel, 2);
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AttachmentBooleansTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.CorniceHiddenPictureBox, 17, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.CorniceLockedPictureBox, 16, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.PelmetHiddenPictureBox, 12, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.PelmetLockedPictureBox, 11, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.WorktopHiddenPictureBox, 7, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.WorktopLockedPictureBox, 6, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.WorktopLevelLabel, 5, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.label16, 3, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.PelmetComboBox, 14, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.PlinthLevelLabel, 0, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.WorktopComboBox, 9, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.PlinthComboBox, 4, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.label19, 8, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.label20, 13, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.label21, 18, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.CorniceComboBox, 19, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.PelmetLevelLabel, 10, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.CorniceLevelLabel, 15, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.PlinthHiddenPictureBox, 2, 0);
            this.AttachmentBooleansTableLayoutPanel.Controls.Add(this.PlinthLockedPictureBox, 1, 0);
            this.AttachmentBooleansTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AttachmentBooleansTableLayoutPanel.Location = new System.Drawing.Point(0, 161);
            this.AttachmentBooleansTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.AttachmentBooleansTableLayoutPanel.Name = "AttachmentBooleansTableLayoutPanel";
            this.AttachmentBooleansTableLayoutPanel.RowCount = 1;
            this.AttachmentBooleansTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.AttachmentBooleansTableLayoutPanel.Size = new System.Drawing.Size(817, 28);
            this.AttachmentBooleansTableLayoutPanel.TabIndex = 48;
            // 
            // CorniceHiddenPictureBox
            // 
            this.CorniceHiddenPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CorniceHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.CorniceHiddenPictureBox.Location = new System.Drawing.Point(644, 0);
            this.CorniceHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.CorniceHiddenPictureBox.Name = "CorniceHiddenPictureBox";
            this.CorniceHiddenPictureBox.Size = new System.Drawing.Size(17, 28);
            this.CorniceHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.CorniceHiddenPictureBox.TabIndex = 86;
            this.CorniceHiddenPictureBox.TabStop = false;
            this.CorniceHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // CorniceLockedPictureBox
            // 
            this.CorniceLockedPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CorniceLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.CorniceLockedPictureBox.Location = new System.Drawing.Point(627, 0);
            this.CorniceLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.CorniceLockedPictureBox.Name = "CorniceLockedPictureBox";
            this.CorniceLockedPictureBox.Size = new System.Drawing.Size(17, 28);
            this.CorniceLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.CorniceLockedPictureBox.TabIndex = 85;
            this.CorniceLockedPictureBox.TabStop = false;
            this.CorniceLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // PelmetHiddenPictureBox
            // 
            this.PelmetHiddenPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PelmetHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.PelmetHiddenPictureBox.Location = new System.Drawing.Point(441, 0);
            this.PelmetHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.PelmetHiddenPictureBox.Name = "PelmetHiddenPictureBox";
            this.PelmetHiddenPictureBox.Size = new System.Drawing.Size(17, 28);
            this.PelmetHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PelmetHiddenPictureBox.TabIndex = 84;
            this.PelmetHiddenPictureBox.TabStop = false;
            this.PelmetHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // PelmetLockedPictureBox
            // 
            this.PelmetLockedPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PelmetLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.PelmetLockedPictureBox.Location = new System.Drawing.Point(424, 0);
            this.PelmetLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.PelmetLockedPictureBox.Name = "PelmetLockedPictureBox";
            this.PelmetLockedPictureBox.Size = new System.Drawing.Size(17, 28);
            this.PelmetLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PelmetLockedPictureBox.TabIndex = 83;
            this.PelmetLockedPictureBox.TabStop = false;
            this.PelmetLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // WorktopHiddenPictureBox
            // 
            this.WorktopHiddenPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WorktopHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.WorktopHiddenPictureBox.Location = new System.Drawing.Point(228, 0);
            this.WorktopHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.WorktopHiddenPictureBox.Name = "WorktopHiddenPictureBox";
            this.WorktopHiddenPictureBox.Size = new System.Drawing.Size(17, 28);
            this.WorktopHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.WorktopHiddenPictureBox.TabIndex = 82;
            this.WorktopHiddenPictureBox.TabStop = false;
            this.WorktopHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // WorktopLockedPictureBox
            // 
            this.WorktopLockedPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WorktopLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.WorktopLockedPictureBox.Location = new System.Drawing.Point(211, 0);
            this.WorktopLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.WorktopLockedPictureBox.Name = "WorktopLockedPictureBox";
            this.WorktopLockedPictureBox.Size = new System.Drawing.Size(17, 28);
            this.WorktopLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.WorktopLockedPictureBox.TabIndex = 81;
            this.WorktopLockedPictureBox.TabStop = false;
            this.WorktopLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // WorktopLevelLabel
            // 
            this.WorktopLevelLabel.AutoSize = true;
            this.WorktopLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WorktopLevelLabel.Location = new System.Drawing.Point(195, 0);
            this.WorktopLevelLabel.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.WorktopLevelLabel.Name = "WorktopLevelLabel";
            this.WorktopLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.WorktopLevelLabel.TabIndex = 55;
            this.WorktopLevelLabel.Text = "0";
            this.WorktopLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.WorktopLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label16.Location = new System.Drawing.Point(50, 4);
            this.label16.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(47, 24);
            this.label16.TabIndex = 49;
            this.label16.Text = "Plinth:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PelmetComboBox
            // 
            this.PelmetComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PelmetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PelmetComboBox.FormattingEnabled = true;
            this.PelmetComboBox.Location = new System.Drawing.Point(513, 2);
            this.PelmetComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.PelmetComboBox.Name = "PelmetComboBox";
            this.PelmetComboBox.Size = new System.Drawing.Size(94, 24);
            this.PelmetComboBox.TabIndex = 48;
            this.PelmetComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // PlinthLevelLabel
            // 
            this.PlinthLevelLabel.AutoSize = true;
            this.PlinthLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PlinthLevelLabel.Location = new System.Drawing.Point(0, 0);
            this.PlinthLevelLabel.Margin = new System.Windows.Forms.Padding(0);
            this.PlinthLevelLabel.Name = "PlinthLevelLabel";
            this.PlinthLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.PlinthLevelLabel.TabIndex = 54;
            this.PlinthLevelLabel.Text = "0";
            this.PlinthLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PlinthLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // WorktopComboBox
            // 
            this.WorktopComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WorktopComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WorktopComboBox.FormattingEnabled = true;
            this.WorktopComboBox.Location = new System.Drawing.Point(310, 2);
            this.WorktopComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.WorktopComboBox.Name = "WorktopComboBox";
            this.WorktopComboBox.Size = new System.Drawing.Size(94, 24);
            this.WorktopComboBox.TabIndex = 47;
            this.WorktopComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // PlinthComboBox
            // 
            this.PlinthComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PlinthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PlinthComboBox.FormattingEnabled = true;
            this.PlinthComboBox.Location = new System.Drawing.Point(97, 2);
            this.PlinthComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.PlinthComboBox.Name = "PlinthComboBox";
            this.PlinthComboBox.Size = new System.Drawing.Size(94, 24);
            this.PlinthComboBox.TabIndex = 46;
            this.PlinthComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label19.Location = new System.Drawing.Point(245, 4);
            this.label19.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(65, 24);
            this.label19.TabIndex = 42;
            this.label19.Text = "Worktop:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label20.Location = new System.Drawing.Point(458, 4);
            this.label20.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(55, 24);
            this.label20.TabIndex = 43;
            this.label20.Text = "Pelmet:";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label21.Location = new System.Drawing.Point(661, 4);
            this.label21.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(60, 24);
            this.label21.TabIndex = 44;
            this.label21.Text = "Cornice:";
            this.label21.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CorniceComboBox
            // 
            this.CorniceComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CorniceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CorniceComboBox.FormattingEnabled = true;
            this.CorniceComboBox.Location = new System.Drawing.Point(721, 2);
            this.CorniceComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.CorniceComboBox.Name = "CorniceComboBox";
            this.CorniceComboBox.Size = new System.Drawing.Size(96, 24);
            this.CorniceComboBox.TabIndex = 45;
            this.CorniceComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // PelmetLevelLabel
            // 
            this.PelmetLevelLabel.AutoSize = true;
            this.PelmetLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PelmetLevelLabel.Location = new System.Drawing.Point(408, 0);
            this.PelmetLevelLabel.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.PelmetLevelLabel.Name = "PelmetLevelLabel";
            this.PelmetLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.PelmetLevelLabel.TabIndex = 56;
            this.PelmetLevelLabel.Text = "0";
            this.PelmetLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PelmetLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // CorniceLevelLabel
            // 
            this.CorniceLevelLabel.AutoSize = true;
            this.CorniceLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CorniceLevelLabel.Location = new System.Drawing.Point(611, 0);
            this.CorniceLevelLabel.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.CorniceLevelLabel.Name = "CorniceLevelLabel";
            this.CorniceLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.CorniceLevelLabel.TabIndex = 57;
            this.CorniceLevelLabel.Text = "0";
            this.CorniceLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CorniceLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // PlinthHiddenPictureBox
            // 
            this.PlinthHiddenPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PlinthHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.PlinthHiddenPictureBox.Location = new System.Drawing.Point(33, 0);
            this.PlinthHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.PlinthHiddenPictureBox.Name = "PlinthHiddenPictureBox";
            this.PlinthHiddenPictureBox.Size = new System.Drawing.Size(17, 28);
            this.PlinthHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PlinthHiddenPictureBox.TabIndex = 66;
            this.PlinthHiddenPictureBox.TabStop = false;
            this.PlinthHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // PlinthLockedPictureBox
            // 
            this.PlinthLockedPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PlinthLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.PlinthLockedPictureBox.Location = new System.Drawing.Point(16, 0);
            this.PlinthLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.PlinthLockedPictureBox.Name = "PlinthLockedPictureBox";
            this.PlinthLockedPictureBox.Size = new System.Drawing.Size(17, 28);
            this.PlinthLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PlinthLockedPictureBox.TabIndex = 65;
            this.PlinthLockedPictureBox.TabStop = false;
            this.PlinthLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // DoorArrangementTableLayoutPanel
            // 
            this.DoorArrangementTableLayoutPanel.AutoSize = true;
            this.DoorArrangementTableLayoutPanel.ColumnCount = 13;
            this.ControlsTableLayoutPanel.SetColumnSpan(this.DoorArrangementTableLayoutPanel, 2);
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.71429F));
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.64285F));
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.32143F));
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.DoorArrangementTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.32143F));
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.SelectDoorArrangmentButton, 8, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.DoorArrangementIndexComboBox, 1, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.DoorLevelLabel, 2, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.DoorLockedPictureBox, 3, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.DoorMustHaveValuePictureBox, 4, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.DoorHiddenPictureBox, 5, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.DoorArrangementsComboBox, 6, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.DoorArrangementSearchButton, 7, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.label24, 9, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.DoorHingingComboBox, 10, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.label15, 11, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.DoorFrameComboBox, 12, 0);
            this.DoorArrangementTableLayoutPanel.Controls.Add(this.label2, 0, 0);
            this.DoorArrangementTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorArrangementTableLayoutPanel.Location = new System.Drawing.Point(0, 193);
            this.DoorArrangementTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.DoorArrangementTableLayoutPanel.Name = "DoorArrangementTableLayoutPanel";
            this.DoorArrangementTableLayoutPanel.RowCount = 1;
            this.DoorArrangementTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.DoorArrangementTableLayoutPanel.Size = new System.Drawing.Size(817, 28);
            this.DoorArrangementTableLayoutPanel.TabIndex = 2;
            // 
            // SelectDoorArrangmentButton
            // 
            this.SelectDoorArrangmentButton.Image = global::WelsaRix.Properties.Resources.Screwdriver;
            this.SelectDoorArrangmentButton.Location = new System.Drawing.Point(435, 0);
            this.SelectDoorArrangmentButton.Margin = new System.Windows.Forms.Padding(0);
            this.SelectDoorArrangmentButton.Name = "SelectDoorArrangmentButton";
            this.SelectDoorArrangmentButton.Size = new System.Drawing.Size(28, 28);
            this.SelectDoorArrangmentButton.TabIndex = 97;
            this.SelectDoorArrangmentButton.UseVisualStyleBackColor = true;
            this.SelectDoorArrangmentButton.Click += new System.EventHandler(this.SelectDoorArrangmentButton_Click);
            // 
            // DoorArrangementIndexComboBox
            // 
            this.DoorArrangementIndexComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorArrangementIndexComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DoorArrangementIndexComboBox.FormattingEnabled = true;
            this.DoorArrangementIndexComboBox.Location = new System.Drawing.Point(39, 2);
            this.DoorArrangementIndexComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.DoorArrangementIndexComboBox.Name = "DoorArrangementIndexComboBox";
            this.DoorArrangementIndexComboBox.Size = new System.Drawing.Size(58, 24);
            this.DoorArrangementIndexComboBox.TabIndex = 96;
            this.DoorArrangementIndexComboBox.SelectedIndexChanged += new System.EventHandler(this.DoorArrangementIndexComboBox_SelectedIndexChanged);
            // 
            // DoorLevelLabel
            // 
            this.DoorLevelLabel.AutoSize = true;
            this.DoorLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorLevelLabel.Location = new System.Drawing.Point(97, 0);
            this.DoorLevelLabel.Margin = new System.Windows.Forms.Padding(0);
            this.DoorLevelLabel.Name = "DoorLevelLabel";
            this.DoorLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.DoorLevelLabel.TabIndex = 65;
            this.DoorLevelLabel.Text = "0";
            this.DoorLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.DoorLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // DoorLockedPictureBox
            // 
            this.DoorLockedPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.DoorLockedPictureBox.Location = new System.Drawing.Point(113, 0);
            this.DoorLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.DoorLockedPictureBox.Name = "DoorLockedPictureBox";
            this.DoorLockedPictureBox.Size = new System.Drawing.Size(17, 28);
            this.DoorLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.DoorLockedPictureBox.TabIndex = 80;
            this.DoorLockedPictureBox.TabStop = false;
            this.DoorLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // DoorMustHaveValuePictureBox
            // 
            this.DoorMustHaveValuePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorMustHaveValuePictureBox.Image = global::WelsaRix.Properties.Resources.ValueMixedNecessity;
            this.DoorMustHaveValuePictureBox.Location = new System.Drawing.Point(130, 0);
            this.DoorMustHaveValuePictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.DoorMustHaveValuePictureBox.Name = "DoorMustHaveValuePictureBox";
            this.DoorMustHaveValuePictureBox.Size = new System.Drawing.Size(17, 28);
            this.DoorMustHaveValuePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.DoorMustHaveValuePictureBox.TabIndex = 79;
            this.DoorMustHaveValuePictureBox.TabStop = false;
            this.DoorMustHaveValuePictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // DoorHiddenPictureBox
            // 
            this.DoorHiddenPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.DoorHiddenPictureBox.Location = new System.Drawing.Point(147, 0);
            this.DoorHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.DoorHiddenPictureBox.Name = "DoorHiddenPictureBox";
            this.DoorHiddenPictureBox.Size = new System.Drawing.Size(17, 28);
            this.DoorHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.DoorHiddenPictureBox.TabIndex = 78;
            this.DoorHiddenPictureBox.TabStop = false;
            this.DoorHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // DoorArrangementsComboBox
            // 
            this.DoorArrangementsComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorArrangementsComboBox.FormattingEnabled = true;
            this.DoorArrangementsComboBox.Location = new System.Drawing.Point(164, 2);
            this.DoorArrangementsComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.DoorArrangementsComboBox.Name = "DoorArrangementsComboBox";
            this.DoorArrangementsComboBox.Size = new System.Drawing.Size(243, 24);
            this.DoorArrangementsComboBox.TabIndex = 8;
            this.DoorArrangementsComboBox.TextChanged += new System.EventHandler(this.DoorArrangementControlChangedNeedingUpdatePreview);
            // 
            // DoorArrangementSearchButton
            // 
            this.DoorArrangementSearchButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorArrangementSearchButton.Image = global::WelsaRix.Properties.Resources.Search;
            this.DoorArrangementSearchButton.Location = new System.Drawing.Point(407, 0);
            this.DoorArrangementSearchButton.Margin = new System.Windows.Forms.Padding(0);
            this.DoorArrangementSearchButton.Name = "DoorArrangementSearchButton";
            this.DoorArrangementSearchButton.Size = new System.Drawing.Size(28, 28);
            this.DoorArrangementSearchButton.TabIndex = 81;
            this.DoorArrangementSearchButton.UseVisualStyleBackColor = true;
            this.DoorArrangementSearchButton.Click += new System.EventHandler(this.DoorArrangementSearchButton_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label24.Location = new System.Drawing.Point(467, 4);
            this.label24.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(49, 24);
            this.label24.TabIndex = 74;
            this.label24.Text = "Hinge:";
            this.label24.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DoorHingingComboBox
            // 
            this.DoorHingingComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorHingingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DoorHingingComboBox.FormattingEnabled = true;
            this.DoorHingingComboBox.Location = new System.Drawing.Point(516, 2);
            this.DoorHingingComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.DoorHingingComboBox.Name = "DoorHingingComboBox";
            this.DoorHingingComboBox.Size = new System.Drawing.Size(121, 24);
            this.DoorHingingComboBox.TabIndex = 73;
            this.DoorHingingComboBox.SelectedIndexChanged += new System.EventHandler(this.DoorArrangementControlChangedNeedingUpdatePreview);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.Location = new System.Drawing.Point(641, 4);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(52, 24);
            this.label15.TabIndex = 72;
            this.label15.Text = "Frame:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DoorFrameComboBox
            // 
            this.DoorFrameComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorFrameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DoorFrameComboBox.FormattingEnabled = true;
            this.DoorFrameComboBox.Location = new System.Drawing.Point(693, 2);
            this.DoorFrameComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.DoorFrameComboBox.Name = "DoorFrameComboBox";
            this.DoorFrameComboBox.Size = new System.Drawing.Size(124, 24);
            this.DoorFrameComboBox.TabIndex = 71;
            this.DoorFrameComboBox.SelectedIndexChanged += new System.EventHandler(this.DoorArrangementControlChangedNeedingUpdatePreview);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 4);
            this.label2.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 24);
            this.label2.TabIndex = 4;
            this.label2.Text = "Door";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ShelvesAndExtrasTableLayoutPanel
            // 
            this.ShelvesAndExtrasTableLayoutPanel.ColumnCount = 8;
            this.ControlsTableLayoutPanel.SetColumnSpan(this.ShelvesAndExtrasTableLayoutPanel, 2);
            this.ShelvesAndExtrasTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.ShelvesAndExtrasTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.ShelvesAndExtrasTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.ShelvesAndExtrasTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.ShelvesAndExtrasTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.ShelvesAndExtrasTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ShelvesAndExtrasTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.ShelvesAndExtrasTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ShelvesAndExtrasTableLayoutPanel.Controls.Add(this.ShelvesLevelLabel, 0, 0);
            this.ShelvesAndExtrasTableLayoutPanel.Controls.Add(this.ShelvesLockedPictureBox, 1, 0);
            this.ShelvesAndExtrasTableLayoutPanel.Controls.Add(this.FreeTextPropertiesTextBox, 7, 0);
            this.ShelvesAndExtrasTableLayoutPanel.Controls.Add(this.ShelvesMustHaveValuePictureBox, 2, 0);
            this.ShelvesAndExtrasTableLayoutPanel.Controls.Add(this.label14, 6, 0);
            this.ShelvesAndExtrasTableLayoutPanel.Controls.Add(this.ShelvesHiddenPictureBox, 3, 0);
            this.ShelvesAndExtrasTableLayoutPanel.Controls.Add(this.ShelvesComboBox, 5, 0);
            this.ShelvesAndExtrasTableLayoutPanel.Controls.Add(this.label13, 4, 0);
            this.ShelvesAndExtrasTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShelvesAndExtrasTableLayoutPanel.Location = new System.Drawing.Point(0, 348);
            this.ShelvesAndExtrasTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.ShelvesAndExtrasTableLayoutPanel.Name = "ShelvesAndExtrasTableLayoutPanel";
            this.ShelvesAndExtrasTableLayoutPanel.RowCount = 1;
            this.ShelvesAndExtrasTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ShelvesAndExtrasTableLayoutPanel.Size = new System.Drawing.Size(817, 28);
            this.ShelvesAndExtrasTableLayoutPanel.TabIndex = 96;
            // 
            // ShelvesLevelLabel
            // 
            this.ShelvesLevelLabel.AutoSize = true;
            this.ShelvesLevelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShelvesLevelLabel.Location = new System.Drawing.Point(0, 0);
            this.ShelvesLevelLabel.Margin = new System.Windows.Forms.Padding(0);
            this.ShelvesLevelLabel.Name = "ShelvesLevelLabel";
            this.ShelvesLevelLabel.Size = new System.Drawing.Size(16, 28);
            this.ShelvesLevelLabel.TabIndex = 69;
            this.ShelvesLevelLabel.Text = "0";
            this.ShelvesLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ShelvesLevelLabel.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // ShelvesLockedPictureBox
            // 
            this.ShelvesLockedPictureBox.Image = global::WelsaRix.Properties.Resources.MixedLock;
            this.ShelvesLockedPictureBox.Location = new System.Drawing.Point(16, 0);
            this.ShelvesLockedPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.ShelvesLockedPictureBox.Name = "ShelvesLockedPictureBox";
            this.ShelvesLockedPictureBox.Size = new System.Drawing.Size(17, 26);
            this.ShelvesLockedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ShelvesLockedPictureBox.TabIndex = 77;
            this.ShelvesLockedPictureBox.TabStop = false;
            this.ShelvesLockedPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // FreeTextPropertiesTextBox
            // 
            this.FreeTextPropertiesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FreeTextPropertiesTextBox.Location = new System.Drawing.Point(531, 4);
            this.FreeTextPropertiesTextBox.Margin = new System.Windows.Forms.Padding(0, 4, 4, 4);
            this.FreeTextPropertiesTextBox.Name = "FreeTextPropertiesTextBox";
            this.FreeTextPropertiesTextBox.Size = new System.Drawing.Size(282, 22);
            this.FreeTextPropertiesTextBox.TabIndex = 36;
            this.FreeTextPropertiesTextBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // ShelvesMustHaveValuePictureBox
            // 
            this.ShelvesMustHaveValuePictureBox.Image = global::WelsaRix.Properties.Resources.ValueMixedNecessity;
            this.ShelvesMustHaveValuePictureBox.Location = new System.Drawing.Point(33, 0);
            this.ShelvesMustHaveValuePictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.ShelvesMustHaveValuePictureBox.Name = "ShelvesMustHaveValuePictureBox";
            this.ShelvesMustHaveValuePictureBox.Size = new System.Drawing.Size(17, 26);
            this.ShelvesMustHaveValuePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ShelvesMustHaveValuePictureBox.TabIndex = 76;
            this.ShelvesMustHaveValuePictureBox.TabStop = false;
            this.ShelvesMustHaveValuePictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Location = new System.Drawing.Point(418, 4);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(113, 24);
            this.label14.TabIndex = 37;
            this.label14.Text = "Extra Properties:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ShelvesHiddenPictureBox
            // 
            this.ShelvesHiddenPictureBox.Image = global::WelsaRix.Properties.Resources.MixedVisibility;
            this.ShelvesHiddenPictureBox.Location = new System.Drawing.Point(50, 0);
            this.ShelvesHiddenPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.ShelvesHiddenPictureBox.Name = "ShelvesHiddenPictureBox";
            this.ShelvesHiddenPictureBox.Size = new System.Drawing.Size(17, 26);
            this.ShelvesHiddenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ShelvesHiddenPictureBox.TabIndex = 75;
            this.ShelvesHiddenPictureBox.TabStop = false;
            this.ShelvesHiddenPictureBox.Click += new System.EventHandler(this.AttributeControl_Click);
            // 
            // ShelvesComboBox
            // 
            this.ShelvesComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShelvesComboBox.FormattingEnabled = true;
            this.ShelvesComboBox.Location = new System.Drawing.Point(129, 2);
            this.ShelvesComboBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.ShelvesComboBox.Name = "ShelvesComboBox";
            this.ShelvesComboBox.Size = new System.Drawing.Size(285, 24);
            this.ShelvesComboBox.TabIndex = 50;
            this.ShelvesComboBox.TextChanged += new System.EventHandler(this.ControlChangedNeedingUpdatePreview);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(67, 4);
            this.label13.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(62, 24);
            this.label13.TabIndex = 49;
            this.label13.Text = "Shelves:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(0, 4);
            this.label4.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 25);
            this.label4.TabIndex = 97;
            this.label4.Text = "Status:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TextBoxesSplitContainer
            // 
            this.TextBoxesSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxesSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.TextBoxesSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxesSplitContainer.Name = "TextBoxesSplitContainer";
            this.TextBoxesSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // TextBoxesSplitContainer.Panel1
            // 
            this.TextBoxesSplitContainer.Panel1.Controls.Add(this.MiscellaneousTextBox);
            // 
            // TextBoxesSplitContainer.Panel2
            // 
            this.TextBoxesSplitContainer.Panel2.Controls.Add(this.SelectedItemsDefinitionsTextBox);
            this.TextBoxesSplitContainer.Size = new System.Drawing.Size(519, 431);
            this.TextBoxesSplitContainer.SplitterDistance = 44;
            this.TextBoxesSplitContainer.SplitterWidth = 5;
            this.TextBoxesSplitContainer.TabIndex = 1;
            // 
            // MiscellaneousTextBox
            // 
            this.MiscellaneousTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MiscellaneousTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MiscellaneousTextBox.Location = new System.Drawing.Point(0, 0);
            this.MiscellaneousTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.MiscellaneousTextBox.Multiline = true;
            this.MiscellaneousTextBox.Name = "MiscellaneousTextBox";
            this.MiscellaneousTextBox.ReadOnly = true;
            this.MiscellaneousTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.MiscellaneousTextBox.Size = new System.Drawing.Size(519, 44);
            this.MiscellaneousTextBox.TabIndex = 0;
            // 
            // SelectedItemsDefinitionsTextBox
            // 
            this.SelectedItemsDefinitionsTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.SelectedItemsDefinitionsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedItemsDefinitionsTextBox.Location = new System.Drawing.Point(0, 0);
            this.SelectedItemsDefinitionsTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.SelectedItemsDefinitionsTextBox.Multiline = true;
            this.SelectedItemsDefinitionsTextBox.Name = "SelectedItemsDefinitionsTextBox";
            this.SelectedItemsDefinitionsTextBox.ReadOnly = true;
            this.SelectedItemsDefinitionsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.SelectedItemsDefinitionsTextBox.Size = new System.Drawing.Size(519, 382);
            this.SelectedItemsDefinitionsTextBox.TabIndex = 12;
            this.SelectedItemsDefinitionsTextBox.WordWrap = false;
            // 
            // UnitPreviewsControl
            // 
            this.UnitPreviewsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UnitPreviewsControl.Location = new System.Drawing.Point(0, 0);
            this.UnitPreviewsControl.Margin = new System.Windows.Forms.Padding(0);
            this.UnitPreviewsControl.Name = "UnitPreviewsControl";
            this.UnitPreviewsControl.Size = new System.Drawing.Size(467, 431);
            this.UnitPreviewsControl.TabIndex = 0;
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.ColumnCount = 3;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.TableLayoutPanel.Controls.Add(this.TopFromBottomSplitContainer, 1, 1);
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 28);
            this.TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 3;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.TableLayoutPanel.Size = new System.Drawing.Size(1827, 1031);
            this.TableLayoutPanel.TabIndex = 19;
            // 
            // ArticadHostPictureBox
            // 
            this.ArticadHostPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ArticadHostPictureBox.Location = new System.Drawing.Point(0, 0);
            this.ArticadHostPictureBox.Margin = new System.Windows.Forms.Padding(4);
            this.ArticadHostPictureBox.Name = "ArticadHostPictureBox";
            this.ArticadHostPictureBox.Size = new System.Drawing.Size(1, 1);
            this.ArticadHostPictureBox.TabIndex = 16;
            this.ArticadHostPictureBox.TabStop = false;
            // 
            // WelsaRixForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1827, 1059);
            this.Controls.Add(this.TableLayoutPanel);
            this.Controls.Add(this.ArticadHostPictureBox);
            this.Controls.Add(this.MenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuStrip;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "WelsaRixForm";
            this.Text = "ArtiCAD Catalogue Editor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Load);
            this.MenuStrip.ResumeLayout(false);
            this.MenuStrip.PerformLayout();
            this.TopFromBottomSplitContainer.Panel1.ResumeLayout(false);
            this.TopFromBottomSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TopFromBottomSplitContainer)).EndInit();
            this.TopFromBottomSplitContainer.ResumeLayout(false);
            this.ControlsFromPreviewSplitContainer.Panel1.ResumeLayout(false);
            this.ControlsFromPreviewSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ControlsFromPreviewSplitContainer)).EndInit();
            this.ControlsFromPreviewSplitContainer.ResumeLayout(false);
            this.UpdateControlsEtcSplitContainer.Panel1.ResumeLayout(false);
            this.UpdateControlsEtcSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UpdateControlsEtcSplitContainer)).EndInit();
            this.UpdateControlsEtcSplitContainer.ResumeLayout(false);
            this.ControlsTableLayoutPanel.ResumeLayout(false);
            this.ControlsTableLayoutPanel.PerformLayout();
            this.AppliancesTableLayoutPanel.ResumeLayout(false);
            this.AppliancesTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ApplianceHiddenPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApplianceMustHaveValuePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApplianceLockedPictureBox)).EndInit();
            this.Row1TableLayoutPanel.ResumeLayout(false);
            this.Row1TableLayoutPanel.PerformLayout();
            this.Row2TableLayoutPanel.ResumeLayout(false);
            this.Row2TableLayoutPanel.PerformLayout();
            this.Row3TableLayoutPanel.ResumeLayout(false);
            this.Row3TableLayoutPanel.PerformLayout();
            this.AttachmentsAndDragDropTableLayoutPanel.ResumeLayout(false);
            this.AttachmentsAndDragDropTableLayoutPanel.PerformLayout();
            this.PlanAnd3DTableLayoutPanel.ResumeLayout(false);
            this.PlanAnd3DTableLayoutPanel.PerformLayout();
            this.DimensionsTableLayoutPanel.ResumeLayout(false);
            this.DimensionsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeightHiddenPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeightMustHaveValuePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeightLockedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DepthHiddenPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DepthMustHaveValuePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DepthLockedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthHiddenPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthMustHaveValuePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthLockedPictureBox)).EndInit();
            this.AttachmentBooleansTableLayoutPanel.ResumeLayout(false);
            this.AttachmentBooleansTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CorniceHiddenPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CorniceLockedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PelmetHiddenPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PelmetLockedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorktopHiddenPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorktopLockedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlinthHiddenPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlinthLockedPictureBox)).EndInit();
            this.DoorArrangementTableLayoutPanel.ResumeLayout(false);
            this.DoorArrangementTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DoorLockedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DoorMustHaveValuePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DoorHiddenPictureBox)).EndInit();
            this.ShelvesAndExtrasTableLayoutPanel.ResumeLayout(false);
            this.ShelvesAndExtrasTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ShelvesLockedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShelvesMustHaveValuePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShelvesHiddenPictureBox)).EndInit();
            this.TextBoxesSplitContainer.Panel1.ResumeLayout(false);
            this.TextBoxesSplitContainer.Panel1.PerformLayout();
            this.TextBoxesSplitContainer.Panel2.ResumeLayout(false);
            this.TextBoxesSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextBoxesSplitContainer)).EndInit();
            this.TextBoxesSplitContainer.ResumeLayout(false);
            this.TableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ArticadHostPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
