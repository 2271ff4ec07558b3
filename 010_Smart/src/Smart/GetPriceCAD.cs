/*
 * Works out an item's price from supplier price tables, turns a catalogue price into cost and
 * quote figures, and converts a list of hashtables into a DataTable. GetJALNETIXPrice resolves the
 * item row, loads its PRICES rows and picks a base price by the row's price class. It can then add
 * option-driven amounts taken from SUPP_PROPS records of types 260, 300 and 311, matched against
 * style-block selections, and it scales the result by a dimension multiplier. Style-block
 * selections come from a table in kPars, from the caller's ArrayList converted by
 * ArrayListToDataTable, or from a STYLEBLOCKS query. GetCostQuotePrices applies increase, discount
 * and margin percentages from a row and an optional client discount row to produce CATALOG, COST,
 * QUOTE and promotion values.
 */
using System;
using System.Data;
using System.Collections;
namespace Smart
{
    public partial class SmartFB
    {

        /// <summary>
        /// Returns the chosen PG1 price plus any option additions, times MULT. It returns 0 when no
        /// item row is found or when a missing price is flagged. kPars overrides suppliers,
        /// dimensions and order context, and it can also supply pre-loaded SUPP_PROPS and
        /// style-block tables so that their queries are skipped.
        /// </summary>
        public double GetJALNETIXPrice(string kBID, string kToken, int kUserID, ArrayList kSB, DataRow kItem, string kCode, int kSupp, int kPGroup, Hashtable kPars, int kPar1) {
            DataTable aSB = null;
            DataRow aPGS = null;
            DataTable aPRS = null;
            Hashtable aS = null;
            string BID = kBID;
            int SUPP = kSupp;
            double MULT = 1.0;
            double PRICE = 0;
            int PRICELIST = -1;
            int PRICELIST2 = -1;
            string DIM2 = "";
            string DIM3 = "";
            int ISIDM = 0;
            int PRICELISTTYPE = 0;
            int iORDERNO = 0;
            int iWHAT = 0;
            int iPRICECLASS = -1;
            int iFTI = 0;
            int iBLOCKID = 0;
            double width = 0.0;
            double height = 0.0;
            double depth = 0.0;
            double origwidth = 0.0;
            double origheight = 0.0;
            double origdepth = 0.0;
            int SUPP0 = 0;
            int ADDX = 0;
            int ADDY = 0;
            int ADDZ = 0;
            bool missingprice = false;
            string CALCSQPRICEFROMDB = "0";
            bool getdimsfrompghs = false;
            string extrawhere = "";
            DataTable dtKSBPARS=null;
            DataTable dtKRT260PARS=null;
            DataTable dtKRT300PARS=null;
            DataTable dtKRT311PARS=null;
            int NOZEROPRICES = 0;
            DataTable dtPGOODS = null;

            // ORIGSUPPID is read after SUPPID, so it wins when both are present. ORIGBID changes
            // only BID, which is used for the STYLEBLOCKS queries (QueryOpen with 1). The PGOODS,
            // PRICES and SUPP_PROPS queries keep using kBID.
            if ( kPars != null ) {
                if ( kPars.ContainsKey("ISIDM")) ISIDM = System.Convert.ToInt32(kPars["ISIDM"]);
                if ( kPars.ContainsKey("PRLISTTYPE")) PRICELISTTYPE = System.Convert.ToInt32(kPars["PRLISTTYPE"]);
                if ( kPars.ContainsKey("SUPPID")) SUPP = System.Convert.ToInt32(kPars["SUPPID"]);
                if ( kPars.ContainsKey("ORIGBID")) BID = kPars["ORIGBID"].ToString();
                if ( kPars.ContainsKey("ORIGSUPPID")) SUPP = System.Convert.ToInt32(kPars["ORIGSUPPID"]);
              
                if ( kPars.ContainsKey("ORDERNO")) iORDERNO = System.Convert.ToInt32(kPars["ORDERNO"]);
                if ( kPars.ContainsKey("WHAT")) iWHAT = System.Convert.ToInt32(kPars["WHAT"]);
                if ( kPars.ContainsKey("BLOCKID")) iBLOCKID = System.Convert.ToInt32(kPars["BLOCKID"]);
                if ( kPars.ContainsKey("CALCSQPRICEFROMDB")) CALCSQPRICEFROMDB = kPars["CALCSQPRICEFROMDB"].ToString();
                if ( kPars.ContainsKey("KSBPARS")) dtKSBPARS = (DataTable)kPars["KSBPARS"];
                if ( kPars.ContainsKey("KRT260PARS")) dtKRT260PARS = (DataTable)kPars["KRT260PARS"];
                if ( kPars.ContainsKey("KRT300PARS")) dtKRT300PARS = (DataTable)kPars["KRT300PARS"];
                if ( kPars.ContainsKey("KRT311PARS")) dtKRT311PARS = (DataTable)kPars["KRT311PARS"];
                if ( kPars.ContainsKey("NOZEROPRICES")) NOZEROPRICES = System.Convert.ToInt32(kPars["NOZEROPRICES"]);
                if ( kPars.ContainsKey("WHERESQL")) extrawhere = kPars["WHERESQL"].ToString();
            }

            // This early exit tests the raw kSupp and kBID arguments, not the kPars overrides, and
            // it runs before any lookup.
            if ( kSupp == 1279 ||  kBID == "521" ) {
                return 0.0;
            }
            
                // The supplier check uses SUPP, which may already be replaced by kPars. When the
                // test below passes, kBID and kSupp take the returned BID and SID, so every later
                // PGOODS, PRICES and SUPP_PROPS query goes to that business and supplier.
                aS =  CheckIfExternalSupplier(kBID , kToken , kUserID , SUPP , null , kPars);
                if ( aS["BID"] != (object)kBID ) {
                    kBID = aS["BID"].ToString();
                    kSupp = System.Convert.ToInt32(aS["SID"].ToString());
                }
                // A row supplied by the caller skips the PGOODS query and leaves dtPGOODS null,
                // which disables the second-row fallback further down.
                if ( kItem != null ) {
                    aPGS = kItem;
                } else {
                     // The text from WHERESQL is appended verbatim after the supplier condition.
                     // Quotes in the code are doubled. Only the first row becomes the item, but a
                     // second row may replace it later.
                     dtPGOODS =  QueryOpen(2 , kBID , kToken , kUserID , "SELECT * FROM PGOODS WHERE CODE='" + kCode.ToString().Replace("'", "''") + "' AND SUPP=" + kSupp.ToString() + extrawhere);
                    if ( dtPGOODS.Rows.Count > 0 ) {
                         aPGS = dtPGOODS.Rows[0];
                    }
                } 
                // With no item row, every pricing branch is skipped, PRICE stays 0 and the method
                // returns 0 * 1.
                if ( aPGS !=  null ) {
                    SUPP0 = System.Convert.ToInt32(aPGS["SUPP"]);
                    // The orig* values keep the row's own dimensions, so the CALCSQPRICEFROMDB
                    // ratio can compare them with any overridden ones.
                    if ( !(aPGS["WIDTH"] is DBNull) ){
                        width = System.Convert.ToDouble(aPGS["WIDTH"]);
                        origwidth = width;
                    }
                    if ( !(aPGS["HEIGHT"] is DBNull) ) {
                        height = System.Convert.ToDouble(aPGS["HEIGHT"]);
                        origheight = height;
                    }
                    if ( !(aPGS["DEPTH"] is DBNull) ) {
                        depth = System.Convert.ToDouble(aPGS["DEPTH"]);
                        origdepth = depth;
                    }
                    // Dimension overrides pass through ToInt32, so they are whole numbers, while
                    // the row's own dimensions keep their fractions.
                    if ( kPars != null && kPars.ContainsKey("WIDTH") ) {
                        width = System.Convert.ToInt32(kPars["WIDTH"]);
                        getdimsfrompghs =  true;
                    }
                    if ( kPars != null && kPars.ContainsKey("HEIGHT") ) {
                        height = System.Convert.ToInt32(kPars["HEIGHT"]);
                        getdimsfrompghs =  true;
                    }
                    if ( kPars != null && kPars.ContainsKey("DEPTH") ) {
                        depth = System.Convert.ToInt32(kPars["DEPTH"]);
                        getdimsfrompghs =  true;
                    }
                    // A null PRICE_CLASS falls back to class 2. Price list type 1 without ISIDM
                    // forces class -1, the option-based path, whatever the row says.
                    if ( !(aPGS["PRICE_CLASS"] is DBNull) ) {
                        iPRICECLASS = System.Convert.ToInt32(aPGS["PRICE_CLASS"]);
                    } else iPRICECLASS = 2;
                     if ( PRICELISTTYPE == 1  &&  ISIDM == 0 ) iPRICECLASS = -1;
                    aPRS =  QueryOpen(2 , kBID , kToken , kUserID , "SELECT * FROM PRICES where PGOODSID=" + aPGS["ID"].ToString());
                    if ( dtPGOODS != null ) {
                        // This applies only when the PGOODS query returned several rows. If the
                        // first row's PG1 for kPGroup or group -1 is zero, or no such price row
                        // exists, the second row and its prices replace it. The dimensions, SUPP0
                        // and price class already read stay those of the first row, while
                        // ADDX/ADDY/ADDZ, FTI1 and FINISH_GROUP come from the replacement.
                        if ( dtPGOODS.Rows.Count > 1 ) {
                            DataRow[]rsel1 = aPRS.Select("PGROUP=" + kPGroup.ToString() + " or PGROUP=-1");
                            double pgsprice = 0.0;
                            if ( rsel1.Length >= 1 ) pgsprice = GetFieldAsDouble(rsel1[0] ,"PG1");
                            if ( pgsprice == 0.0 ) {
                                aPGS = dtPGOODS.Rows[1] ;
                                aPRS =  QueryOpen(2 , kBID , kToken , kUserID , "SELECT * FROM PRICES where PGOODSID=" + aPGS["ID"].ToString());
                            }
                        }
                    }
                    int ADDX1 = 0;
                    int ADDY1 = 0;
                    int ADDZ1 = 0;
                    if ( !(aPGS["ADDX"] is DBNull) ) ADDX1 = System.Convert.ToInt32(aPGS["ADDX"]);
                    if ( !(aPGS["ADDY"] is DBNull) ) ADDY1 = System.Convert.ToInt32(aPGS["ADDY"]);
                    if ( !(aPGS["ADDZ"] is DBNull) ) ADDZ1 = System.Convert.ToInt32(aPGS["ADDZ"]);
                    if ( !(aPGS["FTI1"] is DBNull) ) iFTI = System.Convert.ToInt32(aPGS["FTI1"]);
                    // The multiplier is fetched only when the ADD flags sum to a positive value or
                    // FTI1 is set. Otherwise MULT stays 1.
                    if ( (ADDX1+ADDY1+ADDZ1) > 0  ||  iFTI > 0 ) {
                        MULT = GetT150Multiplier(kBID , kToken , kUserID , SUPP0 , iFTI, ADDX1 , ADDY1 , ADDZ1 , width , height , depth , null);
                        // In CALCSQPRICEFROMDB mode the multiplier becomes the ratio of the
                        // multipliers, with no ADD flags, at the new and the original dimensions.
                        // For example, ORIGMULT 2 and NEWMULT 3 give MULT 1.5. A ratio of exactly
                        // 1, or an ORIGMULT of 0, leaves the multiplier from the first call in
                        // place.
                        if ( CALCSQPRICEFROMDB == "1" ) {
                            double ORIGMULT = 0.0;
                            ORIGMULT = GetT150Multiplier(kBID , kToken , kUserID , SUPP0 , iFTI, 0 , 0 , 0 , origwidth , origheight , origdepth , null);
                            double NEWMULT = 0.0;
                            NEWMULT = GetT150Multiplier(kBID , kToken , kUserID , SUPP0 , iFTI, 0 , 0 , 0 , width , height , depth , null);
                            double MULT1 = 1.0;
                            if ( ORIGMULT != 0.0 ) MULT1 = NEWMULT / ORIGMULT;
                            if ( MULT1 !=  1.0 ) {
                                MULT = MULT1;
                            }
                        }
                    }
                    // Class -1 starts from the group price and then adjusts it once for each
                    // style-block selection that matches a type-260 record of the item's variation
                    // family.
                    if ( iPRICECLASS == -1 ) {
                        int VARFAMILY = GetFieldAsInt(aPGS ,"VARIATION_FAMILY");
                        // Selection source priority is the KSBPARS table, then kSB converted, then
                        // a STYLEBLOCKS query by order, SWHAT, supplier and block. The column
                        // names read below depend only on whether kSB is non-null, even when
                        // KSBPARS is the table in use.
                        if ( kSB == null  &&  dtKSBPARS == null ) {
                            aSB =  QueryOpen(1 , BID , kToken , kUserID , "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + iORDERNO.ToString() + " and SWHAT=" + iWHAT.ToString() + " and SUPP=" + SUPP.ToString() + " and BLOCKID=" + iBLOCKID.ToString());
                        } else {
                            if ( dtKSBPARS !=  null ) aSB = dtKSBPARS; else {
                                if ( kSB != null ) aSB = ArrayListToDataTable(kSB);
                            }
                        }
                        // A zero multiplier would wipe out the price, so on this path it is reset
                        // to 1.
                        if ( MULT == 0 ) MULT = 1;
                        // Only the first matching row is used. When rows for both kPGroup and -1
                        // exist, table order decides which one prices the item.
                        DataRow[] rsel = aPRS.Select("PGROUP=" + kPGroup.ToString() + " or PGROUP=-1");
                        if ( rsel.Length != 0 ) {
                            PRICE = System.Convert.ToDouble(rsel[0]["PG1"]);
                            // With NOZEROPRICES 1, a zero or absent base price sets missingprice.
                            // This forces the final PRICE to 0 even if the selection adjustments
                            // below add to it.
                            if ( PRICE == 0.0  &&  NOZEROPRICES == 1 ) missingprice =  true;
                        } else {
                            if ( NOZEROPRICES == 1 ) missingprice =  true;
                        }
                        DataTable KRT260PARS;
                        // This pairs type-260 records with type-255 records that share a short
                        // property name and belong to the item's variation family. It keeps only
                        // records that carry a price change type or a price band.
                        if ( dtKRT260PARS ==  null ) KRT260PARS =  QueryOpen(2 , kBID , kToken , kUserID , "SELECT S1.*,S2.SVARIATION_FAMILY as SVARIATION_FAMILY1 FROM SUPP_PROPS S1,SUPP_PROPS S2 WHERE S1.SUPP=" + kSupp.ToString() + " and S2.SUPP=" + kSupp.ToString() + " and S1.RECTYPE=260 and S2.RECTYPE=255 and S2.SVARIATION_FAMILY=" + VARFAMILY.ToString() + " and S1.SHORTPROPERTYNAME=S2.SHORTPROPERTYNAME and (S1.PPRICECHTYPE>0 or S1.PRICEBAND>0)"); else KRT260PARS = dtKRT260PARS;
                        foreach ( DataRow MYROW1 in aSB.Rows ) {
                            string propshortname = "SSHORTPROPERTYNAME";
                            string valueshortname = "SSHORTNAME";
                            if ( kSB != null ) {
                                propshortname = "SHORTPROPNAME";
                                valueshortname = "SHORTPROPOPTION";
                            }
                            // Each selection is matched on property short name, option short name
                            // and variation family. Only the first matching record counts.
                            DataRow[] rsel1 = KRT260PARS.Select("SHORTPROPERTYNAME='" + MYROW1[propshortname].ToString() + "' and SHORTNAME='" + MYROW1[valueshortname].ToString() + "' and SVARIATION_FAMILY1=" + VARFAMILY.ToString());
                            if ( rsel1.Length != 0 ) {
                                int SUPPLY_PRLISTID = 0;
                                // A non-zero PRICEBAND names the PRICES group whose PG1 is added
                                // to the running price.
                                SUPPLY_PRLISTID = GetFieldAsInt(rsel1[0] ,"PRICEBAND");
                                if ( SUPPLY_PRLISTID != 0 ) {
                                    rsel = aPRS.Select("PGROUP=" + SUPPLY_PRLISTID.ToString());
                                    if ( rsel.Length != 0 ) {
                                        PRICE = PRICE + GetFieldAsDouble(rsel[0] ,"PG1");
                                    }
                                }
                                int PCHTYPE = 0;
                                double PCHAMOUNT = 0.0;
                                PCHTYPE = GetFieldAsInt(rsel1[0] ,"PPRICECHTYPE");
                                PCHAMOUNT = GetFieldAsDouble(rsel1[0] ,"PPRICECHAMOUNT1");
                                string PCHTYPEF = "";
                                PCHTYPEF = GetFieldAsString(rsel1[0] ,"PPROP9");
                                PCHTYPEF = PCHTYPEF.Trim();
                                // The change type applies only when PPROP9 is blank. Type 1 adds a
                                // percentage of the running price, which already includes the band
                                // amount, and type 2 adds a fixed amount. For example, 200 with
                                // type 1 at 10 becomes 220, and a later type 2 at 5 makes it 225.
                                // Changes compound in selection row order.
                                if ( PCHTYPEF == "" ) {
                                    if ( PCHTYPE == 1 ) {
                                        PRICE = PRICE + PCHAMOUNT / 100 * PRICE;
                                    }
                                    if ( PCHTYPE == 2 ) {
                                        PRICE = PRICE + PCHAMOUNT;
                                    }
                                }
                            }
                        }
                    }
                    // Class 1 takes the first PRICES row's PG1 whatever its group.
                    if ( iPRICECLASS == 1 ) {
                        if ( aPRS.Rows.Count >= 1 ) {
                            PRICE = System.Convert.ToDouble(aPRS.Rows[0]["PG1"]);
                        }
                    }
                    // Class 2 needs an exact kPGroup match, with no group -1 fallback. Without a
                    // match PRICE stays 0.
                    if ( iPRICECLASS == 2 ) {
                        if ( aPRS.Rows.Count >= 1 ) {
                            DataRow[] rsel = aPRS.Select("PGROUP=" + kPGroup.ToString());
                            if ( rsel.Length != 0 ) {
                                PRICE = System.Convert.ToDouble(rsel[0]["PG1"]);
                            }
                        }
                    }
                    // Class 3 maps the item's finish group to a type-300 record. That record's
                    // PPROP2 and PPROP3 name up to two selection properties. The options chosen
                    // for them pick a type-311 record, and its PPROP4 names the PRICES group to
                    // use.
                    if ( iPRICECLASS == 3 ) {
                        if ( kSB == null  &&  dtKSBPARS == null ) {
                            aSB =  QueryOpen(1 , BID , kToken , kUserID , "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + iORDERNO.ToString() + " and SWHAT=" + iWHAT.ToString() + " and SUPP=" + SUPP.ToString() + " and BLOCKID=" + iBLOCKID.ToString());
                        } else {
                            if ( dtKSBPARS !=  null ) aSB = dtKSBPARS; else {
                                if ( kSB != null ) aSB = ArrayListToDataTable(kSB);
                            }
                        }
                        // A null FINISH_GROUP makes Convert.ToInt32 throw, so class 3 items need
                        // one.
                        int FINISHID = System.Convert.ToInt32(aPGS["FINISH_GROUP"]);
                        DataRow[] rsel1 = null;
                        if ( dtKRT300PARS != null ) {
                            // A caller-supplied KRT300PARS table is filtered only by
                            // PROPERTYPOSID, with no supplier or record-type condition.
                            rsel1 = dtKRT300PARS.Select("PROPERTYPOSID=" + FINISHID.ToString());
                        } else {
                            DataTable KRT300PARS =  QueryOpen(2 , kBID , kToken , kUserID , "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSupp.ToString() + " and RECTYPE=300 and PROPERTYPOSID=" + FINISHID.ToString());
                            rsel1 = KRT300PARS.Select();
                        }
                        if ( rsel1.Length != 0 ) {
                            PRICELIST = System.Convert.ToInt32(rsel1[0]["PPROP2"]);
                            PRICELIST2 = System.Convert.ToInt32(rsel1[0]["PPROP3"]);
                            // When both price lists name the same property, the second dimension
                            // is dropped by setting it to -1, so the 311 filter gets only PPROP1.
                            if ( PRICELIST ==  PRICELIST2 ) PRICELIST2 = -1;
                            DataRow[] fdim1;
                            if ( kSB == null ) {
                                // If no selection matches a price list, DIM2 or DIM3 stays empty.
                                // The 311 filter then asks for an empty PPROP value.
                                fdim1 = aSB.Select("SSHORTPROPERTYNAME='" + PRICELIST.ToString() + "' or SSHORTPROPERTYNAME='" + PRICELIST2.ToString() + "'");
                                foreach ( DataRow MYROW1 in fdim1 ) {
                                    if ( MYROW1["SSHORTPROPERTYNAME"].ToString() ==  PRICELIST.ToString() ) {
                                        DIM2 = MYROW1["SSHORTNAME"].ToString();
                                    }
                                    if ( MYROW1["SSHORTPROPERTYNAME"].ToString() ==  PRICELIST2.ToString() ) {
                                        DIM3 = MYROW1["SSHORTNAME"].ToString();
                                    }
                                }
                            } else {
                                fdim1 = aSB.Select("SHORTPROPNAME='" + PRICELIST.ToString() + "' or SHORTPROPNAME='" + PRICELIST2.ToString() + "'");
                                foreach ( DataRow MYROW1 in fdim1 ) {
                                    if ( MYROW1["SHORTPROPNAME"].ToString() ==  PRICELIST.ToString() ) {
                                        DIM2 = MYROW1["SHORTPROPOPTION"].ToString();
                                    }
                                    if ( MYROW1["SHORTPROPNAME"].ToString() ==  PRICELIST2.ToString() ) {
                                        DIM3 = MYROW1["SHORTPROPOPTION"].ToString();
                                    }
                                }
                            }
                            // For example, FINISHID 5 and PRICELIST 12 with option A, with
                            // PRICELIST2 at -1, give the filter PROPERTYPOSID=5 and PPROP1='A'.
                            string fdim2 = "PROPERTYPOSID=" + FINISHID.ToString();
                            if ( PRICELIST != -1 ) {
                                fdim2 = fdim2 + " and PPROP1='" + DIM2.ToString().Replace("'", "''") + "'";
                            }
                            if ( PRICELIST2 != -1 ) {
                                fdim2 = fdim2 + " and PPROP2='" + DIM3.ToString().Replace("'", "''") + "'";
                            }
                            DataRow[] rsel2 = null;
                            if ( dtKRT311PARS != null ) {
                                rsel2 = dtKRT311PARS.Select(fdim2.ToString());
                            } else {
                                // The same condition text serves as a DataTable filter above and
                                // as part of the SQL WHERE clause here.
                                DataTable KRT311PARS =  QueryOpen(2 , kBID , kToken , kUserID , "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSupp.ToString() + " and RECTYPE=311 and " + fdim2.ToString());
                                rsel2 = KRT311PARS.Select();
                            }
                            if ( rsel2.Length != 0 ) {
                                int SLISTID1 = System.Convert.ToInt32(rsel2[0]["PPROP4"]);
                                DataRow[] rsel1_1 = aPRS.Select("PGROUP=" + SLISTID1.ToString());
                                if ( rsel1_1.Length != 0 ) {
                                    // Class 3 replaces the price with the matched group's PG1
                                    // instead of adding to it.
                                    PRICE = System.Convert.ToDouble(rsel1_1[0]["PG1"]);
                                }
                            }
                        }
                    }
                }
                // A missing price flagged under NOZEROPRICES always ends at 0. Because the next
                // block runs only for non-zero prices, no additions follow.
                if ( missingprice  &&  NOZEROPRICES == 1 ) PRICE = 0;
                // Each PRICES row with PDOPTION 407 names, in its PGROUP, a finish group. That
                // finish group is resolved through the 300/311 records the same way as class 3.
                // The PG1 of the matching PDOPTION 460 row is then added.
                if ( PRICE  !=  0.0 ) {
                    DataRow[] rsel = aPRS.Select("PDOPTION=" + "407");
                    DataTable KSBF = null;
                    DataTable KSBF2 = null;
                    // The lookup tables and selections load only when such rows exist. With none,
                    // the loop below runs zero times, so KSBF stays unused.
                    if ( rsel.Length != 0 ) {
                        if ( dtKRT300PARS != null ) {
                            KSBF = dtKRT300PARS;
                        } else {
                            KSBF =  QueryOpen(2 , kBID , kToken , kUserID , "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSupp.ToString() + " and RECTYPE=300");
                        }
                        if ( dtKRT311PARS != null ) {
                            KSBF2 = dtKRT311PARS;
                        } else {
                            KSBF2 =  QueryOpen(2 , kBID , kToken , kUserID , "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSupp.ToString() + " and RECTYPE=311");
                        }
                        // Selections are loaded again here with the same priority as above, even
                        // if a pricing branch already loaded them.
                        if ( kSB == null  &&  dtKSBPARS == null ) {
                            aSB =  QueryOpen(1 , BID , kToken , kUserID , "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + iORDERNO.ToString() + " and SWHAT=" + iWHAT.ToString() + " and SUPP=" + SUPP.ToString() + " and BLOCKID=" + iBLOCKID.ToString());
                        } else {
                            if ( dtKSBPARS !=  null ) aSB = dtKSBPARS; else {
                                if ( kSB != null ) aSB = ArrayListToDataTable(kSB);
                            }
                        }
                    }
                    string FSHORT = "";
                    for ( int j = 0; j <= rsel.Length - 1; j++ ) {
                        int FPGROUP = GetFieldAsInt(rsel[j] ,"PGROUP");
                        int PRICELIST11 = 0;
                        int PRICELIST21 = 0;
                        DataRow[] rsel1 = KSBF.Select("PROPERTYPOSID=" + FPGROUP.ToString());
                        if ( rsel1.Length != 0 ) {
                            PRICELIST11 = GetFieldAsInt(rsel1[0] ,"PPROP2");
                            PRICELIST21 = GetFieldAsInt(rsel1[0] ,"PPROP3");
                            // Equal price lists collapse to one dimension, as in the class 3
                            // lookup.
                            if ( PRICELIST11 ==  PRICELIST21 ) PRICELIST21 = -1;
                            DataRow[] fdim1;
                            // DIM2 and DIM3 are not reset for each row. A value found earlier,
                            // including in the class 3 step, stays when no selection matches this
                            // time.
                            if ( kSB == null ) {
                                fdim1 = aSB.Select("SSHORTPROPERTYNAME='" + PRICELIST11.ToString() + "' or SSHORTPROPERTYNAME='" + PRICELIST21.ToString() + "'");
                                foreach ( DataRow MYROW1 in fdim1 ) {
                                    if ( MYROW1["SSHORTPROPERTYNAME"].ToString() ==  PRICELIST11.ToString() ) {
                                        DIM2 = MYROW1["SSHORTNAME"].ToString();
                                    }
                                    if ( MYROW1["SSHORTPROPERTYNAME"].ToString() ==  PRICELIST21.ToString() ) {
                                        DIM3 = MYROW1["SSHORTNAME"].ToString();
                                    }
                                }
                            } else {
                                fdim1 = aSB.Select("SHORTPROPNAME='" + PRICELIST11.ToString() + "' or SHORTPROPNAME='" + PRICELIST21.ToString() + "'");
                                foreach ( DataRow MYROW1 in fdim1 ) {
                                    if ( MYROW1["SHORTPROPNAME"].ToString() ==  PRICELIST11.ToString() ) {
                                        DIM2 = MYROW1["SHORTPROPOPTION"].ToString();
                                    }
                                    if ( MYROW1["SHORTPROPNAME"].ToString() ==  PRICELIST21.ToString() ) {
                                        DIM3 = MYROW1["SHORTPROPOPTION"].ToString();
                                    }
                                }
                            }
                            string fdim2 = "PROPERTYPOSID=" + FPGROUP.ToString();
                            if ( PRICELIST11 != -1 ) {
                                fdim2 = fdim2 + " and PPROP1='" + DIM2.ToString() + "'";
                            }
                            if ( PRICELIST21 != -1 ) {
                                fdim2 = fdim2 + " and PPROP2='" + DIM3.ToString() + "'";
                            }
                            // Only the first 311 record matching the finish group and option
                            // values is used. Its PPROP4 gives the group whose PDOPTION 460 price
                            // is added.
                            DataRow[] rsel3 = KSBF2.Select(fdim2);
                            if ( rsel3.Length != 0 ) {
                                int SLISTID1 = GetFieldAsInt(rsel3[0], "PPROP4");
                                DataRow[] rsel1_1 = aPRS.Select("PDOPTION='" + "460" + "' and PGROUP=" + SLISTID1.ToString());
                                if ( rsel1_1.Length != 0 ) {
                                    PRICE += GetFieldAsDouble(rsel1_1[0] ,"PG1");
                                }
                            }
                        }
                    }
                }
                
              
                // The multiplier scales the whole sum, including additions. For example, PRICE 300
                // with MULT 1.5 returns 450.
                return PRICE * MULT;
            
            
            
        }

        /// <summary>
        /// Builds a Hashtable with CATALOG (PG1 unchanged), COST, QUOTE, PROMOSUPP and PROMOCONS.
        /// Percentages come from the rate row and from the client discount row that
        /// GetClientDiscount finds for the row's NAME and kPars RANGENAME. kCID, PG2 and the
        /// SUPPID, APPID and BID keys steer how QUOTE is formed.
        /// </summary>
        private Hashtable GetCostQuotePrices(DataRow row, double PG1, double PG2, int kCID, int kUID, int kPar1, Hashtable kPars, DataTable kClientDisc, DataTable kUserDisc) {
            double DISCOUNT = 0.0;
            double INCREASE = 0.0;
            double MARGIN = 0.0;
            double DISCOUNTCOST = 0.0;
            double DISCOUNTQUOTE = 0.0;
            double PROMOSUPP = 0.0;
            double PROMOCONS = 0.0;
            double tmpq;
            int CLIENTID = -1;
            int SUPPID = -1;
            string RANGENAME = "";
            string TYPENAME = "";
            int APPID = 0;
            int ROUND = 2;
            string BID = "";
            // Without a rate row, TYPENAME is empty and all three rates are 0, so COST equals PG1
            // and the quote equals it before any client adjustment.
            if ( row != null ) {
                TYPENAME = row["NAME"].ToString();
            }
            if ( kPars != null ) {
                if ( kPars.ContainsKey("CLIENTID")) CLIENTID = System.Convert.ToInt32(kPars["CLIENTID"]);
                if ( kPars.ContainsKey("SUPPID")) SUPPID = System.Convert.ToInt32(kPars["SUPPID"]);
                if ( kPars.ContainsKey("RANGENAME")) RANGENAME = kPars["RANGENAME"].ToString();
                if ( kPars.ContainsKey("APPID")) APPID = System.Convert.ToInt32(kPars["APPID"].ToString());
                if ( kPars.ContainsKey("BID"))
                {
                    BID = kPars["BID"].ToString();
                }
            }
            // These two BID values round results to 4 decimals. Every other BID rounds to 2.
            if (BID == "527" || BID =="7656")
            {
                ROUND = 4;
            }

            DataRow DCL = GetClientDiscount(kClientDisc ,TYPENAME , RANGENAME , kPars);
            Hashtable Q = new Hashtable();
            if ( row != null ) {
                DISCOUNT = System.Convert.ToDouble(row["DISCOUNT"]);
                MARGIN = System.Convert.ToDouble(row["MARGIN"]);
                INCREASE = System.Convert.ToDouble(row["INCREASE"]);
            }
            // Percentages become factors. INCREASE 10 gives 1.1 and DISCOUNT 20 gives 0.8.
            INCREASE = 1 + INCREASE / 100;
            DISCOUNT = 1 - DISCOUNT / 100;
            tmpq = PG1;
            Q.Add("CATALOG" , tmpq);
            tmpq = tmpq * INCREASE;
            tmpq = tmpq * DISCOUNT;

            // COST is always rounded to 4 decimals here, whatever ROUND is. For example, PG1 100
            // gives 100 * 1.1 * 0.8 = 88.
            Q.Add("COST" , System.Math.Round(tmpq,4));

            // Margin is taken as a share of the selling price, so MARGIN 20 divides by 0.8 and 88
            // becomes 110. MARGIN 100 would give a zero divisor, so a tiny one is used, which
            // yields a very large quote.
            MARGIN = 1 - MARGIN / 100;
            if ( MARGIN == 0 ) MARGIN = 0.0000001;
            tmpq = tmpq / MARGIN;
            tmpq = System.Math.Round(tmpq,ROUND);
            // For SUPPID at or above 40000, a non-zero PG2 that differs from PG1 becomes the quote
            // as given, unrounded.
            if ( SUPPID >= 40000 ) {
                if ( PG2 != 0  &&  PG1 !=  PG2 ) {
                    Q.Add("QUOTE" , PG2);
                } else {
                    Q.Add("QUOTE" , tmpq);
                }
            } else {
                // When no client discount row is found and kCID is non-zero, the quote is doubled,
                // so 110 becomes 220.
                if ( DCL ==  null  &&  kCID != 0 ) {
                    Q.Add("QUOTE" , tmpq * 2);
                } else {
                    Q.Add("QUOTE" , tmpq);
                }
            }
            // The promotion values default to 0 and change only when a client discount row exists.
            Q["PROMOSUPP"] = 0.0;
            Q["PROMOSUPP"] = 0.0;
            Q["PROMOCONS"] = 0.0;
            if ( DCL !=  null ) {
                DISCOUNTCOST = GetFieldAsDouble(DCL ,"DISCOUNTCOST");
                DISCOUNTQUOTE = GetFieldAsDouble(DCL ,"DISCOUNT");
                PROMOSUPP = GetFieldAsDouble(DCL ,"PROMOSUPP");
                PROMOCONS = GetFieldAsDouble(DCL ,"PROMOCONS");
                PROMOCONS = PROMOCONS / 100;
                // DISCOUNTCOST 5 gives a factor of 0.95, so a cost of 88 becomes 83.6. COST is
                // rounded to ROUND places, while the supplier promotion works from the unrounded
                // product.
                DISCOUNTCOST = (100 - DISCOUNTCOST) / 100;
                tmpq = System.Convert.ToDouble(Q["COST"]);
                tmpq = tmpq * DISCOUNTCOST;
                Q["COST"] = System.Math.Round(tmpq,ROUND);
                double itmpq = tmpq;
                // PROMOSUPP is the discounted cost less the row's PROMOSUPP percentage.
                PROMOSUPP = (100 - PROMOSUPP) / 100;
                itmpq = itmpq * PROMOSUPP;
                Q["PROMOSUPP"] = System.Math.Round(itmpq,ROUND);
                tmpq = System.Convert.ToDouble(Q["QUOTE"]);
                // Outside APPID 2, the quote is cut by the client's DISCOUNT percentage, so 110
                // with 10 becomes 99. A 100 percent discount gives factor 0, which leaves the
                // quote untouched.
                if ( APPID != 2 ) {
                    DISCOUNTQUOTE = (100 - DISCOUNTQUOTE) / 100;
                    if ( DISCOUNTQUOTE != 0 ) {
                        tmpq = tmpq * DISCOUNTQUOTE;
                        Q["QUOTE"] = System.Math.Round(tmpq,ROUND);
                    }
                } else {
                    // For APPID 2, the quote is rebuilt from the discounted cost divided by the
                    // discount factor. Cost 83.6 with DISCOUNT 20 gives 83.6 / 0.8 = 104.5.
                    // PROMOCONS is then that quote times the PROMOCONS percentage.
                    DISCOUNTQUOTE = (100 - DISCOUNTQUOTE) / 100;
                    if ( DISCOUNTQUOTE != 0 ) {
                        tmpq = System.Convert.ToDouble(Q["COST"]);
                        tmpq = tmpq / DISCOUNTQUOTE;
                        Q["QUOTE"] = System.Math.Round(tmpq,ROUND);
                        Q["PROMOCONS"] = System.Math.Round(tmpq * PROMOCONS,ROUND);
                    } else {
                        // With factor 0 the existing quote is only rounded, and PROMOCONS is taken
                        // from it.
                        tmpq = System.Convert.ToDouble(Q["QUOTE"]);
                        Q["QUOTE"] = System.Math.Round(tmpq,ROUND);
                        Q["PROMOCONS"] = System.Math.Round(tmpq * PROMOCONS,ROUND);
                    }
                }
            }
            return Q;
        }

        /// <summary>
        /// Builds the schema from the first hashtable alone. Each key becomes a column typed by its
        /// value's runtime type, or string when the value is null or DBNull. Column order follows
        /// hashtable enumeration order. An empty list fails at alist[0].
        /// </summary>
        public DataTable ArrayListToDataTable(ArrayList alist) {
            DataTable dtResult = new DataTable();
            Hashtable aRow = alist[0] as Hashtable;
            //add table columns based on the hashtable header
            foreach ( string col in aRow.Keys ) {
                string COLTYPE = "System.String";
                if ( aRow[col] != null  &&  !(aRow[col] is DBNull) ) {
                    COLTYPE = aRow[col].GetType().ToString();
                }
                DataColumn dcTemp = NewField(col , COLTYPE);
                dtResult.Columns.Add(dcTemp);
            }
            //for each arraylist item (hashtable), populate a datarow
            foreach ( Hashtable aItem in alist ) {
                DataRow drTemp = dtResult.NewRow();
                foreach ( string col in aItem.Keys ) {
                    if ( aItem[col] != null  &&  !(aItem[col] is DBNull) ) {
                        drTemp[col] = aItem[col];
                    } else if ( dtResult.Columns.IndexOf(col) != -1 ) drTemp[col] = dtResult.Columns[col].DataType == typeof(string) ? (object)"" : DBNull.Value;
                }
                dtResult.Rows.Add(drTemp);
            }
            return dtResult;
        }
    }
}
