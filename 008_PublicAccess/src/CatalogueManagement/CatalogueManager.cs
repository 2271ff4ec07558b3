using System;
using System.Collections.Generic;
using System.Linq;
using CatalogueBasedPricing.ItemsFromDesign;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.NonJalnetixPricing;
using CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter;

namespace CatalogueBasedPricing.CatalogueManagement
{
    /// <summary>
    /// Holds the price catalogues that are available, which of them are active, and finds the records of them that
    /// suit a design item.
    /// </summary>
    public class CatalogueManager : ICatalogueRangeManager
    {
        private readonly List<NonJalnetixPricingDataSource> _catalogues = new List<NonJalnetixPricingDataSource>();
        private readonly HashSet<NonJalnetixPricingDataSource> _inactiveCatalogues = new HashSet<NonJalnetixPricingDataSource>();

        public NonJalnetixPricingDataSource[] Catalogues => _catalogues.ToArray();

        public void AddCatalogue(NonJalnetixPricingDataSource catalogue, bool active = true)
        {
            if (!_catalogues.Contains(catalogue))
                _catalogues.Add(catalogue);
            SetActive(catalogue, active);
        }

        public void SetActive(NonJalnetixPricingDataSource catalogue, bool active)
        {
            if (active)
                _inactiveCatalogues.Remove(catalogue);
            else
                _inactiveCatalogues.Add(catalogue);
        }

        public bool IsActive(NonJalnetixPricingDataSource catalogue) => _catalogues.Contains(catalogue) && !_inactiveCatalogues.Contains(catalogue);

        public object[] GetActivePricingCatalogueObjects()
        {
            return _catalogues.Where(IsActive).Cast<object>().ToArray();
        }

        /// <summary>
        /// The active catalogues that hold at least one record matching the search. The JALNETIX type keys apply to JALNETIX
        /// catalogues only, which this manager does not hold.
        /// </summary>
        public object[] GetCatalogues(List<UnitTypeKeyFilterSpecification> jalnetixUnitPricingTypes, SimplePricingTypeDefinition[] nonJalnetixUnitPricingTypes,
            PriceFilteringDesignData priceFilteringDesignData, SmartKnowledgeFilterData smartKnowledgeFilterData, bool allowUntypedItems)
        {
            return _catalogues.Where(IsActive)
                              .Where(c => GetMatchingRecords(c, nonJalnetixUnitPricingTypes, priceFilteringDesignData, smartKnowledgeFilterData, allowUntypedItems).Any())
                              .Cast<object>()
                              .ToArray();
        }

        /// <summary>
        /// The records of a catalogue that have one of the pricing types (any type when none are given; untyped records only
        /// when allowed), that meet the design's sizes (with or without the plinth), and that suit the knowledge of the item.
        /// </summary>
        public NonJalnetixPriceDataRecord[] GetMatchingRecords(object nonJalnetixCatalogue, SimplePricingTypeDefinition[] pricingTypes,
            PriceFilteringDesignData priceFilteringDesignData, SmartKnowledgeFilterData smartKnowledgeFilterData, bool allowUntypedItems)
        {
            if (!(nonJalnetixCatalogue is NonJalnetixPricingDataSource catalogue))
                return new NonJalnetixPriceDataRecord[0];
            if (smartKnowledgeFilterData != null && !smartKnowledgeFilterData.MatchesCatalogueType(catalogue))
                return new NonJalnetixPriceDataRecord[0];

            return catalogue.GetAllRecords()
                            .Where(r => string.IsNullOrEmpty(r.PricingType)
                                ? allowUntypedItems
                                : pricingTypes == null || pricingTypes.Length == 0 || pricingTypes.Any(t => string.Equals(t.Name, r.PricingType, StringComparison.OrdinalIgnoreCase)))
                            .Where(r => r.MeetsDesignCriteria(priceFilteringDesignData, false) || r.MeetsDesignCriteria(priceFilteringDesignData, true))
                            .Where(r => string.IsNullOrEmpty(smartKnowledgeFilterData?.Code) || string.Equals(r.Code, smartKnowledgeFilterData.Code, StringComparison.OrdinalIgnoreCase))
                            .ToArray();
        }

        /// <summary>
        /// Sets the range a catalogue's codes are given for, unless its range is locked.
        /// </summary>
        public bool AssignDefaultRangeNameToNonJalnetixPricingDataSource(object source, string range)
        {
            if (!(source is NonJalnetixPricingDataSource catalogue) || catalogue.CodeProcessor.Locked)
                return false;
            catalogue.CodeProcessor.RangeName = range;
            return true;
        }
    }
}
