/*
 * Carries fixed search values for a component, namely type, code, glass and appliance flags,
 * description and dimensions, together with a list of made-to-measure price overrides that can
 * grow. MatchesCatalogueType decides which catalogue types suit the component type, and
 * FindPricingOverride looks up an override by record.
 */
using System.Collections.Generic;
using System.Linq;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.PublicAccess;

namespace CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter
{
    public class SmartKnowledgeFilterData
    {
        public readonly ComponentType SubComponentType;
        public readonly bool Glass;
        public readonly bool IsAppliance;
        public readonly string Code;
        public readonly string Description;
        public readonly int Width;
        public readonly int Depth;
        public readonly int Height;

        /// <summary>
        /// The only mutable state: the list is created in the constructor and grows through
        /// AddPricingOverride.
        /// </summary>
        private List<IMadeToMeasurePriceOverride> _recordPricingOverrides;

        public SmartKnowledgeFilterData(ComponentType subComponentType, string code, bool glass, bool isAppliance,
            string description, int width, int depth, int height)
        {
            SubComponentType = subComponentType;
            Glass = glass;
            IsAppliance = isAppliance;
            Code = code;
            Description = description;
            Width = width;
            Depth = depth;
            Height = height;
            _recordPricingOverrides = new List<IMadeToMeasurePriceOverride>();
        }

        /// <summary>
        /// Defaults to a Complete component with an empty code and description, both flags false
        /// and zero dimensions.
        /// </summary>
        public SmartKnowledgeFilterData()
            : this(ComponentType.Complete, "", false, false, "", 0, 0, 0)
        {
        }

        public void AddPricingOverride(IMadeToMeasurePriceOverride madeToMeasurePriceOverride)
        {
            _recordPricingOverrides.Add(madeToMeasurePriceOverride);
        }

        public override string ToString()
        {
            var text = string.Format(
                "Code {0} Glass {1} Appliance {2} Description: {3} Width: {4} Depth: {5} Height: {6}",
                Code, Glass, IsAppliance, Description, Width, Depth, Height);
            return text;
        }

        public IMadeToMeasurePriceOverride FindPricingOverride(INonJalnetixPriceDataRecord record)
        {
            // Returns the first override whose record equals the argument, so among duplicates the
            // earliest added wins; returns null if none match.
            return _recordPricingOverrides.FirstOrDefault(item => item.Record.Equals(record));
        }

        public bool MatchesCatalogueType(INonJalnetixPricingDataSource dataSource)
        {
            // Complete and Carcass accept Carcass or Complete catalogues, Door, DrawerFront and
            // Panel accept only Doors catalogues, and any other type accepts every catalogue.
            switch (SubComponentType)
            {
                case ComponentType.Complete:
                case ComponentType.Carcass:
                    return dataSource.CatalogueType == CatalogueType.Carcass
                           || dataSource.CatalogueType == CatalogueType.Complete;
                case ComponentType.Door:
                case ComponentType.DrawerFront:
                case ComponentType.Panel:
                    return dataSource.CatalogueType == CatalogueType.Doors;
                default:
                    return true;
            }
        }
    }
}
