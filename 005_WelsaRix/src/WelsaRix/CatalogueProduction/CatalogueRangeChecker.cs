/*
 * Compares the ranges named in a doors file with the ranges in a pricing data source and reports
 * the ranges found in only one of them. Names containing "discontinued" in any letter case are
 * ignored. Returns true when the two sides agree; otherwise it writes both differences to the
 * report and returns false.
 */
using CatalogueBasedPricing.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CatalogueBasedPricing.PublicAccess;

namespace WelsaRix.CatalogueProduction
{
    public static class CatalogueRangeChecker
    {
        public static bool CheckRanges(string doorFilename, INonJalnetixPricingDataSource dataSource, List<string> report)
        {
            var doorRanges = DoorRangeExtractor.Extract(doorFilename);
            var cataloguePriceRanges = dataSource.GetRanges();

            // Ranges marked as discontinued are not reported
            var rangesOnlyPresentInDoors = doorRanges.Except(cataloguePriceRanges).Where(range => range.IndexOf("discontinued", StringComparison.InvariantCultureIgnoreCase) == -1).ToArray();
            var rangesOnlyPresentInCatalogue = cataloguePriceRanges.Except(doorRanges).Where(range => range.IndexOf("discontinued", StringComparison.InvariantCultureIgnoreCase) == -1).ToArray();

            if (!rangesOnlyPresentInDoors.Any() && !rangesOnlyPresentInCatalogue.Any())
                return true;

            // Messages name only the doors file, not its full path.
            var doorFilenameOnly = Path.GetFileName(doorFilename);
            if (rangesOnlyPresentInDoors.Any())
            {
                report.Add("The following ranges were found in doors " + doorFilenameOnly + " but not in the catalogue " + dataSource.Title + ": ");
                report.AddRange(rangesOnlyPresentInDoors);
                report.Add("If you try to use these ranges, they will not be priced.");
            }

            if (rangesOnlyPresentInCatalogue.Any())
            {
                report.Add("The following ranges were found in the catalogue " + dataSource.Title + " but not in doors " + doorFilenameOnly + ": ");
                report.AddRange(rangesOnlyPresentInCatalogue);
                report.Add("The extra ranges in the catalogue will not cause a problem with pricing.");
            }

            return false;
        }
    }
}
