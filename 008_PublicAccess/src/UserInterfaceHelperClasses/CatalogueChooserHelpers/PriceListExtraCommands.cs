using CatalogueBasedPricing.UserInterface.Forms;

namespace CatalogueBasedPricing.UserInterfaceHelperClasses.CatalogueChooserHelpers
{
    /// <summary>
    /// Forwards catalogue-chooser commands to the price list form it was built with. A null form
    /// fails only when a command runs.
    /// </summary>
    internal class PriceListExtraCommands
    {
        private readonly PriceListForm _priceListForm;

        public PriceListExtraCommands(PriceListForm priceListForm)
        {
            _priceListForm = priceListForm;
        }

        /// <summary>
        /// Lets the user choose the catalogues through the price list form.
        /// </summary>
        public void ChooseCatalogues()
        {
            _priceListForm.ChooseCatalogues();
        }
    }
}
