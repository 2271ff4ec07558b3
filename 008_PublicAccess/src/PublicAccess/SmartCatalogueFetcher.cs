/*
 * Queries the Smart server for every showroom and, within each, its suppliers, then lets the user
 * pick one of them in a modal list dialog. The chosen supplier's catalogue is then fetched one
 * range at a time and merged into a single data source with one record for each item code. Every
 * failure and every cancel ends with a null result, and server failures are also shown in a
 * message box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CatalogueBasedPricing.NonJalnetixDataSources;
using Smart;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// Lets the user choose a supplier of the Smart server (the application server that hosts SmartFB) and gets that supplier's
    /// catalogue into a pricing data source: its items with their prices in each of the supplier's ranges. SmartFB's catalogue
    /// queries run on the Firebird databases named by its connection files beside the program (dbor.txt, dbcl.txt, dbstr.txt, Bin/SmartAS.ini).
    /// </summary>
    public class SmartCatalogueFetcher
    {
        private string _pricingFolderPath;
        private string _defaultPricingFactorsFilename;

        public void Init(string pricingFolderPath, string defaultPricingFactorsFilename)
        {
            _pricingFolderPath = pricingFolderPath;
            _defaultPricingFactorsFilename = defaultPricingFactorsFilename;
        }

        /// <summary>
        /// One supplier as listed in the dialog; BID holds the showroom ID that is passed as the
        /// first argument of later Smart calls, and ToString gives the text shown both in the list
        /// and in error messages.
        /// </summary>
        private class SupplierItem
        {
            public string BID;
            public string Showroom;
            public int SupplierId;
            public string SupplierName;
            public override string ToString() => SupplierName + " (" + Showroom + ")";
        }

        public INonJalnetixPricingDataSource LaunchSmartCatalogueFetcherForm()
        {
            var smart = new SmartFB();
            SupplierItem[] suppliers;
            try
            {
                // The showrooms (tenants) of the application server, then each one's suppliers.
                suppliers = smart.QueryOpen1(0, "", "SELECT ID, CNAME FROM GSCUSTOMERS ORDER BY ID").Rows.Cast<DataRow>()
                    .SelectMany(showroom => smart.QueryOpen1(2, showroom["ID"].ToString(), "SELECT ID, NAME FROM SUPP ORDER BY NAME").Rows.Cast<DataRow>()
                        .Select(supplier => new SupplierItem
                        {
                            BID = showroom["ID"].ToString(), Showroom = showroom["CNAME"].ToString(),
                            SupplierId = Convert.ToInt32(supplier["ID"]), SupplierName = supplier["NAME"].ToString()
                        }))
                    .ToArray();
            }
            catch (Exception exception)
            {
                // Any exception from either level of queries, including converting a supplier ID
                // to int, lands here.
                MessageBox.Show("Could not reach the Smart server: " + exception.Message, "Smart Server Catalogues", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            if (!suppliers.Any())
            {
                MessageBox.Show("The Smart server has no suppliers.", "Smart Server Catalogues", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            SupplierItem chosen;
            using (var form = new Form { Text = "Smart Server Catalogues", ClientSize = new Size(480, 360), StartPosition = FormStartPosition.CenterParent })
            {
                var list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
                list.Items.AddRange(suppliers.Cast<object>().ToArray());
                // Preselecting index 0 is safe because the empty case has already returned.
                list.SelectedIndex = 0;
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                // With right-to-left flow, Cancel is added first so it sits at the right edge,
                // with OK to its left.
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(list);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || list.SelectedIndex == -1) return null;
                // The choice is read before the form is disposed at the end of the using block.
                chosen = (SupplierItem)list.SelectedItem;
            }

            try
            {
                return FetchCatalogue(smart, chosen);
            }
            catch (Exception exception)
            {
                MessageBox.Show("Could not get the catalogue of " + chosen + " from the Smart server: " + exception.Message, "Smart Server Catalogues", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// The supplier's items priced in each of its ranges (price groups); the record's own price is that of its first range.
        /// </summary>
        private static INonJalnetixPricingDataSource FetchCatalogue(SmartFB smart, SupplierItem supplier)
        {
            // The Windows user name is passed as the token in every catalogue call below.
            var token = Environment.UserName;
            var ranges = smart.GetSupplierRanges(supplier.BID, token, 0, supplier.SupplierId, new Hashtable()).Rows.Cast<DataRow>().ToArray();
            var dataSource = new NonJalnetixPricingDataSource
            {
                Title = supplier.SupplierName, Manufacturer = supplier.SupplierName,
                ManufacturerId = supplier.SupplierId.ToString(CultureInfo.InvariantCulture), IsCustomisable = true
            };
            // Keyed by code ignoring case, so an item that appears in several ranges becomes one
            // record; its first appearance sets the descriptions, sizes and PriceInCents.
            var records = new Dictionary<string, NonJalnetixPriceDataRecord>(StringComparer.OrdinalIgnoreCase);
            foreach (var range in ranges)
            {
                var priceGroup = Convert.ToInt32(range["PGQUOTE"]);
                var rangeName = range["QUOTENAME"].ToString();
                // Called once for each range, with that range's price group.
                var items = smart.GetCatalogItems(supplier.BID, token, 0, supplier.SupplierId, supplier.SupplierId, 0, int.MaxValue, priceGroup, 0, "", 0,
                    new Hashtable { { "SUPPID", supplier.SupplierId } }, 0);
                foreach (DataRow item in items.Rows)
                {
                    var code = item["CODE"].ToString();
                    // Prices become whole cents by decimal rounding to even: 19.99 gives 1999,
                    // 12.345 gives 1234 and 12.355 gives 1236.
                    var price = (long)Math.Round(Convert.ToDecimal(item["QUOTE"], CultureInfo.InvariantCulture) * 100);
                    if (!records.TryGetValue(code, out var record))
                    {
                        record = new NonJalnetixPriceDataRecord
                        {
                            Code = code, Description1 = item["NAME"].ToString(), Description2 = Text(item, "NAME1"),
                            Width = Size(item, "WIDTH"), Depth = Size(item, "DEPTH"), Height = Size(item, "HEIGHT"), PriceInCents = price
                        };
                        records.Add(code, record);
                        dataSource.AddRecord(record);
                    }
                    // Every range writes its own entry, the first range included, and a repeated
                    // code within one range overwrites the earlier price.
                    record.RangePrices[rangeName] = price;
                }
            }
            return dataSource;
        }

        /// <summary>
        /// A missing column or a database null reads as an empty string.
        /// </summary>
        private static string Text(DataRow item, string column) =>
            item.Table.Columns.Contains(column) && item[column] != DBNull.Value ? item[column].ToString() : "";

        /// <summary>
        /// Sizes are rounded to the nearest whole number (599.6 gives 600, 600.5 rounds to even and
        /// gives 600); a missing column or a null gives 0.
        /// </summary>
        private static int Size(DataRow item, string column) =>
            item.Table.Columns.Contains(column) && item[column] != DBNull.Value ? (int)Math.Round(Convert.ToDouble(item[column], CultureInfo.InvariantCulture)) : 0;
    }
}
