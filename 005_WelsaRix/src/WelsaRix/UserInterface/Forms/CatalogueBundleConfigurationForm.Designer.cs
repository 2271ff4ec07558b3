namespace WelsaRix.UserInterface.Forms
{
	internal partial class CatalogueBundleConfigurationForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatalogueBundleConfigurationForm));
			this.WarningsTextBox = new System.Windows.Forms.TextBox();
			this.ControlsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.DeleteOriginalApplianceFileCheckBox = new System.Windows.Forms.CheckBox();
			this.DeleteDoorsFileCheckBox = new System.Windows.Forms.CheckBox();
			this.CreateCatalogueIdButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.UnitSortOrderComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.CatalogueIdTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.CatalogueFilePathTextBox = new System.Windows.Forms.TextBox();
			this.CatalogueTitleTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.CatalogueFileBrowseButton = new System.Windows.Forms.Button();
			this.OpenWindowsExplorerCheckBox = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.IniFilePathTextBox = new System.Windows.Forms.TextBox();
			this.DoorsFilePathTextBox = new System.Windows.Forms.TextBox();
			this.IniFileBrowseButton = new System.Windows.Forms.Button();
			this.DoorsFileBrowseButton = new System.Windows.Forms.Button();
			this.DeleteIniFileCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label7 = new System.Windows.Forms.Label();
			this.CatalogueYearTextBox = new System.Windows.Forms.TextBox();
			this.UpdateCatalogueYearButton = new System.Windows.Forms.Button();
			this.ControlsTableLayoutPanel.SuspendLayout();
			this.MainTableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// WarningsTextBox
			// 
			this.WarningsTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.WarningsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WarningsTextBox.Location = new System.Drawing.Point(0, 0);
			this.WarningsTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.WarningsTextBox.Multiline = true;
			this.WarningsTextBox.Name = "WarningsTextBox";
			this.WarningsTextBox.ReadOnly = true;
			this.WarningsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.WarningsTextBox.Size = new System.Drawing.Size(880, 218);
			this.WarningsTextBox.TabIndex = 0;
			// 
			// ControlsTableLayoutPanel
			// 
			this.ControlsTableLayoutPanel.AutoSize = true;
			this.ControlsTableLayoutPanel.ColumnCount = 3;
			this.ControlsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.ControlsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.ControlsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.ControlsTableLayoutPanel.Controls.Add(this.label7, 0, 3);
			this.ControlsTableLayoutPanel.Controls.Add(this.DeleteOriginalApplianceFileCheckBox, 1, 9);
			this.ControlsTableLayoutPanel.Controls.Add(this.DeleteDoorsFileCheckBox, 1, 8);
			this.ControlsTableLayoutPanel.Controls.Add(this.CreateCatalogueIdButton, 2, 1);
			this.ControlsTableLayoutPanel.Controls.Add(this.label3, 0, 0);
			this.ControlsTableLayoutPanel.Controls.Add(this.UnitSortOrderComboBox, 1, 4);
			this.ControlsTableLayoutPanel.Controls.Add(this.label2, 0, 4);
			this.ControlsTableLayoutPanel.Controls.Add(this.CatalogueIdTextBox, 1, 1);
			this.ControlsTableLayoutPanel.Controls.Add(this.label4, 0, 1);
			this.ControlsTableLayoutPanel.Controls.Add(this.CatalogueFilePathTextBox, 1, 0);
			this.ControlsTableLayoutPanel.Controls.Add(this.CatalogueTitleTextBox, 1, 2);
			this.ControlsTableLayoutPanel.Controls.Add(this.label1, 0, 2);
			this.ControlsTableLayoutPanel.Controls.Add(this.CatalogueFileBrowseButton, 2, 0);
			this.ControlsTableLayoutPanel.Controls.Add(this.OpenWindowsExplorerCheckBox, 1, 10);
			this.ControlsTableLayoutPanel.Controls.Add(this.label5, 0, 5);
			this.ControlsTableLayoutPanel.Controls.Add(this.label6, 0, 7);
			this.ControlsTableLayoutPanel.Controls.Add(this.IniFilePathTextBox, 1, 5);
			this.ControlsTableLayoutPanel.Controls.Add(this.DoorsFilePathTextBox, 1, 7);
			this.ControlsTableLayoutPanel.Controls.Add(this.IniFileBrowseButton, 2, 5);
			this.ControlsTableLayoutPanel.Controls.Add(this.DoorsFileBrowseButton, 2, 7);
			this.ControlsTableLayoutPanel.Controls.Add(this.DeleteIniFileCheckBox, 1, 6);
			this.ControlsTableLayoutPanel.Controls.Add(this.CatalogueYearTextBox, 1, 3);
			this.ControlsTableLayoutPanel.Controls.Add(this.UpdateCatalogueYearButton, 2, 3);
			this.ControlsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ControlsTableLayoutPanel.Location = new System.Drawing.Point(0, 223);
			this.ControlsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.ControlsTableLayoutPanel.Name = "ControlsTableLayoutPanel";
			this.ControlsTableLayoutPanel.RowCount = 11;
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
			this.ControlsTableLayoutPanel.Size = new System.Drawing.Size(880, 311);
			this.ControlsTableLayoutPanel.TabIndex = 38;
			// 
			// DeleteOriginalApplianceFileCheckBox
			// 
			this.DeleteOriginalApplianceFileCheckBox.AutoSize = true;
			this.DeleteOriginalApplianceFileCheckBox.Checked = true;
			this.DeleteOriginalApplianceFileCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.DeleteOriginalApplianceFileCheckBox.Location = new System.Drawing.Point(150, 257);
			this.DeleteOriginalApplianceFileCheckBox.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.DeleteOriginalApplianceFileCheckBox.Name = "DeleteOriginalApplianceFileCheckBox";
			this.DeleteOriginalApplianceFileCheckBox.Size = new System.Drawing.Size(240, 21);
			this.DeleteOriginalApplianceFileCheckBox.TabIndex = 14;
			this.DeleteOriginalApplianceFileCheckBox.Text = "Delete original appliance .app file";
			this.DeleteOriginalApplianceFileCheckBox.UseVisualStyleBackColor = true;
			// 
			// DeleteDoorsFileCheckBox
			// 
			this.DeleteDoorsFileCheckBox.AutoSize = true;
			this.DeleteDoorsFileCheckBox.Checked = true;
			this.DeleteDoorsFileCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.DeleteDoorsFileCheckBox.Location = new System.Drawing.Point(150, 228);
			this.DeleteDoorsFileCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.DeleteDoorsFileCheckBox.Name = "DeleteDoorsFileCheckBox";
			this.DeleteDoorsFileCheckBox.Size = new System.Drawing.Size(269, 21);
			this.DeleteDoorsFileCheckBox.TabIndex = 13;
			this.DeleteDoorsFileCheckBox.Text = "Delete original doors file after copying";
			this.DeleteDoorsFileCheckBox.UseVisualStyleBackColor = true;
			// 
			// CreateCatalogueIdButton
			// 
			this.CreateCatalogueIdButton.AutoSize = true;
			this.CreateCatalogueIdButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CreateCatalogueIdButton.Location = new System.Drawing.Point(776, 28);
			this.CreateCatalogueIdButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.CreateCatalogueIdButton.Name = "CreateCatalogueIdButton";
			this.CreateCatalogueIdButton.Size = new System.Drawing.Size(104, 28);
			this.CreateCatalogueIdButton.TabIndex = 3;
			this.CreateCatalogueIdButton.Text = "Create GUID";
			this.CreateCatalogueIdButton.UseVisualStyleBackColor = true;
			this.CreateCatalogueIdButton.Click += new System.EventHandler(this.CreateCatalogueIdButton_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Dock = System.Windows.Forms.DockStyle.Right;
			this.label3.Location = new System.Drawing.Point(15, 2);
			this.label3.Margin = new System.Windows.Forms.Padding(0, 2, 0, 4);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(135, 22);
			this.label3.TabIndex = 30;
			this.label3.Text = "Catalogue File Path:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// UnitSortOrderComboBox
			// 
			this.UnitSortOrderComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.UnitSortOrderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.UnitSortOrderComboBox.FormattingEnabled = true;
			this.UnitSortOrderComboBox.Items.AddRange(new object[] {
			"Same as original pricing file",
			"Sorted by ttype",
			"Sorted by group (S number)",
			"Unsorted"});
			this.UnitSortOrderComboBox.Location = new System.Drawing.Point(150, 113);
			this.UnitSortOrderComboBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.UnitSortOrderComboBox.Name = "UnitSortOrderComboBox";
			this.UnitSortOrderComboBox.Size = new System.Drawing.Size(623, 24);
			this.UnitSortOrderComboBox.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.Location = new System.Drawing.Point(0, 113);
			this.label2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(150, 24);
			this.label2.TabIndex = 35;
			this.label2.Text = "Ordering of Units:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CatalogueIdTextBox
			// 
			this.CatalogueIdTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CatalogueIdTextBox.Location = new System.Drawing.Point(150, 28);
			this.CatalogueIdTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.CatalogueIdTextBox.Name = "CatalogueIdTextBox";
			this.CatalogueIdTextBox.Size = new System.Drawing.Size(623, 22);
			this.CatalogueIdTextBox.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label4.Location = new System.Drawing.Point(0, 28);
			this.label4.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(150, 24);
			this.label4.TabIndex = 37;
			this.label4.Text = "Catalogue ID:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CatalogueFilePathTextBox
			// 
			this.CatalogueFilePathTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.CatalogueFilePathTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
			this.CatalogueFilePathTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CatalogueFilePathTextBox.Location = new System.Drawing.Point(150, 2);
			this.CatalogueFilePathTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 4);
			this.CatalogueFilePathTextBox.Name = "CatalogueFilePathTextBox";
			this.CatalogueFilePathTextBox.Size = new System.Drawing.Size(623, 22);
			this.CatalogueFilePathTextBox.TabIndex = 0;
			// 
			// CatalogueTitleTextBox
			// 
			this.CatalogueTitleTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CatalogueTitleTextBox.Location = new System.Drawing.Point(150, 56);
			this.CatalogueTitleTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.CatalogueTitleTextBox.Name = "CatalogueTitleTextBox";
			this.CatalogueTitleTextBox.Size = new System.Drawing.Size(623, 22);
			this.CatalogueTitleTextBox.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(0, 56);
			this.label1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(150, 22);
			this.label1.TabIndex = 32;
			this.label1.Text = "Catalogue Title:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CatalogueFileBrowseButton
			// 
			this.CatalogueFileBrowseButton.AutoSize = true;
			this.CatalogueFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CatalogueFileBrowseButton.Location = new System.Drawing.Point(776, 0);
			this.CatalogueFileBrowseButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.CatalogueFileBrowseButton.Name = "CatalogueFileBrowseButton";
			this.CatalogueFileBrowseButton.Size = new System.Drawing.Size(104, 28);
			this.CatalogueFileBrowseButton.TabIndex = 1;
			this.CatalogueFileBrowseButton.Text = "Browse...";
			this.CatalogueFileBrowseButton.UseVisualStyleBackColor = true;
			this.CatalogueFileBrowseButton.Click += new System.EventHandler(this.CatalogueFileBrowseButton_Click);
			// 
			// OpenWindowsExplorerCheckBox
			// 
			this.OpenWindowsExplorerCheckBox.AutoSize = true;
			this.OpenWindowsExplorerCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OpenWindowsExplorerCheckBox.Location = new System.Drawing.Point(150, 286);
			this.OpenWindowsExplorerCheckBox.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.OpenWindowsExplorerCheckBox.Name = "OpenWindowsExplorerCheckBox";
			this.OpenWindowsExplorerCheckBox.Size = new System.Drawing.Size(623, 21);
			this.OpenWindowsExplorerCheckBox.TabIndex = 15;
			this.OpenWindowsExplorerCheckBox.Text = "Open Windows Explorer to the Catalogue Folder when finished.";
			this.OpenWindowsExplorerCheckBox.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label5.Location = new System.Drawing.Point(0, 141);
			this.label5.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(150, 27);
			this.label5.TabIndex = 38;
			this.label5.Text = "Configuration (.ini) file:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label6.Location = new System.Drawing.Point(0, 197);
			this.label6.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(150, 27);
			this.label6.TabIndex = 39;
			this.label6.Text = "Doors file:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// IniFilePathTextBox
			// 
			this.IniFilePathTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.IniFilePathTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
			this.IniFilePathTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.IniFilePathTextBox.Location = new System.Drawing.Point(150, 143);
			this.IniFilePathTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 4);
			this.IniFilePathTextBox.Name = "IniFilePathTextBox";
			this.IniFilePathTextBox.Size = new System.Drawing.Size(623, 22);
			this.IniFilePathTextBox.TabIndex = 8;
			// 
			// DoorsFilePathTextBox
			// 
			this.DoorsFilePathTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.DoorsFilePathTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
			this.DoorsFilePathTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoorsFilePathTextBox.Location = new System.Drawing.Point(150, 199);
			this.DoorsFilePathTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 4);
			this.DoorsFilePathTextBox.Name = "DoorsFilePathTextBox";
			this.DoorsFilePathTextBox.Size = new System.Drawing.Size(623, 22);
			this.DoorsFilePathTextBox.TabIndex = 11;
			// 
			// IniFileBrowseButton
			// 
			this.IniFileBrowseButton.AutoSize = true;
			this.IniFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.IniFileBrowseButton.Location = new System.Drawing.Point(776, 141);
			this.IniFileBrowseButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
			this.IniFileBrowseButton.Name = "IniFileBrowseButton";
			this.IniFileBrowseButton.Size = new System.Drawing.Size(104, 28);
			this.IniFileBrowseButton.TabIndex = 9;
			this.IniFileBrowseButton.Text = "Browse...";
			this.IniFileBrowseButton.UseVisualStyleBackColor = true;
			this.IniFileBrowseButton.Click += new System.EventHandler(this.IniFileBrowseButton_Click);
			// 
			// DoorsFileBrowseButton
			// 
			this.DoorsFileBrowseButton.AutoSize = true;
			this.DoorsFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoorsFileBrowseButton.Location = new System.Drawing.Point(776, 197);
			this.DoorsFileBrowseButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
			this.DoorsFileBrowseButton.Name = "DoorsFileBrowseButton";
			this.DoorsFileBrowseButton.Size = new System.Drawing.Size(104, 28);
			this.DoorsFileBrowseButton.TabIndex = 12;
			this.DoorsFileBrowseButton.Text = "Browse...";
			this.DoorsFileBrowseButton.UseVisualStyleBackColor = true;
			this.DoorsFileBrowseButton.Click += new System.EventHandler(this.DoorsFileBrowseButton_Click);
			// 
			// DeleteIniFileCheckBox
			// 
			this.DeleteIniFileCheckBox.AutoSize = true;
			this.DeleteIniFileCheckBox.Checked = true;
			this.DeleteIniFileCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.DeleteIniFileCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DeleteIniFileCheckBox.Location = new System.Drawing.Point(150, 172);
			this.DeleteIniFileCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.DeleteIniFileCheckBox.Name = "DeleteIniFileCheckBox";
			this.DeleteIniFileCheckBox.Size = new System.Drawing.Size(623, 21);
			this.DeleteIniFileCheckBox.TabIndex = 10;
			this.DeleteIniFileCheckBox.Text = "Delete original .ini file after copying";
			this.DeleteIniFileCheckBox.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(684, 560);
			this.okButton.Margin = new System.Windows.Forms.Padding(4);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(100, 28);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(792, 560);
			this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(100, 28);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// MainTableLayoutPanel
			// 
			this.MainTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.MainTableLayoutPanel.ColumnCount = 1;
			this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.MainTableLayoutPanel.Controls.Add(this.ControlsTableLayoutPanel, 0, 1);
			this.MainTableLayoutPanel.Controls.Add(this.WarningsTextBox, 0, 0);
			this.MainTableLayoutPanel.Location = new System.Drawing.Point(12, 15);
			this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
			this.MainTableLayoutPanel.RowCount = 2;
			this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.MainTableLayoutPanel.Size = new System.Drawing.Size(880, 534);
			this.MainTableLayoutPanel.TabIndex = 2;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label7.Location = new System.Drawing.Point(0, 82);
			this.label7.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(150, 27);
			this.label7.TabIndex = 40;
			this.label7.Text = "Catalogue Year:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CatalogueYearTextBox
			// 
			this.CatalogueYearTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CatalogueYearTextBox.Location = new System.Drawing.Point(150, 82);
			this.CatalogueYearTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.CatalogueYearTextBox.Name = "CatalogueYearTextBox";
			this.CatalogueYearTextBox.Size = new System.Drawing.Size(623, 22);
			this.CatalogueYearTextBox.TabIndex = 5;
			// 
			// UpdateCatalogueYearButton
			// 
			this.UpdateCatalogueYearButton.AutoSize = true;
			this.UpdateCatalogueYearButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UpdateCatalogueYearButton.Location = new System.Drawing.Point(776, 82);
			this.UpdateCatalogueYearButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
			this.UpdateCatalogueYearButton.Name = "UpdateCatalogueYearButton";
			this.UpdateCatalogueYearButton.Size = new System.Drawing.Size(104, 28);
			this.UpdateCatalogueYearButton.TabIndex = 6;
			this.UpdateCatalogueYearButton.Text = "Update...";
			this.UpdateCatalogueYearButton.UseVisualStyleBackColor = true;
			this.UpdateCatalogueYearButton.Click += new System.EventHandler(this.UpdateCatalogueYearButton_Click);
			// 
			// CatalogueBundleConfigurationForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(908, 603);
			this.Controls.Add(this.MainTableLayoutPanel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "CatalogueBundleConfigurationForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Catalogue Bundle Configuration";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CatalogueBundleConfigurationForm_FormClosing);
			this.ControlsTableLayoutPanel.ResumeLayout(false);
			this.ControlsTableLayoutPanel.PerformLayout();
			this.MainTableLayoutPanel.ResumeLayout(false);
			this.MainTableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.TextBox WarningsTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox CatalogueFilePathTextBox;
		private System.Windows.Forms.Button CatalogueFileBrowseButton;
		private System.Windows.Forms.CheckBox OpenWindowsExplorerCheckBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox CatalogueTitleTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox UnitSortOrderComboBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox CatalogueIdTextBox;
		private System.Windows.Forms.TableLayoutPanel ControlsTableLayoutPanel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox IniFilePathTextBox;
		private System.Windows.Forms.TextBox DoorsFilePathTextBox;
		private System.Windows.Forms.Button IniFileBrowseButton;
		private System.Windows.Forms.Button DoorsFileBrowseButton;
		private System.Windows.Forms.TableLayoutPanel MainTableLayoutPanel;
		private System.Windows.Forms.Button CreateCatalogueIdButton;
		private System.Windows.Forms.CheckBox DeleteOriginalApplianceFileCheckBox;
		private System.Windows.Forms.CheckBox DeleteDoorsFileCheckBox;
		private System.Windows.Forms.CheckBox DeleteIniFileCheckBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox CatalogueYearTextBox;
		private System.Windows.Forms.Button UpdateCatalogueYearButton;
	}
}
