using System;
using System.Linq;
using CatalogueBasedPricing.ItemsFromDesign;
using CatalogueBasedPricing.NonJalnetixDataSources;

namespace CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter
{
    /// <summary>
    /// Loosens, step by step, a search for price records that finds nothing: first the depth and height are no longer
    /// compared (the nearest sizes come first), then the alternative pricing types are searched with the design's own
    /// comparisons, and last the alternative types with the loosened sizes.
    /// </summary>
    public class SearchRetryCriteria
    {
        public enum RetryMode
        {
            Exact,
            RelaxedSizes,
            AlternativeTypes,
            AlternativeTypesRelaxedSizes
        }

        private PriceFilteringDesignData _designData;
        private PriceFilteringDesignData.VComparisonMode[] _originalModes;

        public RetryMode Mode { get; private set; } = RetryMode.Exact;

        public bool UseAlternativeTypes() => Mode == RetryMode.AlternativeTypes || Mode == RetryMode.AlternativeTypesRelaxedSizes;

        private bool UseRelaxedSizes() => Mode == RetryMode.RelaxedSizes || Mode == RetryMode.AlternativeTypesRelaxedSizes;

        /// <summary>
        /// Moves on to the next, looser, mode.
        /// </summary>
        /// <returns>False when there is no looser mode left.</returns>
        public bool IncrementMode()
        {
            if (Mode == RetryMode.AlternativeTypesRelaxedSizes)
                return false;
            Mode++;
            return true;
        }

        public void Reset()
        {
            Mode = RetryMode.Exact;
            TweakPriceFilteringDesignData(_designData);
        }

        /// <summary>
        /// Sets the design data's comparison modes for the present mode: the design's own modes, or the width's alone.
        /// </summary>
        public void TweakPriceFilteringDesignData(PriceFilteringDesignData designData)
        {
            if (designData == null)
                return;
            if (!ReferenceEquals(designData, _designData))
            {
                _designData = designData;
                _originalModes = new[] { designData.WidthComparisonMode, designData.DepthComparisonMode, designData.HeightComparisonMode };
            }

            designData.WidthComparisonMode = _originalModes[0];
            designData.DepthComparisonMode = UseRelaxedSizes() ? PriceFilteringDesignData.VComparisonMode.Any : _originalModes[1];
            designData.HeightComparisonMode = UseRelaxedSizes() ? PriceFilteringDesignData.VComparisonMode.Any : _originalModes[2];
        }

        /// <summary>
        /// With loosened sizes, orders the records nearest the design's sizes first; otherwise leaves them as they are.
        /// </summary>
        public NonJalnetixPriceDataRecord[] FilterNonJalnetixRecords(NonJalnetixPriceDataRecord[] records)
        {
            if (!UseRelaxedSizes() || _designData == null)
                return records;
            return records.OrderBy(r => Math.Abs(r.Depth - _designData.Depth) + Math.Abs(r.Height - _designData.Height)).ToArray();
        }
    }
}
