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
    }
}
