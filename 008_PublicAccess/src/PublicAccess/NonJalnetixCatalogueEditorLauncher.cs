/*
 * Init stores a pricing data source and a pricing types file path, and LaunchCatalogueBrowser
 * builds a window around the catalogue item chooser for that source, shown modal or modeless.
 * Without Init, or for any other kind of source, it returns false and shows nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.UserInterface.CustomControls;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// Opens a non-JALNETIX pricing data source in the catalogue item chooser, where its records can be browsed and edited.
    /// </summary>
    public class NonJalnetixCatalogueEditorLauncher
    {
        private INonJalnetixPricingDataSource _dataSource;
        private string _pricingTypesFilePath;

        public void Init(INonJalnetixPricingDataSource dataSource, string pricingTypesFilePath)
        {
            _dataSource = dataSource;
            _pricingTypesFilePath = pricingTypesFilePath;
        }

        /// <summary>
        /// Shows the catalogue; true when the user closes it with OK (modal) or it was shown (modeless).
        /// </summary>
        public bool LaunchCatalogueBrowser(bool modal)
        {
            // The chooser's Init and GetAllRecords need the concrete type; the as cast gives null
            // for other sources and for an unset one.
            var dataSource = _dataSource as NonJalnetixPricingDataSource;
            if (dataSource == null) return false;

            var form = new Form { Text = "Catalogue: " + dataSource.Title, ClientSize = new Size(900, 600), StartPosition = FormStartPosition.CenterParent };
            var chooser = new NonJalnetixCatalogueItemChooserControl { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            form.Controls.Add(chooser);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            // When the form closes with OK, a Cancel from OptionallyCommitDirtyData cancels the
            // close and keeps the form open.
            form.FormClosing += (sender, e) =>
            {
                if (form.DialogResult == DialogResult.OK && chooser.OptionallyCommitDirtyData() == DialogResult.Cancel) e.Cancel = true;
            };
            chooser.Init(dataSource, dataSource.GetAllRecords(), null, null, false);

            // A modeless form does not close on a button's DialogResult by itself, so both buttons
            // close it explicitly, and the call returns true without waiting.
            if (!modal)
            {
                ok.Click += (sender, e) => form.Close();
                cancel.Click += (sender, e) => form.Close();
                form.Show();
                return true;
            }
            // ShowDialog blocks until the form closes; using then disposes it, and only OK gives
            // true.
            using (form)
                return form.ShowDialog() == DialogResult.OK;
        }
    }
}
