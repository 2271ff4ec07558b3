/*
 * Describes a named pricing factor group, a multiplier on the retail price then a percent
 * discount, and loads or saves a list of them as attributes of PricingFactorSet elements under a
 * PricingFactors root, with invariant-culture numbers so a file reads the same under any locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace CatalogueBasedPricing.Pricing
{
    /// <summary>
    /// A named group of pricing factors: a multiplier on the retail price, then a discount in percent.
    /// </summary>
    public class PricingFactorSet
    {
        public string Name { get; set; } = "";
        /// <summary>
        /// The defaults of 1.0 and 0 percent leave a price unchanged.
        /// </summary>
        public double RetailMultiplier { get; set; } = 1.0;
        public double DiscountPercent { get; set; }

        public override string ToString() => Name;

        /// <summary>
        /// Reads a pricing factors file: <c>&lt;PricingFactors&gt;&lt;PricingFactorSet Name="" RetailMultiplier="" DiscountPercent=""/&gt;…</c>.
        /// </summary>
        public static List<PricingFactorSet> Load(string filePath)
        {
            // Only direct PricingFactorSet children are read and the root's name is not checked; a
            // missing attribute gives name "", multiplier 1 or discount 0, while text that is not
            // a number, such as "1,25", throws FormatException and ends the whole load.
            return XDocument.Load(filePath).Root.Elements("PricingFactorSet").Select(e => new PricingFactorSet
            {
                Name = (string) e.Attribute("Name") ?? "",
                RetailMultiplier = double.Parse((string) e.Attribute("RetailMultiplier") ?? "1", CultureInfo.InvariantCulture),
                DiscountPercent = double.Parse((string) e.Attribute("DiscountPercent") ?? "0", CultureInfo.InvariantCulture)
            }).ToList();
        }

        public static void Save(string filePath, IEnumerable<PricingFactorSet> sets)
        {
            // Writes the sets in sequence order as Load reads them, replacing the file, with a
            // null name written as "".
            new XDocument(new XElement("PricingFactors", sets.Select(s => new XElement("PricingFactorSet",
                new XAttribute("Name", s.Name ?? ""),
                new XAttribute("RetailMultiplier", s.RetailMultiplier.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("DiscountPercent", s.DiscountPercent.ToString(CultureInfo.InvariantCulture)))))).Save(filePath);
        }
    }
}
