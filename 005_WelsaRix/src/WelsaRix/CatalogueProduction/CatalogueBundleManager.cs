/*
 * Writes a catalogue bundle to disk: a folder holding code, pricing, configuration, doors,
 * appliance and category files, plus a catalogue XML file beside that folder that names them.
 * SetCatalogueMetaData must run first, because it derives every path the writer uses from the
 * title and the catalogue file path; Clear resets all of them to empty strings.
 * WriteCatalogueBundle then writes each part in turn. A caught failure adds a message to the
 * caller's report and the remaining parts are still written; the method returns false if any
 * caught step failed. The catalogue file is written last and lists only the optional files that
 * were asked for.
 */
using CatalogueBasedPricing.Utilities;
using WelsaRix.Doors;
using WelsaRix.ProjectData;
using WelsaRix.Properties;
using WelsaRix.Units;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;

namespace WelsaRix.CatalogueProduction
{
    class CatalogueBundleManager
    {
        public string CatalogueTitle;
        public string CatalogueYear;
        public string CatalogueId;

        /// <summary>
        /// These paths are filled by SetCatalogueMetaData. The folder path is the catalogue file
        /// path with its extension removed.
        /// </summary>
        public string CatalogueFilePath;
        public string CatalogueFolderPath;
        public string CatalogueFolderName;
        public string BuCodesFilePath;
        public string WuCodesFilePath;
        public string PricingFilePath;

        public string IniFileName;
        public string IniFilePath;

        public string DoorsFileName;
        public string DoorsFilePath;

        public string CustomDoorArrangementsFileName;
        public string CustomDoorArrangementsFilePath;

        public string LayeredItemCategoriesFileName;
        public string LayeredItemCategoriesFilePath;

        /// <summary>
        /// These two names do not depend on the title, so every bundle's folder holds code files
        /// with the same names.
        /// </summary>
        public const string BuCodesFileName = "BaseUnits.BuCode";
        public const string WuCodesFileName = "WallUnits.WuCode";
        public const string PricingFileExtension = ".Prices";
        public const string IniFileExtension = ".ini";
        public const string DoorsFileExtension = ".cod";
        public const string LayeredItemCategoriesFileExtension = ".txt";

        /// <summary>
        /// Empty strings rather than null are used, so later concatenations and IsNullOrEmpty
        /// checks see a blank value.
        /// </summary>
        public void Clear()
        {
            CatalogueTitle = "";
            CatalogueYear = "";
            CatalogueId = "";

            CatalogueFilePath = "";
            CatalogueFolderPath = "";
            CatalogueFolderName = "";
            BuCodesFilePath = "";
            WuCodesFilePath = "";
            PricingFilePath = "";

            IniFileName = "";
            IniFilePath = "";

            DoorsFileName = "";
            DoorsFilePath = "";

            CustomDoorArrangementsFileName = "";
            CustomDoorArrangementsFilePath = "";

            LayeredItemCategoriesFileName = "";
            LayeredItemCategoriesFilePath = "";
        }

        /// <summary>
        /// Returns false if the path has no directory part, such as a root path or null. In that
        /// case the title, year and id are left unchanged. For example,
        /// C:\temp\archive\test2.catalogue gives the folder name test2 and the folder
        /// C:\temp\archive\test2.
        /// </summary>
        public bool SetCatalogueMetaData(string title, string year, string id, string catalogueFilePath)
        {
            var catalogueFileDirectoryName = Path.GetDirectoryName(catalogueFilePath);
            if (catalogueFileDirectoryName == null)
                return false;

            CatalogueFolderName = Path.GetFileNameWithoutExtension(catalogueFilePath); // e.g. test2

            if (CatalogueFolderName == null)
                return false;

            CatalogueFolderPath = Path.Combine(catalogueFileDirectoryName, CatalogueFolderName); // e.g. C:\temp\archive\test2

            if (CatalogueFolderPath == null)
                return false;

            CatalogueFilePath = catalogueFilePath; // e.g. C:\temp\archive\test2.catalogue

            CatalogueTitle = title;
            CatalogueYear = year;
            CatalogueId = id;


            // The title, not the folder name, forms these file names, so the folder test2 can hold
            // Mine Test2.Prices and Mine Test2.ini.
            var priceFileName = title + PricingFileExtension; // "<Catalogue_Title>.Prices" e.g. "Mine Test2.Prices"
            IniFileName = title + IniFileExtension; // "<Catalogue_Title>.ini" e.g. "Mine Test2.ini"
            DoorsFileName = title + " Doors.cod"; // e.g. "Mine Test2 Doors.cod"
            // The name is kept without an extension, and that bare form is what goes into the
            // settings while the code files are written.
            CustomDoorArrangementsFileName = title + " Door Arrangements"; // e.g. "Mine Test2 Door Arrangements"

            LayeredItemCategoriesFileName = title + " LayeredItemCategories.txt"; // e.g. Mine Test2 LayeredItemCategories.txt

            BuCodesFilePath = Path.Combine(CatalogueFolderPath, BuCodesFileName);
            WuCodesFilePath = Path.Combine(CatalogueFolderPath, WuCodesFileName);
            PricingFilePath = Path.Combine(CatalogueFolderPath, priceFileName);
            IniFilePath = Path.Combine(CatalogueFolderPath, IniFileName);
            DoorsFilePath = Path.Combine(CatalogueFolderPath, DoorsFileName);
            // .dacod is appended after combining, giving for example C:\temp\archive\test2\Mine
            // Test2 Door Arrangements.dacod.
            CustomDoorArrangementsFilePath = Path.Combine(CatalogueFolderPath, CustomDoorArrangementsFileName) + ".dacod";
            LayeredItemCategoriesFilePath = Path.Combine(CatalogueFolderPath, LayeredItemCategoriesFileName);

            return true;
        }

        /// <summary>
        /// Needs SetCatalogueMetaData to have run first. Each failing step appends readable
        /// messages to report and clears success, but the steps that follow still run. Optional
        /// parts are skipped when their source path is null or empty.
        /// </summary>
        public bool WriteCatalogueBundle(ProjectDatabase codesDatabase, UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions, bool includePriceProperty, UnitSortOrder.UnitSortOrderOption sortOrder, string iniSourcePath, string doorsSourcePath, string appliancesSourcePath, string catalogueAppliancesFileContent, CatalogueBasedPricing.PublicAccess.INonJalnetixPricingDataSource appliancePricingData, List<string> report)
        {
            bool success = true;

            try
            {
                // If this fails, each later write into the folder fails as well and adds its own
                // report entry.
                Directory.CreateDirectory(CatalogueFolderPath);
            }
            catch (Exception createDirectoryException)
            {
                report.Add("Could not create directory for catalogue [" + CatalogueFolderPath + "] : " + createDirectoryException.Message);
                success = false;
            }

            // BuCodes & WuCodes files

            StreamWriter buCodesStreamWriter = null;
            StreamWriter wuCodesStreamWriter = null;

            try
            {
                // A writer stays null when its file cannot be created. WriteBuCodesAndWuCodes is
                // still called with that null writer.
                buCodesStreamWriter = new StreamWriter(new FileStream(BuCodesFilePath, FileMode.Create), Encoding.Default);
            }
            catch (Exception createBuCodesFileException)
            {
                report.Add("Could not create BuCodes file for catalogue [" + BuCodesFilePath + "] : " + createBuCodesFileException.Message);
                success = false;
            }

            try
            {
                wuCodesStreamWriter = new StreamWriter(new FileStream(WuCodesFilePath, FileMode.Create), Encoding.Default);
            }
            catch (Exception createWuCodesFileException)
            {
                report.Add("Could not create WuCodes file for catalogue [" + WuCodesFilePath + "] : " + createWuCodesFileException.Message);
                success = false;
            }

            // The shared setting holds this bundle's arrangement name only while the code files
            // are written. Its previous value is put back straight afterwards.
            var currentCustomDoorArrangementFileName = Settings.Default.InternalCustomDoorArrangementFileName;
            Settings.Default.InternalCustomDoorArrangementFileName = CustomDoorArrangementsFileName;

            codesDatabase.WriteBuCodesAndWuCodes(buCodesStreamWriter, wuCodesStreamWriter, baseUnitDefinitions.ToArray(), wallUnitDefinitions.ToArray(), includePriceProperty, sortOrder);

            Settings.Default.InternalCustomDoorArrangementFileName = currentCustomDoorArrangementFileName;

            // The null-conditional is needed because either writer may be null after a failed
            // create.
            buCodesStreamWriter?.Close();
            wuCodesStreamWriter?.Close();


            var applicableDoorArrangementDefinitions = codesDatabase.GetAllCustomDoorArrangementDefinitionsInUse();

            // No .dacod file is produced when no custom arrangement is in use.
            if (applicableDoorArrangementDefinitions.Any())
            {
                // Write custom door arrangement definition file

                try
                {
                    OutputDoorArrangementDefinitions(applicableDoorArrangementDefinitions, CustomDoorArrangementsFilePath);
                }
                catch (Exception createCustomDoorArrangementDefinitionFileException)
                {
                    report.Add("Could not create custom door arrangement file for catalogue [" + CustomDoorArrangementsFilePath + "] : " + createCustomDoorArrangementDefinitionFileException.Message);
                    success = false;
                }
            }

            // Write out the pricing file for the catalogue

            try
            {
                // Output is indented with tabs, one level per nesting depth.
                var pricingFileStreamWriter = XmlWriter.Create(PricingFilePath, new XmlWriterSettings { Indent = true, IndentChars = "\t" });

                codesDatabase.PricingDataSource.WriteOutXml(pricingFileStreamWriter);

                pricingFileStreamWriter.Close();
            }
            catch (Exception writePricingFileException)
            {
                report.Add("Could not write pricing file to \"" + PricingFilePath + "\":");
                report.Add(writePricingFileException.Message);
                success = false;
            }

            // The ini and doors files are copied as they are, replacing any earlier copy. An empty
            // source path skips both the copy and the matching entry in the catalogue file.
            if (!string.IsNullOrEmpty(iniSourcePath))
            {
                try
                {
                    File.Copy(iniSourcePath, IniFilePath, true);
                }
                catch (Exception copyIniFileException)
                {
                    report.Add("Could not copy Configuration file \"" + iniSourcePath + "\" to \"" + IniFilePath + "\":");
                    report.Add(copyIniFileException.Message);
                    success = false;
                }
            }

            if (!string.IsNullOrEmpty(doorsSourcePath))
            {
                // Write out the doors file for the catalogue

                try
                {
                    File.Copy(doorsSourcePath, DoorsFilePath, true);
                }
                catch (Exception copyIniFileException)
                {
                    report.Add("Could not copy Doors file \"" + doorsSourcePath + "\" to \"" + DoorsFilePath + "\":");
                    report.Add(copyIniFileException.Message);
                    success = false;
                }
            }

            // Write out the appliances for the catalogue

            var appliancesFileName = string.Empty;
            // Both names stay empty when no appliances source is given, and that keeps Appliances
            // and AppliancePrices out of the catalogue file.
            var appliancePriceFileName = string.Empty;
            if (!string.IsNullOrEmpty(appliancesSourcePath))
            {
                // Only the source's file name is used here; the content written comes from
                // catalogueAppliancesFileContent.
                appliancesFileName = Path.GetFileName(appliancesSourcePath);
                var appliancesFilePath = Path.Combine(CatalogueFolderPath, appliancesFileName);

                try
                {
                    File.WriteAllText(appliancesFilePath, catalogueAppliancesFileContent);
                }
                catch (Exception writeAppliancesFileException)
                {
                    report.Add("Could not write Appliances file \"" + appliancesFilePath + "\":");
                    report.Add(writeAppliancesFileException.Message);
                    success = false;
                }

                // Write out the prices for the appliances
                var appliancePriceFilePath = Path.ChangeExtension(appliancesFilePath, PricingFileExtension);
                appliancePriceFileName = Path.GetFileName(appliancePriceFilePath);
                // Stops the appliance prices from overwriting the catalogue prices. For example,
                // appliances Mine Test2.xml first becomes Mine Test2.Prices, which matches the
                // catalogue pricing file, so it is renamed to Mine Test2.Appliance.Prices.
                if (appliancePriceFileName == Path.GetFileName(PricingFilePath))
                {
                    appliancePriceFilePath = Path.ChangeExtension(appliancePriceFilePath, ".Appliance" + PricingFileExtension);
                    appliancePriceFileName = Path.ChangeExtension(appliancePriceFileName, ".Appliance" + PricingFileExtension);
                }
               
                if (appliancePricingData != null)
                {
                    try
                    {
                        var appliancePricingFileStreamWriter = XmlWriter.Create(appliancePriceFilePath, new XmlWriterSettings { Indent = true, IndentChars = "\t" });

                        appliancePricingData.WriteOutXml(appliancePricingFileStreamWriter);

                        appliancePricingFileStreamWriter.Close();
                    }
                    catch (Exception writeAppliancePricingFileException)
                    {
                        report.Add("Could not write appliance pricing file to \"" + appliancePriceFilePath + "\":");
                        report.Add(writeAppliancePricingFileException.Message);
                        success = false;
                    }
                }
            }

            // Write out layered item categories

            StreamWriter layeredItemCategoriesStreamWriter = null;

            // Categories are fetched once here. They drive both the layered file and the later
            // decision on whether the catalogue lists that file.
            var categoriesByTypes = new Dictionary<UnitSilo.SiloType, string[]>
            {
                {UnitSilo.SiloType.BaseUnits, codesDatabase.GetCategories(UnitSilo.SiloType.BaseUnits)},
                {UnitSilo.SiloType.WallUnits, codesDatabase.GetCategories(UnitSilo.SiloType.WallUnits)}
            };

            try
            {
                // The file is created even when neither silo has categories; it is then left empty
                // and is not named in the catalogue.
                layeredItemCategoriesStreamWriter = new StreamWriter(new FileStream(LayeredItemCategoriesFilePath, FileMode.Create), Encoding.Default);
            }
            catch (Exception createLayeredItemCategoriesFileException)
            {
                report.Add("Could not create layered item categories file for catalogue [" + LayeredItemCategoriesFilePath + "] : " + createLayeredItemCategoriesFileException.Message);
                success = false;
            }


            foreach (var categoriesByType in categoriesByTypes)
            {
                // If the file could not be created, the whole loop is skipped.
                if (layeredItemCategoriesStreamWriter == null)
                    break;

                var siloType = categoriesByType.Key;
                var categories = categoriesByType.Value;

                if (!categories.Any())
                    continue;

                // Each silo with categories gets a section header, then [Codes], then
                // DefaultSelection, then one category=codes line per category, then a blank line.
                switch (siloType)
                {
                    case UnitSilo.SiloType.BaseUnits:
                        layeredItemCategoriesStreamWriter.WriteLine("[BaseUnits]");
                        break;
                    case UnitSilo.SiloType.WallUnits:
                        layeredItemCategoriesStreamWriter.WriteLine("[WallUnits]");
                        break;
                    default:
                        // The dictionary holds only the two silos handled above.
                        throw new ArgumentOutOfRangeException();
                }

                layeredItemCategoriesStreamWriter.WriteLine("[Codes]");
                layeredItemCategoriesStreamWriter.WriteLine("DefaultSelection=AlwaysFirst");

                foreach (var category in categories)
                {
                    var categoryItems = codesDatabase.GetRecordsInCategory(siloType, category);
                    // A category with no records gets no line.
                    if (!categoryItems.Any())
                    {
                        continue;
                    }

                    // Each width is parsed once per record. A width that is not an integer counts
                    // as 0, so it sorts first.
                    var unitsWidths = categoryItems.ToDictionary(
                        r => r,
                        r =>
                        {
                            int width;
                            return int.TryParse(r.WidthDefinition, out width) ? width : 0;
                        });

                    // For example, widths 600, 300 and abc for codes B60, B30 and BX give
                    // BX,B30,B60. Ties on width fall back to ordering by code.
                    var codes = categoryItems
                        .OrderBy(r => unitsWidths[r])
                        .ThenBy(r => r.Code)
                        .ToArray();

                    var codeList = string.Join(",", codes.Select(record => record.Code));
                    layeredItemCategoriesStreamWriter.WriteLine(category + "=" + codeList);
                }

                layeredItemCategoriesStreamWriter.WriteLine();
            }

            layeredItemCategoriesStreamWriter?.Close();

            // Write catalogue file

            try
            {
                // Written last, with UTF-8 to match the declaration on the next line. Every file
                // named below is relative to the bundle folder given in Folder.
                var catalogueStreamWriter = new StreamWriter(new FileStream(CatalogueFilePath, FileMode.Create), Encoding.UTF8);

                catalogueStreamWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                catalogueStreamWriter.WriteLine("<Catalogue ID=\"" + EscapeXml(CatalogueId) + "\" Year=\"" + CatalogueYear + "\">");
                catalogueStreamWriter.WriteLine("  <Title>" + EscapeXml(CatalogueTitle) + "</Title>");
                catalogueStreamWriter.WriteLine("  <Folder>" + EscapeXml(CatalogueFolderName) + "</Folder>");
                catalogueStreamWriter.WriteLine("  <BuCodes>" + EscapeXml(BuCodesFileName) + "</BuCodes>");
                catalogueStreamWriter.WriteLine("  <WuCodes>" + EscapeXml(WuCodesFileName) + "</WuCodes>");
                catalogueStreamWriter.WriteLine("  <Pricing JALNETIX=\"false\">" + EscapeXml(Path.GetFileName(PricingFilePath)) + "</Pricing>");
                // The optional entries follow the same conditions that decided whether each file
                // was written above.
                if (!string.IsNullOrEmpty(iniSourcePath)) catalogueStreamWriter.WriteLine("  <IniFile>" + EscapeXml(IniFileName) + "</IniFile>");
                if (!string.IsNullOrEmpty(doorsSourcePath)) catalogueStreamWriter.WriteLine("  <Doors>" + EscapeXml(DoorsFileName) + "</Doors>");
                if (!string.IsNullOrEmpty(appliancesFileName)) catalogueStreamWriter.WriteLine("  <Appliances>" + EscapeXml(appliancesFileName) + "</Appliances>");
                if (!string.IsNullOrEmpty(appliancePriceFileName)) catalogueStreamWriter.WriteLine("  <AppliancePrices>" + EscapeXml(appliancePriceFileName) + "</AppliancePrices>");
                // Listed when either silo has at least one category, even if every category had no
                // records and the file holds only headers.
                if (categoriesByTypes[UnitSilo.SiloType.BaseUnits].Any() || categoriesByTypes[UnitSilo.SiloType.WallUnits].Any()) catalogueStreamWriter.WriteLine("  <LayeredItemCategories>" + EscapeXml(LayeredItemCategoriesFileName) + "</LayeredItemCategories>");
                catalogueStreamWriter.WriteLine("</Catalogue>");

                catalogueStreamWriter.Close();
            }
            catch (Exception createCatalogFileException)
            {
                report.Add("Could not create Catalogue file [" + CatalogueFilePath + "] : " + createCatalogFileException.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Each arrangement is written as an "id, description" line, then its remaining lines
        /// indented by a tab, then an optional temporarytag line, and is closed by a line holding
        /// only "*". An empty path writes nothing. Any write error goes back to the caller, which
        /// reports it.
        /// </summary>
        public static void OutputDoorArrangementDefinitions(DoorArrangementDefinition[] doorDefinitions, string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return;

            var sw = new StreamWriter(new FileStream(filePath, FileMode.Create), Encoding.Default);

            foreach (var doorDefinition in doorDefinitions)
            {
                sw.WriteLine(doorDefinition.ArrangementId + ", " + doorDefinition.Description);
                foreach (var definitionLine in doorDefinition.RemainingDefinitionLines)
                    sw.WriteLine("\t" + definitionLine);
                if (!string.IsNullOrEmpty(doorDefinition.TemporaryTag))
                    sw.WriteLine("\ttemporarytag " + doorDefinition.TemporaryTag);
                sw.WriteLine("*");
            }
            sw.Close();
        }

        /// <summary>
        /// SecurityElement.Escape replaces &amp;, &lt;, &gt;, " and ' with entity references, so
        /// titles or ids containing them keep the XML well formed.
        /// </summary>
        static string EscapeXml(string unescapedXml)
        {
            var escapedXml = SecurityElement.Escape(unescapedXml);
            return escapedXml;
        }
    }
}
