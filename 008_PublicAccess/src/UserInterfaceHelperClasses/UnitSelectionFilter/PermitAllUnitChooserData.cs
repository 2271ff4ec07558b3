/*
 * Unit chooser data that filters nothing. The constructor adds an "all" type-key specification and
 * loads the active catalogues directly instead of searching, and record lookup returns every
 * record of a source.
 */
using System.Windows.Forms;
using CatalogueBasedPricing.CatalogueManagement;
using CatalogueBasedPricing.NonJalnetixDataSources;

namespace CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter
{
    internal class PermitAllUnitChooserData : GeneralUnitChooserData
    {
        public PermitAllUnitChooserData(CatalogueManager catalogueManager)
        {
            var allowedTypesAndClassesSpec = new UnitTypeKeyFilterSpecification("all");
            JalnetixUnitChooserTypeKeyFilterData.UnitTypeKeyFilterSpecifications.Add(allowedTypesAndClassesSpec);

            Catalogues = catalogueManager.GetActivePricingCatalogueObjects();

            NonJalnetixUnitChooserFilterData.CatalogueManager = catalogueManager;
        }

        public override NonJalnetixPriceDataRecord[] GetFilteredNonJalnetixRecords(NonJalnetixPricingDataSource nonJalnetixPricingDataSource)
        {
            // Bypasses the filter data and the retry criteria, so the search mode has no effect
            // here.
            return nonJalnetixPricingDataSource.GetAllRecords();
        }
    }
}
