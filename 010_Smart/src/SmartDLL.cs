/*
 * Creates order records ("jobs") in a Firebird database through FirebirdSql.Data.FirebirdClient,
 * then fills and prices their order lines from a learned mapping of generic descriptions to
 * supplier catalogue codes. CreateJob finds an order by the external job id kept in ORDERS.FTA3,
 * or calls CreateNewJob, which reserves an order number and inserts an ORDERS row built from
 * product, company, salesman and VAT defaults. DoKnowladgeForSection walks one section's OGOODS
 * lines, matches each line's NAME1 through GetKnowladge or by width and height, and rewrites code,
 * name, cost, quote and tax amount. It then replaces auto-added child lines through
 * DeleteChildItems and AddChildItems. GetTaxCodePerc and GetNextSizeWUpCarc supply tax fractions
 * and made-to-measure pricing.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

using System.Runtime.CompilerServices;
using System.Security.Cryptography;

using System.Data.OleDb;


using System.Net.Http;


using FirebirdSql.Data.FirebirdClient;


namespace Smart
{
    public partial class SmartFB
    {



        /// <summary>
        /// Returns the order number reserved from the GEN_ORDERS_ORDERNO generator, after inserting
        /// one ORDERS row whose defaults are copied from product 5, the first COMPANY row, the
        /// salesman row and VAT scheme 1. The product, company and salesman queries must each
        /// return a row, otherwise indexing Rows[0] throws before anything is inserted.
        /// </summary>
        public int CreateNewJob(string kBID, string kToken, int kUserID, int kClientID)
        {
            int retval = 0; // orderno must be positive number
            System.Data.DataTable dtProduct, dtVATScheme, dtVAT, dtCompany, dtSalesman;
            System.Collections.Hashtable hs = null;


            // The number is reserved before any other work, so the same value can fill ORDERNO and
            // DWGNO and also be returned to the caller.
            retval = GetNextID(1, kBID, kToken, kUserID, "GEN_ORDERS_ORDERNO");

            dtProduct = this.QueryOpen(3, kBID, kToken, kUserID, "SELECT * FROM PRODUCT WHERE ID=5"); // kitchen
            dtVATScheme = this.QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VATSCHEME WHERE ID=1");
            dtVAT = this.QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VAT");
            dtCompany = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM COMPANY");
            // The caller's user id doubles as the SALESMAN key here, and again for SALESID below.
            dtSalesman = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SALESMAN WHERE ID=" + kUserID.ToString());

            DataRow drProduct = dtProduct.Rows[0];
            

            // Each key is a name handed to GenerateInsertStr for the ORDERS table, and each value
            // is the value stored under it.
            hs = new System.Collections.Hashtable();

            hs["ORDERNO"] = retval;
            hs["CLIENTID"] = kClientID;
            // CLIENT_NAME is taken from the first COMPANY row, not from a client looked up by
            // kClientID.
            hs["CLIENT_NAME"] = GetFieldAsString(dtCompany.Rows[0], "NAME");
            hs["SALESID"] = kUserID;
            hs["SALESMAN_NAME"] = GetFieldAsString(dtSalesman.Rows[0], "NAME");
            // Address and contact fields start empty and are filled in elsewhere.
            hs["ADDRESS1"] = "";
            hs["ADDRESS2"] = "";
            hs["ADDRESS3"] = "";
            hs["ADDRESS4"] = "";
            hs["ADDRESS5"] = "";
            hs["STEL"] = "";
            hs["SMOBILE"] = "";
            hs["SCONTACT"] = "";
            hs["PRODUCT_NAME"] = "Kitchen";
            hs["PRODUCTID"] = drProduct["ID"]; // kitchen
            hs["VATSCHEMA"] = 1;
            hs["CUSTREFERENCE"] = "";
            hs["CIDWO"] = kClientID;
            hs["CUSTREFERENCE"] = "";
            hs["DWGNO"] = retval.ToString();
            hs["DELIVERY"] = GetFieldAsString(drProduct, "DELIVERY");
            hs["REDUCTION"] = GetFieldAsString(drProduct, "REDUCTION");
            // LASTMEMO first gets INSTALATION. The TEXT2 check below may replace it.
            hs["LASTMEMO"] = GetFieldAsString(drProduct, "INSTALATION"); // same as TEXT2
            hs["FURMEMO"] = GetFieldAsString(drProduct, "PMEMO1");
            // When TEXT2 is DBNull, or any type other than a byte array, LASTMEMO keeps the
            // INSTALATION text. A byte array, as a blob column yields, is decoded as UTF-8 and
            // replaces it.
            if (drProduct["TEXT2"] is System.DBNull)
            {

            }
            else if (drProduct["TEXT2"] is byte[])
            {
                hs["LASTMEMO"] = System.Text.Encoding.UTF8.GetString((byte[])drProduct["TEXT2"]);
            }
            hs["INSTALTEXT1"] = GetFieldAsString(drProduct, "INSTALATIONTEXT");

            hs["DEPOSIT"] = GetFieldAsString(drProduct, "DEPOSIT");
            hs["TEXTDEPOSIT"] = GetFieldAsString(drProduct, "DEPOSITTEXT");
            hs["AFTERDEPOSIT"] = GetFieldAsString(drProduct, "BALANCE");
            hs["TEXTAFTERDEPOSIT"] = GetFieldAsString(drProduct, "BALANCETEXT");
            hs["COMPLETIONPERC"] = GetFieldAsString(drProduct, "COMPLETION");
            hs["COMPLETIONTEXT"] = GetFieldAsString(drProduct, "COMPLETIONTEXT");

            hs["TYPESUPP"] = GetFieldAsString(drProduct, "PMEMO2");
            hs["PAYMENTMEMO"] = GetFieldAsString(drProduct, "TEXT3");
            hs["JOBTYPE"] = GetFieldAsString(drProduct, "FTI1");

            DateTime dDateTime=System.DateTime.Now;
            // Month, day, year order. In a custom format string the "/" is replaced by the current
            // culture's date separator.
            hs["CCRDATE"] = dDateTime.ToString("MM/dd/yyyy");


            // The choice flag is "Y" only when the product's TEXT3, also copied to PAYMENTMEMO, is
            // non-empty. For example, a TEXT3 of "50% deposit" gives "Y", and an empty TEXT3 gives
            // "N".
            if (GetFieldAsString(drProduct, "TEXT3") != null && GetFieldAsString(drProduct, "TEXT3") != "")
                hs["PAYMENTCHIOCE"] = "Y";
            else
                hs["PAYMENTCHIOCE"] = "N";

            // Runs i from 1 to 13, copying the thirteen SECTMAN, SECTPGC and SECTPGQ triples from
            // the product row under the same names.
            for (int i = 1; i < 14; i++)
            {
                hs["SECTMAN" + i.ToString()] = GetFieldAsString(drProduct, "SECTMAN" + i.ToString());
                hs["SECTPGC" + i.ToString()] = GetFieldAsString(drProduct, "SECTPGC" + i.ToString());
                hs["SECTPGQ" + i.ToString()] = GetFieldAsString(drProduct, "SECTPGQ" + i.ToString());
            }

            hs["USEBACKLOAD"] = GetFieldAsString(drProduct, "OVERIDEBACK");

            // Only the exact value "N" turns on FURCHOICE and sets FURPRICE to the DELIVERY text.
            // Any other value, including an empty one, gives "N" and a price of 0.
            if (hs["USEBACKLOAD"].ToString() == "N")
            {
                hs["FURCHOICE"] = "Y";
                hs["FURPRICE"] = hs["DELIVERY"];
            }
            else
            {
                hs["FURCHOICE"] = "N";
                hs["FURPRICE"] = 0;
            }


            // For each of VATCODE1 to VATCODE13 in scheme 1, the code is looked up in the VAT
            // table and its VAT_PERC is stored as VATn. When a code has no match, no VATn key is
            // added at all.
            for (int i = 1; i < 14; i++)
            {
                DataRow[] drFind = dtVAT.Select("CODE='" + GetFieldAsString(dtVATScheme.Rows[0], "VATCODE" + i.ToString()) + "'");
                if (drFind.Length != 0)
                    hs["VAT" + i.ToString()] = GetFieldAsString(drFind[0], "VAT_PERC");
            }

            // The installation, backload and default rates use the same lookup. Each key is added
            // only when its code is found.
            DataRow[] drFind2 = dtVAT.Select("CODE='" + GetFieldAsString(dtVATScheme.Rows[0], "INSTALVATCODE")+ "'");
            if (drFind2.Length != 0)
                hs["VATINSTAL"] = GetFieldAsString(drFind2[0], "VAT_PERC");

            DataRow[] drFind3 = dtVAT.Select("CODE='" + GetFieldAsString(dtVATScheme.Rows[0], "BACKLOADVAT")+ "'");
            if (drFind3.Length != 0)
                hs["BACKLOADVAT"] = GetFieldAsString(drFind3[0], "VAT_PERC");

            DataRow[] drFind4 = dtVAT.Select("CODE='" + GetFieldAsString(dtVATScheme.Rows[0], "VATCODEDEF") + "'");
            if (drFind4.Length != 0)
            {
                hs["VATDEF"] = GetFieldAsString(drFind4[0], "VAT_PERC"); 
            }

            // The branch id is stored as it is. The branch name is looked up in the SALESMAN
            // table, so a branch is a salesman row.
            hs["OBRANCHID"] = GetFieldAsInt(dtSalesman.Rows[0], "SBRANCHID");
            
            // Zero means no branch. When the lookup finds no row, OBRANCH_NAME is simply not set.
            if (GetFieldAsInt(dtSalesman.Rows[0], "SBRANCHID") != 0)
            {
                System.Data.DataTable dtBranch = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SALESMAN WHERE ID=" + GetFieldAsInt(dtSalesman.Rows[0], "SBRANCHID").ToString());
                if (dtBranch.Rows.Count > 0)
                {
                    hs["OBRANCH_NAME"] = GetFieldAsString(dtBranch.Rows[0], "NAME");
                }
            }

            string Query = "";

            Query = GenerateInsertStr("ORDERS", "GEN_ORDERS_ORDERNO", hs);
            QueryOpen(1, kBID, kToken, kUserID, Query);
            
            // Returns the reserved number, which callers then use as the ORDERNO of the new row.
            return retval;
 
        }

        /// <summary>
        /// Returns the ORDERNO of the order tagged with kCADJobID in FTA3, creating and tagging a
        /// new order when none exists. An empty kCADJobID always creates an untagged order. kRoom
        /// "2" turns a new order into product 6 "Bathroom", and "3" turns it into product 7
        /// "Bedroom". Any other value keeps the kitchen defaults from CreateNewJob. An order that
        /// already exists is returned unchanged.
        /// </summary>
        public int CreateJob(string kBID,string kTOKEN,int kUSERID, int kCLIENTID, string kCADJobID, string kRoom, string kOpenOnly)
        {
            int retval = 0; // orderno must be positive number
            int isNew = 0;

            if (kCADJobID != "")
            {

                // Single quotes are doubled for the SQL literal, so A'B becomes 'A''B'. When
                // several orders share the id, the first row returned is used.
                System.Data.DataTable dtOrder = QueryOpen1(1, kBID, "SELECT * FROM ORDERS WHERE FTA3='" + kCADJobID.ToString().Replace("'", "''") + "'");
                if (dtOrder.Rows.Count == 0)
                {
                    retval = CreateNewJob(kBID, kTOKEN, kUSERID, kCLIENTID);

                    // The tag is written after the insert because CreateNewJob does not take the
                    // external id. It relies on retval already holding the new ORDERNO.
                    System.Data.DataTable dtOK = QueryOpen1(1, kBID, "UPDATE ORDERS SET FTA3='" + kCADJobID.ToString().Replace("'", "''") + "' WHERE ORDERNO=" + retval.ToString());
                    isNew = 1;

                    // These updates change only PRODUCTID and PRODUCT_NAME. Delivery, deposit,
                    // memo and section values copied from product 5 stay in place.
                    if (kRoom == "2")
                    {
                        System.Data.DataTable dtO7 = QueryOpen1(1, kBID, "UPDATE ORDERS SET PRODUCTID=6,PRODUCT_NAME='Bathroom' WHERE ORDERNO=" + retval.ToString());
                    }

                   if (kRoom == "3")
                    {
                        System.Data.DataTable dtO8 = QueryOpen1(1, kBID, "UPDATE ORDERS SET PRODUCTID=7,PRODUCT_NAME='Bedroom' WHERE ORDERNO=" + retval.ToString());
                    }
                }

                else
                {
                    retval = GetFieldAsInt(dtOrder.Rows[0], "ORDERNO");

                    if (kOpenOnly == "0")
                    {
                    }

                }
            }

            else // used for attic/cornice - no serial number
            {
                retval = CreateNewJob(kBID, kTOKEN, kUSERID, kCLIENTID);
                isNew = 1;
            }

            return retval;
        }

        /// <summary>
        /// Maps a generic description to priced catalogue rows. It searches KNOWLADGE by NAME1 for
        /// the supplier, ordered by QTY descending, and shortens the description at ", height" and
        /// then at ", depth" while nothing matches. It takes the code of the top row, then calls
        /// GetCatalogItems for each PGOODS row with that code until one has a positive QUOTE. It
        /// returns that table, or the last table fetched when no quote is positive, or null when no
        /// match or no non-zero item ID is found.
        /// </summary>
        public System.Data.DataTable GetKnowladge(string kBID, string kToken, int kUserID, string kGenericDesc, int kSupp, int kPGROUP, int kLCase, System.Collections.Hashtable kPars, int kPar1, int kPar2)
        {
            System.Data.DataTable dtTemp = null;
            System.Data.DataTable dt = null;

            string desc = kGenericDesc;
            string bid = kBID;
            int supp = kSupp;
            int pos = 0;

            string sSQL = "";

            // WHERESQL is extra SQL that is appended, after a space, inside the subquery that
            // picks a PGOODS ID for each KNOWLADGE row.
            if (kPars != null)
            {
                if (kPars.ContainsKey("WHERESQL"))
                {
                    sSQL = " " + kPars["WHERESQL"].ToString();
                }
            }


            // CheckIfExternalSupplier may return a different BID and SID. When it does, every
            // query below runs against those instead of the arguments.
            System.Collections.Hashtable hsMisc = CheckIfExternalSupplier(kBID, kToken, kUserID, kSupp, null, kPars);
            if (hsMisc["BID"] != bid)
            {
                kBID = hsMisc["BID"].ToString();
                kSupp = Convert.ToInt32(hsMisc["SID"].ToString());
            }


            int STotal = 0;

            // With kLCase 0 the description is lowercased, so the ", height" and ", depth" markers
            // below also match capitalised input. Any other value keeps the case as given.
            if (kLCase == 0)
                desc = kGenericDesc.ToLower();

            // No wildcards are added, so LIKE matches the whole description. Any % or _ already in
            // the text still acts as a wildcard.
            desc = desc.Replace("'", "''");


            dtTemp = this.QueryOpen(2, kBID, kToken, kUserID, "SELECT (SELECT FIRST 1 ID FROM PGOODS WHERE SUPP=K.SUPP and CODE=K.CODE" + sSQL + ") as ID,CODE,SUPP,QTY FROM KNOWLADGE K WHERE NAME1 LIKE '" + desc + "' and SUPP=" + kSupp.ToString() + " ORDER BY QTY DESC");
            STotal = dtTemp.Rows.Count;

            if (STotal == 0)
            {

                // Only the first search uses the full text. For "base 600, height = 720" the comma
                // sits at index 8, and Substring(0, 9) plus Trim leaves "base 600,". A marker at
                // index 0 is ignored because pos must be greater than 0.
                pos = desc.IndexOf(", height =", 0, desc.Length);
                if (pos > 0)
                {
                    desc = desc.Substring(0,pos+1).Trim();
                }
                else
                {
                    pos = desc.IndexOf(", height:", 0, desc.Length);
                    if (pos > 0)
                    {
                        desc = desc.Substring(0, pos+1).Trim();
                    }
                }
 
                // Second search, using the text cut at the height marker. The text is unchanged
                // when neither height form was present.
                dtTemp = this.QueryOpen(2, kBID, kToken, kUserID, "SELECT (SELECT FIRST 1 ID FROM PGOODS WHERE SUPP=K.SUPP and CODE=K.CODE" + sSQL + ") as ID,CODE,SUPP,QTY FROM KNOWLADGE K WHERE NAME1 LIKE '" + desc + "' and SUPP=" + kSupp.ToString() + " ORDER BY QTY DESC");
                STotal = dtTemp.Rows.Count;
                if (STotal == 0)
                {
                    // Works on the text as the height step left it, so a depth marker that came
                    // after a height marker is already gone.
                    pos = desc.IndexOf(", depth =", 0, desc.Length);
                    if (pos > 0)
                    {
                        desc = desc.Substring(0, pos+1).Trim();
                    }
                    else
                    {
                        pos = desc.IndexOf(", depth:", 0, desc.Length);
                        if (pos > 0)
                        {
                            desc = desc.Substring(0, pos+1).Trim();
                        }
                    }

                    dtTemp = this.QueryOpen(2, kBID, kToken, kUserID, "SELECT (SELECT FIRST 1 ID FROM PGOODS WHERE SUPP=K.SUPP and CODE=K.CODE" + sSQL + ") as ID,CODE,SUPP,QTY FROM KNOWLADGE K WHERE NAME1 LIKE '" + desc + "' and SUPP=" + kSupp.ToString() + " ORDER BY QTY DESC");
                    STotal = dtTemp.Rows.Count;
                }

            }


            // Row 0 is the most used mapping because of ORDER BY QTY DESC. All PGOODS rows with
            // its code are read, and this query does not apply the WHERESQL filter.
            if (STotal > 0)
            {
                int itemID = 0;
                bool allZero = false;
                dtTemp = this.QueryOpen(2, kBID, kToken, kUserID, "SELECT ID,CODE,SUPP FROM PGOODS WHERE SUPP=" + kSupp.ToString() + " AND CODE='" + GetFieldAsString(dtTemp.Rows[0], "CODE").Replace("'", "''") + "'");

                foreach (System.Data.DataRow dr in dtTemp.Rows)
                {
                    itemID = GetFieldAsInt(dr, "ID");
                    if (itemID != 0)
                    {
                        System.Collections.Hashtable Pars = null;
                        // The parameters are cloned for each item, so setting SUPPID and CLIENTID
                        // does not change the caller's hashtable.
                        if (kPars != null)
                            Pars = (System.Collections.Hashtable)kPars.Clone();
                        else
                            Pars = new System.Collections.Hashtable();

                        if (Pars.ContainsKey("SUPPID"))
                            Pars["SUPPID"] = kSupp;
                        else
                            Pars.Add("SUPPID", kSupp);

                        if (Pars.ContainsKey("CLIENTID"))
                            Pars["CLIENTID"] = -1;
                        // THIS MEANS -> do not use client quote retrival!!!!!!!

                        if (!allZero)
                        {
                            // While no positive quote has been seen, each item with a non-zero ID
                            // is priced, and dt is overwritten each time.
                            dt = GetCatalogItems(kBID, kToken, kUserID, kSupp, kSupp, 0, 15, kPGROUP, itemID, "", 0, Pars, 0);
                            if (dt.Rows.Count > 0)
                            {
                                if (GetFieldAsDouble(dt.Rows[0], "QUOTE") > 0.0)
                                {
                                    // Once set, no further items are priced, so dt keeps the first
                                    // table whose first row has a positive quote.
                                    allZero = true; // have quote !
                                }
                            }
                        }
                    }
                }
            }


            return dt;
        }
        /// <summary>
        /// Returns the VAT_PERC of the given code as a fraction, so 20 gives 0.2. It returns 0 when
        /// Locate finds no row for the code.
        /// </summary>
        public double GetTaxCodePerc(string kBID, string kToken, int kUserID, string kTaxCode)
        {
            System.Data.DataTable dtTemp = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VAT");
            double retval = 0;

            System.Data.DataRow drFind = Locate(dtTemp, "CODE", kTaxCode);
            if (drFind != null)
            {
                retval = Convert.ToDouble(drFind["VAT_PERC"]);
                retval /= 100;
            }

            return retval;
        }

        /// <summary>
        /// Prices an item at a width it does not come in. It runs only when kCode exists for the
        /// supplier and kNewWidth differs from its WIDTH. It then searches the item's CATEG1 for
        /// items at least as wide, narrowest first, and takes the first one whose quote is
        /// non-zero. It returns null when the code is missing, the width is equal, CATEG1 is empty
        /// or nothing is wide enough. When every quote is zero, it returns the last zero-quote
        /// result.
        /// </summary>
        public System.Collections.Hashtable GetNextSizeWUpCarc(string kBID, string kToken, int kUserID, int kSUPP, int kPGROUP, int kCID, string kCode,
            double kNewWidth, int kPar1, int kPar2, System.Collections.Hashtable kPars, System.Collections.Hashtable kPars0)
        {
            System.Collections.Hashtable retval = null;
            double TotalQuote = 0;
            string categ1 = "";

            System.Data.DataTable dtTemp = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM PGOODS WHERE SUPP=" + kSUPP.ToString() + " AND CODE='" + (kCode ?? "").Replace("'", "''") + "'");
            if (dtTemp.Rows.Count > 0)
            {
                if (kNewWidth != GetFieldAsDouble(dtTemp.Rows[0], "WIDTH"))
                {
                    categ1 = GetFieldAsString(dtTemp.Rows[0], "CATEG1");
                }
            }

            if (categ1 != "")
            {
                // Invariant culture keeps a decimal point in the SQL literal whatever the current
                // culture.
                System.Data.DataTable dtUp = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM PGOODS WHERE SUPP=" + kSUPP.ToString() + " AND CATEG1='" + categ1.Replace("'", "''") + "' AND WIDTH>=" + kNewWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ORDER BY WIDTH");
                foreach (System.Data.DataRow dr in dtUp.Rows)
                {
                    // The loop still walks every row, but once a non-zero quote is held no further
                    // row is priced.
                    if ((retval == null) || (TotalQuote == 0))
                    {
                        retval = GetCostQuoteByID(kBID, kToken, kUserID, GetFieldAsInt(dr, "ID"), kPGROUP, kCID, kPar1, kPar2, kPars);
                        TotalQuote = Convert.ToDouble(retval["QUOTE"].ToString());
                        if (TotalQuote != 0)
                        {
                            string sTemp = retval["NAME"].ToString();
                            // Example: a request for 550 in a category with widths 600 and 700
                            // prices the 600 item first, and "Base 600" becomes "Base 550
                            // ***(MTM)***". When the name does not contain the width text, only
                            // the marker is appended.
                            sTemp = sTemp.Replace(GetFieldAsString(dr, "WIDTH"), kNewWidth.ToString());
                            sTemp = sTemp + " ***(MTM)***";
                            retval["NAME"] = sTemp;
                        }

                    }
                }
            }


            return retval;
        }

        /// <summary>
        /// Reprices every OGOODS line of order kOrderno and section kWhat, or only line kItemID
        /// when it is positive, and always returns 0. A line whose TYPEI is not 10 is matched by
        /// NAME1 through GetKnowladge, and its children are rebuilt. For a type-1 supplier, a
        /// failed match is retried with the supplier and price group of subtype 10. A TYPEI 10 line
        /// that was entered by hand is matched by generic name, or by width and height as a door,
        /// and priced through GetCostQuoteByCodeBySupp.
        /// </summary>
        public int DoKnowladgeForSection(string kBID, string kToken, int kUserID, int kOrderno, int kWhat,
        int kSupp, int kPGROUP, int kLCase, int kItemID, System.Collections.Hashtable kPars, int kPar1, int kPar2)
        {
            // after ADD_CAB or Room Update ADD_WALL or room addition of section
            // check if this type of section is in KNOWLADGE else nothing is added!!!!
            System.Data.DataTable dt, dtStringsOrd, dtItems;
            string sSQL = "";


            // Cached across lines: the range name is read from the supplier ranges at most once
            // and reused for every later line.
            string oldPriceListText = "";



            // WHERESQL is used here only to test for "FTA=". DONOTADDCHILD set to "1" leaves
            // existing child lines untouched.
            string whereSQL = "";
            bool noChildItems = false;
            if (kPars != null)
            {
                if (kPars.ContainsKey("WHERESQL"))
                {
                    whereSQL = " " + kPars["WHERESQL"].ToString();
                }
                if (kPars.ContainsKey("DONOTADDCHILD"))
                {
                    if (kPars["DONOTADDCHILD"].ToString() == "1")
                    {
                        noChildItems = true;
                    }
                }
            }

            sSQL = "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " and WHAT=" + kWhat.ToString();
            if (kItemID > 0)
                sSQL = sSQL + " and ID=" + kItemID.ToString();


            dt = QueryOpen(1, kBID, kToken, kUserID, sSQL);

            // The VAT table, used to turn each line's TAXCODE into a rate.
            dtStringsOrd = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VAT");

            // CHECK IF SS
            System.Collections.Hashtable hsMisc;

            string bid = kBID;
            int supp = kSupp;
            int suppType = 0;

            // The resolved bid and supp serve only the price list type lookup. GetKnowladge below
            // is given kBID and kSupp and resolves the supplier itself.
            hsMisc = CheckIfExternalSupplier(kBID, kToken, kUserID, kSupp, null, kPars);
            if (hsMisc["BID"] != bid)
            {
                bid = hsMisc["BID"].ToString();
                supp = Convert.ToInt32(hsMisc["SID"].ToString());
            }

            System.Collections.Hashtable hsSuppParms = GetPricelistTypes(bid, kToken, kUserID, supp);
            // SUPPTYPEI 1 enables the subtype fallback when the knowledge match fails.
            suppType = Convert.ToInt32(hsSuppParms["SUPPTYPEI"].ToString());

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow drOInfo = dt.Rows[i];
                double taxVal = 0;
                double taxPerc = 0;

                // taxVal is the rate as a fraction, and 0 when the line's TAXCODE is not in the
                // VAT table.
                DataRow drFound = Locate(dtStringsOrd, "CODE", drOInfo["TAXCODE"].ToString());
                if (drFound != null)
                {
                    taxVal = Convert.ToDouble(drFound["VAT_PERC"]);
                    taxVal = taxVal / 100.0;

                }

                if (GetFieldAsInt(drOInfo, "TYPEI") != 10)
                {
                    dtItems = null;

                    // Matches the line's generic name in lowercase. kPars is passed on, so
                    // WHERESQL and CLIENTID still apply.
                    dtItems = GetKnowladge(kBID, kToken, kUserID, drOInfo["NAME1"].ToString(), kSupp, kPGROUP, 0, kPars, 0, 0);
                    if (dtItems != null && dtItems.Rows !=null && dtItems.Rows.Count > 0)
                    {
                        System.Collections.Hashtable hs = new System.Collections.Hashtable();
                        hs["CODE"] = dtItems.Rows[0]["CODE"];
                        hs["CODE1"] = dtItems.Rows[0]["CODE"];
                        hs["NAME"] = dtItems.Rows[0]["NAME"];
                        hs["COST"] = dtItems.Rows[0]["COST"];
                        hs["QUOTE"] = dtItems.Rows[0]["QUOTE"];

                        bool shortURL = false;
                        hs["PGNAME"] = dtItems.Rows[0]["PGNAME"];
                        hs["PGC"] = kPGROUP;
                        hs["PGQ"] = kPGROUP;
                        // The catalogue's TYPEID column is stored in the line's TYPEI.
                        hs["TYPEI"] = dtItems.Rows[0]["TYPEID"];
                        hs["CODESUBST"] = dtItems.Rows[0]["CODESUBST"];

                        // When the filter selects by FTA, the substitute code is taken from
                        // FACTORYCODE instead.
                        if (whereSQL.Contains("FTA="))
                            hs["CODESUBST"] = GetFieldAsString(dtItems.Rows[0], "FACTORYCODE");


                        // VATP is (quote minus line discount) times rate, rounded to 4 places. A
                        // quote of 250, a discount of 50 and a rate of 0.2 give 40.
                        taxPerc = GetFieldAsDouble(dtItems, 0, "QUOTE") - GetFieldAsDouble(dt, i, "DISCOUNT");
                        taxPerc = taxPerc * taxVal;
                        taxPerc = Math.Round(taxPerc, 4);
                        hs["VATP"] = taxPerc;

                        // Only the keys set in hs are written. Quantity, discount, position and
                        // tax code keep their stored values.
                        string Query = GenerateUpdateByIDStr("OGOODS", "ID", hs, Convert.ToInt32(drOInfo["ID"]));
                        QueryOpen(1, kBID, kToken, kUserID, Query);

                        if (!noChildItems)
                        {
                            // Children are tied to the parent through POS. Old auto-added children
                            // are deleted before the new parent's children are inserted, so a
                            // repriced line does not collect duplicates.
                            DeleteChildItems(kBID, kToken, kUserID, kOrderno, Convert.ToInt32(drOInfo["POS"]), kWhat, 0);
                            AddChildItems(kBID, kToken, kUserID, kOrderno, Convert.ToInt32(drOInfo["POS"]), kWhat, Convert.ToInt32(dtItems.Rows[0]["ID"]), kSupp, kPGROUP, kPars);
                        }
                    }
                    else
                    {
                        // single smart supplier?

                        if (suppType == 1)
                        {
                            // The furniture subtype row with ID 10 supplies the fallback supplier
                            // and price group. A missing or non-positive PGQ becomes 1.
                            System.Data.DataTable dtFurnSTypes = GetSubTypes(kBID, kToken, kUserID, kOrderno);
                            System.Data.DataRow drFurGroup = Locate(dtFurnSTypes, "ID", "10");

                            int PGQ = -1;
                            int PGSUPPQ = -1;
                            if (drFurGroup != null)
                            {
                                PGQ = GetFieldAsInt(drFurGroup, "PGQ");

                                if (PGQ <= 0)
                                    PGQ = 1;

                                PGSUPPQ = GetFieldAsInt(drFurGroup, "SUPP");
                                if (oldPriceListText == "")
                                {
                                    System.Data.DataTable dtRanges4Q = GetSupplierRanges(kBID, kToken, kUserID, PGSUPPQ, null);
                                    // PGQ is a 1-based position in the supplier's ranges, so PGQ 2
                                    // reads Rows[1]. The count check prevents reading past the
                                    // end.
                                    if (dtRanges4Q.Rows.Count >= PGQ && PGQ > 0)
                                    {
                                        oldPriceListText = dtRanges4Q.Rows[PGQ - 1]["QUOTENAME"].ToString();
                                    }

                                }
                            }


                            // PGSUPPQ stays -1 when no subtype row was found, and then the line is
                            // left unchanged.
                            if (PGSUPPQ != -1)
                            {
                                if (PGQ <= 0)
                                    PGQ = 1;

                                // Cloned so that ORIGSUPPID, SUPPID and RANGENAME do not reach the
                                // caller's kPars. RANGENAME may be empty when no range was found.
                                System.Collections.Hashtable hsPars = (kPars != null) ? (System.Collections.Hashtable)kPars.Clone() : new System.Collections.Hashtable();
                                hsPars["ORIGSUPPID"] = PGSUPPQ;
                                hsPars["SUPPID"] = PGSUPPQ;
                                hsPars["RANGENAME"] = oldPriceListText;
                                dtItems = null;
                                // The search uses the subtype's supplier and price group. The line
                                // still stores kPGROUP as PGC and PGQ, with SUPP set to the
                                // subtype supplier. No child lines are added on this path.
                                dtItems = GetKnowladge(kBID, kToken, kUserID, drOInfo["NAME1"].ToString(), PGSUPPQ, PGQ, 0, hsPars, 0, 0);

                                if (dtItems != null && dtItems.Rows != null && dtItems.Rows.Count > 0)
                                {
                                    System.Collections.Hashtable hs = new System.Collections.Hashtable();
                                    hs["CODE"] = dtItems.Rows[0]["CODE"];
                                    hs["CODE1"] = dtItems.Rows[0]["CODE"];
                                    hs["NAME"] = dtItems.Rows[0]["NAME"];
                                    hs["COST"] = dtItems.Rows[0]["COST"];
                                    hs["QUOTE"] = dtItems.Rows[0]["QUOTE"];
                                    hs["PGNAME"] = dtItems.Rows[0]["PGNAME"];
                                    hs["PGC"] = kPGROUP;
                                    hs["PGQ"] = kPGROUP;
                                    hs["TYPEI"] = dtItems.Rows[0]["TYPEID"];
                                    hs["CODESUBST"] = dtItems.Rows[0]["CODESUBST"];
                                    hs["SUPP"] = PGSUPPQ;

                                    taxPerc = GetFieldAsDouble(dtItems, 0, "QUOTE") - GetFieldAsDouble(dt, i, "DISCOUNT");
                                    taxPerc = taxPerc * taxVal;
                                    taxPerc = Math.Round(taxPerc, 4);
                                    hs["VATP"] = taxPerc;

                                    string Query = GenerateUpdateByIDStr("OGOODS", "ID", hs, Convert.ToInt32(drOInfo["ID"]));
                                    QueryOpen(1, kBID, kToken, kUserID, Query);

                                }
                            }



                        }

                    }

                }
                else
                {





                    // Only hand-entered lines are repriced. Child lines written by AddChildItems
                    // carry AUTOINPUT 1 and are skipped.
                    if (GetFieldAsInt(drOInfo, "AUTOINPUT") == 0)
                    {

                        // Without a subtype 10 row, PGQ stays -1 and the supplier falls back to
                        // the line's own SUPP.
                        System.Data.DataTable dtFurnSTypes = GetSubTypes(kBID, kToken, kUserID, kOrderno);
                        System.Data.DataRow drFurGroup = Locate(dtFurnSTypes, "ID", "10");

                        int PGQ = -1;
                        int PGSUPPQ = -1;
                        if (drFurGroup != null)
                        {
                            PGQ = GetFieldAsInt(drFurGroup, "PGQ");
                            if (PGQ <= 0)
                                PGQ = 1;
                            PGSUPPQ = GetFieldAsInt(drFurGroup, "SUPP");

                        }
                        System.Collections.Hashtable hsPars = new System.Collections.Hashtable();
                        if (PGSUPPQ == -1)
                            PGSUPPQ = GetFieldAsInt(drOInfo, "SUPP");

                        hsPars["SUPP"] = PGSUPPQ;
                        hsPars["NAME1"] = GetFieldAsString(drOInfo, "NAME1");
                        double widthTemp = GetFieldAsDouble(drOInfo, "WIDTH");
                        double heightTemp = GetFieldAsDouble(drOInfo, "HEIGHT");
                        bool doorsGnE = false;
                        // Lines with an empty generic name are not touched.
                        if (GetFieldAsString(drOInfo, "NAME1") != "")
                        {
                            dtItems = GetItemsByCodeByGenName(kBID, kToken, kUserID, hsPars);
                            // When the name finds nothing, the search falls back to items matched
                            // by the line's width and height whose NAME1 contains "door", or
                            // "doorg" when the line's name does. doorsGnE marks that the match was
                            // by size, so code and name are rewritten later.
                            if (dtItems.Rows.Count == 0)
                            {
                                hsPars["WIDTH"] = GetFieldAsDouble(drOInfo, "WIDTH");
                                hsPars["HEIGHT"] = GetFieldAsDouble(drOInfo, "HEIGHT");
                                hsPars["NAME1CONTAINS"] = "door";
                                if (GetFieldAsString(drOInfo, "NAME1").Contains("doorg"))
                                {
                                    hsPars["NAME1CONTAINS"] = "doorg";
                                }
                                dtItems = GetItemsByWHWithGenName(kBID, kToken, kUserID, hsPars);
                                doorsGnE = true;
                            }
                            if (dtItems.Rows.Count > 0)
                            {
                                System.Collections.Hashtable hsTemp = null;
                                bool quoteFound = false;
                                double externalWidth = 0;
                                double externalHeight = 0;
                                string externalName1 = "";
                                // Candidates are priced in order until one returns a CODE and a
                                // QUOTE whose text is not "0.00". Later candidates are not priced
                                // after that.
                                for (int ind = 0; ind < dtItems.Rows.Count; ind++)
                                {
                                    if (!quoteFound)
                                    {
                                        hsTemp = GetCostQuoteByCodeBySupp(kBID, kToken, kUserID, GetFieldAsString(dtItems.Rows[ind], "CODE"), PGSUPPQ,
                                            PGQ, -1, 0, 0, kPars);
                                        if ((hsTemp.ContainsKey("CODE")) && (hsTemp["CODE"] != null) && (hsTemp["CODE"] != "")
                                            && (hsTemp.ContainsKey("QUOTE")) && (hsTemp["QUOTE"] != null) && (hsTemp["QUOTE"].ToString() != "0.00"))
                                        {
                                            quoteFound = true;
                                            if (doorsGnE)
                                            {
                                                externalWidth = GetFieldAsDouble(dtItems.Rows[ind], "WIDTH");
                                                externalHeight = GetFieldAsDouble(dtItems.Rows[ind], "HEIGHT");
                                                externalName1 = GetFieldAsString(dtItems.Rows[ind], "NAME1");
                                            }

                                        }

                                    }
                                }
                                // When no candidate qualified, hsTemp holds the last candidate's
                                // result. An empty CODE is then replaced by the "!NOTIN!"
                                // placeholder, with the line's own NAME.
                                if (hsTemp != null)
                                {
                                    System.Collections.Hashtable hs = new System.Collections.Hashtable();

                                    if (hsTemp["CODE"].ToString() == "")
                                    {
                                        hsTemp["CODE"] = "!NOTIN!";
                                        hsTemp["PGNAME"] = "NONE";
                                        hsTemp["NAME"] = GetFieldAsString(drOInfo, "NAME");
                                        hsTemp["CODESUBST"] = "";
                                    }
                                    string sCode = hsTemp["CODE"].ToString();
                                    string sName = hsTemp["NAME"].ToString();
                                    // The catalogue size is replaced with the line's size. A door
                                    // found at 600 by 2000 for a 620 by 2010 line turns "DOOR
                                    // 600x2000" into "DOOR 620x2010 ***(MTM)***". The marker is
                                    // removed first so it appears only once.
                                    if (doorsGnE && quoteFound)
                                    {
                                        if (sCode != null)
                                        {
                                            sCode = sCode.Replace(externalWidth.ToString(), widthTemp.ToString());
                                            sCode = sCode.Replace(externalHeight.ToString(), heightTemp.ToString());
                                        }
                                        if (sName != null)
                                        {
                                            sName = sName.Replace(externalWidth.ToString(), widthTemp.ToString());
                                            sName = sName.Replace(externalHeight.ToString(), heightTemp.ToString());
                                            sName = sName.Replace(" ***(MTM)***", "");
                                            sName = sName + " ***(MTM)***";
                                        }
                                    }

                                    hs["CODE"] = sCode;
                                    hs["CODE1"] = sCode;
                                    hs["NAME"] = sName;
                                    hs["COST"] = hsTemp["COST"];
                                    hs["QUOTE"] = hsTemp["QUOTE"];
                                    hs["PGNAME"] = hsTemp["PGNAME"];
                                    // PGC and PGQ may be -1 here when no subtype 10 row exists.
                                    hs["PGC"] = PGQ;
                                    hs["PGQ"] = PGQ;
                                    hs["TYPEI"] = 10;
                                    hs["SUPP"] = PGSUPPQ;
                                    hs["CODESUBST"] = hsTemp["CODESUBST"];
                                    if (doorsGnE)
                                    {
                                        if (externalName1 != "")
                                        {
                                            // Only on the size path does the line take the matched
                                            // item's generic name.
                                            hs["NAME1"] = externalName1;
                                        }
                                    }

                                    // Same tax rule as above, using the quote returned by the
                                    // pricing call.
                                    taxPerc = Convert.ToDouble(hsTemp["QUOTE"]) - GetFieldAsDouble(dt, i, "DISCOUNT");

                                    taxPerc = taxPerc * taxVal;
                                    taxPerc = Math.Round(taxPerc, 4);
                                    hs["VATP"] = taxPerc;

                                    string Query = GenerateUpdateByIDStr("OGOODS", "ID", hs, Convert.ToInt32(drOInfo["ID"]));
                                    QueryOpen(1, kBID, kToken, kUserID, Query);


                                }


                            }
                        }




                    }



                }

            }



            // Always 0, whatever was matched or updated.
            return 0;
        }

        /// <summary>
        /// Deletes only child lines (ISCHILD 'Y') that were inserted automatically (AUTOINPUT 1) at
        /// the given position in the section. Hand-added children stay.
        /// </summary>
        public int DeleteChildItems(string kBID, string kToken, int kUserID, int kOrderno, int kPos, int kWhat, int kPar1)
        {
            QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " and WHAT=" + kWhat.ToString()
                + " and POS=" + kPos.ToString() + " and ISCHILD='Y' and (AUTOINPUT=1)");
            return 0;
        }

        /// <summary>
        /// Inserts one child OGOODS line per catalogue child of kParentItemID. Each shares the
        /// parent's POS and the section's tax code and carries ISCHILD 'Y', AUTOINPUT 1 and a zero
        /// discount. Items with an empty CODE, or a CHOPTION other than "0", are skipped.
        /// </summary>
        public int AddChildItems(string kBID, string kToken, int kUserID, int kOrderno, int kPos,
                int kWhat, int kParentItemID, int kSupp, int kPGROUP, System.Collections.Hashtable kPars)
        {
            // This changes the caller's hashtable in place. Called from DoKnowladgeForSection,
            // later lines in the same loop then see CLIENTID -1 as well.
            if (kPars != null && kPars.ContainsKey("CLIENTID"))
                kPars["CLIENTID"] = -1; // DONT DO CLIENT QUOTES!!!

            System.Data.DataTable dtItems = GetCatalogChildItems(kBID, kToken, kUserID, kSupp, kParentItemID, kOrderno, kPGROUP, 0, 0, kPars);
            string taxCode = GetVatCodeForSection(kBID, kToken, kUserID, kOrderno, 0, kWhat);

            // The section's tax code as a fraction, for example 0.2 for 20. It is 0 when the code
            // is unknown.
            double taxPerc = GetTaxCodePerc(kBID, kToken, kUserID, taxCode);
            double tempTaxCode = 0;

            for (int i = 0; i < dtItems.Rows.Count; i++)
            {
                System.Data.DataRow dr = dtItems.Rows[i];

                System.Collections.Hashtable hs = new System.Collections.Hashtable();

                hs.Add("ISCHILD", "Y");
                hs.Add("POS", kPos);
                hs.Add("CODE", dr["CODE"]);
                hs.Add("CODE1", dr["CODE"]);
                hs.Add("NAME", dr["NAME"]);
                hs.Add("NAME1", dr["NAME1"]);
                hs.Add("CODESUBST", dr["CODESUBST"]);
                hs.Add("TYPEI", dr["TYPEI"]);
                hs.Add("PGNAME", dr["PGNAME"]);
                hs.Add("PGC", dr["PGQ"]);
                hs.Add("PGQ", dr["PGQ"]);
                hs.Add("SUPP", dr["SUPP"]);
                hs.Add("QTY", dr["QTY"]);
                hs.Add("QTY1", dr["QTY"]);
                hs.Add("COST", dr["COST"]);
                hs.Add("QUOTE", dr["QUOTE"]);
                hs.Add("ORDERNO", kOrderno);
                hs.Add("WHAT", kWhat);
                hs.Add("WIDTH", dr["WIDTH"]);
                hs.Add("HEIGHT", dr["HEIGHT"]);
                hs.Add("DEPTH", dr["DEPTH"]);
                hs.Add("TAXCODE", taxCode);

                // The discount is fixed at 0, so VATP is quote times rate, unrounded. A quote of
                // 45 at 0.2 gives 9.
                tempTaxCode = GetFieldAsDouble(dtItems, i, "QUOTE");

                tempTaxCode = tempTaxCode * taxPerc;
                hs.Add("VATP", tempTaxCode);
                hs.Add("DISCOUNT", 0.0);

                hs.Add("FTPROP1", "Unhinged");
                // AUTOINPUT 1 marks these lines as ones DeleteChildItems may remove and
                // DoKnowladgeForSection will not reprice.
                hs.Add("AUTOINPUT", 1);

                if (GetFieldAsString(dr, "CODE") != "")
                {
                    if (GetFieldAsString(dr, "CHOPTION") == "0")
                    {
                        string Query = GenerateInsertStr("OGOODS", "ID", hs);
                        QueryOpen(1, kBID, kToken, kUserID, Query);
                    }
                }
            }

            return 0;
        }




    }


    
}
