/*
 * Flattens a room XML document into two DataTables of generic string columns. GetFusionXMLSB makes
 * one row per Type element under each /Room/StyleBlock, and GetFusionXMLMANUF makes one row per
 * /Room/Manufacturer. Both build columns with NewField, read each value through kGetTagValue, trim
 * it and set ID to 0.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Data;
using System.IO.Compression;
using System.Net.Http;
using System.Windows.Forms;
using System.Xml;
using Newtonsoft.Json;
namespace Smart
{
public partial class SmartFB
    {
private System.Data.DataTable GetFusionXMLSB(String kBID, String kToken, int kUserID, XmlDocument kDoc)
        {
            XmlElement root = kDoc.DocumentElement;
            // The absolute path only matches StyleBlock children of a root element named Room; any
            // other root name gives an empty node list and a table with columns but no rows.
            XmlNodeList nl = root.SelectNodes("/Room/StyleBlock");

            DataTable l = new DataTable();
            l = new DataTable();
            l.Columns.Add(NewField("ID", "System.Int32"));
            l.Columns.Add(NewField("BLOCKID", "System.String"));
            l.Columns.Add(NewField("MANUFID", "System.String"));
            l.Columns.Add(NewField("F1", "System.String"));
            l.Columns.Add(NewField("F2", "System.String"));
            l.Columns.Add(NewField("F3", "System.String"));
            l.Columns.Add(NewField("F4", "System.String"));
            l.Columns.Add(NewField("F5", "System.String"));
            l.Columns.Add(NewField("F6", "System.String"));
            l.Columns.Add(NewField("F7", "System.String"));
            foreach (XmlNode n in nl)
            {
                // Block-level values are read once per StyleBlock and repeated on every Type row
                // beneath it.
                String kBLOCKID = kGetTagValue(n, "", "BlockID", "");
                String kMANUFID = kGetTagValue(n, "", "LocalManfID", "");
                // Rows come from Type children, not from blocks: a block with three Type elements
                // yields three rows sharing BLOCKID and MANUFID, and a block with none yields no
                // row at all.
                XmlNodeList n2 = n.SelectNodes("Type");
                foreach (XmlNode n3 in n2)
                {
                    DataRow r = l.NewRow();
                    r["ID"] = 0;
                    r["BLOCKID"] = kBLOCKID.Trim();
                    r["MANUFID"] = kMANUFID.Trim();
                    // F1 to F7 hold TypeID, TypeOrderCode, TypeName, EntryID, EntryName, OrderCode
                    // and SingleOption in that order, so callers must read the columns by
                    // position.
                    r["F1"] = kGetTagValue(n3, "", "TypeID", "").Trim();
                    r["F2"] = kGetTagValue(n3, "", "TypeOrderCode", "").Trim();
                    r["F3"] = kGetTagValue(n3, "", "TypeName", "").Trim();
                    r["F4"] = kGetTagValue(n3, "", "EntryID", "").Trim();
                    r["F5"] = kGetTagValue(n3, "", "EntryName", "").Trim();
                    r["F6"] = kGetTagValue(n3, "", "OrderCode", "").Trim();
                    r["F7"] = kGetTagValue(n3, "", "SingleOption", "").Trim();
                    l.Rows.Add(r);
                }
            }
            return l;
        }
        private System.Data.DataTable GetFusionXMLMANUF(String kBID, String kToken, int kUserID, XmlDocument kDoc)
        {
            XmlElement root = kDoc.DocumentElement;
            // Same root rule as the style blocks, with one row per Manufacturer element.
            XmlNodeList nl = root.SelectNodes("/Room/Manufacturer");

            DataTable l = new DataTable();
            l = new DataTable();
            l.Columns.Add(NewField("ID", "System.Int32"));
            l.Columns.Add(NewField("F1", "System.String"));
            l.Columns.Add(NewField("F2", "System.String"));
            l.Columns.Add(NewField("F3", "System.String"));
            l.Columns.Add(NewField("F4", "System.String"));
            foreach (XmlNode n in nl)
            {
                DataRow r = l.NewRow();
                r["ID"] = 0;
                // F1 to F4 hold LocalID, CatalogueType, SupplierField2 and SupplierField3.
                r["F1"] = kGetTagValue(n, "", "LocalID", "").Trim();
                r["F2"] = kGetTagValue(n, "", "CatalogueType", "").Trim();
                r["F3"] = kGetTagValue(n, "", "SupplierField2", "").Trim();
                r["F4"] = kGetTagValue(n, "", "SupplierField3", "").Trim(); ;
                l.Rows.Add(r);
            }
            return l;
        }
    }
}
