/*
 * Modal dialog that collects the input files and manufacturer details for building a project, and
 * exposes them through read-only properties that read the controls directly. Each Browse button
 * opens an OpenFileDialog, starts it in the folder of the base unit codes path or of a saved
 * setting, and writes the chosen path into its text box. Picking a base unit codes file also tries
 * to fill in the wall unit codes path. Text in the pricing box decides whether the manufacturer
 * panel and decimal checkbox are shown. FormClosing checks the manufacturer fields only on OK and
 * only when the pricing file is .dbf or .csv.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using WelsaRix.Properties;

namespace WelsaRix.UserInterface.Forms
{
    public class ReverseEngineerFilesSelectionForm : Form
    {
        /// <summary>
        /// Each property returns the control's value at the time it is read; nothing is cached. The
        /// caller should read them after the dialog closes with OK.
        /// </summary>
        public string BaseUnitCodesFilePath => BaseUnitCodesFileTextBox.Text;
        public string WallUnitCodesFilePath => WallUnitCodesFileTextBox.Text;
        public string PricingFilePath => PricingFileTextBox.Text;
        /// <summary>
        /// The designer starts this checkbox checked. It keeps returning its value even while
        /// hidden, so a hidden box still reports true unless the user changed it earlier.
        /// </summary>
        public bool PricesAreDecimals => PricesAreDecimalsCheckBox.Checked;
        public string ManufacturerName => ManufacturerNameTextBox.Text;
        public string ManufacturerId => ManufacturerIdTextBox.Text;
        public string AppliancesFilePath => AppliancesFilePathTextBox.Text;
        public string AppliancePricingFilePath => AppliancePricingFilePathTextBox.Text;
        public bool AppliancePricesAreDecimals => AppliancePricesAreDecimalsCheckBox.Checked;
        public string LayeredItemCategoriesFilePath => LayeredItemcategoriesFileTextBox.Text;

        /// <summary>
        /// Container that owns the ToolTip built in InitializeComponent. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Initialisation

        /// <summary>
        /// InitializeComponent has to run first, because it creates ToolTip and every control the
        /// SetToolTip calls below refer to.
        /// </summary>
        public ReverseEngineerFilesSelectionForm()
        {
            this.InitializeComponent();

            this.ToolTip.SetToolTip(this.BaseUnitCodesFileTextBox, "Full path to Base Unit codes file (.BuCodes)");
            this.ToolTip.SetToolTip(this.BaseUnitCodesFileBrowseButton,
                "View a file explorer window in order to find Base Unit codes file");
            this.ToolTip.SetToolTip(this.WallUnitCodesFileTextBox, "Full path to Wall Unit codes file (.WuCodes)");
            this.ToolTip.SetToolTip(this.WallUnitCodesFileBrowseButton,
                "View a file explorer window in order to find Wall Unit codes file");
            this.ToolTip.SetToolTip(this.PricingFileTextBox, "Full path to pricing file, which can be in the old .dbf format, or a .csv file typically saved from a spreadsheet, or an ArtiCAD pricing file");
            this.ToolTip.SetToolTip(this.PricingFileBrowseButton,
                "View a file explorer window in order to find pricing file");
            this.ToolTip.SetToolTip(this.PricesAreDecimalsCheckBox,
                "Select if prices in the file can have decimal points; deselect if prices are in pence/cents");
            this.ToolTip.SetToolTip(this.ManufacturerNameTextBox, "The name of the manufacturer, as will be displayed to the user");
            this.ToolTip.SetToolTip(this.ManufacturerIdTextBox, "The unique ID of the manufacturer, used in all their catalogues");
            this.ToolTip.SetToolTip(this.AppliancesFilePathTextBox, "If the manufacturer requires their own appliances to be used in any of their units, supply full path to those appliances here");
            this.ToolTip.SetToolTip(this.AppliancesFileBrowseButton,
                "View a file explorer window in order to find appliances file");
            this.ToolTip.SetToolTip(this.AppliancePricingFilePathTextBox, "If the manufacturer supplies their own pricing for their own appliances, supply full path to those prices here, which can be in the old .dbf format, or a .csv file typically saved from a spreadsheet, or an ArtiCAD pricing file");
            this.ToolTip.SetToolTip(this.AppliancePricingFileBrowseButton,
                "View a file explorer window in order to find appliances pricing file");
            this.ToolTip.SetToolTip(this.AppliancePricesAreDecimalsCheckBox,
                "Select if appliance prices in the file can have decimal points; deselect if appliance prices are in pence/cents");
            this.ToolTip.SetToolTip(this.LayeredItemcategoriesFileTextBox, "Full path to Layered Item Categories file");
            this.ToolTip.SetToolTip(this.LayeredItemcategoriesFileBrowseButton,
                "View a file explorer window in order to find Layered Item Categories file");
        }

        /// <summary>
        /// True when the pricing path ends in .dbf or .csv, ignoring case. For example "Prices.DBF"
        /// gives true, while "x.Prices" or an empty box gives false. The result sets the
        /// manufacturer panel's visibility and decides whether FormClosing checks the manufacturer
        /// fields.
        /// </summary>
        private bool ManufacturerDetailsRequired()
        {
            var path = this.PricingFileTextBox.Text;
            return path.EndsWith(".dbf", StringComparison.InvariantCultureIgnoreCase) || path.EndsWith(".csv", System.StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// True only for .csv. The checkbox sits inside OldFileSettingsTableLayoutPanel, so a .csv
        /// path shows both the panel and the checkbox. A .dbf path shows the panel with the
        /// checkbox hidden.
        /// </summary>
        private bool DecimalDetailsRequired()
        {
            return this.PricingFileTextBox.Text
                .EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion // Initialisation

        #region Event Handling

        /// <summary>
        /// After a file is picked, this looks for the matching wall unit codes file. It tries the
        /// same name with a .WuCode extension first, then the only .WuCode file in that folder.
        /// </summary>
        private void BaseUnitCodesFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Select Base Unit Codes File";
                openFileDialog.Filter = @"Base Unit Codes Files|*.BuCode|All files (*.*)|*.*";
                openFileDialog.CheckFileExists = true;
                openFileDialog.Multiselect = false;
                try
                {
                    // GetDirectoryName throws on a stored path with invalid characters or too
                    // great a length. The empty catches below swallow this, so the dialog still
                    // opens in its default folder.
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Settings.Default.LastBaseUnitFile);
                }
                catch (ArgumentException)
                {
                }
                catch (PathTooLongException)
                {
                }
                // Cancelling returns before the wall unit search, so both text boxes keep their
                // current text.
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                this.BaseUnitCodesFileTextBox.Text = openFileDialog.FileName;
            }

            // Try to find a Wall Unit Code file that matches:
            var wallUnitFilePath = Path.ChangeExtension(this.BaseUnitCodesFileTextBox.Text, "WuCode");
            // For example, C:\Kit\Oak.BuCode gives C:\Kit\Oak.WuCode. If that file exists, it
            // replaces whatever the wall unit box held.
            if (File.Exists(wallUnitFilePath))
                this.WallUnitCodesFileTextBox.Text = wallUnitFilePath;
            else
            {
                // The fallback runs only when the name-matched file is missing. It scans only the
                // top level of the folder and fills the box only when exactly one .WuCode file is
                // found. With zero or several matches, the box stays as it was.
                var directoryName = Path.GetDirectoryName(wallUnitFilePath);
                if (directoryName != null)
                {
                    var matches = Directory.GetFiles(directoryName, "*.WuCode", SearchOption.TopDirectoryOnly);
                    if (matches.Length == 1)
                        this.WallUnitCodesFileTextBox.Text = matches.First();
                }
            }
        }

        /// <summary>
        /// The start folder comes from the base unit codes path if one is entered, and from
        /// LastWallUnitFile only when that box is empty. This keeps both code files in the same
        /// folder by default.
        /// </summary>
        private void WallUnitCodesFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Select Wall Unit Codes File";
                openFileDialog.Filter = @"Wall Unit Codes Files|*.WuCode|All files (*.*)|*.*";
                openFileDialog.CheckFileExists = true;
                openFileDialog.Multiselect = false;
                try
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(
                        string.IsNullOrEmpty(this.BaseUnitCodesFileTextBox.Text)
                            ? Settings.Default.LastWallUnitFile
                            : this.BaseUnitCodesFileTextBox.Text);
                }
                catch (ArgumentException)
                {
                }
                catch (PathTooLongException)
                {
                }

                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                this.WallUnitCodesFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// The chosen name is copied out inside the using block and assigned after the dialog is
        /// disposed. Setting Text raises PricingFileTextBox_TextChanged, which updates the
        /// manufacturer and decimal controls. The filter has no all-files entry, so only .DBF, .csv
        /// and .Prices files are offered.
        /// </summary>
        private void PricingFileBrowseButton_Click(object sender, EventArgs e)
        {
            string path;
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Select Pricing File";
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.AutoUpgradeEnabled = true;
                // RestoreDirectory makes the dialog put the process's current directory back after
                // it closes.
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Filter =
                    @"ArtiCAD Old Pricing Files (*.DBF)|*.DBF|Comma Separated Value Files (*.csv)|*.csv|ArtiCAD Pricing Files (*.Prices)|*.Prices";
                try
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(
                        string.IsNullOrEmpty(this.BaseUnitCodesFileTextBox.Text)
                            ? Settings.Default.LastBaseUnitFile
                            : this.BaseUnitCodesFileTextBox.Text);
                }
                catch (ArgumentException)
                {
                }
                catch (PathTooLongException)
                {
                }
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                path = openFileDialog.FileName;
            }
            this.PricingFileTextBox.Text = path;
        }

        /// <summary>
        /// The filter offers only *.app files. The start folder follows the same base-unit-first
        /// rule as the other optional files.
        /// </summary>
        private void AppliancesFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Select Appliances File Path";
                openFileDialog.Filter = @"Appliances Files|*.app";
                openFileDialog.CheckPathExists = true;
                openFileDialog.Multiselect = false;
                try
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(
                        string.IsNullOrEmpty(this.BaseUnitCodesFileTextBox.Text)
                            ? Settings.Default.LastBaseUnitFile
                            : this.BaseUnitCodesFileTextBox.Text);
                }
                catch (ArgumentException)
                {
                }
                catch (PathTooLongException)
                {
                }
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                this.AppliancesFilePathTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// This works like the pricing browse, except that no TextChanged handler is wired to this
        /// text box. The appliance decimal checkbox therefore stays visible whatever file type is
        /// chosen.
        /// </summary>
        private void AppliancePricingFileBrowseButton_Click(object sender, EventArgs e)
        {
            string path;
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Select APPLIANCE Pricing File";
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.AutoUpgradeEnabled = true;
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Filter =
                    @"ArtiCAD Old Pricing Files (*.DBF)|*.DBF|Comma Separated Value Files (*.csv)|*.csv|ArtiCAD Pricing Files (*.Prices)|*.Prices";
                try
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(
                        string.IsNullOrEmpty(this.BaseUnitCodesFileTextBox.Text)
                            ? Settings.Default.LastBaseUnitFile
                            : this.BaseUnitCodesFileTextBox.Text);
                }
                catch (ArgumentException)
                {
                }
                catch (PathTooLongException)
                {
                }
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                path = openFileDialog.FileName;

            }
            this.AppliancePricingFilePathTextBox.Text = path;
        }

        /// <summary>
        /// The filter lists .txt first but also allows all files, so any extension can be picked
        /// here.
        /// </summary>
        private void LayeredItemcategoriesFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Select Optional Layered Item Categories File";
                openFileDialog.Filter = @"Layered Item Categories Files|*.txt|All files (*.*)|*.*";
                openFileDialog.CheckFileExists = true;
                openFileDialog.Multiselect = false;
                try
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(
                        string.IsNullOrEmpty(this.BaseUnitCodesFileTextBox.Text)
                            ? Settings.Default.LastBaseUnitFile
                            : this.BaseUnitCodesFileTextBox.Text);
                }
                catch (ArgumentException)
                {
                }
                catch (PathTooLongException)
                {
                }

                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                this.LayeredItemcategoriesFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// This runs both for typed text and for paths set by PricingFileBrowseButton_Click, so
        /// visibility tracks the box on every change. Clearing the box hides the panel again.
        /// </summary>
        private void PricingFileTextBox_TextChanged(object sender, EventArgs e)
        {
            this.OldFileSettingsTableLayoutPanel.Visible = ManufacturerDetailsRequired();
            this.PricesAreDecimalsCheckBox.Visible = DecimalDetailsRequired();
        }

        /// <summary>
        /// okButton's DialogResult of OK is what makes this handler check the fields. Cancel, Esc
        /// and any other result close the form without checks. The name is checked before the ID,
        /// so only the first missing field is reported on each attempt. The test is exact equality
        /// with an empty string, so a name or ID made only of spaces passes. Setting e.Cancel keeps
        /// the dialog open with focus on the empty field.
        /// </summary>
        private void ReverseEngineerFilesSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelled?
            if (DialogResult != DialogResult.OK)
                return;

            // No manufacturer details required then nothing else to check
            if (!ManufacturerDetailsRequired())
                return;

            // Missing manufacturer name?
            if (this.ManufacturerName == string.Empty)
            {
                // The pricing path is built into the message so the user can see which file needs
                // these details.
                MessageBox.Show(
                    $"A manufacturer's name must be supplied in order to create a valid ArtiCAD pricing file from \"{PricingFilePath}\".",
                    @"Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.ManufacturerNameTextBox.Focus();
                e.Cancel = true;
                return;
            }

            // Missing manufacturer ID?
            if (this.ManufacturerId == string.Empty)
            {
                MessageBox.Show(
                    "A manufacturer's ID (unique for " + ManufacturerName +
                    ") must be supplied in order to create a valid ArtiCAD pricing file from \"" +
                    PricingFilePath + "\".", @"Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.ManufacturerIdTextBox.Focus();
                e.Cancel = true;
            }
        }

        #endregion // Event Handling


        /// <summary>
        /// The components container, which holds the ToolTip, is released only on an explicit
        /// dispose. Base.Dispose then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 12-row, 6-column TableLayoutPanel. Fixed 12-pixel outer rows and columns act as
        /// margins, and a 10-pixel row separates the required files from the optional ones.
        /// OldFileSettingsTableLayoutPanel starts hidden and appears only when the pricing text
        /// changes. AcceptButton and CancelButton map Enter and Esc to the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReverseEngineerFilesSelectionForm));
            this.label5 = new System.Windows.Forms.Label();
            this.PricingFileTextBox = new System.Windows.Forms.TextBox();
            this.PricingFileBrowseButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.WallUnitCodesFileTextBox = new System.Windows.Forms.TextBox();
            this.WallUnitCodesFileBrowseButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.BaseUnitCodesFileTextBox = new System.Windows.Forms.TextBox();
            this.BaseUnitCodesFileBrowseButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.PricesAreDecimalsCheckBox = new System.Windows.Forms.CheckBox();
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.AppliancePricesAreDecimalsCheckBox = new System.Windows.Forms.CheckBox();
            this.AppliancePricingFileBrowseButton = new System.Windows.Forms.Button();
            this.AppliancePricingFilePathTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.AppliancesFileBrowseButton = new System.Windows.Forms.Button();
            this.AppliancesFilePathTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.LayeredItemcategoriesFileTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LayeredItemcategoriesFileBrowseButton = new System.Windows.Forms.Button();
            this.OldFileSettingsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ManufacturerNameTextBox = new System.Windows.Forms.TextBox();
            this.ManufacturerIdTextBox = new System.Windows.Forms.TextBox();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.TableLayoutPanel.SuspendLayout();
            this.OldFileSettingsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(12, 96);
            this.label5.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(292, 26);
            this.label5.TabIndex = 39;
            this.label5.Text = "Pricing File Path:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PricingFileTextBox
            // 
            this.PricingFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PricingFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.PricingFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.TableLayoutPanel.SetColumnSpan(this.PricingFileTextBox, 2);
            this.PricingFileTextBox.Location = new System.Drawing.Point(304, 94);
            this.PricingFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.PricingFileTextBox.Name = "PricingFileTextBox";
            this.PricingFileTextBox.Size = new System.Drawing.Size(420, 22);
            this.PricingFileTextBox.TabIndex = 4;
            this.PricingFileTextBox.TextChanged += new System.EventHandler(this.PricingFileTextBox_TextChanged);
            // 
            // PricingFileBrowseButton
            // 
            this.PricingFileBrowseButton.AutoSize = true;
            this.PricingFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PricingFileBrowseButton.Location = new System.Drawing.Point(728, 92);
            this.PricingFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 2);
            this.PricingFileBrowseButton.Name = "PricingFileBrowseButton";
            this.PricingFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.PricingFileBrowseButton.TabIndex = 5;
            this.PricingFileBrowseButton.Text = "Browse...";
            this.PricingFileBrowseButton.UseVisualStyleBackColor = true;
            this.PricingFileBrowseButton.Click += new System.EventHandler(this.PricingFileBrowseButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(12, 56);
            this.label4.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(292, 36);
            this.label4.TabIndex = 36;
            this.label4.Text = "Wall Unit Codes (.WuCode) File Path:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // WallUnitCodesFileTextBox
            // 
            this.WallUnitCodesFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WallUnitCodesFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.WallUnitCodesFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.TableLayoutPanel.SetColumnSpan(this.WallUnitCodesFileTextBox, 2);
            this.WallUnitCodesFileTextBox.Location = new System.Drawing.Point(304, 54);
            this.WallUnitCodesFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.WallUnitCodesFileTextBox.Name = "WallUnitCodesFileTextBox";
            this.WallUnitCodesFileTextBox.Size = new System.Drawing.Size(420, 22);
            this.WallUnitCodesFileTextBox.TabIndex = 2;
            // 
            // WallUnitCodesFileBrowseButton
            // 
            this.WallUnitCodesFileBrowseButton.AutoSize = true;
            this.WallUnitCodesFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WallUnitCodesFileBrowseButton.Location = new System.Drawing.Point(728, 52);
            this.WallUnitCodesFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 12);
            this.WallUnitCodesFileBrowseButton.Name = "WallUnitCodesFileBrowseButton";
            this.WallUnitCodesFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.WallUnitCodesFileBrowseButton.TabIndex = 3;
            this.WallUnitCodesFileBrowseButton.Text = "Browse...";
            this.WallUnitCodesFileBrowseButton.UseVisualStyleBackColor = true;
            this.WallUnitCodesFileBrowseButton.Click += new System.EventHandler(this.WallUnitCodesFileBrowseButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(12, 16);
            this.label3.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(292, 36);
            this.label3.TabIndex = 33;
            this.label3.Text = "Base Unit Codes (.BuCode) File Path:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BaseUnitCodesFileTextBox
            // 
            this.BaseUnitCodesFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BaseUnitCodesFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.BaseUnitCodesFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.TableLayoutPanel.SetColumnSpan(this.BaseUnitCodesFileTextBox, 2);
            this.BaseUnitCodesFileTextBox.Location = new System.Drawing.Point(304, 14);
            this.BaseUnitCodesFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.BaseUnitCodesFileTextBox.Name = "BaseUnitCodesFileTextBox";
            this.BaseUnitCodesFileTextBox.Size = new System.Drawing.Size(420, 22);
            this.BaseUnitCodesFileTextBox.TabIndex = 0;
            // 
            // BaseUnitCodesFileBrowseButton
            // 
            this.BaseUnitCodesFileBrowseButton.AutoSize = true;
            this.BaseUnitCodesFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseUnitCodesFileBrowseButton.Location = new System.Drawing.Point(728, 12);
            this.BaseUnitCodesFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 12);
            this.BaseUnitCodesFileBrowseButton.Name = "BaseUnitCodesFileBrowseButton";
            this.BaseUnitCodesFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.BaseUnitCodesFileBrowseButton.TabIndex = 1;
            this.BaseUnitCodesFileBrowseButton.Text = "Browse...";
            this.BaseUnitCodesFileBrowseButton.UseVisualStyleBackColor = true;
            this.BaseUnitCodesFileBrowseButton.Click += new System.EventHandler(this.BaseUnitCodesFileBrowseButton_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.okButton.Location = new System.Drawing.Point(624, 350);
            this.okButton.Margin = new System.Windows.Forms.Padding(0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(100, 33);
            this.okButton.TabIndex = 13;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.AutoSize = true;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cancelButton.Location = new System.Drawing.Point(728, 350);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 33);
            this.cancelButton.TabIndex = 14;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // PricesAreDecimalsCheckBox
            // 
            this.PricesAreDecimalsCheckBox.AutoSize = true;
            this.PricesAreDecimalsCheckBox.Checked = true;
            this.PricesAreDecimalsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OldFileSettingsTableLayoutPanel.SetColumnSpan(this.PricesAreDecimalsCheckBox, 2);
            this.PricesAreDecimalsCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PricesAreDecimalsCheckBox.Location = new System.Drawing.Point(0, 0);
            this.PricesAreDecimalsCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.PricesAreDecimalsCheckBox.Name = "PricesAreDecimalsCheckBox";
            this.PricesAreDecimalsCheckBox.Size = new System.Drawing.Size(414, 21);
            this.PricesAreDecimalsCheckBox.TabIndex = 0;
            this.PricesAreDecimalsCheckBox.Text = "Prices Contain Decimal Points for Pence/Cents";
            this.PricesAreDecimalsCheckBox.UseVisualStyleBackColor = true;
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.AutoSize = true;
            this.TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TableLayoutPanel.ColumnCount = 6;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.Controls.Add(this.AppliancePricesAreDecimalsCheckBox, 2, 8);
            this.TableLayoutPanel.Controls.Add(this.AppliancePricingFileBrowseButton, 4, 7);
            this.TableLayoutPanel.Controls.Add(this.AppliancePricingFilePathTextBox, 2, 7);
            this.TableLayoutPanel.Controls.Add(this.label2, 1, 7);
            this.TableLayoutPanel.Controls.Add(this.AppliancesFileBrowseButton, 4, 6);
            this.TableLayoutPanel.Controls.Add(this.AppliancesFilePathTextBox, 2, 6);
            this.TableLayoutPanel.Controls.Add(this.label7, 1, 6);
            this.TableLayoutPanel.Controls.Add(this.cancelButton, 4, 10);
            this.TableLayoutPanel.Controls.Add(this.okButton, 3, 10);
            this.TableLayoutPanel.Controls.Add(this.PricingFileTextBox, 2, 3);
            this.TableLayoutPanel.Controls.Add(this.label5, 1, 3);
            this.TableLayoutPanel.Controls.Add(this.label3, 1, 1);
            this.TableLayoutPanel.Controls.Add(this.BaseUnitCodesFileTextBox, 2, 1);
            this.TableLayoutPanel.Controls.Add(this.WallUnitCodesFileTextBox, 2, 2);
            this.TableLayoutPanel.Controls.Add(this.label4, 1, 2);
            this.TableLayoutPanel.Controls.Add(this.PricingFileBrowseButton, 4, 3);
            this.TableLayoutPanel.Controls.Add(this.BaseUnitCodesFileBrowseButton, 4, 1);
            this.TableLayoutPanel.Controls.Add(this.WallUnitCodesFileBrowseButton, 4, 2);
            this.TableLayoutPanel.Controls.Add(this.LayeredItemcategoriesFileTextBox, 2, 9);
            this.TableLayoutPanel.Controls.Add(this.label1, 1, 9);
            this.TableLayoutPanel.Controls.Add(this.LayeredItemcategoriesFileBrowseButton, 3, 9);
            this.TableLayoutPanel.Controls.Add(this.OldFileSettingsTableLayoutPanel, 2, 4);
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 12;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.Size = new System.Drawing.Size(840, 388);
            this.TableLayoutPanel.TabIndex = 41;
            // 
            // AppliancePricesAreDecimalsCheckBox
            // 
            this.AppliancePricesAreDecimalsCheckBox.AutoSize = true;
            this.AppliancePricesAreDecimalsCheckBox.Checked = true;
            this.AppliancePricesAreDecimalsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TableLayoutPanel.SetColumnSpan(this.AppliancePricesAreDecimalsCheckBox, 3);
            this.AppliancePricesAreDecimalsCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AppliancePricesAreDecimalsCheckBox.Location = new System.Drawing.Point(304, 277);
            this.AppliancePricesAreDecimalsCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 12);
            this.AppliancePricesAreDecimalsCheckBox.Name = "AppliancePricesAreDecimalsCheckBox";
            this.AppliancePricesAreDecimalsCheckBox.Size = new System.Drawing.Size(524, 21);
            this.AppliancePricesAreDecimalsCheckBox.TabIndex = 12;
            this.AppliancePricesAreDecimalsCheckBox.Text = "Appliance Prices Contain Decimal Points for Pence/Cents";
            this.AppliancePricesAreDecimalsCheckBox.UseVisualStyleBackColor = true;
            // 
            // AppliancePricingFileBrowseButton
            // 
            this.AppliancePricingFileBrowseButton.AutoSize = true;
            this.AppliancePricingFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AppliancePricingFileBrowseButton.Location = new System.Drawing.Point(728, 247);
            this.AppliancePricingFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 2);
            this.AppliancePricingFileBrowseButton.Name = "AppliancePricingFileBrowseButton";
            this.AppliancePricingFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.AppliancePricingFileBrowseButton.TabIndex = 9;
            this.AppliancePricingFileBrowseButton.Text = "Browse...";
            this.AppliancePricingFileBrowseButton.UseVisualStyleBackColor = true;
            this.AppliancePricingFileBrowseButton.Click += new System.EventHandler(this.AppliancePricingFileBrowseButton_Click);
            // 
            // AppliancePricingFilePathTextBox
            // 
            this.AppliancePricingFilePathTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.AppliancePricingFilePathTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.TableLayoutPanel.SetColumnSpan(this.AppliancePricingFilePathTextBox, 2);
            this.AppliancePricingFilePathTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AppliancePricingFilePathTextBox.Location = new System.Drawing.Point(304, 249);
            this.AppliancePricingFilePathTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.AppliancePricingFilePathTextBox.Name = "AppliancePricingFilePathTextBox";
            this.AppliancePricingFilePathTextBox.Size = new System.Drawing.Size(420, 22);
            this.AppliancePricingFilePathTextBox.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(12, 251);
            this.label2.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(292, 26);
            this.label2.TabIndex = 47;
            this.label2.Text = "(Optional) Appliance Pricing file:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // AppliancesFileBrowseButton
            // 
            this.AppliancesFileBrowseButton.AutoSize = true;
            this.AppliancesFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AppliancesFileBrowseButton.Location = new System.Drawing.Point(728, 207);
            this.AppliancesFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 12);
            this.AppliancesFileBrowseButton.Name = "AppliancesFileBrowseButton";
            this.AppliancesFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.AppliancesFileBrowseButton.TabIndex = 7;
            this.AppliancesFileBrowseButton.Text = "Browse...";
            this.AppliancesFileBrowseButton.UseVisualStyleBackColor = true;
            this.AppliancesFileBrowseButton.Click += new System.EventHandler(this.AppliancesFileBrowseButton_Click);
            // 
            // AppliancesFilePathTextBox
            // 
            this.AppliancesFilePathTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.AppliancesFilePathTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.TableLayoutPanel.SetColumnSpan(this.AppliancesFilePathTextBox, 2);
            this.AppliancesFilePathTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AppliancesFilePathTextBox.Location = new System.Drawing.Point(304, 209);
            this.AppliancesFilePathTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.AppliancesFilePathTextBox.Name = "AppliancesFilePathTextBox";
            this.AppliancesFilePathTextBox.Size = new System.Drawing.Size(420, 22);
            this.AppliancesFilePathTextBox.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(12, 211);
            this.label7.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(292, 36);
            this.label7.TabIndex = 44;
            this.label7.Text = "(Optional) Appliances file:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LayeredItemcategoriesFileTextBox
            // 
            this.LayeredItemcategoriesFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LayeredItemcategoriesFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.LayeredItemcategoriesFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.TableLayoutPanel.SetColumnSpan(this.LayeredItemcategoriesFileTextBox, 2);
            this.LayeredItemcategoriesFileTextBox.Location = new System.Drawing.Point(304, 312);
            this.LayeredItemcategoriesFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.LayeredItemcategoriesFileTextBox.Name = "LayeredItemcategoriesFileTextBox";
            this.LayeredItemcategoriesFileTextBox.Size = new System.Drawing.Size(420, 22);
            this.LayeredItemcategoriesFileTextBox.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(12, 314);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(292, 36);
            this.label1.TabIndex = 42;
            this.label1.Text = "(Optional) Layered Item Categories File Path:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LayeredItemcategoriesFileBrowseButton
            // 
            this.LayeredItemcategoriesFileBrowseButton.AutoSize = true;
            this.LayeredItemcategoriesFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayeredItemcategoriesFileBrowseButton.Location = new System.Drawing.Point(728, 310);
            this.LayeredItemcategoriesFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 12);
            this.LayeredItemcategoriesFileBrowseButton.Name = "LayeredItemcategoriesFileBrowseButton";
            this.LayeredItemcategoriesFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.LayeredItemcategoriesFileBrowseButton.TabIndex = 11;
            this.LayeredItemcategoriesFileBrowseButton.Text = "Browse...";
            this.LayeredItemcategoriesFileBrowseButton.UseVisualStyleBackColor = true;
            this.LayeredItemcategoriesFileBrowseButton.Click += new System.EventHandler(this.LayeredItemcategoriesFileBrowseButton_Click);
            // 
            // OldFileSettingsTableLayoutPanel
            // 
            this.OldFileSettingsTableLayoutPanel.AutoSize = true;
            this.OldFileSettingsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.OldFileSettingsTableLayoutPanel.ColumnCount = 2;
            this.TableLayoutPanel.SetColumnSpan(this.OldFileSettingsTableLayoutPanel, 2);
            this.OldFileSettingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.OldFileSettingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.OldFileSettingsTableLayoutPanel.Controls.Add(this.PricesAreDecimalsCheckBox, 0, 0);
            this.OldFileSettingsTableLayoutPanel.Controls.Add(this.label6, 0, 1);
            this.OldFileSettingsTableLayoutPanel.Controls.Add(this.label8, 0, 2);
            this.OldFileSettingsTableLayoutPanel.Controls.Add(this.ManufacturerNameTextBox, 1, 1);
            this.OldFileSettingsTableLayoutPanel.Controls.Add(this.ManufacturerIdTextBox, 1, 2);
            this.OldFileSettingsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OldFileSettingsTableLayoutPanel.Location = new System.Drawing.Point(307, 125);
            this.OldFileSettingsTableLayoutPanel.Name = "OldFileSettingsTableLayoutPanel";
            this.OldFileSettingsTableLayoutPanel.RowCount = 3;
            this.OldFileSettingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.OldFileSettingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.OldFileSettingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.OldFileSettingsTableLayoutPanel.Size = new System.Drawing.Size(414, 69);
            this.OldFileSettingsTableLayoutPanel.TabIndex = 48;
            this.OldFileSettingsTableLayoutPanel.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(0, 25);
            this.label6.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 20);
            this.label6.TabIndex = 7;
            this.label6.Text = "Manufacturer Name:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point(0, 49);
            this.label8.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(137, 18);
            this.label8.TabIndex = 8;
            this.label8.Text = "Manufacturer ID:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ManufacturerNameTextBox
            // 
            this.ManufacturerNameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManufacturerNameTextBox.Location = new System.Drawing.Point(137, 23);
            this.ManufacturerNameTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.ManufacturerNameTextBox.Name = "ManufacturerNameTextBox";
            this.ManufacturerNameTextBox.Size = new System.Drawing.Size(277, 22);
            this.ManufacturerNameTextBox.TabIndex = 1;
            // 
            // ManufacturerIdTextBox
            // 
            this.ManufacturerIdTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManufacturerIdTextBox.Location = new System.Drawing.Point(137, 47);
            this.ManufacturerIdTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.ManufacturerIdTextBox.Name = "ManufacturerIdTextBox";
            this.ManufacturerIdTextBox.Size = new System.Drawing.Size(277, 22);
            this.ManufacturerIdTextBox.TabIndex = 2;
            // 
            // ReverseEngineerFilesSelectionForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(840, 388);
            this.Controls.Add(this.TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "ReverseEngineerFilesSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Files from which to Reverse Engineer a Project:";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReverseEngineerFilesSelectionForm_FormClosing);
            this.TableLayoutPanel.ResumeLayout(false);
            this.TableLayoutPanel.PerformLayout();
            this.OldFileSettingsTableLayoutPanel.ResumeLayout(false);
            this.OldFileSettingsTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox PricingFileTextBox;
        private System.Windows.Forms.Button PricingFileBrowseButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox WallUnitCodesFileTextBox;
        private System.Windows.Forms.Button WallUnitCodesFileBrowseButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox BaseUnitCodesFileTextBox;
        private System.Windows.Forms.Button BaseUnitCodesFileBrowseButton;
        /// <summary>
        /// Its DialogResult of OK is passed to the form when clicked, and FormClosing reads it to
        /// decide whether to check the fields.
        /// </summary>
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        /// <summary>
        /// This checkbox sits inside OldFileSettingsTableLayoutPanel, so it can only be seen while
        /// that panel is visible and DecimalDetailsRequired is true.
        /// </summary>
        private System.Windows.Forms.CheckBox PricesAreDecimalsCheckBox;
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanel;
        private System.Windows.Forms.TextBox LayeredItemcategoriesFileTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button LayeredItemcategoriesFileBrowseButton;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox AppliancesFilePathTextBox;
        private System.Windows.Forms.Button AppliancesFileBrowseButton;
        private System.Windows.Forms.Button AppliancePricingFileBrowseButton;
        private System.Windows.Forms.TextBox AppliancePricingFilePathTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox AppliancePricesAreDecimalsCheckBox;
        /// <summary>
        /// This panel holds the pricing decimal checkbox and the manufacturer name and ID boxes.
        /// PricingFileTextBox_TextChanged toggles it as a whole.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel OldFileSettingsTableLayoutPanel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox ManufacturerNameTextBox;
        private System.Windows.Forms.TextBox ManufacturerIdTextBox;
        /// <summary>
        /// Created with components as its container so that Dispose releases it. Its texts are set
        /// in the constructor, not in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ToolTip ToolTip;
    }
}
