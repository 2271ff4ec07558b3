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
                w.Dialog("ReverseEngineerFilesSelectionForm", f =>
                {
                    ((TextBox)Get(f, "BaseUnitCodesFileTextBox")).Text = Path.Combine(DataDir, "Kitchen.BuCode");
                    ((TextBox)Get(f, "WallUnitCodesFileTextBox")).Text = Path.Combine(DataDir, "Kitchen.WuCode");
                    ((TextBox)Get(f, "PricingFileTextBox")).Text = Prices;
                    ((TextBox)Get(f, "ManufacturerNameTextBox")).Text = "Kitchens Ltd";
                    ((TextBox)Get(f, "ManufacturerIdTextBox")).Text = "KL";
                    ((CheckBox)Get(f, "PricesAreDecimalsCheckBox")).Checked = true;
                    ((TextBox)Get(f, "AppliancesFilePathTextBox")).Text = Path.Combine(DataDir, "Neff.app");
                    ((TextBox)Get(f, "AppliancePricingFilePathTextBox")).Text = Path.Combine(DataDir, "NeffPrices.csv");
                    ((CheckBox)Get(f, "AppliancePricesAreDecimalsCheckBox")).Checked = true;
                    ((TextBox)Get(f, "LayeredItemcategoriesFileTextBox")).Text = Path.Combine(DataDir, "Categories.txt");
                });
                w.Click("ReverseEngineerFromCodesFilesToolStripMenuItem");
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
    }
}
