namespace CatalogueApplianceReader.Forms
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.CatalogueList = new System.Windows.Forms.ListBox();
            this.SelectCataloguesButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.BuildButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.GraphicsFolder = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.StatusList = new System.Windows.Forms.ListBox();
            this.ConversionProgress = new System.Windows.Forms.ProgressBar();
            this.DoConversion = new System.Windows.Forms.CheckBox();
            this.CopyOver = new System.Windows.Forms.CheckBox();
            this.IncludeUnitName = new System.Windows.Forms.CheckBox();
            this.OptionsBox = new System.Windows.Forms.GroupBox();
            this.Encryption = new System.Windows.Forms.CheckBox();
            this.LimitRun = new System.Windows.Forms.CheckBox();
            this.GenerateTapPoints = new System.Windows.Forms.CheckBox();
            this.GenerateLeftAndRight = new System.Windows.Forms.CheckBox();
            this.GeneratePlan = new System.Windows.Forms.CheckBox();
            this.GenerateGraphics = new System.Windows.Forms.CheckBox();
            this.EncryptFile = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.KeyTextBox = new System.Windows.Forms.TextBox();
            this.MaterialsButton = new System.Windows.Forms.Button();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.CopyStatusButton = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textFilter = new System.Windows.Forms.TextBox();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.OptionsBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CatalogueList
            // 
            this.CatalogueList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CatalogueList.FormattingEnabled = true;
            this.CatalogueList.Location = new System.Drawing.Point(12, 34);
            this.CatalogueList.Name = "CatalogueList";
            this.CatalogueList.Size = new System.Drawing.Size(522, 173);
            this.CatalogueList.TabIndex = 0;
            // 
            // SelectCataloguesButton
            // 
            this.SelectCataloguesButton.Location = new System.Drawing.Point(11, 5);
            this.SelectCataloguesButton.Name = "SelectCataloguesButton";
            this.SelectCataloguesButton.Size = new System.Drawing.Size(121, 23);
            this.SelectCataloguesButton.TabIndex = 2;
            this.SelectCataloguesButton.Text = "Select Catalogues...";
            this.SelectCataloguesButton.UseVisualStyleBackColor = true;
            this.SelectCataloguesButton.Click += new System.EventHandler(this.OnSelectCatalogues);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(459, 592);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // BuildButton
            // 
            this.BuildButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BuildButton.Enabled = false;
            this.BuildButton.Location = new System.Drawing.Point(11, 592);
            this.BuildButton.Name = "BuildButton";
            this.BuildButton.Size = new System.Drawing.Size(75, 23);
            this.BuildButton.TabIndex = 4;
            this.BuildButton.Text = "Build...";
            this.BuildButton.UseVisualStyleBackColor = true;
            this.BuildButton.Click += new System.EventHandler(this.OnBuildClick);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 566);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Graphics Folder";
            // 
            // GraphicsFolder
            // 
            this.GraphicsFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.GraphicsFolder.Location = new System.Drawing.Point(99, 563);
            this.GraphicsFolder.Name = "GraphicsFolder";
            this.GraphicsFolder.Size = new System.Drawing.Size(100, 20);
            this.GraphicsFolder.TabIndex = 6;
            this.GraphicsFolder.Tag = "1";
            this.GraphicsFolder.Text = "New3D\\SHD";
            this.GraphicsFolder.MouseEnter += new System.EventHandler(this.OnTextEnter);
            this.GraphicsFolder.MouseLeave += new System.EventHandler(this.OnTextLeave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 230);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Status";
            // 
            // StatusList
            // 
            this.StatusList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StatusList.FormattingEnabled = true;
            this.StatusList.HorizontalScrollbar = true;
            this.StatusList.Location = new System.Drawing.Point(12, 251);
            this.StatusList.Name = "StatusList";
            this.StatusList.ScrollAlwaysVisible = true;
            this.StatusList.Size = new System.Drawing.Size(522, 173);
            this.StatusList.TabIndex = 8;
            // 
            // ConversionProgress
            // 
            this.ConversionProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConversionProgress.Location = new System.Drawing.Point(12, 433);
            this.ConversionProgress.Name = "ConversionProgress";
            this.ConversionProgress.Size = new System.Drawing.Size(522, 23);
            this.ConversionProgress.TabIndex = 9;
            // 
            // DoConversion
            // 
            this.DoConversion.AutoSize = true;
            this.DoConversion.Checked = true;
            this.DoConversion.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DoConversion.Location = new System.Drawing.Point(304, 19);
            this.DoConversion.Name = "DoConversion";
            this.DoConversion.Size = new System.Drawing.Size(96, 17);
            this.DoConversion.TabIndex = 10;
            this.DoConversion.Text = "Do Conversion";
            this.DoConversion.UseVisualStyleBackColor = true;
            // 
            // CopyOver
            // 
            this.CopyOver.AutoSize = true;
            this.CopyOver.Checked = true;
            this.CopyOver.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CopyOver.Location = new System.Drawing.Point(6, 19);
            this.CopyOver.Name = "CopyOver";
            this.CopyOver.Size = new System.Drawing.Size(101, 17);
            this.CopyOver.TabIndex = 11;
            this.CopyOver.Text = "Force Overwrite";
            this.CopyOver.UseVisualStyleBackColor = true;
            // 
            // IncludeUnitName
            // 
            this.IncludeUnitName.AutoSize = true;
            this.IncludeUnitName.Checked = true;
            this.IncludeUnitName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IncludeUnitName.Location = new System.Drawing.Point(6, 42);
            this.IncludeUnitName.Name = "IncludeUnitName";
            this.IncludeUnitName.Size = new System.Drawing.Size(111, 17);
            this.IncludeUnitName.TabIndex = 12;
            this.IncludeUnitName.Text = "Include Unit Code";
            this.IncludeUnitName.UseVisualStyleBackColor = true;
            // 
            // OptionsBox
            // 
            this.OptionsBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OptionsBox.Controls.Add(this.Encryption);
            this.OptionsBox.Controls.Add(this.LimitRun);
            this.OptionsBox.Controls.Add(this.GenerateTapPoints);
            this.OptionsBox.Controls.Add(this.GenerateLeftAndRight);
            this.OptionsBox.Controls.Add(this.GeneratePlan);
            this.OptionsBox.Controls.Add(this.GenerateGraphics);
            this.OptionsBox.Controls.Add(this.CopyOver);
            this.OptionsBox.Controls.Add(this.IncludeUnitName);
            this.OptionsBox.Controls.Add(this.DoConversion);
            this.OptionsBox.Enabled = false;
            this.OptionsBox.Location = new System.Drawing.Point(12, 462);
            this.OptionsBox.Name = "OptionsBox";
            this.OptionsBox.Size = new System.Drawing.Size(522, 95);
            this.OptionsBox.TabIndex = 13;
            this.OptionsBox.TabStop = false;
            this.OptionsBox.Text = "Options";
            // 
            // Encryption
            // 
            this.Encryption.AutoSize = true;
            this.Encryption.Location = new System.Drawing.Point(304, 65);
            this.Encryption.Name = "Encryption";
            this.Encryption.Size = new System.Drawing.Size(76, 17);
            this.Encryption.TabIndex = 19;
            this.Encryption.Text = "Encryption";
            this.Encryption.UseVisualStyleBackColor = true;
            // 
            // LimitRun
            // 
            this.LimitRun.AutoSize = true;
            this.LimitRun.Location = new System.Drawing.Point(304, 42);
            this.LimitRun.Name = "LimitRun";
            this.LimitRun.Size = new System.Drawing.Size(70, 17);
            this.LimitRun.TabIndex = 18;
            this.LimitRun.Text = "Limit Run";
            this.LimitRun.UseVisualStyleBackColor = true;
            // 
            // GenerateTapPoints
            // 
            this.GenerateTapPoints.AutoSize = true;
            this.GenerateTapPoints.Checked = true;
            this.GenerateTapPoints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GenerateTapPoints.Location = new System.Drawing.Point(6, 65);
            this.GenerateTapPoints.Name = "GenerateTapPoints";
            this.GenerateTapPoints.Size = new System.Drawing.Size(124, 17);
            this.GenerateTapPoints.TabIndex = 17;
            this.GenerateTapPoints.Text = "Generate Tap Points";
            this.GenerateTapPoints.UseVisualStyleBackColor = true;
            // 
            // GenerateLeftAndRight
            // 
            this.GenerateLeftAndRight.AutoSize = true;
            this.GenerateLeftAndRight.Checked = true;
            this.GenerateLeftAndRight.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GenerateLeftAndRight.Location = new System.Drawing.Point(144, 65);
            this.GenerateLeftAndRight.Name = "GenerateLeftAndRight";
            this.GenerateLeftAndRight.Size = new System.Drawing.Size(140, 17);
            this.GenerateLeftAndRight.TabIndex = 16;
            this.GenerateLeftAndRight.Text = "Generate Left and Right";
            this.GenerateLeftAndRight.UseVisualStyleBackColor = true;
            // 
            // GeneratePlan
            // 
            this.GeneratePlan.AutoSize = true;
            this.GeneratePlan.Checked = true;
            this.GeneratePlan.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GeneratePlan.Location = new System.Drawing.Point(144, 42);
            this.GeneratePlan.Name = "GeneratePlan";
            this.GeneratePlan.Size = new System.Drawing.Size(139, 17);
            this.GeneratePlan.TabIndex = 14;
            this.GeneratePlan.Text = "Generate Plan Graphics";
            this.GeneratePlan.UseVisualStyleBackColor = true;
            // 
            // GenerateGraphics
            // 
            this.GenerateGraphics.AutoSize = true;
            this.GenerateGraphics.Checked = true;
            this.GenerateGraphics.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GenerateGraphics.Location = new System.Drawing.Point(144, 19);
            this.GenerateGraphics.Name = "GenerateGraphics";
            this.GenerateGraphics.Size = new System.Drawing.Size(132, 17);
            this.GenerateGraphics.TabIndex = 13;
            this.GenerateGraphics.Text = "Generate 3D Graphics";
            this.GenerateGraphics.UseVisualStyleBackColor = true;
            // 
            // EncryptFile
            // 
            this.EncryptFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.EncryptFile.Location = new System.Drawing.Point(99, 592);
            this.EncryptFile.Name = "EncryptFile";
            this.EncryptFile.Size = new System.Drawing.Size(75, 23);
            this.EncryptFile.TabIndex = 14;
            this.EncryptFile.Text = "Encrypt...";
            this.EncryptFile.UseVisualStyleBackColor = true;
            this.EncryptFile.Click += new System.EventHandler(this.OnEncryptFile);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(373, 566);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Licence Feature No.";
            // 
            // KeyTextBox
            // 
            this.KeyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.KeyTextBox.Location = new System.Drawing.Point(483, 563);
            this.KeyTextBox.Name = "KeyTextBox";
            this.KeyTextBox.Size = new System.Drawing.Size(51, 20);
            this.KeyTextBox.TabIndex = 16;
            this.KeyTextBox.Tag = "2";
            this.KeyTextBox.Text = "101";
            this.KeyTextBox.MouseEnter += new System.EventHandler(this.OnTextEnter);
            this.KeyTextBox.MouseLeave += new System.EventHandler(this.OnTextLeave);
            // 
            // MaterialsButton
            // 
            this.MaterialsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.MaterialsButton.Location = new System.Drawing.Point(186, 592);
            this.MaterialsButton.Name = "MaterialsButton";
            this.MaterialsButton.Size = new System.Drawing.Size(75, 23);
            this.MaterialsButton.TabIndex = 17;
            this.MaterialsButton.Text = "Materials...";
            this.MaterialsButton.UseVisualStyleBackColor = true;
            this.MaterialsButton.Click += new System.EventHandler(this.OnMaterialsUpdate);
            // 
            // RefreshButton
            // 
            this.RefreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RefreshButton.Location = new System.Drawing.Point(276, 592);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(75, 23);
            this.RefreshButton.TabIndex = 18;
            this.RefreshButton.Text = "Refresh...";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.OnRefresh);
            // 
            // CopyStatusButton
            // 
            this.CopyStatusButton.Location = new System.Drawing.Point(135, 225);
            this.CopyStatusButton.Name = "CopyStatusButton";
            this.CopyStatusButton.Size = new System.Drawing.Size(75, 23);
            this.CopyStatusButton.TabIndex = 19;
            this.CopyStatusButton.Text = "Copy...";
            this.CopyStatusButton.UseVisualStyleBackColor = true;
            this.CopyStatusButton.Click += new System.EventHandler(this.OnCopyStatus);
            // 
            // ClearButton
            // 
            this.ClearButton.Location = new System.Drawing.Point(54, 225);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(75, 23);
            this.ClearButton.TabIndex = 20;
            this.ClearButton.Text = "Clear";
            this.ClearButton.UseVisualStyleBackColor = true;
            this.ClearButton.Click += new System.EventHandler(this.OnClearStatus);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(215, 566);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Filter";
            // 
            // textFilter
            // 
            this.textFilter.Location = new System.Drawing.Point(250, 563);
            this.textFilter.Name = "textFilter";
            this.textFilter.Size = new System.Drawing.Size(100, 20);
            this.textFilter.TabIndex = 22;
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(367, 592);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(75, 23);
            this.buttonOpen.TabIndex = 23;
            this.buttonOpen.Text = "Open...";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.OnOpenAndProcess);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "grd";
            this.openFileDialog.FileName = "openFileDialog1";
            this.openFileDialog.Filter = "Graphics files (*.grd)|*.grd";
            this.openFileDialog.Title = "Select Graphics file to process";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 626);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.textFilter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ClearButton);
            this.Controls.Add(this.CopyStatusButton);
            this.Controls.Add(this.RefreshButton);
            this.Controls.Add(this.MaterialsButton);
            this.Controls.Add(this.KeyTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.EncryptFile);
            this.Controls.Add(this.OptionsBox);
            this.Controls.Add(this.ConversionProgress);
            this.Controls.Add(this.StatusList);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.GraphicsFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BuildButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.SelectCataloguesButton);
            this.Controls.Add(this.CatalogueList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "Catalogue Appliance Reader";
            this.OptionsBox.ResumeLayout(false);
            this.OptionsBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        
        private System.Windows.Forms.ListBox CatalogueList;
        private System.Windows.Forms.Button SelectCataloguesButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button BuildButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox GraphicsFolder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox StatusList;
        private System.Windows.Forms.ProgressBar ConversionProgress;
        private System.Windows.Forms.CheckBox DoConversion;
        private System.Windows.Forms.CheckBox CopyOver;
        private System.Windows.Forms.CheckBox IncludeUnitName;
        private System.Windows.Forms.GroupBox OptionsBox;
        private System.Windows.Forms.CheckBox GeneratePlan;
        private System.Windows.Forms.CheckBox GenerateGraphics;
        private System.Windows.Forms.CheckBox GenerateTapPoints;
        private System.Windows.Forms.CheckBox GenerateLeftAndRight;
        private System.Windows.Forms.CheckBox LimitRun;
        private System.Windows.Forms.Button EncryptFile;
        private System.Windows.Forms.CheckBox Encryption;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox KeyTextBox;
        private System.Windows.Forms.Button MaterialsButton;
        private System.Windows.Forms.Button RefreshButton;
        private System.Windows.Forms.Button CopyStatusButton;
        private System.Windows.Forms.Button ClearButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textFilter;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
