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
        private static readonly string Prices = Path.Combine(DataDir, "Kitchen.csv");

        private static string Data(string name) => Path.Combine(DataDir, name);

        private static object Record(object[] records, string code) => records.Single(r => Text(r, "Code") == code);

        /// <summary>Ticks every item of the list dialog (its initial choice aside) and closes it with OK.</summary>
        private static Action<Form> TickAll => f =>
        {
            var list = (CheckedListBox)Get(f, "_checkedListBox");
            for (var i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, true);
        };

        /// <summary>File, New, By Reverse Engineering: the answers that load the codes files, prices, appliances and categories.</summary>
        private static void NewFromCodes(WelsaRixWindow window)
        {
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
            window.Click("ReverseEngineerFromCodesFilesToolStripMenuItem");
        }

        /// <summary>File, New, From Local Prices File: the answers that load Kitchen.csv (its details: decimal prices).</summary>
        private static void NewFromPrices(WelsaRixWindow window)
        {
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
            Assert.Equal(new[] { "B1000", "B500", "DR500", "W1000", "W500" }, records.Select(r => Text(r, "Code")).OrderBy(c => c).ToArray());
            var b500 = records.Single(r => Text(r, "Code") == "B500");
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
                Assert.Equal(2, ((Array)Get(w.Get("_appliancePricingDataSource"), "AllRecords")).Length);
            });
            string Status(string code) => Text(records.Single(r => Text(r, "Code") == code), "Status");
            // Codes lines become units linked to their price records; a commented-out line is discontinued, an unpriced one pending.
            Assert.Equal("Active", Status("B500"));
            Assert.Equal("Discontinued", Status("DR500"));
            Assert.Equal("Pending", Status("SK1000"));
            Assert.Equal("W500", Text(Get(records.Single(r => Text(r, "Code") == "W500"), "PriceRecord"), "Code"));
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
                w.File(path);
                w.Click("MenuSaveProjectAs");
                Assert.True(File.Exists(path));
                Assert.False((bool)w.Get("_dataIsDirty"));
                Set(w.Records.First(), "Title", "Renamed unit");
                w.Click("MenuSaveProject");
                w.Call("EmptyData");
                w.File(path);
                w.Click("MenuOpenProject");
                reopened = w.Records;
            });
            Assert.Contains(reopened, r => Text(r, "Title") == "Renamed unit");
            Assert.Equal(5, reopened.Length);
            Assert.Equal(11500L, Get(Get(reopened.Single(r => Text(r, "Code") == "B500"), "PriceRecord"), "PriceInCents"));
        }

        [Fact]
        public void AutoBackupStoresTheProjectAndARestartRecoversIt()
        {
            var settings = WelsaRixWindow.Settings;
            string backup = null;
            Run(w =>
            {
                NewFromPrices(w);
                backup = (string)Get(settings, "AutoBackupFileName");
                Call(w.Get("_autoBackupManager"), "AutoSave", null, null);
                Assert.True((bool)Get(settings, "AutoBackupActive"));
                // What a run that did not shut down leaves behind: the backup and the setting that says it is there.
                File.Copy(backup, backup + ".kept", true);
            });
            File.Move(backup + ".kept", backup);
            Set(settings, "AutoBackupActive", true);
            Set(settings, "AutoBackupFileName", backup);
            object[] recovered = null;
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
                ttypes = ((Array)w.Get("_baseUnitDefinitions")).Cast<object>().Select(d => Text(d, "Ttype")).ToArray();
            });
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
                addedB500Price = (long)Get(Get(Record(added, "B500"), "PriceRecord"), "PriceInCents");
                w.Message(DialogResult.No).File(Data("KitchenUpdate.csv")).Message(DialogResult.Yes);
                w.Click("MenuUpdateProject");
                updated = w.Records;
            });
            Assert.Equal(6, added.Length);
            Assert.Equal("1020", Text(Record(added, "OV600"), "Ttype"));
            Assert.Equal(11500L, addedB500Price);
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
                Assert.Equal(Data("Neff.app"), w.Get("_catalogueAppliancesFilePath"));
                Assert.Contains("Dishwasher", (string)w.Get("_catalogueAppliancesFileContent"));
                var prices = ((Array)Get(w.Get("_appliancePricingDataSource"), "AllRecords")).Cast<object>();
                Assert.Equal(62900L, Get(prices.Single(r => Text(r, "Code") == "S153HAX02G"), "PriceInCents"));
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
                w.Click("MenuProduceCodesFiles");
            });
            Assert.Contains(window.Dialogs, d => d.Contains("Catalogue files have been written."));
            var bundle = Path.Combine(folder, "Kitchen 2026");
            // Active units only, sorted by ttype: the discontinued drawer unit and the pending (unpriced) sink unit are left out.
            Assert.Equal(new[] { "B500", "B1000" }, File.ReadAllLines(Path.Combine(bundle, "BaseUnits.BuCode")).Select(l => l.Split(',')[0]).ToArray());
            Assert.StartsWith("W500,2000,title=\"Wall unit 500\", wid=500, dep=300", File.ReadAllLines(Path.Combine(bundle, "WallUnits.WuCode"))[0]);
            Assert.Contains("<Code>DR500</Code>", File.ReadAllText(Path.Combine(bundle, "Kitchen 2026.Prices")));
            Assert.Equal(File.ReadAllText(Data("Kitchen.ini")), File.ReadAllText(Path.Combine(bundle, "Kitchen 2026.ini")));
            Assert.Equal(File.ReadAllText(Data("Doors.cod")), File.ReadAllText(Path.Combine(bundle, "Kitchen 2026 Doors.cod")));
            Assert.Contains("Dishwasher", File.ReadAllText(Path.Combine(bundle, "Neff.app")));
            Assert.Contains("<Code>B1ACE4HN0B</Code>", File.ReadAllText(Path.Combine(bundle, "Neff.Prices")));
            Assert.Contains("Doors=B500,B1000", File.ReadAllLines(Path.Combine(bundle, "Kitchen 2026 LayeredItemCategories.txt")));
            var catalogue = System.Xml.Linq.XDocument.Load(Path.Combine(folder, "Kitchen 2026.Catalogue")).Root;
            Assert.Equal("KL-KITCHEN", (string)catalogue.Attribute("ID"));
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
                filters.LoadXml("<Filters><Filter><Active>true</Active><Field>Code</Field><Criterion>starts with</Criterion><Data>W</Data><CaseSensitive>false</CaseSensitive></Filter></Filters>");
                Call(w.Get("_gridControl"), "BuildFiltersFromXml", filters.DocumentElement);
                w.Dialog("CatalogueBundleConfigurationForm", Bundle(folder, 0));
                w.Click("MenuFileProduceCodesFilesFromCurrentlyFilteredRecords");
            });
            var bundle = Path.Combine(folder, "Kitchen 2026");
            Assert.Empty(File.ReadAllLines(Path.Combine(bundle, "BaseUnits.BuCode")));
            Assert.Equal(new[] { "W500", "W1000" }, File.ReadAllLines(Path.Combine(bundle, "WallUnits.WuCode")).Select(l => l.Split(',')[0]).ToArray());
        }

        [Fact]
        public void ProduceTheSpreadsheetFromItsTemplate()
        {
            var csv = Path.Combine(TempFolder(), "Kitchen.csv");
            Run(w =>
            {
                NewFromPrices(w);
                w.File(Data("Spreadsheet.txt")).File(csv);
                w.Click("MenuProduceSpreadsheet");
            });
            var lines = File.ReadAllLines(csv);
            Assert.Equal("Code,Title,Price,Layer,Room,Note", lines[0]);
            Assert.Contains("\"W500\",\"Wall unit 500\",\"8500\",\"3\",\"kitchen\",catalogue", lines);
        }

        [Fact]
        public void RetroFitThePricePropertyToACodesFile()
        {
            var codes = Path.Combine(TempFolder(), "Kitchen.WuCode");
            File.Copy(Data("Kitchen.WuCode"), codes);
            object[] records = null;
            Run(w =>
            {
                NewFromPrices(w);
                records = w.Records;
                w.Dialog("RetroFitPricePropertyForm", f => ((TextBox)Get(f, "_codesFileTextBox")).Text = codes);
                w.Click("MenuRetroFitPricePropertiesToCodesFile");
            });
            var index = Array.IndexOf(records, Record(records, "W1000")) + 1;
            Assert.Equal("W1000,2001,title=\"Wall unit 1000\", wid=1000, dep=300,price :1 " + index, File.ReadAllLines(codes)[1]);
        }

        [Fact]
        public void RetroFitLayeredItemCategories()
        {
            object[] records = null;
            Run(w =>
            {
                NewFromPrices(w);
                w.File(Data("Categories.txt"));
                w.Click("MenuRetroFitLayeredItemCategories");
                records = w.Records;
            });
            Assert.Equal("Drawers", Text(Record(records, "DR500"), "CategoriesText"));
            Assert.Equal("Wall Cupboards", Text(Record(records, "W1000"), "CategoriesText"));
        }

        [Fact]
        public void EditPricingInTheCatalogueChooserAndTheEditComesBack()
        {
            object[] records = null;
            Run(w =>
            {
                NewFromPrices(w);
                w.Answer(f => f.Text.StartsWith("Catalogue"), f =>
                {
                    var control = WelsaRixWindow.Find(f, "NonJalnetixPricingRecordControl");
                    var boxes = (System.Collections.IDictionary)Get(control, "_fieldBoxes");
                    ((TextBox)boxes["Description1"]).Text = "Edited " + ((TextBox)boxes["Description1"]).Text;
                    f.DialogResult = DialogResult.OK;
                }).Message(DialogResult.Yes);
                w.Click("MenuEditPricing");
                records = w.Records;
            });
            var edited = records.Where(r => Text(Get(r, "PriceRecord"), "Description1").StartsWith("Edited ")).ToArray();
            Assert.Single(edited);
            Assert.Equal("Matched exactly", Text(edited[0], "PriceRecordMatchingInformation"));
        }

        [Fact]
        public void PricingRepairs()
        {
            var project = Path.Combine(TempFolder(), "Kitchen.acp");
            Run(w =>
            {
                // Unpriced units get place-holder pricing records.
                NewFromCodes(w);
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
                w.Dialog("SelectItemsFromListForm");
                w.Click("MenuCopyUnitTitlesToPricingDescriptions");
                Assert.Equal("Base 500 one door", Text(Get(b500, "PriceRecord"), "Description1"));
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
                w.Answer(f => f.Text == "Smart Server Catalogues", f =>
                {
                    var list = (ListBox)f.Controls.OfType<ListBox>().Single();
                    list.SelectedItem = list.Items.Cast<object>().Single(i => i.ToString() == "Kitchen Carcases (Demo Kitchens)");
                    f.DialogResult = DialogResult.OK;
                });
                w.Click("FromSmartServerToolStripMenuItem");
                records = w.Records;
                pricing = Get(w.Get("_codesDatabase"), "PricingDataSource");
            });
            Assert.Equal("Kitchen Carcases", Text(pricing, "Title"));
            Assert.Equal(new[] { "B600", "B800", "LEG", "W600" }, records.Select(r => Text(r, "Code")).OrderBy(c => c).ToArray());
            var b600 = Get(records.Single(r => Text(r, "Code") == "B600"), "PriceRecord");
            Assert.Equal(11250L, Get(b600, "PriceInCents"));
            Assert.Equal(new[] { "Premium", "Standard" }, ((System.Collections.IDictionary)Get(b600, "RangePrices")).Keys.Cast<string>().OrderBy(k => k).ToArray());
        }
    }
}
