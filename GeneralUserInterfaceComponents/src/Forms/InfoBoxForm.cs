/*
 * Shows read-only, copyable text in a resizable modal dialog with an OK button, plus a Cancel
 * button for derived forms. The static DisplayText methods build a form, fill it through SetText
 * with the header and lines joined by JoinText, and show it modally until it is closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GeneralUserInterfaceComponents.Forms
{
    /// <summary>
    /// Shows a (long) text, such as a list of issues, in a scrollable box the user can copy from.
    /// </summary>
    public class InfoBoxForm : Form
    {
        private readonly TextBox _textBox;

        public InfoBoxForm() : this(false)
        {
        }

        /// <summary>
        /// Derived forms pass true to get a Cancel button beside OK.
        /// </summary>
        protected InfoBoxForm(bool withCancel)
        {
            Text = "Information";
            Size = new Size(600, 400);
            _textBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, BackColor = SystemColors.Window };
            Controls.Add(_textBox);
            DialogButtons.Add(this, withCancel);
        }

        public void SetText(string text, bool wordWrap)
        {
            _textBox.WordWrap = wordWrap;
            // Wrapped text needs only a vertical scroll bar; unwrapped long lines also need a
            // horizontal one.
            _textBox.ScrollBars = wordWrap ? ScrollBars.Vertical : ScrollBars.Both;
            _textBox.Text = text;
            // Puts the caret at the start with nothing selected.
            _textBox.Select(0, 0);
        }

        public static void DisplayText(IEnumerable<string> lines, string caption, bool wordWrap, int width = 600, int height = 400, bool topMost = false)
        {
            DisplayText(null, lines, caption, wordWrap, width, height, topMost);
        }

        public static void DisplayText(string header, IEnumerable<string> lines, string caption, bool wordWrap, int width, int height, bool topMost)
        {
            using (var form = new InfoBoxForm { Text = caption, Size = new Size(width, height), TopMost = topMost })
            {
                form.SetText(JoinText(header, lines), wordWrap);
                form.ShowDialog();
            }
        }

        internal static string JoinText(string header, IEnumerable<string> lines)
        {
            string body = string.Join(Environment.NewLine, lines);
            // A header is followed by one blank line: header "H" with lines "a" and "b" gives H,
            // an empty line, a and b, one per line.
            return string.IsNullOrEmpty(header) ? body : header + Environment.NewLine + Environment.NewLine + body;
        }
    }
}
