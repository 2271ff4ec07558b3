/*
 * Starts the WinForms application and opens the catalogue browser. The browser is given
 * InitiateExportDataToSqlServer as a callback for building a SQL Server database from a CSV file.
 */
using CatalogueBasedPricing.PublicAccess;
using System;
using System.Windows.Forms;
using JalnetixSqlDatabaseCreator = MelsaRex.JalnetixSqlServerDatabaseCreator;
namespace MelsaRex
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var jalnetixSqlDatabaseCreator = new JalnetixSqlDatabaseCreator();
            new MelsaRexLauncher().LaunchCatalogueBrowser(jalnetixSqlDatabaseCreator.InitiateExportDataToSqlServer);
        }
    }
}
