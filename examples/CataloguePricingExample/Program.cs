// Uses the pricing library the way a design program does: loads a pricing file into a data source, finds the records
// that suit an item of a given description and size, prices one for a range with a pricing factors group, and writes
// the data source out as XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CatalogueBasedPricing.CatalogueManagement;
using CatalogueBasedPricing.ItemsFromDesign;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.NonJalnetixPricing;
using CatalogueBasedPricing.Pricing;
using CatalogueBasedPricing.PublicAccess;
using CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter;

namespace CataloguePricingExample
{
    internal static class Program
    {
        /// <summary>
        /// Returns 1 for bad usage or a failed load, 2 when no catalogue is selected, and 0
        /// otherwise; price factors are used only when both the factors file (args[4]) and the
        /// group (args[5]) are given.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: CataloguePricingExample <pricing file> <pricing types file> \"<item description with size>\" [<range>] [<pricing factors file> <group>] [<output xml>]");
                return 1;
            }

            var report = new List<string>();
            var dataSource = (NonJalnetixPricingDataSource) NonJalnetixPriceDataCreator.CreateUntitledFromPricingFile(
                args[0], args[1], "Example Kitchens", "EK", true, true, report);
            // The collected report lines are printed before the null check, so a failed load still
            // shows its messages.
            report.ForEach(Console.WriteLine);
            if (dataSource == null)
                return 1;
            dataSource.SetPricingDatabaseTitleIfEmpty(Path.GetFileNameWithoutExtension(args[0]));
            Console.WriteLine($"Loaded {dataSource.AllRecords.Length} records of \"{dataSource.Title}\"; ranges: {string.Join(", ", dataSource.GetRanges())}");

            // Its Width, Depth and Height become the size filter for the record search below.
            var usage = new UsageSmartData(args[2]);
            Console.WriteLine($"Item: {usage}");

            var catalogueManager = new CatalogueManager();
            catalogueManager.AddCatalogue(dataSource);
            var chooserData = new GeneralUnitChooserData
            {
                PriceFilteringDesignData = new PriceFilteringDesignData(usage.Width, usage.Depth, usage.Height)
            };
            // Restricts the search to pricing types whose component type is Complete.
            chooserData.NonJalnetixUnitChooserFilterData.NonJalnetixUnitPricingTypes =
                dataSource.PricingTypes.Where(t => t.ComponentType == ComponentType.Complete).ToArray();
            // Called only after the size and pricing-type filters are filled in; Catalogues is
            // read only after this call.
            chooserData.SelectCatalogues(catalogueManager);
            Console.WriteLine($"Search mode: {chooserData.SearchRetryCriteria.Mode}; catalogues found: {chooserData.Catalogues.Length}");
            if (!chooserData.Catalogues.Any())
                return 2;

            // Only the first selected catalogue is searched; the manager holds just the data
            // source added above, so the cast is to that type.
            var records = chooserData.GetFilteredNonJalnetixRecords((NonJalnetixPricingDataSource) chooserData.Catalogues[0]);
            foreach (var record in records)
                Console.WriteLine($"  {record.Code,-8} {record.Description1,-32} {record.Width}x{record.Depth}x{record.Height}");

            var range = args.Length > 3 ? args[3] : null;
            PricingFactorSet factors = null;
            // A group name not found in the file leaves factors null, and the message below then
            // says "no" factors.
            if (args.Length > 5)
                factors = PricingFactorSet.Load(args[4]).FirstOrDefault(s => s.Name == args[5]);
            var chosen = records.First();
            // A missing range argument passes null; the result is in cents, hence the division by
            // 100.0 when it is printed.
            var result = chosen.GetPriceInCentsIncorporatingSizeAndRange(null, range);
            PricingCalculator.ApplyPricingFactors(result, factors);
            // Any status other than CalculationOk prints the status report instead of a price.
            Console.WriteLine(result.Status == BasicPricingCalculationStatus.CalculationOk
                ? $"Price of {chosen.Code} in range {range ?? "(none)"} with {factors?.Name ?? "no"} factors: {result.IndividualDiscountedRetail / 100.0:0.00}"
                : result.GetStatusReport(null, null));

            if (args.Length > 6)
            {
                // Written only when a seventh argument names the output file; disposing the writer
                // at the end of the using block finishes the file before the message is printed.
                using (var writer = XmlWriter.Create(args[6], new XmlWriterSettings { Indent = true }))
                    dataSource.WriteOutXml(writer);
                Console.WriteLine($"Wrote {args[6]}");
            }
            return 0;
        }
    }
}
