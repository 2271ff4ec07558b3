/*
 * Shows a checked list of categories for one identifier, with a box and button for adding new
 * ones. Init lists the available and the used categories together and ticks the used ones.
 * GetSelectedCategories reads back whatever is ticked at that moment, including categories added
 * here.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    /// Chooses the layered item categories of the selected units: ticks the ones they use, and lets new ones be added.
    /// </summary>
    internal class CategoriesSelectionForm : Form
    {
        private readonly Label _identifierLabel = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
        private readonly CheckedListBox _categoriesListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        private readonly TextBox _newCategoryTextBox = new TextBox { Dock = DockStyle.Fill };

        public CategoriesSelectionForm()
        {
            Text = "Select Categories";
            var addButton = new Button { Text = "Add", Dock = DockStyle.Right };
            addButton.Click += (sender, e) => AddCategory();
            var addPanel = new Panel { Dock = DockStyle.Bottom, Height = 26 };
            addPanel.Controls.Add(_newCategoryTextBox);
            addPanel.Controls.Add(addButton);
            // The Fill list box is added first, so under Windows Forms docking order it takes only
            // the space left by the bottom add row and the top label. The add row follows the same
            // rule, so its text box fills whatever the Right-docked button leaves.
            var body = new Panel { Padding = new Padding(8) };
            body.Controls.Add(_categoriesListBox);
            body.Controls.Add(_identifierLabel);
            body.Controls.Add(addPanel);
            DialogLayout.Arrange(this, body, new Size(420, 420));
        }

        public void Init(string identifier, string[] availableCategories, string[] usedCategories)
        {
            _identifierLabel.Text = "Categories for " + identifier + ":";
            _categoriesListBox.Items.Clear();
            // Union drops duplicates, so a category that is both available and used is listed
            // once. Available ones come first, then used ones not among them. Matching is
            // case-sensitive.
            foreach (var category in availableCategories.Union(usedCategories))
                _categoriesListBox.Items.Add(category, usedCategories.Contains(category));
        }

        public string[] GetSelectedCategories()
        {
            // The cast holds because every item added, here or in AddCategory, is a string.
            return _categoriesListBox.CheckedItems.Cast<string>().ToArray();
        }

        private void AddCategory()
        {
            var category = _newCategoryTextBox.Text.Trim();
            if (category == "") return;
            // A category already listed is ticked rather than added again; for example, typing an
            // existing name only ticks it. The comparison is by string equality, so it is
            // case-sensitive.
            var index = _categoriesListBox.Items.IndexOf(category);
            if (index == -1) index = _categoriesListBox.Items.Add(category);
            _categoriesListBox.SetItemChecked(index, true);
            _newCategoryTextBox.Clear();
        }
    }
}
