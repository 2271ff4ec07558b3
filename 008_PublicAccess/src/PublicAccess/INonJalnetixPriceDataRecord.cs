using System.Xml;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// A record of a non-JALNETIX price catalogue: code, descriptions, size and prices.
    /// </summary>
    public interface INonJalnetixPriceDataRecord
    {
        string Code { get; set; }
        string Description1 { get; set; }
        string Description2 { get; set; }
        string PricingType { get; set; }

        /// <summary>
        /// The ArtiCAD base unit type (ttype) of the item, when it is a base unit.
        /// </summary>
        string Btype { get; set; }

        /// <summary>
        /// The ArtiCAD wall unit type (ttype) of the item, when it is a wall unit.
        /// </summary>
        string Wtype { get; set; }

        string Reserved { get; set; }
        string Reserved2 { get; set; }
        int Width { get; set; }
        int Depth { get; set; }
        int Height { get; set; }

        /// <summary>
        /// The price in cents when no range price applies.
        /// </summary>
        long PriceInCents { get; set; }

        /// <summary>
        /// Writes the record's fields as child elements of the current element.
        /// </summary>
        void ExportToXml(XmlWriter writer);
    }
}
