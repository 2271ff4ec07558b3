using System.Windows.Forms;
using CatalogueBasedPricing.UserInterface.Forms;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// Launches the pricing factors editor dialog
    /// </summary>
    public class PricingFactorsEditorLauncher
    {
        /// <summary>
        /// The latest pricing factors.
        /// </summary>
        public string LastPricingFactorsFilePath { get; private set; }

        /// <summary>
        /// Sets the latest pricing factors.
        /// </summary>
        /// <param name="pricingFactorsFilePath">The pricing factors file path</param>
        public void Init(string pricingFactorsFilePath)
        {
            LastPricingFactorsFilePath = pricingFactorsFilePath;
        }

        /// <summary>
        /// Shows a pricing factors editor dialog.
        /// </summary>
        public void LaunchPricingFactorsEditor()
        {
            using (var pricingFactorsEditorForm = new PricingFactorsEditorForm())
            {
                // The form starts from the last accepted path. This is null if Init was never
                // called.
                pricingFactorsEditorForm.Init(LastPricingFactorsFilePath);

                // Any result other than OK leaves the previous path untouched.
                if (pricingFactorsEditorForm.ShowDialog() != DialogResult.OK)
                    return;

                // This is read inside the using block, before the form is disposed.
                LastPricingFactorsFilePath = pricingFactorsEditorForm.LastPricingFactorsFilePath;
            }
        }
    }
}
