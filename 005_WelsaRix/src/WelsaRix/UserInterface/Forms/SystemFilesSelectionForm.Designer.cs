namespace WelsaRix.UserInterface.Forms
{
    partial class SystemFilesSelectionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemFilesSelectionForm));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.BaseUnitFileBrowseButton = new System.Windows.Forms.Button();
            this.WallUnitFileBrowseButton = new System.Windows.Forms.Button();
            this.DoorArrangementFileBrowseButton = new System.Windows.Forms.Button();
            this.BaseUnitFileTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.WallUnitFileTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DoorArrangementFileTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ApplianceDefinitionsFileTextBox = new System.Windows.Forms.TextBox();
            this.ApplianceDefinitionsFileBrowseButton = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.ApplianceGroupsFileTextBox = new System.Windows.Forms.TextBox();
            this.ApplianceGroupsFileBrowseButton = new System.Windows.Forms.Button();
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.UserWallUnitFileBrowseButton = new System.Windows.Forms.Button();
            this.UserBaseUnitFileBrowseButton = new System.Windows.Forms.Button();
            this.UserWallUnitFileTextBox = new System.Windows.Forms.TextBox();
            this.UserBaseUnitFileTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.CustomDoorArrangementFileBrowseButton = new System.Windows.Forms.Button();
            this.CustomDoorArrangementFileTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.OkCancelTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TableLayoutPanel.SuspendLayout();
            this.OkCancelTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(592, 0);
            this.okButton.Margin = new System.Windows.Forms.Padding(0);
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
            this.cancelButton.Location = new System.Drawing.Point(696, 0);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 28);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // BaseUnitFileBrowseButton
            // 
            this.BaseUnitFileBrowseButton.AutoSize = true;
            this.BaseUnitFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseUnitFileBrowseButton.Location = new System.Drawing.Point(708, 12);
            this.BaseUnitFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 4);
            this.BaseUnitFileBrowseButton.Name = "BaseUnitFileBrowseButton";
            this.BaseUnitFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.BaseUnitFileBrowseButton.TabIndex = 1;
            this.BaseUnitFileBrowseButton.Text = "Browse...";
            this.BaseUnitFileBrowseButton.UseVisualStyleBackColor = true;
            this.BaseUnitFileBrowseButton.Click += new System.EventHandler(this.BaseUnitFileBrowseButton_Click);
            // 
            // WallUnitFileBrowseButton
            // 
            this.WallUnitFileBrowseButton.AutoSize = true;
            this.WallUnitFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WallUnitFileBrowseButton.Location = new System.Drawing.Point(708, 84);
            this.WallUnitFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 4);
            this.WallUnitFileBrowseButton.Name = "WallUnitFileBrowseButton";
            this.WallUnitFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.WallUnitFileBrowseButton.TabIndex = 5;
            this.WallUnitFileBrowseButton.Text = "Browse...";
            this.WallUnitFileBrowseButton.UseVisualStyleBackColor = true;
            this.WallUnitFileBrowseButton.Click += new System.EventHandler(this.WallUnitFileBrowseButton_Click);
            // 
            // DoorArrangementFileBrowseButton
            // 
            this.DoorArrangementFileBrowseButton.AutoSize = true;
            this.DoorArrangementFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorArrangementFileBrowseButton.Location = new System.Drawing.Point(708, 156);
            this.DoorArrangementFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 4);
            this.DoorArrangementFileBrowseButton.Name = "DoorArrangementFileBrowseButton";
            this.DoorArrangementFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.DoorArrangementFileBrowseButton.TabIndex = 9;
            this.DoorArrangementFileBrowseButton.Text = "Browse...";
            this.DoorArrangementFileBrowseButton.UseVisualStyleBackColor = true;
            this.DoorArrangementFileBrowseButton.Click += new System.EventHandler(this.DoorArrangementFileBrowseButton_Click);
            // 
            // BaseUnitFileTextBox
            // 
            this.BaseUnitFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.BaseUnitFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.BaseUnitFileTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseUnitFileTextBox.Location = new System.Drawing.Point(310, 14);
            this.BaseUnitFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.BaseUnitFileTextBox.Name = "BaseUnitFileTextBox";
            this.BaseUnitFileTextBox.Size = new System.Drawing.Size(394, 22);
            this.BaseUnitFileTextBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(298, 27);
            this.label1.TabIndex = 18;
            this.label1.Text = "BASEUNIT.TXT File Path:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(12, 89);
            this.label2.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(298, 27);
            this.label2.TabIndex = 20;
            this.label2.Text = "WALLUNIT.TXT File Path:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // WallUnitFileTextBox
            // 
            this.WallUnitFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.WallUnitFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.WallUnitFileTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WallUnitFileTextBox.Location = new System.Drawing.Point(310, 86);
            this.WallUnitFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.WallUnitFileTextBox.Name = "WallUnitFileTextBox";
            this.WallUnitFileTextBox.Size = new System.Drawing.Size(394, 22);
            this.WallUnitFileTextBox.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(12, 161);
            this.label3.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(298, 27);
            this.label3.TabIndex = 22;
            this.label3.Text = "DOOR_ARR.COD File Path:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DoorArrangementFileTextBox
            // 
            this.DoorArrangementFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.DoorArrangementFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.DoorArrangementFileTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoorArrangementFileTextBox.Location = new System.Drawing.Point(310, 158);
            this.DoorArrangementFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.DoorArrangementFileTextBox.Name = "DoorArrangementFileTextBox";
            this.DoorArrangementFileTextBox.Size = new System.Drawing.Size(394, 22);
            this.DoorArrangementFileTextBox.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(12, 233);
            this.label4.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(298, 35);
            this.label4.TabIndex = 25;
            this.label4.Text = "DATAPL.APP File Path:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ApplianceDefinitionsFileTextBox
            // 
            this.ApplianceDefinitionsFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.ApplianceDefinitionsFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.ApplianceDefinitionsFileTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceDefinitionsFileTextBox.Location = new System.Drawing.Point(310, 230);
            this.ApplianceDefinitionsFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.ApplianceDefinitionsFileTextBox.Name = "ApplianceDefinitionsFileTextBox";
            this.ApplianceDefinitionsFileTextBox.Size = new System.Drawing.Size(394, 22);
            this.ApplianceDefinitionsFileTextBox.TabIndex = 12;
            // 
            // ApplianceDefinitionsFileBrowseButton
            // 
            this.ApplianceDefinitionsFileBrowseButton.AutoSize = true;
            this.ApplianceDefinitionsFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceDefinitionsFileBrowseButton.Location = new System.Drawing.Point(708, 228);
            this.ApplianceDefinitionsFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 12);
            this.ApplianceDefinitionsFileBrowseButton.Name = "ApplianceDefinitionsFileBrowseButton";
            this.ApplianceDefinitionsFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.ApplianceDefinitionsFileBrowseButton.TabIndex = 13;
            this.ApplianceDefinitionsFileBrowseButton.Text = "Browse...";
            this.ApplianceDefinitionsFileBrowseButton.UseVisualStyleBackColor = true;
            this.ApplianceDefinitionsFileBrowseButton.Click += new System.EventHandler(this.ApplianceDefinitionsFileBrowseButton_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(12, 273);
            this.label5.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(298, 23);
            this.label5.TabIndex = 28;
            this.label5.Text = "APPLTYPE.COD File Path:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ApplianceGroupsFileTextBox
            // 
            this.ApplianceGroupsFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.ApplianceGroupsFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.ApplianceGroupsFileTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceGroupsFileTextBox.Location = new System.Drawing.Point(310, 270);
            this.ApplianceGroupsFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.ApplianceGroupsFileTextBox.Name = "ApplianceGroupsFileTextBox";
            this.ApplianceGroupsFileTextBox.Size = new System.Drawing.Size(394, 22);
            this.ApplianceGroupsFileTextBox.TabIndex = 14;
            // 
            // ApplianceGroupsFileBrowseButton
            // 
            this.ApplianceGroupsFileBrowseButton.AutoSize = true;
            this.ApplianceGroupsFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplianceGroupsFileBrowseButton.Location = new System.Drawing.Point(708, 268);
            this.ApplianceGroupsFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.ApplianceGroupsFileBrowseButton.Name = "ApplianceGroupsFileBrowseButton";
            this.ApplianceGroupsFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.ApplianceGroupsFileBrowseButton.TabIndex = 15;
            this.ApplianceGroupsFileBrowseButton.Text = "Browse...";
            this.ApplianceGroupsFileBrowseButton.UseVisualStyleBackColor = true;
            this.ApplianceGroupsFileBrowseButton.Click += new System.EventHandler(this.ApplianceGroupsFileBrowseButton_Click);
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.AutoSize = true;
            this.TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TableLayoutPanel.ColumnCount = 5;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.Controls.Add(this.UserWallUnitFileBrowseButton, 3, 4);
            this.TableLayoutPanel.Controls.Add(this.UserBaseUnitFileBrowseButton, 3, 2);
            this.TableLayoutPanel.Controls.Add(this.UserWallUnitFileTextBox, 2, 4);
            this.TableLayoutPanel.Controls.Add(this.UserBaseUnitFileTextBox, 2, 2);
            this.TableLayoutPanel.Controls.Add(this.label8, 1, 4);
            this.TableLayoutPanel.Controls.Add(this.label7, 1, 2);
            this.TableLayoutPanel.Controls.Add(this.CustomDoorArrangementFileBrowseButton, 3, 6);
            this.TableLayoutPanel.Controls.Add(this.CustomDoorArrangementFileTextBox, 2, 6);
            this.TableLayoutPanel.Controls.Add(this.label6, 1, 6);
            this.TableLayoutPanel.Controls.Add(this.label1, 1, 1);
            this.TableLayoutPanel.Controls.Add(this.ApplianceGroupsFileBrowseButton, 3, 8);
            this.TableLayoutPanel.Controls.Add(this.label5, 1, 8);
            this.TableLayoutPanel.Controls.Add(this.BaseUnitFileTextBox, 2, 1);
            this.TableLayoutPanel.Controls.Add(this.BaseUnitFileBrowseButton, 3, 1);
            this.TableLayoutPanel.Controls.Add(this.label2, 1, 3);
            this.TableLayoutPanel.Controls.Add(this.ApplianceDefinitionsFileBrowseButton, 3, 7);
            this.TableLayoutPanel.Controls.Add(this.ApplianceDefinitionsFileTextBox, 2, 7);
            this.TableLayoutPanel.Controls.Add(this.label4, 1, 7);
            this.TableLayoutPanel.Controls.Add(this.WallUnitFileTextBox, 2, 3);
            this.TableLayoutPanel.Controls.Add(this.WallUnitFileBrowseButton, 3, 3);
            this.TableLayoutPanel.Controls.Add(this.label3, 1, 5);
            this.TableLayoutPanel.Controls.Add(this.DoorArrangementFileBrowseButton, 3, 5);
            this.TableLayoutPanel.Controls.Add(this.DoorArrangementFileTextBox, 2, 5);
            this.TableLayoutPanel.Controls.Add(this.ApplianceGroupsFileTextBox, 2, 8);
            this.TableLayoutPanel.Controls.Add(this.OkCancelTableLayoutPanel, 1, 9);
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 11;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.Size = new System.Drawing.Size(820, 408);
            this.TableLayoutPanel.TabIndex = 29;
            // 
            // UserWallUnitFileBrowseButton
            // 
            this.UserWallUnitFileBrowseButton.AutoSize = true;
            this.UserWallUnitFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserWallUnitFileBrowseButton.Location = new System.Drawing.Point(708, 116);
            this.UserWallUnitFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 12);
            this.UserWallUnitFileBrowseButton.Name = "UserWallUnitFileBrowseButton";
            this.UserWallUnitFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.UserWallUnitFileBrowseButton.TabIndex = 7;
            this.UserWallUnitFileBrowseButton.Text = "Browse...";
            this.UserWallUnitFileBrowseButton.UseVisualStyleBackColor = true;
            this.UserWallUnitFileBrowseButton.Click += new System.EventHandler(this.UserWallUnitFileBrowseButton_Click);
            // 
            // UserBaseUnitFileBrowseButton
            // 
            this.UserBaseUnitFileBrowseButton.AutoSize = true;
            this.UserBaseUnitFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserBaseUnitFileBrowseButton.Location = new System.Drawing.Point(708, 44);
            this.UserBaseUnitFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 12);
            this.UserBaseUnitFileBrowseButton.Name = "UserBaseUnitFileBrowseButton";
            this.UserBaseUnitFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.UserBaseUnitFileBrowseButton.TabIndex = 3;
            this.UserBaseUnitFileBrowseButton.Text = "Browse...";
            this.UserBaseUnitFileBrowseButton.UseVisualStyleBackColor = true;
            this.UserBaseUnitFileBrowseButton.Click += new System.EventHandler(this.UserBaseUnitFileBrowseButton_Click);
            // 
            // UserWallUnitFileTextBox
            // 
            this.UserWallUnitFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.UserWallUnitFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.UserWallUnitFileTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserWallUnitFileTextBox.Location = new System.Drawing.Point(310, 118);
            this.UserWallUnitFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.UserWallUnitFileTextBox.Name = "UserWallUnitFileTextBox";
            this.UserWallUnitFileTextBox.Size = new System.Drawing.Size(394, 22);
            this.UserWallUnitFileTextBox.TabIndex = 6;
            // 
            // UserBaseUnitFileTextBox
            // 
            this.UserBaseUnitFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.UserBaseUnitFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.UserBaseUnitFileTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserBaseUnitFileTextBox.Location = new System.Drawing.Point(310, 46);
            this.UserBaseUnitFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.UserBaseUnitFileTextBox.Name = "UserBaseUnitFileTextBox";
            this.UserBaseUnitFileTextBox.Size = new System.Drawing.Size(394, 22);
            this.UserBaseUnitFileTextBox.TabIndex = 2;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point(12, 121);
            this.label8.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(298, 35);
            this.label8.TabIndex = 32;
            this.label8.Text = "(Optional) User WALLUNIT.TXT File Path:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(12, 49);
            this.label7.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(298, 35);
            this.label7.TabIndex = 31;
            this.label7.Text = "(Optional) User BASEUNIT.TXT File Path:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CustomDoorArrangementFileBrowseButton
            // 
            this.CustomDoorArrangementFileBrowseButton.AutoSize = true;
            this.CustomDoorArrangementFileBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomDoorArrangementFileBrowseButton.Location = new System.Drawing.Point(708, 188);
            this.CustomDoorArrangementFileBrowseButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 12);
            this.CustomDoorArrangementFileBrowseButton.Name = "CustomDoorArrangementFileBrowseButton";
            this.CustomDoorArrangementFileBrowseButton.Size = new System.Drawing.Size(100, 28);
            this.CustomDoorArrangementFileBrowseButton.TabIndex = 11;
            this.CustomDoorArrangementFileBrowseButton.Text = "Browse...";
            this.CustomDoorArrangementFileBrowseButton.UseVisualStyleBackColor = true;
            this.CustomDoorArrangementFileBrowseButton.Click += new System.EventHandler(this.CustomDoorArrangementFileBrowseButton_Click);
            // 
            // CustomDoorArrangementFileTextBox
            // 
            this.CustomDoorArrangementFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CustomDoorArrangementFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.CustomDoorArrangementFileTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomDoorArrangementFileTextBox.Location = new System.Drawing.Point(310, 190);
            this.CustomDoorArrangementFileTextBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.CustomDoorArrangementFileTextBox.Name = "CustomDoorArrangementFileTextBox";
            this.CustomDoorArrangementFileTextBox.Size = new System.Drawing.Size(394, 22);
            this.CustomDoorArrangementFileTextBox.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(12, 193);
            this.label6.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(298, 35);
            this.label6.TabIndex = 30;
            this.label6.Text = "Internal Custom Door Arrangement File Name:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // OkCancelTableLayoutPanel
            // 
            this.OkCancelTableLayoutPanel.AutoSize = true;
            this.OkCancelTableLayoutPanel.ColumnCount = 3;
            this.TableLayoutPanel.SetColumnSpan(this.OkCancelTableLayoutPanel, 3);
            this.OkCancelTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.OkCancelTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.OkCancelTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.OkCancelTableLayoutPanel.Controls.Add(this.cancelButton, 2, 0);
            this.OkCancelTableLayoutPanel.Controls.Add(this.okButton, 1, 0);
            this.OkCancelTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OkCancelTableLayoutPanel.Location = new System.Drawing.Point(12, 316);
            this.OkCancelTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.OkCancelTableLayoutPanel.Name = "OkCancelTableLayoutPanel";
            this.OkCancelTableLayoutPanel.RowCount = 1;
            this.OkCancelTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.OkCancelTableLayoutPanel.Size = new System.Drawing.Size(796, 28);
            this.OkCancelTableLayoutPanel.TabIndex = 29;
            // 
            // SystemFilesSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(820, 408);
            this.Controls.Add(this.TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SystemFilesSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ArtiCAD System Files";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SystemFilesSelectionForm_FormClosing);
            this.TableLayoutPanel.ResumeLayout(false);
            this.TableLayoutPanel.PerformLayout();
            this.OkCancelTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button BaseUnitFileBrowseButton;
        private System.Windows.Forms.Button WallUnitFileBrowseButton;
        private System.Windows.Forms.Button DoorArrangementFileBrowseButton;
        private System.Windows.Forms.TextBox BaseUnitFileTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox WallUnitFileTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox DoorArrangementFileTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox ApplianceDefinitionsFileTextBox;
        private System.Windows.Forms.Button ApplianceDefinitionsFileBrowseButton;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox ApplianceGroupsFileTextBox;
        private System.Windows.Forms.Button ApplianceGroupsFileBrowseButton;
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanel;
        private System.Windows.Forms.Button CustomDoorArrangementFileBrowseButton;
        private System.Windows.Forms.TextBox CustomDoorArrangementFileTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TableLayoutPanel OkCancelTableLayoutPanel;
        private System.Windows.Forms.Button UserWallUnitFileBrowseButton;
        private System.Windows.Forms.Button UserBaseUnitFileBrowseButton;
        private System.Windows.Forms.TextBox UserWallUnitFileTextBox;
        private System.Windows.Forms.TextBox UserBaseUnitFileTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
    }
}
