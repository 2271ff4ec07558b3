/*
 * Drives the catalogue editor's window through its File and Tools menu jobs and checks what each
 * job leaves behind: the project's records, the files it writes and the texts of the dialogs it
 * shows. Each job's prompts are answered before the menu click that raises them: dialog forms are
 * filled in, file paths are supplied and message boxes are given a result. Shared input files are
 * read from the data folder, and anything a test writes goes to a temporary folder. The first
 * class runs whole jobs. The second builds a project from a server's catalogues and shares a test
 * collection. The third reaches the window's internal types through reflection to test the rules
 * the jobs rest on.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Program.Tests.WelsaRix.WelsaRixWindow;

namespace Program.Tests.WelsaRix
{
    /// <summary>
    /// The project and catalogue jobs of the Catalogue Editor's File and Tools menus, run from its window.
    /// </summary>
    public class FileAndToolsJobsTests
    {
        /// <summary>
        /// The local prices file used by every "new project from prices" test; the retro-fit tests
        /// later compare their results against the records this file produces.
        /// </summary>
        private static readonly string Prices = Path.Combine(DataDir, "Kitchen.csv");

        /// <summary>
        /// Resolves a fixture name inside the shared data folder, so the tests never depend on the
        /// working directory.
        /// </summary>
        private static string Data(string name) => Path.Combine(DataDir, name);

        /// <summary>
        /// Single throws when no record, or more than one, has the code, so a missing or duplicated
        /// unit fails the test at the lookup.
        /// </summary>
        private static object Record(object[] records, string code) => records.Single(r => Text(r, "Code") == code);

        /// <summary>Ticks every item of the list dialog (its initial choice aside) and closes it with OK.</summary>
        private static Action<Form> TickAll => f =>
        {
            var list = (CheckedListBox)Get(f, "_checkedListBox");
            // Every index is checked, so items that start out checked simply stay checked. The
            // dialog's own OK closes it.
            for (var i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, true);
        };

        /// <summary>File, New, By Reverse Engineering: the answers that load the codes files, prices, appliances and categories.</summary>
        private static void NewFromCodes(WelsaRixWindow window)
        {
            // The dialog's answers are registered before the click that opens it. Leaving out one
            // of the codes-file or pricing boxes would change which units and price records the
            // later asserts find.
            window.Dialog("ReverseEngineerFilesSelectionForm", f =>
            {
                ((TextBox)Get(f, "BaseUnitCodesFileTextBox")).Text = Data("Kitchen.BuCode");
                ((TextBox)Get(f, "WallUnitCodesFileTextBox")).Text = Data("Kitchen.WuCode");
                ((TextBox)Get(f, "PricingFileTextBox")).Text = Prices;
                ((TextBox)Get(f, "ManufacturerNameTextBox")).Text = "Kitchens Ltd";
                ((TextBox)Get(f, "ManufacturerIdTextBox")).Text = "KL";
                ((CheckBox)Get(f, "PricesAreDecimalsCheckBox")).Checked = true;
                ((TextBox)Get(f, "AppliancesFilePathTextBox")).Text = Data("Neff.app");
                ((TextBox)Get(f, "AppliancePricingFilePathTextBox")).Text = Data("NeffPrices.csv");
                ((CheckBox)Get(f, "AppliancePricesAreDecimalsCheckBox")).Checked = true;
                ((TextBox)Get(f, "LayeredItemcategoriesFileTextBox")).Text = Data("Categories.txt");
            });
            // The job reads the base codes, wall codes, pricing, appliance and category files
            // named above in one pass.
            window.Click("ReverseEngineerFromCodesFilesToolStripMenuItem");
        }

        /// <summary>File, New, From Local Prices File: the answers that load Kitchen.csv (its details: decimal prices).</summary>
        private static void NewFromPrices(WelsaRixWindow window)
        {
            // The first answer is the path for the open-file prompt. The details form is then
            // accepted with no changes, and the order matches the order of the job's prompts.
            window.File(Prices).Dialog("PricingFileDetailsForm");
            window.Click("FromLocalPricesFileToolStripMenuItem");
        }

        [Fact]
        public void NewProjectFromLocalPricesFile()
        {
            object[] records = null;
            var window = Run(w =>
            {
                NewFromPrices(w);
                records = w.Records;
            });
            // The codes are sorted before comparing, so the test does not depend on the order in
            // which the prices file is read.
            Assert.Equal(new[] { "B1000", "B500", "DR500", "W1000", "W500" }, records.Select(r => Text(r, "Code")).OrderBy(c => c).ToArray());
            var b500 = records.Single(r => Text(r, "Code") == "B500");
            // B500's ttype and silo are chosen from its pricing record alone, because no codes
            // file is involved in this job.
            Assert.Equal("1000", Text(b500, "Ttype"));
            Assert.Equal("BaseUnits", Text(b500, "Silo"));
            Assert.Equal(11500L, Get(Get(b500, "PriceRecord"), "PriceInCents"));
        }
    
        [Fact]
        public void NewProjectByReverseEngineeringCodesFiles()
        {
            object[] records = null;
            Run(w =>
            {
                NewFromCodes(w);
                records = w.Records;
                // Read while the window is still running: the appliance pricing comes from the
                // two-record appliance prices file named in NewFromCodes.
                Assert.Equal(2, ((Array)Get(w.Get("_appliancePricingDataSource"), "AllRecords")).Length);
            });
            string Status(string code) => Text(records.Single(r => Text(r, "Code") == code), "Status");
            // Codes lines become units linked to their price records; a commented-out line is discontinued, an unpriced one pending.
            Assert.Equal("Active", Status("B500"));
            Assert.Equal("Discontinued", Status("DR500"));
            Assert.Equal("Pending", Status("SK1000"));
            // W500 must be linked to the pricing record with its own code, not just to some
            // record.
            Assert.Equal("W500", Text(Get(records.Single(r => Text(r, "Code") == "W500"), "PriceRecord"), "Code"));
            // B1000's categories come from Categories.txt, which NewFromCodes supplies to the same
            // job.
            Assert.Equal("Doors", Text(records.Single(r => Text(r, "Code") == "B1000"), "CategoriesText"));
        }

        [Fact]
        public void SaveAsSaveAndOpenRoundTripTheProject()
        {
            var folder = TempFolder();
            var path = Path.Combine(folder, "Kitchen.acp");
            object[] reopened = null;
            Run(w =>
            {
                NewFromPrices(w);
                // This answer is the target for Save As, so the project is written to the
                // temporary folder.
                w.File(path);
                w.Click("MenuSaveProjectAs");
                Assert.True(File.Exists(path));
                // A successful Save As clears the dirty flag.
                Assert.False((bool)w.Get("_dataIsDirty"));
                // The change is made after Save As, so it reaches the file only through the plain
                // Save that follows, which must reuse the saved path.
                Set(w.Records.First(), "Title", "Renamed unit");
                w.Click("MenuSaveProject");
                // The data is emptied first so that the reopened records can only have come from
                // the file.
                w.Call("EmptyData");
                w.File(path);
                w.Click("MenuOpenProject");
                reopened = w.Records;
            });
            Assert.Contains(reopened, r => Text(r, "Title") == "Renamed unit");
            Assert.Equal(5, reopened.Length);
            // The price link survives the round trip, so the pricing is stored with the project
            // and not only the unit codes.
            Assert.Equal(11500L, Get(Get(reopened.Single(r => Text(r, "Code") == "B500"), "PriceRecord"), "PriceInCents"));
        }

        [Fact]
        public void AProjectWithoutPricingIsSavedAndOpened()
        {
            var folder = TempFolder();
            var path = Path.Combine(folder, "Kitchen.acp");
            var unpriced = Path.Combine(folder, "Unpriced.acp");
            object[] reopened = null;
            var window = Run(w =>
            {
                NewFromPrices(w);
                w.File(path);
                w.Click("MenuSaveProjectAs");
                // Removes the whole PricingData element. Singleline lets the dot cross line ends,
                // and the lazy match stops at the first closing tag. The result is a project file
                // with units but no pricing.
                File.WriteAllText(unpriced, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(path), "<PricingData>.*?</PricingData>", "", System.Text.RegularExpressions.RegexOptions.Singleline));
                w.File(unpriced);
                w.Click("MenuOpenProject");
                // Saving a project that was opened without pricing must not fail, as the Dialogs
                // check below confirms.
                w.Click("MenuSaveProject");
                w.Call("EmptyData");
                w.File(unpriced);
                w.Click("MenuOpenProject");
                reopened = w.Records;
            });
            // Dialogs holds the text of every message the window showed during the run.
            Assert.DoesNotContain(window.Dialogs, d => d.Contains("Save Project Failure"));
            Assert.Equal(5, reopened.Length);
        }

        [Fact]
        public void TheAppliancePricingOfAnOpenedProjectTakesItsSavedPricingTypes()
        {
            var folder = TempFolder();
            var path = Path.Combine(folder, "Kitchen.acp");
            var types = Path.Combine(folder, "Project.PricingTypes");
            // Two pricing types in a set order; the assert below expects them back in this same
            // order.
            File.WriteAllText(types, "Oven\nHob\n");
            string[] applianceTypes = null;
            Run(w =>
            {
                NewFromCodes(w);
                w.File(path);
                w.Click("MenuSaveProjectAs");
                // The saved project may hold an empty PricingTypesFilePath element or a filled
                // one. Either form is replaced so that the project points at the types file
                // written above.
                File.WriteAllText(path, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(path), "<PricingTypesFilePath\\s*/>|<PricingTypesFilePath>.*?</PricingTypesFilePath>", "<PricingTypesFilePath>" + types + "</PricingTypesFilePath>"));
                w.Call("EmptyData");
                w.File(path);
                w.Click("MenuOpenProject");
                // The types are read from the appliance pricing after the reopen, not after the
                // first load, so they must come from the saved path.
                applianceTypes = ((Array)Get(w.Get("_appliancePricingDataSource"), "PricingTypes")).Cast<object>().Select(t => t.ToString()).ToArray();
            });
            Assert.Equal(new[] { "Oven", "Hob" }, applianceTypes);
        }

        [Fact]
        public void AutoBackupStoresTheProjectAndARestartRecoversIt()
        {
            // One settings object is shared by both runs below, so the values set between the runs
            // are what the second run starts with.
            var settings = WelsaRixWindow.Settings;
            string backup = null;
            Run(w =>
            {
                NewFromPrices(w);
                // The backup path is taken from the settings during the run, while the project is
                // loaded.
                backup = (string)Get(settings, "AutoBackupFileName");
                // AutoSave is called directly with two null arguments, so a backup is written at
                // once.
                Call(w.Get("_autoBackupManager"), "AutoSave", null, null);
                Assert.True((bool)Get(settings, "AutoBackupActive"));
                // What a run that did not shut down leaves behind: the backup and the setting that says it is there.
                File.Copy(backup, backup + ".kept", true);
            });
            // The kept copy is moved back and both settings are restored after the first run has
            // closed, which recreates the state the existing comment above describes before the
            // second run starts.
            File.Move(backup + ".kept", backup);
            Set(settings, "AutoBackupActive", true);
            Set(settings, "AutoBackupFileName", backup);
            object[] recovered = null;
            // The second action answers the recovery question with Yes. The first reads the
            // records once the window is up, so five records means the backup's project was
            // loaded.
            var window = Run(w => recovered = w.Records, w => w.Message(DialogResult.Yes));
            Assert.Contains(window.Dialogs, d => d.Contains("Auto-backup Recovery"));
            Assert.Equal(5, recovered.Length);
        }
    
        [Fact]
        public void SelectRoomSystemAndOverrideTheSystemFiles()
        {
            string[] ttypes = null;
            var window = Run(w =>
            {
                w.Click("MenuSelectRoomSystem");
                w.Dialog("SystemFilesSelectionForm", f =>
                {
                    ((TextBox)Get(f, "UserBaseUnitFileTextBox")).Text = Data("UserBaseUnit.txt");
                    ((TextBox)Get(f, "UserWallUnitFileTextBox")).Text = "";
                    ((TextBox)Get(f, "CustomDoorArrangementFileTextBox")).Text = "Custom Door Arrangements";
                });
                w.Click("MenuOverrideArticadSystemFiles");
                // The ttypes are read after the override, so the six values reflect the base unit
                // definitions as the override leaves them.
                ttypes = ((Array)w.Get("_baseUnitDefinitions")).Cast<object>().Select(d => Text(d, "Ttype")).ToArray();
            });
            // The "Room System Selection" dialog is expected exactly twice across the two menu
            // jobs.
            Assert.Equal(2, window.Dialogs.Count(d => d.Contains("Room System Selection")));
            Assert.Equal(new[] { "1000", "1001", "1010", "1020", "1030", "1040" }, ttypes);
        }

        [Fact]
        public void AddNewItemsThenUpdateTheProjectFromAPricesFile()
        {
            object[] added = null, updated = null;
            long addedB500Price = 0;
            Run(w =>
            {
                NewFromPrices(w);
                // New items only: OV600 comes in (and becomes a unit), B500 keeps its price.
                w.Message(DialogResult.No).File(Data("KitchenUpdate.csv")).Message(DialogResult.Yes).Dialog("SelectItemsFromListForm", TickAll);
                w.Click("MenuAddNewItems");
                added = w.Records;
                // B500's price is captured straight after Add New Items, before the update below
                // can change it.
                addedB500Price = (long)Get(Get(Record(added, "B500"), "PriceRecord"), "PriceInCents");
                // Update Project gets the same message and file answers but no list dialog.
                w.Message(DialogResult.No).File(Data("KitchenUpdate.csv")).Message(DialogResult.Yes);
                w.Click("MenuUpdateProject");
                updated = w.Records;
            });
            // One unit more than the five from Kitchen.csv, namely OV600.
            Assert.Equal(6, added.Length);
            Assert.Equal("1020", Text(Record(added, "OV600"), "Ttype"));
            Assert.Equal(11500L, addedB500Price);
            // Only the update changes B500's price; adding new items left it at 11500.
            Assert.Equal(12500L, Get(Get(Record(updated, "B500"), "PriceRecord"), "PriceInCents"));
        }

        [Fact]
        public void AddManufacturersAppliancesWithTheirPrices()
        {
            Run(w =>
            {
                NewFromPrices(w);
                w.Dialog("AddAppliancesFileSelectionForm", f =>
                {
                    ((TextBox)Get(f, "_appliancesFileTextBox")).Text = Data("Neff.app");
                    ((TextBox)Get(f, "_pricingFileTextBox")).Text = Data("NeffPrices.csv");
                    ((TextBox)Get(f, "_manufacturerNameTextBox")).Text = "Neff";
                    ((TextBox)Get(f, "_manufacturerIdTextBox")).Text = "NEFF";
                    ((CheckBox)Get(f, "_pricesAreDecimalsCheckBox")).Checked = true;
                });
                w.Click("MenuAddUpdateManufacturersAppliances");
                // The appliances file path and its text are both kept on the window after the job.
                Assert.Equal(Data("Neff.app"), w.Get("_catalogueAppliancesFilePath"));
                Assert.Contains("Dishwasher", (string)w.Get("_catalogueAppliancesFileContent"));
                var prices = ((Array)Get(w.Get("_appliancePricingDataSource"), "AllRecords")).Cast<object>();
                // Each appliance price record is found by its code. Single fails if the code is
                // missing or repeated.
                Assert.Equal(62900L, Get(prices.Single(r => Text(r, "Code") == "S153HAX02G"), "PriceInCents"));
                // The manufacturer's name entered in the dialog appears as an item of the
                // appliance file combo box.
                Assert.Contains("Neff", ((ComboBox)w.Get("ApplianceFileComboBox")).Items.Cast<object>().Select(i => i.ToString()));
            });
        }

        /// <summary>The catalogue bundle dialog filled in for a catalogue in the folder, in the given sort order (its combo box's index).</summary>
        private static Action<Form> Bundle(string folder, int sortOrder) => f =>
        {
            ((TextBox)Get(f, "CatalogueFilePathTextBox")).Text = Path.Combine(folder, "Kitchen 2026.Catalogue");
            ((TextBox)Get(f, "CatalogueIdTextBox")).Text = "KL-KITCHEN";
            ((TextBox)Get(f, "CatalogueTitleTextBox")).Text = "Kitchen 2026";
            ((TextBox)Get(f, "CatalogueYearTextBox")).Text = "2026";
            ((TextBox)Get(f, "IniFilePathTextBox")).Text = Data("Kitchen.ini");
            ((TextBox)Get(f, "DoorsFilePathTextBox")).Text = Data("Doors.cod");
            // The delete boxes are unticked so that Kitchen.ini and Doors.cod stay in the data
            // folder. The asserts below compare the bundle's copies with those originals.
            // Unticking the last box keeps the job from opening a folder window.
            foreach (var box in new[] { "DeleteIniFileCheckBox", "DeleteDoorsFileCheckBox", "DeleteOriginalApplianceFileCheckBox", "OpenWindowsExplorerCheckBox" })
                ((CheckBox)Get(f, box)).Checked = false;
            ((ComboBox)Get(f, "UnitSortOrderComboBox")).SelectedIndex = sortOrder;
        };

        [Fact]
        public void ProduceTheCatalogueBundleOfAllUnits()
        {
            var folder = TempFolder();
            var window = Run(w =>
            {
                NewFromCodes(w);
                w.Dialog("CatalogueBundleConfigurationForm", Bundle(folder, 1));
                // The bundle is written from all the units, using the codes-files project from
                // NewFromCodes.
                w.Click("MenuProduceCodesFiles");
            });
            Assert.Contains(window.Dialogs, d => d.Contains("Catalogue files have been written."));
            // The codes, prices and other files go into a subfolder named after the catalogue
            // title.
            var bundle = Path.Combine(folder, "Kitchen 2026");
            // Active units only, sorted by ttype: the discontinued drawer unit and the pending (unpriced) sink unit are left out.
            Assert.Equal(new[] { "B500", "B1000" }, File.ReadAllLines(Path.Combine(bundle, "BaseUnits.BuCode")).Select(l => l.Split(',')[0]).ToArray());
            Assert.StartsWith("W500,2000,title=\"Wall unit 500\", wid=500, dep=300", File.ReadAllLines(Path.Combine(bundle, "WallUnits.WuCode"))[0]);
            // Discontinued units stay in the prices file even though they are left out of the
            // codes files.
            Assert.Contains("<Code>DR500</Code>", File.ReadAllText(Path.Combine(bundle, "Kitchen 2026.Prices")));
            Assert.Equal(File.ReadAllText(Data("Kitchen.ini")), File.ReadAllText(Path.Combine(bundle, "Kitchen 2026.ini")));
            Assert.Equal(File.ReadAllText(Data("Doors.cod")), File.ReadAllText(Path.Combine(bundle, "Kitchen 2026 Doors.cod")));
            Assert.Contains("Dishwasher", File.ReadAllText(Path.Combine(bundle, "Neff.app")));
            Assert.Contains("<Code>B1ACE4HN0B</Code>", File.ReadAllText(Path.Combine(bundle, "Neff.Prices")));
            Assert.Contains("Doors=B500,B1000", File.ReadAllLines(Path.Combine(bundle, "Kitchen 2026 LayeredItemCategories.txt")));
            // The catalogue file itself sits beside the bundle folder, not inside it, at the path
            // given in the dialog.
            var catalogue = System.Xml.Linq.XDocument.Load(Path.Combine(folder, "Kitchen 2026.Catalogue")).Root;
            Assert.Equal("KL-KITCHEN", (string)catalogue.Attribute("ID"));
            // The catalogue's child elements are compared by value and in order: the title twice,
            // then each bundle file name in the order the job writes them.
            Assert.Equal(new[] { "Kitchen 2026", "Kitchen 2026", "BaseUnits.BuCode", "WallUnits.WuCode", "Kitchen 2026.Prices", "Kitchen 2026.ini", "Kitchen 2026 Doors.cod", "Neff.app", "Neff.Prices", "Kitchen 2026 LayeredItemCategories.txt" },
                catalogue.Elements().Select(e => e.Value).ToArray());
        }

        [Fact]
        public void ProduceTheCodesFilesOfTheFilteredUnits()
        {
            var folder = TempFolder();
            Run(w =>
            {
                NewFromPrices(w);
                var filters = new System.Xml.XmlDocument();
                // A single active filter keeps the records whose Code starts with W, ignoring
                // case.
                filters.LoadXml("<Filters><Filter><Active>true</Active><Field>Code</Field><Criterion>starts with</Criterion><Data>W</Data><CaseSensitive>false</CaseSensitive></Filter></Filters>");
                Call(w.Get("_gridControl"), "BuildFiltersFromXml", filters.DocumentElement);
                w.Dialog("CatalogueBundleConfigurationForm", Bundle(folder, 0));
                w.Click("MenuFileProduceCodesFilesFromCurrentlyFilteredRecords");
            });
            var bundle = Path.Combine(folder, "Kitchen 2026");
            // No base unit passes the filter, so the base codes file is written but left empty.
            Assert.Empty(File.ReadAllLines(Path.Combine(bundle, "BaseUnits.BuCode")));
            Assert.Equal(new[] { "W500", "W1000" }, File.ReadAllLines(Path.Combine(bundle, "WallUnits.WuCode")).Select(l => l.Split(',')[0]).ToArray());
        }

        [Fact]
        public void ProduceTheSpreadsheetFromItsTemplate()
        {
            // The output is written to a temporary folder; Kitchen.csv here is a new file, not the
            // fixture.
            var csv = Path.Combine(TempFolder(), "Kitchen.csv");
            Run(w =>
            {
                NewFromPrices(w);
                // Two file answers in order: the template to read, then the spreadsheet to write.
                w.File(Data("Spreadsheet.txt")).File(csv);
                w.Click("MenuProduceSpreadsheet");
            });
            var lines = File.ReadAllLines(csv);
            Assert.Equal("Code,Title,Price,Layer,Room,Note", lines[0]);
            // The template's columns come out quoted, while the last value appears bare.
            Assert.Contains("\"W500\",\"Wall unit 500\",\"8500\",\"3\",\"kitchen\",catalogue", lines);
        }

        [Fact]
        public void TheSpreadsheetTakesANumberedPropertyFromTheUnit()
        {
            var folder = TempFolder();
            var template = Path.Combine(folder, "Template.txt");
            var csv = Path.Combine(folder, "Kitchen.csv");
            // Two template lines select the Code and the second numbered bool property. The two
            // lines of asterisks follow them as they appear in the fixture template.
            File.WriteAllLines(template, new[] { "Code=d:Code", "Worktop=dg:bool#2", "*****", "*****" });
            Run(w =>
            {
                NewFromPrices(w);
                // B500's worktop definition is set to "No", so the numbered property has a known
                // value.
                Set(Record(w.Records, "B500"), "WorktopDefinition", "No");
                w.File(template).File(csv);
                w.Click("MenuProduceSpreadsheet");
            });
            // By the usual CSV rule, the quotation marks inside the field are doubled and the
            // whole field is quoted. The value written is "Has Worktop" no.
            Assert.Contains("\"B500\",\"\"\"Has Worktop\"\" no\"", File.ReadAllLines(csv));
        }

        [Fact]
        public void RetroFitThePricePropertyToACodesFile()
        {
            var codes = Path.Combine(TempFolder(), "Kitchen.BuCode");
            // A copy is used because the retro-fit rewrites the codes file in place and the data
            // folder must stay unchanged.
            File.Copy(Data("Kitchen.BuCode"), codes);
            object[] records = null, priceRecords = null;
            Run(w =>
            {
                NewFromCodes(w);
                records = w.Records;
                // The pricing records are captured before the retro-fit, so the expected property
                // can be worked out from each unit's linked record.
                priceRecords = (object[])Get(Get(w.Get("_codesDatabase"), "PricingDataSource"), "AllRecords");
                w.Dialog("RetroFitPricePropertyForm", f => ((TextBox)Get(f, "_codesFileTextBox")).Text = codes);
                w.Click("MenuRetroFitPricePropertiesToCodesFile");
            });
            // each unit's price property is its price record's place in the pricing; the unpriced SK1000 gets none
            string Property(string code) => ",price :1 " + (Array.IndexOf(priceRecords, Get(Record(records, code), "PriceRecord")) + 1);
            var lines = File.ReadAllLines(codes);
            Assert.Equal("B500,1000,title=\"Base unit 500\", wid=500, dep=560, hgt=720" + Property("B500"), lines[0]);
            Assert.Equal("B1000,1001,title=\"Base unit 1000\", wid=1000, dep=560, hgt=720" + Property("B1000"), lines[1]);
            // SK1000 has no price record, so its line is left exactly as it was read.
            Assert.Equal("SK1000,1030,title=\"Sink unit 1000\", wid=1000", lines[3]);
        }

        [Fact]
        public void RetroFitThePricePropertyIgnoringSpacesInCodes()
        {
            var codes = Path.Combine(TempFolder(), "Kitchen.BuCode");
            // "B 500" no longer matches the pricing code B500 unless spaces are ignored.
            File.WriteAllText(codes, File.ReadAllText(Data("Kitchen.BuCode")).Replace("B500,", "B 500,"));
            Run(w =>
            {
                NewFromCodes(w);
                w.Dialog("RetroFitPricePropertyForm", f =>
                {
                    ((TextBox)Get(f, "_codesFileTextBox")).Text = codes;
                    ((CheckBox)Get(f, "_ignoreSpacesCheckBox")).Checked = true;
                });
                w.Click("MenuRetroFitPricePropertiesToCodesFile");
            });
            // The line keeps the spaced code it had; ignoring spaces only affects the matching.
            Assert.StartsWith("B 500,1000,", File.ReadAllLines(codes)[0]);
            // The price property was still added, so the spaced code did find B500's record.
            Assert.Contains(",price :1 ", File.ReadAllLines(codes)[0]);
        }

        [Fact]
        public void RetroFitLayeredItemCategories()
        {
            object[] records = null;
            Run(w =>
            {
                NewFromPrices(w);
                // The categories file answers the job's file prompt.
                w.File(Data("Categories.txt"));
                w.Click("MenuRetroFitLayeredItemCategories");
                records = w.Records;
            });
            Assert.Equal("Drawers", Text(Record(records, "DR500"), "CategoriesText"));
            Assert.Equal("Wall Cupboards", Text(Record(records, "W1000"), "CategoriesText"));
        }

        [Fact]
        public void RetroFitLayeredItemCategoriesWithNoProjectAsksForOne()
        {
            // The job is clicked without loading any project.
            var window = Run(w => w.Click("MenuRetroFitLayeredItemCategories"));
            Assert.Contains(window.Dialogs, d => d.Contains("Load in a pricing database first!"));
        }

        [Fact]
        public void EditPricingInTheCatalogueChooserAndTheEditComesBack()
        {
            var source = File.ReadAllText(Prices);
            object[] records = null;
            Run(w =>
            {
                NewFromPrices(w);
                // The answer applies to a dialog whose title starts with "Catalogue". The trailing
                // Yes answers the message that follows it.
                w.Answer(f => f.Text.StartsWith("Catalogue"), f =>
                {
                    var control = WelsaRixWindow.Find(f, "NonJalnetixPricingRecordControl");
                    // The control's field boxes are keyed by field name; only Description1 is
                    // edited.
                    var boxes = (System.Collections.IDictionary)Get(control, "_fieldBoxes");
                    ((TextBox)boxes["Description1"]).Text = "Edited " + ((TextBox)boxes["Description1"]).Text;
                    f.DialogResult = DialogResult.OK;
                }).Message(DialogResult.Yes);
                w.Click("MenuEditPricing");
                records = w.Records;
            });
            // Only one unit's linked record should carry the edit, and it must still be matched to
            // that record by code.
            var edited = records.Where(r => Text(Get(r, "PriceRecord"), "Description1").StartsWith("Edited ")).ToArray();
            Assert.Single(edited);
            Assert.Equal("Matched exactly", Text(edited[0], "PriceRecordMatchingInformation"));
            Assert.Equal(source, File.ReadAllText(Prices)); // the prices file the project was made from is left as it was
        }

        [Fact]
        public void PricingRepairs()
        {
            var project = Path.Combine(TempFolder(), "Kitchen.acp");
            Run(w =>
            {
                // Unpriced units get place-holder pricing records.
                NewFromCodes(w);
                // All the units offered are ticked; SK1000, which is unpriced in the codes
                // fixture, gets a record under its own code.
                w.Dialog("SelectItemsFromListForm", TickAll);
                w.Click("MenuCreatePricingRecordsForUnpricedUnits");
                Assert.Equal("SK1000", Text(Get(Record(w.Records, "SK1000"), "PriceRecord"), "Code"));

                // Pricing records linked to no unit become units.
                w.Message(DialogResult.No).File(Data("KitchenUpdate.csv")).Message(DialogResult.Yes).Dialog("SelectItemsFromListForm", null, DialogResult.Cancel);
                w.Click("MenuAddNewItems");
                Assert.DoesNotContain(w.Records, r => Text(r, "Code") == "OV600");
                w.Dialog("SelectItemsFromListForm", TickAll);
                w.Click("MenuCreateUnitsFromUnlinkedPricingRecords");
                Assert.Equal("Oven housing 600", Text(Record(w.Records, "OV600"), "Title"));

                // Unit titles to pricing descriptions and back.
                var b500 = Record(w.Records, "B500");
                Set(b500, "Title", "Base 500 one door");
                // The list dialog is accepted as it opens, with its own initial choice.
                w.Dialog("SelectItemsFromListForm");
                w.Click("MenuCopyUnitTitlesToPricingDescriptions");
                Assert.Equal("Base 500 one door", Text(Get(b500, "PriceRecord"), "Description1"));
                // The description is put back to its old value so that copying it back to the unit
                // can be seen in B500's title.
                Set(Get(b500, "PriceRecord"), "Description1", "Base unit 500");
                w.Dialog("SelectItemsFromListForm");
                w.Click("MenuCopyPricingDescriptionsToUnits");
                Assert.Equal("Base unit 500", Text(b500, "Title"));

                // A unit whose link went astray is linked to its code's record again.
                Set(b500, "PriceRecord", null);
                Set(b500, "PriceRecordIndex", 3);
                w.Click("MenuRepairMismatchedPricing");
                Assert.Equal("B500", Text(Get(b500, "PriceRecord"), "Code"));

                // The pricing kept in the project file comes back after the prices were changed.
                w.File(project);
                w.Click("MenuSaveProjectAs");
                w.Call("EmptyData");
                w.File(project);
                w.Click("MenuOpenProject");
                // The update file raises B500's price to 12500, and the restore must undo that.
                w.File(Data("KitchenUpdate.csv")).Message(DialogResult.Yes);
                w.Click("MenuUpdateProject");
                Assert.Equal(12500L, Get(Get(Record(w.Records, "B500"), "PriceRecord"), "PriceInCents"));
                w.Click("MenuRestorePricing");
                Assert.Equal(11500L, Get(Get(Record(w.Records, "B500"), "PriceRecord"), "PriceInCents"));
            });
        }
    }
}

namespace Program.Tests.WelsaRix
{
    /// <summary>
    /// File, New, From Smart Server: a supplier's catalogue from SmartFB's catalogue queries on this machine's Firebird.
    /// </summary>
    [Collection("SmartDatabase")]
    public class SmartServerProjectTests
    {
        [Fact]
        public void NewProjectFromTheSmartServer()
        {
            object[] records = null;
            object pricing = null;
            Run(w =>
            {
                // The dialog is picked by its exact title and holds a single list; the catalogue
                // is chosen by the item's displayed text.
                w.Answer(f => f.Text == "Smart Server Catalogues", f =>
                {
                    var list = (ListBox)f.Controls.OfType<ListBox>().Single();
                    list.SelectedItem = list.Items.Cast<object>().Single(i => i.ToString() == "Kitchen Carcases (Demo Kitchens)");
                    f.DialogResult = DialogResult.OK;
                });
                w.Click("FromSmartServerToolStripMenuItem");
                records = w.Records;
                // The pricing title and the records are read during the run; the asserts follow
                // after the window has closed.
                pricing = Get(w.Get("_codesDatabase"), "PricingDataSource");
            });
            Assert.Equal("Kitchen Carcases", Text(pricing, "Title"));
            Assert.Equal(new[] { "B600", "B800", "LEG", "W600" }, records.Select(r => Text(r, "Code")).OrderBy(c => c).ToArray());
            var b600 = Get(records.Single(r => Text(r, "Code") == "B600"), "PriceRecord");
            Assert.Equal(11250L, Get(b600, "PriceInCents"));
            // The keys are sorted, so the order in which the range prices are stored does not
            // matter.
            Assert.Equal(new[] { "Premium", "Standard" }, ((System.Collections.IDictionary)Get(b600, "RangePrices")).Keys.Cast<string>().OrderBy(k => k).ToArray());
        }
    }
}

namespace Program.Tests.WelsaRix
{
    /// <summary>
    /// The rules the File and Tools jobs rest on: code lines read and written, price records linked, the codes files' sort
    /// orders, the project file's XML both ways and a damaged project file.
    /// </summary>
    public class FileAndToolsRulesTests
    {
        /// <summary>
        /// The internal types are looked up by name. Passing true makes GetType throw when a name
        /// is missing instead of returning null; the "+" marks a nested type.
        /// </summary>
        private static readonly Type Database = WelsaRixWindow.Assembly.GetType("WelsaRix.ProjectData.ProjectDatabase", true);
        private static readonly Type Silo = WelsaRixWindow.Assembly.GetType("WelsaRix.Units.UnitSilo+SiloType", true);

        /// <summary>
        /// The Kitchen.csv pricing is built directly through the pricing library's public entry
        /// point, without going through the window.
        /// </summary>
        private static object Pricing() => CatalogueBasedPricing.PublicAccess.NonJalnetixPriceDataCreator.CreateUntitledFromPricingFile(
            Path.Combine(DataDir, "Kitchen.csv"), "", "Kitchens Ltd", "KL", true, true, new System.Collections.Generic.List<string>());

        /// <summary>A project of the base units made from the code lines, in their order, with the window's room system definitions
        /// and the Kitchen.csv pricing; a line that makes no unit is left out.</summary>
        private static object FromBaseUnitLines(WelsaRixWindow w, string[] lines, System.Collections.Generic.List<string> report)
        {
            // Passing true lets Activator use a non-public constructor.
            var database = Activator.CreateInstance(Database, true);
            Call(database, "OverwritePricing", Pricing());
            // Each line is read as a base unit against the window's unit, appliance and door
            // arrangement definitions. A line that makes no unit comes back as null and is
            // filtered out, while any problems are added to the report.
            var records = lines.Select(line => Call(database, "CreateRecordFromCode", Enum.Parse(Silo, "BaseUnits"), line, "test", w.Get("_baseUnitDefinitions"),
                Get(w.Get("_applianceUiHelper"), "ApplianceDefinitions"), Get(w.Get("_doorArrangmentUiHelper"), "AllDoorArrangementDefinitions"), report)).Where(r => r != null).ToArray();
            // The records are copied into an array of the record type, so ReplaceRecords receives
            // that type rather than object[].
            var typed = Array.CreateInstance(WelsaRixWindow.Assembly.GetType("WelsaRix.ProjectData.ProjectDatabaseRecord", true), records.Length);
            Array.Copy(records, typed, records.Length);
            Call(database, "ReplaceRecords", typed);
            return database;
        }

        /// <summary>
        /// The code line is written back from a record using both sets of unit definitions.
        /// </summary>
        private static string CodeLine(WelsaRixWindow w, object record) =>
            (string)Call(record, "GetManufacturersCodeString", w.Get("_baseUnitDefinitions"), w.Get("_wallUnitDefinitions"), false);

        [Fact]
        public void CodeLinesAreReadAndWrittenBack()
        {
            var report = new System.Collections.Generic.List<string>();
            Run(w =>
            {
                var records = ((Array)Call(FromBaseUnitLines(w, new[]
                {
                    "B500,1000,title=\"Base unit 500\", wid=500, dep=560",
                    "B1000,-1001,title=\"Base unit 1000\", wid=1000",
                    "//DR500,1010,title=\"Drawer unit 500\"",
                    "// a comment line",
                    "Q1,1000,title=\"Odd \"quote\", wid=500",
                    "T1,title=\"A title line\""
                }, report), "GetAllRecords")).Cast<object>().ToArray();
                // The comment line and the line with an odd number of quotation marks make no unit.
                Assert.Equal(new[] { "B500", "B1000", "DR500", "T1" }, records.Select(r => Text(r, "Code")).ToArray());
                var b500 = Record(records, "B500");
                // A plain ttype allows a choice from the set, in contrast to B1000's "-1001".
                Assert.Equal("Yes", Text(b500, "AllowChoiceFromSet"));
                Assert.Equal("560", Text(b500, "DepthDefinition"));
                // StartsWith is used because the written line may add further properties after the
                // ones that were read.
                Assert.StartsWith("B500,1000,title=\"Base unit 500\", wid=500, dep=560", CodeLine(w, b500));
                // A ttype after "-" allows no choice from the set, and is written back so.
                Assert.StartsWith("B1000,-1001,title=\"Base unit 1000\", wid=1000", CodeLine(w, Record(records, "B1000")));
                Assert.Equal("Discontinued", Text(Record(records, "DR500"), "Status"));
                // A line with a title but no ttype still makes a unit, which is left pending.
                Assert.Equal("Pending", Text(Record(records, "T1"), "Status"));
            });
            // The odd-quotes line is reported, naming the unit, instead of stopping the read.
            Assert.Contains(report, line => line.StartsWith("ERROR: Unit \"Q1\"") && line.Contains("odd number of quotation marks"));
        }

        [Fact]
        public void The3dPropertyIsWrittenBackAsItWasRead()
        {
            Run(w =>
            {
                var record = ((Array)Call(FromBaseUnitLines(w, new[] { "B700,1000,title=\"Base unit 700\", 3d cabinet.3ds" }, new System.Collections.Generic.List<string>()), "GetAllRecords")).Cast<object>().Single();
                // The "3d" property must come back in the same form and at the end of the line.
                Assert.EndsWith(", 3d cabinet.3ds", CodeLine(w, record));
            });
        }

        [Fact]
        public void AnAppliancePropertyWithNoApplianceDoesNotStopTheReading()
        {
            // Both lines make units even though the appliance property names no known appliance.
            Run(w => Assert.Equal(2, ((Array)Call(FromBaseUnitLines(w, new[]
            {
                "OH1,1020,title=\"Oven housing\", appl +Oven <w>",
                "OH2,1020,title=\"Oven housing\", appl +Oven #Neff"
            }, new System.Collections.Generic.List<string>()), "GetAllRecords")).Length));
        }

        [Fact]
        public void ACodeLineIsWrittenWhenAnOverrideOfAPropertyTheUnitLacksIsRemoved()
        {
            string line = null;
            Run(w =>
            {
                var record = ((Array)Call(FromBaseUnitLines(w, new[] { "B500,1000,title=\"Base unit 500\", handle 1, handle 2" },
                    new System.Collections.Generic.List<string>()), "GetAllRecords")).GetValue(0);
                // Removing override 0 of "handle" drops the first of the two handle properties.
                Call(Get(record, "GenericPropertyOverrides"), "Remove", "handle", 0);
                line = CodeLine(w, record);
            });
            Assert.Contains(", handle 2", line);
            Assert.DoesNotContain("handle 1", line);
        }

        /// <summary>
        /// This class's own copy of the lookup, with the same Single behaviour.
        /// </summary>
        private static object Record(object[] records, string code) => records.Single(r => Text(r, "Code") == code);

        [Fact]
        public void PriceRecordsAreLinkedByCodeOrByANearbyIndex()
        {
            var linker = WelsaRixWindow.Assembly.GetType("WelsaRix.ProjectData.ProjectRecordPricingLinkManager", true);
            var pricing = (CatalogueBasedPricing.PublicAccess.INonJalnetixPricingDataSource)Pricing();
            // Builds a bare record, through its non-public constructor, holding only a code and an
            // old price index.
            object Unit(string code, int index)
            {
                var record = Activator.CreateInstance(WelsaRixWindow.Assembly.GetType("WelsaRix.ProjectData.ProjectDatabaseRecord", true), true);
                Set(record, "Code", code);
                Set(record, "PriceRecordIndex", index);
                return record;
            }
            // The static linker is called with the pricing, the flag for trying the unit's old
            // index and the value 2. Issues are added to the report.
            bool Link(object unit, bool tryExistingIndex, System.Collections.Generic.List<string> report) =>
                (bool)linker.GetMethod("GetPriceRecordForDesignRecord").Invoke(null, new[] { unit, pricing, tryExistingIndex, 2, null, report });
            var issues = new System.Collections.Generic.List<string>();

            // By code, whatever its case and its old index.
            var exact = Unit("dr500", 0);
            Assert.True(Link(exact, false, issues));
            // DR500 is matched in spite of the lower case and the old index 0.
            Assert.Equal(2, Get(exact, "PriceRecordIndex"));
            Assert.Equal("Matched exactly", Text(exact, "PriceRecordMatchingInformation"));

            // A code that is not there: a near code at a neighbouring index, only when the old index may be tried.
            var renamed = Unit("B1000X", 0);
            Assert.True(Link(renamed, true, issues));
            Assert.Equal("B1000", Text(Get(renamed, "PriceRecord"), "Code"));
            // The adjustment is reported as a move from index 1 to index 2.
            Assert.Contains(issues, line => line.Contains("adjusted from 1") && line.Contains("to 2"));
            // The same code without the old-index try finds nothing.
            Assert.False(Link(Unit("B1000X", 0), false, issues));
            // With the old index tried, a code that is nowhere near any record still gets no link.
            Assert.False(Link(Unit("ZZ", 4), true, issues));

            // Two records of one code: the first is taken, and the duplicate reported.
            pricing.AddPlaceHolderRecord("W500", "Second W500");
            var duplicate = Unit("W500", -1);
            Assert.True(Link(duplicate, false, issues));
            // Index 3 is the W500 record read from the file, taken ahead of the place-holder added
            // after it.
            Assert.Equal(3, Get(duplicate, "PriceRecordIndex"));
            Assert.Contains(issues, line => line.Contains("2 records with the same code \"W500\""));
        }

        [Fact]
        public void CodesFilesAreWrittenInEachSortOrder()
        {
            var orders = new System.Collections.Generic.Dictionary<string, string[]>();
            Run(w =>
            {
                // Four lines with mixed ttypes, one of them commented out. The discontinued W500
                // must not appear in any of the orders below.
                var database = FromBaseUnitLines(w, new[]
                {
                    "B1000,1001,title=\"Base unit 1000\"",
                    "B500,1010,title=\"Base unit 500\"",
                    "//W500,1000,title=\"Discontinued, not written\"",
                    "DR500,1000,title=\"Drawer unit 500\""
                }, new System.Collections.Generic.List<string>());
                var sortOrder = WelsaRixWindow.Assembly.GetType("WelsaRix.Units.UnitSortOrder+UnitSortOrderOption", true);
                foreach (var order in Enum.GetNames(sortOrder))
                {
                    // Each order is written to its own memory stream. The writer is flushed before
                    // the bytes are read, or some of the text could still be buffered in the
                    // writer.
                    var memory = new MemoryStream();
                    var writer = new StreamWriter(memory);
                    Call(database, "WriteBuCodesAndWuCodes", writer, null, w.Get("_baseUnitDefinitions"), w.Get("_wallUnitDefinitions"), false, Enum.Parse(sortOrder, order));
                    writer.Flush();
                    // Blank entries are dropped, and the first comma-separated field of each line
                    // is its code.
                    orders[order] = System.Text.Encoding.UTF8.GetString(memory.ToArray()).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(',')[0]).ToArray();
                }
            });
            // Unsorted keeps the order the lines were read in.
            Assert.Equal(new[] { "B1000", "B500", "DR500" }, orders["Unsorted"]);
            Assert.Equal(new[] { "B500", "B1000", "DR500" }, orders["ByPriceRecordIndex"]);
            // By ttype: DR500 (1000), then B1000 (1001), then B500 (1010).
            Assert.Equal(new[] { "DR500", "B1000", "B500" }, orders["ByTtype"]);
            // By group: the unit definitions' set numbers (1000 and 1001 are set 1, 1010 set 2).
            Assert.Equal("B500", orders["ByGroup"].Last());
        }

        [Fact]
        public void TheProjectFileKeepsUnitsCategoriesAndPricingLinks()
        {
            var path = Path.Combine(TempFolder(), "Kitchen.acp");
            string[] before = null, after = null;
            Run(w =>
            {
                w.Dialog("ReverseEngineerFilesSelectionForm", f =>
                {
                    ((TextBox)Get(f, "BaseUnitCodesFileTextBox")).Text = Path.Combine(DataDir, "Kitchen.BuCode");
                    ((TextBox)Get(f, "PricingFileTextBox")).Text = Path.Combine(DataDir, "Kitchen.csv");
                    ((TextBox)Get(f, "ManufacturerNameTextBox")).Text = "Kitchens Ltd";
                    ((TextBox)Get(f, "ManufacturerIdTextBox")).Text = "KL";
                    ((CheckBox)Get(f, "PricesAreDecimalsCheckBox")).Checked = true;
                    ((TextBox)Get(f, "LayeredItemcategoriesFileTextBox")).Text = Path.Combine(DataDir, "Categories.txt");
                });
                w.Click("ReverseEngineerFromCodesFilesToolStripMenuItem");
                // A unit is summarised as its code line, status, categories, linked record code
                // and index. A missing link becomes an empty string.
                string Describe(object r) => string.Join("|", CodeLine(w, r), Text(r, "Status"), Text(r, "CategoriesText"), (Get(r, "PriceRecord") is object p ? Text(p, "Code") : ""), Text(r, "PriceRecordIndex"));
                before = w.Records.Select(Describe).ToArray();
                w.File(path);
                w.Click("MenuSaveProjectAs");
                w.Call("EmptyData");
                w.File(path);
                w.Click("MenuOpenProject");
                after = w.Records.Select(Describe).ToArray();
            });
            // Six units come from the base codes file alone, since no wall codes file is given
            // here.
            Assert.Equal(6, before.Length);
            // Comparing the summaries in order also checks that the units keep their order through
            // the save and the reopen.
            Assert.Equal(before, after);
        }

        [Fact]
        public void ADamagedProjectFileIsReportedAndNotLoaded()
        {
            var folder = TempFolder();
            var path = Path.Combine(folder, "Kitchen.acp");
            var truncated = Path.Combine(folder, "Truncated.acp");
            var badIndex = Path.Combine(folder, "BadIndex.acp");
            object[] afterTruncated = null, afterBadIndex = null;
            var window = Run(w =>
            {
                w.File(Path.Combine(DataDir, "Kitchen.csv")).Dialog("PricingFileDetailsForm");
                w.Click("FromLocalPricesFileToolStripMenuItem");
                w.File(path);
                w.Click("MenuSaveProjectAs");
                var text = File.ReadAllText(path);
                // Only the first half of the saved text is kept: a 1,000-character file keeps 500
                // characters, which cuts the XML off partway.
                File.WriteAllText(truncated, text.Substring(0, text.Length / 2));
                // One unit's saved index 4 is changed to 99, past the end of the pricing.
                File.WriteAllText(badIndex, text.Replace("<PriceRecordIndex>4</PriceRecordIndex>", "<PriceRecordIndex>99</PriceRecordIndex>"));
                w.File(truncated);
                w.Click("MenuOpenProject");
                // The failed open leaves the previous five records in place.
                afterTruncated = w.Records;
                w.File(badIndex);
                w.Click("MenuOpenProject");
                afterBadIndex = w.Records;
            });
            // The truncated file leaves the project as it was; the out-of-range pricing index leaves that unit unpriced.
            Assert.Contains(window.Dialogs, d => d.Contains("ERROR: Could not load file " + truncated));
            Assert.Equal(5, afterTruncated.Length);
            Assert.Contains(window.Dialogs, d => d.Contains("ERROR: Price Index [99]") && d.Contains("is out of range"));
            // Only the unit with the index of 99 is left without a price record.
            Assert.Single(afterBadIndex.Where(r => Get(r, "PriceRecord") == null));
        }

        [Fact]
        public void SavingAfterAFailedOpenLeavesTheFileThatFailedAsItWas()
        {
            var folder = TempFolder();
            var damaged = Path.Combine(folder, "Damaged.acp");
            // An opening tag with no content, so loading it must fail.
            File.WriteAllText(damaged, "<ManufacturersCodesProject>");
            Run(w =>
            {
                w.File(Path.Combine(DataDir, "Kitchen.csv")).Dialog("PricingFileDetailsForm");
                w.Click("FromLocalPricesFileToolStripMenuItem");
                w.File(Path.Combine(folder, "Kitchen.acp"));
                w.Click("MenuSaveProjectAs");
                w.File(damaged);
                w.Click("MenuOpenProject");
                // The plain Save after the failed open must not write over the damaged file, as
                // the assert below checks.
                w.Click("MenuSaveProject");
            });
            Assert.Equal("<ManufacturersCodesProject>", File.ReadAllText(damaged));
        }
    }
}
