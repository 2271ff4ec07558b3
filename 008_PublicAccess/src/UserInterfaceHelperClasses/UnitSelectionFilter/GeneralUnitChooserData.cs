/*
 * Holds the filter settings for a unit chooser and runs the catalogue and record searches with
 * them. SelectCatalogues steps through the modes of SearchRetryCriteria, switching between the
 * normal and alternative pricing-type lists, until a catalogue is found or IncrementMode refuses.
 * It also hands the catalogue manager to NonJalnetixUnitChooserFilterData, which record filtering
 * needs afterwards. NarrowSearchByStricterDimensionMatching tightens a candidate list by forcing
 * the width, then depth, then height comparison to Equal on the shared PriceFilteringDesignData
 * for a while.
 */
using System.Linq;
using CatalogueBasedPricing.CatalogueManagement;
using CatalogueBasedPricing.ItemsFromDesign;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.NonJalnetixPricing;
using CatalogueBasedPricing.Pricing;
using CatalogueBasedPricing.PublicAccess;

namespace CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter
{
    internal class GeneralUnitChooserData
    {
        public readonly JalnetixUnitChooserTypeKeyFilterData JalnetixUnitChooserTypeKeyFilterData =
            new JalnetixUnitChooserTypeKeyFilterData();

        public readonly NonJalnetixUnitChooserFilterData NonJalnetixUnitChooserFilterData =
            new NonJalnetixUnitChooserFilterData();

        /// <summary>
        /// Set by SelectCatalogues or by a subclass constructor, and reordered by
        /// SetSelectedCatalogue.
        /// </summary>
        public object[] Catalogues;
        public object[] DefaultPricingFactorsGroups;
        public SmartKnowledgeFilterData SmartKnowledgeFilterData = new SmartKnowledgeFilterData();
        
        public bool AllowUntypedItems;
        /// <summary>
        /// May be null, in which case NarrowSearchByStricterDimensionMatching returns its input
        /// unchanged.
        /// </summary>
        public PriceFilteringDesignData PriceFilteringDesignData;

        public readonly SearchRetryCriteria SearchRetryCriteria = new SearchRetryCriteria();
        /// <summary>
        /// Static, so a single value is shared by every instance.
        /// </summary>
        public static string CatalogueInUse;

        /// <summary>
        /// Only the Type and Class key lists are shown, while every key list is offered as
        /// available.
        /// </summary>
        public void SetDefaultJalnetixTypeKeyLists()
        {
            var visibleTypeKeySpec = new TypeKeyVisibleListsSpecification();
            visibleTypeKeySpec.AddKey(KeyWithDescription.TypeKeyType.Type);
            visibleTypeKeySpec.AddKey(KeyWithDescription.TypeKeyType.Class);

            var availableTypeKeySpec = new TypeKeyVisibleListsSpecification();
            availableTypeKeySpec.IncludeAllKeys();

            JalnetixUnitChooserTypeKeyFilterData.VisibleLists = visibleTypeKeySpec;
            JalnetixUnitChooserTypeKeyFilterData.AvailableLists = availableTypeKeySpec;
        }

        public void SelectCatalogues(CatalogueManager catalogueManager)
        {
            bool retry;
            do
            {
                bool useAlternativeTypes = SearchRetryCriteria.UseAlternativeTypes();
                // When relaxation is requested but there is nothing to relax because the typekey list etc
                // needs to be changed via dialog, the search is skipped in this mode.
                if (!(useAlternativeTypes && (!JalnetixUnitChooserTypeKeyFilterData
                                                  .AlternativeUnitTypeKeyFilterSpecifications.Any()
                                              && !NonJalnetixUnitChooserFilterData.AlternativeNonJalnetixUnitPricingTypes.Any())))
                {
                    var jalnetixUnitPricingTypes = useAlternativeTypes
                        ? JalnetixUnitChooserTypeKeyFilterData
                            .AlternativeUnitTypeKeyFilterSpecifications
                        : JalnetixUnitChooserTypeKeyFilterData.UnitTypeKeyFilterSpecifications;
                    var nonJalnetixUnitPricingTypes = useAlternativeTypes
                        ? NonJalnetixUnitChooserFilterData.AlternativeNonJalnetixUnitPricingTypes
                        : NonJalnetixUnitChooserFilterData.NonJalnetixUnitPricingTypes;

                    // The design data goes to the retry criteria for the current mode before each
                    // search, so the query uses whatever state that call leaves on it.
                    SearchRetryCriteria.TweakPriceFilteringDesignData(PriceFilteringDesignData);

                    Catalogues = catalogueManager.GetCatalogues(jalnetixUnitPricingTypes, nonJalnetixUnitPricingTypes,
                        PriceFilteringDesignData, SmartKnowledgeFilterData, AllowUntypedItems);
                }

                // When the search was skipped, Catalogues keeps its earlier contents and those are
                // tested. A non-empty result ends the loop without calling IncrementMode, because
                // && short-circuits. An empty one retries until IncrementMode returns false.
                retry = (!Catalogues.Any()) && SearchRetryCriteria.IncrementMode();
            } while (retry);

            // GetFilteredNonJalnetixRecords relies on this manager, so catalogues must be selected
            // before records are filtered.
            NonJalnetixUnitChooserFilterData.CatalogueManager = catalogueManager;
        }

        /// <summary>
        /// Matches on the pricing types for the current retry mode, the design data and the smart
        /// filter, then applies the retry criteria's own record filtering.
        /// </summary>
        public virtual NonJalnetixPriceDataRecord[] GetFilteredNonJalnetixRecords(NonJalnetixPricingDataSource nonJalnetixPricingDataSource)
        {
            NonJalnetixPriceDataRecord[] records =
                NonJalnetixUnitChooserFilterData.GetFilteredRecords(nonJalnetixPricingDataSource, PriceFilteringDesignData,
                    SmartKnowledgeFilterData, SearchRetryCriteria, AllowUntypedItems);

            records = SearchRetryCriteria.FilterNonJalnetixRecords(records);

            return records;
        }

        /// <summary>
        /// Component records are matched on the smart filter alone, without pricing types or design
        /// data, before the same retry filtering.
        /// </summary>
        public NonJalnetixPriceDataRecord[] GetFilteredComponentNonJalnetixRecords(NonJalnetixPricingDataSource nonJalnetixPricingDataSource)
        {
            NonJalnetixPriceDataRecord[] records =
                nonJalnetixPricingDataSource.GetMatchingComponentRecords(SmartKnowledgeFilterData);

            records = SearchRetryCriteria.FilterNonJalnetixRecords(records);

            return records;
        }

        public System.Collections.Generic.List<NonJalnetixPriceRecord> NarrowSearchByStricterDimensionMatching(
            System.Collections.Generic.List<NonJalnetixPriceRecord> candidatePriceRecords)
        {
            // There is nothing to tighten without design data, or when every comparison is already
            // Equal.
            if (PriceFilteringDesignData == null
                || (PriceFilteringDesignData.WidthComparisonMode ==
                    PriceFilteringDesignData.VComparisonMode.Equal
                    &&
                    PriceFilteringDesignData.DepthComparisonMode ==
                    PriceFilteringDesignData.VComparisonMode.Equal
                    &&
                    PriceFilteringDesignData.HeightComparisonMode ==
                    PriceFilteringDesignData.VComparisonMode.Equal))
            {
                return candidatePriceRecords;
            }

            if (PriceFilteringDesignData.WidthComparisonMode !=
                PriceFilteringDesignData.VComparisonMode.Equal)
            {
                // The mode is restored afterwards because the design data is shared with later
                // searches. Matching is tried first without and then with plinth height. The first
                // non-empty result replaces the candidates; if both are empty, the list stays as
                // it was.
                var originalWidthComparisonMode = PriceFilteringDesignData.WidthComparisonMode;
                PriceFilteringDesignData.WidthComparisonMode =
                    PriceFilteringDesignData.VComparisonMode.Equal;
                foreach (var useHeightWithPlinth in new[] {false, true})
                {
                    // A record whose object is not a NonJalnetixPriceDataRecord never matches,
                    // because the null-conditional gives null rather than true.
                    var equalWidthMatches = candidatePriceRecords
                        .Where(rec =>
                            (rec.GetRecordObject() as NonJalnetixPriceDataRecord)?.MeetsDesignCriteria(
                                PriceFilteringDesignData, useHeightWithPlinth) == true)
                        .ToList();

                    if (!equalWidthMatches.Any())
                    {
                        continue;
                    }

                    candidatePriceRecords = equalWidthMatches;
                    break;
                }

                PriceFilteringDesignData.WidthComparisonMode = originalWidthComparisonMode;
            }

            // A single candidate cannot be narrowed further, so the remaining stages are skipped.
            if (candidatePriceRecords.Count == 1)
            {
                return candidatePriceRecords;
            }

            if (PriceFilteringDesignData.DepthComparisonMode !=
                PriceFilteringDesignData.VComparisonMode.Equal)
            {
                // Depth works on the width-narrowed list with width back in its original mode: if
                // two of five records had the exact width, only those two are checked for exact
                // depth.
                var originalDepthComparisonMode = PriceFilteringDesignData.DepthComparisonMode;
                PriceFilteringDesignData.DepthComparisonMode =
                    PriceFilteringDesignData.VComparisonMode.Equal;
                foreach (var useHeightWithPlinth in new[] {false, true})
                {
                    var equalDepthMatches = candidatePriceRecords
                        .Where(rec =>
                            (rec.GetRecordObject() as NonJalnetixPriceDataRecord)?.MeetsDesignCriteria(
                                PriceFilteringDesignData, useHeightWithPlinth) == true)
                        .ToList();

                    if (!equalDepthMatches.Any())
                    {
                        continue;
                    }

                    candidatePriceRecords = equalDepthMatches;
                    break;
                }

                PriceFilteringDesignData.DepthComparisonMode = originalDepthComparisonMode;
            }

            if (candidatePriceRecords.Count == 1)
            {
                return candidatePriceRecords;
            }

            if (PriceFilteringDesignData.HeightComparisonMode ==
                PriceFilteringDesignData.VComparisonMode.Equal)
            {
                return candidatePriceRecords;
            }

            var originalHeightComparisonMode = PriceFilteringDesignData.HeightComparisonMode;
            PriceFilteringDesignData.HeightComparisonMode =
                PriceFilteringDesignData.VComparisonMode.Equal;
            foreach (var useHeightWithPlinth in new[] {false, true})
            {
                var equalHeightMatches = candidatePriceRecords
                    .Where(rec =>
                        (rec.GetRecordObject() as NonJalnetixPriceDataRecord)?.MeetsDesignCriteria(
                            PriceFilteringDesignData, useHeightWithPlinth) == true)
                    .ToList();

                if (!equalHeightMatches.Any())
                {
                    continue;
                }

                candidatePriceRecords = equalHeightMatches;
                break;
            }

            PriceFilteringDesignData.HeightComparisonMode = originalHeightComparisonMode;

            // If every stage still leaves several records, they are all returned, and an empty
            // input comes back empty.
            return candidatePriceRecords;
        }

        public void SetSelectedCatalogue(INonJalnetixPricingDataSource selectedCatalogue)
        {
            if (selectedCatalogue == null)
                return;

            // Catalogues must be non-null, since the List constructor throws on null. The first
            // equal entry is removed and the selection goes to index 0; if it was absent, the
            // array grows by one.
            var arrangedCatalogues =
                new System.Collections.Generic.List<object>(Catalogues);

            arrangedCatalogues.Remove(selectedCatalogue);
            arrangedCatalogues.Insert(0, selectedCatalogue);

            Catalogues = arrangedCatalogues.Cast<object>().ToArray();
        }

    }
}
