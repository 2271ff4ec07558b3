/*
 * Lets the user add, rename and remove tags in a working copy and writes the copy back to the
 * given set only when OK is clicked. Init copies each available tag, keeping its id, into
 * _editedTags and the list box, which share the same copy objects. Cancel therefore leaves the
 * original set untouched. OK replaces the set's contents with the copies, so renamed tags keep
 * their ids and newly added tags have empty ids.
 */
using System;
using System.Windows.Forms;
using PriviBex.DataClasses;

namespace PriviBex.Forms
{
    /// <summary>
    /// Lets the user add, rename and remove the available tags. The changes are made to the
    /// given set only on OK.
    /// </summary>
    public class ManageTagsForm : Form
    {
        private readonly ListBox _tagsListBox = new ListBox { Name = "TagsListBox", Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox _nameTextBox = new TextBox { Name = "NameTextBox", Left = 8, Top = 8, Width = 246 };
        private readonly Button _addButton = new Button { Name = "AddButton", Text = "Add", Left = 8, Top = 36, Width = 76 };
        private readonly Button _renameButton = new Button { Name = "RenameButton", Text = "Rename", Left = 93, Top = 36, Width = 76 };
        private readonly Button _removeButton = new Button { Name = "RemoveButton", Text = "Remove", Left = 178, Top = 36, Width = 76 };
        private readonly Button _okButton = new Button { Name = "OkButton", Text = "OK", Left = 104, Top = 72, Width = 70, DialogResult = DialogResult.OK };
        private readonly Button _cancelButton = new Button { Name = "CancelButton", Text = "Cancel", Left = 184, Top = 72, Width = 70, DialogResult = DialogResult.Cancel };

        /// <summary>
        /// This is the set passed to Init. It is changed only in OkButton_Click.
        /// </summary>
        private ItemTagsType _availableTags;
        /// <summary>
        /// These are the working copies. The list box shows the same objects, so editing one
        /// updates the other.
        /// </summary>
        private readonly ItemTagsType _editedTags = new ItemTagsType();

        public ManageTagsForm()
        {
            Text = "Manage Tags";
            ClientSize = new System.Drawing.Size(264, 320);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterScreen;

            Panel buttonsPanel = new Panel { Dock = DockStyle.Bottom, Height = 104 };
            buttonsPanel.Controls.AddRange(new Control[] { _nameTextBox, _addButton, _renameButton, _removeButton, _okButton, _cancelButton });

            Controls.Add(_tagsListBox);
            Controls.Add(buttonsPanel);

            CancelButton = _cancelButton;

            // Selecting a tag puts its name in the text box, ready to be renamed.
            _tagsListBox.SelectedIndexChanged += (s, e) => _nameTextBox.Text = _tagsListBox.SelectedItem?.ToString() ?? "";
            _addButton.Click += AddButton_Click;
            _renameButton.Click += RenameButton_Click;
            _removeButton.Click += RemoveButton_Click;
            _okButton.Click += OkButton_Click;
        }

        public void Init(ItemTagsType availableTags)
        {
            _availableTags = availableTags;

            foreach (ItemTagType tag in availableTags.ItemTagsList)
            {
                ItemTagType copy = new ItemTagType(tag.Id, tag.Name);
                _editedTags.Add(copy);
                _tagsListBox.Items.Add(copy);
            }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // Add refuses an empty name or one already used, compared case-insensitively, so
            // adding "oak" when "Oak" exists does nothing.
            ItemTagType newTag = new ItemTagType("", _nameTextBox.Text.Trim());
            // Items.Add returns the new index, and selecting it puts the new name in the text box.
            if (_editedTags.Add(newTag))
                _tagsListBox.SelectedIndex = _tagsListBox.Items.Add(newTag);
        }

        private void RenameButton_Click(object sender, EventArgs e)
        {
            int index = _tagsListBox.SelectedIndex;
            string name = _nameTextBox.Text.Trim();
            if (index < 0 || name == "")
                return;

            ItemTagType tag = (ItemTagType)_tagsListBox.Items[index];
            // A probe with an empty id matches by name only. Renaming "oak" to "Oak" is allowed
            // because the match is the tag itself.
            ItemTagType sameName = _editedTags.Find(new ItemTagType("", name));
            if (sameName != null && sameName != tag)
                return;

            tag.Name = name;
            // Reassigning the same object makes the list box redraw it with its new name.
            _tagsListBox.Items[index] = tag;
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            int index = _tagsListBox.SelectedIndex;
            if (index < 0)
                return;

            // The tag is removed from the working set by reference, since the list box holds the
            // same object.
            _editedTags.ItemTagsList.Remove((ItemTagType)_tagsListBox.Items[index]);
            _tagsListBox.Items.RemoveAt(index);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The button's DialogResult closes the form after this handler, so the set is replaced
            // only on OK.
            _availableTags.ItemTagsList.Clear();
            _availableTags.ItemTagsList.AddRange(_editedTags.ItemTagsList);
        }
    }
}
