/*
 * Builds a NonJalnetixPricingDataSource in one of three ways: with only a title, from an XML node,
 * or from a file on disk. The file's format is chosen by its first non-whitespace character, '<'
 * meaning XML and anything else CSV. Problems go into the caller's report list as "ERROR:" lines
 * with a null result. Once a source has been read, its records' pricing types are checked against
 * an optional pricing types file, and any type not found there adds a "WARNING:" line without
 * rejecting the source.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.NonJalnetixPricing;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// Creates non-JALNETIX pricing data sources: empty, from the XML that <see cref="INonJalnetixPricingDataSource.WriteOutXml"/>
    /// writes, or from a pricing file (that XML, or a CSV whose header names the record fields).
    /// </summary>
    public static class NonJalnetixPriceDataCreator
    {
        /// <summary>
        /// Only the title is set; every other property keeps the data source's own default.
        /// </summary>
        public static INonJalnetixPricingDataSource CreateDefault(string title)
        {
            return new NonJalnetixPricingDataSource { Title = title };
        }

        public static INonJalnetixPricingDataSource CreateFromXmlNode(XmlNode pricingDataNode, string pricingTypesFilePath, List<string> report)
        {
            // The report list must be non-null, since a missing node is reported into it rather
            // than thrown.
            if (pricingDataNode == null)
            {
                report.Add("ERROR: There is no pricing data.");
                return null;
            }

            var dataSource = new NonJalnetixPricingDataSource();
            dataSource.ReadXml(pricingDataNode);
            CheckPricingTypes(dataSource, pricingTypesFilePath, report);
            return dataSource;
        }

        public static INonJalnetixPricingDataSource CreateUntitledFromPricingFile(string pricingFilePath, string pricingTypesFilePath, string manufacturerName, string manufacturerId, bool pricesAreDecimals, bool isCustomisable, List<string> report)
        {
            if (!File.Exists(pricingFilePath))
            {
                report.Add($"ERROR: Pricing file \"{pricingFilePath}\" does not exist.");
                return null;
            }

            NonJalnetixPricingDataSource dataSource;
            try
            {
                // The IsXmlFile check is inside the try, so a file that exists but cannot be
                // opened also ends as an ERROR line and null.
                if (IsXmlFile(pricingFilePath))
                {
                    var document = new XmlDocument();
                    document.Load(pricingFilePath);
                    dataSource = new NonJalnetixPricingDataSource();
                    dataSource.ReadXml(document.DocumentElement);
                    // The title is cleared so XML and CSV sources both come back untitled, leaving
                    // the caller to name them.
                    dataSource.Title = "";
                }
                else
                {
                    dataSource = new NonJalnetixPricingDataSource();
                    // When ReadCsv returns false, null is returned here without adding any further
                    // report line.
                    if (!dataSource.ReadCsv(File.ReadAllLines(pricingFilePath), pricesAreDecimals, report))
                        return null;
                }
            }
            catch (Exception exception)
            {
                report.Add($"ERROR: Could not read pricing file \"{pricingFilePath}\": {exception.Message}");
                return null;
            }

            // These caller-given values are applied only after a successful read and replace
            // whatever the file held.
            dataSource.Manufacturer = manufacturerName;
            dataSource.ManufacturerId = manufacturerId;
            dataSource.IsCustomisable = isCustomisable;
            dataSource.FilePath = pricingFilePath;
            CheckPricingTypes(dataSource, pricingTypesFilePath, report);
            return dataSource;
        }

        /// <summary>
        /// Skips leading whitespace by peeking, then looks at the next character: "
        /// \n&lt;Data&gt;" gives true, "Code,Width" gives false, and an empty or all-whitespace
        /// file ends with Peek at -1 and gives false.
        /// </summary>
        internal static bool IsXmlFile(string path)
        {
            using (var reader = new StreamReader(path))
            {
                int c;
                while ((c = reader.Peek()) >= 0 && char.IsWhiteSpace((char) c))
                    reader.Read();
                return c == '<';
            }
        }

        private static void CheckPricingTypes(NonJalnetixPricingDataSource dataSource, string pricingTypesFilePath, List<string> report)
        {
            // Without a usable pricing types file, nothing is checked and the source's
            // PricingTypes is left untouched.
            if (string.IsNullOrEmpty(pricingTypesFilePath) || !File.Exists(pricingTypesFilePath))
                return;

            var pricingTypes = SimplePricingTypeDefinition.ReadPricingTypesFile(pricingTypesFilePath);
            dataSource.PricingTypes = pricingTypes;
            // Records with a blank pricing type are skipped; names match ignoring case, so "Base"
            // passes against a defined "BASE".
            foreach (var record in dataSource.GetAllRecords().Where(r => !string.IsNullOrEmpty(r.PricingType)))
            {
                if (!pricingTypes.Any(t => string.Equals(t.Name, record.PricingType, StringComparison.OrdinalIgnoreCase)))
                    report.Add($"WARNING: Record {record.Code} has pricing type \"{record.PricingType}\", which is not defined in \"{Path.GetFileName(pricingTypesFilePath)}\".");
            }
        }
    }
}
