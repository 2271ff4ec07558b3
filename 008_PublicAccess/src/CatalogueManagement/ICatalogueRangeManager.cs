/*
 * Declares one bool-returning call that assigns a default range name to a source object.
 */
namespace CatalogueBasedPricing.CatalogueManagement
{
    internal interface ICatalogueRangeManager
    {
        bool AssignDefaultRangeNameToNonJalnetixPricingDataSource(object source, string range);
    }
}
