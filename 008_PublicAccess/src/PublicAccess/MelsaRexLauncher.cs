using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// Launches the JALNETIX catalogue browser as the main window of an application.
    /// </summary>
    public class MelsaRexLauncher
    {
        /// <summary>
        /// Shows the catalogue browser and runs the application's message loop until it is closed. The user picks a
        /// JALNETIX catalogue (.csv); its path is handed to <paramref name="exportToSqlServer"/>.
        /// </summary>
        public void LaunchCatalogueBrowser(Action<string> exportToSqlServer)
        {
            using (var form = new Form { Text = "JALNETIX Catalogue Browser", ClientSize = new Size(560, 110), StartPosition = FormStartPosition.CenterScreen })
            {
                var pathTextBox = new TextBox { Name = "CatalogueFilePathTextBox", Location = new Point(12, 30), Width = 450 };
                var browseButton = new Button { Name = "BrowseButton", Text = "Browse...", Location = new Point(472, 28) };
                var exportButton = new Button { Name = "ExportToSqlServerButton", Text = "Create SQL Server database...", Location = new Point(12, 66), AutoSize = true };
                form.Controls.Add(new Label { Text = "JALNETIX catalogue:", Location = new Point(12, 10), AutoSize = true });
                form.Controls.AddRange(new Control[] { pathTextBox, browseButton, exportButton });

                browseButton.Click += (sender, e) =>
                {
                    using (var ofd = new OpenFileDialog
                    {
                        Title = "Select JALNETIX Catalogue CSV File",
                        Filter = @"CSV files (*.csv)|*.csv|All files (*.*)|*.*",
                        CheckFileExists = true,
                        Multiselect = false
                    })
                    {
                        if (ofd.ShowDialog(form) == DialogResult.OK)
                            pathTextBox.Text = ofd.FileName;
                    }
                };
                exportButton.Click += (sender, e) => exportToSqlServer(pathTextBox.Text);

                Application.Run(form);
            }
        }
    }
}
