/*
 * Imports a kitchen-planning JSON export into an existing order, from the order's customer fields
 * and style blocks through to its goods lines. KPSJSonTransfer first loads the order and its
 * current OGOODS rows and clears their OFTI5 marker. It then reads pricing and code options from
 * kPars and resolves the section supplier, including a possible external door supplier. Next it
 * parses the file with Newtonsoft.Json, updates ORDERS, rebuilds the section-1 STYLEBLOCKS and
 * turns each planning item into an OGOODS row or a quantity merge. At the end it reorders panel
 * and filler lines and deletes old lines that the import did not mark again.
 */
using FirebirdSql.Data.FirebirdClient;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Smart
{
    public partial class SmartFB
    {

       /// <summary>
       /// Runs the whole import for order kOrderno from the JSON file kFileName and always returns
       /// 0. kPars may be null, in which case every option keeps its default. The incoming kSupp
       /// value is not used; it is replaced by the order's SECTMAN column for section kWhat. The
       /// file is read and parsed only after the supplier checks, so a bad file fails after OFTI5
       /// has already been cleared.
       /// </summary>
       public int KPSJSonTransfer(string kBID, string kToken, int kUserID, string kFileName, int kSupp, int kOrderno, int kWhat, System.Collections.Hashtable kPars)
        {
            // Flags for whether item codes are written ("1") or left as the "!NOTIN!" placeholder.
            string WCode = "0";
            // Becomes "1" only when the PRICES option is passed as "1"; otherwise COST, QUOTE and
            // VATP stay 0.
            string WPrice = "0";
            // Selects the alternate naming and section rules. Supplying PRICES turns it on, but an
            // explicit SOLA option still overrides that because it is read afterwards.
            string SOLA = "0";
            
            int isExternal = 0;
            // -1 means no external door supplier was found, which disables the door-matching step
            // for every item.
            int ExternalSupp = -1;
            // Supplier id and database id used to look up catalogue doors by size in the PGOODS
            // table.
            int SoftSupplier = 20;
            string softBid = "7";
            //
            double defCoef = 1;
            // Coefficient and operator used to rescale prices for database "6938". A COEF of 0 is
            // replaced by 1, which means "use the fixed 7.1 divisor".
            string defOperator = "*";

            // The order row must exist: md.Rows[0] is read without a count check, so a missing
            // order throws here.
            DataTable md = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM ORDERS WHERE ORDERNO=" + kOrderno.ToString());
            // Snapshot of the order's goods before the import. It is later used for duplicate
            // checks and decides whether the final cleanup delete runs.
            DataTable ogs1 = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString());
            if (ogs1.Rows.Count>0)
            {
                // Clears the OFTI5 marker on every existing line. Only lines that get OFTI5 set
                // again during this run survive the delete at the end.
                QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET OFTI5=null WHERE ORDERNO=" + kOrderno.ToString());
            }
            int pidm = Convert.ToInt32(md.Rows[0]["PRODUCTID"]);
            // Tax code applied to every imported line and used to look up the VAT rate below.
            string scode = this.GetVatCodeForSection(kBID, kToken, kUserID, kOrderno, pidm, kWhat);
            if ((kPars != null) && (kPars.ContainsKey("CODES")))
            {
                WCode = kPars["CODES"].ToString();
            }
            if ((kPars != null) && (kPars.ContainsKey("PRICES")))
            {
                WPrice = kPars["PRICES"].ToString();
                SOLA = "1";
            }
            if ((kPars != null) && (kPars.ContainsKey("SOLA")))
            {
                SOLA = kPars["SOLA"].ToString();
            }
            if (kPars != null)
            {
                if (kPars.ContainsKey("COEF"))
                {
                    defCoef = Convert.ToDouble(kPars["COEF"].ToString());
                    if (defCoef == 0)
                        defCoef = 1;
                }
                if (kPars.ContainsKey("OPERATOR"))
                {
                    defOperator = kPars["OPERATOR"].ToString();
                }
            }
            //
            double csp = 0;
            if (WPrice == "1")
            {
                // The tax code is spliced directly into the SQL. csp becomes a fraction: for
                // example, a VAT_PERC of 20 gives 0.2.
                DataTable dvv = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VAT WHERE CODE='" + scode + "'");
                if (dvv.Rows.Count > 0)
                {
                    csp = GetFieldAsDouble(dvv.Rows[0], "VAT_PERC");
                    csp = csp / 100;
                }

            }
        
            // Picks the supplier column by section number. For example, kWhat 3 reads SECTMAN3.
            kSupp = GetFieldAsInt(md.Rows[0], "SECTMAN" + kWhat.ToString());
            DataTable dss = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + kSupp.ToString());
            
            if (dss.Rows.Count > 0)
            {
                // Asks whether the supplier belongs to another database and gets back its BID and
                // SID in a hashtable.
                Hashtable kIsSoft = CheckIfExternalSupplier(kBID, kToken, kUserID, kSupp, dss.Rows[0], null);
                // The != compares references after casting to object, so this branch runs unless
                // the returned BID is the very same string instance as kBID.
                if (kIsSoft["BID"] != (object)kBID)
                {
                    string sBid = kBID;
                    int sSupp = kSupp;
                    sBid = kIsSoft["BID"].ToString();
                    sSupp = Convert.ToInt32(kIsSoft["SID"].ToString());
                    // Re-reads the supplier record from the other database, using its own supplier
                    // id.
                    dss = QueryOpen(2, sBid, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + sSupp.ToString());

                    if (dss.Rows.Count > 0)
                    {
                        if (GetFieldAsInt(dss.Rows[0], "SUPPTYPEI") == 1)
                        {
                            // Samples up to 50 of the supplier's goods that have a type-10
                            // subgoods code. Fewer than 20 is taken to mean there is no door
                            // catalogue.
                            dss = QueryOpen(2, sBid, kToken, kUserID, "SELECT FIRST 50 PGOODS.*,SUBGOODS.CODE FROM PGOODS,SUBGOODS WHERE PGOODS.SUPP=" + sSupp.ToString() + " and PGOODS.ID=SUBGOODS.ITEM and SUBGOODS.TYPEI=10");
                            if (dss.Rows.Count < 20)
                            {
                                isExternal = 1;
                                // No Door Catalogue ahead - eg Unknown
                                DataTable dSubTypes = this.GetSubTypes(kBID, kToken, kUserID, kOrderno);
                                // ExternalSupp is taken from the order's subtype row with ID 10.
                                // It stays -1 if that row is absent.
                                DataRow dTypeDoor = Locate(dSubTypes, "ID", "10");
                                if (dTypeDoor != null)
                                    ExternalSupp = GetFieldAsInt(dTypeDoor, "SUPP");
                            }
                        }
                    }

                }

            }
            // An order with no goods yet treats its own section supplier as the external supplier.
            if (ogs1.Rows.Count == 0)
            {
                isExternal = 1;
                ExternalSupp = kSupp;
            }
            //
            // Read File into a string and deserialize JSON to a type
            string json = File.ReadAllText(kFileName);
            
            var obj = (JsonConvert.DeserializeObject<dynamic>(json));
            //
            DataTable dr = GetKPSJSONSB(kBID, kToken, kUserID, obj);
            //
            DataTable drwhat = GetKPSJSONMANUF(kBID, kToken, kUserID, obj);
           //
            string myWhat = "";
            if (drwhat.Rows.Count > 0)
            {
                myWhat = GetFieldAsString(drwhat.Rows[0], "F1");
            }
            //
            //PanelType
            string locPanelType = "";
            // The panel type is taken from column F5 of the first parsed row whose F1 is '1'. It
            // is stored in ORDERS.PRDRANGE with single quotes doubled, and it is also used later
            // as each line's PGNAME.
            DataRow[] lqPanelType = dr.Select("F1='1'");
            if (lqPanelType.Count() > 0)
            {
                locPanelType = GetFieldAsString(lqPanelType[0], "F5");
                QueryOpen1(1, kBID, "UPDATE ORDERS SET PRDRANGE='" + (locPanelType ?? "").Replace("'", "''") + "' WHERE ORDERNO=" + kOrderno.ToString());
            }
            //
            var customer = obj["customer"];
            // Only the first address is used. A customer with no addresses makes addr[0] fail.
            var addr = customer["addresses"];
            //
            string cRef = customer["surname"].ToString();
            string tel = addr[0]["phone"].ToString();
            // Telephone and mobile are both filled from the same phone field.
            string mob = addr[0]["phone"].ToString();
            string email = addr[0]["email"].ToString();
            string street = addr[0]["street"].ToString();
            string address1 = "";
            string city = addr[0]["city"].ToString();
            string county = "";
            string country = "";
            string postcode = addr[0]["postCode"].ToString();
            int da = 0;
            string ptitle = "";
            string pinit = customer["forename"].ToString();
            string psurname = customer["surname"].ToString();
            int bu = 0;
            //
            if (address1 != "" && street != "") address1 = street + ", " + address1;
            else if (street != "" && address1 == "") address1 = street;

            //
            Hashtable h = new Hashtable();
            h["CUSTREFERENCE"] = CutString(cRef, 33);
            if (psurname != "")
            {
                // The customer reference ends up as the surname whenever the surname is non-empty;
                // otherwise cRef is used, which comes from the same surname field.
                h["CUSTREFERENCE"] = CutString(psurname, 33);
            }
            if (ptitle != "")
            {
                h["PTITLE"] = CutString(ptitle, 24);
            }
            if (pinit != "")
            {
                h["PINITIALS"] = CutString(pinit, 24);
            }
            h["ADDRESS1"] = CutString(address1, 50);
            h["ADDRESS2"] = CutString(city, 50);
            h["ADDRESS3"] = CutString(county, 50);
            h["ADDRESS4"] = CutString(country, 50);
            h["ADDRESS5"] = CutString(postcode, 50);
            h["STEL"] = CutString(tel, 50);
            h["SMOBILE"] = CutString(mob, 50);
            h["SCONTACT"] = CutString(email, 50);

            // Builds one UPDATE on ORDERS keyed by ORDERNO from the hashtable h. Every value is
            // cut to its column width first, for example 50 characters for address and contact
            // fields.
            string uinvs = GenerateUpdateByIDStr("ORDERS", "ORDERNO", h, kOrderno);
            QueryOpen(1, kBID, kToken, kUserID, uinvs);
            //
            // Style blocks
            string blockId = "";
            blockId = "0";
            if (blockId != "")
            {
                int sectMan1 = -1;
                if (md.Rows.Count > 0)
                {
                    sectMan1 = GetFieldAsInt(md.Rows[0], "SECTMAN1");
                }
                // Picks the parsed rows whose BLOCKID is '0' as the style properties for section
                // 1.
                DataRow[] styleRows = dr.Select("BLOCKID='" + blockId + "'");
                // Old section-1 style blocks for this order and supplier are deleted first, so
                // re-importing the same file does not duplicate them.
                QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " AND SWHAT=1 AND SUPP=" + sectMan1.ToString());
                foreach (DataRow styleRow in styleRows)
                {
                    Hashtable hs = new Hashtable();
                    hs["SSHORTNAME"] = GetFieldAsString(styleRow, "F4");
                    hs["SWIDENAME"] = GetFieldAsString(styleRow, "F5");
                    hs["SPROPERTYPOSID"] = -1;
                    hs["SPROPERTYNAME"] = GetFieldAsString(styleRow, "F3");
                    hs["SSHORTPROPERTYNAME"] = GetFieldAsString(styleRow, "F1");
                    hs["ORDERNO"] = kOrderno;
                    hs["SWHAT"] = 1;
                    hs["SUPP"] = sectMan1;
                    hs["BLOCKID"] = 0;
                    string sins = GenerateInsertStr("STYLEBLOCKS", "ID", hs);
                    QueryOpen(1, kBID, kToken, kUserID, sins);
                }
            }
            //
            var jKitchenMaterials = obj["planningItems"];
            foreach (var my in jKitchenMaterials)
            {
                var lq = my["itemDto"];
                // Planning items whose itemDto is a JSON null are skipped entirely.
                if (lq.Type.ToString() != "Null")
                {
                    string CODE = "";
                    string CODE1 = "";
                    string desc = "";
                    string longtext = "";
                    string ldesc = "";
                    string width = "";
                    string height = "";
                    string depth = "";
                    string vatcode = "";
                    string gsale = "";
                    string OPDR = "";
                    string qty = "";
                    string pos = "";
                    string ishinged = "N";
                    string isunhinged = "N";
                    string jq = "";
                    string myRangeName = "";
                    string sectionNo = "";
                    double sprice = 0;
                    double iinfo1 = 0;
                    double vsp = 0;
                    double vp = 0;
                    string bhinge = "";
                    string locjDoorType = "";
                    string panelisdg = "";
                    bool L2432OrFilled = false;
                    //
                    int what = kWhat;
                    int part = 0;
                    //
                    panelisdg = "0";
                    // The report category number decides which order section (WHAT) and supplier
                    // the line goes to, in the checks further down.
                    jq = lq["reportCategoryEnum"].ToString();
                    myRangeName = "";
                    pos = lq["positionNumber"].ToString();
                    gsale = pos;
                    OPDR = pos;
                    locjDoorType = "";
                    var szvb = lq["articleNo"];
                    CODE = szvb.ToString();
                    var sza1 = lq["articleNo"];
                    CODE1 = sza1.ToString();
                    longtext = lq["longText"].ToString();
                    // Single quotes are replaced with spaces, because the text is later embedded
                    // in SQL strings and names.
                    longtext = longtext.Replace("'", " ");
                    ldesc = longtext;
                    bhinge = lq["hingeType"].ToString();
                    qty = "1";
                    width = lq["x"].ToString();
                    // Dimensions are normalised to dot decimals with '#' removed. For example,
                    // "596,5#" becomes "596.5", which the invariant-culture parse in the door
                    // match relies on.
                    width = width.Replace(",", ".");
                    width = width.Replace("#", "");
                    height = lq["y"].ToString();
                    height = height.Replace(",", ".");
                    height = height.Replace("#", "");
                    depth = lq["z"].ToString();
                    depth = depth.Replace(",", ".");
                    depth = depth.Replace("#", "");
                    vatcode = "1";
                    sectionNo = "0";

                    if (WPrice == "1")
                    {
                        string iinfo1_ = lq["purchasePrice"].ToString();
                        Double.TryParse(iinfo1_, out iinfo1);
                        // JSON prices are in hundredths. For example, 12345 becomes 123.45; text
                        // that does not parse leaves 0.
                        iinfo1 = iinfo1 / 100;
                        if (SOLA == "1" && kBID=="6938")
                        {
                            if (defCoef == 1)
                            {
                                // With the default coefficient, prices for database "6938" are
                                // divided by 7.1 and rounded to 2 places. For example, 710.00
                                // becomes 100.00.
                                iinfo1 = Math.Round((iinfo1 / 7.1), 2);
                            }
                            else
                            {
                                if (defOperator == "*")
                                {
                                    // With a non-default coefficient, the operator chooses between
                                    // multiplying and dividing. Any other operator leaves the
                                    // price unchanged.
                                    iinfo1 = iinfo1 * defCoef;
                                }
                                if (defCoef!=0 && defOperator == "/")
                                {
                                    iinfo1 = iinfo1 / defCoef;
                                }
                            }
                        }
                        //
                        String ssgggq = "0";
                        Double.TryParse(ssgggq, out vp);
                        vp = vp / 100;
                        if (SOLA == "1" && kBID == "6938")
                        {
                            if (defCoef == 1)
                            {
                                vp = Math.Round((vp / 7.1), 2);
                            }
                            else
                            {
                                if (defOperator == "*")
                                {
                                    vp = vp * defCoef;
                                }
                                if (defCoef != 0 && defOperator == "/")
                                {
                                    vp = vp / defCoef;
                                }
                            }
                        }

                        string __d = lq["salePrice"].ToString();
                        Double.TryParse(__d, out vsp);
                        // The sale price uses the same hundredths scaling and the same
                        // database-"6938" rescaling as the purchase price.
                        vsp = vsp / 100;
                        if (SOLA == "1" && kBID == "6938")
                        {
                            if (defCoef == 1)
                            {
                                vsp = Math.Round((vsp / 7.1), 2);
                            }
                            else
                            {
                                if (defOperator == "*")
                                {
                                    vsp = vsp * defCoef;
                                }
                                if (defCoef != 0 && defOperator == "/")
                                {
                                    vsp = vsp / defCoef;
                                }
                            }
                        }
                        string _ds = lq["grossSalePrice"].ToString();
                        string _d = lq["salePrice"].ToString();
                        Double.TryParse(_ds, out sprice);
                        double gsp = 0;
                        Double.TryParse(_d, out gsp);
                        sprice = (sprice - gsp) / 100;
                        // VATP is the VAT amount on the sale price. For example, a vsp of 100 with
                        // a csp of 0.2 gives 20, rounded to 4 places.
                        sprice = (vsp * csp);
                        sprice = Math.Round(sprice, 4);
                    }
                    //
                    // Add vp to purchase and sale prices as well
                    //
                    if (WPrice == "1")
                    {
                        if (vp != 0)
                        {
                            // A non-zero vp would be added to both cost and quote, and the VAT
                            // amount recomputed from the new quote.
                            iinfo1 = iinfo1 + vp;
                            vsp = vsp + vp;
                            sprice = vsp * csp;
                            sprice = Math.Round(sprice, 4);
                        }
                    }
                    //

                    if (WCode == "1")
                    {
                        if (CODE == "")
                        {
                            if (CODE1 != null)
                            {
                                if (CODE1 != "")
                                {
                                    // With codes enabled, an empty articleNo falls back to CODE1,
                                    // which is read from the same field.
                                    CODE = CODE1;
                                }
                            }
                        }
                    }

                    what = kWhat;
                    
                    desc = longtext + " " + width + "x" + height + "x" + depth;
                    desc = desc.ToLower();
                    Hashtable h1 = new Hashtable();
                    h1.Add("ISCHILD", "N");
                    // Position numbers of blank or "0" are stored as 1. OPDR keeps the raw value,
                    // which the SOLA section check below relies on.
                    if (pos == "") pos = "1";
                    if (pos == "0") pos = "1";
                    if (part != 0)
                    {
                        h1["ISCHILD"] = "Y";
                    }
                    if (qty == "")
                    {
                        qty = "1";
                    }
                    qty = qty.Replace(",", ".");
                    h1.Add("POS", pos);
                    // "!NOTIN!" is the code stored when codes are not enabled by the CODES option.
                    h1.Add("CODE", "!NOTIN!");
                    h1.Add("CODE1", "!NOTIN!");

                    if (WCode == "1")
                    {
                        // Codes longer than 25 characters are cut to 24. For example, a
                        // 26-character code becomes its first 24 characters, while a 25-character
                        // code is kept whole.
                        if (CODE.Length > 25) CODE = CODE.Substring(0, 24);
                        h1["CODE"] = CODE.Replace(" ", "").Trim().ToUpper();
                        h1["CODE1"] = CODE.Replace(" ", "").Trim().ToUpper();
                        if ((kSupp == 810 && kBID=="6766"))
                        {
                            // For supplier 810 in database "6766", the code keeps its original
                            // case instead of being upper-cased.
                            h1["CODE"] = CODE1.Replace(" ", "").Trim();
                            h1["CODE1"] = CODE1.Replace(" ", "").Trim();
                        }
                        if ((kSupp == 1176 || kSupp == 1177 || kSupp == 1178))
                        {
                            // Suppliers 1176, 1177 and 1178 get a "*" prefix on their codes.
                            h1["CODE"] = "*" + CODE.Replace(" ", "").Trim();
                            h1["CODE1"] = "*" + CODE.Replace(" ", "").Trim();
                        }
                    }

                    String bname = "";
                    // New Logic on 27/01/24
                    bname = width +" " +longtext;
                    if (bname.Length > 200) bname = bname.Substring(0, 200);
                    h1.Add("NAME", bname);
                    
                    if (SOLA == "1")
                    {
                        if (ldesc.Length > 213) ldesc = ldesc.Substring(0, 212);
                        h1["NAME"] = ldesc;
                    }
                    
                    //
                    string bname2 = "";
                    // NAME1 is capped at 100 characters. For example, width 600, text "Base Unit",
                    // height 720 and depth 560 give "600 base unit, height:720, depth:560".
                    bname2 = width + " " + longtext.ToLower() + ", height:" + height + ", depth:" + depth;
                    if (bname2.Length > 100) bname2 = bname2.Substring(0, 100);
                    bname2 = bname2.Replace("'", " ");
                    h1.Add("NAME1", bname2);
                    //
                    h1.Add("SUPP", kSupp);
                    h1.Add("QTY", qty);
                    h1.Add("QTY1", qty);
                    h1.Add("COST", iinfo1);
                    h1.Add("QUOTE", vsp);
                    h1.Add("ORDERNO", kOrderno);
                    h1.Add("WHAT", what);
                    h1.Add("WIDTH", width);
                    h1.Add("HEIGHT", height);
                    h1.Add("DEPTH", depth);
                    h1.Add("TAXCODE", scode);
                    h1.Add("PGNAME", locPanelType);
                    if (vatcode == "0")
                    {
                        h1["TAXCODE"] = "T0";
                    }
                    h1.Add("VATP", sprice);
                    h1.Add("DISCOUNT", 0d);
                    h1.Add("TYPEI", 0);
                    h1.Add("LEFT", ishinged);
                    h1.Add("RIGHT", isunhinged);
                    h1.Add("FTPROP1", "Unhinged");
                    // Only the exact hingeType values "LEFT" and "RIGHT" set a hinge side. Any
                    // other value leaves "Unhinged" with both flags "N".
                    if (bhinge == "LEFT")
                    {
                        h1["FTPROP1"] = "Left";
                        h1["LEFT"] = "Y";
                    }
                    if (bhinge == "RIGHT")
                    {
                        h1["FTPROP1"] = "Right";
                        h1["RIGHT"] = "Y";
                    }
                    //
                    what = 1;
                    // Every line starts in section 1 with the SECTMAN1 supplier. The checks below
                    // run in order, and a later match overrides an earlier one: categories 6/18
                    // give section 2, 7/21 give 3, 24 gives 4, 5/22 give 6 and 11/12/13 give 9.
                    h1["WHAT"] = 1;
                    h1["SUPP"] = GetFieldAsInt(md.Rows[0], "SECTMAN1");
                    if (jq.ToString() == "6" || jq.ToString()=="18")
                    {
                        what = 2;
                        h1["WHAT"] = 2;
                        h1["SUPP"] = GetFieldAsInt(md.Rows[0], "SECTMAN2");
                    }
                    if (jq.ToString() == "7" || jq.ToString() == "21")
                    {
                        what = 3;
                        h1["WHAT"] = 3;
                        h1["SUPP"] = GetFieldAsInt(md.Rows[0], "SECTMAN3");
                    }
                    if (jq.ToString() == "24")
                    {
                        what = 4;
                        h1["WHAT"] = 4;
                        h1["SUPP"] = GetFieldAsInt(md.Rows[0], "SECTMAN4");
                    }
                    // Categories 4, 8 and 17 finish in section 1 with the SECTMAN1 supplier.
                    if (jq.ToString() == "4" || jq.ToString() == "8" || jq.ToString() == "17")
                    {
                        what = 5;
                        h1["WHAT"] = 5;
                        //
                        what = 1;
                        h1["WHAT"] = 1;
                        h1["SUPP"] = GetFieldAsInt(md.Rows[0], "SECTMAN1");
                    }
                    if (SOLA == "1")
                    {
                        bool l240Blank = false;
                        bool l3Blank = false;
                        // In SOLA mode, a category-1 line with no position number is moved to
                        // section 5. It is flagged so that identical lines merge their quantities
                        // instead of being inserted again.
                        if ((OPDR == "" || OPDR.ToString() == "0") && part == 0)
                        {
                            l240Blank = true;
                        }
                        if (part != 0 && iinfo1 == 0)
                        {
                            l3Blank = true;
                        }
                        if (jq.ToString() == "1" && (l240Blank || l3Blank))
                        {
                            what = 5;
                            h1["WHAT"] = 5;
                            h1["SUPP"] = GetFieldAsInt(md.Rows[0], "SECTMAN5");
                            L2432OrFilled = true;
                        }
                    }
                    if (kBID != "7715")
                    {
                        if (myRangeName.Contains("Worktop") || jq.ToString() == "5" || jq.ToString() == "22")
                        {
                            what = 6;
                            h1["WHAT"] = 6;
                            h1["SUPP"] = GetFieldAsInt(md.Rows[0], "SECTMAN6");
                        }
                    } else
                    {
                        // For database "7715", a "Worktop" range name only moves the line to
                        // section 6 together with the panel flag; categories 5 and 22 move it
                        // either way.
                        if (jq.ToString() == "5" || jq.ToString() == "22" || (panelisdg == "1" && myRangeName.Contains("Worktop")))
                        {
                            what = 6;
                            h1["WHAT"] = 6;
                            h1["SUPP"] = GetFieldAsInt(md.Rows[0], "SECTMAN6");
                        }
                    }
                    if (myRangeName.Contains("Install") || jq.ToString() == "11" || jq.ToString() == "12" || jq.ToString() == "13")
                    {
                        what = 9;
                        h1["WHAT"] = 9;
                        h1["SUPP"] = GetFieldAsInt(md.Rows[0], "SECTMAN9");
                    }

                    // The door match applies only to section-1 child lines that look like doors or
                    // drawers (or are category 20), with both dimensions present, and only when an
                    // external supplier is known.
                    if (ExternalSupp != -1 && h1["ISCHILD"] == (object)"Y" && what == 1 && (longtext.ToLower().Contains("door") || longtext.ToLower().Contains("drawer") || jq=="20") && width != "" && height != "")
                    {
                        int doorW = Convert.ToInt32(Convert.ToDouble(width, CultureInfo.InvariantCulture));
                        int doorH = Convert.ToInt32(Convert.ToDouble(height, CultureInfo.InvariantCulture));

                        // Searches the catalogue for a door within 5 mm each way. For example, a
                        // 596 x 720 door matches WIDTH 591 to 601 and HEIGHT 715 to 725; the first
                        // row returned supplies NAME1.
                        string sql = "SELECT * FROM PGOODS WHERE SUPP=" + SoftSupplier.ToString() + " and WIDTH>=" + (doorW - 5).ToString() + " and WIDTH<=" + (doorW + 5).ToString() + " and HEIGHT>=" + (doorH - 5).ToString() + " and HEIGHT<=" + (doorH + 5).ToString();
                        DataTable doorPG = QueryOpen(2, softBid, kToken, kUserID, sql);
                        if (doorPG.Rows.Count > 0)
                        {
                            h1["NAME1"] = GetFieldAsString(doorPG.Rows[0], "NAME1");
                            if ((longtext.Contains("Glass")) || (longtext.Contains("Frame")))
                            {
                                string doorPGLastChar = GetFieldAsString(doorPG.Rows[0], "NAME1");
                                // For glass or framed items, a "g" is appended to the catalogue
                                // NAME1 unless it already ends in "g".
                                if (doorPGLastChar.Substring(doorPGLastChar.Length - 1, 1) != "g") h1["NAME1"] =  doorPGLastChar + "g";
                            }
                            h1["SUPP"] = ExternalSupp;
                            h1["TYPEI"] = 10;
                        } else
                        {
                            // When no catalogue door is found, NAME1 becomes height x width plus
                            // "door" or "doorg". The line is still assigned to the external
                            // supplier with TYPEI 10.
                            h1["NAME1"] = height + "x" + width + " door";
                            if ((longtext.Contains("Glass")) || (longtext.Contains("Frame")))
                            {
                                h1["NAME1"] = height + "x" + width + " doorg";
                            }
                            h1["SUPP"] = ExternalSupp;
                            h1["TYPEI"] = 10;
                        }
                    }
                    //
                    h1.Add("SREF3", gsale);
                    bool ch = true;
                    if (ogs1.Rows.Count > 0)
                    {
                        // kCheckIfAlreadyThere may return a modified line, or null to mean the
                        // line must not be inserted.
                        h1 = kCheckIfAlreadyThere(kBID, kToken, kUserID, h1, ogs1, bname2, gsale, what);
                        if (h1 == null) ch = false;
                    }
                    if (ch)
                    {
                        string str = GenerateInsertStr("OGOODS", "ID", h1);
                        // Lines without a code are never saved. Database "4186" tests the section
                        // number instead of the panel flag, and database "7715" recomputes the
                        // rule for the "Worktops" range.
                        Boolean saveIt = panelisdg != "1" && CODE.Trim() != "";
                        if (kBID == "4186")
                        {
                            saveIt = sectionNo != "6" && CODE.Trim() != "";
                        }
                        if (kBID == "7715")
                        {
                            if (myRangeName == "Worktops")
                            {
                                saveIt = CODE.Trim() != "";
                            }
                        }
                        if (saveIt)
                        {
                            if ((SOLA == "1") && (L2432OrFilled))
                            {
                                // Looks for an existing section-5 line with the same code, name
                                // and cost. The cost is formatted with the invariant culture so
                                // that the SQL always uses a dot decimal.
                                DataTable dl = QueryOpen(1, kBID, kToken, kUserID, "SELECT ID,QTY,CODE,COST,QUOTE FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " AND WHAT=5 AND CODE='" + CODE.Replace("'", "''") + "' AND NAME='" + h1["NAME"].ToString().Replace("'", "''") + "' AND COST=" + iinfo1.ToString(CultureInfo.InvariantCulture));
                                if (dl.Rows.Count == 0)
                                {
                                    QueryOpen(1, kBID, kToken, kUserID, str);
                                }
                                else
                                {
                                    // A match adds this item's quantity to the existing line, for
                                    // example 2 + 1 = 3, and writes it to both QTY and QTY1
                                    // instead of inserting a duplicate.
                                    double nq = GetFieldAsDouble(dl.Rows[0], "QTY") + Convert.ToDouble(qty);
                                    QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET QTY=" + nq.ToString(CultureInfo.InvariantCulture) + ",QTY1=" + nq.ToString(CultureInfo.InvariantCulture) + " WHERE ID=" + GetFieldAsInt(dl.Rows[0], "ID").ToString());
                                }
                            }
                            else
                            {
                                QueryOpen(1, kBID, kToken, kUserID, str);
                            }
                        }

                    }
                }


            }
            if (SOLA == "1")
            {
                // Logic added here - take the connected panels and put it on the bottom of the list
                int maxp = 0;
                // COALESCE treats null positions as 0. The panels are placed one after the highest
                // section-1 position; for example, a maximum of 14 puts them at 15.
                DataTable mp = QueryOpen(1, kBID, kToken, kUserID, "SELECT MAX(COALESCE(POS,0)) as MP FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " AND WHAT=1");
                if (mp.Rows.Count > 0)
                {
                    maxp = GetFieldAsInt(mp.Rows[0], "MP");
                }
                maxp += 1;
                // CONTAINING matches the words Panel or Filler anywhere in the name, ignoring
                // case. All such lines of the order, from any section, are moved into section 1 at
                // that single position.
                DataTable mp34 = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " AND (NAME containing 'Panel' or NAME containing 'Filler')");
                foreach (DataRow dpp in mp34.Rows)
                {
                    QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET WHAT=1,POS=" + maxp.ToString() + " WHERE ID=" + GetFieldAsString(dpp, "ID"));
                }
            }
            //
            //
            if (ogs1.Rows.Count > 0)
            {
                // Deletes the pre-existing lines whose OFTI5 was not set again during this import.
                // Lines without an SREF3 are kept; the step runs only when the order already had
                // goods.
                QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " and OFTI5 is null and SREF3 is not null");                
            }
            //
            return 0;
        }

    }
}
