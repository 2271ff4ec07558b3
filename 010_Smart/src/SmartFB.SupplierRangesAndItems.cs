/*
 * Reads supplier price ranges and catalogue items from a Firebird database and turns them into
 * cost and quote figures for an item in a chosen range. Most lookups first pass the supplier
 * through CheckIfExternalSupplier. When that returns a different BID, they switch to that BID and
 * its SID before querying, and item searches then write the caller's own supplier id back into
 * each row's SUPP column. GetCostQuoteByID builds on GetSupplierRanges to pick a range by position
 * and read the item's PRICES row. It optionally rescales that row by a ratio of GetT150Multiplier
 * values and passes the amounts, with a discount-type row, to GetCostQuotePrices. GetMTMDoors
 * chains the size search GetItemsByWHWithGenName20 into GetCostQuoteByID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using FirebirdSql.Data.FirebirdClient;

namespace Smart
{
    public partial class SmartFB
    {

        /// <summary>
        /// Builds one row per price range of supplier SID, with a fixed column layout. The rows
        /// come from one of three sources: SUPP_PROPS records when the supplier's ISIDM is 1, the
        /// SUPPGM table as stored when SUPPFTM1 is blank, or the lines of SUPPFTM1 matched against
        /// SUPPGM. GetCostQuoteByID indexes the result by position, so row order matters.
        /// </summary>
        public DataTable GetSupplierRanges(string kBID, string kToken, int kUserID, int SID, Hashtable kPars)
        {
            DataTable sft = null;
            
            DataTable DT = new DataTable();
            DataTable DTG = null;
            DataRow NR;
            Hashtable htex = null;


            int isidm = 0;
            // The SUPP row for SID is read first because its ISIDM and SUPPFTM1 fields decide
            // which branch builds the ranges.
            sft = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + SID.ToString());
            if (sft.Rows.Count > 0)
            {
                // External-supplier redirection happens only when the supplier exists locally. On
                // a switch, SUPP is re-read from the other database under the returned SID, and
                // every later query uses that BID and SID.
                htex = CheckIfExternalSupplier(kBID, kToken, kUserID, SID, sft.Rows[0], kPars);
                if (htex["BID"] != kBID)
                {
                    kBID = htex["BID"].ToString();
                    SID = Convert.ToInt32(htex["SID"].ToString());
                    sft = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + SID.ToString());
                }
            }
            
            
            // ISIDM is treated as 0 when the row is missing or the field is NULL, so only an
            // explicit 1 selects the SUPP_PROPS branch.
            if (sft.Rows.Count > 0)
            {
                if (sft.Rows[0]["ISIDM"] != DBNull.Value)
                {
                    isidm = Convert.ToInt32(sft.Rows[0]["ISIDM"]);
                }
            }
            // RECTYPE 210 rows are sorted by the concatenation of PPROP1 and PPROP2, and this
            // order becomes the order of the range rows and their positional IDs.
            if (isidm == 1) DTG = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + SID.ToString() + " AND RECTYPE=210 ORDER BY (PPROP1 || PPROP2)");
            else DTG = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPPGM WHERE SUPPID=" + SID.ToString());

            // The column set is created before the early return, so callers get the same schema
            // even when the supplier is not found.
            DT.Columns.Add(NewField("ID", "System.Int32"));
            DT.Columns.Add(NewField("COSTNAME", "System.String"));
            DT.Columns.Add(NewField("QUOTENAME", "System.String"));
            DT.Columns.Add(NewField("PGCOST", "System.Int32"));
            DT.Columns.Add(NewField("PGQUOTE", "System.Int32"));
            DT.Columns.Add(NewField("RANGENAME", "System.String"));
            DT.Columns.Add(NewField("SUBSTSTR", "System.String"));
            DT.Columns.Add(NewField("FILTER", "System.String"));
            DT.Columns.Add(NewField("ISFACT", "System.String"));
            DT.Columns.Add(NewField("TBA1", "System.String"));
            DT.Columns.Add(NewField("ISCOST", "System.String"));
            DT.Columns.Add(NewField("ISCALC", "System.String"));
            DT.Columns.Add(NewField("ISCALCFROMGROUP", "System.Int32"));
            DT.Columns.Add(NewField("ISSELLCALC", "System.String")); 
            DT.Columns.Add(NewField("SIGN", "System.String"));
            DT.Columns.Add(NewField("COEF", "System.Double"));
            DT.Columns.Add(NewField("SIGN0", "System.String"));
            DT.Columns.Add(NewField("COEF0", "System.Double"));
            DT.Columns.Add(NewField("MARGINGRP", "System.Int32"));
            DT.Columns.Add(NewField("PSERIESNO", "System.Int32"));
            DT.Columns.Add(NewField("PRANGEKEY", "System.String"));
            DT.Columns.Add(NewField("PICPATH", "System.String"));


            // SUPPID and BID record the supplier and database actually queried, which after
            // redirection can differ from the arguments.
            DT.ExtendedProperties.Add("SUPPID", SID);
            DT.ExtendedProperties.Add("BID", kBID);

            // An unknown supplier yields a table with columns but no rows.
            if (sft.Rows.Count == 0) return DT;

            // In the SUPP_PROPS branch every range gets neutral pricing defaults: divide by 1,
            // multiply by 1, margin group 0 and ISSELLCALC 1. Only the names, the group number in
            // PPROP3, the series number and the range key come from the record.
            if (isidm == 1)
            {
                // The ID column is the zero-based position of the row in this result, not a
                // database key.
                int DTGNO = 0;
                foreach (DataRow DRG in DTG.Rows)
                {
                    NR = DT.NewRow();
                    NR["ID"] = DTGNO;
                    // Cost and quote names are the same text, for example PPROP1 "Oak" and PPROP2
                    // "Natural" give "Oak Natural".
                    NR["COSTNAME"] = DRG["PPROP1"].ToString() + " " + DRG["PPROP2"].ToString();
                    NR["QUOTENAME"] = DRG["PPROP1"].ToString() + " " + DRG["PPROP2"].ToString();
                    NR["PGCOST"] = Convert.ToInt32(DRG["PPROP3"]);
                    NR["PGQUOTE"] = Convert.ToInt32(DRG["PPROP3"]);
                    NR["FILTER"] = "";
                    NR["ISFACT"] = "N";
                    NR["TBA1"] = "";
                    NR["ISCALC"] = "0";
                    NR["ISCALCFROMGROUP"] = "0";
                    NR["ISSELLCALC"] = 1;
                    NR["MARGINGRP"] = "0";
                    NR["SIGN"] = "/";
                    NR["COEF"] = "1";
                    NR["SIGN0"] = "*";
                    NR["COEF0"] = "1";
                    NR["SUBSTSTR"] = "";
                    NR["PSERIESNO"] = DRG["SERIESNO"];
                    NR["PRANGEKEY"] = DRG["PPROP1"].ToString();
                    NR["PICPATH"] = "";
                    DT.Rows.Add(NR);
                    DTGNO++;
                }

                return DT;
            }

            // A blank SUPPFTM1 means every SUPPGM row becomes a range, in the order the query
            // returns them, with the quote name taken from PGNAME.
            if (sft.Rows[0]["SUPPFTM1"].ToString() == "")
            {
                int DTGNO = 0;
                foreach (DataRow DRG in DTG.Rows)
                {
                    NR = DT.NewRow();
                    NR["ID"] = DTGNO;
                    NR["COSTNAME"] = "Cost " + Convert.ToInt32(DRG["FLDI1"]).ToString();
                    NR["QUOTENAME"] = DRG["PGNAME"].ToString();
                    NR["PGCOST"] = Convert.ToInt32(DRG["FLDI1"]);
                    NR["PGQUOTE"] = Convert.ToInt32(DRG["FLDI1"]);
                    NR["FILTER"] = DRG["FLDA1"].ToString();
                    NR["ISFACT"] = DRG["ISFACT"].ToString();
                    NR["TBA1"] = DRG["TBA1"].ToString();
                    NR["ISCALC"] = DRG["ISCALC"].ToString();
                    // Blank or NULL FLDI2 is set to 0 on the source SUPPGM row itself, so
                    // ISCALCFROMGROUP always receives a number.
                    if ((DRG["FLDI2"].ToString() == "") || (DRG["FLDI2"] is DBNull)) DRG["FLDI2"] = 0;
                    NR["ISCALCFROMGROUP"] = DRG["FLDI2"].ToString();
                    NR["ISSELLCALC"] = DRG["ISSELLCALC"].ToString();

                    // MARGINGRP is normalised the same way, with the value trimmed before the
                    // blank test.
                    if ((DRG["MARGINGRP"].ToString().Trim() == "") || (DRG["MARGINGRP"] is DBNull)) DRG["MARGINGRP"] = 0;
                    NR["MARGINGRP"] = DRG["MARGINGRP"].ToString();


                    NR["SIGN"] = DRG["SIGN"].ToString();
                    NR["COEF"] = DRG["COEF"].ToString();
                    NR["SIGN0"] = DRG["SIGN0"].ToString();
                    NR["COEF0"] = DRG["COEF0"].ToString();
                    NR["SUBSTSTR"] = "";
                    NR["PICPATH"] = "";
                    // Ranges built from SUPPGM carry no series, marked by -1 and the key "-1".
                    NR["PSERIESNO"] = -1;
                    NR["PRANGEKEY"] = "-1";
                    DT.Rows.Add(NR);
                    DTGNO++;
                }               
            }
            else
            {
                // NRID counts only lines that matched a SUPPGM row, so IDs stay consecutive even
                // when lines are skipped.
                int NRID = 0;
                string LASTRANG = sft.Rows[0]["SUPPFTM1"].ToString();
                // Splitting on each character of the newline sequence separately leaves empty
                // entries between CR and LF. The blank-line test below skips those entries.
                char[] c10 = Environment.NewLine.ToCharArray();
                String[] LASTRANGS = LASTRANG.Split(c10);
                foreach (string LASTRANGL in LASTRANGS)
                {
                   
                    string sRANGENAME = "";
                    string sRANGENO = "";
                    string substStr = "";
                    string picPath = "";
                    string LR = LASTRANGL;
                    if (LASTRANGL != "")
                    {
                        // Each line has the form name, group number, then optional extras. The
                        // trailing comma guarantees at least two parts. For example "Premium,3"
                        // becomes "Premium,3," and splits into "Premium", "3" and an empty string.
                        LR = LR + ",";
                        String[] LRL = LR.Split(',');
                        if (LRL.Length >= 1) sRANGENAME = LRL[0];
                        // Only the group number is trimmed. The range name keeps any surrounding
                        // spaces as written.
                        if (LRL.Length >= 2) sRANGENO = LRL[1].Trim();
                        substStr = "";
                        // The extras from the third part onward are either a picture entry
                        // containing jpg= in any case, or substitution text. For example
                        // "Premium,3,A=B,C=D,jpg=x.png" gives substStr "A=B,C=D" and picPath
                        // "x.png". Empty parts are skipped.
                        if (LRL.Length >= 3)
                        {
                            for (int xrs = 2; xrs < LRL.Length; xrs++)
                            {
                                if (LRL[xrs] != "")
                                {
                                    if (LRL[xrs].ToLower().Contains("jpg=") == false)
                                    {
                                        if (substStr == "") substStr = LRL[xrs];
                                        else substStr = substStr + "," + LRL[xrs];
                                    }
                                    else
                                    {
                                        // When several jpg= entries appear on one line, the last
                                        // one wins.
                                        picPath = LRL[xrs];
                                        picPath = picPath.Replace("JPG=", "");
                                        picPath = picPath.Replace("jpg=", "");
                                    }
                                }
                            }
                        }
                        // The range number from the line is looked up in the FLDI1 column of
                        // SUPPGM. A line whose number has no match produces no row.
                        DataRow DRG = Locate(DTG, "FLDI1", sRANGENO);
                        if (DRG != null)
                        {
                            NR = DT.NewRow();
                            NR["ID"] = NRID;
                            NR["COSTNAME"] = "Cost " + Convert.ToInt32(DRG["FLDI1"]).ToString();
                            // The quote name comes from the SUPPFTM1 line, while cost figures,
                            // flags and coefficients come from the matched SUPPGM row.
                            NR["QUOTENAME"] = sRANGENAME;
                            NR["PGCOST"] = Convert.ToInt32(DRG["FLDI1"]);
                            NR["PGQUOTE"] = Convert.ToInt32(DRG["FLDI1"]);
                            NR["FILTER"] = DRG["FLDA1"].ToString();
                            NR["ISFACT"] = DRG["ISFACT"].ToString();
                            NR["TBA1"] = DRG["TBA1"].ToString();
                            NR["ISCALC"] = DRG["ISCALC"].ToString();
                            if ((DRG["FLDI2"].ToString() == "") || (DRG["FLDI2"] is DBNull)) DRG["FLDI2"] = 0;
                            NR["ISCALCFROMGROUP"] = DRG["FLDI2"].ToString();
                            NR["ISSELLCALC"] = DRG["ISSELLCALC"].ToString();
                            NR["MARGINGRP"] = 0;
                            if ((DRG["MARGINGRP"].ToString().Trim() == "") || (DRG["MARGINGRP"] is DBNull)) DRG["MARGINGRP"] = 0;
                            NR["MARGINGRP"] = DRG["MARGINGRP"].ToString();

                            NR["SIGN"] = DRG["SIGN"].ToString();
                            NR["COEF"] = DRG["COEF"].ToString();
                            NR["SIGN0"] = DRG["SIGN0"].ToString();
                            NR["COEF0"] = DRG["COEF0"].ToString();
                            // The substitution text is kept per range. GetCostQuoteByID later
                            // feeds it to ConvertCode to rewrite the item code.
                            NR["SUBSTSTR"] = substStr;
                            NR["PICPATH"] = picPath;
                            NR["PSERIESNO"] = -1;
                            DT.Rows.Add(NR);
                            NRID++;
                        }
                    }
                }
            }
          
            return DT;
        }
        /// <summary>
        /// Returns PRLISTTYPE, ISIDM and SUPPTYPEI for supplier SID as integers. Each defaults to 0
        /// when the supplier row or the field is missing. Unlike the other lookups, the supplier is
        /// read only from the given BID, without external redirection.
        /// </summary>
        private Hashtable GetPricelistTypes(string kBID, string kToken, int kUserID, int SID)
        {
            Hashtable ht = new Hashtable();
            DataTable sft = null;
            ht.Add("PRLISTTYPE",0);            
            ht.Add("ISIDM", 0);
            ht.Add("SUPPTYPEI", 0);

            sft = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + SID.ToString());
            if (sft.Rows.Count > 0)
            {
                if (sft.Rows[0]["ISIDM"] != DBNull.Value)
                {
                    ht["ISIDM"] = Convert.ToInt32(sft.Rows[0]["ISIDM"].ToString());
                }
                if (sft.Rows[0]["SUPPTYPEI"] != DBNull.Value)
                {
                    ht["SUPPTYPEI"] = Convert.ToInt32(sft.Rows[0]["SUPPTYPEI"].ToString());
                }
                if (sft.Rows[0]["PRLISTTYPE"] != DBNull.Value)
                {
                    ht["PRLISTTYPE"] = Convert.ToInt32(sft.Rows[0]["PRLISTTYPE"].ToString());
                }
            }
            return ht;
        }
        /// <summary>
        /// Finds catalogue items of the supplier in kPars["SUPP"] whose NAME1 equals kPars["NAME1"]
        /// exactly. Without a SUPP entry the supplier is 0, and without NAME1 the match is on an
        /// empty name.
        /// </summary>
        public DataTable GetItemsByCodeByGenName(string kBID, string kToken, int kUserID, Hashtable kPars)
        {
            DataTable DT = null;
            string mBID = kBID;
            int SID = 0;
            int SID0 = 0;
            string CODE = "";
            string NAME1 =  "";
            if (kPars != null)
            {
                if (kPars.ContainsKey("SUPP")) SID = Convert.ToInt32(kPars["SUPP"]);
                if (kPars.ContainsKey("CODE")) CODE = kPars["CODE"].ToString();
                if (kPars.ContainsKey("NAME1")) NAME1 = kPars["NAME1"].ToString();
            }
            SID0 = SID;
            // SID0 is the supplier number in the database actually queried, while SID stays the
            // caller's number.
            Hashtable htext = CheckIfExternalSupplier(kBID, kToken, kUserID, SID, null, kPars);
            if (htext["BID"] != kBID)
            {
                kBID = htext["BID"].ToString();
                SID0 = Convert.ToInt32(htext["SID"].ToString());
            }      
            // Single quotes in the name are doubled so the value stays a single SQL string
            // literal.
            string SQL = "SELECT * FROM PGOODS WHERE NAME1='" + NAME1.Replace("'", "''") +  "' and SUPP=" + SID0.ToString();
            DT = QueryOpen(2, kBID, kToken, kUserID, SQL);
            // The SUPP column of each returned row is overwritten in memory with the caller's
            // supplier id. Callers therefore see their own numbering even when the rows came from
            // an external database.
            foreach (DataRow DR in DT.Rows)
            {
                DR["SUPP"] = SID;
            }
            return DT;
        }           
        /// <summary>
        /// Returns the GetCostQuoteByID result for the closest-sized item with a non-zero quote.
        /// Size and name filters come from kPars0, while kPars is passed through unchanged to the
        /// pricing call. It returns null when no item matches. When every candidate quotes 0, it
        /// returns the result for the last candidate.
        /// </summary>
        public Hashtable GetMTMDoors(string kBID, string kToken, int kUserID, int kSUPP, int kPGROUP, int kCID, int kPar1, int kPar2, Hashtable kPars, Hashtable kPars0)
        {
            Hashtable MINHT = null;
            double MINHTQUOTE = 0;
            int mSUPP = kSUPP;
            double WIDTH = 0;
            double HEIGHT = 0;
            string NAME1CONTAINS = "";
            // Blank WIDTH or HEIGHT strings leave the value at 0, which imposes no lower size
            // limit in the search.
            if (kPars0 != null)
            {
                if (kPars0.ContainsKey("NAME1CONTAINS")) NAME1CONTAINS = kPars0["NAME1CONTAINS"].ToString();
                if (kPars0.ContainsKey("WIDTH"))
                {
                    if (kPars0["WIDTH"].ToString().Trim()!="")
                    {
                        WIDTH = Convert.ToDouble(kPars0["WIDTH"].ToString());
                    }
                }
                if (kPars0.ContainsKey("HEIGHT"))
                {
                    if (kPars0["HEIGHT"].ToString().Trim() != "")
                    {
                        HEIGHT = Convert.ToDouble(kPars0["HEIGHT"].ToString());
                    }
                }
                
            }
            Hashtable ht = new Hashtable();
            ht["SUPP"] = kSUPP;
            ht["NAME1CONTAINS"] = NAME1CONTAINS;
            ht["WIDTH"] = WIDTH;
            ht["HEIGHT"] = HEIGHT;            
            // The search returns up to 20 items ordered by closeness to the requested size. The
            // loop below therefore walks from the closest item outward.
            DataTable DT = this.GetItemsByWHWithGenName20(kBID, kToken, kUserID, ht);
            foreach (DataRow DR in DT.Rows)
            {
                // Pricing stops being recomputed once a result with a non-zero QUOTE is held.
                // Later rows are still visited but cost nothing.
                if ((MINHT == null) || (MINHTQUOTE == 0))
                {
                    MINHT = GetCostQuoteByID(kBID, kToken, kUserID, GetFieldAsInt(DR, "ID"), kPGROUP, kCID, kPar1, kPar2, kPars);
                    MINHTQUOTE = Convert.ToDouble(MINHT["QUOTE"].ToString());
                }
            }
            return MINHT;
        }
        /// <summary>
        /// Returns up to 4 items of the supplier in kPars["SUPP"] that are at least the requested
        /// WIDTH and HEIGHT. They are ordered by the sum of the absolute size differences, so the
        /// tightest fit comes first.
        /// </summary>
        public DataTable GetItemsByWHWithGenName(string kBID, string kToken, int kUserID, Hashtable kPars)
        {
            DataTable DT = null;
            string mBID = kBID;
            int SID = 0;
            int SID0 = 0;
            string CODE = "";
            string NAME1 = "";
            double W = 0;
            double H = 0;
            string NAME1CONTAINS = "";
            if (kPars != null)
            {
                if (kPars.ContainsKey("SUPP")) SID = Convert.ToInt32(kPars["SUPP"]);
                if (kPars.ContainsKey("CODE")) CODE = kPars["CODE"].ToString();
                if (kPars.ContainsKey("NAME1")) NAME1 = kPars["NAME1"].ToString();
                if (kPars.ContainsKey("NAME1CONTAINS")) NAME1CONTAINS = kPars["NAME1CONTAINS"].ToString();
                if (kPars.ContainsKey("WIDTH"))
                {
                    if (kPars["WIDTH"].ToString().Trim() != "")
                    {
                        W = Convert.ToDouble(kPars["WIDTH"].ToString());
                    }
                }
                if (kPars.ContainsKey("HEIGHT"))
                {
                    if (kPars["HEIGHT"].ToString().Trim() != "")
                    {
                        H = Convert.ToDouble(kPars["HEIGHT"].ToString());
                    }
                }
            }
            // A NAME1CONTAINS value becomes an extra SQL condition. The value "door" excludes
            // names containing doorg, radius or shaped. Any other value requires NAME1 to contain
            // it, using Firebird's CONTAINING, which ignores case.
            if ((NAME1CONTAINS != "") && (NAME1CONTAINS.Trim() != ""))
            {
                if (NAME1CONTAINS =="door")
                {
                    NAME1CONTAINS = " and NAME1 not containing 'doorg' and NAME1 not containing 'radius' and NAME1 not containing 'shaped'";
                }
                else
                {
                    NAME1CONTAINS = " and NAME1 containing '" + NAME1CONTAINS.Replace("'", "''") + "'";
                }
            }
            // The external-supplier switch is applied after the filters are built. Only the BID
            // and the supplier number in the WHERE clause change.
            SID0 = SID;
            Hashtable htext = CheckIfExternalSupplier(kBID, kToken, kUserID, SID, null, kPars);
            if (htext["BID"] != kBID)
            {
                kBID = htext["BID"].ToString();
                SID0 = Convert.ToInt32(htext["SID"].ToString());
            }
            string SQL = "";
            int mTHS = 5;
            // Sizes are written with the invariant culture so the SQL always uses a dot as the
            // decimal separator. For example, a request of 800 by 2000 ranks an 810 by 2010 item
            // at 20 ahead of a 900 by 2000 item at 100. Items smaller in either dimension are
            // excluded.
            SQL = "SELECT FIRST 4 * FROM PGOODS WHERE SUPP=" + SID0.ToString() + " AND NAME1<>'' AND NAME1 is not null" + NAME1CONTAINS + " AND WIDTH>=" + W.ToString(CultureInfo.InvariantCulture) + " AND HEIGHT>=" + H.ToString(CultureInfo.InvariantCulture) + " ORDER BY (ABS("+ W.ToString(CultureInfo.InvariantCulture) + "-WIDTH)+ABS(" + H.ToString(CultureInfo.InvariantCulture) + "-HEIGHT))";
            DT = QueryOpen(2, kBID, kToken, kUserID, SQL);
            // The caller's supplier id replaces SUPP in each row, as in the other item searches.
            foreach (DataRow DR in DT.Rows)
            {
                DR["SUPP"] = SID;
            }
            return DT;
        }

        /// <summary>
        /// Works the same as GetItemsByWHWithGenName but returns up to 20 candidates instead of 4.
        /// GetMTMDoors uses it so it has more items to try when the closest ones quote 0.
        /// </summary>
        public DataTable GetItemsByWHWithGenName20(string kBID, string kToken, int kUserID, Hashtable kPars)
        {
            DataTable DT = null;
            string mBID = kBID;
            int SID = 0;
            int SID0 = 0;
            string CODE = "";
            string NAME1 = "";
            double W = 0;
            double H = 0;
            string NAME1CONTAINS = "";
            if (kPars != null)
            {
                if (kPars.ContainsKey("SUPP")) SID = Convert.ToInt32(kPars["SUPP"]);
                if (kPars.ContainsKey("CODE")) CODE = kPars["CODE"].ToString();
                if (kPars.ContainsKey("NAME1")) NAME1 = kPars["NAME1"].ToString();
                if (kPars.ContainsKey("NAME1CONTAINS")) NAME1CONTAINS = kPars["NAME1CONTAINS"].ToString();
                if (kPars.ContainsKey("WIDTH"))
                {
                    if (kPars["WIDTH"].ToString().Trim() != "")
                    {
                        W = Convert.ToDouble(kPars["WIDTH"].ToString());
                    }
                }
                if (kPars.ContainsKey("HEIGHT"))
                {
                    if (kPars["HEIGHT"].ToString().Trim() != "")
                    {
                        H = Convert.ToDouble(kPars["HEIGHT"].ToString());
                    }
                }
            }
            if ((NAME1CONTAINS != "") && (NAME1CONTAINS.Trim() != ""))
            {
                if (NAME1CONTAINS == "door")
                {
                    NAME1CONTAINS = " and NAME1 not containing 'doorg' and NAME1 not containing 'radius' and NAME1 not containing 'shaped'";
                }
                else
                {
                    NAME1CONTAINS = " and NAME1 containing '" + NAME1CONTAINS.Replace("'", "''") + "'";
                }
            }
            SID0 = SID;
            Hashtable htext = CheckIfExternalSupplier(kBID, kToken, kUserID, SID, null, kPars);
            if (htext["BID"] != kBID)
            {
                kBID = htext["BID"].ToString();
                SID0 = Convert.ToInt32(htext["SID"].ToString());
            }
            string SQL = "";
            int mTHS = 5;
            SQL = "SELECT FIRST 20 * FROM PGOODS WHERE SUPP=" + SID0.ToString() + " AND NAME1<>'' AND NAME1 is not null" + NAME1CONTAINS + " AND WIDTH>=" + W.ToString(CultureInfo.InvariantCulture) + " AND HEIGHT>=" + H.ToString(CultureInfo.InvariantCulture) + " ORDER BY (ABS(" + W.ToString(CultureInfo.InvariantCulture) + "-WIDTH)+ABS(" + H.ToString(CultureInfo.InvariantCulture) + "-HEIGHT))";
            DT = QueryOpen(2, kBID, kToken, kUserID, SQL);
            foreach (DataRow DR in DT.Rows)
            {
                DR["SUPP"] = SID;
            }
            return DT;
        }
        /// <summary>
        /// Prices item kID in the range picked by kPGROUP and returns cost, quote and item details
        /// in a Hashtable. The defaults below are returned unchanged when the item or its PRICES
        /// row is missing. Otherwise the table from GetCostQuotePrices replaces them, with ID,
        /// CODE, CODESUBST, FACTORYCODE, NAME, PGNAME, dimensions and DISTYPE added.
        /// </summary>
        public Hashtable GetCostQuoteByID(string kBID, string kToken, int kUserID, int kID, int kPGROUP,
            int kCID, int kPar1, int kPar2, Hashtable kPars)
        {
            DataTable DT = null;
            Hashtable  mPars = new Hashtable();
            mPars.Add("ID", 0);
            mPars.Add("COST", 0.0);
            mPars.Add("QUOTE", 0.0);
            mPars.Add("PROMOSUPP", 0.0);
            mPars.Add("PROMOCONS", 0.0);
            mPars.Add("CATALOG", 0.0);
            mPars.Add("CODE", "");
            mPars.Add("NAME", "");
            mPars.Add("PGNAME", "");
            mPars.Add("WIDTH", 0.0);
            mPars.Add("HEIGHT", 0.0);
            mPars.Add("DEPTH", 0.0);
            mPars.Add("DISTYPE", "");

            DataTable SUPP = null;
            DataTable PgTypeData;
            DataTable spDTS = null;
            int GP = kPGROUP;

            int SID;
            string PgName2 = "", code1 = "", codeSubst = "";
            int SUPPID = 0;
            string mdT = kBID;
            int SID0 = SUPPID;
            DataRow sDR;
            Hashtable htext = null;
            string ISSELLCALC = "1";
            string CALCSQPRICEFROMDB = "0";
            double WIDTH = 0;
            double HEIGHT = 0;
            double DEPTH = 0;
            int tkID = 0;
            bool wasCalc = false;
            // Client discounts are loaded once from the caller's BID, before any external
            // redirection, and passed into the final price calculation.
            DataTable CDT = GetClientDiscounts(kBID, kToken, kUserID, kPars);

            if (kPars != null)
            {
                if (kPars.ContainsKey("SUPPID"))
                {
                    SUPPID = Convert.ToInt32(kPars["SUPPID"]);
                    SID0 = SUPPID;
                }
                // Any one of WIDTH, HEIGHT or DEPTH in kPars marks the call as a custom-size
                // calculation. The dimensions left out stay 0.
                if (kPars.ContainsKey("WIDTH"))
                {
                    wasCalc = true;
                    WIDTH = Convert.ToDouble(kPars["WIDTH"]);
                }
                if (kPars.ContainsKey("HEIGHT"))
                {
                    wasCalc = true;
                    HEIGHT = Convert.ToDouble(kPars["HEIGHT"]);
                }
                if (kPars.ContainsKey("DEPTH"))
                {
                    wasCalc = true;
                    DEPTH = Convert.ToDouble(kPars["DEPTH"]);
                }                
                if (kPars.ContainsKey("CALCSQPRICEFROMDB")) CALCSQPRICEFROMDB = kPars["CALCSQPRICEFROMDB"].ToString();
            }
            // Redirection here depends on kPars["SUPPID"] rather than on the item's own supplier.
            // Without a SUPPID, the item and its prices are read from the caller's BID.
            if (SUPPID != 0)
            { 
                 htext = CheckIfExternalSupplier(kBID, kToken, kUserID, SUPPID, null, kPars);
                 if (htext["BID"] != kBID)
                 {
                     kBID = htext["BID"].ToString();
                     SUPPID = Convert.ToInt32(htext["SID"].ToString());
                 }
            } 
            
            DT = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM PGOODS WHERE ID=" + kID.ToString());
            if (DT.Rows.Count > 0)
            {
                // FTI1 selects the multiplier used for size rescaling. A value of 0 or less
                // disables rescaling.
                tkID = this.GetFieldAsInt(DT.Rows[0], "FTI1");
                SID = Convert.ToInt32(DT.Rows[0]["SUPP"]);
                // Ranges are read for the supplier stored on the item, which may differ from
                // SUPPID.
                SUPP = GetSupplierRanges(kBID, kToken, kUserID,SID, kPars);

                // With kPar1 equal to 0, kPGROUP is a one-based position in the range list,
                // clamped to the last range. The price group is that range's PGQUOTE. For example,
                // with 3 ranges a kPGROUP of 5 uses the third row.
                if (kPar1 == 0 && SUPP.Rows.Count > 0)
                {
                    if (SUPP.Rows.Count < kPGROUP) kPGROUP = SUPP.Rows.Count;
                    GP = Convert.ToInt32(SUPP.Rows[kPGROUP - 1]["PGQUOTE"]);
                    PgName2 = SUPP.Rows[kPGROUP - 1]["QUOTENAME"].ToString();
                    code1 = SUPP.Rows[kPGROUP - 1]["SUBSTSTR"].ToString();
                    ISSELLCALC = SUPP.Rows[kPGROUP - 1]["ISSELLCALC"].ToString();
                }

                // With kPar1 equal to 1, the clamped position is used only to read the range name,
                // substitution text and ISSELLCALC. GP is then restored to the unclamped kPGROUP,
                // so prices are looked up under that group number. For other kPar1 values, GP
                // stays kPGROUP, the name stays empty and ISSELLCALC stays "1".
                if (kPar1 == 1 && SUPP.Rows.Count > 0)
                {
                    int kPGROUP1 = kPGROUP;
                    if (SUPP.Rows.Count < kPGROUP) kPGROUP = SUPP.Rows.Count;
                    GP = kPGROUP;
                    PgName2 = SUPP.Rows[GP - 1]["QUOTENAME"].ToString();
                    code1 = SUPP.Rows[GP - 1]["SUBSTSTR"].ToString();
                    ISSELLCALC = SUPP.Rows[GP - 1]["ISSELLCALC"].ToString();
                    GP = kPGROUP1;
                }
               
                spDTS = GetSupplierDisTypes(kBID, kToken, kUserID,SID,0, kPars);

                // A PRICES row for the chosen group or for group -1 qualifies. Only the first row
                // returned is used, and the query has no ORDER BY.
                PgTypeData = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM PRICES WHERE PGOODSID=" + kID.ToString() + " AND (PRICES.PGROUP=" + GP.ToString() + " or PRICES.PGROUP=-1)");
                if (PgTypeData.Rows.Count > 0)
                {
                    // A blank DISTYPE on the item, or the literal text "null", falls back to the
                    // discount type "Main".
                    string DisType = DT.Rows[0]["DISTYPE"].ToString();
                    if (((DisType == null) || (DisType.Trim() == "")) || (DisType == "null")) DisType = "Main";

                    double BA = Convert.ToDouble(PgTypeData.Rows[0]["PG1"]);
                    double BA1 = BA;
                    // BA1 equals the PG1 amount unless the range's ISSELLCALC is not "1". In that
                    // case a non-NULL, non-zero PG2 is used instead.
                    if (ISSELLCALC != "1")
                    {
                        if (PgTypeData.Rows[0]["PG2"] is DBNull) BA1 = BA;
                        else
                        {
                            BA1 = Convert.ToDouble(PgTypeData.Rows[0]["PG2"]);
                            if (BA1 == 0) BA1 = BA;
                        }
                    }


                    double T150COEF = 1;
                    // Size rescaling needs a multiplier id, CALCSQPRICEFROMDB "1" and at least one
                    // dimension in kPars. Both amounts are scaled by the multiplier at the
                    // requested size divided by the multiplier at the item's stored size.
                    if ((tkID > 0) && (CALCSQPRICEFROMDB=="1") && wasCalc == true)
                    {
                        double A0 = 0;
                        double W0 = this.GetFieldAsDouble(DT.Rows[0], "WIDTH");
                        double H0 = this.GetFieldAsDouble(DT.Rows[0], "HEIGHT");
                        double D0 = this.GetFieldAsDouble(DT.Rows[0], "DEPTH");
                        double A1 = 0;
                        A0 = GetT150Multiplier(kBID, kToken, kUserID, SUPPID, tkID, 0, 0, 0, W0, H0, D0, null);
                        A1 = GetT150Multiplier(kBID, kToken, kUserID, SUPPID, tkID, 0, 0, 0, WIDTH, HEIGHT, DEPTH, null);
                        // For example, A0 = 2 and A1 = 3 give a coefficient of 1.5, so a PG1 of
                        // 100 becomes 150. When A0 is 0, the coefficient stays 1 and the prices
                        // are unchanged.
                        if (A0!=0) T150COEF = A1 / A0;
                        if (T150COEF != 1)
                        {
                            BA = BA * T150COEF;
                            BA1 = BA1 * T150COEF;
                        }
                    }

 

                    // The discount-type row is found by name among the supplier's types. It is
                    // replaced by the GetSuppDiscounts row when the supplier numbers reach 40000
                    // or 40001, or the BID is "527", and a row is found there.
                    sDR = Locate(spDTS, "NAME", DisType);
                    if (!((SUPPID < 40000) && (SID < 40001)) || kBID == "527")
                    {
                        DataRow dfp = GetSuppDiscounts(spDTS, DisType, PgName2);
                        if (dfp != null)
                        {
                            sDR = dfp;
                        }
                    }
                    // Unless the item's TYPEID is 10, myPars is the caller's own Hashtable, so the
                    // BID entry set below is visible to the caller afterwards. For TYPEID 10 a
                    // clone carries RANGENAME, leaving the caller's table without it.
                    if (kPars == null) kPars = new Hashtable();
                    Hashtable myPars = kPars;
                    if (GetFieldAsInt(DT.Rows[0], "TYPEID") == 10)
                    {
                        myPars = (Hashtable)kPars.Clone();
                        myPars["RANGENAME"] = PgName2;
                    }
                    myPars["BID"] = kBID;
                    // The three zeros and the trailing null are passed through as given.
                    mPars = GetCostQuotePrices(sDR, BA, BA1,0,0,0, myPars, CDT, null);
                    
                    // Range substitution text rewrites the item code through ConvertCode. When the
                    // code changes, CODESUBST keeps the original. Otherwise it stays empty.
                    if ((code1 != null) && (code1 != ""))
                    {
                        string co = DT.Rows[0]["CODE"].ToString();
                        DT.Rows[0]["CODE"] = ConvertCode(DT.Rows[0]["CODE"].ToString(), code1);
                        if (DT.Rows[0]["CODE"].ToString() != co)  codeSubst = co;
                    }
                    
                    
                    mPars.Add("ID", Convert.ToInt32(DT.Rows[0]["ID"]));
                    mPars.Add("CODE", DT.Rows[0]["CODE"].ToString() );
                    mPars.Add("CODESUBST", codeSubst);
                    mPars.Add("FACTORYCODE", GetFieldAsString(DT.Rows[0], "FACTORYCODE"));
                    mPars.Add("NAME", DT.Rows[0]["NAME"].ToString());
                    mPars.Add("PGNAME", PgName2);
                    mPars["WIDTH"] = 0.0;
                    mPars["HEIGHT"] = 0.0;
                    mPars["DEPTH"] = 0.0;
                    mPars["DISTYPE"] = DisType;
                    // Without a custom size, the item's stored dimensions are reported, with NULL
                    // fields left at 0. With a custom size, the requested values are reported as
                    // given.
                    if (wasCalc==false)
                    {

                        if (DT.Rows[0]["WIDTH"] != DBNull.Value) mPars["WIDTH"] = Convert.ToDouble(DT.Rows[0]["WIDTH"]);
                        if (DT.Rows[0]["HEIGHT"] != DBNull.Value) mPars["HEIGHT"] = Convert.ToDouble(DT.Rows[0]["HEIGHT"].ToString());
                        if (DT.Rows[0]["DEPTH"] != DBNull.Value) mPars["DEPTH"] = Convert.ToDouble(DT.Rows[0]["DEPTH"].ToString());
                    }
                    else
                    {
                        mPars["WIDTH"] = WIDTH;
                        mPars["HEIGHT"] = HEIGHT;
                        mPars["DEPTH"] = DEPTH;

                    }


                }
            }
            // Callers such as GetMTMDoors read QUOTE from this table, so it must also be present
            // on the default path.
            return mPars;
         }
}

}
