/*
 * Builds a priced catalog table for a supplier and a range of item kinds from a Firebird database,
 * reading its options from kPars. When CheckIfExternalSupplier returns a different database ID,
 * the item query runs against that database for that supplier. Ranges, discount types and style
 * blocks are still read with the caller's original ID and supplier. One SELECT over PGOODS and
 * PRICES is assembled, and each row's COST, QUOTE, QUOTEVAT, PROMOSUPP and PROMOCONS are then
 * overwritten in place: first from the raw prices or GetJALNETIXPrice, then through
 * GetCostQuotePrices. Style-block and SUPP_PROPS tables load once, on the first row that needs
 * them, and are reused for the rest of the loop.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Data;
using System.Collections;


namespace Smart
{
    public partial class SmartFB
    {
        /// <summary>
        /// PGROUP is a 1-based row position in the GetSupplierRanges table, not a price group code;
        /// it is replaced by that row's PGQUOTE before the query is built. kPars supplies integer
        /// flags (ISIDM, PRLISTTYPE, NOPRICES, ESHOPITEMS, NOZEROPRICES, CHECK409 and others); any
        /// missing key counts as 0.
        /// </summary>
        public System.Data.DataTable GetCatalogItems(string kBID, string kToken, int kUserID, int SID1, int SID2, int WHAT1, int WHAT2, int PGROUP, int kItemID, string kWhereSQL, int kRowLimit, System.Collections.Hashtable kPars, int kPar1)
        {
            System.Data.DataTable dt = null;
            System.Data.DataTable dtSProps = null;
            System.Data.DataTable dt1 = null;
            System.Collections.Hashtable suppParams = null;


            // rBID and supp keep the caller's database ID and supplier, because kBID, SID1 and
            // SID2 may be swapped for the external supplier's values below.
            string rBID = kBID;
            int supp = SID1;

            string pgquoteTitle = "";
            string substStr = "";
            string sQL = "";
            string sType1 = "0";
            int sBBlockID = 0;
            DataRow rw;
            int PGROUPP = PGROUP;
            int bISIDM = 0;
            int bSBPriceCalcIgnore = 0;
            int bPRLISTTYPE = 0;
            int bORDERNO = 0;
            int bWHAT = 0;
            int bNOPRICES = 0;
            int bESHOPITEMS = 0;
            int bBLOCKID = 0;
            int bNOZEROPRICES = 0;
            int bCHECK409 = 0;
            int pGroupSerie = -1;
            int price_class = 0;
            double VATRate = 0;
            string sSellCalcType = "l";
            DataTable dtSSBPars = null;
            DataTable dt260 = null;
            DataTable dt300Props = null;
            DataTable dt311Props = null;
            DataTable dtEShopItems = null;
            DataTable dtSSBPars1 = null;
            DataTable dtSSBPars2 = null;
            DataTable dtSuppProps409ItemRules = null;
            DataTable dtSuppProps270 = null;
            DataTable dtSuppProps271 = null;
            double dtmp = 0; double dtmp1 = 0;

            // Discounts are fetched before kPars is defaulted, so GetClientDiscounts can receive a
            // null kPars.
            DataTable discounts = GetClientDiscounts(kBID, kToken, kUserID, kPars);
            if (kPars != null)
            {
                if (kPars.ContainsKey("ISIDM")) bISIDM = Convert.ToInt32(kPars["ISIDM"]);
                if (kPars.ContainsKey("STYPE1"))
                {
                    sType1 = kPars["STYPE1"].ToString();
                }
                if (kPars.ContainsKey("SBBLOCKID"))
                {
                    sBBlockID = Convert.ToInt32(kPars["SBBLOCKID"].ToString());
                }

                if (kPars.ContainsKey("PRLISTTYPE")) bPRLISTTYPE = Convert.ToInt32(kPars["PRLISTTYPE"]);
                if (kPars.ContainsKey("VATRATE"))
                {
                    VATRate = Convert.ToDouble(kPars["VATRATE"]);
                }


                if (kPars.ContainsKey("SB_PRICE_CALC_IGNORE"))
                {
                    bSBPriceCalcIgnore = Convert.ToInt32(kPars["SB_PRICE_CALC_IGNORE"].ToString());
                }

                if (kPars.ContainsKey("ESHOPITEMS"))
                {
                    bESHOPITEMS = Convert.ToInt32(kPars["ESHOPITEMS"]);
                    if (bESHOPITEMS == 1)
                    {
                        // The e-shop code list is read before the external-supplier swap, so it
                        // uses the caller's kBID and SID1.
                        dtEShopItems = QueryOpen(2, kBID, kToken, kUserID,
                        "SELECT ID,CODE FROM PGOODS WHERE WHAT=34 AND SUPP=" + SID1.ToString());

                    }
                }

                // When the returned BID differs, SID2 is set equal to SID1, so the query narrows
                // to that single supplier.
                suppParams = CheckIfExternalSupplier(kBID, kToken, kUserID, SID1, null, kPars);
                if (suppParams["BID"] != kBID)
                {
                    kBID = suppParams["BID"].ToString();
                    SID1 = Convert.ToInt32(suppParams["SID"].ToString());
                    SID2 = SID1;
                }
                if (kPars.ContainsKey("ORDERNO")) bORDERNO = Convert.ToInt32(kPars["ORDERNO"]);
                if (kPars.ContainsKey("WHAT")) bWHAT = Convert.ToInt32(kPars["WHAT"]);
                if (kPars.ContainsKey("NOPRICES")) bNOPRICES = Convert.ToInt32(kPars["NOPRICES"]);
                if (kPars.ContainsKey("BLOCKID")) bBLOCKID = Convert.ToInt32(kPars["BLOCKID"]);
                if (kPars.ContainsKey("NOZEROPRICES")) bNOZEROPRICES = Convert.ToInt32(kPars["NOZEROPRICES"]);
                if (kPars.ContainsKey("CHECK409")) bCHECK409 = Convert.ToInt32(kPars["CHECK409"]);
            }
            else
            {
                if (kPars == null)
                {
                    // This branch runs only when kPars is null, so a new table is created before
                    // CheckIfExternalSupplier receives it.
                    kPars = new Hashtable();
                }
                suppParams = CheckIfExternalSupplier(kBID, kToken, kUserID, SID1, null, kPars);
                if (suppParams["BID"] != kBID)
                {
                    kBID = suppParams["BID"].ToString();
                    SID1 = Convert.ToInt32(suppParams["SID"].ToString());
                    SID2 = SID1;
                }
            }
            if (kPars == null)
            {
                kPars = new Hashtable();
            }


            //PGQUOTE,NAME,SUBSTSTR
            dt = GetSupplierRanges(rBID, kToken, kUserID, supp, kPars);
            // Example: PGROUP=2 reads the second range row. Zero or a value past the row count
            // throws an index exception here.
            PGROUP = Convert.ToInt32(dt.Rows[PGROUPP - 1]["PGQUOTE"]);
            sSellCalcType = dt.Rows[PGROUPP - 1]["ISSELLCALC"].ToString();
            if (bNOPRICES == 0)
            {
                pgquoteTitle = dt.Rows[PGROUPP - 1]["QUOTENAME"].ToString();
                substStr = dt.Rows[PGROUPP - 1]["SUBSTSTR"].ToString();
            }

            // pGroupSerie stays -1 unless a series number is present. With -1, the series filter
            // of the join query matches only items whose series is -1, 0 or null.
            if (bISIDM == 1 || bPRLISTTYPE == 1)
            {
                if (bNOPRICES == 0)
                    if (!(dt.Rows[PGROUPP - 1]["PSERIESNO"] is DBNull)) pGroupSerie = Convert.ToInt32(dt.Rows[PGROUPP - 1]["PSERIESNO"]);
            }

            /* Build SQL string */
            sQL = "SELECT ";
            // FIRST n is Firebird's row limit and must follow SELECT directly.
            if (kRowLimit > 0) sQL = sQL + " FIRST " + kRowLimit.ToString() + " ";

            // This plain-price path uses an inner join, so items with no price row for this group
            // (or for the catch-all group -1) are left out. The PG1 and PG2 aliases only create
            // the COST, QUOTE and PROMO columns, which the loop overwrites.
            if (bISIDM == 0 && bPRLISTTYPE == 0 && bNOPRICES == 0)
            {
                sQL = sQL + "P.ID as uid,P.ID,CODE,CODE as CODE1,NAME,WIDTH,SUPP,WHAT,PICPATH,PG1,PG2 AS PGQ,PG1 as COST,PG2 as QUOTE,PG2 as PROMOSUPP,PG2 as PROMOCONS,DISTYPE,ZC,ZQ,ZCCH,ZQCH,NAME1,COALESCE(TYPEID,0) as TYPEID,HEIGHT,DEPTH,NOTIFY1,ADDX,ADDY,ADDZ,PGROUP,PRICE_CLASS,FINISH_GROUP,CALC_GROUP,PSERIESNO,FTI1,CATEG1,PG2 as QUOTEVAT, (SELECT COUNT(*) FROM SUBGOODS WHERE ITEM=P.ID) as CQ,NAME as PGNAME,CODE as CODESUBST,WEBLINK,PDNEEDHAND,FACTORYCODE,0 as ISSURCHARGE,NUMOFITEMS FROM PGOODS P,PRICES WHERE P.ID=PRICES.PGOODSID AND (PRICES.PGROUP=" + PGROUP.ToString() + " or PRICES.PGROUP=-1) and (PDNOTAVAIL is null or PDNOTAVAIL=0) and (SUPP>=" + SID1.ToString() + " and SUPP<=" + SID2.ToString() + ") and (WHAT>=" + WHAT1.ToString() + " and WHAT<=" + WHAT2.ToString() + ") ";
            }
            // The left outer join keeps unpriced items, and COALESCE turns their prices into 0.00.
            // The join takes only price rows with no SWIDTH and no PDOPTION, so at most the base
            // price rows attach. ISSURCHARGE counts option '407' rows only when ISIDM is 1.
            if (bISIDM == 1 || bPRLISTTYPE == 1 || bNOPRICES == 1)
            {
                // For database "501", the filter is just SUPP=SID1: it applies no availability,
                // WHAT or series condition, and CQ is fixed at 0.
                if (kBID == "501")
                {
                    sQL += "P.ID as uid,P.ID,CODE,CODE as CODE1,NAME,WIDTH,SUPP,WHAT,PICPATH,COALESCE(PRICES.PG1,0.00) as PG1,COALESCE(PRICES.PG2,0.00) as PGQ,0.0 as COST,0.0 as QUOTE,COALESCE(PG2,0.00) as PROMOSUPP,COALESCE(PG2,0.00) as PROMOCONS,DISTYPE,ZC,ZQ,ZCCH,ZQCH,NAME1,COALESCE(TYPEID,0) as TYPEID,HEIGHT,DEPTH,NOTIFY1,ADDX,ADDY,ADDZ,1 as PGROUP,PRICE_CLASS,FINISH_GROUP,CALC_GROUP,PSERIESNO,FTI1,VARIATION_FAMILY,CATEG1,PG2 as QUOTEVAT, 0 as CQ,NAME as PGNAME,CODE as CODESUBST,WEBLINK,PDNEEDHAND,FACTORYCODE, ";
                    if (bISIDM == 1) sQL += "(SELECT COUNT(*) FROM PRICES WHERE PGOODSID=P.ID and PDOPTION='407') as ISSURCHARGE,NUMOFITEMS ";
                    else sQL += "0 as ISSURCHARGE,NUMOFITEMS ";
                    sQL += "FROM PGOODS P LEFT OUTER JOIN PRICES ON P.ID = PRICES.PGOODSID AND (PRICES.PGROUP=" + PGROUP.ToString() + " or PRICES.PGROUP=-1) and PRICES.SWIDTH is null and PRICES.PDOPTION is null WHERE   (SUPP=" + SID1.ToString() + ") ";
                }
                else
                {
                    sQL += "P.ID as uid,P.ID,CODE,CODE as CODE1,NAME,WIDTH,SUPP,WHAT,PICPATH,COALESCE(PRICES.PG1,0.00) as PG1,COALESCE(PRICES.PG2,0.00) as PGQ,0.0 as COST,0.0 as QUOTE,COALESCE(PG2,0.00) as PROMOSUPP,COALESCE(PG2,0.00) as PROMOCONS,DISTYPE,ZC,ZQ,ZCCH,ZQCH,NAME1,COALESCE(TYPEID,0) as TYPEID,HEIGHT,DEPTH,NOTIFY1,ADDX,ADDY,ADDZ,1 as PGROUP,PRICE_CLASS,FINISH_GROUP,CALC_GROUP,PSERIESNO,FTI1,VARIATION_FAMILY,CATEG1,PG2 as QUOTEVAT, (SELECT COUNT(*) FROM SUBGOODS WHERE ITEM=P.ID) as CQ,NAME as PGNAME,CODE as CODESUBST,WEBLINK,PDNEEDHAND,FACTORYCODE, ";
                    if (bISIDM == 1) sQL += "(SELECT COUNT(*) FROM PRICES WHERE PGOODSID=P.ID and PDOPTION='407') as ISSURCHARGE,NUMOFITEMS ";
                    else sQL += "0 as ISSURCHARGE,NUMOFITEMS ";
                    sQL += "FROM PGOODS P LEFT OUTER JOIN PRICES ON P.ID = PRICES.PGOODSID AND (PRICES.PGROUP=" + PGROUP.ToString() + " or PRICES.PGROUP=-1) and PRICES.SWIDTH is null and PRICES.PDOPTION is null WHERE (PDNOTAVAIL is null or PDNOTAVAIL=0) and (SUPP>=" + SID1.ToString() + " and SUPP<=" + SID2.ToString() + ") and (WHAT>=" + WHAT1.ToString() + " and WHAT<=" + WHAT2.ToString() + ") and (PSERIESNO=" + pGroupSerie.ToString() + " or PSERIESNO=0 or PSERIESNO is null)";
                }

            }



            // The zero-price filter is added in SQL only when listing all items, not a single
            // kItemID. It keeps the -3 marker that the loop also assigns and the final filter
            // retains.
            if (bNOZEROPRICES == 1 && kItemID == 0)
            {
                if (bISIDM == 0 || bPRLISTTYPE == 1)
                {
                    sQL += " and (COALESCE(PRICES.PG1,0.00)>0 or COALESCE(PRICES.PG1,0.00)=-3) ";
                }
            }

            if (kItemID > 0) sQL = sQL + " and P.ID=" + kItemID.ToString();

            // kWhereSQL is appended verbatim after AND, so it must be a complete condition.
            if (kWhereSQL != null && kWhereSQL != "") sQL = sQL + " and " + kWhereSQL;
            sQL = sQL + " ORDER BY CODE";

            // The result keeps the e-shop list's order, not ORDER BY CODE. A code listed twice
            // imports its rows twice, and codes with no catalog match are skipped. Quotes are
            // doubled to fit DataTable filter syntax.
            if (bESHOPITEMS == 1)
            {
                DataTable dtTmp = null;
                dtTmp = QueryOpen(2, kBID, kToken, kUserID, sQL);
                dt1 = dtTmp.Copy();
                dt1.Rows.Clear();
                foreach (System.Data.DataRow rw5 in dtEShopItems.Rows)
                {
                    DataRow[] src = dtTmp.Select("CODE='" + GetFieldAsString(rw5, "CODE").Replace("'", "''") + "'");
                    for (int ij = 0; ij < src.Length; ij++)
                    {
                        dt1.ImportRow(src[ij]);
                    }
                }
            }
            else
            {
                dt1 = QueryOpen(2, kBID, kToken, kUserID, sQL);
            }


            foreach (System.Data.DataRow rw5 in dt1.Rows)
            {
                int SUPPLIER = Convert.ToInt32(rw5["SUPP"]);
                if (dtSProps == null)
                {
                    dtSProps = GetSupplierDisTypes(rBID, kToken, kUserID, supp, 0, kPars);
                }
                // The discount types are re-read when the supplier ID held in the table's
                // ExtendedProperties differs from this row's SUPP.
                if (dtSProps.ExtendedProperties["SUPPID"].ToString() != rw5["SUPP"].ToString())
                {
                    dtSProps = GetSupplierDisTypes(rBID, kToken, kUserID, supp, 0, kPars);
                }
                string sDType = rw5["DISTYPE"].ToString();
                // A blank DISTYPE, or the text "null", falls back to the "Main" discount type.
                if (sDType == null || sDType.Trim() == "" || sDType == "null") sDType = "Main";
                // dtmp1 is the cost and dtmp the quote. The quote is PGQ unless ISSELLCALC is "1"
                // or PGQ is null or zero. Example: PG1=100 and PGQ=120 give cost 100 and quote
                // 120; PGQ=0 gives quote 100.
                dtmp1 = Convert.ToDouble(rw5["PG1"]);
                dtmp = dtmp1;
                if (sSellCalcType != "1")
                {
                    if (rw5["PGQ"] is System.DBNull)
                    {
                    }
                    else
                    {
                        dtmp = Convert.ToDouble(rw5["PGQ"]);
                        if (dtmp == 0) dtmp = dtmp1;
                    }
                }


                price_class = 0;
                if (!(rw5["PRICE_CLASS"] is DBNull)) price_class = Convert.ToInt32(rw5["PRICE_CLASS"]);


                bool bJALNETIX = false;
                bool bPrLight = false;
                bool isPriceSupp = false;

                // Three cases route pricing to GetJALNETIXPrice: price class 3 under ISIDM or
                // PRLISTTYPE, PRLISTTYPE without ISIDM, or an item that has '407' surcharge rows.
                // SB_PRICE_CALC_IGNORE=1 turns all three off, and database "501" never takes this
                // route.
                bJALNETIX = (bISIDM == 1 || bPRLISTTYPE == 1) && price_class == 3;
                bPrLight = bPRLISTTYPE == 1 && bISIDM == 0;
                isPriceSupp = Convert.ToInt32(rw5["ISSURCHARGE"]) >= 1;
                if (bSBPriceCalcIgnore == 1)
                {
                    bJALNETIX = false;
                    bPrLight = false;
                    isPriceSupp = false;
                }
                if ((bJALNETIX || bPrLight || isPriceSupp) && kBID != "501")
                {

                    if (dtSSBPars == null)
                    {
                        // Runs once, on the first row that needs it. The tables are stored in
                        // kPars for GetJALNETIXPrice. Hashtable.Add throws on an existing key, so
                        // kPars must not already hold KSBPARS or the KRT keys on entry.
                        dtSSBPars = QueryOpen(1, rBID, kToken, kUserID, "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + bORDERNO.ToString() + " and SWHAT=" + bWHAT.ToString() + " and SUPP=" + supp.ToString() + " and BLOCKID=" + bBLOCKID.ToString());
                        kPars.Add("KSBPARS", dtSSBPars);
                        if (sBBlockID != 0)
                        {
                            dtSSBPars1 = QueryOpen(1, rBID, kToken, kUserID, "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + bORDERNO.ToString() + " and SWHAT=" + bWHAT.ToString() + " and SUPP=" + supp.ToString() + " and BLOCKID=" + sBBlockID.ToString());
                        }
                        else
                        {
                            // With no SBBLOCKID, the secondary style-block table is the same table
                            // as the main one.
                            dtSSBPars1 = dtSSBPars;
                        }
                        dt260 = QueryOpen(2, kBID, kToken, kUserID, "SELECT S1.*,S2.SVARIATION_FAMILY as SVARIATION_FAMILY1 FROM SUPP_PROPS S1,SUPP_PROPS S2 WHERE S1.SUPP=" + SID1.ToString() + " and S2.SUPP=" + SID1.ToString() + " and S1.RECTYPE=260 and S2.RECTYPE=255 and S1.SHORTPROPERTYNAME=S2.SHORTPROPERTYNAME and (S1.PPRICECHTYPE>0 or S1.PRICEBAND>0)");
                        kPars.Add("KRT260PARS", dt260);
                        dt300Props = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + SID1.ToString() + " and RECTYPE=300");
                        kPars.Add("KRT300PARS", dt300Props);
                        dt311Props = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + SID1.ToString() + " and RECTYPE=311");
                        kPars.Add("KRT311PARS", dt311Props);
                    }


                    // The computed price becomes both cost and quote before discounts are applied.
                    dtmp = GetJALNETIXPrice(kBID, kToken, kUserID, null, rw5, rw5["CODE"].ToString(), Convert.ToInt32(rw5["SUPP"]), PGROUP, kPars, kPar1);

                    dtmp1 = dtmp;




                }

                // The discount-type row is found by NAME. For suppliers numbered 40000 or above,
                // or database "527", a row from GetSuppDiscounts replaces it when one is found.
                rw = Locate(dtSProps, "NAME", sDType);

                if (SUPPLIER >= 40000 || kBID == "527")
                {
                    DataRow srw1 = GetSuppDiscounts(dtSProps, sDType, pgquoteTitle);
                    if (srw1 != null)
                    {
                        rw = srw1;
                    }
                }
                // Finish-group items that have a zero cost or quote are marked -3, so the final
                // NOZEROPRICES filter keeps them.
                if (bNOZEROPRICES == 1 && bISIDM == 1 && GetFieldAsInt(rw5, "FINISH_GROUP") > 0 && (dtmp1 == 0 || dtmp == 0))
                {
                    dtmp1 = -3;
                    dtmp = -3;
                }
                // QUOTEVAT is quote times (1 + rate): quote 100 at rate 0.2 gives 120. With a rate
                // of 0, QUOTEVAT keeps the PG2 value from the query.
                rw5["COST"] = dtmp1; rw5["QUOTE"] = dtmp;
                if (VATRate != 0)
                {
                    rw5["QUOTEVAT"] = dtmp + dtmp * VATRate;
                }
                rw5["PROMOSUPP"] = dtmp;
                rw5["PROMOCONS"] = dtmp;

                // PGNAME becomes the range title, which is empty when NOPRICES is set. ConvertCode
                // rewrites CODE here, so the 409 rule lookup below matches the converted code.
                rw5["PGNAME"] = pgquoteTitle;
                if (substStr != null && substStr != "") rw5["CODE"] = ConvertCode(rw5["CODE"].ToString(), substStr);




                if (kBID == "318" && SUPPLIER == 40)
                {
                    if (dtSSBPars != null)
                    {
                        // This only runs if some earlier row loaded the style blocks. It then
                        // appends the short name from the style's property '200' block to the
                        // code.
                        DataRow[] r260 = dtSSBPars1.Select("SSHORTPROPERTYNAME='200'");//Limited to one Style property
                        if (r260.Length != 0)
                        {
                            rw5["CODE"] = rw5["CODE"].ToString() + "-" + GetFieldAsString(r260[0], "SSHORTNAME");
                        }
                    }
                }
                // When the query was redirected to an external supplier, SUPP is reset to the
                // caller's supplier.
                if (rBID != kBID) rw5["SUPP"] = supp;
                if (rw != null)
                {
                    // The indexer overwrites BID on each row, unlike Add, which would throw on the
                    // second row.
                    kPars["BID"] = kBID;
                    Hashtable ht1 = GetCostQuotePrices(rw, dtmp1, dtmp, 0, 0, 0, kPars, discounts, null);
                    rw5["COST"] = ht1["COST"];
                    rw5["QUOTE"] = ht1["QUOTE"];
                    if (VATRate != 0)
                    {
                        // QUOTEVAT is recomputed from the discounted QUOTE, not from the raw
                        // price.
                        rw5["QUOTEVAT"] = GetFieldAsDouble(rw5, "QUOTE") + GetFieldAsDouble(rw5, "QUOTE") * VATRate;
                    }
                    rw5["PROMOSUPP"] = ht1["PROMOSUPP"];
                    rw5["PROMOCONS"] = ht1["PROMOCONS"];
                }
                // Each 409 rule whose PPROP1 equals the code names a position (PPROP3). Its 270
                // row gives a price flag, and its price band picks a style-block short name. If a
                // 271 row at that position has that short name and the flag is "0", QUOTE is set
                // to 0; COST and QUOTEVAT keep their values.
                if (bCHECK409 == 1)
                {
                    if (dtSuppProps409ItemRules == null) dtSuppProps409ItemRules = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + SID1.ToString() + " and RECTYPE=409");
                    if (dtSuppProps270 == null) dtSuppProps270 = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + SID1.ToString() + " and RECTYPE=270");
                    if (dtSuppProps271 == null) dtSuppProps271 = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + SID1.ToString() + " and RECTYPE=271");
                    if (dtSSBPars2 == null) dtSSBPars2 = QueryOpen(1, rBID, kToken, kUserID, "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + bORDERNO.ToString() + " and SWHAT=" + bWHAT.ToString() + " and SUPP=" + supp.ToString() + " and BLOCKID=" + bBLOCKID.ToString());

                    DataRow[] rsp409 = dtSuppProps409ItemRules.Select("PPROP1='" + GetFieldAsString(rw5, "CODE").Replace("'", "''") + "'");
                    if (rsp409.Length != 0)
                    {
                        for (int ij = 0; ij < rsp409.Length; ij++)
                        {
                            string pdop = GetFieldAsString(rsp409[ij], "PPROP3");
                            DataRow[] rsp270 = dtSuppProps270.Select("PROPERTYPOSID=" + pdop);
                            if (rsp270.Length != 0)
                            {
                                string ppr_pr = GetFieldAsString(rsp270[0], "PPROP2");
                                string pr_b = GetFieldAsString(rsp270[0], "PRICEBAND");
                                string st_bs = GetFieldAsString(rsp270[0], "STYLEID");
                                DataRow[] rsp271 = dtSuppProps271.Select("PROPERTYPOSID=" + pdop);
                                DataRow[] rspSSBPars2 = dtSSBPars2.Select("SSHORTPROPERTYNAME='" + pr_b.Replace("'", "''") + "'");
                                string sSSHORTNAME = "";
                                if (rspSSBPars2.Length != 0)
                                {
                                    sSSHORTNAME = GetFieldAsString(rspSSBPars2[0], "SSHORTNAME");
                                }
                                // An empty short name, or "N/S", skips the zeroing check for that
                                // rule.
                                if (rsp271.Length != 0 && sSSHORTNAME != "" && sSSHORTNAME != "N/S")
                                {
                                    bool bPropFound = false;
                                    for (int pl = 0; pl < rsp271.Length; pl++)
                                    {
                                        if (GetFieldAsString(rsp271[pl], "PPROP3") == sSSHORTNAME)
                                        {
                                            bPropFound = true;
                                        }
                                    }//for pl
                                    if (bPropFound && ppr_pr.Trim() == "0") //Set price to zero
                                    {
                                        rw5["QUOTE"] = 0;
                                    }
                                }
                            }
                        }//for ij
                    }
                }
            }//foreach

            // Clone copies only the schema. The filter then drops rows whose QUOTE is within 0.001
            // of zero, including rows zeroed by 409 rules, and keeps -3 markers.
            if (bNOZEROPRICES == 1)
            {
                DataTable udt;
                udt = dt1.Clone();
                DataRow[] r = dt1.Select("(QUOTE>0.001 or QUOTE<-0.001 or QUOTE=-3)");
                foreach (DataRow k in r) udt.ImportRow(k);
                dt1 = udt;
            }
            // The returned table is either the query result with modified rows or, under the
            // e-shop or zero-price options, a new table holding imported copies of those rows.
            return dt1;
        }
    }
}
