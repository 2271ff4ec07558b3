/*
 * Extends the information dialog with a question line and a standard system icon above the text,
 * and adds a Cancel button, so the caller gets back OK or Cancel. DisplayQuestion creates the
 * form, fills it through Init and returns the result of showing it modally.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GeneralUserInterfaceComponents.Forms
{
    /// <summary>
    /// Asks a question (OK / Cancel) about the information shown beneath it.
    /// </summary>
    public class InfoQuestionBoxForm : InfoBoxForm
    {
        private readonly Label _questionLabel;
        private readonly PictureBox _iconPictureBox;

        public InfoQuestionBoxForm() : base(true)
        {
            // The panel is added after the base form's controls, so it takes the top edge above
            // the text box; inside it, the icon docks left and the label fills the rest.
            var questionPanel = new Panel { Dock = DockStyle.Top, Height = 48, Padding = new Padding(6) };
            _questionLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            _iconPictureBox = new PictureBox { Dock = DockStyle.Left, Width = 44, SizeMode = PictureBoxSizeMode.CenterImage };
            questionPanel.Controls.Add(_questionLabel);
            questionPanel.Controls.Add(_iconPictureBox);
            Controls.Add(questionPanel);
        }

        public void Init(string question, bool wordWrap, string text, MessageBoxIcon icon, int width, int height)
        {
            _questionLabel.Text = question;
            // Icons with no mapping leave the picture box empty.
            _iconPictureBox.Image = GetIcon(icon)?.ToBitmap();
            SetText(text, wordWrap);
            Size = new Size(width, height);
        }

        public static DialogResult DisplayQuestion(string caption, string question, bool wordWrap, string header, IEnumerable<string> lines, MessageBoxIcon icon)
        {
            using (var form = new InfoQuestionBoxForm { Text = caption })
            {
                form.Init(question, wordWrap, JoinText(header, lines), icon, 800, 500);
                return form.ShowDialog();
            }
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                // Error and Stop share this value, as Warning shares Exclamation and Information
                // shares Asterisk, so every named icon except None gets an image.
                case MessageBoxIcon.Hand: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Exclamation: return SystemIcons.Warning;
                case MessageBoxIcon.Asterisk: return SystemIcons.Information;
                default: return null;
            }
        }
    }
}
