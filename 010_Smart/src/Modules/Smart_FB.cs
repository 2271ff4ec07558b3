/*
 * Groups item rows by their POS value into numbered blocks, flattens them into one result table,
 * then ranks the blocks by how many positions share them. GenerateSBTable builds the result schema
 * and asks CompareSBlocks1 whether each position's rows match an existing block. It then either
 * appends the rows as a new block through AddRowsFromAnotherSBTable1 or reuses the returned block
 * id, and writes that id back to the source rows in SAVED_BLOCKID. Afterwards the most-shared
 * block is renumbered to 0, and STYPE1 on the result rows marks the other blocks by rank.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;


using FirebirdSql.Data.FirebirdClient;

namespace Smart
{
    public partial class SmartFB
    {
        //Copy From -AddRowsFromAnotherSBTable
        public DataTable AddRowsFromAnotherSBTable1(DataTable kToTable, DataTable kFromTable, int kSBID, DataTable kRanges)
        {

            // These are filled from the first row whose SSHORTPROPERTYNAME is '1'. If no such row
            // exists they stay empty, so every copied row gets an empty SPICTURENAME and SPGQ 1.
            string xFactor = "";
            string xDFactor = "";
            int DPGQ = 0;
            DataRow[] xRows = kFromTable.Select("SSHORTPROPERTYNAME='1'");
            if (xRows.Length != 0)
            {

                xFactor = this.GetFieldAsString(xRows[0], "SWIDENAME");
                xDFactor = this.GetFieldAsString(xRows[0], "SSHORTNAME");
                if (kRanges != null && kRanges.Rows.Count > 0)
                {
                    // The key is SSHORTNAME, a space, then SWIDENAME, with single quotes doubled
                    // for the filter syntax; for example "A" and "B" look up QUOTENAME 'A B'. Only
                    // the first match's ID is used.
                    DataRow[] xRangeRow = kRanges.Select("QUOTENAME='" + (xDFactor + " " + xFactor).Replace("'", "''") + "'");
                    if (xRangeRow.Length != 0)
                        DPGQ = this.GetFieldAsInt(xRangeRow[0], "ID");
                }
            }
            // Every source row is appended to kToTable itself, and that same table is returned.
            foreach (DataRow xFromRow in kFromTable.Rows)
            {
                DataRow xRow = kToTable.NewRow();
                xRow["SSHORTNAME"] = xFromRow["SSHORTNAME"];
                xRow["SWIDENAME"] = xFromRow["SWIDENAME"];
                xRow["SPROPERTYPOSID"] = xFromRow["SPROPERTYPOSID"];
                xRow["SPROPERTYNAME"] = xFromRow["SPROPERTYNAME"];
                xRow["SSHORTPROPERTYNAME"] = xFromRow["SSHORTPROPERTYNAME"];
                xRow["ORDERNO"] = xFromRow["ORDERNO"];
                xRow["SWHAT"] = xFromRow["SWHAT"];
                xRow["SUPP"] = xFromRow["SUPP"];
                xRow["BLOCKID"] = kSBID;
                // STYPE1 is copied only for block 0. GenerateSBTable always passes ids from 1 up,
                // so there STYPE1 stays empty until its ranking pass sets it.
                if (kSBID == 0)
                { xRow["STYPE1"] = xFromRow["STYPE1"]; }
                //ADDED PGQ ID
                xRow["SPGQ"] = DPGQ + 1;
                // SPGQ above is the matched range ID plus one, so a value of 1 means no range
                // matched. Every row of the block gets the same SPICTURENAME.
                xRow["SPICTURENAME"] = xDFactor;
                kToTable.Rows.Add(xRow);
            }
            return kToTable;
        }

        //Copy-GenerateSBTable
        public DataTable GenerateSBTable(DataTable kAllItemsSB, DataTable kRanges)
        {

            DataTable xToTable = new DataTable();
            xToTable = new DataTable();

            // BLOCKID is a string column here, so later block comparisons are done on string forms
            // such as "0".
            xToTable.Columns.Add(this.NewField("ID", "System.Int32"));
            xToTable.Columns.Add(this.NewField("ORDERNO", "System.String"));
            xToTable.Columns.Add(this.NewField("SWHAT", "System.String"));
            xToTable.Columns.Add(this.NewField("SUPP", "System.String"));
            xToTable.Columns.Add(this.NewField("STYPE1", "System.String"));
            xToTable.Columns.Add(this.NewField("SPICTURENAME", "System.String"));
            xToTable.Columns.Add(this.NewField("BLOCKID", "System.String"));
            xToTable.Columns.Add(this.NewField("POS", "System.String"));
            xToTable.Columns.Add(this.NewField("SPROPERTYPOSID", "System.String"));
            xToTable.Columns.Add(this.NewField("SSHORTPROPERTYNAME", "System.String"));
            xToTable.Columns.Add(this.NewField("SPROPERTYNAME", "System.String"));
            xToTable.Columns.Add(this.NewField("SSHORTNAME", "System.String"));
            xToTable.Columns.Add(this.NewField("SWIDENAME", "System.String"));
            //added new column
            xToTable.Columns.Add(this.NewField("SAVED_BLOCKID", "System.String"));
            xToTable.Columns.Add(this.NewField("SPGQ", "System.Int32"));
            // Holds one row per block: its id and CC, the number of distinct POS values assigned
            // to it rather than the number of item rows.
            DataTable xRCQ = new DataTable();
            xRCQ = new DataTable();
            xRCQ.Columns.Add(this.NewField("BLOCKID", "System.Int32"));
            xRCQ.Columns.Add(this.NewField("CC", "System.Int32"));

            if (kAllItemsSB.Rows.Count > 0)
            {
                //predefine uniqueID
                Hashtable xUPOS = new Hashtable();
                // The hashtable serves as a set of distinct POS values. Its key order, and so the
                // order in which blocks get their numbers, does not follow the input row order.
                foreach (DataRow xRow in kAllItemsSB.Rows)
                {
                    xUPOS[this.GetFieldAsString(xRow, "POS")] = 1;
                }
                //regroup
                Hashtable xBIDC = new Hashtable();
                int rid = 0, sbid = 0;
                //need to add new block id when more than 3
                foreach (String xPOS in xUPOS.Keys)
                {

                    DataRow[] xPOSRow = kAllItemsSB.Select("POS='" + xPOS.Replace("'", "''") + "'");
                    DataTable xPOSTable = this.DataRowToDataTable(kAllItemsSB, xPOSRow);
                    // Receives the rows built so far and the highest block id. A return of -1
                    // starts a new block; any other value is an existing block id to reuse.
                    int SBremainder = this.CompareSBlocks1(xToTable, xPOSTable, rid);
                    //decide if it's a new grouping
                    //new grouping
                    if (SBremainder == -1)
                    {
                        //create a new block 
                        rid++;
                        sbid = rid;
                        // rid is incremented first, so new blocks are numbered 1, 2, 3 and so on,
                        // leaving 0 free for the top-ranked block.
                        this.AddRowsFromAnotherSBTable1(xToTable, xPOSTable, sbid, kRanges);

                        //remember which block is this positin associated with

                        if (!xBIDC.ContainsKey(sbid.ToString()))
                            xBIDC[sbid.ToString()] = 1;
                        else
                            xBIDC[sbid.ToString()] = (int)xBIDC[sbid.ToString()] + 1;

                        foreach (DataRow dr in xPOSRow)
                        {
                            // Writes the block id back into the caller's kAllItemsSB rows, so that
                            // table needs a SAVED_BLOCKID column.
                            dr["SAVED_BLOCKID"] = sbid;
                        }
                    }
                    //old grouping
                    else
                    {
                        // A reused block adds no result rows; only its position count rises.
                        sbid = SBremainder;
                        if (!xBIDC.ContainsKey(sbid.ToString()))
                            xBIDC[sbid.ToString()] = 1;
                        else
                            xBIDC[sbid.ToString()] = (int)xBIDC[sbid.ToString()] + 1;

                        foreach (DataRow dr in xPOSRow)
                        {
                            dr["SAVED_BLOCKID"] = sbid;
                        }

                    }
                }

                foreach (String skey in xBIDC.Keys)
                {
                    DataRow xRow = xRCQ.NewRow();
                    xRow["BLOCKID"] = skey;
                    xRow["CC"] = xBIDC[skey];
                    xRCQ.Rows.Add(xRow);
                }
                // Rows are re-read in descending CC order. The passes below treat Rows[0], [1] and
                // [2] as the blocks with the most, second most and third most positions.
                xRCQ = this.DataRowToDataTable(xRCQ, xRCQ.Select("", "CC DESC"));
                int f = 0, s = 0, t = 0;
                if (xRCQ.Rows.Count > 0)
                {
                    // The most-shared block becomes block 0 in both the source rows and the
                    // result, with STYPE1 0.
                    int fbid = GetFieldAsInt(xRCQ.Rows[0], "BLOCKID");
                    foreach (DataRow xRow in kAllItemsSB.Rows)
                    {
                        if (this.GetFieldAsString(xRow, "SAVED_BLOCKID").ToString() == fbid.ToString())
                            xRow["SAVED_BLOCKID"] = 0;
                    }
                    foreach (DataRow xRow in xToTable.Rows)
                    {
                        if (this.GetFieldAsString(xRow, "BLOCKID").ToString() == fbid.ToString())
                        {
                            xRow["BLOCKID"] = 0;
                            xRow["STYPE1"] = 0;
                        }
                    }
                }
                if (xRCQ.Rows.Count > 1)
                {
                    // s and t stay 0 when there is no second or third block, so comparisons
                    // against them then match only the zeroed block.
                    s = GetFieldAsInt(xRCQ.Rows[1], "BLOCKID");
                }
                if (xRCQ.Rows.Count > 2)
                {
                    t = GetFieldAsInt(xRCQ.Rows[2], "BLOCKID");
                }
                if (xRCQ.Rows.Count > 1)
                {
                    // Example: four blocks with counts 4, 3, 2 and 1 for ids 1 to 4 end as
                    // follows: block 1 gets BLOCKID 0 and STYPE1 0, block 2 gets STYPE1 2, block 3
                    // gets STYPE1 3 and block 4 gets STYPE1 1.
                    int fbid = GetFieldAsInt(xRCQ.Rows[1], "BLOCKID");
                    foreach (DataRow xRow in xToTable.Rows)
                    {
                        if (this.GetFieldAsString(xRow, "BLOCKID").ToString() == fbid.ToString())
                            xRow["STYPE1"] = 2;
                        // Any block other than 0, s and t gets STYPE1 1. Rows of s keep the 2 set
                        // just above, and rows of t are left for the next pass.
                        if ((this.GetFieldAsString(xRow, "BLOCKID").ToString() != "0" && this.GetFieldAsString(xRow, "BLOCKID").ToString() != s.ToString()) && (this.GetFieldAsString(xRow, "BLOCKID").ToString() != "0" && this.GetFieldAsString(xRow, "BLOCKID").ToString() != t.ToString()))
                        {
                            xRow["STYPE1"] = 1;
                        }
                    }
                }
                if (xRCQ.Rows.Count > 2)
                {
                    int fbid = GetFieldAsInt(xRCQ.Rows[2], "BLOCKID");
                    foreach (DataRow xRow in xToTable.Rows)
                    {
                        if (this.GetFieldAsString(xRow, "BLOCKID").ToString() == fbid.ToString())
                        {
                            // Rows of the third-ranked block get 3.
                            xRow["STYPE1"] = 3;
                            if ((this.GetFieldAsString(xRow, "BLOCKID").ToString() != "0" && this.GetFieldAsString(xRow, "BLOCKID").ToString() != s.ToString()) && ((this.GetFieldAsString(xRow, "BLOCKID").ToString() != "0" && this.GetFieldAsString(xRow, "BLOCKID").ToString() != t.ToString())))
                            {
                                xRow["STYPE1"] = 1;
                            }
                        }
                    }
                }

            }
            // With a single block, every result row ends with BLOCKID 0 and STYPE1 0. With empty
            // input, the table has its columns but no rows.
            return xToTable;
        }
    }
}
