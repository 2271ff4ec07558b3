/*
 * Holds the shared helpers behind the editor's small dialogs. Fields creates a two-column table,
 * and AddField appends a label-and-control pair to its next row. Arrange docks the finished body
 * above an OK/Cancel row and sets the form's size and window options. Callers therefore fill the
 * table first and call Arrange last.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    /// The common frame of the editor's small dialogs: a body above a row of OK and Cancel buttons.
    /// </summary>
    internal static class DialogLayout
    {
        public static void Arrange(Form form, Control body, Size clientSize)
        {
            // The row flows right to left, so Cancel, added first, sits rightmost with OK to its
            // left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36, Padding = new Padding(4) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // The body is added before the button row so that the bottom-docked row is laid out
            // first and the body fills the rest.
            body.Dock = DockStyle.Fill;
            form.Controls.Add(body);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.ClientSize = clientSize;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
        }

        /// <summary>
        /// The label column sizes to its widest label, and the control column takes all remaining
        /// width.
        /// </summary>
        public static TableLayoutPanel Fields(int rows)
        {
            var table = new TableLayoutPanel { ColumnCount = 2, RowCount = rows, Padding = new Padding(8), AutoScroll = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            return table;
        }

        public static T AddField<T>(TableLayoutPanel table, string label, T control) where T : Control
        {
            // Each field adds two controls, so the row is half the control count. For example, the
            // third call sees 4 controls and uses row 2. This holds only while nothing else adds
            // controls to the table.
            var row = table.Controls.Count / 2;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            // This replaces any Dock the caller set earlier, so a control that should not stretch
            // must have its Dock changed after this call returns.
            control.Dock = DockStyle.Fill;
            table.Controls.Add(control, 1, row);
            return control;
        }
    }
}
