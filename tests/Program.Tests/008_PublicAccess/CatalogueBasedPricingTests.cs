/*
 * Exercises the catalogue pricing library against a small CSV catalogue written to a temporary
 * folder beside its pricing-type list. The areas covered are loading and problem reports, size
 * parsing from descriptions, unit filtering with its retry modes, pricing with ranges and factors,
 * XML round trips, merging catalogues, and the pricing-factor and item-chooser forms. Load reads
 * the CSV afresh on every call, so a test that rewrites the file or saves edits sees the change on
 * the next Load. ChooserFor registers the catalogue with a manager and builds chooser data whose
 * design sizes and pricing types drive the filters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CatalogueBasedPricing.CatalogueManagement;
using CatalogueBasedPricing.ItemsFromDesign;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.NonJalnetixPricing;
using CatalogueBasedPricing.Pricing;
using CatalogueBasedPricing.PublicAccess;
using CatalogueBasedPricing.UserInterface.CustomControls;
using CatalogueBasedPricing.UserInterface.Forms;
using CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter;
using Xunit;

namespace Program.Tests.CataloguePricing
{
    public class CatalogueBasedPricingTests : IDisposable
    {
        /// <summary>
        /// Five records. B600's description holds a quoted comma, W600 and X1 leave the Oak range
        /// price empty, and X1 has no pricing type, which matters once untyped items are allowed.
        /// </summary>
        const string Csv = @"Code,Description1,PricingType,Width,Depth,Height,Price,Oak
B500,Base unit 500,Base Unit,500,560,720,115.00,145.00
B600,""Base unit 600, one door"",Base Unit,600,560,720,125.00,160.00
W600,Wall unit 600,Wall Unit,600,300,720,95.00,
D600,Door 600,Door,597,18,715,40.00,65.00
X1,Untyped extra,,0,0,0,5.00,
";
        const string PricingTypes = "Base Unit\nWall Unit\nDoor,Door\n";

        readonly string _folder = Path.Combine(Path.GetTempPath(), "pricing-" + Guid.NewGuid().ToString("N"));
        readonly string _csvPath;
        readonly string _typesPath;

        public CatalogueBasedPricingTests()
        {
            Directory.CreateDirectory(_folder);
            _csvPath = Path.Combine(_folder, "Kitchen.csv");
            _typesPath = Path.Combine(_folder, "DefaultPricingTypes.PricingTypes");
            File.WriteAllText(_csvPath, Csv);
            File.WriteAllText(_typesPath, PricingTypes);
        }

        public void Dispose() => Directory.Delete(_folder, true);

        NonJalnetixPricingDataSource Load(List<string> report = null)
        {
            // The report list collects the problems found while reading. The result is null when
            // the file cannot be read as a catalogue, as the header test shows.
            return (NonJalnetixPricingDataSource) NonJalnetixPriceDataCreator.CreateUntitledFromPricingFile(_csvPath, _typesPath, "Maker", "M1", true, true, report ?? new List<string>());
        }

        static GeneralUnitChooserData ChooserFor(NonJalnetixPricingDataSource source, CatalogueManager manager, int width, int depth, int height, params string[] types)
        {
            manager.AddCatalogue(source);
            // Filtering compares against these design sizes, and Wall Unit is always set as the
            // alternative type for the retry search.
            var data = new GeneralUnitChooserData { PriceFilteringDesignData = new PriceFilteringDesignData(width, depth, height) };
            data.NonJalnetixUnitChooserFilterData.NonJalnetixUnitPricingTypes = types.Select(t => new SimplePricingTypeDefinition(t)).ToArray();
            data.NonJalnetixUnitChooserFilterData.AlternativeNonJalnetixUnitPricingTypes = new[] { new SimplePricingTypeDefinition("Wall Unit") };
            return data;
        }

        [Fact]
        public void DescriptionSizesAreParsed()
        {
            // Three numbers joined by x are read as width, depth and height, and the size text is
            // stripped from the description that remains.
            var full = new UsageSmartData("Base unit 600 x 560 x 720mm");
            Assert.Equal(new[] { 600, 560, 720 }, new[] { full.Width, full.Depth, full.Height });
            Assert.Equal("Base unit", full.UsageDescriptionWithoutDimensions);

            // Named sizes fill only their own fields, so the width, which is not given, stays 0.
            var named = new UsageSmartData("Sink unit, depth 600, height 900");
            Assert.Equal(new[] { 0, 600, 900 }, new[] { named.Width, named.Depth, named.Height });
            Assert.Equal("Sink unit", named.UsageDescriptionWithoutDimensions);

            var slashes = new UsageSmartData("Tall unit 600/580/2100");
            Assert.Equal(new[] { 600, 580, 2100 }, new[] { slashes.Width, slashes.Depth, slashes.Height });

            // A leading size is taken as the width.
            var leading = new UsageSmartData("500mm Drawer pack");
            Assert.Equal(500, leading.Width);
            Assert.Equal("Drawer pack", leading.UsageDescriptionWithoutDimensions);

            // Here 600 is read as the width, and the depth comes from the number after the word,
            // even though no space precedes the word.
            var unspaced = new UsageSmartData("600depth 560");
            Assert.Equal(new[] { 600, 560, 0 }, new[] { unspaced.Width, unspaced.Depth, unspaced.Height });
        }

        [Fact]
        public void PricingFactorsEditorSavesTheEditedFile()
        {
            var path = Path.Combine(_folder, "Default.PricingFactors");
            // Writes one factor set so the editor opens with a known first row.
            PricingFactorSet.Save(path, new[] { new PricingFactorSet { Name = "Retail", RetailMultiplier = 1.2 } });
            var launcher = new PricingFactorsEditorLauncher();
            launcher.Init(path);

            var timer = new Timer { Interval = 200 };
            // The tick does nothing until the editor form is open. It then stops the timer so it
            // acts only once, adds a Trade row and presses OK. After that
            // LaunchPricingFactorsEditor returns and the saved file is read back.
            timer.Tick += (sender, args) =>
            {
                var form = Application.OpenForms.OfType<PricingFactorsEditorForm>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                var grid = form.Controls.OfType<DataGridView>().Single();
                Assert.Equal("Retail", grid.Rows[0].Cells[0].Value);
                grid.Rows.Add("Trade", "1.2", "25");
                ((Button) form.Controls.Find("OkButton", true).Single()).PerformClick();
            };
            timer.Start();
            launcher.LaunchPricingFactorsEditor();

            Assert.Equal(path, launcher.LastPricingFactorsFilePath);
            var sets = PricingFactorSet.Load(path);
            Assert.Equal(new[] { "Retail", "Trade" }, sets.Select(s => s.Name));
            // The third grid column of the added row becomes the discount percent.
            Assert.Equal(25, sets[1].DiscountPercent);
        }

        [Fact]
        public void BadPricingFactorIsRefused()
        {
            using (var form = new PricingFactorsEditorForm())
            {
                form.Init(null);
                // A discount of 150 makes GetPricingFactorSets refuse the whole set. It shows a
                // message box, which the timer finds by type name and closes, and then returns
                // null.
                form.Controls.OfType<DataGridView>().Single().Rows.Add("Bad", "1", "150");
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, args) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible && f.GetType().Name == "MessageBoxForm");
                    if (box == null) return;
                    timer.Stop();
                    box.Close();
                };
                timer.Start();
                Assert.Null(form.GetPricingFactorSets());
            }
        }

        [Fact]
        public void CatalogueChoiceAndRecordFiltering()
        {
            var source = Load();
            var manager = new CatalogueManager();
            var chooser = ChooserFor(source, manager, 600, 560, 720, "Base Unit");
            // B600 is the only Base Unit of 600 x 560 x 720, so the first search succeeds in Exact
            // mode, and B500 is left out because of its width.
            chooser.SelectCatalogues(manager);

            Assert.Same(source, chooser.Catalogues.Single());
            Assert.Equal(SearchRetryCriteria.RetryMode.Exact, chooser.SearchRetryCriteria.Mode);
            Assert.Equal(new[] { "B600" }, chooser.GetFilteredNonJalnetixRecords(source).Select(r => r.Code));

            // Allowing untyped items and dropping the design sizes still keeps the type filter.
            // The result is the two base units plus X1, which has no type, while W600 and D600
            // stay excluded.
            chooser.AllowUntypedItems = true;
            chooser.PriceFilteringDesignData = null;
            Assert.Equal(new[] { "B500", "B600", "X1" }, chooser.GetFilteredNonJalnetixRecords(source).Select(r => r.Code));

            // The permit-all chooser returns every one of the five records.
            Assert.Equal(5, new PermitAllUnitChooserData(manager).GetFilteredNonJalnetixRecords(source).Length);

            // A door filter with width 597 matches only D600, whose width is 597.
            // MatchesCatalogueType is false for this catalogue.
            var doors = new GeneralUnitChooserData { SmartKnowledgeFilterData = new SmartKnowledgeFilterData(ComponentType.Door, "", false, false, "", 597, 0, 0) };
            Assert.Equal(new[] { "D600" }, doors.GetFilteredComponentNonJalnetixRecords(source).Select(r => r.Code));
            Assert.False(doors.SmartKnowledgeFilterData.MatchesCatalogueType(source));
        }

        [Fact]
        public void RetryLoosensASearchThatFindsNothing()
        {
            var source = Load();
            var manager = new CatalogueManager();

            // No base unit is 600 deep: the depth and height are let go, the nearest sizes first.
            var chooser = ChooserFor(source, manager, 600, 600, 730, "Base Unit", "Wall Unit");
            chooser.SelectCatalogues(manager);
            // After relaxing, the width is still compared for equality, so B600 and W600, both 600
            // wide, are found.
            Assert.Equal(SearchRetryCriteria.RetryMode.RelaxedSizes, chooser.SearchRetryCriteria.Mode);
            Assert.Equal(new[] { "B600", "W600" }, chooser.GetFilteredNonJalnetixRecords(source).Select(r => r.Code));
            Assert.Equal(PriceFilteringDesignData.VComparisonMode.Equal, chooser.PriceFilteringDesignData.WidthComparisonMode);

            // No base unit at all of that size: the alternative (wall unit) types are searched with the design's sizes.
            chooser = ChooserFor(source, new CatalogueManager(), 600, 300, 720, "Door");
            chooser.SmartKnowledgeFilterData = null;
            chooser.SelectCatalogues(manager);
            // W600 is 600 x 300 x 720, the one wall unit that matches all three design sizes.
            Assert.Equal(SearchRetryCriteria.RetryMode.AlternativeTypes, chooser.SearchRetryCriteria.Mode);
            Assert.Equal(PriceFilteringDesignData.VComparisonMode.Equal, chooser.PriceFilteringDesignData.DepthComparisonMode);
            Assert.Equal(new[] { "W600" }, chooser.GetFilteredNonJalnetixRecords(source).Select(r => r.Code));

            // Nothing anywhere: every mode is tried, and the search ends empty.
            chooser = ChooserFor(source, new CatalogueManager(), 450, 0, 0, "Base Unit");
            // No record is 450 wide, so every retry mode fails, and IncrementMode returning false
            // shows that no mode is left to try.
            chooser.SelectCatalogues(manager);
            Assert.Empty(chooser.Catalogues);
            Assert.False(chooser.SearchRetryCriteria.IncrementMode());
        }

        [Fact]
        public void PricingWithRangesAndFactors()
        {
            var record = Load().GetAllRecords().Single(r => r.Code == "B600");
            // The Oak price of 160.00 is 16000 cents. The factors give 16000 x 1.2 = 19200 retail,
            // and 25% off that is 14400.
            var result = record.GetPriceInCentsIncorporatingSizeAndRange(null, "Oak");
            PricingCalculator.ApplyPricingFactors(result, new PricingFactorSet { RetailMultiplier = 1.2, DiscountPercent = 25 });
            Assert.Equal(BasicPricingCalculationStatus.CalculationOk, result.Status);
            Assert.Equal(19200, result.IndividualRetail);
            Assert.Equal(14400, result.IndividualDiscountedRetail);

            // With no range the base price of 125.00 is used, and null factors leave it at 12500.
            result = record.GetPriceInCentsIncorporatingSizeAndRange(null, null);
            PricingCalculator.ApplyPricingFactors(result, null);
            Assert.Equal(12500, result.IndividualDiscountedRetail);

            // A range with no column in the CSV gives RangeNotPriced, and the status report names
            // the range.
            result = record.GetPriceInCentsIncorporatingSizeAndRange(null, "Walnut");
            Assert.Equal(BasicPricingCalculationStatus.RangeNotPriced, result.Status);
            Assert.Contains("Walnut", result.GetStatusReport(null, null));

            var knowledge = new SmartKnowledgeFilterData();
            // A made-to-measure override for the record replaces the Oak price with its own 33300
            // cents.
            knowledge.AddPricingOverride(new MadeToMeasure(record, 33300));
            Assert.Equal(33300, record.GetPriceInCentsIncorporatingSizeAndRange(knowledge, "Oak").IndividualDiscountedRetail);
        }

        /// <summary>
        /// A minimal override that ties a fixed price in cents to one record.
        /// </summary>
        class MadeToMeasure : IMadeToMeasurePriceOverride
        {
            public MadeToMeasure(INonJalnetixPriceDataRecord record, long price) { Record = record; PriceInCents = price; }
            public INonJalnetixPriceDataRecord Record { get; }
            public long PriceInCents { get; }
        }

        [Fact]
        public void XmlRoundTripKeepsEveryField()
        {
            var report = new List<string>();
            var source = Load(report);
            Assert.Empty(report);
            // A title and a Btype are set so the round trip carries values the CSV does not
            // supply.
            source.SetPricingDatabaseTitleIfEmpty("Kitchen");
            var b600 = source.GetAllRecords()[1];
            b600.Btype = "B1";
            // The quoted comma in the CSV is kept inside the description.
            Assert.Equal("Base unit 600, one door", b600.Description1);

            var document = new XmlDocument();
            // The navigator's AppendChild writer puts the XML straight into the document. It must
            // be disposed before the document is read, which the using block does.
            using (var writer = document.CreateNavigator().AppendChild())
                source.WriteOutXml(writer);
            // The data is read back from the PricingData element with the same pricing-type file.
            var copy = (NonJalnetixPricingDataSource) NonJalnetixPriceDataCreator.CreateFromXmlNode(document.SelectSingleNode("PricingData"), _typesPath, report);

            Assert.Equal("Kitchen", copy.Title);
            Assert.Equal("Maker", copy.Manufacturer);
            Assert.Equal(source.GetRanges(), copy.GetRanges());
            // Joins every compared field, all range prices included, so one string comparison per
            // record covers them all.
            string Fields(NonJalnetixPriceDataRecord r) => string.Join("|", r.Code, r.Description1, r.PricingType, r.Btype, r.Width, r.Depth, r.Height, r.PriceInCents, string.Join(";", r.RangePrices));
            Assert.Equal(source.GetAllRecords().Select(Fields), copy.GetAllRecords().Select(Fields));
            // The index found for a record of the copy is its position in AllRecords.
            Assert.Equal(1, copy.GetRecordIndex(copy.AllRecords[1]));
        }

        [Fact]
        public void PricingFileProblemsAreReported()
        {
            // One row with an unknown pricing type, a non-numeric width and a malformed price. The
            // record is still loaded, and each problem is reported with the offending value in
            // quotes.
            File.WriteAllText(_csvPath, "Code,PricingType,Width,Price\nA1,Cornice,wide,12.5x\n");
            var report = new List<string>();
            var source = Load(report);
            Assert.Single(source.AllRecords);
            Assert.Contains(report, line => line.Contains("Cornice"));
            Assert.Contains(report, line => line.Contains("\"wide\""));
            Assert.Contains(report, line => line.Contains("\"12.5x\""));

            // A header without a Code column makes the load fail with null and a report line
            // naming Code.
            File.WriteAllText(_csvPath, "A1,B2\n");
            report.Clear();
            Assert.Null(Load(report));
            Assert.Contains(report, line => line.Contains("Code"));
        }

        [Fact]
        public void UpdatingFromAnotherCatalogue()
        {
            var project = Load();
            var update = NonJalnetixPriceDataCreator.CreateDefault("Update");
            // B600 already exists in the project and N1 is new. The code of a single space counts
            // as blank for RemoveBlanks.
            var changed = (NonJalnetixPriceDataRecord) update.AddPlaceHolderRecord("B600", "New description");
            changed.PriceInCents = 999;
            update.AddPlaceHolderRecord("N1", "New unit");
            update.AddPlaceHolderRecord(" ", "blank");

            // Adding leaves existing codes untouched: of the three records, only N1 and the blank
            // one are added, so 5 + 2 = 7 and B600 keeps its description.
            project.AddNewRecords(update.AllRecords);
            Assert.Equal("Base unit 600, one door", project.GetAllRecords()[1].Description1);
            Assert.Equal(7, project.AllRecords.Length);

            // Overwriting field by field updates B600's description and price in place without
            // adding records, so the count stays at 7.
            project.OverwriteRecordsFieldByField(update.AllRecords);
            Assert.Equal("New description", project.GetAllRecords()[1].Description1);
            Assert.Equal(999, project.GetAllRecords()[1].PriceInCents);
            Assert.Equal(7, project.AllRecords.Length);

            // Only the blank-coded record goes, leaving 6.
            project.RemoveBlanks();
            Assert.Equal(6, project.AllRecords.Length);
        }

        [Fact]
        public void CodeSubstitutionGivesTheRecordsCode()
        {
            var source = Load();
            var record = source.GetAllRecords()[0];
            // The record's own code comes back, not the OTHER passed in.
            Assert.Equal("B500", source.GetRecordCode(record, "OTHER"));
            // A catalogue accepts the default range name and stays unlocked, while anything that
            // is not a catalogue is refused with false.
            Assert.True(new CatalogueManager().AssignDefaultRangeNameToNonJalnetixPricingDataSource(source, "Oak"));
            Assert.Equal("Oak", source.CodeProcessor.RangeName);
            Assert.False(source.CodeProcessor.Locked);
            Assert.False(new CatalogueManager().AssignDefaultRangeNameToNonJalnetixPricingDataSource("not a catalogue", "Oak"));
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null and the
        /// call throw.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T) owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        [Fact]
        public void CatalogueItemChooserListsFiltersEditsAndSaves()
        {
            var source = Load();
            using (var form = new Form())
            {
                var chooser = new NonJalnetixCatalogueItemChooserControl { Dock = DockStyle.Fill };
                form.Controls.Add(chooser);
                // The Oak range with a retail multiplier of 2 makes B600's Oak price of 160.00
                // show as 320.00 in the Price column, formatted as currency in the current
                // culture.
                chooser.Init(source, source.GetAllRecords(), "Oak", new PricingFactorSet { RetailMultiplier = 2 }, true);
                form.Show();
                // Processes pending messages so the shown form and its grid are ready before being
                // read.
                Application.DoEvents();

                var grid = Field<DataGridView>(chooser, "CatalogueItemsDataGridView");
                Assert.Equal(5, grid.Rows.Count);
                var b600Row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string) r.Cells["Code"].Value == "B600");
                Assert.Equal((320.0).ToString("C2"), b600Row.Cells["Price"].Value);

                // The lower-case pattern b+6 selects B600 alone, and the description filter wall
                // selects W600 alone, so both searches ignore case.
                chooser.SetSearchFilter(NonJalnetixCatalogueItemChooserControl.FilterType.Code, "b+6");
                Assert.Equal(new[] { "B600" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string) r.Cells["Code"].Value));
                chooser.SetSearchFilter(NonJalnetixCatalogueItemChooserControl.FilterType.Description, "wall");
                Assert.Equal(new[] { "W600" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string) r.Cells["Code"].Value));

                // Edit the selected record and apply: the record changes and its catalogue file is saved.
                grid.Rows[0].Selected = true;
                // The only row left after filtering is W600, and handling its selection puts it
                // into the record editor.
                Application.DoEvents();
                var editor = Field<NonJalnetixPricingRecordControl>(chooser, "NonJalnetixPricingRecordControl");
                Assert.True(editor.Editable);
                editor.Controls.Find("Description1TextBox", true).Single().Text = "Wall unit 600 glazed";
                Assert.True(Field<Button>(chooser, "ApplyButton").Enabled);
                // The click handler is private, so it is invoked by reflection with a null sender.
                chooser.GetType().GetMethod("ApplyButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chooser, new object[] { null, EventArgs.Empty });

                var w600 = source.GetAllRecords().Single(r => r.Code == "W600");
                Assert.Equal("Wall unit 600 glazed", w600.Description1);
                Assert.Contains(w600, chooser.EditedDataRecords);
                // Applying also writes the change back to the catalogue's CSV file.
                Assert.Contains("Wall unit 600 glazed", File.ReadAllText(_csvPath));
                // Reloading from the saved file shows that W600's price of 95.00, or 9500 cents,
                // survived the save.
                Assert.Equal(9500, Load().GetAllRecords().Single(r => r.Code == "W600").PriceInCents);
            }
        }
    }
}
