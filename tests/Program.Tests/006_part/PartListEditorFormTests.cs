/*
 * Drives the part-list editor form through its own controls and checks the XML it writes and the
 * pages it prints. Each test copies the sample list into a fresh temporary folder. Run then builds
 * the form with the input and output paths, starts its message loop and feeds it work from a
 * timer. Open dialogs are answered first, then the test's steps run one per tick, and the form is
 * closed once the steps are done and twenty more ticks have passed. Private controls and fields
 * are reached by reflection through Get, so the field names used here must match the form's.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SyteNia;
using Xunit;

namespace Program.Tests.Part006
{
    // Runs the part-list editor as its Main does, under Xvfb, and works it through its own controls.
    public class PartListEditorFormTests
    {
        /// <summary>
        /// A new folder name is made per class instance, and xUnit creates one instance per test,
        /// so no two tests share in.xml or out.xml.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "partlist-" + Guid.NewGuid().ToString("N"));
        string InXml => Path.Combine(dir, "in.xml");
        string OutXml => Path.Combine(dir, "out.xml");
        PartListEditorForm form;

        public PartListEditorFormTests()
        {
            Directory.CreateDirectory(dir);
            // The sample is copied rather than read in place, so a test such as the long-list one
            // can rewrite in.xml freely.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "006_part", "partlist.xml"), InXml);
        }

        /// <summary>
        /// Looks up a private instance field by its exact name. A misspelt name makes GetField
        /// return null and the call throw NullReferenceException, and a wrong T throws
        /// InvalidCastException.
        /// </summary>
        T Get<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        T Get<T>(string name) => Get<T>(form, name);

        /// <summary>
        /// Searches depth first for a button whose caption matches once the mnemonic ampersands are
        /// removed, so "&amp;Yes" matches "Yes". Returns null when no control in the tree matches.
        /// </summary>
        static Button FindButton(Control c, string text) =>
            c.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text)
            ?? c.Controls.Cast<Control>().Select(k => FindButton(k, text)).FirstOrDefault(b => b != null);

        // Each tick answers the open dialog (by default "Yes" or "OK") or starts the next step;
        // returns when the form has ended the message loop.
        void Run(Action<Form> answer, params Action[] steps)
        {
            form = new PartListEditorForm(new[] { "parts.mdb", InXml, OutXml });
            // With no answer given, a dialog gets Yes if it has one, else OK. If it has neither,
            // nothing is clicked and the dialog is looked at again on the next tick.
            answer = answer ?? (d => (FindButton(d, "Yes") ?? FindButton(d, "OK"))?.PerformClick());
            int step = 0, idle = 0;
            Exception error = null;
            // Work is queued with BeginInvoke so the tick handler returns at once. A step that
            // opens a modal dialog then blocks only its own queued call, while the timer keeps
            // ticking inside the dialog's loop and can answer it.
            Action<Action> later = a => form.BeginInvoke((Action)(() =>
            {
                // Only the first failure is kept. Closing the form ends Application.Run, so a
                // broken step cannot leave the run hanging.
                try { a(); } catch (Exception e) { error = error ?? e; form.Close(); }
            }));
            // At 300 ms a tick, the idle count lets about six seconds (21 idle ticks) pass after
            // the last step before the form is closed, which gives saves and dialogs time to
            // finish.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // The last visible form other than the editor is the newest dialog, so nested
                // dialogs are answered innermost first.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form && f.Visible);
                // A dialog always takes precedence over the next step, so steps never run while
                // one is open.
                if (dialog != null)
                    later(() => answer(dialog));
                else if (step < steps.Length)
                    later(steps[step++]);
                else if (++idle > 20)
                    form.Close();
            };
            timer.Start();
            // Blocks until the form closes, whether a step closes it, a failure does or the idle
            // limit is reached.
            Application.Run(form);
            timer.Dispose();
            // The failure is rethrown wrapped, so callers find the step's own exception in
            // InnerException.
            if (error != null)
                throw new Exception("The form failed", error);
        }

        /// <summary>
        /// Takes the button's field name, not its caption.
        /// </summary>
        void Click(string button) => Get<Button>(button).PerformClick();

        // Types into the cell and presses Enter (the key reaches the grid as from its editing box)
        void EditCell(int row, string column, string text)
        {
            DataGridView grid = Get<DataGridView>("dataGridView1");
            // Setting CurrentCell first makes BeginEdit open the editing control on that cell,
            // whose Text is then replaced outright.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // ProcessDialogKey is protected, so it is called by reflection, and Enter then commits
            // the edit through the grid's own key handling. Reflection wraps anything the grid
            // throws in a TargetInvocationException.
            typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Keys.Enter });
        }

        [Fact]
        public void LoadShowsTheHeaderAndTheLines()
        {
            string[] lines = null;
            Run(null, () =>
            {
                Assert.Equal("Mill Lane, plot 12", Get<TextBox>("SiteNameTextBox").Text);
                DataGridView grid = Get<DataGridView>("dataGridView1");
                // Takes the first and third cell of every row except the grid's empty new-row
                // placeholder, giving entries such as "1 BU600".
                lines = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                    .Select(r => r.Cells[0].Value + " " + r.Cells[2].Value).ToArray();
                // Closing here ends the run at once instead of waiting out the idle ticks.
                form.Close();
            });
            Assert.Equal(new[] { "1 BU600", "2 WU500", "3 HND128" }, lines);
        }

        [Fact]
        public void SaveWritesTheEditsAndKeepsWhatTheEditorDoesNotShow()
        {
            // Each step runs on its own tick, so the text change and the cell edit are in place
            // before Save and close is pressed.
            Run(null,
                () => Get<TextBox>("SiteNameTextBox").Text = "Mill Lane, plot 14",
                () => EditCell(1, "partdescriptionDataGridViewTextBoxColumn", "Wall unit 500 glazed"),
                () => Click("SaveAndCloseButton"));

            var doc = new XmlDocument();
            doc.Load(OutXml);
            Assert.Equal("Mill Lane, plot 14", doc.SelectSingleNode("/Data/Details/SiteName").InnerText);
            // The designer field is never edited, so this checks that it is copied through from
            // the input unchanged.
            Assert.Equal("J. Ward", doc.SelectSingleNode("/Data/Details/Designer").InnerText);
            XmlNodeList entries = doc.SelectNodes("/Data/Lines/Entry");
            Assert.Equal(3, entries.Count);
            Assert.Equal("Wall unit 500 glazed", entries[1].Attributes["partdescription"].Value);
            // The time attribute of the edited entry must also stay as it was in the input.
            Assert.Equal("8", entries[1].Attributes["time"].Value);
        }

        [Fact]
        public void EditTheLastLine()
        {
            Run(null,
                () => EditCell(2, "partdescriptionDataGridViewTextBoxColumn", "Bar handle 160 mm"),
                () => Click("SaveAndCloseButton"));

            var doc = new XmlDocument();
            doc.Load(OutXml);
            XmlNodeList entries = doc.SelectNodes("/Data/Lines/Entry");
            Assert.Equal("Bar handle 160 mm", entries[2].Attributes["partdescription"].Value);
            // The seq attributes of the first three entries keep their original order after the
            // last line is edited.
            Assert.Equal(new[] { "1", "2", "3" }, entries.Cast<XmlElement>().Take(3).Select(e => e.GetAttribute("seq")));
        }

        // Mono 6.8's own grid throws when a typed new line is ended (on a plain bound grid too); the form's code must not
        [Fact]
        public void AddingALineStopsOnlyInMonosGrid()
        {
            // Row 3 is the grid's new-row placeholder, since the sample has three lines. Typing a
            // part number there and pressing Enter fails, and Run rethrows the failure.
            Exception e = Assert.Throws<Exception>(() => Run(null, () => EditCell(3, "partnumberDataGridViewTextBoxColumn", "TP3000")));
            // Two layers wrap the grid's exception: Run's "The form failed" and the
            // TargetInvocationException from EditCell's reflective call.
            Exception thrown = e.InnerException.InnerException;
            Assert.IsType<ArgumentOutOfRangeException>(thrown);
            Assert.DoesNotContain("SyteNia", thrown.StackTrace);
        }

        [Fact]
        public void CloseWithoutSavingWritesNothing()
        {
            Run(null,
                () => Get<TextBox>("SiteNameTextBox").Text = "changed",
                () => Click("CloseButton"));
            // Closing without saving must leave out.xml uncreated.
            Assert.False(File.Exists(OutXml));
        }

        [Fact]
        public void ALongListFlowsOntoASecondPage()
        {
            var doc = new XmlDocument();
            doc.Load(InXml);
            XmlNode lines = doc.SelectSingleNode("/Data/Lines");
            // Clones the first entry 77 times with seq 4 to 80, giving 80 lines in all, which must
            // need a second printed page.
            for (int seq = 4; seq <= 80; seq++)
            {
                var entry = (XmlElement)lines.FirstChild.CloneNode(true);
                entry.SetAttribute("seq", seq.ToString());
                lines.AppendChild(entry);
            }
            doc.Save(InXml);

            int pages = 0;
            Run(null, () =>
            {
                // The form's private print preparation runs before the engine's document is taken,
                // so the document printed below is the one the form set up.
                form.GetType().GetMethod("PrintDocument", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                PrintDocument document = Get<PrintDocument>(Get<PrintEngine>("ThePrintEngine"), "Document");
                // A PreviewPrintController renders the pages into memory instead of sending them
                // to a printer, and GetPreviewPageInfo then gives one entry per page.
                var controller = new PreviewPrintController();
                document.PrintController = controller;
                document.Print();
                pages = controller.GetPreviewPageInfo().Length;
                form.Close();
            });
            Assert.Equal(2, pages);
        }

        [Fact]
        public void PageSetupPreviewAndPrintToThePdfPrinter()
        {
            // PDFs are looked for in the PDF folder under HOME, and NewPdfs copes with that folder
            // not existing yet.
            string pdfFolder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // One second is taken off the start time so that a file written within the same second
            // still counts when file times are coarse.
            DateTime start = DateTime.Now.AddSeconds(-1);
            PrintDocument previewed = null;
            Run(dialog =>
                {
                    // The preview's document is kept for the identity check below, and the preview
                    // is closed rather than answered.
                    if (dialog is PrintPreviewDialog preview) { previewed = preview.Document; preview.Close(); return; }
                    // On Page Setup, Landscape is chosen before OK is pressed. Other dialogs, such
                    // as the print dialog, only get OK.
                    if (dialog.Text == "Page Setup")
                        dialog.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<RadioButton>())
                            .First(r => r.Text.Replace("&", "") == "Landscape").Checked = true;
                    FindButton(dialog, "OK")?.PerformClick();
                },
                () => Click("PageSetupButton"),
                () => Click("PrintPreviewButton"),
                () => Click("PrintButton"),
                () => form.Close());

            PrintDocument document = Get<PrintDocument>(Get<PrintEngine>("ThePrintEngine"), "Document");
            // The Landscape choice made in Page Setup must persist on the engine's document.
            Assert.True(document.DefaultPageSettings.Landscape);
            // Preview must show the same document object that the engine prints, not a copy of it.
            Assert.Same(document, previewed);
            // Printing finishes outside this process, so the folder is polled every 500 ms for up
            // to 30 seconds.
            for (int i = 0; i < 60 && !NewPdfs(pdfFolder, start).Any(); i++)
                Thread.Sleep(500);
            Assert.NotEmpty(NewPdfs(pdfFolder, start));
        }

        /// <summary>
        /// Counts only non-empty PDFs written since the test began, which leaves out files from
        /// earlier runs and a file still being created with no content yet.
        /// </summary>
        static string[] NewPdfs(string folder, DateTime since) =>
            Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*.pdf").Where(f => File.GetLastWriteTime(f) >= since && new FileInfo(f).Length > 0).ToArray()
                : new string[0];
    }
}
