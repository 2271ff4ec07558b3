/*
 * Creates a SQL Server database from a semicolon-delimited CSV export, driven from the catalogue
 * browser. InitiateExportDataToSqlServer runs on the UI thread: it checks the file type, collects
 * connection details, and creates or overwrites the database. It then starts a background worker,
 * whose DoWork handler runs ExportDataToSqlServer. The export finds the metadata file, reads the
 * main CSV and an optional companion "Blocks.csv" file, and checks the supplier record. It then
 * writes a MetaData table and hands the parsed records to the builder. State passes between the UI
 * phase and the worker phase through instance fields, so one export at a time is assumed.
 */
using CatalogueBasedPricing;
using GeneralUserInterfaceComponents.Forms;
using MelsaRex.Properties;
using MelsaRex.SqlServer;
using MelsaRex.UserInterface;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DataType = Microsoft.SqlServer.Management.Smo.DataType;
using Settings = MelsaRex.Properties.Settings;
using GeneralUserInterfaceComponents;
using GeneralUserInterfaceComponents.Helpers;
using System.Collections.Generic;


namespace MelsaRex
{
    public class JalnetixSqlServerDatabaseCreator
    {
        /// <summary>
        /// Path of the main CSV file, set before the worker starts and read again during the
        /// export.
        /// </summary>
        private string _jalnetixCsvFilePath;

        private string _sqlDbName;
        /// <summary>
        /// Created or overwritten during the UI phase; the worker later adds the MetaData table and
        /// the built data through it.
        /// </summary>
        private DatabaseConnectionPool _databaseConnectionPool;
        /// <summary>
        /// Keeps the connector initialised with the user's login so the background phase can pass
        /// it to BuildDatabase.
        /// </summary>
        private SqlServerConnector _connector;
        /// <summary>
        /// Hosts the BackgroundWorker and progress bar; ThreadSafe also uses it to marshal calls to
        /// the UI thread, so it must stay non-null while DoWork runs.
        /// </summary>
        private BackgroundWorkerProgressForm _backgroundWorkerProgressForm;
        /// <summary>
        /// Returns without starting any background work if the path is not a .csv file, the
        /// connection dialog is cancelled, the user declines to overwrite, or database creation
        /// throws SqlServerManagerException.
        /// </summary>
        public void InitiateExportDataToSqlServer(string jalnetixCsvFilePath)
        {
            if (!jalnetixCsvFilePath.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
            {
                MessageBox.Show("You can only create a SQL Server database from a CSV file.", "SQL Server Database Creation Error");
                return;
            }
            _jalnetixCsvFilePath = jalnetixCsvFilePath;
            using (var connForm = new SqlConnectionForm())
            {
                if (connForm.ShowDialog() != DialogResult.OK)
                    return;
                ApplicationWait.Cursor.Begin();
                // Saves the choices made in the dialog, so the settings read just after are the
                // ones the user just entered.
                Settings.Default.Save();
                bool sqlServerWindowsAuthentication = Settings.Default.SqlServerWindowsAuthentication;
                string sqlServerUrl = Settings.Default.SqlServerUrl;
                _sqlDbName = Settings.Default.SqlServerDatabaseName;

                try
                {
                    // The connector is also kept in _connector because ExportDataToSqlServer,
                    // running later on the worker thread, needs the same authenticated connection.
                    var connector = _connector = new SqlServerConnector();
                    connector.Init(Settings.Default.SqlServerUrl);
                    if (sqlServerWindowsAuthentication)
                        connector.Init(sqlServerUrl);
                    else
                        connector.Init(sqlServerUrl, Settings.Default.SqlServerUserName, connForm.Password);

                    // If the user answers No, the method returns with nothing created; the finally
                    // block still restores the cursor.
                    if (connector.DatabaseExists(_sqlDbName))
                    {
                        if (MessageBox.Show("Database \"" + _sqlDbName + "\" already exists. Do you want to overwrite it?", "Database already exists", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            _databaseConnectionPool = connector.CreateSqlDatabase(_sqlDbName, okToOverwrite: true);
                        else
                            // User chose NO or chosen box was closed - don't want to overwrite data
                            return;
                    }
                    else
                    {
                        _databaseConnectionPool = connector.CreateSqlDatabase(_sqlDbName, okToOverwrite: false);
                    }
                }
                catch (SqlServerManagerException exception)
                {
                    MessageBox.Show(exception.Why(), "Error while creating database \"" + _sqlDbName + "\" on server \"" + sqlServerUrl + "\".");
                    return;
                }
                finally
                {
                    ApplicationWait.Cursor.End();
                }
            }


            // Make a worker to run a lengthy process in the background
            _backgroundWorkerProgressForm = new BackgroundWorkerProgressForm { Text = "Building SQL Database \"" + _sqlDbName + "\" from file \"" + System.IO.Path.GetFileName(_jalnetixCsvFilePath) + "\"..." };
            // Both handlers are attached before RunWorkerAsync, and this method returns at once
            // while the export continues in the background.
            _backgroundWorkerProgressForm.BackgroundWorker.DoWork += addSqlDataBackgroundWorker_DoWork;
            _backgroundWorkerProgressForm.BackgroundWorker.RunWorkerCompleted += addSqlDataBackgroundWorker_RunWorkerCompleted;
            _backgroundWorkerProgressForm.Show();
            _backgroundWorkerProgressForm.BackgroundWorker.RunWorkerAsync();
        }

        private void addSqlDataBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Progress is scaled to the progress bar's Maximum, and the handler exposes a task
            // interface that the export subdivides.
            var progressHandler = new BackgroundWorkerProgressHandler(_backgroundWorkerProgressForm.BackgroundWorker, e, _backgroundWorkerProgressForm.ProgressBar.Maximum);
            ExportDataToSqlServer(progressHandler.GetInterfaceForTasks());
        }

        private void addSqlDataBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Clearing the field after completion leaves no stale form for a later export.
            _backgroundWorkerProgressForm.Hide();
            _backgroundWorkerProgressForm = null;
        }
        private void ExportDataToSqlServer(IBackgroundWorkerProgressHandler progressHandler)
        {
            // One entry per stage, in the order NextSubTask advances: schema read, main file read,
            // raw data processing, database build. When the blocks file exists, 0.18 is inserted
            // third for its read. That gives five entries against four NextSubTask calls instead
            // of four against three.
            decimal[] progressFractions = { 0.03m, 1.78m, 2.83m, 51.31m };
            string blockCsvFile = System.IO.Path.ChangeExtension(_jalnetixCsvFilePath, "Blocks.csv");
            if (System.IO.File.Exists(blockCsvFile))
                progressFractions = new[] { 0.03m, 1.78m, 0.18m, 2.83m, 51.31m };

            progressHandler.SplitCurrentTask(progressFractions.ToArray());


            #region Read raw data into memory
            string metaDataFilePath = "JALNETIX metadata.csv";

            JalnetixSqlDatabaseBuilder builder = null;
            try
            {
                // User is as likely to have run this from Visual Studio as using the .exe file. So look for the metadata
                // file in various places.
                for (int i = 6; i > 0; i--)
                {
                    if (System.IO.File.Exists(metaDataFilePath))
                    {
                        builder = new JalnetixSqlDatabaseBuilder(metaDataFilePath);
                        break;
                    }
                    else
                        metaDataFilePath = System.IO.Path.Combine("..", metaDataFilePath);
                }
            }
            catch (Exception)
            {
                // File not found - will deal with that later
            }
            if (builder == null)
            {
                // The worker thread cannot show the dialog itself, so it is marshalled to the UI
                // thread; Invoke waits, so builder is set before the next check.
                ThreadSafe(() =>
                {
                    using (var ofd = new OpenFileDialog
                    {
                        Title = "Select JALNETIX Metadata CSV File",
                        Filter = @"CSV files (*.csv)|*.csv|All files (*.*)|*.*",
                        FileName = "JALNETIX metadata.csv",
                        CheckFileExists = true,
                        Multiselect = false
                    })
                    {
                        if (ofd.ShowDialog() != DialogResult.OK)
                            return;

                        metaDataFilePath = ofd.FileName;

                        builder = new JalnetixSqlDatabaseBuilder(metaDataFilePath);
                    }
                }
                );
            }
            // Reached when the user cancels the dialog; the export then ends quietly with the
            // database created but empty.
            if (builder == null)
                return;
            builder.ReadCsvSchema(progressHandler);
            progressHandler.NextSubTask(0);

            List<string> allLines;
            try
            {
                allLines = BackgroundFileReader.ReadFile(_jalnetixCsvFilePath, progressHandler);
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error - could not read \"" + _jalnetixCsvFilePath + "\"" + Environment.NewLine + exception.Message);
                return;
            }

            if (!allLines.Any())
                return;

            // The CSV file ends with a line containing hex character 1A.
            while (allLines.Last() == "\x1A")
                allLines.RemoveAt(allLines.Count - 1); // Last character was end-of-file mark


            if (System.IO.File.Exists(blockCsvFile))
            {
                progressHandler.NextSubTask(0);
                var blockLines = new List<string>();
                try
                {
                    blockLines.AddRange(BackgroundFileReader.ReadFile(blockCsvFile, progressHandler));
                }
                catch (Exception exception)
                {
                    MessageBox.Show("Error - could not read \"" + blockCsvFile + "\":" + Environment.NewLine + exception.Message);
                }

                // Leading "100;" lines in the blocks file are dropped so the merged data keeps a
                // single record type 100, which the check below requires.
                while (blockLines.Any() && blockLines.First().StartsWith("100;"))
                    blockLines.RemoveAt(0); // Delete the 100; line at the start

                while (blockLines.Any() && blockLines.Last() == "\x1A")
                    blockLines.RemoveAt(blockLines.Count - 1); // Last character was end-of-file mark

                // Merge with important data on record type 100. This comes when merging two CSV files
                allLines.AddRange(blockLines);
            }

            progressHandler.NextSubTask(0);

            char[] jalnetixCsvDelimiter = { ';' };
            // Strips every double quote before splitting on ';'; for example "\"100\";\"x\""
            // becomes ["100", "x"].
            var rawData = allLines.Select(line => line.Replace("\"", "").Split(jalnetixCsvDelimiter).ToList()).ToList();

            // The builder reports any field definitions the metadata did not describe through
            // unexpectedFieldDefinitions; a heading line is added only when there are some.
            var jalnetixBaseRecords = builder.ProcessRawCsvData(rawData, progressHandler, out var unexpectedFieldDefinitions);
            progressHandler.NextSubTask(0);

            if (unexpectedFieldDefinitions.Count > 0)
                unexpectedFieldDefinitions.Insert(0, "The following unexpected fields were found in the CSV file - the PDF documentation is probably out of date:");

            #endregion
            #region Verify data

            // Exactly one type-100 record is expected; zero or several only raise a warning, and
            // the upload still goes ahead.
            var dataInSupplierRecords = jalnetixBaseRecords.Where(r => r.Type == 100).ToArray();
            if (dataInSupplierRecords.Length > 1)
                MessageBox.Show($"ERROR: data contains {dataInSupplierRecords.Length} supplier records (RT100) - there should only be one.", "JALNETIX CSV Data Load Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (!dataInSupplierRecords.Any())
                MessageBox.Show("ERROR: data does not contain a supplier record (RT100). So I can't tell what JALNETIX version it's using.", "JALNETIX CSV Data Load Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                string versionValue = dataInSupplierRecords.Single().GetField(3).Value;
                if (versionValue != "17")
                {
                    // Puts a dot before the last character of the version value; for example "18"
                    // becomes "1.8".
                    string newVersionString = versionValue.Substring(0, versionValue.Length - 1) + '.' + versionValue.Substring(versionValue.Length - 1, 1);
                    MessageBox.Show("WARNING: data claims to be in JALNETIX version " + newVersionString + ". This software only understands version JALNETIX 1.7", "JALNETIX CSV Data Load Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            if (unexpectedFieldDefinitions.Count > 0)
                MessageBox.Show(string.Join(Environment.NewLine, unexpectedFieldDefinitions), "Issues in CSV data file");

            #endregion
            #region Actually upload to SQL Server

            var connector = _connector; // holds the login the user entered

            // MetaData records which CSV path the database was built from, in a single non-null
            // NVARCHAR(260) column.
            var metaDataTable = _databaseConnectionPool.CreateTable("MetaData");
            var columnOriginalFilePath = new Column(metaDataTable, "OriginalFilePath", DataType.NVarChar(260)) { Nullable = false };
            metaDataTable.Columns.Add(columnOriginalFilePath);
            metaDataTable.Create();
            // Each single quote is doubled for the T-SQL string literal; for example a path
            // containing it's.csv is written as it''s.csv.
            var sql = "INSERT INTO [MetaData] VALUES ('" + _jalnetixCsvFilePath.Replace("'", "''") + "');";
            _databaseConnectionPool.RunSqlQueryWithSingleTableResult(sql);

            builder.BuildDatabase(_databaseConnectionPool, connector, jalnetixBaseRecords, progressHandler);
            #endregion
        }

        private void ThreadSafe(Action action)
        {
            // Runs the action on the thread that owns the progress form, waiting for it to finish
            // when called from the worker.
            if (_backgroundWorkerProgressForm.InvokeRequired)
                _backgroundWorkerProgressForm.Invoke(new MethodInvoker(action));
            else
                action();
        }
    }
}
