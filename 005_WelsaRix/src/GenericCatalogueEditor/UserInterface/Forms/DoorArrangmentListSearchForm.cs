/*
 * Shows a modal dialog that narrows a fixed array of items to those matching typed text and
 * returns the picked one through SelectedItem. Init stores the full array in _items and fills the
 * list. Each text change, or each radio button that becomes checked, reruns DoSearch, which
 * rebuilds the list from _items. A right-click offers to filter by the clicked item's GroupId, and
 * a double-click or OK closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelsaRix.Doors;

namespace WelsaRix.UserInterface.Forms
{
    public class DoorArrangmentListSearchForm : Form
    {
        /// <summary>
        /// DoSearch always filters this full array, so Init must run before any text change, or
        /// Where gets null.
        /// </summary>
        private object[] _items;
        private ListBox SearchHitsListBox;
        private RadioButton AnywhereRadioButton;
        private RadioButton AtEndRadioButton;
        private RadioButton AtStartRadioButton;
        private TextBox SearchForTextBox;
        private Label label1;
        private Button okButton;
        private Button cancelButton;
        private RadioButton DoorGroupIdRadioButton;
        private IContainer components = null;

        public object SelectedItem => SearchHitsListBox.SelectedItem;

        public DoorArrangmentListSearchForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// initialSearchCriterionIndex is 0 start, 1 end, 2 anywhere, 3 group ID. The default -1
        /// keeps the designer's Anywhere. Setting the text fires DoSearch, so the list may already
        /// be narrowed before initialSelection is applied.
        /// </summary>
        public void Init(object[] items, object initialSelection, string initialSearchString, int initialSearchCriterionIndex = -1)
        {
            _items = items;
            SearchHitsListBox.Items.AddRange(items);
            SelectRadioButton(initialSearchCriterionIndex);

            if (!string.IsNullOrEmpty(initialSearchString)) SearchForTextBox.Text = initialSearchString;
            SearchHitsListBox.SelectedItem = initialSelection;
            SearchHitsListBox.TopIndex = items.ToList().IndexOf(initialSelection);
        }

        private void SelectRadioButton(int radioButtonIndex)
        {
            var searchCriteriaControls = new[] {AtStartRadioButton, AtEndRadioButton, AnywhereRadioButton, DoorGroupIdRadioButton };
            // An index outside 0..3 leaves the current choice unchanged.
            if (radioButtonIndex < 0 || radioButtonIndex >= searchCriteriaControls.Length) return;
            for (var i = 0; i < searchCriteriaControls.Length; ++i) searchCriteriaControls[i].Checked = i == radioButtonIndex;
        }

        private void DoSearch()
        {
            // Lowercasing both the pattern and each item's ToString makes the match
            // case-insensitive.
            var searchPattern = SearchForTextBox.Text.ToLowerInvariant();

            SearchHitsListBox.Items.Clear();
            IEnumerable<object> searchHits;

            // For example, "ab" matches "Abc" at start and anywhere but not at end. An empty
            // pattern keeps every item in these three modes. Group ID mode drops items that are
            // not DoorArrangementDefinition and needs an exact match, so a null GroupId never
            // matches.
            if (AtStartRadioButton.Checked)
                searchHits = _items.Where(i => i.ToString().ToLowerInvariant().StartsWith(searchPattern));
            else if (AtEndRadioButton.Checked)
                searchHits = _items.Where(i => i.ToString().ToLowerInvariant().EndsWith(searchPattern));
            else if (AnywhereRadioButton.Checked)
                searchHits = _items.Where(i => i.ToString().ToLowerInvariant().Contains(searchPattern));
            else
                searchHits = _items.OfType<DoorArrangementDefinition>().Where(i => i.GroupId?.ToLowerInvariant() == searchPattern);

            SearchHitsListBox.Items.AddRange(searchHits.ToArray());
        }

        private void SearchHitsListBox_DoubleClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SearchForTextBox_TextChanged(object sender, EventArgs e) => DoSearch();

        private void SearchHitsListBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;

            var clickedItemIndex = SearchHitsListBox.IndexFromPoint(e.Location);
            // NoMatches comes back for a click below the last item.
            if (clickedItemIndex == ListBox.NoMatches) return;

            ToolStripMenuItem menuItem;
            // Items that are not DoorArrangementDefinition give null here and get the disabled
            // entry.
            var doorFamilyName = (SearchHitsListBox.Items[clickedItemIndex] as DoorArrangementDefinition)?.GroupId;
            if (string.IsNullOrEmpty(doorFamilyName))
                menuItem = new ToolStripMenuItem { Text = "[No door group defined]", Enabled = false };
            else
                menuItem = new ToolStripMenuItem { Text = "Filter group " + doorFamilyName + " doors", Tag = doorFamilyName };
            // The disabled entry has no Tag, so the handler returns at once even if it is reached.
            menuItem.Click += DoorGroupFilterMenuItemClicked;
            
            var popupMenu = new ContextMenuStrip();
            popupMenu.Items.Add(menuItem);
            popupMenu.Show(Cursor.Position);
        }

        private void DoorGroupFilterMenuItemClicked(object sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem menuItem)) return;
            if (!(menuItem.Tag is string tag)) return;
            // Setting the text searches under the old mode first. Switching to group ID then
            // searches again; if group ID is already checked, no CheckedChanged fires, but the
            // text change has already searched.
            SearchForTextBox.Text = tag;
            SelectRadioButton(3);
        }

        private void RadioButtonCheckChanged(object sender, EventArgs e)
        {
            if (!(sender is RadioButton radioButton)) return;
            // Unchecking the old button also raises this event, so only the newly checked one
            // searches, once per switch.
            if (radioButton.Checked) DoSearch();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Anywhere is checked before its handler is attached, so building the form runs no search.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DoorArrangmentListSearchForm));
            SearchHitsListBox = new ListBox();
            AnywhereRadioButton = new RadioButton();
            AtEndRadioButton = new RadioButton();
            AtStartRadioButton = new RadioButton();
            SearchForTextBox = new TextBox();
            label1 = new Label();
            okButton = new Button();
            cancelButton = new Button();
            DoorGroupIdRadioButton = new RadioButton();
            SuspendLayout();
            // 
            // SearchHitsListBox
            // 
            SearchHitsListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SearchHitsListBox.FormattingEnabled = true;
            SearchHitsListBox.IntegralHeight = false;
            SearchHitsListBox.Location = new Point(12, 61);
            SearchHitsListBox.Name = "SearchHitsListBox";
            SearchHitsListBox.Size = new Size(372, 220);
            SearchHitsListBox.TabIndex = 14;
            SearchHitsListBox.DoubleClick += SearchHitsListBox_DoubleClick;
            SearchHitsListBox.MouseUp += SearchHitsListBox_MouseUp;
            // 
            // AnywhereRadioButton
            // 
            AnywhereRadioButton.AutoSize = true;
            AnywhereRadioButton.Checked = true;
            AnywhereRadioButton.Location = new Point(201, 38);
            AnywhereRadioButton.Name = "AnywhereRadioButton";
            AnywhereRadioButton.Size = new Size(72, 17);
            AnywhereRadioButton.TabIndex = 12;
            AnywhereRadioButton.TabStop = true;
            AnywhereRadioButton.Text = "&Anywhere";
            AnywhereRadioButton.UseVisualStyleBackColor = true;
            AnywhereRadioButton.CheckedChanged += RadioButtonCheckChanged;
            // 
            // AtEndRadioButton
            // 
            AtEndRadioButton.AutoSize = true;
            AtEndRadioButton.Location = new Point(140, 38);
            AtEndRadioButton.Name = "AtEndRadioButton";
            AtEndRadioButton.Size = new Size(56, 17);
            AtEndRadioButton.TabIndex = 11;
            AtEndRadioButton.Text = "At &end";
            AtEndRadioButton.UseVisualStyleBackColor = true;
            AtEndRadioButton.CheckedChanged += RadioButtonCheckChanged;
            // 
            // AtStartRadioButton
            // 
            AtStartRadioButton.AutoSize = true;
            AtStartRadioButton.Location = new Point(77, 38);
            AtStartRadioButton.Name = "AtStartRadioButton";
            AtStartRadioButton.Size = new Size(58, 17);
            AtStartRadioButton.TabIndex = 9;
            AtStartRadioButton.Text = "At &start";
            AtStartRadioButton.UseVisualStyleBackColor = true;
            AtStartRadioButton.CheckedChanged += RadioButtonCheckChanged;
            // 
            // SearchForTextBox
            // 
            SearchForTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SearchForTextBox.Location = new Point(77, 12);
            SearchForTextBox.Name = "SearchForTextBox";
            SearchForTextBox.Size = new Size(307, 20);
            SearchForTextBox.TabIndex = 8;
            SearchForTextBox.TextChanged += SearchForTextBox_TextChanged;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Size = new Size(59, 13);
            label1.TabIndex = 10;
            label1.Text = "Search for:";
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(228, 287);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 15;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(309, 287);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 16;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // DoorGroupIdRadioButton
            // 
            DoorGroupIdRadioButton.AutoSize = true;
            DoorGroupIdRadioButton.Location = new Point(278, 38);
            DoorGroupIdRadioButton.Name = "DoorGroupIdRadioButton";
            DoorGroupIdRadioButton.Size = new Size(92, 17);
            DoorGroupIdRadioButton.TabIndex = 13;
            DoorGroupIdRadioButton.Text = "Door &group ID";
            DoorGroupIdRadioButton.UseVisualStyleBackColor = true;
            DoorGroupIdRadioButton.CheckedChanged += RadioButtonCheckChanged;
            // 
            // DoorArrangmentListSearchForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(396, 322);
            Controls.Add(DoorGroupIdRadioButton);
            Controls.Add(SearchHitsListBox);
            Controls.Add(AnywhereRadioButton);
            Controls.Add(AtEndRadioButton);
            Controls.Add(AtStartRadioButton);
            Controls.Add(SearchForTextBox);
            Controls.Add(label1);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "DoorArrangmentListSearchForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Search for Door Arrangement";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
