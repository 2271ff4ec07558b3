namespace WelsaRix.UserInterface.Controls
{
    internal partial class FilterControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.FiltersGridView = new System.Windows.Forms.DataGridView();
            this.ActivateAllButton = new System.Windows.Forms.Button();
            this.DeactivateAllButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.AddButton = new System.Windows.Forms.Button();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ActiveColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FieldColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.CriteriaColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.DataColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CaseSensitiveColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.FiltersGridView)).BeginInit();
            this.TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FiltersGridView
            // 
            this.FiltersGridView.AllowUserToAddRows = false;
            this.FiltersGridView.AllowUserToDeleteRows = false;
            this.FiltersGridView.AllowUserToResizeRows = false;
            this.FiltersGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.FiltersGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FiltersGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ActiveColumn,
            this.FieldColumn,
            this.CriteriaColumn,
            this.DataColumn,
            this.CaseSensitiveColumn});
            this.TableLayoutPanel.SetColumnSpan(this.FiltersGridView, 7);
            this.FiltersGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FiltersGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.FiltersGridView.Location = new System.Drawing.Point(0, 0);
            this.FiltersGridView.Margin = new System.Windows.Forms.Padding(0);
            this.FiltersGridView.Name = "FiltersGridView";
            this.FiltersGridView.RowHeadersVisible = false;
            this.FiltersGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.FiltersGridView.ShowCellErrors = false;
            this.FiltersGridView.ShowRowErrors = false;
            this.FiltersGridView.Size = new System.Drawing.Size(985, 253);
            this.FiltersGridView.TabIndex = 0;
            this.FiltersGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.FiltersGridView_CurrentCellDirtyStateChanged);
            this.FiltersGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.FiltersGridView_EditingControlShowing);
            // 
            // ActivateAllButton
            // 
            this.ActivateAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ActivateAllButton.AutoSize = true;
            this.ActivateAllButton.Location = new System.Drawing.Point(0, 257);
            this.ActivateAllButton.Margin = new System.Windows.Forms.Padding(0, 4, 4, 4);
            this.ActivateAllButton.Name = "ActivateAllButton";
            this.ActivateAllButton.Size = new System.Drawing.Size(87, 27);
            this.ActivateAllButton.TabIndex = 6;
            this.ActivateAllButton.Text = "Activate All";
            this.ActivateAllButton.UseVisualStyleBackColor = true;
            this.ActivateAllButton.Click += new System.EventHandler(this.ActivateAllButton_Click);
            // 
            // DeactivateAllButton
            // 
            this.DeactivateAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DeactivateAllButton.AutoSize = true;
            this.DeactivateAllButton.Location = new System.Drawing.Point(95, 257);
            this.DeactivateAllButton.Margin = new System.Windows.Forms.Padding(4);
            this.DeactivateAllButton.Name = "DeactivateAllButton";
            this.DeactivateAllButton.Size = new System.Drawing.Size(104, 27);
            this.DeactivateAllButton.TabIndex = 7;
            this.DeactivateAllButton.Text = "Deactivate All";
            this.DeactivateAllButton.UseVisualStyleBackColor = true;
            this.DeactivateAllButton.Click += new System.EventHandler(this.DeactivateAllButton_Click);
            // 
            // RemoveButton
            // 
            this.RemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RemoveButton.AutoSize = true;
            this.RemoveButton.Location = new System.Drawing.Point(287, 257);
            this.RemoveButton.Margin = new System.Windows.Forms.Padding(4);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(82, 27);
            this.RemoveButton.TabIndex = 9;
            this.RemoveButton.Text = "Remove...";
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // AddButton
            // 
            this.AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AddButton.AutoSize = true;
            this.AddButton.Location = new System.Drawing.Point(207, 257);
            this.AddButton.Margin = new System.Windows.Forms.Padding(4);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(72, 27);
            this.AddButton.TabIndex = 8;
            this.AddButton.Text = "Add";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ApplyButton.AutoSize = true;
            this.ApplyButton.Enabled = false;
            this.ApplyButton.Location = new System.Drawing.Point(417, 257);
            this.ApplyButton.Margin = new System.Windows.Forms.Padding(4);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(72, 27);
            this.ApplyButton.TabIndex = 10;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.ColumnCount = 7;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.Controls.Add(this.FiltersGridView, 0, 0);
            this.TableLayoutPanel.Controls.Add(this.ApplyButton, 5, 1);
            this.TableLayoutPanel.Controls.Add(this.ActivateAllButton, 0, 1);
            this.TableLayoutPanel.Controls.Add(this.RemoveButton, 3, 1);
            this.TableLayoutPanel.Controls.Add(this.DeactivateAllButton, 1, 1);
            this.TableLayoutPanel.Controls.Add(this.AddButton, 2, 1);
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 2;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.Size = new System.Drawing.Size(985, 288);
            this.TableLayoutPanel.TabIndex = 11;
            // 
            // ActiveColumn
            // 
            this.ActiveColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ActiveColumn.HeaderText = "Active";
            this.ActiveColumn.Name = "ActiveColumn";
            this.ActiveColumn.Width = 52;
            // 
            // FieldColumn
            // 
            this.FieldColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.FieldColumn.HeaderText = "Field";
            this.FieldColumn.Name = "FieldColumn";
            this.FieldColumn.Width = 300;
            // 
            // CriteriaColumn
            // 
            this.CriteriaColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CriteriaColumn.HeaderText = "Criteria";
            this.CriteriaColumn.Name = "CriteriaColumn";
            this.CriteriaColumn.Width = 200;
            // 
            // DataColumn
            // 
            this.DataColumn.HeaderText = "Data";
            this.DataColumn.Name = "DataColumn";
            this.DataColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataColumn.Width = 300;
            // 
            // CaseSensitiveColumn
            // 
            this.CaseSensitiveColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CaseSensitiveColumn.HeaderText = "Case Senstive";
            this.CaseSensitiveColumn.Name = "CaseSensitiveColumn";
            this.CaseSensitiveColumn.Width = 104;
            // 
            // FilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FilterControl";
            this.Size = new System.Drawing.Size(985, 288);
            ((System.ComponentModel.ISupportInitialize)(this.FiltersGridView)).EndInit();
            this.TableLayoutPanel.ResumeLayout(false);
            this.TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView FiltersGridView;
        private System.Windows.Forms.Button ActivateAllButton;
        private System.Windows.Forms.Button DeactivateAllButton;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ActiveColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn FieldColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn CriteriaColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CaseSensitiveColumn;
    }
}
