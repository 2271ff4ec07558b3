/*
 * Shows the available tags as a checked list, ticking those already active, and lets the user
 * create new tags by name when that is allowed. Nothing changes until OK. Then every listed tag,
 * including created ones left unticked, is added to the available set if it is not already there,
 * and the active set is rebuilt from the ticked tags. The list holds the available set's own
 * objects and not copies.
 */
using System;
using System.Windows.Forms;
using PriviBex.DataClasses;

namespace PriviBex.Forms
{
    /// <summary>
    /// Lets the user tick the active tags out of the available ones and, when allowed, create new tags.
    /// On OK the active set holds the ticked tags and the available set gains the created ones.
    /// </summary>
    public class SelectItemTagsForm : Form
    {
        private readonly Label _introLabel = new Label { Name = "IntroLabel", Dock = DockStyle.Top, Height = 40 };
        private readonly CheckedListBox _tagsListBox = new CheckedListBox { Name = "TagsListBox", Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        private readonly TextBox _newTagTextBox = new TextBox { Name = "NewTagTextBox", Left = 8, Top = 8, Width = 170 };
        private readonly Button _createButton = new Button { Name = "CreateButton", Text = "Create", Left = 184, Top = 6, Width = 70 };
        private readonly Button _okButton = new Button { Name = "OkButton", Text = "OK", Left = 104, Top = 40, Width = 70, DialogResult = DialogResult.OK };
        private readonly Button _cancelButton = new Button { Name = "CancelButton", Text = "Cancel", Left = 184, Top = 40, Width = 70, DialogResult = DialogResult.Cancel };

        private ItemTagsType _availableTags;
        /// <summary>
        /// The list is cleared and refilled on OK, so entries it held before are replaced by the
        /// ticked tags.
        /// </summary>
        private ItemTagsType _activeTags;

        public SelectItemTagsForm()
        {
            Text = "Select Tags";
            ClientSize = new System.Drawing.Size(264, 320);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterScreen;

            Panel buttonsPanel = new Panel { Dock = DockStyle.Bottom, Height = 72 };
            buttonsPanel.Controls.AddRange(new Control[] { _newTagTextBox, _createButton, _okButton, _cancelButton });

            Controls.Add(_tagsListBox);
            Controls.Add(_introLabel);
            Controls.Add(buttonsPanel);

            AcceptButton = _okButton;
            CancelButton = _cancelButton;

            _createButton.Click += CreateButton_Click;
            _okButton.Click += OkButton_Click;
        }

        public void Init(ItemTagsType availableTags, ItemTagsType activeTags, string introductoryText, bool allowCreate)
        {
            _availableTags = availableTags;
            _activeTags = activeTags;

            _introLabel.Text = introductoryText;

            foreach (ItemTagType tag in availableTags.ItemTagsList)
            {
                // Contains compares object references, because ItemTagType does not override
                // Equals. A tag starts ticked only if the active set holds the very same instance
                // as the available set.
                _tagsListBox.Items.Add(tag, activeTags.ItemTagsList.Contains(tag));
            }

            // When creation is not allowed, the text box and Create button are hidden, so only
            // existing tags can be ticked.
            _newTagTextBox.Visible = allowCreate;
            _createButton.Visible = allowCreate;
        }

        private void CreateButton_Click(object sender, EventArgs e)
        {
            ItemTagType newTag = new ItemTagType("", _newTagTextBox.Text.Trim());
            // A blank or space-only name is ignored.
            if (newTag.Name == "")
                return;

            for (int i = 0; i < _tagsListBox.Items.Count; i++)
            {
                // The new tag has no id, so this compares names only, case-insensitively. Typing
                // "oak" next to "Oak" ticks the existing tag instead of adding a second one.
                if (((ItemTagType)_tagsListBox.Items[i]).Matches(newTag))
                {
                    _tagsListBox.SetItemChecked(i, true);
                    _newTagTextBox.Clear();
                    return;
                }
            }

            // The created tag starts ticked. It joins the available set only when OK is clicked.
            _tagsListBox.Items.Add(newTag, true);
            _newTagTextBox.Clear();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            _activeTags.ItemTagsList.Clear();

            for (int i = 0; i < _tagsListBox.Items.Count; i++)
            {
                ItemTagType tag = (ItemTagType)_tagsListBox.Items[i];
                // Add refuses tags the set already matches, so only the tags created here are
                // actually added.
                _availableTags.Add(tag);

                if (_tagsListBox.GetItemChecked(i))
                    _activeTags.Add(tag);
            }
        }
    }
}
