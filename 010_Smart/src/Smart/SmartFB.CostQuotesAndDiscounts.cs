/*
 * Computes cost and quote prices for supplier goods codes, and builds the supplier and client
 * discount data those prices depend on. GetCostQuoteByCodeBySupp finds the goods row for a code
 * and supplier, then either passes it to GetJALNETIXCostQuoteBySB or picks one goods ID for
 * GetCostQuoteByID, depending on the supplier's pricelist flags. GetJALNETIXCostQuoteBySB prices
 * one item: it loads client discounts, resolves a price group from the supplier ranges, gets a
 * base price, and chooses a discount-type row from GetSupplierDisTypes, optionally refined by
 * GetSuppDiscounts, before calling GetCostQuotePrices. Most entry points first call
 * CheckIfExternalSupplier and, when it reports another BID, switch both the business and supplier
 * IDs so later queries run against that business. Prices travel back as Hashtables with a fixed
 * key set, and discount data as DataTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;
using System.Xml.Serialization;
using System.Collections;

namespace Smart
{
    public partial class SmartFB
    {
        /// <summary>
        /// Returns the cost and quote Hashtable for one goods code of one supplier, or null when no
        /// PGOODS row matches the code and supplier on the non-special paths. kPGROUP is the price
        /// group, or a 1-based range index on the range path, and kPars carries optional settings
        /// such as WHERESQL, SUPPID and INT_PGNAME.
        /// </summary>
        public Hashtable GetCostQuoteByCodeBySupp(string kBID, string kToken, Int32 kUserID,
            String kCODE,
            Int32 kSUPP, Int32 kPGROUP, Int32 kCID, Int32 kPar1, Int32 kPar2, Hashtable kPars)
        {
            DataTable vPriceTable = null;
            Hashtable result = null;
            Hashtable vCheckRes;
            int vPrLType = 0;
            string ssql = "";
            int vPT = 0;

            // For supplier 1279 or business 521 all lookups are skipped and a zero-priced result
            // is returned that keeps only the requested code. CODENOTFOUND is 0, so callers see a
            // found item priced at zero.
            if ((kSUPP == 1279) || (kBID == "521"))
            {
                result = new Hashtable();
                result.Add("ID", 0);
                result.Add("COST", 0.00);
                result.Add("QUOTE", 0.00);
                result.Add("PROMOSUPP", 0.00);
                result.Add("PROMOCONS", 0.00);
                result.Add("CATALOG", 0.00);
                result.Add("CODE", kCODE);
                result.Add("NAME", "");
                result.Add("PGNAME", "");
                result.Add("WIDTH", 0.00);
                result.Add("HEIGHT", 0.00);
                result.Add("DEPTH", 0.00);
                result.Add("CODENOTFOUND", 0);
                result.Add("DISTYPE", "");
                return result;
            }
            else
            {
                // WHERESQL is appended verbatim, after one leading space, to every PGOODS query in
                // this method, so it must start with a connector such as AND.
                if (kPars != null)
                {
                    if (kPars.ContainsKey("WHERESQL"))
                    {
                        ssql = " " + kPars["WHERESQL"].ToString();
                    }
                }
                vCheckRes = CheckIfExternalSupplier(kBID, kToken, kUserID,
                    kSUPP, null, kPars);
                // When CheckIfExternalSupplier reports a different BID, both the business and
                // supplier are replaced before any query. SUPPID in kPars is updated only if the
                // key already exists, so callees that read kPars see the remapped supplier.
                if (vCheckRes["BID"] != kBID)
                {
                    kBID = vCheckRes["BID"].ToString();
                    kSUPP = Convert.ToInt32(vCheckRes["SID"].ToString());
                    if ((kPars != null) && kPars.ContainsKey("SUPPID")) kPars["SUPPID"] = kSUPP;
                }
                // A missing ISIDM or PRLISTTYPE key gives null, and ToString on it throws, so
                // GetPricelistTypes must supply both.
                Hashtable stbl = GetPricelistTypes(kBID, kToken, kUserID, kSUPP);
                vPT = Convert.ToInt32(stbl["ISIDM"].ToString());
                vPrLType = Convert.ToInt32(stbl["PRLISTTYPE"].ToString());
                // Apostrophes in the code are doubled so that a code such as AB'1 stays inside the
                // SQL string literal.
                vPriceTable = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM PGOODS WHERE CODE='" + kCODE.Replace("'", "''") + "' and SUPP=" + kSUPP.ToString() + ssql);
                
                // If either flag is 1, the goods row goes to GetJALNETIXCostQuoteBySB. Otherwise a
                // goods ID is chosen and priced by GetCostQuoteByID.
                if ((vPT == 1) || (vPrLType == 1))
                {
                    // When only PRLISTTYPE is set, kPGROUP is a 1-based index into the supplier
                    // ranges and is replaced by that range's PGQUOTE. For example, kPGROUP 2 reads
                    // Rows[1]. A value of 0 or above the row count throws. The range's QUOTENAME
                    // is passed on as INT_PGNAME, which the callee returns as PGNAME.
                    if (vPT == 0)
                    {
                        DataTable ranges = GetSupplierRanges(kBID, kToken, kUserID, kSUPP, kPars);
                        String RangeName = "";
                        RangeName = ranges.Rows[kPGROUP - 1]["QUOTENAME"].ToString();
                        kPGROUP = Convert.ToInt32(ranges.Rows[kPGROUP - 1]["PGQUOTE"].ToString());
                        // kPars is created here when null so that the range name can reach the
                        // callee.
                        if (kPars == null) kPars = new Hashtable();
                        if (kPars.ContainsKey("INT_PGNAME")) kPars["INT_PGNAME"] = RangeName;
                        else kPars.Add("INT_PGNAME", RangeName);
                    }
                    // With no matching goods row the result stays null, not a table flagged
                    // CODENOTFOUND.
                    if (vPriceTable.Rows.Count > 0)
                    {
                        result = GetJALNETIXCostQuoteBySB(
                            kBID, kToken, kUserID, null, vPriceTable.Rows[0],
                            kCODE, kSUPP, kPGROUP, kPars, kPar1);
                    }
                }
                else
                {
                    if (vPriceTable.Rows.Count > 0)
                    {
                        // A code that matches exactly one goods row is priced directly by its ID.
                        if (vPriceTable.Rows.Count == 1)
                        {
                            result = GetCostQuoteByID(kBID, kToken, kUserID,
                            Int32.Parse(vPriceTable.Rows[0]["ID"].ToString()),
                            kPGROUP, kCID, kPar1, kPar2, kPars);
                        }
                        else
                        {
                            //clarifications using ranges
                            DataTable qTable = null;
                            // When several goods rows share the code, PRICES rows for group -1 or
                            // the requested group are joined and sorted by PG1 descending. The
                            // first row is therefore the goods ID with the highest PG1 price. If
                            // nothing matches, the first plain PGOODS row is used instead.
                            qTable = QueryOpen(2, kBID, kToken, kUserID, "SELECT PGOODS.ID,PRICES.PG1 FROM PGOODS,PRICES WHERE PGOODS.ID=PRICES.PGOODSID AND CODE='" + kCODE.Replace("'", "''") + "' and SUPP=" + kSUPP.ToString() + ssql + " AND (PRICES.PGROUP=-1 or PRICES.PGROUP=" + kPGROUP.ToString() + ") ORDER BY PRICES.PG1 DESC");
                            if (qTable.Rows.Count > 0)
                            {
                                result = GetCostQuoteByID(kBID, kToken, kUserID,
                                Int32.Parse(qTable.Rows[0]["ID"].ToString()),
                                kPGROUP, kCID, kPar1, kPar2, kPars);
                            }
                            else
                            {
                                result = GetCostQuoteByID(kBID, kToken, kUserID,
                                Int32.Parse(vPriceTable.Rows[0]["ID"].ToString()),
                                kPGROUP, kCID, kPar1, kPar2, kPars);
                            }
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Applies comma-separated from=to pairs in order, each replacing every occurrence. Later
        /// pairs see the output of earlier ones: "*AB" with "*=X,B=C" becomes "XAB" and then "XAC".
        /// An item without '=' throws on index [1], and an empty "from" part makes Replace throw,
        /// so an empty kSubstr also fails. Text after a second '=' is ignored.
        /// </summary>
        public string ConvertCode(string kCode, string kSubstr)
        {
            string vRes = kCode;
            string[] bb = kSubstr.Split(',');
            for (int i = 0; i < bb.Length; i++)
            {
                string vSS = bb[i].Split('=')[0];
                string newS = bb[i].Split('=')[1];
                vRes = vRes.Replace(vSS, newS);
            }
            return vRes;
        }

        /// <summary>
        /// Returns a size multiplier from the first SUPP_PROPS row with RECTYPE 150 at position
        /// PriceWHDCalc. The chosen dimensions are multiplied, optionally rounded up to a step, and
        /// divided by a divider. With no such row the result is 1.0.
        /// </summary>
        public double GetT150Multiplier(String kBID, String kToken, Int32 kUserID,
            Int32 kSupp, Int32 PriceWHDCalc, int kADDX, int kADDY, int kADDZ,
            double kWidth, double kHeight, double kDepth,
            Hashtable Pars)
        {
            double IVal = 1.00;
            double Val = 0.00;
            double Val1 = 0;
            double Divider;
            double WCalc = 1;

            DataTable ppDT = QueryOpen(2, kBID, kToken, kUserID,
                "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSupp.ToString() +
                " and RECTYPE=150 and PROPERTYPOSID=" + PriceWHDCalc.ToString());

            // A null or empty query result leaves IVal at 1.00.
            if ((ppDT != null) && (ppDT.Rows.Count > 0))
            {
                DataRow ppDR = ppDT.Rows[0];
                // A null or blank PPROP5 leaves WCalc at 1, which turns off the rounding step
                // below. PPROP4 is converted without a null check, so a null divider throws.
                if (!(ppDR["PPROP5"] is DBNull)) if (ppDR["PPROP5"].ToString().Trim() != "") WCalc = Convert.ToDouble(ppDR["PPROP5"]);
                Divider = Convert.ToDouble(ppDR["PPROP4"]);

                // Non-null flags override the passed ones, and only the exact text "1" turns a
                // dimension on. PPROP1 controls width, PPROP2 depth and PPROP3 height; note that
                // the last two are not in column order.
                if (!(ppDR["PPROP1"] is DBNull))
                {
                    if (ppDR["PPROP1"].ToString().Trim() == "1") kADDX = 1;
                    else kADDX = 0;
                }
                if (!(ppDR["PPROP2"] is DBNull))
                {
                    if (ppDR["PPROP2"].ToString().Trim() == "1") kADDZ = 1;
                    else kADDZ = 0;
                }
                if (!(ppDR["PPROP3"] is DBNull))
                {
                    if (ppDR["PPROP3"].ToString().Trim() == "1") kADDY = 1;
                    else kADDY = 0;
                }
                
                // A product of zero is skipped rather than multiplied in, so an unused dimension
                // does not zero the result. If all three are zero, IVal stays 1, and with only
                // height on, IVal equals the height.
                Val = kADDX * kWidth;
                if (Val != 0.00) IVal = Val;
                Val = kADDY * kHeight;
                if (Val != 0.00) IVal = IVal * Val;
                Val = kADDZ * kDepth;
                if (Val != 0.00) IVal = IVal * Val;

                // A zero divider makes the result exactly 1.00, whatever the dimensions.
                if (Divider != 0.00)
                {
                    // IVal is rounded up to the next multiple of WCalc. For example, width 120 and
                    // height 60 give 7200; with WCalc 1000, floor gives 7000, which differs, so it
                    // becomes 8000. A divider of 1000000 then yields 0.008.
                    if (WCalc > 1)
                    {
                        Val1 = Math.Floor(IVal / WCalc);
                        Val1 = Val1 * WCalc;
                        if (Val1 == IVal)
                        {
                        }
                        else
                        {
                            Val1 = Val1 + WCalc;
                        }
                        IVal = Val1;
                    }
                    IVal = IVal / Divider;
                }
                else IVal = 1.00;
            }
            return IVal;
        }

        /// <summary>
        /// Builds the discount-type table for a supplier from the multi-line DISTYPE text of its
        /// SUPP row. When kPar1 is 0 or 1, the table is merged with the DISTYPE values its goods
        /// actually use and then pruned. ExtendedProperties SUPPID holds the supplier after any
        /// remapping, and the returned table always contains a row named Main.
        /// </summary>
        public DataTable GetSupplierDisTypes(String kBID, String kToken, Int32 kUserID, Int32 SID,
            Int32 kPar1, Hashtable kPars)
        {
            DataTable pgDT = null;
            DataTable result = new DataTable();
            Hashtable vCheckRes = null;

            // Rows[0] throws when the supplier ID has no SUPP row in this business.
            pgDT = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + SID.ToString());
            vCheckRes = CheckIfExternalSupplier(kBID, kToken, kUserID, SID, pgDT.Rows[0], kPars);

            // After a remap, SUPP is read again so that the DISTYPE text comes from the remapped
            // business and supplier.
            if (vCheckRes["BID"] != kBID)
            {
                kBID = vCheckRes["BID"].ToString();
                SID = Convert.ToInt32(vCheckRes["SID"].ToString());
                pgDT = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + SID.ToString());
            }

            result.Columns.Add(NewField("ID", "System.Int32"));
            result.Columns.Add(NewField("NAME", "System.String"));
            result.Columns.Add(NewField("DISCOUNT", "System.Double"));
            result.Columns.Add(NewField("INCREASE", "System.Double"));
            result.Columns.Add(NewField("MARGIN", "System.Double"));
            result.Columns.Add(NewField("FLDI1", "System.Int32"));
            result.Columns.Add(NewField("TPI", "System.Int32"));
            result.Columns.Add(NewField("DISGROUP", "System.String"));
            result.Columns.Add(NewField("MARGIN1", "System.Double"));
            result.Columns.Add(NewField("MARGIN2", "System.Double"));

            result.ExtendedProperties.Add("SUPPID", SID);
            DataRow nR;
            int vR = 0;

            string vStr = pgDT.Rows[0]["DISTYPE"].ToString();
            string stringSeparator = Environment.NewLine;
            char[] charSeparator = stringSeparator.ToCharArray();
            // Splitting on each character of Environment.NewLine leaves an empty entry between CR
            // and LF on Windows; the empty-string check below skips those entries.
            string[] temp = vStr.Split(charSeparator);
            foreach (String ss in temp)
            {
                if (ss != "")
                {
                    // Each line is
                    // NAME;DISCOUNT;MARGIN;MARGIN1;MARGIN2;INCREASE;FLDI1;TPI;DISGROUP. Padding
                    // with nine semicolons guarantees indexes 0 to 8 exist. For example,
                    // "Trade;10" gives NAME Trade, DISCOUNT 10 and "0" for every other field,
                    // including DISGROUP.
                    string ss1 = ss + ";;;;;;;;;";

                    string vNAME = ss1.Split(';')[0];
                    string vFACTOR = ss1.Split(';')[1];
                    if (vFACTOR == "") vFACTOR = "0";
                    string vMARGIN = ss1.Split(';')[2];
                    if (vMARGIN == "") vMARGIN = "0";
                    string vMARGIN1 = ss1.Split(';')[3];
                    if (vMARGIN1 == "") vMARGIN1 = "0";
                    string vMARGIN2 = ss1.Split(';')[4];
                    if (vMARGIN2 == "") vMARGIN2 = "0";
                    string vINCREASE = ss1.Split(';')[5];
                    if (vINCREASE == "") vINCREASE = "0";
                    string vFLDI1 = ss1.Split(';')[6];
                    if (vFLDI1 == "") vFLDI1 = "0";
                    string vTPI = ss1.Split(';')[7];
                    if (vTPI == "") vTPI = "0";
                    string vDGROUP = ss1.Split(';')[8];
                    if (vDGROUP == "") vDGROUP = "0";

                    nR = result.NewRow();
                    // IDs follow the order of the parsed lines, starting at 0, and continue
                    // through the merged rows below.
                    nR["ID"] = vR;
                    nR["NAME"] = vNAME;
                    nR["DISCOUNT"] = vFACTOR;
                    nR["INCREASE"] = vINCREASE;
                    nR["MARGIN"] = vMARGIN;
                    nR["FLDI1"] = vFLDI1;
                    nR["TPI"] = vTPI;
                    nR["DISGROUP"] = vDGROUP;
                    nR["MARGIN1"] = vMARGIN1;
                    nR["MARGIN2"] = vMARGIN2;
                    result.Rows.Add(nR);
                    vR++;
                }
            }

            // Each distinct DISTYPE used by the supplier's goods that is not already a row name
            // gets an all-zero row. An empty value or the literal text "null" is treated as Main.
            if ((kPar1 == 0) || (kPar1 == 1))
            {
                DataTable ss = QueryOpen(2, kBID, kToken, kUserID, "SELECT DISTYPE FROM PGOODS WHERE SUPP=" + SID.ToString() + " GROUP BY DISTYPE");
                foreach (DataRow t in ss.Select())
                {
                    string dN = t["DISTYPE"].ToString();
                    if ((dN == "") || (dN == "null")) dN = "Main";
                    if (Locate(result, "NAME", dN) == null)
                    {
                        nR = result.NewRow();
                        nR["ID"] = vR;
                        nR["NAME"] = dN;
                        nR["DISCOUNT"] = 0;
                        nR["INCREASE"] = 0;
                        nR["MARGIN"] = 0;
                        nR["FLDI1"] = 0;
                        nR["TPI"] = 0;
                        nR["DISGROUP"] = "";
                        nR["MARGIN1"] = 0;
                        nR["MARGIN2"] = 0;
                        result.Rows.Add(nR);
                        vR++;
                    }
                }
                // Select returns an array snapshot, so rows can be removed inside the loop. A TPI
                // 0 row is dropped when its NAME is not a goods DISTYPE, and a TPI 1 row when its
                // DISGROUP is not. Main is exempt because goods store it as an empty value, not as
                // that name. Rows with any other TPI are kept.
                foreach (DataRow df in result.Select())
                {
                    if (GetFieldAsInt(df, "TPI") == 0)
                    {
                        if (Locate(ss, "DISTYPE", df["NAME"].ToString()) == null)
                            if (df["NAME"].ToString() != "Main")
                                result.Rows.Remove(df);
                    }
                    else
                    {
                        if (GetFieldAsInt(df, "TPI") == 1)
                        {
                            if (Locate(ss, "DISTYPE", df["DISGROUP"].ToString()) == null)
                                if (df["DISGROUP"].ToString() != "Main")
                                    result.Rows.Remove(df);
                        }
                    }
                }
            }

            // Blank names are renamed Main only after pruning, so the Main check below sees them.
            foreach (DataRow dd in result.Select())
            {
                if (dd["NAME"].ToString() == "") dd["NAME"] = "Main";
            }

            // found is true when no Main row exists. A Main row with fixed ID 1 and zero values is
            // then appended, as it is for an empty table.
            Boolean found = false;
            if (Locate(result, "NAME", "Main") == null) found = true;

            if ((result.Rows.Count == 0) || found)
            {
                nR = result.NewRow();
                nR["ID"] = 1;
                nR["NAME"] = "Main";
                nR["DISCOUNT"] = 0;
                nR["INCREASE"] = 0;
                nR["MARGIN"] = 0;
                nR["FLDI1"] = 0;
                nR["TPI"] = 0;
                nR["DISGROUP"] = "";
                nR["MARGIN1"] = 0;
                nR["MARGIN2"] = 0;
                result.Rows.Add(nR);
            }

            return result;
        }

        /// <summary>
        /// Returns the DISCOUNTS rows for one client and supplier, or null when either one cannot
        /// be resolved. Client and supplier come from CLIENTID and SUPPID in kPars. A client can
        /// also be found by POSTCODE and PHONE.
        /// </summary>
        private DataTable GetClientDiscounts(string kBID, string kToken, Int32 kUserID, Hashtable kPars)
        {
            DataTable result = null;
            Int32 vCLIENTID = -1;
            Int32 vSUPPID = -1;
            Int32 CompID = -1;
            String vRANGENAME = "";
            String vPOSTCODE = "";
            String vPHONE = "";
            Hashtable vCheckRes = null;

            if (kPars != null)
            {
                if (kPars.ContainsKey("CLIENTID")) vCLIENTID = Convert.ToInt32(kPars["CLIENTID"]);
                if (kPars.ContainsKey("SUPPID"))
                {
                    vSUPPID = Convert.ToInt32(kPars["SUPPID"]);
                    CompID = vSUPPID;
                }
                if (kPars.ContainsKey("RANGENAME")) vRANGENAME = kPars["RANGENAME"].ToString();
                if (kPars.ContainsKey("POSTCODE")) vPOSTCODE = kPars["POSTCODE"].ToString();
                if (kPars.ContainsKey("PHONE")) vPHONE = kPars["PHONE"].ToString();
            }

            // If the supplier is external, the client is looked up again in the remapped business
            // by postcode and phone. CLIENTID is replaced only when both are non-empty and a row
            // matches.
            vCheckRes = CheckIfExternalSupplier(kBID, kToken, kUserID,
                    vSUPPID, null, kPars);
            if (vCheckRes["BID"].ToString() != kBID)
            {
                kBID = vCheckRes["BID"].ToString();
                vSUPPID = Convert.ToInt32(vCheckRes["SID"].ToString());

                DataTable dt2 = null;
                dt2 = QueryOpen(2, kBID, kToken, kUserID,
                    "SELECT ID FROM CLIENT WHERE POSTCODE='" + vPOSTCODE.Replace("'", "''") +
                    "' and PHONE='" + vPHONE.Replace("'", "''") + "'");
                if ((vPOSTCODE != "") && (vPHONE != "") && (dt2.Rows.Count > 0))
                {
                    vCLIENTID = Convert.ToInt32(dt2.Rows[0]["ID"]);
                }
            }
            // Without a CLIENTID, the same postcode and phone lookup is used as a fallback, in
            // whichever business is current.
            if ((vCLIENTID == -1) && (vPOSTCODE != "") && (vPHONE != ""))
            {
                DataTable dt2 = null;
                dt2 = QueryOpen(2, kBID, kToken, kUserID,
                    "SELECT ID FROM CLIENT WHERE POSTCODE='" + vPOSTCODE.Replace("'", "''") +
                    "' and PHONE='" + vPHONE.Replace("'", "''") + "'");
                if ((vPOSTCODE != "") && (vPHONE != "") && (dt2.Rows.Count > 0))
                {
                    vCLIENTID = Convert.ToInt32(dt2.Rows[0]["ID"]);
                }
            }
            if ((vCLIENTID != -1) && (vSUPPID != -1))
            {
                // COALESCE keeps DISCOUNT, DISCOUNTCOST, PROMOSUPP and PROMOCONS non-null, so the
                // arithmetic below needs no null checks.
                result = QueryOpen(2, kBID, kToken, kUserID,
                    "SELECT ID,CLIENTID,SUPPID,COALESCE(DISCOUNT,0.00) as DISCOUNT,FTA1,FTA2,FTI1,FTI2,FTFL1,FTFL2,FTI3,USERID,D_TP,COMPID,USECOSTDIC,COALESCE(DISCOUNTCOST,0.00) as DISCOUNTCOST,DLEADNUM,COALESCE(PROMOSUPP,0.00) as PROMOSUPP,COALESCE(PROMOCONS,0.00) as PROMOCONS FROM DISCOUNTS WHERE CLIENTID=" +
                vCLIENTID.ToString() + " and SUPPID=" + vSUPPID.ToString());
            }

            // CompID is the SUPPID as passed in, before any remap, while kBID is the business
            // after the remap.
            if ((result != null) && (result.Rows.Count > 0) && 
                ((CompID == 1061) || (CompID == 433) || (CompID == 672) || (kBID == "238")))
            {
                foreach (DataRow dR in result.Rows)
                {
                    if (GetFieldAsDouble(dR, "PROMOSUPP") != 0.00)
                    {
                        // PROMOSUPP is combined into DISCOUNTCOST as a chained discount, not a
                        // sum. For example, 10 and 5 give (1 - 0.90 × 0.95) × 100 = 14.5.
                        // PROMOSUPP is then zeroed so it is not applied a second time.
                        dR["DISCOUNTCOST"] = (1.00 - (1.00 - GetFieldAsDouble(dR, "DISCOUNTCOST") / 100) * (1.00 - GetFieldAsDouble(dR, "PROMOSUPP") / 100)) * 100;
                        dR["PROMOSUPP"] = 0;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Picks one client discount row, matching FTA1 to the discount group and FTA2 to the range
        /// name. The fallback order is exact group and range, ALL group with the range, the group
        /// with ALL ranges, then ALL and ALL. Within a step, the highest DISCOUNT wins. Returns
        /// null for a null or empty table, or when no step matches.
        /// </summary>
        private DataRow GetClientDiscount(DataTable kClientDiscounts,
            string kDiscountGroup, string kRangeName, Hashtable kPars)
        {
            DataRow result = null;
            // Apostrophes in the group are doubled for DataTable filter syntax.
            kDiscountGroup = kDiscountGroup.Replace("'", "''");
            if ((kClientDiscounts != null) && (kClientDiscounts.Rows.Count > 0))
            {
                DataRow[] vDR = kClientDiscounts.Select("FTA1='" + kDiscountGroup.ToString() +
                    "' and FTA2='" + kRangeName.ToString() + "'", "DISCOUNT DESC");
                if (vDR.Length > 0)
                {
                    result = vDR[0];
                }
                else
                {
                    vDR = kClientDiscounts.Select("FTA1='ALL' and FTA2='" +
                        kRangeName.ToString() + "'", "DISCOUNT DESC");
                    if (vDR.Length > 0)
                    {
                        result = vDR[0];
                    }
                    else
                    {
                        vDR = kClientDiscounts.Select("FTA1='" + kDiscountGroup.ToString() +
                            "' and FTA2='ALL'", "DISCOUNT DESC");
                        if (vDR.Length > 0)
                        {
                            result = vDR[0];
                        }
                        else
                        {
                            vDR = kClientDiscounts.Select("FTA1='ALL' and FTA2='ALL'", "DISCOUNT DESC");
                            if (vDR.Length > 0)
                                result = vDR[0];
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Chooses a discount-type row from a GetSupplierDisTypes table. The base choice is the TPI
        /// 0 row named kDS, with blank meaning Main. A non-empty kRange can replace it with a TPI 1
        /// row named after the range. For example, kDS Doors and kRange Oak try Oak with DISGROUP
        /// Doors, then Oak with ALL, and otherwise keep the Doors row. Returns null if none match.
        /// </summary>
        public DataRow GetSuppDiscounts(DataTable kDisTypes, string kDS, string kRange)
        {
            DataRow result = null;
            if (kDS.Trim() == "")
            {
                kDS = "Main";
            }
            if (kDS.Contains("'"))
            {
                kDS = kDS.Replace("'", "''");
            }
            DataRow[] vDR = kDisTypes.Select("NAME='" + kDS + "' AND TPI=0");
            if (vDR.Length > 0)
            {
                result = vDR[0];
            }
            if (kRange != "")
            {
                vDR = kDisTypes.Select("NAME='" + kRange + "' AND DISGROUP='" + kDS +
                    "' AND TPI=1");
                if (vDR.Length > 0)
                {
                    result = vDR[0];
                }
                else
                {
                    vDR = kDisTypes.Select("NAME='" + kRange + "' AND DISGROUP='ALL' AND TPI=1");
                    if (vDR.Length > 0)
                    {
                        result = vDR[0];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Prices one goods item, either the row passed as kItem or one fetched by code. kSB is an
        /// optional list of style-block entries used by the CHECK409 step. The result always has
        /// the fixed key set. When the item exists, FACTORYCODE and the item's data are added;
        /// otherwise CODENOTFOUND is set to 1.
        /// </summary>
        public Hashtable GetJALNETIXCostQuoteBySB(string kBID, string kToken, Int32 kUserID,
            ArrayList kSB, DataRow kItem, String kCode, Int32 kSupp, Int32 kPGroup, Hashtable kPars,
            Int32 kPar1)
        {
            DataRow result5 = null;
            Hashtable result3 = new Hashtable();
            // vBID and vSuppID keep the caller's business and supplier. After the remap below,
            // they are still used for the range lookup, the price call and STYLEBLOCKS, while kBID
            // and kSupp hold the remapped values.
            int vPGroup = kPGroup;
            string vBID = kBID;
            int vSuppID = kSupp;

            int vRangeSelIndex = -1;
            string vRangeName = "-1";
            int vORDERNO = 0;
            int vWHAT = 0;
            int vBLOCKID = 0;
            int vCHECK409 = 0;
            string vWHERESQL = "";

            // Same zero-priced early result as in GetCostQuoteByCodeBySupp, for supplier 1279 or
            // business 521.
            if ((kSupp == 1279) || (kBID == "521"))
            {
                result3.Add("ID", 0);
                result3.Add("COST", 0.00);
                result3.Add("QUOTE", 0.00);
                result3.Add("PROMOSUPP", 0.00);
                result3.Add("PROMOCONS", 0.00);
                result3.Add("CATALOG", 0.00);
                result3.Add("CODE", kCode);
                result3.Add("NAME", "");
                result3.Add("PGNAME", "");
                result3.Add("WIDTH", 0.00);
                result3.Add("HEIGHT", 0.00);
                result3.Add("DEPTH", 0.00);
                result3.Add("CODENOTFOUND", 0);
                result3.Add("DISTYPE", "");
                return result3;
            }
            else
            {
                if (kPars != null)
                {
                    if (kPars.ContainsKey("RANGESELINDEX")) vRangeSelIndex = Convert.ToInt32(kPars["RANGESELINDEX"]);
                    if (kPars.ContainsKey("RANGENAME")) vRangeName = kPars["RANGENAME"].ToString();
                    if (kPars.ContainsKey("WHERESQL")) vWHERESQL = kPars["WHERESQL"].ToString();
                }
                // Defaults are filled in first so that a missing item still returns every key with
                // zero prices.
                result3.Add("ID", 0);
                result3.Add("COST", 0.00);
                result3.Add("QUOTE", 0.00);
                result3.Add("PROMOSUPP", 0.00);
                result3.Add("PROMOCONS", 0.00);
                result3.Add("CATALOG", 0.00);
                result3.Add("CODE", kCode);
                result3.Add("NAME", "");
                result3.Add("PGNAME", "");
                result3.Add("WIDTH", 0.00);
                result3.Add("HEIGHT", 0.00);
                result3.Add("DEPTH", 0.00);
                result3.Add("CODENOTFOUND", 0);
                result3.Add("DISTYPE", "");
                int result4 = 0;
                //get client discounts for ANY supplier
                DataTable vClientDiscounts = GetClientDiscounts(kBID, kToken, kUserID, kPars);

                //CHECK IF THIS IS EXTERNAL SUPPLIER
                //CHANGING BID AND SUPP
                Hashtable vCheckRes = CheckIfExternalSupplier(kBID, kToken, kUserID,
                    vSuppID, null, kPars);

                // From here on, kBID and kSupp refer to the remapped business and supplier when
                // the supplier is external.
                if (vCheckRes["BID"] != kBID)
                {
                    kBID = vCheckRes["BID"].ToString();
                    kSupp = Convert.ToInt32(vCheckRes["SID"].ToString());
                }
                Double vPriceForCalc;
                Hashtable LocalPars = kPars;
                // When the caller has already set NOZEROPRICES, kPars is used unchanged. Otherwise
                // a shallow clone gets NOZEROPRICES 1, which forces the flag for the price call
                // without altering the caller's table.
                if ((kPars != null) && kPars.ContainsKey("NOZEROPRICES"))
                {

                }
                else
                {
                    LocalPars = (kPars != null) ? (Hashtable)kPars.Clone() : new Hashtable();
                    LocalPars["NOZEROPRICES"] = 1;
                }
                if (kPars != null)
                {
                    if (kPars.ContainsKey("ORDERNO")) vORDERNO = Convert.ToInt32(kPars["ORDERNO"]);
                    if (kPars.ContainsKey("WHAT")) vWHAT = Convert.ToInt32(kPars["WHAT"]);
                    if (kPars.ContainsKey("BLOCKID")) vBLOCKID = Convert.ToInt32(kPars["BLOCKID"]);
                    if (kPars.ContainsKey("CHECK409")) vCHECK409 = Convert.ToInt32(kPars["CHECK409"]);
                }

                vPGroup = kPGroup;
                // RANGESELINDEX is 1-based and is clamped down to the number of ranges; for
                // example, index 7 with 5 ranges reads Rows[4]. If RANGENAME matches a QUOTENAME,
                // that range's PGQUOTE takes precedence. An index of 0, or an empty range table,
                // reads Rows[-1] and throws.
                if (vRangeSelIndex != -1)
                {
                    DataTable locRanges = GetSupplierRanges(vBID, kToken, kUserID, vSuppID, kPars);

                    if (locRanges.Rows.Count < vRangeSelIndex) vRangeSelIndex = locRanges.Rows.Count;

                    vPGroup = Convert.ToInt32(locRanges.Rows[vRangeSelIndex - 1]["PGQUOTE"]);
                    if (vRangeName != "-1")
                    {
                        DataRow[] locDR = locRanges.Select("QUOTENAME='" + vRangeName + "'");
                        if (locDR.Length > 0)
                        {
                            vPGroup = Convert.ToInt32(locDR[0]["PGQUOTE"]);
                        }
                    }
                }
                
                // The base price uses the caller's BID with the remapped supplier and the resolved
                // price group.
                vPriceForCalc = GetJALNETIXPrice(vBID, kToken, kUserID, kSB,
                kItem, kCode, kSupp, vPGroup, LocalPars, kPar1);

                if (kItem != null)
                {
                    result5 = kItem;
                }
                else
                {
                    // Unlike GetCostQuoteByCodeBySupp, no space is added before WHERESQL here, so
                    // the value must supply its own leading space.
                    DataTable dt = QueryOpen(2, kBID, kToken, kUserID,
                        "SELECT * FROM PGOODS WHERE CODE='" + kCode.Replace("'", "''") + "' AND SUPP=" +
                        kSupp.ToString() + vWHERESQL);
                    if (dt.Rows.Count > 0)
                        result5 = dt.Rows[0];
                }
                if (result5 != null)
                {
                    String vCODE = GetFieldAsString(result5, "CODE");
                    int vRU = -1;
                    String vRangeName1 = "";
                    String vSUBSTRSTR = "";
                    String vFactoryCode = GetFieldAsString(result5, "FACTORYCODE");
                    string vISSELLCALC = "";
                    // Only codes starting with "*" and a selected range take the range's details.
                    // The range's SUBSTSTR pairs rewrite the code through ConvertCode, and the
                    // rewrite is written into result5, which may be the caller's kItem row. For
                    // other items vRangeName1 stays empty, so GetSuppDiscounts uses only the TPI 0
                    // row.
                    if (vCODE.IndexOf("*") == 0)
                    {
                        if (!(vRangeSelIndex == -1))
                        {
                            DataTable locRanges = GetSupplierRanges(kBID, kToken, kUserID, kSupp, kPars);

                            if (locRanges.Rows.Count < vRangeSelIndex) vRangeSelIndex = locRanges.Rows.Count;

                            vRU = Convert.ToInt32(locRanges.Rows[vRangeSelIndex - 1]["PGQUOTE"]);
                            vRangeName1 = locRanges.Rows[vRangeSelIndex - 1]["QUOTENAME"].ToString();
                            vSUBSTRSTR = locRanges.Rows[vRangeSelIndex - 1]["SUBSTSTR"].ToString();
                            vISSELLCALC = locRanges.Rows[vRangeSelIndex - 1]["ISSELLCALC"].ToString();

                            if ((vSUBSTRSTR != null) && (vSUBSTRSTR != ""))
                                result5["CODE"] = ConvertCode(vCODE, vSUBSTRSTR);

                        }
                    }
                    // Discount types are built for the supplier stored on the goods row, with
                    // kPar1 0, so they are merged with that supplier's goods DISTYPEs.
                    result4 = Convert.ToInt32(result5["SUPP"]);

                    DataTable dt2 = GetSupplierDisTypes(kBID, kToken, kUserID, result4, 0, kPars);
                    string vDT = result5["DISTYPE"].ToString();

                    if ((vDT == null) || (vDT.Trim() == "") || (vDT == "null")) vDT = "Main";

                    // Locate may return null if no row has that name, and that value is passed on
                    // to GetCostQuotePrices unchanged.
                    DataRow dR = Locate(dt2, "NAME", vDT);
                    // For suppliers numbered 40000 or above (the caller's ID) or remapped business
                    // 527, a range-specific row from GetSuppDiscounts replaces the plain match
                    // when one exists.
                    if (vSuppID >= 40000 || kBID == "527")
                    {
                        DataRow DRS = GetSuppDiscounts(dt2, vDT, vRangeName1);
                        if (DRS != null)
                        {
                            dR = DRS;
                        }
                    }
                    // kPars is the caller's table when it is non-null, so the caller sees BID set
                    // to the remapped business after this call.
                    if (kPars == null) kPars = new Hashtable();
                    kPars["BID"] = kBID;
                    // The same base price is passed as both price arguments.
                    Hashtable ttt = GetCostQuotePrices(dR, vPriceForCalc, vPriceForCalc, 0, 0, 0, kPars, vClientDiscounts, null);

                    result3["COST"] = ttt["COST"];
                    result3["QUOTE"] = ttt["QUOTE"];
                    result3["PROMOSUPP"] = ttt["PROMOSUPP"];
                    result3["PROMOCONS"] = ttt["PROMOCONS"];
                    result3["CATALOG"] = ttt["CATALOG"];
                    result3["NAME"] = result5["NAME"];
                    // CODE comes from the goods row, so it reflects any SUBSTSTR rewrite.
                    result3["CODE"] = result5["CODE"];
                    result3["WIDTH"] = result5["WIDTH"];
                    result3["HEIGHT"] = result5["HEIGHT"];
                    result3["DEPTH"] = result5["DEPTH"];
                    result3["DISTYPE"] = vDT;
                    result3["FACTORYCODE"] = vFactoryCode;
                    if (kPars != null)
                    {
                        if (kPars.ContainsKey("INT_PGNAME")) result3["PGNAME"] = kPars["INT_PGNAME"];
                    }
                    // When CHECK409 is 1, RECTYPE 409 rows whose PPROP1 equals the unrewritten
                    // code are checked. Each row's PPROP3 is a position ID used to find RECTYPE
                    // 270 and 271 rows. COST and QUOTE are reset to zero when the style block's
                    // value for the 270 row's PRICEBAND matches a 271 PPROP3 at that position and
                    // the 270 row's PPROP2 is "0".
                    if (vCHECK409 == 1)
                    {
                        DataTable DT409 = null;
                        DataTable DTG1 = null;
                        DataTable DTG2 = null;
                        DataTable DTSB = null;
                        if (DT409 == null)
                            DT409 = QueryOpen(2, kBID, kToken, kUserID,
                                "SELECT * FROM SUPP_PROPS WHERE SUPP=" +
                                kSupp.ToString() + " and RECTYPE=409");

                        DataRow[] dRR409 = DT409.Select("PPROP1='" + vCODE + "'");
                        if (dRR409.Length > 0)
                        {
                            if (DTG1 == null)
                                DTG1 = QueryOpen(2, kBID, kToken, kUserID,
                                    "SELECT * FROM SUPP_PROPS WHERE SUPP=" +
                                    kSupp.ToString() + " and RECTYPE=270");
                            if (DTG2 == null)
                                DTG2 = QueryOpen(2, kBID, kToken, kUserID,
                                    "SELECT * FROM SUPP_PROPS WHERE SUPP=" +
                                    kSupp.ToString() + " and RECTYPE=271");

                            String FF = "SSHORTPROPERTYNAME";
                            String FFF = "SSHORTNAME";
                            // Style-block values come from the STYLEBLOCKS table for the caller's
                            // order, WHAT, supplier and block, or from kSB when one is passed. The
                            // two sources use different column names, so FF and FFF are switched
                            // to match.
                            if (DTSB == null)
                            {
                                if (kSB == null)
                                {
                                    DTSB = QueryOpen(1, vBID, kToken, kUserID,
                                    "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + vORDERNO.ToString() +
                                    " and SWHAT=" + vWHAT.ToString() + " and SUPP=" + vSuppID.ToString() +
                                    " and BLOCKID=" + vBLOCKID.ToString());
                                }
                                else
                                {
                                    FF = "SHORTPROPNAME";
                                    FFF = "SHORTPROPOPTION";
                                    DTSB = ArrayListToDataTable(kSB);
                                }
                            }

                            for (int k = 0; k < dRR409.Length; k++)
                            {
                                string pos = GetFieldAsString(dRR409[k], "PPROP3");
                                DataRow[] oo = DTG1.Select("PROPERTYPOSID=" + pos);
                                if (oo.Length > 0)
                                {
                                    string pos1 = GetFieldAsString(oo[0], "PPROP2");
                                    string priceband = GetFieldAsString(oo[0], "PRICEBAND");
                                    string styleid = GetFieldAsString(oo[0], "STYLEID");

                                    DataRow[] oo1 = DTG2.Select("PROPERTYPOSID=" + pos);
                                    // Only the first style-block row for the price band supplies
                                    // the selected value.
                                    DataRow[] DR = DTSB.Select(FF + "='" + priceband + "'");
                                    string SELVAL = "";

                                    if (DR.Length > 0)
                                    {
                                        SELVAL = GetFieldAsString(DR[0], FFF);
                                    }

                                    // An empty selection or "N/S" skips the check, so the prices
                                    // stay as computed.
                                    if ((oo1.Length > 0) && (SELVAL != "") && (SELVAL != "N/S"))
                                    {
                                        bool VI = false;
                                        for (int i=0;i<oo1.Length;i++)
                                        {
                                            if (GetFieldAsString(oo1[i], "PPROP3") == SELVAL)
                                            {
                                                VI = true;
                                            }
                                        }
                                        if (VI)
                                        {
                                            //NOT AVAILABLE
                                            if (pos1.Trim() == "0")
                                            {
                                                result3["COST"] = 0.00;
                                                result3["QUOTE"] = 0.00;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no goods row, prices stay zero and CODENOTFOUND is set to 1.
                    result3["CODENOTFOUND"] = 1;
                }
                return result3;
            }
        }
    }
}
