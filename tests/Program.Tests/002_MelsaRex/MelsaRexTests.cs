/*
 * End-to-end tests drive the MelsaRex database export through its own windows and its connector
 * classes, then check the result by running SQL through the psql command-line client.
 * RunWithDriver runs the program's code on a separate STA thread. Meanwhile the test thread polls
 * the open forms, records each message box as "caption: text" and queues the test's reaction onto
 * each new window's thread. The export tests fill the SQL Server Connection form through
 * FillConnection and wait for the progress windows to close before the driver's job counts as
 * done. Each database test first drops its database, so reruns do not find it left over.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GeneralUserInterfaceComponents.Forms;
using GeneralUserInterfaceComponents.Helpers;
using MelsaRex;
using MelsaRex.SqlServer;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Xunit;

namespace MelsaRexTests
{
    public class MelsaRexTests
    {
        /// <summary>
        /// Output folder of the test assembly; the sample catalogue, the Data test files and the
        /// metadata CSV are all resolved from here.
        /// </summary>
        private static readonly string BinFolder = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void ProgramBuildsDatabaseFromPickedCatalogue()
        {
            // Dropped first so the overwrite question cannot appear; any message box here would
            // make the Assert.Empty below fail.
            DropDatabase("MelsaRexDemo");
            // Invokes the program's entry point with no arguments; the second lambda reacts to
            // each window the program opens, matched by its caption.
            var messages = RunWithDriver(() => typeof(JalnetixSqlServerDatabaseCreator).Assembly.EntryPoint.Invoke(null, null), form =>
            {
                if (form.Text == "JALNETIX Catalogue Browser")
                {
                    // The path is typed straight into the text box, so no file dialog opens; the
                    // export leads to the connection form, which the other branch answers when the
                    // driver sees it.
                    FindControl(form, "CatalogueFilePathTextBox").Text = Path.Combine(BinFolder, "sample", "DemoKitchens.csv");
                    ((Button)FindControl(form, "ExportToSqlServerButton")).PerformClick();
                    // Waits up to two minutes for the export's progress windows, then closes the
                    // browser so the entry point can return and the driver's job ends.
                    WaitForProgressForms();
                    form.Close();
                }
                else if (form.Text == "SQL Server Connection")
                    FillConnection(form, "MelsaRexDemo", windowsLogin: false);
            });

            Assert.Empty(messages);
            // Row counts expected from the sample catalogue; the query joins them with || into one
            // line, so a single psql call checks all six tables.
            Assert.Equal("MetaData=1 Supplier=1 Series=2 Item=3 Item_price=4 Block_sale_price=2",
                Psql("MelsaRexDemo", "SELECT 'MetaData=' || (SELECT count(*) FROM \"MetaData\") || ' Supplier=' || (SELECT count(*) FROM \"Supplier\") || ' Series=' || (SELECT count(*) FROM \"Series\") || ' Item=' || (SELECT count(*) FROM \"Item\") || ' Item_price=' || (SELECT count(*) FROM \"Item_price\") || ' Block_sale_price=' || (SELECT count(*) FROM \"Block_sale_price\")"));
            // Checks that text holding an apostrophe and the width both survive the import; the
            // '|' keeps the two values apart in psql's unaligned output.
            Assert.Equal("Wall unit 600 mm, O'Neill|600", Psql("MelsaRexDemo", "SELECT \"Item description\" || '|' || \"Width\" FROM \"Item\" WHERE \"Item number\" = 'WU600'"));
            // The Item primary key must be exactly these two columns in this order, read from
            // information_schema sorted by ordinal_position.
            Assert.Equal("Series number,Item number", Psql("MelsaRexDemo",
                "SELECT string_agg(k.column_name, ',' ORDER BY k.ordinal_position) FROM information_schema.table_constraints c JOIN information_schema.key_column_usage k USING (constraint_name) WHERE c.table_name = 'Item' AND c.constraint_type = 'PRIMARY KEY'"));
        }

        [Fact]
        public void ExistingDatabaseIsOverwrittenOnlyWhenUserAgrees()
        {
            DropDatabase("MelsaRexOverwrite");
            // The database is made beforehand with one table, Kept, so the program finds it
            // existing and asks before overwriting.
            Psql("postgres", "CREATE DATABASE \"MelsaRexOverwrite\"");
            Psql("MelsaRexOverwrite", "CREATE TABLE \"Kept\" (\"A\" int)");
            var catalogue = Path.Combine(BinFolder, "sample", "DemoKitchens.csv");

            // Answering No leaves the database untouched: the only message box is the question,
            // and Kept is still the only table in the public schema.
            var messages = BuildDatabase(catalogue, "MelsaRexOverwrite", DialogResult.No);
            Assert.Equal(new[] { "Database already exists: Database \"MelsaRexOverwrite\" already exists. Do you want to overwrite it?" }, messages);
            Assert.Equal("Kept", Psql("MelsaRexOverwrite", "SELECT string_agg(table_name, ',') FROM information_schema.tables WHERE table_schema = 'public'"));

            // Answering Yes replaces it: Kept is gone and exactly the six catalogue tables remain,
            // listed in name order.
            BuildDatabase(catalogue, "MelsaRexOverwrite", DialogResult.Yes);
            Assert.Equal("Block_sale_price,Item,Item_price,MetaData,Series,Supplier", Psql("MelsaRexOverwrite",
                "SELECT string_agg(table_name, ',' ORDER BY table_name) FROM information_schema.tables WHERE table_schema = 'public'"));
        }

        /// <summary>
        /// Each file in Data/002_MelsaRex causes one load problem; only the start of the message is
        /// compared, so text after it, such as the detail following the duplicate-key colon, is not
        /// checked.
        /// </summary>
        [Theory]
        [InlineData("OldVersion.csv", "JALNETIX CSV Data Load Problem: WARNING: data claims to be in JALNETIX version 1.6. This software only understands version JALNETIX 1.7")]
        [InlineData("NoSupplier.csv", "JALNETIX CSV Data Load Problem: ERROR: data does not contain a supplier record (RT100). So I can't tell what JALNETIX version it's using.")]
        [InlineData("DuplicateKey.csv", "Cannot define primary key in table Item_price: ")]
        public void CatalogueProblemIsReported(string fileName, string expectedMessage)
        {
            DropDatabase("MelsaRexProblem");
            // The driver sets OK on every message box before this answer is applied, so both
            // agree; the messages list still records each one.
            var messages = BuildDatabase(Path.Combine(BinFolder, "Data", "002_MelsaRex", fileName), "MelsaRexProblem", DialogResult.OK);
            Assert.Contains(messages, m => m.StartsWith(expectedMessage));
        }

        [Fact]
        public void ServerAnswersQueriesAndListsDatabases()
        {
            var connector = new SqlServerConnector();
            connector.Init("localhost", "melsarex", "melsarex");
            // okToOverwrite lets the test rerun against a database left from an earlier run.
            var pool = connector.CreateSqlDatabase("MelsaRexQuery", okToOverwrite: true);
            // A statement that returns no rows yields null rather than an empty result.
            Assert.Null(pool.RunSqlQueryWithSingleTableResult("CREATE TABLE [Range] ([Code] VARCHAR(5) NOT NULL); INSERT INTO [Range] VALUES ('B2 '), ('A1');"));
            // Rows come back as string arrays; the stored 'B2 ' is returned as "B2" without its
            // trailing space, and ORDER BY puts A1 first.
            Assert.Equal(new[] { new[] { "A1" }, new[] { "B2" } }, pool.RunSqlQueryWithSingleTableResult("SELECT [Code] FROM [Range] ORDER BY [Code]"));
            Assert.Contains("MelsaRexQuery", SqlServerConnector.GetDbNames("localhost"));
            // With okToOverwrite false, an existing database raises SqlServerManagerException, and
            // its Why() text mentions that it already exists.
            Assert.Contains("already exists", Assert.Throws<SqlServerManagerException>(() => connector.CreateSqlDatabase("MelsaRexQuery", okToOverwrite: false)).Why());

            // Init with a wrong password does not throw; the failure appears when
            // ConnectToSqlDatabase is called.
            connector.Init("localhost", "melsarex", "wrong password");
            Assert.StartsWith("Could not connect to database server localhost", Assert.Throws<SqlServerManagerException>(() => connector.ConnectToSqlDatabase("MelsaRexQuery")).Why());

            // The form fills its database list when the combo box drops down; OnDropDown is
            // protected, so it is invoked by reflection instead of opening the list on screen.
            using (var form = new MelsaRex.UserInterface.SqlConnectionForm())
            {
                FindControl(form, "ServerTextBox").Text = "localhost";
                ((RadioButton)FindControl(form, "SqlServerAuthenticationRadioButton")).Checked = true;
                FindControl(form, "UserNameTextBox").Text = "melsarex";
                FindControl(form, "PasswordTextBox").Text = "wrong password";
                var databases = (ComboBox)FindControl(form, "DatabaseNameComboBox");
                var dropDown = typeof(ComboBox).GetMethod("OnDropDown", BindingFlags.NonPublic | BindingFlags.Instance);
                // With the wrong password the list stays empty, and no exception escapes the
                // drop-down handler, as Invoke would otherwise throw.
                dropDown.Invoke(databases, new object[] { EventArgs.Empty });
                Assert.Empty(databases.Items);
                FindControl(form, "PasswordTextBox").Text = "melsarex";
                // After the password is corrected, the same drop-down lists the database created
                // above.
                dropDown.Invoke(databases, new object[] { EventArgs.Empty });
                Assert.Contains("MelsaRexQuery", databases.Items.Cast<object>());
            }
        }

        [Fact]
        public void MetadataAndRecordsAreParsed()
        {
            // ReadCsvSchema must run before ProcessRawCsvData so that the record types and their
            // fields are known.
            var builder = new JalnetixSqlDatabaseBuilder(Path.Combine(BinFolder, "JALNETIX metadata.csv"));
            builder.ReadCsvSchema();
            // The BackgroundWorker is never started; the test only needs the handler's task
            // interface to pass in.
            var handler = new BackgroundWorkerProgressHandler(new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true }, new DoWorkEventArgs(null), 1000).GetInterfaceForTasks();
            // Each raw line is split on ';' into its fields, the first being the record type; the
            // 450 line has one field more than its metadata defines.
            var records = builder.ProcessRawCsvData(new[] { "400;S1;BU600;Base unit;600;720", "450;BU600;A;25900;extra" }
                .Select(l => l.Split(';').ToList()).ToList(), handler, out var report);

            var item = records.Single(r => r.Type == 400);
            // An item record's ToString gives its item number.
            Assert.Equal("BU600", item.ToString());
            Assert.Equal(new[] { "Series number", "Item number", "Item description", "Width", "Height" }, item.Fields.Select(f => f.FieldName));
            // Series number and Item number are the key fields, matching the primary key checked
            // in the first test.
            Assert.Equal(new[] { true, true, false, false, false }, item.Fields.Select(f => f.Metadata.IsKey));
            var priceGroup = records.Single(r => r.Type == 450).GetField("Price group").Metadata;
            // Field metadata carries the German name, the maximum length and the allowed values
            // joined by Environment.NewLine.
            Assert.Equal(("Preisgruppe", 4, "A = standard" + Environment.NewLine + "B = premium"), (priceGroup.FieldNameGerman, priceGroup.MaxFieldLength, priceGroup.RangeOfValues));
            // The surplus "extra" is the fifth field of the 450 line, so the reported column
            // position counts from 1.
            Assert.Equal(new[] { "Record Type = 450, Column Position = 5" }, report);
        }

        /// <summary>
        /// Starts an export of the given catalogue, fills the connection form with Windows
        /// authentication and gives the chosen answer to each message box; returns the recorded
        /// messages.
        /// </summary>
        private static List<string> BuildDatabase(string catalogue, string databaseName, DialogResult answer)
        {
            return RunWithDriver(() =>
            {
                new JalnetixSqlServerDatabaseCreator().InitiateExportDataToSqlServer(catalogue);
                // Waiting inside the job keeps the driver polling until the export's progress
                // windows close.
                WaitForProgressForms();
            }, form =>
            {
                if (form.Text == "SQL Server Connection")
                    FillConnection(form, databaseName, windowsLogin: true);
                else if (form.GetType().Name == "MessageBoxForm")
                    form.DialogResult = answer;
            });
        }

        /// <summary>
        /// The database name is typed into the combo box's text, so it need not already be in its
        /// list.
        /// </summary>
        private static void FillConnection(Form form, string databaseName, bool windowsLogin)
        {
            FindControl(form, "ServerTextBox").Text = "localhost";
            ((RadioButton)FindControl(form, windowsLogin ? "WindowsAuthenticationRadioButton" : "SqlServerAuthenticationRadioButton")).Checked = true;
            FindControl(form, "UserNameTextBox").Text = "melsarex";
            FindControl(form, "PasswordTextBox").Text = "melsarex";
            FindControl(form, "DatabaseNameComboBox").Text = databaseName;
            ((Button)FindControl(form, "OkButton")).PerformClick();
        }

        /// <summary>
        /// Searches nested controls too; Single throws if the name is missing or found twice.
        /// </summary>
        private static Control FindControl(Form form, string name) => form.Controls.Find(name, true).Single();

        /// <summary>
        /// Pumps messages while any visible progress window exists, for at most two minutes; it
        /// returns without failing when time runs out.
        /// </summary>
        private static void WaitForProgressForms()
        {
            var end = DateTime.Now.AddMinutes(2);
            while (Application.OpenForms.OfType<BackgroundWorkerProgressForm>().Any(f => f.Visible) && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Runs a job on its own UI thread while another thread acts on each window it opens, once.
        /// Returns the message boxes shown, as "caption: text"; other message boxes are answered OK.</summary>
        private static List<string> RunWithDriver(Action job, Action<Form> act)
        {
            var messages = new List<string>();
            // Windows already open before the job starts are never acted on.
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var done = false;
            Exception failure = null;
            // Mono posts the worker events of every thread to the first UI thread of the process (made here if none is yet):
            // while the job runs, post them to the job's thread.
            var poster = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
            // The value in place before the job is kept so the finally block can restore it.
            var firstUiThreadPoster = poster?.GetValue(null);
            var ui = new Thread(() =>
            {
                try
                {
                    // A control with a created handle on this thread becomes the posting target;
                    // this thread is made STA below before it starts.
                    var control = new Control();
                    control.CreateControl();
                    poster?.SetValue(null, control);
                    job();
                }
                catch (Exception e) { failure = e; }
                finally
                {
                    foreach (var form in Application.OpenForms.OfType<BackgroundWorkerProgressForm>().ToArray())
                        form.Dispose(); // the program hides its progress windows; other tests look at the open ones
                    poster?.SetValue(null, firstUiThreadPoster);
                    // Set last, after the cleanup, so the polling loop ends only once those forms
                    // are disposed.
                    done = true;
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Polls every 100 ms; each form is handled once, because seen.Add returns false for a
            // form met before.
            while (!done)
            {
                Thread.Sleep(100);
                Form[] forms;
                // The job thread changes OpenForms, so enumerating it can fail with
                // InvalidOperationException; that round is skipped and retried.
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (var form in forms.Where(f => f.Visible && f.IsHandleCreated && seen.Add(f)))
                {
                    // Message boxes are recognized by type name; their text is taken from the
                    // first non-empty private string field, as only the caption is read through
                    // Text.
                    var isMessageBox = form.GetType().Name == "MessageBoxForm";
                    if (isMessageBox)
                        messages.Add(form.Text + ": " + form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)).FirstOrDefault(t => !string.IsNullOrEmpty(t)));
                    // The reaction runs on the form's own thread through BeginInvoke; a message
                    // box gets OK first, so act can still replace the answer.
                    form.BeginInvoke(new MethodInvoker(() =>
                    {
                        if (isMessageBox) form.DialogResult = DialogResult.OK;
                        act(form);
                    }));
                }
            }
            ui.Join();
            // A job exception is rethrown on the test thread, wrapped in
            // TargetInvocationException, only after the job thread has ended.
            if (failure != null) throw new TargetInvocationException(failure);
            return messages;
        }

        // Through the stand-in, which also closes the connections it keeps.
        private static void DropDatabase(string name) => new Server(new ServerConnection("localhost")).Databases[name]?.Drop();

        /// <summary>
        /// Runs one SQL statement on the given database and returns the trimmed output. -A and -t
        /// give unaligned rows without headers, -X skips startup files and -q keeps messages out.
        /// ON_ERROR_STOP turns an SQL error into a non-zero exit, which fails the test with psql's
        /// error text.
        /// </summary>
        private static string Psql(string database, string sql)
        {
            var psql = Process.Start(new ProcessStartInfo("psql", "-X -q -A -t -v ON_ERROR_STOP=1 -d " + database)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true });
            psql.StandardInput.WriteLine(sql + ";");
            // Closing standard input ends the session after the one statement.
            psql.StandardInput.Close();
            var output = psql.StandardOutput.ReadToEnd().Trim();
            var error = psql.StandardError.ReadToEnd();
            psql.WaitForExit();
            Assert.True(psql.ExitCode == 0, error);
            return output;
        }
    }
}
