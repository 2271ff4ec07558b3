using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GeneralUserInterfaceComponents.Forms;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// Lets the user choose one of the Smart server catalogues kept in the room system's pricing folder and opens it as a pricing data source.
    /// </summary>
    public class SmartCatalogueFetcher
    {
        private string _pricingFolderPath;
        private string _defaultPricingFactorsFilename;

        public void Init(string pricingFolderPath, string defaultPricingFactorsFilename)
        {
            _pricingFolderPath = pricingFolderPath;
            _defaultPricingFactorsFilename = defaultPricingFactorsFilename;
        }

        public INonJalnetixPricingDataSource LaunchSmartCatalogueFetcherForm()
        {
            var catalogueFiles = Directory.Exists(_pricingFolderPath)
                ? Directory.GetFiles(_pricingFolderPath, "*.xml").OrderBy(path => path).ToArray()
                : new string[0];
            if (!catalogueFiles.Any())
            {
                MessageBox.Show("There are no Smart server catalogues in \"" + _pricingFolderPath + "\".", "Smart Server Catalogues", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            string chosenFile;
            using (var form = new Form { Text = "Smart Server Catalogues", ClientSize = new Size(480, 360), StartPosition = FormStartPosition.CenterParent })
            {
                var list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
                list.Items.AddRange(catalogueFiles.Select(Path.GetFileNameWithoutExtension).Cast<object>().ToArray());
                list.SelectedIndex = 0;
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(list);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || list.SelectedIndex == -1) return null;
                chosenFile = catalogueFiles[list.SelectedIndex];
            }

            var report = new List<string>();
            var pricingTypesFilePath = Path.Combine(_pricingFolderPath, "DefaultPricingTypes.PricingTypes");
            var dataSource = NonJalnetixPriceDataCreator.CreateUntitledFromPricingFile(chosenFile, pricingTypesFilePath, "", "", true, true, report);
            if (report.Any()) InfoBoxForm.DisplayText(report, "Smart Server Catalogue", true);
            dataSource?.SetPricingDatabaseTitleIfEmpty(Path.GetFileNameWithoutExtension(chosenFile));
            return dataSource;
        }
    }
}
