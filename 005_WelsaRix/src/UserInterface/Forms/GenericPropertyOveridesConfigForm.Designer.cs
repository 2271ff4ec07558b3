namespace WelsaRix.UserInterface.Forms
{
    internal partial class GenericPropertyOveridesConfigForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericPropertyOveridesConfigForm));
            this.PropertyComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dummyTextBox1 = new System.Windows.Forms.TextBox();
            this.dummyButton = new System.Windows.Forms.Button();
            this.dummyTextBox2 = new System.Windows.Forms.TextBox();
            this.dummyComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.CustomPropertyFilterComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.FlowLayoutPanel.SuspendLayout();
            this.TableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PropertyComboBox
            // 
            this.PropertyComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PropertyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PropertyComboBox.FormattingEnabled = true;
            this.PropertyComboBox.Location = new System.Drawing.Point(64, 12);
            this.PropertyComboBox.Name = "PropertyComboBox";
            this.PropertyComboBox.Size = new System.Drawing.Size(446, 21);
            this.PropertyComboBox.TabIndex = 0;
            this.PropertyComboBox.SelectedIndexChanged += new System.EventHandler(this.PropertyComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Property:";
            // 
            // FlowLayoutPanel
            // 
            this.FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FlowLayoutPanel.AutoScroll = true;
            this.FlowLayoutPanel.Controls.Add(this.TableLayoutPanel1);
            this.FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.FlowLayoutPanel.Location = new System.Drawing.Point(12, 39);
            this.FlowLayoutPanel.Name = "FlowLayoutPanel";
            this.FlowLayoutPanel.Size = new System.Drawing.Size(498, 346);
            this.FlowLayoutPanel.TabIndex = 2;
            this.FlowLayoutPanel.WrapContents = false;
            this.FlowLayoutPanel.Resize += new System.EventHandler(this.FlowLayoutPanel_Resize);
            // 
            // TableLayoutPanel1
            // 
            this.TableLayoutPanel1.ColumnCount = 4;
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TableLayoutPanel1.Controls.Add(this.dummyTextBox1, 0, 0);
            this.TableLayoutPanel1.Controls.Add(this.dummyButton, 2, 0);
            this.TableLayoutPanel1.Controls.Add(this.dummyTextBox2, 1, 0);
            this.TableLayoutPanel1.Controls.Add(this.dummyComboBox, 3, 0);
            this.TableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.TableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 20);
            this.TableLayoutPanel1.Name = "TableLayoutPanel1";
            this.TableLayoutPanel1.RowCount = 1;
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel1.Size = new System.Drawing.Size(498, 21);
            this.TableLayoutPanel1.TabIndex = 0;
            // 
            // dummyTextBox1
            // 
            this.dummyTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.dummyTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dummyTextBox1.Location = new System.Drawing.Point(0, 0);
            this.dummyTextBox1.Margin = new System.Windows.Forms.Padding(0);
            this.dummyTextBox1.Name = "dummyTextBox1";
            this.dummyTextBox1.ReadOnly = true;
            this.dummyTextBox1.Size = new System.Drawing.Size(30, 20);
            this.dummyTextBox1.TabIndex = 3;
            this.dummyTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dummyButton
            // 
            this.dummyButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dummyButton.Location = new System.Drawing.Point(249, 0);
            this.dummyButton.Margin = new System.Windows.Forms.Padding(0);
            this.dummyButton.Name = "dummyButton";
            this.dummyButton.Size = new System.Drawing.Size(30, 21);
            this.dummyButton.TabIndex = 1;
            this.dummyButton.Text = "=>";
            this.dummyButton.UseVisualStyleBackColor = true;
            // 
            // dummyTextBox2
            // 
            this.dummyTextBox2.BackColor = System.Drawing.SystemColors.Window;
            this.dummyTextBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dummyTextBox2.Location = new System.Drawing.Point(30, 0);
            this.dummyTextBox2.Margin = new System.Windows.Forms.Padding(0);
            this.dummyTextBox2.Name = "dummyTextBox2";
            this.dummyTextBox2.ReadOnly = true;
            this.dummyTextBox2.Size = new System.Drawing.Size(219, 20);
            this.dummyTextBox2.TabIndex = 1;
            // 
            // dummyComboBox
            // 
            this.dummyComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dummyComboBox.FormattingEnabled = true;
            this.dummyComboBox.Location = new System.Drawing.Point(279, 0);
            this.dummyComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.dummyComboBox.Name = "dummyComboBox";
            this.dummyComboBox.Size = new System.Drawing.Size(219, 21);
            this.dummyComboBox.TabIndex = 4;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(354, 391);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(435, 391);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // CustomPropertyFilterComboBox
            // 
            this.CustomPropertyFilterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CustomPropertyFilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CustomPropertyFilterComboBox.FormattingEnabled = true;
            this.CustomPropertyFilterComboBox.Items.AddRange(new object[] {
            "Hide",
            "Protect",
            "Allow"});
            this.CustomPropertyFilterComboBox.Location = new System.Drawing.Point(124, 392);
            this.CustomPropertyFilterComboBox.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.CustomPropertyFilterComboBox.Name = "CustomPropertyFilterComboBox";
            this.CustomPropertyFilterComboBox.Size = new System.Drawing.Size(224, 21);
            this.CustomPropertyFilterComboBox.TabIndex = 14;
            this.CustomPropertyFilterComboBox.SelectedIndexChanged += new System.EventHandler(this.CustomPropertyFilterComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 396);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Custom Property Filter:";
            // 
            // GenericPropertyOveridesConfigForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(522, 426);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CustomPropertyFilterComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.FlowLayoutPanel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PropertyComboBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GenericPropertyOveridesConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Generic Property Overrides";
            this.FlowLayoutPanel.ResumeLayout(false);
            this.TableLayoutPanel1.ResumeLayout(false);
            this.TableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox PropertyComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanel1;
        private System.Windows.Forms.TextBox dummyTextBox1;
        private System.Windows.Forms.Button dummyButton;
        private System.Windows.Forms.TextBox dummyTextBox2;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ComboBox dummyComboBox;
        private System.Windows.Forms.ComboBox CustomPropertyFilterComboBox;
        private System.Windows.Forms.Label label2;
    }
}
