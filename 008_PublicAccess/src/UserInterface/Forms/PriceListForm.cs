/*
 * Fills a catalogue item chooser with the records of every active non-JALNETIX catalogue, using
 * the range name and pricing factors group given at construction. A button opens a checklist of
 * the catalogue manager's catalogues; after OK, each one's active state is set from its tick and
 * the chooser is filled again.
 */
using System.Linq;
using System.Windows.Forms;
using CatalogueBasedPricing.CatalogueManagement;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.UserInterface.CustomControls;

namespace CatalogueBasedPricing.UserInterface.Forms
{
    /// <summary>
    /// Lists the records of the active catalogues with their prices, in a catalogue item chooser.
    /// </summary>
    internal class PriceListForm : Form
    {
        private readonly CatalogueManager _catalogueManager;
        private readonly NonJalnetixCatalogueItemChooserControl _chooser = new NonJalnetixCatalogueItemChooserControl { Dock = DockStyle.Fill };
        private readonly string _rangeName;
        private readonly object _pricingFactorsGroupObject;

        public PriceListForm(CatalogueManager catalogueManager, string rangeName, object pricingFactorsGroupObject)
        {
            _catalogueManager = catalogueManager;
            _rangeName = rangeName;
            _pricingFactorsGroupObject = pricingFactorsGroupObject;
            Text = "Price List";
            Size = new System.Drawing.Size(1000, 600);
            var chooseButton = new Button { Text = "Catalogues...", Dock = DockStyle.Top };
            chooseButton.Click += (sender, args) => ChooseCatalogues();
            // The filling chooser is added before the top-docked button, so the button keeps its
            // strip at the top.
            Controls.Add(_chooser);
            Controls.Add(chooseButton);
            // The list is filled once during construction, before the form is shown.
            ShowActiveCatalogues();
        }

        /// <summary>
        /// Lets the user tick the catalogues to list, then lists them.
        /// </summary>
        public void ChooseCatalogues()
        {
            using (var dialog = new Form { Text = "Catalogues", Size = new System.Drawing.Size(400, 400), StartPosition = FormStartPosition.CenterParent })
            {
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                foreach (var catalogue in _catalogueManager.Catalogues)
                    list.Items.Add(catalogue, _catalogueManager.IsActive(catalogue));
                var okButton = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                dialog.Controls.Add(list);
                dialog.Controls.Add(okButton);
                dialog.AcceptButton = okButton;
                // Closing the dialog without OK leaves every catalogue's active state unchanged.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                for (var i = 0; i < list.Items.Count; i++)
                    _catalogueManager.SetActive((NonJalnetixPricingDataSource) list.Items[i], list.GetItemChecked(i));
            }
            ShowActiveCatalogues();
        }

        private void ShowActiveCatalogues()
        {
            // Active catalogues of any other type are dropped by OfType; records are listed
            // catalogue by catalogue, and the first catalogue, or null when none is active, is
            // passed along to the chooser.
            var catalogues = _catalogueManager.GetActivePricingCatalogueObjects().OfType<NonJalnetixPricingDataSource>().ToArray();
            var records = catalogues.SelectMany(c => c.GetAllRecords()).ToArray();
            _chooser.Init(catalogues.FirstOrDefault(), records, _rangeName, _pricingFactorsGroupObject, true);
        }
    }
}
