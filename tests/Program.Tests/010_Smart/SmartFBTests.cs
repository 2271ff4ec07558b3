/*
 * Exercises SmartFB against a shared test database supplied by the SmartDatabase collection
 * fixture, using the showroom id SmartDatabase.BID. Most tests create a fresh order with CreateJob
 * and run one CAD transfer or pricing call on it. They then read the resulting OGOODS lines,
 * STYLEBLOCKS rows and ORDERS row back through QueryOpen1 and compare single columns. Pars builds
 * parameter tables from alternating keys and values. Some tests insert rows into shared tables or
 * write edited copies of the sample files to the temp folder.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Smart;
using Xunit;

namespace Program.Tests.Smart
{
    /// <summary>
    /// Classes in the SmartDatabase collection share one fixture instance, and xUnit does not run
    /// their tests in parallel with each other.
    /// </summary>
    [Collection("SmartDatabase")]
    public class SmartFBTests
    {
        const string BID = SmartDatabase.BID;
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// SmartFB.
        /// </summary>
        readonly SmartFB sm = new SmartFB();

        /// <summary>
        /// The fixture is only requested so that it exists for the collection; the instance is not
        /// kept.
        /// </summary>
        public SmartFBTests(SmartDatabase db) { }

        static string Sample(string name) => Path.Combine(SmartDatabase.DataDir, name);

        /// <summary>
        /// A random 32-hex CAD id makes CreateJob create a new order rather than return an earlier
        /// one, which a repeated id does, as the first test shows.
        /// </summary>
        int NewOrder() => sm.CreateJob(BID, "tok", 1, 1, Guid.NewGuid().ToString("N"), "1", "0");

        /// <summary>
        /// Sorting by WHAT, POS and ID keeps row order stable for tests that compare whole code
        /// sequences.
        /// </summary>
        DataTable Lines(int order) => sm.QueryOpen1(1, BID, "SELECT * FROM OGOODS WHERE ORDERNO=" + order + " ORDER BY WHAT,POS,ID");

        DataTable Blocks(int order) => sm.QueryOpen1(1, BID, "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + order + " ORDER BY BLOCKID,ID");

        DataRow Order(int order) => sm.QueryOpen1(1, BID, "SELECT * FROM ORDERS WHERE ORDERNO=" + order).Rows[0];

        /// <summary>
        /// Single throws when the code is absent or repeated, so every lookup also asserts that the
        /// order holds exactly one line with that code.
        /// </summary>
        static DataRow Line(DataTable lines, string code) => lines.Select("CODE='" + code + "'").Single();

        static Hashtable Pars(params object[] kv)
        {
            var h = new Hashtable();
            // Even-index arguments are keys and each following argument is its value. For example,
            // Pars("CODES", "1", "PRICES", "1") gives two entries, and a repeated key keeps its
            // last value.
            for (int i = 0; i < kv.Length; i += 2) h[kv[i]] = kv[i + 1];
            return h;
        }

        // --- orders ---

        [Fact]
        public void CreateJob_creates_an_order_from_the_product_and_finds_it_again_by_its_CAD_id()
        {
            string cad = Guid.NewGuid().ToString("N");
            // The product argument "2" selects the order's product, and the name, salesman, branch
            // and VAT rates are filled in from it.
            int order = sm.CreateJob(BID, "tok", 1, 1, cad, "2", "0");
            DataRow o = Order(order);
            Assert.Equal("Bathroom", o["PRODUCT_NAME"]);
            Assert.Equal(1, o["SECTMAN1"]);
            Assert.Equal("Sam Seller", o["SALESMAN_NAME"]);
            Assert.Equal("North Branch", o["OBRANCH_NAME"]);
            Assert.Equal(20.0, o["VAT1"]);
            Assert.Equal(0.0, o["VAT9"]);
            // Repeating the same CAD id returns the existing order number; an empty id produced a
            // different order.
            Assert.Equal(order, sm.CreateJob(BID, "tok", 1, 1, cad, "2", "0"));
            Assert.NotEqual(order, sm.CreateJob(BID, "tok", 1, 1, "", "1", "0"));
        }

        // --- CAD transfers ---

        [Fact]
        public void KPSXmlTransfer_writes_lines_style_blocks_and_customer()
        {
            int order = NewOrder();
            // Transfers are expected to return 0. CODES=1 in the parameter table is passed to each
            // CAD transfer that writes coded lines.
            Assert.Equal(0, sm.KPSXmlTransfer(BID, "tok", 1, Sample("kps.xml"), 0, order, 1, Pars("CODES", "1")));
            DataTable lines = Lines(order);
            Assert.Equal(4, lines.Rows.Count);
            DataRow b = Line(lines, "B600");
            Assert.Equal("Y", b["LEFT"]);
            Assert.Equal("600 base unit, height:720, depth:560", b["NAME1"]);
            DataRow door = Line(lines, "DR715");
            // The door is written as a child line of type 10, with a name built from its size.
            Assert.Equal("Y", door["ISCHILD"]);
            Assert.Equal(10, door["TYPEI"]);
            Assert.Equal("715x497 door", door["NAME1"]);
            // The sink and the worktop land in other sections (WHAT 2 and 6), and the sink has its
            // own supplier.
            Assert.Equal(2, Line(lines, "SINK1")["WHAT"]);
            Assert.Equal(4, Line(lines, "SINK1")["SUPP"]);
            DataRow wt = Line(lines, "WT30");
            Assert.Equal(6, wt["WHAT"]);
            Assert.Equal("T0", wt["TAXCODE"]);
            // A worktop quantity can be fractional, here 2.5.
            Assert.Equal(2.5, wt["QTY"]);
            // Two style blocks are written, with property names 001 and 200, in BLOCKID then ID
            // order.
            Assert.Equal(new[] { "001", "200" }, Blocks(order).Rows.Cast<DataRow>().Select(r => r["SSHORTPROPERTYNAME"].ToString()).ToArray());
            DataRow o = Order(order);
            Assert.Equal("Smith", o["CUSTREFERENCE"]);
            Assert.Equal("OAK Oak Shaker", o["PRDRANGE"]);
            Assert.Equal("LS1 1AA", o["ADDRESS5"]);
        }

        [Fact]
        public void KPSXmlTransfer_again_keeps_unchanged_lines_and_drops_lines_no_longer_in_the_export()
        {
            int order = NewOrder();
            // First import, so the second import below can be compared against an existing set of
            // lines.
            sm.KPSXmlTransfer(BID, "tok", 1, Sample("kps.xml"), 0, order, 1, Pars("CODES", "1"));
            int kept = (int)Line(Lines(order), "B600")["ID"];
            string changed = Path.Combine(Path.GetTempPath(), "kps-changed.xml");
            string xml = File.ReadAllText(Sample("kps.xml"));
            // Cuts out the item with order-position 3, from its <item> to the end of the matching
            // </item>; the + 7 is the length of "</item>".
            int cut = xml.IndexOf("<item><order-info><order-position>3<");
            File.WriteAllText(changed, xml.Substring(0, cut) + xml.Substring(xml.IndexOf("</item>", cut) + 7));
            sm.KPSXmlTransfer(BID, "tok", 1, changed, 0, order, 1, Pars("CODES", "1"));
            DataTable lines = Lines(order);
            Assert.Equal(3, lines.Rows.Count);
            // B600 keeps its row ID, so an unchanged line is kept rather than deleted and
            // reinserted, while WT30, the removed item, is dropped.
            Assert.Equal(kept, Line(lines, "B600")["ID"]);
            Assert.Empty(lines.Select("CODE='WT30'"));
        }

        [Fact]
        public void KPSJSonTransfer_writes_priced_lines_style_blocks_and_customer()
        {
            int order = NewOrder();
            // PRICES=1 also writes cost, quote and VAT. The VATP of 30 is 20% of the quote of 150.
            Assert.Equal(0, sm.KPSJSonTransfer(BID, "tok", 1, Sample("kps.json"), 0, order, 1, Pars("CODES", "1", "PRICES", "1")));
            DataTable lines = Lines(order);
            Assert.Equal(2, lines.Rows.Count);
            DataRow b = Line(lines, "B600");
            Assert.Equal(100.0, b["COST"]);
            Assert.Equal(150.0, b["QUOTE"]);
            Assert.Equal(30.0, b["VATP"]);
            Assert.Equal("Left", b["FTPROP1"]);
            // The oven goes to section WHAT 3.
            Assert.Equal(3, Line(lines, "OV60")["WHAT"]);
            Assert.Equal(2, Blocks(order).Rows.Count);
            DataRow o = Order(order);
            Assert.Equal("Brown", o["CUSTREFERENCE"]);
            Assert.Equal("Oak Shaker", o["PRDRANGE"]);
        }

        [Fact]
        public void FusionXmlTransfer_writes_lines_style_blocks_and_customer()
        {
            int order = NewOrder();
            Assert.Equal(0, sm.FusionXmlTransfer(BID, "tok", 1, Sample("fusion.xml"), 0, order, 1, Pars("CODES", "1", "PRICES", "1")));
            DataTable lines = Lines(order);
            Assert.Equal(3, lines.Rows.Count);
            DataRow w = Line(lines, "W600");
            Assert.Equal(80.0, w["COST"]);
            Assert.Equal(120.0, w["QUOTE"]);
            Assert.Equal("Y", w["RIGHT"]);
            DataRow door = Line(lines, "DR715");
            Assert.Equal("Y", door["ISCHILD"]);
            // The door sits at POS 1 under its unit and the filler at POS 3, so positions follow
            // the export's order with the child included.
            Assert.Equal(1, door["POS"]);
            Assert.Equal("715x597 door", door["NAME1"]);
            Assert.Equal(3, Line(lines, "FILL")["POS"]);
            DataTable blocks = Blocks(order);
            Assert.Equal(2, blocks.Rows.Count);
            Assert.Equal("Oak Shaker", blocks.Rows[0]["SWIDENAME"]);
            DataRow o = Order(order);
            Assert.Equal("Green", o["CUSTREFERENCE"]);
            Assert.Equal("3 Park Road, Edgbaston", o["ADDRESS1"]);
        }

        [Fact]
        public void Xml_transfers_of_a_door_with_decimal_sizes_write_every_line()
        {
            string fusion = Path.Combine(Path.GetTempPath(), "fusion-decimal.xml");
            // Only the door width becomes 597.5. The door must still be written as type 10 and no
            // line may be lost.
            File.WriteAllText(fusion, File.ReadAllText(Sample("fusion.xml")).Replace("<Width>597</Width>", "<Width>597.5</Width>"));
            int order = NewOrder();
            sm.FusionXmlTransfer(BID, "tok", 1, fusion, 0, order, 1, Pars("CODES", "1", "PRICES", "1"));
            Assert.Equal(10, Line(Lines(order), "DR715")["TYPEI"]);
            Assert.Equal(3, Lines(order).Rows.Count);
            string kps = Path.Combine(Path.GetTempPath(), "kps-decimal.xml");
            // The same check for the KPS XML, where a 497.5 door width must still yield four
            // lines.
            File.WriteAllText(kps, File.ReadAllText(Sample("kps.xml")).Replace("<width>497</width>", "<width>497.5</width>"));
            order = NewOrder();
            sm.KPSXmlTransfer(BID, "tok", 1, kps, 0, order, 1, Pars("CODES", "1"));
            Assert.Equal(10, Line(Lines(order), "DR715")["TYPEI"]);
            Assert.Equal(4, Lines(order).Rows.Count);
        }

        [Fact]
        public void ArticadXmlTransfer_writes_units_doors_worktops_trims_handles_and_style_blocks()
        {
            int order = NewOrder();
            Assert.Equal(0, sm.ArticadXmlTransfer(BID, "tok", 1, Sample("articad.xml"), 0, order, 1, Pars("CODES", "1")));
            DataTable lines = Lines(order);
            Assert.Equal("Soft close", Line(lines, "B600")["MANNOTES"]);
            // Here the door's code is its size text, 715x497.
            DataRow door = Line(lines, "715x497");
            Assert.Equal("715x497 door", door["NAME1"]);
            Assert.Equal("Y", door["LEFT"]);
            Assert.Equal(3, Line(lines, "HOB1")["WHAT"]);
            // Worktop, plinth and handle quantities come from the export, so lengths such as 2.4
            // and 1.8 stay fractional.
            Assert.Equal(2.4, Line(lines, "WORKTOP")["QTY"]);
            Assert.Equal(1.8, Line(lines, "Plinth")["QTY"]);
            Assert.Equal(1.0, Line(lines, "HANDLE")["QTY"]);
            DataTable blocks = Blocks(order);
            Assert.Equal(2, blocks.Rows.Count);
            Assert.Equal("Oak", blocks.Rows[0]["SPICTURENAME"]);
            Assert.Equal("White", Order(order)["CUSTREFERENCE"]);
            Assert.Equal("07999 111", Order(order)["SMOBILE"]);
        }

        [Fact]
        public void WinnerTransfer_writes_lines_fills_gaps_and_adds_a_style_block_per_differing_item()
        {
            int order = NewOrder();
            // The DUMMY line fills a gap between B600 and W600 in POS order.
            Assert.Equal(0, sm.WinnerTransfer(BID, "tok", 1, Sample("winner.txt"), 2, order, 1, Pars("CODES", "1")));
            DataTable lines = Lines(order);
            Assert.Equal(new[] { "B600", "DUMMY", "W600" }, lines.Rows.Cast<DataRow>().Select(r => r["CODE"].ToString()).ToArray());
            Assert.Equal("Soft close", Line(lines, "B600")["MANNOTES"]);
            // B600 uses the order-wide style block 0. W600's style differs, so it gets block 11,
            // whose 200 property is WHT where block 0 has OAK.
            Assert.Equal(0, Line(lines, "B600")["STYLEBLOCKID"]);
            Assert.Equal(11, Line(lines, "W600")["STYLEBLOCKID"]);
            Assert.Equal("Y", Line(lines, "W600")["RIGHT"]);
            DataTable blocks = Blocks(order);
            Assert.Equal("OAK", blocks.Select("BLOCKID=0 AND SSHORTPROPERTYNAME='200'").Single()["SSHORTNAME"]);
            Assert.Equal("WHT", blocks.Select("BLOCKID=11 AND SSHORTPROPERTYNAME='200'").Single()["SSHORTNAME"]);
            // The transfer also sets the order's first section price group, SECTPGQ1, to 1.
            Assert.Equal(1, Order(order)["SECTPGQ1"]);
        }

        [Fact]
        public void WinnerTransfer_without_codes_links_the_lines_to_their_style_blocks()
        {
            int order = NewOrder();
            Assert.Equal(0, sm.WinnerTransfer(BID, "tok", 1, Sample("winner.txt"), 2, order, 1, Pars()));
            // Without CODES the lines are still linked to their blocks: the DUMMY filler takes
            // block 0 like B600, and W600 takes block 11.
            Assert.Equal(new object[] { 0, 0, 11 }, Lines(order).Rows.Cast<DataRow>().Select(r => r["STYLEBLOCKID"]).ToArray());
        }

        [Fact]
        public void WinnerTransfer_writes_a_last_item_that_has_no_style_records()
        {
            int order = NewOrder();
            string file = Path.Combine(Path.GetTempPath(), "winner-nostyle.txt");
            var lines = File.ReadAllLines(Sample("winner.txt")).ToList();
            // Removes three lines that end one line before the file's end, so the last line stays.
            // With 10 lines it deletes indices 6 to 8 and keeps index 9.
            lines.RemoveRange(lines.Count - 4, 3);
            File.WriteAllLines(file, lines);
            Assert.Equal(0, sm.WinnerTransfer(BID, "tok", 1, file, 2, order, 1, Pars("CODES", "1")));
            Assert.Equal(new[] { "B600", "DUMMY", "W600" }, Lines(order).Rows.Cast<DataRow>().Select(r => r["CODE"].ToString()).ToArray());
        }

        [Fact]
        public void WinnerTransfer_of_a_file_without_a_range_record_writes_its_lines_with_no_range()
        {
            int order = NewOrder();
            string bad = Path.Combine(Path.GetTempPath(), "winner-bad.txt");
            // Drops every record beginning "424;", the range record named in the test, and the
            // transfer must still write all three lines.
            File.WriteAllLines(bad, File.ReadAllLines(Sample("winner.txt")).Where(l => !l.StartsWith("424;")));
            Assert.Equal(0, sm.WinnerTransfer(BID, "tok", 1, bad, 2, order, 1, Pars("CODES", "1")));
            Assert.Equal(3, Lines(order).Rows.Count);
        }

        [Fact]
        public void The_database_login_is_taken_from_ISC_USER_and_ISC_PASSWORD()
        {
            // A wrong ISC_PASSWORD makes both the SmartFB call and the raw query throw, showing
            // that the login comes from the environment. Setting the variable to null in finally
            // removes it.
            Environment.SetEnvironmentVariable("ISC_PASSWORD", "not the password");
            try
            {
                Assert.ThrowsAny<Exception>(() => sm.GetSubTypes(BID, "tok", 1, 1));
                Assert.ThrowsAny<Exception>(() => sm.QueryOpen1(1, BID, "SELECT 1 FROM RDB$DATABASE"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("ISC_PASSWORD", null);
            }
        }

        [Fact]
        public void WinnerTransfer_to_an_order_that_does_not_exist_fails()
        {
            // Order 999999 is expected not to exist, and the transfer must throw rather than
            // return a code.
            Assert.ThrowsAny<Exception>(() => sm.WinnerTransfer(BID, "tok", 1, Sample("winner.txt"), 2, 999999, 1, Pars("CODES", "1")));
        }

        [Fact]
        public void CabinetVisionOrdTransfer_writes_one_line_per_cabinet()
        {
            int order = NewOrder();
            // One line per cabinet, with NAME1 built as width x height x depth followed by the
            // description, and the hinge side taken from the file.
            Assert.Equal(0, sm.CabinetVisionOrdTransfer(BID, "tok", 1, Sample("cabinetvision.ord"), 1, order, 1, Pars()));
            DataTable lines = Lines(order);
            Assert.Equal(2, lines.Rows.Count);
            Assert.Equal("600x720x560 base unit 600", Line(lines, "B600")["NAME1"]);
            Assert.Equal("Y", Line(lines, "B600")["LEFT"]);
            Assert.Equal("Y", Line(lines, "W600")["RIGHT"]);
        }

        [Fact]
        public void KDJSonTransfer_writes_priced_lines_and_style_blocks()
        {
            int order = NewOrder();
            Assert.Equal(0, sm.KDJSonTransfer(BID, "tok", 1, Sample("kd.json"), 0, order, 1, Pars("CODES", "1", "PRICES", "1")));
            DataTable lines = Lines(order);
            DataRow b = Line(lines, "B600");
            Assert.Equal(150.0, b["QUOTE"]);
            Assert.Equal(30.0, b["VATP"]);
            Assert.Equal("Y", b["LEFT"]);
            // The priced line carries its range name in PGNAME.
            Assert.Equal("Oak Shaker", b["PGNAME"]);
            DataRow legs = Line(lines, "LEG");
            // The legs become a child at POS 1 under their unit.
            Assert.Equal("Y", legs["ISCHILD"]);
            Assert.Equal(1, legs["POS"]);
            DataRow door = Line(lines, "DR715");
            Assert.Equal(10, door["TYPEI"]);
            Assert.Equal("715x497 door", door["NAME1"]);
            // The export's survey item is not written as an order line.
            Assert.Empty(lines.Select("NAME='Site survey'"));
            // A single style block is written, with the wide name of its range.
            Assert.Equal("Oak Shaker", Blocks(order).Rows.Cast<DataRow>().Single()["SWIDENAME"]);
        }

        // --- catalogue and prices ---

        [Fact]
        public void GetSupplierRanges_comes_from_price_groups_range_text_or_catalogue_properties()
        {
            // Supplier 1 takes its ranges from price groups, supplier 2 from range text (including
            // a substitution string), and supplier 3 from catalogue properties. An unknown
            // supplier gives an empty table.
            DataTable gm = sm.GetSupplierRanges(BID, "tok", 1, 1, Pars());
            Assert.Equal(new[] { "Standard", "Premium" }, gm.Rows.Cast<DataRow>().Select(r => r["QUOTENAME"].ToString()).ToArray());
            DataTable text = sm.GetSupplierRanges(BID, "tok", 1, 2, Pars());
            Assert.Equal(new[] { "Oak Shaker", "White Gloss" }, text.Rows.Cast<DataRow>().Select(r => r["QUOTENAME"].ToString()).ToArray());
            // "DR=DG" is the substitution applied by GetCostQuoteByID for the White Gloss range
            // below.
            Assert.Equal("DR=DG", text.Rows[1]["SUBSTSTR"]);
            DataTable idm = sm.GetSupplierRanges(BID, "tok", 1, 3, Pars());
            Assert.Equal("Oak Shaker", idm.Rows.Cast<DataRow>().Single()["QUOTENAME"]);
            Assert.Equal(3, idm.Rows[0]["PGQUOTE"]);
            Assert.Equal(0, sm.GetSupplierRanges(BID, "tok", 1, 999, Pars()).Rows.Count);
        }

        [Fact]
        public void GetCatalogItems_prices_items_with_supplier_and_client_discounts()
        {
            DataTable items = sm.GetCatalogItems(BID, "tok", 1, 1, 1, 0, 15, 1, 0, "", 0, Pars("CLIENTID", 1, "SUPPID", 1), 0);
            Assert.Equal(new[] { "B600", "B800", "LEG", "W600" }, items.Rows.Cast<DataRow>().Select(r => r["CODE"].ToString()).ToArray());
            DataRow b = items.Rows[0];
            // The numbers agree with a cost of 90 marked up by 25% to 112.5, as in the call
            // without a client, then reduced by 10% to 101.25 for client 1.
            Assert.Equal(90.0, b["COST"]);
            Assert.Equal(101.25, b["QUOTE"]);
            Assert.Equal("Standard", b["PGNAME"]);
            DataRow noClient = sm.GetCatalogItems(BID, "tok", 1, 1, 1, 0, 15, 1, 10, "", 0, Pars(), 0).Rows.Cast<DataRow>().Single();
            Assert.Equal(112.5, noClient["QUOTE"]);
        }

        [Fact]
        public void GetCatalogChildItems_prices_the_door_from_the_door_supplier_and_the_legs_from_the_own_one()
        {
            DataTable kids = sm.GetCatalogChildItems(BID, "tok", 1, 1, 10, 0, 1, 0, 0, Pars());
            Assert.Equal(2, kids.Rows.Count);
            DataRow door = kids.Select("TYPEI=10").Single();
            // The door child comes from supplier 2 at a quote of 40, while the legs come with a
            // quantity of 4 and a cost of 2.25.
            Assert.Equal("DR715X497", door["CODE"]);
            Assert.Equal(2, door["SUPP"]);
            Assert.Equal(40.0, Convert.ToDouble(door["QUOTE"]));
            DataRow legs = kids.Select("CODE='LEG'").Single();
            Assert.Equal(4.0, legs["QTY"]);
            Assert.Equal(2.25, Convert.ToDouble(legs["COST"]));
        }

        [Fact]
        public void GetCostQuoteByID_prices_an_item_and_substitutes_codes_for_a_range()
        {
            Hashtable q = sm.GetCostQuoteByID(BID, "tok", 1, 10, 1, 0, 0, 0, Pars());
            Assert.Equal("B600", q["CODE"]);
            Assert.Equal(90.0, q["COST"]);
            Assert.Equal(112.5, q["QUOTE"]);
            Assert.Equal(600.0, q["WIDTH"]);
            Hashtable gloss = sm.GetCostQuoteByID(BID, "tok", 1, 20, 2, 0, 0, 0, Pars());
            // With range 2 the substitution DR=DG turns DR715X497 into DG715X497. The original
            // code is kept in CODESUBST and the price is the gloss one.
            Assert.Equal("DG715X497", gloss["CODE"]);
            Assert.Equal("DR715X497", gloss["CODESUBST"]);
            Assert.Equal("White Gloss", gloss["PGNAME"]);
            Assert.Equal(45.0, gloss["QUOTE"]);
        }

        [Fact]
        public void GetCostQuoteByID_of_a_supplier_without_ranges_gives_no_price()
        {
            Hashtable q = sm.GetCostQuoteByID(BID, "tok", 1, 40, 1, 0, 0, 0, Pars());
            // A supplier with no ranges still returns a table, with a quote of 0.
            Assert.Equal(0.0, q["QUOTE"]);
        }

        [Fact]
        public void GetCostQuoteByCodeBySupp_finds_the_item_by_code()
        {
            Hashtable q = sm.GetCostQuoteByCodeBySupp(BID, "tok", 1, "B800", 1, 1, 0, 0, 0, Pars());
            Assert.Equal(117.0, q["COST"]);
            // 117 marked up by 25% gives 146.25, the same ratio as B600's 90 to 112.5.
            Assert.Equal(146.25, q["QUOTE"]);
            // An unknown code gives null, but a known code under supplier 1279 gives a table with
            // the code and a quote of 0.
            Assert.Null(sm.GetCostQuoteByCodeBySupp(BID, "tok", 1, "NOPE", 1, 1, 0, 0, 0, Pars()));
            Hashtable none = sm.GetCostQuoteByCodeBySupp(BID, "tok", 1, "B800", 1279, 1, 0, 0, 0, Pars());
            Assert.Equal(0.0, none["QUOTE"]);
            Assert.Equal("B800", none["CODE"]);
        }

        [Fact]
        public void GetJALNETIXPrice_takes_the_price_list_of_the_orders_finish()
        {
            int order = NewOrder();
            // The order's style block 0 for supplier 3 sets finish 200 to WALNUT. The price
            // look-up reads it through ORDERNO, WHAT and BLOCKID in the parameters.
            sm.QueryOpen1(1, BID, "INSERT INTO STYLEBLOCKS (ORDERNO,SWHAT,SUPP,BLOCKID,SSHORTPROPERTYNAME,SSHORTNAME) VALUES (" + order + ",1,3,0,'200','WALNUT')");
            Hashtable pars = Pars("ORDERNO", order, "WHAT", 1, "BLOCKID", 0);
            Assert.Equal(190.0, sm.GetJALNETIXPrice(BID, "tok", 1, null, null, "JB600", 3, 3, pars, 0));
            sm.QueryOpen1(1, BID, "UPDATE STYLEBLOCKS SET SSHORTNAME='OAK' WHERE ORDERNO=" + order);
            // Changing the finish to OAK switches the price list, from 190 to 150. An unknown code
            // gives 0.
            Assert.Equal(150.0, sm.GetJALNETIXPrice(BID, "tok", 1, null, null, "JB600", 3, 3, pars, 0));
            Assert.Equal(0.0, sm.GetJALNETIXPrice(BID, "tok", 1, null, null, "NOPE", 3, 3, pars, 0));
        }

        [Fact]
        public void Price_look_ups_take_no_parameter_table()
        {
            // Each look-up accepts null in place of the parameter table.
            Assert.Equal(100.0, sm.GetJALNETIXPrice(BID, "tok", 1, null, null, "B600", 1, 1, null, 0));
            Assert.Equal(112.5, sm.GetJALNETIXCostQuoteBySB(BID, "tok", 1, null, null, "B600", 1, 1, null, 0)["QUOTE"]);
            Assert.Equal(146.25, sm.GetCostQuoteByCodeBySupp(BID, "tok", 1, "B800", 1, 1, 0, 0, 0, null)["QUOTE"]);
        }

        [Fact]
        public void GetMTMDoors_prices_the_nearest_door_that_fits()
        {
            // A 490 by 700 request returns DR715X497 at 40. A width of 900 finds no door and gives
            // null.
            Hashtable q = sm.GetMTMDoors(BID, "tok", 1, 2, 1, 0, 0, 0, Pars(), Pars("NAME1CONTAINS", "door", "WIDTH", "490", "HEIGHT", "700"));
            Assert.Equal("DR715X497", q["CODE"]);
            Assert.Equal(40.0, q["QUOTE"]);
            Assert.Null(sm.GetMTMDoors(BID, "tok", 1, 2, 1, 0, 0, 0, Pars(), Pars("NAME1CONTAINS", "door", "WIDTH", "900", "HEIGHT", "700")));
        }

        [Fact]
        public void GetMTMDoors_finds_the_door_for_fractional_sizes_under_a_decimal_comma_culture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma. Doubles 490.5 and 700.5 must still
            // find the door, and the original culture is restored in finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Hashtable q = sm.GetMTMDoors(BID, "tok", 1, 2, 1, 0, 0, 0, Pars(), Pars("NAME1CONTAINS", "door", "WIDTH", 490.5, "HEIGHT", 700.5));
                Assert.Equal("DR715X497", q["CODE"]);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void GetNextSizeWUpCarc_prices_the_next_wider_carcase_as_made_to_measure()
        {
            // Asking for 700 from B600 prices the next wider carcase, B800's price of 146.25,
            // named with the MTM marker. Asking for 600, B600's own width, gives null.
            Hashtable q = sm.GetNextSizeWUpCarc(BID, "tok", 1, 1, 1, 0, "B600", 700, 0, 0, Pars(), null);
            Assert.Equal("Base unit 700 ***(MTM)***", q["NAME"]);
            Assert.Equal(146.25, q["QUOTE"]);
            Assert.Null(sm.GetNextSizeWUpCarc(BID, "tok", 1, 1, 1, 0, "B600", 600, 0, 0, Pars(), null));
        }

        // --- knowledge and style blocks ---

        [Fact]
        public void GetKnowladge_finds_the_item_for_a_description_and_falls_back_to_its_generic_part()
        {
            // Matching ignores the case of "Base". A description with other sizes falls back to
            // its generic part and finds B800, and one with no known generic part gives null.
            DataTable exact = sm.GetKnowladge(BID, "tok", 1, "600 Base unit, height:720, depth:560", 1, 1, 0, Pars(), 0, 0);
            Assert.Equal("B600", exact.Rows[0]["CODE"]);
            Assert.Equal(112.5, exact.Rows[0]["QUOTE"]);
            DataTable generic = sm.GetKnowladge(BID, "tok", 1, "800 Base unit, height:700, depth:500", 1, 1, 0, Pars(), 0, 0);
            Assert.Equal("B800", generic.Rows[0]["CODE"]);
            Assert.Null(sm.GetKnowladge(BID, "tok", 1, "corner unit, height:720, depth:560", 1, 1, 0, Pars(), 0, 0));
        }

        [Fact]
        public void DoKnowladgeForSection_codes_and_prices_the_lines_and_adds_their_child_items()
        {
            int order = NewOrder();
            // A line with code '!NOTIN!' and only a description is the input that
            // DoKnowladgeForSection codes and prices.
            sm.QueryOpen1(1, BID, "INSERT INTO OGOODS (ORDERNO,WHAT,POS,CODE,NAME,NAME1,SUPP,QTY,TAXCODE,TYPEI,DISCOUNT) VALUES (" + order +
                ",1,1,'!NOTIN!','Base unit','600 base unit, height:720, depth:560',1,1,'T1',0,0)");
            Assert.Equal(0, sm.DoKnowladgeForSection(BID, "tok", 1, order, 1, 1, 1, 0, 0, Pars(), 0, 0));
            DataTable lines = Lines(order);
            DataRow b = Line(lines, "B600");
            Assert.Equal(112.5, b["QUOTE"]);
            // VATP 22.5 is 20% of the quote of 112.5.
            Assert.Equal(22.5, b["VATP"]);
            Assert.Equal("Standard", b["PGNAME"]);
            DataRow door = Line(lines, "DR715X497");
            Assert.Equal("Y", door["ISCHILD"]);
            // The added door child is flagged ISCHILD and AUTOINPUT, and four legs are added with
            // it.
            Assert.Equal(1, door["AUTOINPUT"]);
            Assert.Equal(4.0, Line(lines, "LEG")["QTY"]);
            // A second run must not add the children again: the order stays at three lines.
            sm.DoKnowladgeForSection(BID, "tok", 1, order, 1, 1, 1, 0, 0, Pars(), 0, 0);
            Assert.Equal(3, Lines(order).Rows.Count);
        }

        [Fact]
        public void DoKnowladgeForSection_of_a_single_smart_supplier_takes_the_door_range_supplier_without_parameters()
        {
            // Adds supplier 5 of type 1 and a knowledge row under supplier 2. These rows stay in
            // the shared database for later tests.
            sm.QueryOpen1(1, BID, "INSERT INTO SUPP (ID, NAME, SUPPTYPEI) VALUES (5, 'Single Smart', 1)");
            sm.QueryOpen1(1, BID, "INSERT INTO KNOWLADGE (ID, SUPP, NAME1, CODE, QTY) VALUES (10, 2, 'glass door', 'DR715X497', 1)");
            int order = NewOrder();
            sm.QueryOpen1(1, BID, "INSERT INTO OGOODS (ORDERNO,WHAT,POS,CODE,NAME,NAME1,SUPP,QTY,TAXCODE,TYPEI,DISCOUNT) VALUES (" + order +
                ",1,1,'!NOTIN!','Glass door','glass door',5,1,'T1',0,0)");
            // With null parameters the glass door is still coded from supplier 2's knowledge and
            // written with supplier 2.
            Assert.Equal(0, sm.DoKnowladgeForSection(BID, "tok", 1, order, 1, 5, 1, 0, 0, null, 0, 0));
            DataRow door = Lines(order).Rows.Cast<DataRow>().Single();
            Assert.Equal("DR715X497", door["CODE"]);
            Assert.Equal(2, door["SUPP"]);
        }

        [Fact]
        public void GetSubTypes_reads_the_orders_sub_types_and_SetSubTypes_changes_one()
        {
            int order = NewOrder();
            DataTable types = sm.GetSubTypes(BID, "tok", 1, order);
            // Sub-types 9, 10 and 11 are read for the order, with row 1 (id 10) on the Oak Shaker
            // range.
            Assert.Equal(new[] { 9, 10, 11 }, types.Rows.Cast<DataRow>().Select(r => (int)r["ID"]).ToArray());
            Assert.Equal("Oak Shaker", types.Rows[1]["QUOTENAME"]);
            // SetSubTypes returns 1 after moving sub-type 10 to price group 2, which reads back as
            // White Gloss.
            Assert.Equal(1, sm.SetSubTypes(BID, "tok", 1, order, 10, 2, 2, Pars()));
            DataRow door = sm.GetSubTypes(BID, "tok", 1, order).Rows[1];
            Assert.Equal(2, door["PGQ"]);
            Assert.Equal("White Gloss", door["QUOTENAME"]);
            // Order -1 matches no order, yet the sub-types are still listed with their names and
            // suppliers.
            DataTable none = sm.GetSubTypes(BID, "tok", 1, -1);
            Assert.Equal("Door Range", none.Rows[1]["NAME"]);
            Assert.Equal(2, none.Rows[1]["SUPP"]);
        }

        // --- raw queries and tenants ---

        [Fact]
        public void QueryOpen1_reads_the_order_and_showroom_databases_with_dates_as_text()
        {
            int order = NewOrder();
            DataTable o = sm.QueryOpen1(1, BID, "SELECT CCRDATE FROM ORDERS WHERE ORDERNO=" + order);
            // Dates come back as dd/MM/yyyy text. Database 0 with an empty showroom id reads the
            // showroom list.
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), o.Rows[0]["CCRDATE"]);
            Assert.Equal("Demo Kitchens", sm.QueryOpen1(0, "", "SELECT CNAME FROM GSCUSTOMERS").Rows[0]["CNAME"]);
        }

        [Fact]
        public void ReqQueryOpen_reads_binary_memos_as_text()
        {
            // GetDBPath(3) gives the database path for ReqQueryOpen, and the binary memo TEXT2 is
            // returned as readable text.
            DataTable p = sm.ReqQueryOpen(sm.GetDBPath(3), "SELECT TEXT2 FROM PRODUCT WHERE ID=5");
            Assert.Equal("Fitting by our own team", p.Rows[0]["TEXT2"]);
        }

        [Fact]
        public void GetBID_finds_the_showroom_by_id_or_by_number()
        {
            // Mode 0 looks the showroom up by its CID and mode 1 by its number; an unknown CID
            // gives no rows.
            Assert.Equal("Demo Kitchens", sm.GetBID("DEMO", 0).Rows[0]["CNAME"]);
            Assert.Equal("DEMO", sm.GetBID("1", 1).Rows[0]["CID"]);
            Assert.Equal(0, sm.GetBID("NONE", 0).Rows.Count);
        }

        [Fact]
        public void GetClientID_finds_the_client_by_phone_and_email()
        {
            // Both phone and e-mail must match: the same phone with another e-mail gives -1.
            Assert.Equal(1, sm.GetClientID("01234 567890", "jo@example.com"));
            Assert.Equal(-1, sm.GetClientID("01234 567890", "other@example.com"));
        }

        [Fact]
        public void GetGridColsDT_reads_a_grid_section_of_the_options()
        {
            // The section name is passed with its brackets. Each row gives a field name, a display
            // name and a size.
            DataTable cols = sm.GetGridColsDT("[Orders]");
            Assert.Equal(new[] { "ORDERNO", "CUSTREFERENCE", "PRODUCT_NAME" }, cols.Rows.Cast<DataRow>().Select(r => r["FIELDNAME"].ToString()).ToArray());
            Assert.Equal("Customer", cols.Rows[1]["DISPLAYNAME"]);
            Assert.Equal(200, cols.Rows[1]["FIELDSIZE"]);
        }

        [Fact]
        public void Queries_need_a_numeric_showroom_id()
        {
            // A non-numeric showroom id throws FormatException before any query runs.
            Assert.Throws<FormatException>(() => sm.GetSubTypes("DEMO", "tok", 1, 1));
        }
    }
}
