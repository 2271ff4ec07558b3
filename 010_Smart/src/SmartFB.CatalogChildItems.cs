/*
 * Prices the child items of a catalog entry and stores an order's per-type supplier choice.
 * GetCatalogChildItems reads SUBGOODS rows tied to a PGOODS parent and walks them in query order.
 * For each row it resolves the supplier and database to price from, through GetExternalSuppID and
 * GetExternalBID cached in local hashtables, or through a per-TYPEI substitute taken from
 * GetSubTypes. It then fills the cost and quote columns from GetCostQuoteByID or
 * GetCostQuoteByCodeBySupp. Rows that repeat the previous row's CODE, NAME1 and TYPEI reuse its
 * prices, and further PGOODS matches on NAME1 are added as numbered CHOPTION rows. SetSubTypes
 * rewrites one line of an order's TYPESUPP text with a new supplier and range.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Smart
{
    public partial class SmartFB
    {
        #region CATALOG
        /// <summary>
        /// Returns the query table with its priced columns filled in, plus any extra choice rows
        /// added at the end. kPars may be null; it is replaced by an empty Hashtable before it is
        /// first cloned.
        /// </summary>
        public DataTable GetCatalogChildItems(string kBID, string kToken, int kUserID, int SID1, int kItemID, int kOrderno, int kPGROUP, int kCID, int kPar1, Hashtable kPars)
        {
            DataTable dt = null;
            DataTable dtSubst = null;
            DataTable dtThisTable = null;
            DataTable dtJALNETIX = null;
            Hashtable ht;
            string BID = kBID;
            int ouSupplier = SID1;
            string smat;
            string cat;
            int retSupp;
            int retBID;
            int mkSupp;
            int Curgroup;
            int quoteid;
            int supp;
            int rowIndex = -1;
            string smat_prev = "";
            string catid_prev = "";
            int typei_prev = 0;
            string kChildWhereSQL = "";
            if (kPars != null)
            {
                if (kPars.ContainsKey("CHILDWHERESQL"))
                {
                    kChildWhereSQL = kPars["CHILDWHERESQL"].ToString();

                    kChildWhereSQL = kChildWhereSQL.Replace("DELETE", "");
                    kChildWhereSQL = kChildWhereSQL.Replace("UPDATE", "");
                    kChildWhereSQL = kChildWhereSQL.Replace("SELECT", "");
                }
            }
            // Asks whether SID1 belongs to another database. kBID and SID1 follow the answer, but
            // BID (used for GetSubTypes and for the per-row external lookups) follows it only when
            // SID1 is 40000 or more.
            ht = CheckIfExternalSupplier(kBID, kToken, kUserID, SID1, null, kPars);

            if (ht["BID"] != kBID)
            {
                kBID = ht["BID"].ToString();
                if (SID1 >= 40000) { BID = kBID; }
                SID1 = Convert.ToInt32(ht["SID"].ToString());
            }
            retSupp = SID1;
            retBID = Convert.ToInt32(kBID);
            if (ouSupplier == 1279 || kBID == "521") { kItemID = -1; }

            // Columns 1 to 11 are ID, ID1, ITEM, CODE, NAME, NAME1, SUPP, TYPEI, QTY, WIDTH and
            // HEIGHT, which the positional GROUP BY and ORDER BY rely on. The 0.00 columns are
            // placeholders filled per row. CHOPTION 0 marks a base row, and CODESUBST starts as
            // the row's own code.
            string SQL = "SELECT (SELECT FIRST 1 ID FROM PGOODS WHERE CODE=S.CODE and SUPP=S.SUPP) as ID,S.ID as ID1,S.ITEM,S.CODE,S.NAME,S.NAME1,S.SUPP,COALESCE(S.TYPEI,0) as TYPEI,S.QTY" +
    ",(SELECT FIRST 1 WIDTH FROM PGOODS WHERE CODE=S.CODE and SUPP=S.SUPP) as WIDTH,(SELECT FIRST 1 HEIGHT FROM PGOODS WHERE CODE=S.CODE and SUPP=S.SUPP) as HEIGHT,(SELECT FIRST 1 DEPTH FROM PGOODS WHERE CODE=S.CODE and SUPP=S.SUPP) as DEPTH,(SELECT FIRST 1 PICPATH FROM PGOODS WHERE CODE=S.CODE and SUPP=S.SUPP) as PICPATH" +
    ",0.00 as PG1,0.00 as PGQ,0.00 as COST,0.00 as QUOTE,0.00 as PROMOSUPP,0.00 as PROMOCONS,S.NAME as PGNAME,S.CODE as CODESUBST,0 as CHOPTION,S.PROP3,S.TYPE5,S.SPEC,S.ZC,S.ZQ,S.PAR1,S.PAR2,S.FTPROP1 ";
            // Both variants keep only sub-items whose PGOODS parent belongs to SID1 and whose
            // FLTI1 is null or 0.
            if (SID1 >= 40000)
            {
                SQL = SQL + " from SUBGOODS S LEFT OUTER JOIN  PGOODS ON S.ITEM=PGOODS.ID WHERE (FLTI1 is null or FLTI1=0) and PGOODS.SUPP=" + SID1.ToString() + " ";
            }
            else
            {
                SQL = SQL + " from SUBGOODS S,PGOODS where S.ITEM=PGOODS.ID and (FLTI1 is null or FLTI1=0) and PGOODS.SUPP=" + SID1.ToString() + " ";
            }
            // A kItemID of 0 or -1 lists the children of every item of the supplier.
            if (kItemID != -1 && kItemID != 0) SQL = SQL + " and PGOODS.ID=" + kItemID.ToString() + " ";
            if (kChildWhereSQL != "")
            {
                SQL = SQL + " and " + kChildWhereSQL + " ";
            }
            SQL = SQL + "GROUP BY 1,2,3,4,5,6,7,8,9,10,11,S.PROP3,S.TYPE5,S.SPEC,S.ZC,S.ZQ,S.PAR1,S.PAR2,FTPROP1 ";
            SQL = SQL + "ORDER BY S.CODE,S.NAME1,8";
            dt = QueryOpen(2, kBID, kToken, kUserID, SQL);

            if (ouSupplier == 1279 || kBID == "521") return dt;

            dtSubst = GetSubTypes(BID, kToken, kUserID, kOrderno);
            // Extra choice rows collect in this empty copy of dt's schema and are merged after the
            // loop, because adding rows to dt during the foreach over dt.Rows would throw.
            DataTable dtclone = dt.Clone();
            // The first cache maps a source supplier to "supplier-database", and the other two map
            // that pair to PRLISTTYPE and supplier name. This saves one lookup per row.
            Hashtable hsExternalBIDSuppID = new Hashtable();
            Hashtable hsExternalBIDSuppPRListType = new Hashtable();
            Hashtable hsExternalBIDSuppName = new Hashtable();
            foreach (DataRow row in dt.Rows)
            {
                rowIndex++;
                if (row["CHOPTION"].ToString() != "0") continue;

                retSupp = SID1;
                retBID = Convert.ToInt32(kBID);
                quoteid = 0;
                supp = 0;
                mkSupp = 0;
                dtThisTable = null;

                smat = "";
                cat = "";

                if (row["ID"] is DBNull == false) quoteid = Convert.ToInt32(row["ID"]);
                if (row["SUPP"] is DBNull == false) supp = Convert.ToInt32(row["SUPP"]);
                // Cache hit: for example, the value "7-12" gives supplier 7 and, only when
                // ouSupplier is 40000 or more, database 12. Otherwise retBID stays kBID.
                if (hsExternalBIDSuppID.ContainsKey(supp.ToString()))
                {
                    retSupp = Convert.ToInt32(hsExternalBIDSuppID[supp.ToString()].ToString().Split('-')[0]);
                    if (ouSupplier >= 40000)
                    {
                        retBID = Convert.ToInt32(hsExternalBIDSuppID[supp.ToString()].ToString().Split('-')[1]);
                    }
                }
                else
                {
                    // Below 40000 the supplier is used as is and the database stays kBID. The pair
                    // is still cached under the source supplier.
                    if (ouSupplier >= 40000)
                    {
                        retSupp = GetExternalSuppID(BID, kToken, kUserID, supp);
                        retBID = GetExternalBID(BID, kToken, kUserID, supp);
                    }
                    else retSupp = supp;
                    hsExternalBIDSuppID.Add(supp.ToString(), retSupp.ToString() + "-" + retBID.ToString());
                }

                if (row["TYPEI"] is DBNull == false) mkSupp = Convert.ToInt32(row["TYPEI"]);
                if (row["NAME1"] is DBNull == false) smat = row["NAME1"].ToString();
                if (row["CODE"] is DBNull == false) cat = row["CODE"].ToString();

                Curgroup = kPGROUP;

                if (rowIndex > 0 && row["CODE"].ToString() == catid_prev && smat_prev == smat && typei_prev == mkSupp)
                {
                    row["ID"] = dt.Rows[rowIndex - 1]["ID"];
                    row["COST"] = dt.Rows[rowIndex - 1]["COST"];
                    row["QUOTE"] = dt.Rows[rowIndex - 1]["QUOTE"];
                    row["PROMOSUPP"] = dt.Rows[rowIndex - 1]["PROMOSUPP"];
                    row["PROMOCONS"] = dt.Rows[rowIndex - 1]["PROMOCONS"];
                    row["PGNAME"] = dt.Rows[rowIndex - 1]["PGNAME"];
                    row["CODE"] = dt.Rows[rowIndex - 1]["CODE"];
                    row["NAME"] = dt.Rows[rowIndex - 1]["NAME"];
                    row["WIDTH"] = dt.Rows[rowIndex - 1]["WIDTH"];
                    row["HEIGHT"] = dt.Rows[rowIndex - 1]["HEIGHT"];
                    row["DEPTH"] = dt.Rows[rowIndex - 1]["DEPTH"];
                    row["SUPP"] = dt.Rows[rowIndex - 1]["SUPP"];
                    row["PICPATH"] = dt.Rows[rowIndex - 1]["PICPATH"];
                    continue;
                }
                smat_prev = smat;
                catid_prev = row["CODE"].ToString();
                typei_prev = mkSupp;

                // TYPEI values 10 and 12 to 16 take their supplier and range from the order's
                // substitute table. Any other TYPEI keeps the row's own supplier and kPGROUP.
                switch (mkSupp)
                {
                    case 10:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                        DataRow dr = Locate(dtSubst, "ID", mkSupp.ToString()); //arxiki katigoria
                        if (dr != null)
                        {
                            int mk = Convert.ToInt32(dr["SUPP"]);
                            // The substitute's PGQ becomes the range number; values of 0 or less
                            // become range 1.
                            int qt = Convert.ToInt32(dr["PGQ"]);
                            if (qt <= 0) qt = 1;
                            if (mk != -1 && mk != 0) //-1 denotes not in 0 not selected
                            {
                                supp = mk;

                                if (hsExternalBIDSuppID.ContainsKey(supp.ToString()))
                                {
                                    retSupp = Convert.ToInt32(hsExternalBIDSuppID[supp.ToString()].ToString().Split('-')[0]);
                                    retBID = Convert.ToInt32(hsExternalBIDSuppID[supp.ToString()].ToString().Split('-')[1]);
                                }
                                else
                                {
                                    retSupp = GetExternalSuppID(BID, kToken, kUserID, supp);
                                    retBID = GetExternalBID(BID, kToken, kUserID, supp);
                                    hsExternalBIDSuppID.Add(supp.ToString(), retSupp.ToString() + "-" + retBID.ToString());
                                }

                                row["SUPP"] = supp;
                                // The range table is reloaded only when the supplier or database
                                // changes. This relies on the returned table carrying SUPPID and
                                // BID in its ExtendedProperties.
                                if (dtJALNETIX == null || dtJALNETIX.ExtendedProperties["SUPPID"].ToString() != retSupp.ToString() || dtJALNETIX.ExtendedProperties["BID"].ToString() != retBID.ToString())
                                {
                                    dtJALNETIX = GetSupplierRanges(retBID.ToString(), kToken, kUserID, retSupp, kPars);
                                }
                                Curgroup = qt;
                            }

                            if (smat != "")
                            {
                                dtThisTable = QueryOpen(2, retBID.ToString(), kToken, kUserID, "SELECT ID,CODE,NAME,WIDTH,HEIGHT,DEPTH,PICPATH,SUPP,PRICE_CLASS,ADDX,ADDY,ADDZ,VARIATION_FAMILY,FTI1,FACTORYCODE,DISTYPE,FTA FROM PGOODS WHERE SUPP=" + retSupp.ToString() + " and NAME1='" + smat.Replace("'", "''") + "'");
                                if (dtThisTable.Rows.Count > 0)
                                {
                                    quoteid = Convert.ToInt32(dtThisTable.Rows[0]["ID"]);
                                    row["CODESUBST"] = dtThisTable.Rows[0]["CODE"].ToString();
                                }
                            }
                            else
                            {
                                dtThisTable = QueryOpen(2, retBID.ToString(), kToken, kUserID, "SELECT ID,CODE,WIDTH,HEIGHT,DEPTH,PICPATH,SUPP,PRICE_CLASS,ADDX,ADDY,ADDZ,VARIATION_FAMILY,FTI1,FACTORYCODE,DISTYPE,FTA FROM PGOODS WHERE SUPP=" + retSupp.ToString() + " and CODE='" + cat.Replace("'", "''") + "'");
                                if (dtThisTable.Rows.Count > 0)
                                {
                                    quoteid = Convert.ToInt32(dtThisTable.Rows[0]["ID"]);
                                    row["CODESUBST"] = dtThisTable.Rows[0]["CODE"].ToString();
                                }
                            }
                        }
                        break;
                }
                // PRLISTTYPE and the supplier name are cached per supplier-database pair. If the
                // SUPP row is not found, nothing is cached, PRListType stays 0 and the next row
                // asks again.
                int PRListType = 0;
                string suppname = "";
                if (hsExternalBIDSuppPRListType.ContainsKey(retSupp.ToString() + "-" + retBID.ToString()))
                {
                    PRListType = Convert.ToInt32(hsExternalBIDSuppPRListType[retSupp.ToString() + "-" + retBID.ToString()]);
                    suppname = hsExternalBIDSuppName[retSupp.ToString() + "-" + retBID.ToString()].ToString();
                }
                else
                {
                    DataTable dtSupp = QueryOpen1(2, retBID.ToString(), "SELECT ID,NAME,PRLISTTYPE FROM SUPP WHERE ID=" + retSupp.ToString());
                    if (dtSupp.Rows.Count > 0)
                    {
                        PRListType = GetFieldAsInt(dtSupp.Rows[0], "PRLISTTYPE");
                        suppname = GetFieldAsString(dtSupp.Rows[0], "NAME");
                        hsExternalBIDSuppPRListType[retSupp.ToString() + "-" + retBID.ToString()] = PRListType;
                        hsExternalBIDSuppName[retSupp.ToString() + "-" + retBID.ToString()] = suppname;
                    }
                }

                // Makes sure the range table matches the final pair before Curgroup is clamped
                // against it.
                if (dtJALNETIX == null || dtJALNETIX.ExtendedProperties["SUPPID"].ToString() != retSupp.ToString() || dtJALNETIX.ExtendedProperties["BID"].ToString() != retBID.ToString())
                {
                    dtJALNETIX = GetSupplierRanges(retBID.ToString(), kToken, kUserID, retSupp, kPars);
                }

                // Keeps the range number within the supplier's ranges. For example, kPGROUP 5 with
                // 3 ranges gives Curgroup 3.
                if (dtJALNETIX.Rows.Count < Curgroup)
                {
                    Curgroup = dtJALNETIX.Rows.Count;
                }

                // Each call gets its own copy of the parameters, so the SUPPID and CLIENTID
                // overrides never reach the caller's kPars.
                if (kPars == null) kPars = new Hashtable();
                Hashtable rr = (Hashtable)kPars.Clone();
                if (rr.ContainsKey("SUPPID")) rr["SUPPID"] = retSupp; else rr.Add("SUPPID", retSupp);
                rr["CLIENTID"] = -1; //fkclient

                // List type 0 prices by PGOODS ID. A non-substitute row whose query gave no ID
                // first looks up its CODE in the resolved supplier.
                if (PRListType == 0)
                {
                    if (quoteid == 0 && mkSupp != 10 && mkSupp != 12 && mkSupp != 13 && mkSupp != 14 && mkSupp != 15 && mkSupp != 16)
                    {
                        dtThisTable = QueryOpen(2, retBID.ToString(), kToken, kUserID, "SELECT ID,CODE,WIDTH,HEIGHT,DEPTH,PICPATH,SUPP,PRICE_CLASS,ADDX,ADDY,ADDZ,VARIATION_FAMILY,FTI1,FACTORYCODE,DISTYPE,FTA,TYPEID FROM PGOODS WHERE SUPP=" + retSupp.ToString() + " and CODE='" + cat.Replace("'", "''") + "'");
                        if (dtThisTable.Rows.Count > 0)
                        {
                            quoteid = Convert.ToInt32(dtThisTable.Rows[0]["ID"]);
                        }
                    }
                    ht = GetCostQuoteByID(retBID.ToString(), kToken, kUserID, quoteid, Curgroup, 0, 0, 0, rr);
                }
                else
                {
                    //=> EXCEL price list, search for item code first
                    DataRow rx = null;
                    if (dtThisTable != null && dtThisTable.Rows.Count > 0)
                    {
                        rx = dtThisTable.Rows[0];
                    }
                    else
                    {
                        rx = row;
                    }

                    if (rx != null)
                    {
                        //we have the code
                        Hashtable rr2 = (Hashtable)rr.Clone();
                        if (mkSupp == 10 || mkSupp == 12 || mkSupp == 13 || mkSupp == 14 || mkSupp == 15 || mkSupp == 16)
                        {
                            //first range
                            if (dtJALNETIX.Rows.Count >= Curgroup)
                            {
                                // Substitute rows name the range at 1-based position Curgroup.
                                rr2["RANGENAME"] = GetFieldAsString(dtJALNETIX.Rows[Curgroup - 1], "QUOTENAME");
                            }
                            else
                            {
                                rr2["RANGENAME"] = GetFieldAsString(dtJALNETIX.Rows[0], "QUOTENAME");
                            }
                        }
                        else
                        {
                            //first range
                            if (dtJALNETIX.Rows.Count >= kPGROUP)
                            {
                                // Other rows name the range from the caller's unclamped kPGROUP,
                                // and fall back to the first range when kPGROUP exceeds the range
                                // count.
                                rr2["RANGENAME"] = GetFieldAsString(dtJALNETIX.Rows[kPGROUP - 1], "QUOTENAME");
                            }
                            else
                            {
                                rr2["RANGENAME"] = GetFieldAsString(dtJALNETIX.Rows[0], "QUOTENAME");
                            }
                        }
                        rr2["SUPPID"] = retSupp;
                        rr2["ORIGSUPPID"] = supp;
                        if (suppname != "")
                        {
                            rr2["SUPPNAME"] = suppname;
                        }
                        rr2["ISIDM"] = 0;
                        rr2["PRLISTTYPE"] = PRListType;
                        ht = GetCostQuoteByCodeBySupp(retBID.ToString(), kToken, kUserID, GetFieldAsString(rx, "CODE"), GetFieldAsInt(rx, "SUPP"), Curgroup, 0, 0, 0, rr2);
                    }
                    else
                    {
                        ht = GetCostQuoteByID(retBID.ToString(), kToken, kUserID, quoteid, Curgroup, 0, 0, 0, rr);
                    }
                    //==>EXCEL PRICE LIST
                }

                // ID is written even when no quote came back. In that case the priced columns keep
                // their 0.00 placeholders.
                row["ID"] = quoteid;
                if (ht != null)
                {
                    row["COST"] = ht["COST"];
                    row["QUOTE"] = ht["QUOTE"];
                    row["PROMOSUPP"] = ht["PROMOSUPP"];
                    row["PROMOCONS"] = ht["PROMOCONS"];
                    row["PGNAME"] = ht["PGNAME"];
                    row["CODE"] = ht["CODE"];
                    row["NAME"] = ht["NAME"];
                    row["WIDTH"] = ht["WIDTH"];
                    row["HEIGHT"] = ht["HEIGHT"];
                    row["DEPTH"] = ht["DEPTH"];
                }
                // PGQ records the range actually used, after substitution and clamping.
                row["PGQ"] = Curgroup;


                // For TYPEI 10, when the first NAME1 match priced to "!NOTIN!" or a blank code,
                // the later matches are tried in order until one gives a real code. For example,
                // with matches A, B and C, if B prices with a code then C is not tried.
                if (mkSupp == 10 && (row["CODE"].ToString() == "!NOTIN!" || row["CODE"].ToString().Trim() == "") && dtThisTable != null && dtThisTable.Rows.Count > 1 && smat != "")
                {
                    for (int i1 = 1; i1 < dtThisTable.Rows.Count; i1++)
                    {
                        if (row["CODE"].ToString() == "!NOTIN!" || row["CODE"].ToString().Trim() == "")
                        {
                            quoteid = Convert.ToInt32(dtThisTable.Rows[i1]["ID"]);
                            row["CODESUBST"] = dtThisTable.Rows[i1]["CODE"].ToString();
                            row["PICPATH"] = dtThisTable.Rows[i1]["PICPATH"].ToString();
                            rr = (Hashtable)kPars.Clone();
                            if (rr.ContainsKey("SUPPID")) rr["SUPPID"] = retSupp; else rr.Add("SUPPID", retSupp);
                            rr["CLIENTID"] = -1; //fkclient
                            ht = GetCostQuoteByID(retBID.ToString(), kToken, kUserID, quoteid, Curgroup, 0, 0, 0, rr);
                            row["ID"] = quoteid;
                            row["COST"] = ht["COST"];
                            row["QUOTE"] = ht["QUOTE"];
                            row["PROMOSUPP"] = ht["PROMOSUPP"];
                            row["PROMOCONS"] = ht["PROMOCONS"];
                            row["PGNAME"] = ht["PGNAME"];
                            row["CODE"] = ht["CODE"];
                            row["NAME"] = ht["NAME"];
                            row["WIDTH"] = ht["WIDTH"];
                            row["HEIGHT"] = ht["HEIGHT"];
                            row["DEPTH"] = ht["DEPTH"];
                            row["PGQ"] = Curgroup;
                        }
                    }
                }

                // supp equals SID1 only when neither external resolution nor substitution replaced
                // it.
                if (supp == SID1)
                {
                    row["SUPP"] = ouSupplier; // επιστρέφει τον αρχικό προμηθευτή σε περίπτωση που το item αλλάζει supplier
                }
                else
                {
                    // When pricing came from another database, the row reports the local supplier
                    // whose CATEXTLINK is "database,supplier", for example "12,55", if one exists.
                    if (kBID != BID && mkSupp != 10 && mkSupp != 12 && mkSupp != 13 && mkSupp != 14 && mkSupp != 15 && mkSupp != 16)
                    {
                        DataTable dtsubst = null;
                        dtsubst = QueryOpen(2, BID, kToken, kUserID, "SELECT ID,NAME FROM SUPP WHERE CATEXTLINK='" + retBID.ToString() + "," + supp.ToString() + "'");
                        if (dtsubst.Rows.Count > 0) row["SUPP"] = dtsubst.Rows[0]["ID"];
                    }
                }

                if (smat != "" && mkSupp != 10 && mkSupp != 12 && mkSupp != 13 && mkSupp != 14 && mkSupp != 15 && mkSupp != 16)
                {
                    dtThisTable = QueryOpen(2, retBID.ToString(), kToken, kUserID, "SELECT ID,CODE,WIDTH,HEIGHT,DEPTH,PICPATH FROM PGOODS WHERE SUPP=" + retSupp.ToString() + " and NAME1='" + smat.Replace("'", "''") + "'");
                }
                // Every match after the first becomes an extra row copied from the priced base
                // row. It is numbered CHOPTION 1, 2 and so on and repriced by its own ID, so 3
                // matches give 2 extra rows.
                if (smat != "" && dtThisTable != null && dtThisTable.Rows.Count > 1)
                {
                    //===>CHOICE
                    for (int i1 = 1; i1 < dtThisTable.Rows.Count; i1++)
                    {
                        dtclone.ImportRow(row);
                        DataRow row1 = dtclone.Rows[dtclone.Rows.Count - 1];

                        row1["CHOPTION"] = i1;
                        quoteid = Convert.ToInt32(dtThisTable.Rows[i1]["ID"]);
                        row1["CODESUBST"] = dtThisTable.Rows[i1]["CODE"].ToString();
                        row1["PICPATH"] = dtThisTable.Rows[i1]["PICPATH"].ToString();
                        rr = (Hashtable)kPars.Clone();
                        if (rr.ContainsKey("SUPPID")) rr["SUPPID"] = retSupp; else rr.Add("SUPPID", retSupp);
                        rr["CLIENTID"] = -1; //fkclient
                        ht = GetCostQuoteByID(retBID.ToString(), kToken, kUserID, quoteid, Curgroup, 0, 0, 0, rr);
                        row1["ID"] = quoteid;
                        row1["COST"] = ht["COST"];
                        row1["QUOTE"] = ht["QUOTE"];
                        row1["PROMOSUPP"] = ht["PROMOSUPP"];
                        row1["PROMOCONS"] = ht["PROMOCONS"];
                        row1["PGNAME"] = ht["PGNAME"];
                        row1["CODE"] = ht["CODE"];
                        row1["NAME"] = ht["NAME"];
                        row1["WIDTH"] = ht["WIDTH"];
                        row1["HEIGHT"] = ht["HEIGHT"];
                        row1["DEPTH"] = ht["DEPTH"];
                        row1["PGQ"] = Curgroup;
                    }
                }
            }
            // Choice rows are appended after all base rows, not next to the row they came from.
            if (dtclone.Rows.Count > 0)
            {
                foreach (DataRow row in dtclone.Rows)
                {
                    dt.ImportRow(row);
                }
            }
            return dt;
        }
        /// <summary>
        /// Returns the supplier ID that CheckIfExternalSupplier maps SID to when the reported
        /// database differs from kBID, and SID unchanged otherwise.
        /// </summary>
        private int GetExternalSuppID(string kBID, string kToken, int kUserID, int SID)
        {
            Hashtable ht;
            int SSID = SID;
            ht = CheckIfExternalSupplier(kBID, kToken, kUserID, SID, null, null);
            if (ht["BID"] != kBID)
            {
                kBID = ht["BID"].ToString();
                SSID = Convert.ToInt32(ht["SID"].ToString());
            }
            return SSID;
        }
        /// <summary>
        /// Same lookup as GetExternalSuppID, but returns the database ID, which must parse as an
        /// integer.
        /// </summary>
        private int GetExternalBID(string kBID, string kToken, int kUserID, int SID)
        {
            Hashtable ht;
            int SSID = SID;
            ht = CheckIfExternalSupplier(kBID, kToken, kUserID, SID, null, null);
            if (ht["BID"] != kBID)
            {
                kBID = ht["BID"].ToString();
                SSID = Convert.ToInt32(ht["SID"].ToString());
            }
            return Convert.ToInt32(kBID);
        }
        /// <summary>
        /// Rewrites the TYPESUPP line for kTypei in order kOrderno, setting the supplier to kSupp
        /// and the range to kNewPGQ (1-based), and leaves every other line as it was. Returns 1 in
        /// every case, including when the order is not found and nothing is written.
        /// </summary>
        public int SetSubTypes(string kBID, string kToken, int kUserID, int kOrderno, int kTypei, int kSupp, int kNewPGQ, Hashtable kPars)
        {
            DataTable dt = null;
            string supplier = "";
            string sout = "";
            dt = QueryOpen(1, kBID, kToken, kUserID, "SELECT TYPESUPP FROM ORDERS WHERE ORDERNO=" + kOrderno.ToString());
            if (dt.Rows.Count > 0)
            {
                supplier = dt.Rows[0]["TYPESUPP"].ToString();
                string kspliter = Environment.NewLine;
                char[] splitter = kspliter.ToCharArray();
                string[] ss = supplier.Split(splitter);
                int k = 0;
                foreach (string s in ss)
                {
                    if (s == "") continue;
                    // Non-empty lines are numbered from 9, so kTypei 12 selects the fourth
                    // non-empty line.
                    int ctypei = 9 + k;
                    k++;
                    if (ctypei == kTypei)
                    {
                        string p1 = s.Split('|')[0].ToString(); //προμηθευτής
                        int p2, p3, p4;
                        // The selected line needs at least four '|'-separated fields, with fields
                        // two to four blank or integer, or the split or the conversion throws.
                        string p2c = s.Split('|')[1];
                        string p3c = s.Split('|')[2];
                        string p4c = s.Split('|')[3];
                        p2 = 0;
                        p3 = 0;
                        p4 = 0;
                        if (true)
                        {
                            if (p2c.Trim() == "") p2c = "0";
                            p2 = Convert.ToInt32(p2c);
                        }
                        if (true)
                        {
                            if (p3c.Trim() == "")
                            {
                                p3c = "0";
                            }
                            p3 = Convert.ToInt32(p3c);
                        }
                        if (true)
                        {
                            if (p4c.Trim() == "")
                            {
                                p4c = "0";
                            }
                            p4 = Convert.ToInt32(p4c);
                        }

                        // The parsed values are replaced by the new supplier and range. Field one
                        // is the only part of the old line that is kept.
                        p2 = kSupp;
                        p3 = kNewPGQ;
                        string sx;
                        sx = "";
                        DataTable dt2 = QueryOpen(2, kBID, kToken, kUserID, "SELECT ID,NAME FROM SUPP WHERE ID=" + kSupp.ToString());
                        DataTable dtJALNETIX = GetSupplierRanges(kBID, kToken, kUserID, p2, kPars);
                        string n2 = "";
                        string n4 = "";
                        if (dt2.Rows.Count > 0) n2 = dt2.Rows[0]["NAME"].ToString();
                        // The range name is filled only when kNewPGQ is within the supplier's
                        // range count.
                        if (dtJALNETIX.Rows.Count >= p3) n4 = dtJALNETIX.Rows[p3 - 1]["QUOTENAME"].ToString();

                        // For example, kSupp 55 with kNewPGQ 3 produces p1, then "|55|3|3|", then
                        // the supplier name, then "||", then the range name and a closing "|".
                        sx = p1 + "|" + p2.ToString() + "|" + p3.ToString() + "|" + p3.ToString() + "|" + n2.ToString() + "||" + n4 + "|";

                        sout = sout + sx + kspliter;
                    }
                    else
                        sout = sout + s + kspliter;
                }
                // The whole text is written back with quotes doubled. Every kept line ends with a
                // newline and the empty pieces are dropped.
                dt = QueryOpen(1, kBID, kToken, kUserID, "UPDATE ORDERS SET TYPESUPP='" + sout.Replace("'", "''") + "' WHERE ORDERNO=" + kOrderno.ToString());
            }
            return 1;
        }
        #endregion
    }
}
