/*
 * Keeps the non-Jalnetix pricing-type lists for a unit chooser and fetches a catalogue's matching
 * records through the CatalogueManager it is given.
 */
using CatalogueBasedPricing.CatalogueManagement;
using CatalogueBasedPricing.ItemsFromDesign;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.NonJalnetixPricing;

namespace CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter
{
    internal class NonJalnetixUnitChooserFilterData
    {
        /// <summary>
        /// Both lists start empty rather than null, so the Any() checks in GeneralUnitChooserData
        /// work before anything is assigned.
        /// </summary>
        public SimplePricingTypeDefinition[] NonJalnetixUnitPricingTypes = new SimplePricingTypeDefinition[] { };
        public SimplePricingTypeDefinition[] AlternativeNonJalnetixUnitPricingTypes = new SimplePricingTypeDefinition[] { };
        /// <summary>
        /// Null until SelectCatalogues or the PermitAllUnitChooserData constructor sets it, and
        /// GetFilteredRecords needs it.
        /// </summary>
        public CatalogueManager CatalogueManager;

        public NonJalnetixPriceDataRecord[] GetFilteredRecords(object nonJalnetixCatalogue, 
            PriceFilteringDesignData priceFilteringDesignData,
            SmartKnowledgeFilterData smartKnowledgeFilterData,
            SearchRetryCriteria searchRetryCriteria, bool allowUntypedItems)
        {
            // Chooses the list the same way SelectCatalogues does, from the retry criteria's
            // current mode.
            var searchRules = searchRetryCriteria.UseAlternativeTypes()
                ? AlternativeNonJalnetixUnitPricingTypes
                : NonJalnetixUnitPricingTypes;

            return CatalogueManager.GetMatchingRecords(
                nonJalnetixCatalogue, searchRules, priceFilteringDesignData, smartKnowledgeFilterData, allowUntypedItems);
        }
    }
}
