/*
 * Shows the base unit and wall unit categories as two side-by-side lists, each with Move Up and
 * Move Down buttons. Init loads the lists. The Sorted properties read back their current order
 * after the user has rearranged them.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    /// Puts the base unit and wall unit categories in the order they are to be listed in.
    /// </summary>
    internal class ItemCategoriesSorterForm : Form
    {
        private readonly ListBox _baseUnitListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ListBox _wallUnitListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public string[] SortedBaseUnitCategories => _baseUnitListBox.Items.Cast<string>().ToArray();
        public string[] SortedWallUnitCategories => _wallUnitListBox.Items.Cast<string>().ToArray();

        public ItemCategoriesSorterForm()
        {
            Text = "Sort Categories";
            // Two equal 50% columns, one for each list.
            var table = new TableLayoutPanel { ColumnCount = 2, RowCount = 1, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.Controls.Add(MakeColumn("Base Unit Categories", _baseUnitListBox), 0, 0);
            table.Controls.Add(MakeColumn("Wall Unit Categories", _wallUnitListBox), 1, 0);
            DialogLayout.Arrange(this, table, new Size(620, 460));
        }

        public void Init(string[] baseUnitCategories, string[] wallUnitCategories)
        {
            _baseUnitListBox.Items.Clear();
            _baseUnitListBox.Items.AddRange(baseUnitCategories.Cast<object>().ToArray());
            _wallUnitListBox.Items.Clear();
            _wallUnitListBox.Items.AddRange(wallUnitCategories.Cast<object>().ToArray());
        }

        /// <summary>
        /// Builds one column with the list filling the middle, a title above and the buttons below;
        /// the list is added first so the docked title and buttons take their space first. Each
        /// button's handler captures this column's list box.
        /// </summary>
        private static Control MakeColumn(string title, ListBox listBox)
        {
            var panel = new Panel { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            var up = new Button { Text = "Move Up" };
            var down = new Button { Text = "Move Down" };
            up.Click += (sender, e) => Move(listBox, -1);
            down.Click += (sender, e) => Move(listBox, 1);
            buttons.Controls.Add(up);
            buttons.Controls.Add(down);
            panel.Controls.Add(listBox);
            panel.Controls.Add(new Label { Text = title, Dock = DockStyle.Top, Height = 20 });
            panel.Controls.Add(buttons);
            return panel;
        }

        private static void Move(ListBox listBox, int offset)
        {
            var index = listBox.SelectedIndex;
            var newIndex = index + offset;
            // No selection or a move past either end does nothing. For example, with 3 items and
            // index 2 selected, moving down gives 3, which is not less than 3, so the list is
            // unchanged.
            if (index == -1 || newIndex < 0 || newIndex >= listBox.Items.Count) return;
            var item = listBox.Items[index];
            listBox.Items.RemoveAt(index);
            listBox.Items.Insert(newIndex, item);
            // Reselecting the moved item lets repeated clicks keep moving it. For example, index 1
            // moved up is removed, reinserted at 0 and selected there.
            listBox.SelectedIndex = newIndex;
        }
    }
}
