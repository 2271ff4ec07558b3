/*
 * Gives a dialog its bottom row of OK and optional Cancel buttons, wired to the form's Enter and
 * Esc keys.
 */
using System.Windows.Forms;

namespace GeneralUserInterfaceComponents.Forms
{
    internal static class DialogButtons
    {
        /// <summary>Adds the OK (and Cancel) buttons along the bottom of a dialog; returns the OK button.</summary>
        public static Button Add(Form form, bool withCancel)
        {
            // Right-to-left flow puts the first added button at the right edge, so Cancel sits
            // rightmost and OK to its left.
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            form.AcceptButton = okButton;
            // Without a Cancel button, Esc also presses OK; with one, the next step points Esc at
            // Cancel instead.
            form.CancelButton = okButton;
            if (withCancel)
            {
                var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                panel.Controls.Add(cancelButton);
                form.CancelButton = cancelButton;
            }
            panel.Controls.Add(okButton);
            form.Controls.Add(panel);
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowInTaskbar = false;
            form.MinimizeBox = false;
            return okButton;
        }
    }
}
