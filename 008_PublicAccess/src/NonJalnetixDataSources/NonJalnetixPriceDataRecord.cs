/*
 * A single price record of a non-JALNETIX catalogue, holding its text fields, its sizes and its
 * price in cents, with optional prices per range. DataSource ties the record to its catalogue,
 * which supplies the format provider and, through its pricing types or catalogue type, the
 * component type. GetPriceInCentsIncorporatingSizeAndRange chooses between an override, a range
 * price and the base price. MeetsDesignCriteria tests the record's sizes against a design using
 * PriceFilteringDesignData.Compare. ExportToXml and FromXml write and read the same element names,
 * including repeated RangePrice elements.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using CatalogueBasedPricing.ItemsFromDesign;
using CatalogueBasedPricing.Pricing;
using CatalogueBasedPricing.PublicAccess;
using CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter;

namespace CatalogueBasedPricing.NonJalnetixDataSources
{
    /// <summary>
    /// A record of a non-JALNETIX price catalogue. Its price is held in cents, with optional prices per range.
    /// </summary>
    public class NonJalnetixPriceDataRecord : INonJalnetixPriceDataRecord, INonJalnetixPriceDataRecordInternal
    {
        public string Code { get; set; } = "";
        public string Description1 { get; set; } = "";
        public string Description2 { get; set; } = "";
        public string PricingType { get; set; } = "";
        public string Btype { get; set; } = "";
        public string Wtype { get; set; } = "";
        public string Reserved { get; set; } = "";
        public string Reserved2 { get; set; } = "";
        public int Width { get; set; }
        public int Depth { get; set; }
        public int Height { get; set; }
        public long PriceInCents { get; set; }

        /// <summary>
        /// Prices in cents by range name; a range not listed takes <see cref="PriceInCents"/>.
        /// </summary>
        public Dictionary<string, long> RangePrices { get; } = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The catalogue that holds this record.
        /// </summary>
        public NonJalnetixPricingDataSource DataSource { get; internal set; }

        public string InternalCode => Code;

        /// <summary>
        /// Without a catalogue, or when the catalogue gives no provider, the current culture is
        /// used.
        /// </summary>
        public IFormatProvider FormatProvider => DataSource?.FormatProvider ?? CultureInfo.CurrentCulture;

        /// <summary>
        /// The order matches the elements ExportToXml writes. The record's PriceInCents is written
        /// under "Price".
        /// </summary>
        internal static readonly string[] FieldNames = { "Code", "Description1", "Description2", "PricingType", "Btype", "Wtype", "Reserved", "Reserved2", "Width", "Depth", "Height", "Price" };

        /// <summary>
        /// The component type given to the record by its pricing type, or else by its catalogue.
        /// </summary>
        public ComponentType ComponentType
        {
            get
            {
                // The pricing type is matched ignoring case, and the first matching definition
                // wins. An empty PricingType can still match a definition whose name is empty.
                var definition = DataSource?.PricingTypes.FirstOrDefault(t => string.Equals(t.Name, PricingType, StringComparison.OrdinalIgnoreCase));
                if (definition != null)
                    return definition.ComponentType;
                // A record without a DataSource, or with an unlisted catalogue type, is treated as
                // Complete.
                switch (DataSource?.CatalogueType)
                {
                    case CatalogueType.Doors: return ComponentType.Door;
                    case CatalogueType.Carcass: return ComponentType.Carcass;
                    case CatalogueType.Appliances: return ComponentType.Appliance;
                    case CatalogueType.Accessories: return ComponentType.Accessory;
                    default: return ComponentType.Complete;
                }
            }
        }

        /// <summary>
        /// Copies the fields of another record onto this one; the range prices too when <paramref name="includePrices"/>.
        /// </summary>
        public void CopyFieldsFrom(NonJalnetixPriceDataRecord other, bool includePrices)
        {
            Code = other.Code;
            Description1 = other.Description1;
            Description2 = other.Description2;
            PricingType = other.PricingType;
            Btype = other.Btype;
            Wtype = other.Wtype;
            Reserved = other.Reserved;
            Reserved2 = other.Reserved2;
            Width = other.Width;
            Depth = other.Depth;
            Height = other.Height;
            // Without prices, PriceInCents and RangePrices keep their current values.
            if (!includePrices)
                return;
            PriceInCents = other.PriceInCents;
            // Clearing first keeps ranges the other record doesn't have from lingering here.
            RangePrices.Clear();
            foreach (var rangePrice in other.RangePrices)
                RangePrices[rangePrice.Key] = rangePrice.Value;
        }

        /// <summary>
        /// The price of the record for a range: a made-to-measure override for it in <paramref name="sizeData"/> wins,
        /// then the range's own price; a record with range prices has none for a range it doesn't list, else it has the record's price.
        /// </summary>
        public BasicPricingCalculationResult GetPriceInCentsIncorporatingSizeAndRange(SmartKnowledgeFilterData sizeData, string rangeName)
        {
            var result = new BasicPricingCalculationResult { Code = Code, Range = rangeName };
            // An override from sizeData takes precedence over both range and base prices, and a
            // null sizeData simply means there is no override.
            var priceOverride = sizeData?.FindPricingOverride(this);
            long price;
            if (priceOverride != null)
                price = priceOverride.PriceInCents;
            else if (!string.IsNullOrEmpty(rangeName) && RangePrices.TryGetValue(rangeName, out var rangePrice))
                price = rangePrice;
            else if (!string.IsNullOrEmpty(rangeName) && RangePrices.Any())
            {
                result.Status = BasicPricingCalculationStatus.RangeNotPriced;
                return result;
            }
            else
                price = PriceInCents;

            result.IndividualRetail = price;
            result.IndividualDiscountedRetail = price;
            // A price of zero or less counts as missing, even when it comes from an override or a
            // range.
            result.Status = price > 0 ? BasicPricingCalculationStatus.CalculationOk : BasicPricingCalculationStatus.NoPrice;
            return result;
        }

        /// <summary>
        /// True when the record's size meets the design's sizes under their comparison modes. The design height is
        /// compared with the plinth included when <paramref name="useHeightWithPlinth"/>.
        /// </summary>
        public bool MeetsDesignCriteria(PriceFilteringDesignData designData, bool useHeightWithPlinth)
        {
            if (designData == null)
                return true;
            // A design height of 720 with a plinth of 150 is compared as 870. A design size of 0
            // matches any record, as Compare treats it as unknown.
            var designHeight = designData.Height + (useHeightWithPlinth ? designData.PlinthHeight : 0);
            return PriceFilteringDesignData.Compare(Width, designData.Width, designData.WidthComparisonMode)
                   && PriceFilteringDesignData.Compare(Depth, designData.Depth, designData.DepthComparisonMode)
                   && PriceFilteringDesignData.Compare(Height, designHeight, designData.HeightComparisonMode);
        }

        public void ExportToXml(XmlWriter writer)
        {
            writer.WriteElementString("Code", Code);
            writer.WriteElementString("Description1", Description1);
            writer.WriteElementString("Description2", Description2);
            writer.WriteElementString("PricingType", PricingType);
            writer.WriteElementString("Btype", Btype);
            writer.WriteElementString("Wtype", Wtype);
            writer.WriteElementString("Reserved", Reserved);
            writer.WriteElementString("Reserved2", Reserved2);
            writer.WriteElementString("Width", Width.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("Depth", Depth.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("Height", Height.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("Price", PriceInCents.ToString(CultureInfo.InvariantCulture));
            // Each range price is written as its own element after the fixed fields, which is the
            // shape FromXml reads back.
            foreach (var rangePrice in RangePrices)
            {
                writer.WriteStartElement("RangePrice");
                writer.WriteAttributeString("Range", rangePrice.Key);
                writer.WriteString(rangePrice.Value.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
        }

        internal static NonJalnetixPriceDataRecord FromXml(XmlNode node)
        {
            // Missing or non-numeric elements leave strings empty and numbers at 0. DataSource is
            // not set here.
            var record = new NonJalnetixPriceDataRecord
            {
                Code = node["Code"]?.InnerText ?? "",
                Description1 = node["Description1"]?.InnerText ?? "",
                Description2 = node["Description2"]?.InnerText ?? "",
                PricingType = node["PricingType"]?.InnerText ?? "",
                Btype = node["Btype"]?.InnerText ?? "",
                Wtype = node["Wtype"]?.InnerText ?? "",
                Reserved = node["Reserved"]?.InnerText ?? "",
                Reserved2 = node["Reserved2"]?.InnerText ?? "",
                Width = ReadInt(node["Width"]),
                Depth = ReadInt(node["Depth"]),
                Height = ReadInt(node["Height"]),
                PriceInCents = long.TryParse(node["Price"]?.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out var price) ? price : 0
            };
            // A later RangePrice element with the same range, compared ignoring case, overwrites
            // an earlier one. Text that isn't an integer makes long.Parse throw, unlike the fields
            // above.
            foreach (XmlElement rangePrice in node.SelectNodes("RangePrice"))
                record.RangePrices[rangePrice.GetAttribute("Range")] = long.Parse(rangePrice.InnerText, CultureInfo.InvariantCulture);
            return record;
        }

        private static int ReadInt(XmlNode node)
        {
            return int.TryParse(node?.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        public override string ToString()
        {
            // Shown as "Code - Description1", or as the code alone when there is no description.
            return string.IsNullOrEmpty(Description1) ? Code : Code + " - " + Description1;
        }
    }
}
