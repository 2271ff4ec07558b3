namespace WelsaRix.UserInterface.Forms
{
    using GeneralUserInterfaceComponents.Controls;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using WelsaRix.UserInterface.ControlHelpers;
    using GeneralUserInterfaceComponents;
    using GeneralUserInterfaceComponents.Forms;

    internal class GridColumnChooserForm : Form
    {
        private GridColumnManager _gridColumnManager;
        private bool _currentProfileIsDirty;
        private string _currentProfile;

        public GridColumnChooserForm()
        {
            this.InitializeComponent();
        }

        public void Init(GridColumnManager gridColumnManager)
        {
            this._gridColumnManager = gridColumnManager;
            this.ProfileComboBox.SelectedIndexChanged -= this.ProfileComboBox_SelectedIndexChanged;
            this.ProfileComboBox.Items.Clear();
            this.ProfileComboBox.Items.AddRange(
                this._gridColumnManager.GetProfileNames().Cast<object>().ToArray());
            this.ProfileComboBox.SelectedIndexChanged += this.ProfileComboBox_SelectedIndexChanged;
            this.ProfileComboBox.SelectedItem = GridColumnManager.GetCurrentProfile();
            this.EvaluateRemoveProfileButtonVisibility();
        }

        private void EvaluateRemoveProfileButtonVisibility()
        {
            this.RemoveProfileButton.Enabled = this.ProfileComboBox.Items.Count > 1;
        }

        private bool OptionallySaveDirtyProfile()
        {
            if (!this._currentProfileIsDirty)
                return true;

            switch (MessageBox.Show(
                "The current profile '" + this._currentProfile + "' has been modified. Do you want to save the changed " +
                "column selection under that profile name?",
                "Profile Has Changed",
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button2))
            {
                case DialogResult.Cancel:
                    return false;
                case DialogResult.Yes:
                    this._gridColumnManager.DefineProfile(
                        this._currentProfile, this.MultipleOptionChooserControl.SelectedObjects);
                    break;
            }

            return true;
        }

        private void ProfileComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!this.OptionallySaveDirtyProfile())
            {
                this.ProfileComboBox.SelectedIndexChanged -= this.ProfileComboBox_SelectedIndexChanged;
                this.ProfileComboBox.SelectedItem = this._currentProfile;
                this.ProfileComboBox.SelectedIndexChanged += this.ProfileComboBox_SelectedIndexChanged;
                return;
            }

            object[] selectedColumns = {};
            string selectedProfile = this.ProfileComboBox.SelectedItem as string;

            if (!string.IsNullOrEmpty(selectedProfile))
                selectedColumns = this._gridColumnManager.GetSelectedColumnsFromProfile(selectedProfile);

            this.MultipleOptionChooserControl.Init(
                this._gridColumnManager.GetAllGridColumns(),
                selectedColumns,
                false,
                null);
            this._currentProfileIsDirty = false;
            this._currentProfile = selectedProfile;
        }

        private void NewProfileButton_Click(object sender, System.EventArgs e)
        {
            if (!this.OptionallySaveDirtyProfile())
                return;

            for (;;)
            {
                using (var form = new SingleLineTextInputForm(true))
                {
                    form.Init("Enter name for new profile", "New Column Selections Profile", null);

                    if (form.ShowDialog() == DialogResult.Cancel)
                        return;

                    string newProfile = form.GetInputText();

                    if (this._gridColumnManager.GetProfileNames().Contains(newProfile))
                    {
                        if (MessageBox.Show(
                            "The profile name '" + newProfile + "' already exists. Would you like to enter a " +
                            "different name?",
                            "Duplicate Profile Name",
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Error) == DialogResult.Cancel)
                            return;

                        continue;
                    }

                    this._gridColumnManager.DefineProfile(
                        newProfile, this.MultipleOptionChooserControl.SelectedObjects);
                    this._currentProfileIsDirty = false;
                    this.ProfileComboBox.SelectedIndexChanged -= this.ProfileComboBox_SelectedIndexChanged;
                    this.ProfileComboBox.Items.Clear();
                    this.ProfileComboBox.Items.AddRange(
                        this._gridColumnManager.GetProfileNames().Cast<object>().ToArray());
                    this.ProfileComboBox.SelectedItem = newProfile;
                    this._currentProfile = newProfile;
                    this.ProfileComboBox.SelectedIndexChanged += this.ProfileComboBox_SelectedIndexChanged;
                    break;
                }
            }

            this.EvaluateRemoveProfileButtonVisibility();
        }

        private void RemoveProfileButton_Click(object sender, System.EventArgs e)
        {
            if (this.ProfileComboBox.Items.Count == 1)
            {
                MessageBox.Show(
                    "You can't remove the last profile!",
                    "Profile Removal",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            string selectedProfile = this.ProfileComboBox.SelectedItem as string;
            int selectedIndex = this.ProfileComboBox.SelectedIndex;
            DialogResult response =
                MessageBox.Show(
                    "Are you sure you wish to delete the profile '" + selectedProfile + "?",
                    "Delete Column Selection Profile",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);

            if (response != DialogResult.Yes)
                return;

            this._currentProfileIsDirty = false;
            this._gridColumnManager.RemoveProfile(selectedProfile);
            this.ProfileComboBox.Items.RemoveAt(selectedIndex);
            this.ProfileComboBox.SelectedIndex = System.Math.Max(0, selectedIndex - 1);
            this.EvaluateRemoveProfileButtonVisibility();
        }

        private void MultipleOptionChooserControl_OnMultipleOptionChooserControlChanged(
            object sender,
            MultipleOptionChooserControl.MultipleOptionChooserControlChangedEventArgs args)
        {
            if (args.WasHighlightedSelectionMoved() || args.WereItemsAdded() || args.WasItemDeleted())
                this._currentProfileIsDirty = true;
        }

        private void GridColumnChooserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
                return;

            if (!this.OptionallySaveDirtyProfile())
            {
                e.Cancel = true;
                return;
            }

            this._gridColumnManager.SelectColumns(this.MultipleOptionChooserControl.SelectedObjects);
            Properties.Settings.Default.LastColumnSelectionsProfile = this._currentProfile;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(GridColumnChooserForm));
            this.MultipleOptionChooserControl = new MultipleOptionChooserControl();
            this.label1 = new Label();
            this.ProfileComboBox = new ComboBox();
            this.NewProfileButton = new Button();
            this.RemoveProfileButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            // 
            // multipleOptionChooserControl
            // 
            this.MultipleOptionChooserControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left) | AnchorStyles.Right)));
            this.MultipleOptionChooserControl.DeselectedOptionsText = "Available Columns:";
            this.MultipleOptionChooserControl.Location = new System.Drawing.Point(9, 57);
            this.MultipleOptionChooserControl.Margin = new Padding(0);
            this.MultipleOptionChooserControl.Name = "MultipleOptionChooserControl";
            this.MultipleOptionChooserControl.SelectedOptionsText = "Selected Columns:";
            this.MultipleOptionChooserControl.Size = new System.Drawing.Size(514, 296);
            this.MultipleOptionChooserControl.TabIndex = 0;
            this.MultipleOptionChooserControl.OnMultipleOptionChooserControlChanged +=
                this.MultipleOptionChooserControl_OnMultipleOptionChooserControlChanged;

            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 15);
            this.label1.Margin = new Padding(3, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Column Profile:";

            // 
            // ProfileComboBox
            // 
            this.ProfileComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.ProfileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ProfileComboBox.FormattingEnabled = true;
            this.ProfileComboBox.Location = new System.Drawing.Point(83, 12);
            this.ProfileComboBox.Margin = new Padding(0, 3, 3, 3);
            this.ProfileComboBox.Name = "ProfileComboBox";
            this.ProfileComboBox.Size = new System.Drawing.Size(278, 21);
            this.ProfileComboBox.TabIndex = 2;
            this.ProfileComboBox.SelectedIndexChanged += this.ProfileComboBox_SelectedIndexChanged;

            // 
            // newProfileButton
            // 
            this.NewProfileButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.NewProfileButton.Location = new System.Drawing.Point(367, 11);
            this.NewProfileButton.Name = "NewProfileButton";
            this.NewProfileButton.Size = new System.Drawing.Size(75, 23);
            this.NewProfileButton.TabIndex = 3;
            this.NewProfileButton.Text = "New...";
            this.NewProfileButton.UseVisualStyleBackColor = true;
            this.NewProfileButton.Click += this.NewProfileButton_Click;

            // 
            // removeProfileButton
            // 
            this.RemoveProfileButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.RemoveProfileButton.Location = new System.Drawing.Point(448, 11);
            this.RemoveProfileButton.Name = "RemoveProfileButton";
            this.RemoveProfileButton.Size = new System.Drawing.Size(75, 23);
            this.RemoveProfileButton.TabIndex = 4;
            this.RemoveProfileButton.Text = "Delete...";
            this.RemoveProfileButton.UseVisualStyleBackColor = true;
            this.RemoveProfileButton.Click += this.RemoveProfileButton_Click;

            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(364, 368);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;

            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(445, 368);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;

            // 
            // GridColumnChooserForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(532, 403);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.RemoveProfileButton);
            this.Controls.Add(this.NewProfileButton);
            this.Controls.Add(this.ProfileComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MultipleOptionChooserControl);
            this.Icon = ((System.Drawing.Icon)(manager.GetObject("$this.Icon")));
            this.Name = "GridColumnChooserForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Columns To Display";
            this.FormClosing += this.GridColumnChooserForm_FormClosing;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private MultipleOptionChooserControl MultipleOptionChooserControl;
        private Label label1;
        private ComboBox ProfileComboBox;
        private Button NewProfileButton;
        private Button RemoveProfileButton;
        private Button okButton;
        private Button cancelButton;
        #endregion
    }
}
