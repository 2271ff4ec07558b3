/*
 * Imports two kinds of supplier export file into an order's goods table (OGOODS) and, for one
 * format, into its style block table (STYLEBLOCKS). WinnerTransfer loads a semicolon-separated
 * file into memory and records the main range on the ORDERS row. It then turns each line tagged
 * "500" into a goods row, routing lines to other sections and suppliers by their section code and
 * optionally pricing them. For each main-section line it asks WinnerFindSameSB for an existing
 * style block with the same properties, creates one through WinnerAddStyleBLock when none matches,
 * and links the goods row to it. CabinetVisionOrdTransfer reads the line after each "[Cabinets]"
 * marker, splits it with CsvParser and inserts one goods row per record. Both methods need the
 * ORDERS row for the given order number to exist, and every database read and write goes through
 * QueryOpen.
 */
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Smart
{
    public partial class SmartFB
    {

        /// <summary>
        /// Returns 0 when every line has been imported; any exception is logged and rethrown to the
        /// caller. kPars may be null; recognised keys are CODES and PRICES (active when the value
        /// is "1"), COEF (a numeric price coefficient) and OPERATOR ("*" or "/" for how COEF is
        /// applied).
        /// </summary>
        public int WinnerTransfer(string kBID, string kToken, int kUserID, string kFileName, int kSupp, int kOrderno, int kWhat, Hashtable kPars)
        {
            // Holds the most recent goods insert statement so that the catch block can write it to
            // the error log next to the exception message.
            string tblQ = "";
            try
            {
                // Defaults mean no price codes, no pricing, and a coefficient of 1, which leaves
                // amounts unscaled.
                string asCode = "0";
                string asPrice = "0";
                string asVATcode = "0";
                double dblCoef = 1.0;
                string strOperator = "*";
                if (kPars != null)
                {
                    if (kPars != null && kPars.ContainsKey("CODES")) asCode = kPars["CODES"].ToString();
                    if (kPars != null && kPars.ContainsKey("PRICES"))
                    {
                        asPrice = kPars["PRICES"].ToString();
                        asVATcode = "1";
                    }
                    if (kPars.ContainsKey("COEF"))
                    {
                        dblCoef = Convert.ToDouble(kPars["COEF"].ToString());
                        if (dblCoef == 0) dblCoef = 1;
                    }
                    if (kPars.ContainsKey("OPERATOR"))
                    {
                        // Any value other than "*" or "/" leaves the prices unscaled even when the
                        // coefficient differs from 1, because the scaling step only handles those
                        // two operators.
                        strOperator = kPars["OPERATOR"].ToString();
                    }
                }

                int i;
                int iStyle = 0;
                string asLine = "";
                string asQUnit = "", asHQUnit = "";
                ArrayList lstIN = new ArrayList();
                // The whole file is read into a list first because the helper functions below take
                // the full list together with a line index rather than a single line. Peek returns
                // -1 at end of file, which stops the loop.
                StreamReader fileIN = new StreamReader(kFileName);
                while (fileIN.Peek() > -1)
                {
                    asLine = fileIN.ReadLine();
                    lstIN.Add(asLine);
                }
                fileIN.Close();

                // Supplier ranges, used later to turn a range index into the QUOTENAME written on
                // new style blocks.
                DataTable dtR = GetSupplierRanges(kBID, kToken, kUserID, kSupp, new Hashtable());

                // Main range name taken from the file; each line's own range name is compared with
                // it so that the index found here can be reused.
                string asPName = kGetWinnerMainRange(0, lstIN, 0);
                // first get order details to read sections ect
                DataTable dtOR;
                // first style blocks
                DataTable dtSB = kGetWinnerDeafultSB(0, lstIN, 0);

                int iIndex = -1;
                // Returns -1 when the range is not found. Otherwise the order's SECTPGC/SECTPGQ
                // columns for section kWhat get the 1-based index; for example index 2 with kWhat
                // 1 sets SECTPGC1=3 and SECTPGQ1=3, and then the default style blocks for that
                // range are filled.
                iIndex = kGetRangeIndex(kBID, kToken, kUserID, kSupp, kOrderno, kWhat, asPName);
                // Row 0 of this result is read without a check, so an order number with no ORDERS
                // row makes the later PRODUCTID and SECTMAN lookups throw.
                dtOR = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM ORDERS WHERE ORDERNO=" + kOrderno.ToString());
                if (iIndex != -1)
                {
                    QueryOpen(1, kBID, kToken, kUserID, "UPDATE ORDERS SET SECTPGC" + kWhat.ToString() + "=" + (iIndex + 1).ToString() + ",SECTPGQ" + kWhat.ToString() + "=" + (iIndex + 1).ToString() + " WHERE ORDERNO=" + kOrderno.ToString());
                    string strPIC = kGetKBBCRangeName(kBID, kToken, kUserID, kSupp, kOrderno, kWhat, asPName);
                    kFillInDeafultSB(kBID, kToken, kUserID, kSupp, kOrderno, kWhat, strPIC, iIndex + 1, 0);
                }
                // now get defaults fly builderSBs from file


                foreach (DataRow drSB in dtSB.Rows)
                {
                    // For each default style block in the file, the order's existing default
                    // blocks (STYPE1 null or 0) are queried again and matched by short property
                    // name F1. A match gets its short and wide names overwritten from F3 and F4,
                    // with single quotes doubled for the SQL literal. File blocks with no match
                    // are not inserted here.
                    DataTable dtExisting = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " AND SWHAT=" + kWhat.ToString() + " AND SUPP=" + kSupp.ToString() + " AND COALESCE(STYPE1,0)=0");
                    DataRow[] drEX = dtExisting.Select("SSHORTPROPERTYNAME='" + GetFieldAsString(drSB, "F1") + "'");
                    if (drEX.Length > 0)
                    {
                        QueryOpen(1, kBID, kToken, kUserID, "UPDATE STYLEBLOCKS SET SSHORTNAME='" + GetFieldAsString(drSB, "F3").Replace("'", "''") + "',SWIDENAME='" + GetFieldAsString(drSB, "F4").Replace("'", "''") + "' WHERE ID=" + GetFieldAsString(drEX[0], "ID"));
                    }
                }
                // The product id selects the VAT code that is written on every goods row of this
                // import, including the gap-filling DUMMY rows.
                int iPRODUCTID = Convert.ToInt32(dtOR.Rows[0]["PRODUCTID"]);
                string strVATCODE = GetVatCodeForSection(kBID, kToken, kUserID, kOrderno, iPRODUCTID, kWhat);
                double dVAT = 0;
                // Position of the last main-section line, used to detect gaps between positions;
                // it starts at "0", so a first main line at position 3 causes positions 1 and 2 to
                // be filled.
                string asLastPos = "0";
                // The VAT rate is loaded only when pricing is on and is stored as a fraction, for
                // example 20 becomes 0.2. With no matching VAT row it stays 0, and VATP on the
                // goods rows is then left at 0.
                if (asPrice == "1")
                {
                    DataTable dtV = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VAT WHERE CODE='" + strVATCODE + "'");
                    if (dtV.Rows.Count > 0)
                    {
                        dVAT = GetFieldAsDouble(dtV.Rows[0], "VAT_PERC");
                        dVAT = dVAT / 100;
                    }
                }
                // Every line is visited, but only lines whose first field is "500" produce goods
                // rows; all other lines are read only through the helper calls.
                for (i = 0; i < lstIN.Count; i++)
                {

                    string[] asROW;
                    string asOneLine = lstIN[i] as string;
                    // A plain split on ';' with no quoting, so a semicolon inside a value would
                    // shift every later field.
                    asROW = asOneLine.Split(';');
                    string asTmp = "";
                    string asPos = "";
                    string asIsChild = "";
                    string asQty = "1";
                    string asPC = "";
                    string asDesc = "";
                    string asW = "";
                    string asH = "";
                    string asD = "";
                    string asSectInfo = "";
                    string asFOC, asBA, asDI, asGroup, asSection = "";
                    string asOWIDTH1 = "0.00";
                    string asOHEIGHT1 = "0";
                    string asODEPTH1 = "0";
                    string asIsSB = "";
                    string asSBC = "";
                    string asPrice1 = "1.00";
                    string asPrice2 = "0.00";
                    string asPrice3 = "0.00";
                    string asSBV = "0.00";
                    double dPrice1 = 0;
                    double dPrice2 = 0;
                    double dSBV = 0;
                    double dCoef = 1;

                    if (asROW.Length >= 1) asTmp = asROW[0];
                    // Field layout of a "500" line: 1 position, 2 child flag, 3 price code, 8
                    // description, 9 quantity, 12 section code. Each field is read only when the
                    // row is long enough, so short rows keep the defaults, such as quantity "1"
                    // and an empty section code.
                    if (asTmp == "500")
                    {
                        //  can be legacy
                        // position
                        if (asROW.Length >= 2)
                        {
                            asPos = asROW[1];
                        }
                        // child or not
                        if (asROW.Length >= 3) asIsChild = asROW[2];
                        // qty
                        if (asROW.Length >= 10) asQty = asROW[9];
                        // price code
                        if (asROW.Length >= 4) asPC = asROW[3];
                        // desc
                        if (asROW.Length >= 9)
                        {
                            asDesc = asROW[8];
                            // Replaces the two-character text sequence backslash-r, not a real
                            // carriage return, with a space.
                            asDesc = asDesc.Replace("\\r", " ");
                        }

                        // sectn
                        if (asROW.Length >= 13) asSectInfo = asROW[12];
                        // Properties 5, 6 and 7 are written to the WIDTH, HEIGHT and DEPTH
                        // columns, and property 4 decides the hinge side further down.
                        asFOC = kGetWinnerProp(5, lstIN, i);
                        asBA = kGetWinnerProp(6, lstIN, i);
                        asDI = kGetWinnerProp(7, lstIN, i);

                        asGroup = kGetWinnerProp(4, lstIN, i);

                        if (asPrice == "1")
                        {
                            // Property 2 acts as a divisor for the three amounts that follow; if
                            // it does not parse it becomes 1. Each amount that parses is divided
                            // by it unless it is 0. For example property 2 "2" and property 11
                            // "100" give a cost of 50. An amount that does not parse becomes 0.
                            asPrice1 = kGetWinnerProp(2, lstIN, i);//line price multiplier          
                            dSBV = 1;
                            if (!Double.TryParse(asPrice1, out dSBV))
                            {
                                dSBV = 1;
                            }
                            asPrice2 = kGetWinnerProp(11, lstIN, i); //line price net costing
                            if (!Double.TryParse(asPrice2, out dPrice1))
                            {
                                dPrice1 = 0;
                            }
                            else
                            {
                                if (dSBV != 0)
                                {
                                    dPrice1 = dPrice1 / dSBV;
                                }
                            }
                            asPrice3 = kGetWinnerProp(9, lstIN, i);//line price net main
                            if (!Double.TryParse(asPrice3, out dPrice2))
                            {
                                dPrice2 = 0;
                            }
                            else
                            {
                                if (dSBV != 0)
                                {
                                    dPrice2 = dPrice2 / dSBV;
                                }
                            }
                            asSBV = kGetWinnerProp(12, lstIN, i);//line sb cost
                            // dCoef is reused here for the per-line amount that ends up in the
                            // DISCOUNT column; it is separate from the file-wide coefficient
                            // dblCoef.
                            if (!Double.TryParse(asSBV, out dCoef))
                            {
                                dCoef = 0;
                            }
                            else
                            {
                                if (dSBV != 0)
                                {
                                    dCoef = dCoef / dSBV;
                                }
                            }
                        }
                        // The line's own range name and notes; the range name becomes PGNAME and
                        // decides PGQ/PGC and the style block range.
                        string asOwn = kGetWinnerProp(15, lstIN, i);
                        string asNotes = kGetWinnerProp(17, lstIN, i);
                        // By default a line stays in section kWhat with supplier kSupp. The
                        // section code checks run in order and a later match wins, each one taking
                        // its supplier from the order's SECTMANn column. Code "4" appears in the
                        // first and third lists, so it ends in section 5. An empty code matches
                        // the ";;" in the last list, so it goes to section 6.
                        int iWhat1 = kWhat;
                        int iSUPP1 = kSupp;
                        if (";32;25;20;4;".Contains(";" + asSectInfo + ";"))
                        {
                            iWhat1 = 2;
                            iSUPP1 = GetFieldAsInt(dtOR.Rows[0], "SECTMAN2");
                        }
                        if (";10;18;".Contains(";" + asSectInfo + ";"))
                        {
                            iWhat1 = 4;
                            iSUPP1 = GetFieldAsInt(dtOR.Rows[0], "SECTMAN4");
                        }
                        if (";4;5;15;16;".Contains(";" + asSectInfo + ";"))
                        {
                            iWhat1 = 5;
                            iSUPP1 = GetFieldAsInt(dtOR.Rows[0], "SECTMAN5");
                        }
                        if (";2;".Contains(";" + asSectInfo + ";"))
                        {
                            iWhat1 = 3;
                            iSUPP1 = GetFieldAsInt(dtOR.Rows[0], "SECTMAN3");
                        }
                        if (";11;56;".Contains(";" + asSectInfo + ";"))
                        {
                            iWhat1 = 9;
                            iSUPP1 = GetFieldAsInt(dtOR.Rows[0], "SECTMAN9");
                        }
                        if (";;6;28;7;8;".Contains(";" + asSectInfo + ";"))
                        {
                            iWhat1 = 6;
                            iSUPP1 = GetFieldAsInt(dtOR.Rows[0], "SECTMAN6");
                        }
                        // check any missing before
                        if (iWhat1 == 1 && asLastPos != "" && Convert.ToInt32(asPos) - Convert.ToInt32(asLastPos) > 1 && Convert.ToInt32(asPos) - Convert.ToInt32(asLastPos) < 7)
                        {
                            for (int ik = 0; ik < Convert.ToInt32(asPos) - Convert.ToInt32(asLastPos) - 1; ik++)
                            {
                                Hashtable hshFLDS = new Hashtable();
                                hshFLDS.Add("POS", Convert.ToInt32(asLastPos) + ik + 1);
                                hshFLDS.Add("CODE", "DUMMY");
                                hshFLDS.Add("CODE1", "DUMMY");
                                hshFLDS.Add("NAME", "DUMMY");
                                hshFLDS.Add("SUPP", iSUPP1);
                                hshFLDS.Add("QTY", 1);
                                hshFLDS.Add("QTY1", 1);
                                hshFLDS.Add("COST", 0.00);
                                hshFLDS.Add("QUOTE", 0.00);
                                hshFLDS.Add("ORDERNO", kOrderno);
                                hshFLDS.Add("WHAT", iWhat1);
                                hshFLDS.Add("LEFT", "N");
                                hshFLDS.Add("RIGHT", "N");
                                hshFLDS.Add("TAXCODE", strVATCODE);
                                hshFLDS.Add("VATP", 0.00);
                                hshFLDS.Add("DISCOUNT", 0.00);
                                hshFLDS.Add("TYPEI", 0);
                                // DUMMY rows copy the current line's dimensions and use the main
                                // range name rather than the line's own range.
                                hshFLDS.Add("WIDTH", asFOC);
                                hshFLDS.Add("HEIGHT", asBA);
                                hshFLDS.Add("DEPTH", asDI);
                                hshFLDS.Add("FTPROP1", "Unhinged");
                                hshFLDS.Add("PGNAME", asPName);
                                // Inside this loop iWhat1 is 1 by the enclosing condition, so
                                // STYLEBLOCKID 0 is always added to DUMMY rows.
                                if (iWhat1 == 1)
                                {
                                    hshFLDS.Add("STYLEBLOCKID", 0);
                                }

                                string asQ1 = GenerateInsertStr("OGOODS", "ID", hshFLDS);
                                QueryOpen(1, kBID, kToken, kUserID, asQ1);
                            }
                        }

                        DataTable dtID = null;

                        // Item style blocks are read only when the line stays in the section being
                        // imported; otherwise dtID stays null and no style block linking happens
                        // for the line.
                        if (iWhat1 == kWhat)
                        {
                            dtID = kGetWinnerItemSB(0, lstIN, i);
                        }
                        iStyle++;
                        Hashtable hshFlds = new Hashtable();
                        hshFlds.Add("POS", asPos);
                        if (asIsChild != "0") hshFlds.Add("ISCHILD", "Y");
                        // "!NOTIN!" is the code placeholder unless CODES is "1", in which case the
                        // line's price code is used for both code columns.
                        hshFlds.Add("CODE", "!NOTIN!");
                        hshFlds.Add("CODE1", "!NOTIN!");
                        if (asCode == "1")
                        {
                            hshFlds["CODE"] = asPC;
                            hshFlds["CODE1"] = asPC;
                        }
                        // Descriptions longer than 213 characters are cut to their first 212; one
                        // of exactly 213 is kept. NAME1 is a lower-case copy of the description,
                        // cut to 112 characters when it is longer than 113.
                        if (asDesc.Length > 213)
                        {
                            asDesc = asDesc.Substring(0, 212);
                        }
                        hshFlds.Add("NAME", asDesc);
                        asQUnit = asDesc;
                        if (asQUnit.Length > 113) asQUnit = asQUnit.Substring(0, 112);
                        hshFlds.Add("NAME1", asQUnit.ToLower());
                        hshFlds.Add("SUPP", iSUPP1);
                        hshFlds.Add("QTY", asQty);
                        hshFlds.Add("QTY1", asQty);
                        hshFlds.Add("COST", 0.00);
                        hshFlds.Add("QUOTE", 0.00);
                        hshFlds.Add("ORDERNO", kOrderno);
                        hshFlds.Add("WHAT", iWhat1);
                        hshFlds.Add("LEFT", "N");
                        hshFlds.Add("RIGHT", "N");
                        hshFlds.Add("TAXCODE", strVATCODE);
                        hshFlds.Add("VATP", 0.00);
                        hshFlds.Add("DISCOUNT", 0.00);
                        hshFlds.Add("TYPEI", 0);
                        hshFlds.Add("WIDTH", asFOC);
                        hshFlds.Add("HEIGHT", asBA);
                        hshFlds.Add("DEPTH", asDI);
                        hshFlds.Add("FTPROP1", "Unhinged");
                        hshFlds.Add("PGNAME", asOwn);
                        hshFlds.Add("MANNOTES", asNotes);
                        // Lines on the main range reuse its index; other lines look up their own
                        // range. When that lookup returns -1, PGQ and PGC are left out of the
                        // insert altogether.
                        if (asPName == asOwn && iIndex != -1)
                        {
                            hshFlds.Add("PGQ", iIndex + 1);
                            hshFlds.Add("PGC", iIndex + 1);
                        }
                        else
                        {
                            int iTmpR = -1;
                            iTmpR = kGetRangeIndex(kBID, kToken, kUserID, kSupp, kOrderno, kWhat, asOwn);
                            if (iTmpR != -1)
                            {
                                hshFlds.Add("PGQ", iTmpR + 1);
                                hshFlds.Add("PGC", iTmpR + 1);
                            }
                        }

                        // Group "1" marks a left hinge and "2" a right hinge; any other value
                        // keeps "N"/"N" and "Unhinged".
                        if (asGroup == "1")
                        {
                            hshFlds["LEFT"] = "Y";
                            hshFlds["FTPROP1"] = "Left";
                        }
                        if (asGroup == "2")
                        {
                            hshFlds["RIGHT"] = "Y";
                            hshFlds["FTPROP1"] = "Right";
                        }
                        if (asPrice == "1")
                        {
                            // The file-wide coefficient scales all three amounts; for example COEF
                            // 1.1 with "*" turns a cost of 50 into 55, while with "/" a cost of 55
                            // becomes 50.
                            if (dblCoef != 1)
                            {
                                if (strOperator == "*")
                                {
                                    dPrice1 = dPrice1 * dblCoef;
                                    dPrice2 = dPrice2 * dblCoef;
                                    dCoef = dCoef * dblCoef;
                                }
                                if (dblCoef != 0 && strOperator == "/")
                                {
                                    dPrice1 = dPrice1 / dblCoef;
                                    dPrice2 = dPrice2 / dblCoef;
                                    dCoef = dCoef / dblCoef;
                                }
                            }

                            // For these kBID values the cost and quote amounts are swapped after
                            // scaling, so the net main amount is written as COST and the net
                            // costing amount as QUOTE.
                            if (kBID == "7589" || kBID == "10468" || kBID == "0" || kBID == "-1")
                            {
                                double dTMP = 0;
                                dTMP = dPrice2;
                                dPrice2 = dPrice1;
                                dPrice1 = dTMP;
                            }
                            hshFlds["COST"] = dPrice1;
                            hshFlds["QUOTE"] = dPrice2;
                            hshFlds["DISCOUNT"] = dCoef;
                            // VATP is the quote less the discount amount, times the rate, rounded
                            // to 4 decimals; for example quote 100, discount 10 and rate 0.2 give
                            // 18.
                            if (dVAT != 0)
                            {
                                hshFlds["VATP"] = Math.Round((dPrice2 - dCoef) * dVAT, 4);
                            }
                        }
                        // Updated before the insert and only for section 1 lines, so lines routed
                        // to other sections do not affect gap detection.
                        if (iWhat1 == 1) asLastPos = asPos;
                        string asQ = GenerateInsertStr("OGOODS", "ID", hshFlds);
                        tblQ = asQ;
                        QueryOpen(1, kBID, kToken, kUserID, asQ);

                        if (dtID != null && iWhat1 == 1)
                        {
                            // update style
                            string asAdd = "";
                            if (asIsChild != "0")
                            {
                                asAdd = " AND ISCHILD='Y'";
                            }
                            // Finds the goods row just inserted by order, section, position, code
                            // and, for child lines, the child flag; the first row returned is the
                            // one linked. Because dtID is set only when the line stays in kWhat,
                            // reaching here means kWhat is also 1.
                            DataTable dtOG = QueryOpen(1, kBID, kToken, kUserID, "SELECT ID,CODE FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " AND WHAT=" + kWhat.ToString() + " AND POS=" + asPos + " AND CODE='" + hshFlds["CODE"].ToString().Replace("'", "''") + "'" + asAdd);
                            if (dtOG.Rows.Count > 0)
                            {
                                string asDiffProp = "";
                                // Returns the id of an existing block whose properties match the
                                // item, or -1. With -1, asDiffProp lists the ids of differing
                                // properties collected across the compared blocks, joined by
                                // commas.
                                int iFound = WinnerFindSameSB(kBID, kToken, kUserID, dtID, kOrderno, kWhat, kSupp, out asDiffProp);
                                if (iFound == -1)
                                {
                                    string[] sbDiffs = asDiffProp.Split(',');
                                    bool blAddNew = false;
                                    // A new accent block is forced when fewer than four
                                    // differences were listed and one of them contains 303, 304 or
                                    // 987. Contains is a substring test, so an id such as 1303
                                    // also triggers it. With no existing blocks the list is empty
                                    // and this stays false.
                                    if (sbDiffs.Length < 4)
                                    {
                                        if (asDiffProp.Contains("303") || asDiffProp.Contains("304") || asDiffProp.Contains("987"))
                                        {
                                            blAddNew = true;
                                        }
                                    }
                                    // Items with more than 6 style block rows first fill the base
                                    // block ids 0 to 3 before moving on to ids above 10; smaller
                                    // items, and forced cases, always get a new id above 10.
                                    if (dtID.Rows.Count > 6 && !blAddNew)
                                    {

                                        int iFillW = 0;
                                        // The highest base block id in use (0 to 3) decides the
                                        // next slot: 0 gives 2 with accent type 2, 2 gives 3 with
                                        // type 3, and 1 or 3 give the next id above 10 with type
                                        // 1. The checks run in order, so if the id-above-10 query
                                        // yields 0, the +1 gives 1 and the next branch queries
                                        // again and settles on 11.
                                        DataTable dtMAX1 = QueryOpen(1, kBID, kToken, kUserID, "SELECT MAX(BLOCKID) as MBID,COUNT(*) as CC FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " and SUPP=" + kSupp.ToString() + " and SWHAT=" + kWhat.ToString() + " AND BLOCKID>=0 AND BLOCKID<4");
                                        int iMaxBLOCKID1 = GetFieldAsInt(dtMAX1.Rows[0], "MBID");
                                        int iMaxBLOCKID1CC = GetFieldAsInt(dtMAX1.Rows[0], "CC");
                                        if (iMaxBLOCKID1 == 3)
                                        {
                                            DataTable dtMAX = QueryOpen(1, kBID, kToken, kUserID, "SELECT MAX(BLOCKID) as MBID FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " and SUPP=" + kSupp.ToString() + " and SWHAT=" + kWhat.ToString() + " AND BLOCKID>10");
                                            iMaxBLOCKID1 = GetFieldAsInt(dtMAX.Rows[0], "MBID") + 1;
                                            iFillW = 1;
                                        }
                                        if (iMaxBLOCKID1 == 2)
                                        {
                                            iMaxBLOCKID1 = 3;
                                            iFillW = 3;
                                        }
                                        if (iMaxBLOCKID1 == 0 || iMaxBLOCKID1 == 1)
                                        {
                                            if (iMaxBLOCKID1 == 0)
                                            {
                                                iMaxBLOCKID1 = 2;
                                                iFillW = 2;
                                            }
                                            if (iMaxBLOCKID1 == 1)
                                            {
                                                DataTable dtMAXI = QueryOpen(1, kBID, kToken, kUserID, "SELECT MAX(BLOCKID) as MBID FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " and SUPP=" + kSupp.ToString() + " and SWHAT=" + kWhat.ToString() + " AND BLOCKID>10");
                                                iMaxBLOCKID1 = GetFieldAsInt(dtMAXI.Rows[0], "MBID");
                                                // Only ids above 10 were queried, so a result below
                                                // 10 means no such block exists yet and numbering
                                                // starts at 11; otherwise it continues from the
                                                // highest one.
                                                if (iMaxBLOCKID1 < 10)
                                                {
                                                    iMaxBLOCKID1 = 11;
                                                }
                                                else
                                                {
                                                    iMaxBLOCKID1 = iMaxBLOCKID1 + 1;
                                                }
                                                iFillW = 1;
                                            }
                                        }
                                        iFound = iMaxBLOCKID1;
                                        // The block's range name is the supplier range's QUOTENAME
                                        // at the line's range index, falling back to the line's
                                        // own range name. The index is passed 1-based, so a range
                                        // that is not found gives SPGQ 0.
                                        int inTMPR1 = kGetRangeIndex(kBID, kToken, kUserID, kSupp, kOrderno, kWhat, asOwn);
                                        string asRANGENAME1 = asOwn;
                                        if (inTMPR1 != -1)
                                        {
                                            if (dtR.Rows.Count > inTMPR1)
                                            {
                                                asRANGENAME1 = GetFieldAsString(dtR.Rows[inTMPR1], "QUOTENAME");
                                            }
                                        }
                                        WinnerAddStyleBLock(kBID, kToken, kUserID, dtID, kOrderno, kWhat, kSupp, iFillW, iMaxBLOCKID1, inTMPR1 + 1, asRANGENAME1);
                                    }
                                    else
                                    {
                                        // Used for items with 6 or fewer style block rows, or when
                                        // a new block is forced: the next id above 10 (11 when
                                        // none exist), stored with accent type 1.
                                        DataTable dtMAX = QueryOpen(1, kBID, kToken, kUserID, "SELECT MAX(BLOCKID) as MBID FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " and SUPP=" + kSupp.ToString() + " and SWHAT=" + kWhat.ToString() + " AND BLOCKID>10");
                                        int iMaxBLOCKID = GetFieldAsInt(dtMAX.Rows[0], "MBID");
                                        if (iMaxBLOCKID < 10)
                                        {
                                            iMaxBLOCKID = 11;
                                        }
                                        else
                                        {
                                            iMaxBLOCKID = iMaxBLOCKID + 1;
                                        }
                                        iFound = iMaxBLOCKID;
                                        int inTMPR = kGetRangeIndex(kBID, kToken, kUserID, kSupp, kOrderno, kWhat, asOwn);
                                        string asRANGENAME = asOwn;
                                        if (inTMPR != -1)
                                        {
                                            if (dtR.Rows.Count > inTMPR)
                                            {
                                                asRANGENAME = GetFieldAsString(dtR.Rows[inTMPR], "QUOTENAME");
                                            }
                                        }
                                        WinnerAddStyleBLock(kBID, kToken, kUserID, dtID, kOrderno, kWhat, kSupp, 1, iMaxBLOCKID, inTMPR + 1, asRANGENAME);
                                    }
                                }
                                // Links the goods row to either the matching block or the block
                                // just created.
                                if (iFound != -1)
                                {
                                    QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET STYLEBLOCKID=" + iFound.ToString() + " WHERE ID=" + GetFieldAsInt(dtOG.Rows[0], "ID").ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged only when the folder exists, as time, inner or outer
                // message, and the last goods insert, separated by ';'. The bare throw then
                // rethrows the same exception with its stack trace kept.
                if (Directory.Exists("C:\\SMARTCID\\"))
                {
                    using (StreamWriter sw = File.AppendText("C:\\SMARTCID\\log-error.txt"))
                    {
                        sw.WriteLine(DateTime.Now.ToString() + ";" + (ex.InnerException != null ? ex.InnerException.Message : ex.Message) + ";" + tblQ);
                    }
                }
                throw;
            }
            return 0;
        }

        /// <summary>
        /// A block matches when, for every property in kSBToAdd (id F1, names F3 and F4), each
        /// existing row of that block with the same property id has equal trimmed short and wide
        /// names. A property the block lacks is tolerated only when its F3 is "*" or "N/S" or its
        /// id is "975"; properties the block has beyond kSBToAdd are ignored. Returns the first
        /// matching block id in query order, or -1.
        /// </summary>
        private int WinnerFindSameSB(string kBID, string kToken, int kUserID, DataTable kSBToAdd, int kOrderno, int kWhat, int kSupp, out string kDiffProp)
        {
            int iResult = -1;
            int iResult1 = -1;
            int iDiffs = 0;
            string asDiffProp = "";
            // Distinct block ids, with null counted as 0, plus all block rows carrying the same
            // normalised id as BLOCKID1, so each block can be filtered in memory with
            // DataTable.Select.
            DataTable dtBLOCKS = QueryOpen(1, kBID, kToken, kUserID, "SELECT COALESCE(BLOCKID,0) as BLOCKID FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " and SUPP=" + kSupp.ToString() + " and  SWHAT=" + kWhat.ToString() + " GROUP BY 1");
            DataTable dtEXISTING = QueryOpen(1, kBID, kToken, kUserID, "SELECT COALESCE(BLOCKID,0) as BLOCKID1,STYLEBLOCKS.* FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " and SUPP=" + kSupp.ToString() + " and  SWHAT=" + kWhat.ToString());

            foreach (DataRow drBLOCKS in dtBLOCKS.Rows)
            {
                int iBlockID = GetFieldAsInt(drBLOCKS, "BLOCKID");
                bool blSame = true;
                foreach (DataRow drUN in kSBToAdd.Rows)
                {
                    string asSBID = GetFieldAsString(drUN, "F1").Trim();
                    DataRow[] drEX = dtEXISTING.Select("BLOCKID1=" + iBlockID.ToString() + " AND SSHORTPROPERTYNAME='" + asSBID + "'");
                    if (drEX.Length > 0)
                    {
                        // When a block holds several rows for one property, each row is compared
                        // separately; continue only moves on to the next row, and every
                        // mismatching row adds one entry to the difference list.
                        foreach (DataRow drE1 in drEX)
                        {
                            if (GetFieldAsString(drUN, "F3").Trim() == GetFieldAsString(drE1, "SSHORTNAME").Trim() && GetFieldAsString(drUN, "F4").Trim() == GetFieldAsString(drE1, "SWIDENAME").Trim())
                            {
                                continue;
                            }
                            else
                            {
                                blSame = false;
                                iDiffs++;
                                if (asDiffProp == "")
                                {
                                    asDiffProp = asSBID;
                                }
                                else
                                {
                                    asDiffProp = asDiffProp + "," + asSBID;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Example: a missing property with F3 "Oak" marks the block as different,
                        // while one with F3 "*" is skipped.
                        if (GetFieldAsString(drUN, "F3").Trim() != "*" && GetFieldAsString(drUN, "F3").Trim() != "N/S" && asSBID != "975")
                        {
                            blSame = false;
                            iDiffs++;
                            if (asDiffProp == "")
                            {
                                asDiffProp = asSBID;
                            }
                            else
                            {
                                asDiffProp = asDiffProp + "," + asSBID;
                            }
                        }
                    }
                }
                // Only the first matching block is kept, and the difference list is cleared at
                // that moment; blocks compared afterwards can still add to it, so kDiffProp may be
                // non-empty even when a match is returned. The caller reads it only on -1.
                if (blSame == true && iResult1 == -1)
                {
                    iResult1 = iBlockID;
                    asDiffProp = "";
                }
            }
            iResult = iResult1;
            kDiffProp = asDiffProp;
            return iResult;
        }

        /// <summary>
        /// Inserts one STYLEBLOCKS row per row of kSBToAdd, numbering SPROPERTYPOSID 0, 1, 2 and so
        /// on in table order. All rows share the block id, the accent type (STYPE1), the 1-based
        /// range index and the range name. Single quotes are stripped from the wide name, while the
        /// other values go to GenerateInsertStr unchanged.
        /// </summary>
        private void WinnerAddStyleBLock(string kBID, string kToken, int kUserID, DataTable kSBToAdd, int kOrderno, int kWhat, int kSupp, int kAccentID, int kBLOCKID, int kRangeIdx, string kRangeName)
        {
            int iPos = 0;
            foreach (DataRow drSB in kSBToAdd.Rows)
            {
                Hashtable hshFlds = new Hashtable();
                hshFlds["SPROPERTYPOSID"] = iPos;
                hshFlds["SSHORTNAME"] = GetFieldAsString(drSB, "F3");
                hshFlds["SWIDENAME"] = GetFieldAsString(drSB, "F4").Replace("'", "");
                hshFlds["SSHORTPROPERTYNAME"] = GetFieldAsString(drSB, "F1");
                hshFlds["SPROPERTYNAME"] = GetFieldAsString(drSB, "F2");
                hshFlds["SPGQ"] = kRangeIdx;
                // indicates base accent 
                hshFlds["STYPE1"] = kAccentID;

                hshFlds["SPICTURENAME"] = kRangeName;
                hshFlds["ORDERNO"] = kOrderno;
                hshFlds["SWHAT"] = kWhat;
                hshFlds["SUPP"] = kSupp;
                hshFlds["BLOCKID"] = kBLOCKID;
                string strQ = GenerateInsertStr("STYLEBLOCKS", "ID", hshFlds);
                QueryOpen(1, kBID, kToken, kUserID, strQ);
                iPos++;
            }
        }

        /// <summary>
        /// Splits one line on commas, except commas inside double quotes, which are toggled by each
        /// quote character. Quotes stay in the tokens and the callers strip them. Example: 1,"A,B",
        /// 3 gives 1, "A,B" with its quotes, and 3. Empty input gives an empty array.
        /// </summary>
        public string[] CsvParser(string csvText)
        {
            var tokens = new List<string> { };

            int last = -1;
            int current = 0;
            bool inText = false;

            while (current < csvText.Length)
            {
                switch (csvText[current])
                {
                    case '"':
                        inText = !inText; break;
                    case ',':
                        if (!inText)
                        {
                            // The substring length includes the separator comma itself, which
                            // Trim(' ', ',') then removes together with any surrounding spaces.
                            tokens.Add(csvText.Substring(last + 1, (current - last)).Trim(' ', ','));
                            last = current;
                        }
                        break;
                    default:
                        break;
                }
                current++;
            }

            // The final token is added only when the text does not end on a separator, so a
            // trailing empty field is dropped; for example "a,b," gives two tokens.
            if (last != csvText.Length - 1)
            {
                tokens.Add(csvText.Substring(last + 1).Trim());
            }

            return tokens.ToArray();
        }

        /// <summary>
        /// Always returns 0. Only lines containing "[Cabinets]" count, and only the single line
        /// after each marker is parsed as a cabinet record. A marker on the last line makes the i +
        /// 1 read throw, and a record with fewer than 9 fields throws on the index reads below.
        /// </summary>
        public int CabinetVisionOrdTransfer(string kBID, string kToken, int kUserID, string kFileName, int kSupp, int kOrderno, int kWhat, Hashtable kPars)
        {
            int iRet = 0;
            string asLine = "";
            string asCVID = "";
            string asCode = "0";
            if (kPars != null)
            {
                if (kPars.ContainsKey("CODES")) asCode = kPars["CODES"].ToString();
            }
            ArrayList lstIN = new ArrayList();
            StreamReader fileIN = new StreamReader(kFileName);
            while (fileIN.Peek() > -1)
            {
                asLine = fileIN.ReadLine();
                lstIN.Add(asLine);
            }
            fileIN.Close();
            // first get order details to read sections ect
            DataTable dtOR = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM ORDERS WHERE ORDERNO=" + kOrderno.ToString());
            // The product id selects the VAT code written on every imported cabinet row; this
            // relies on the ORDERS row existing, as Rows[0] is read without a check.
            int iPRODUCTID = Convert.ToInt32(dtOR.Rows[0]["PRODUCTID"]);
            string strVATCODE = GetVatCodeForSection(kBID, kToken, kUserID, kOrderno, iPRODUCTID, kWhat);
            int iCounter = 0;

            int iAdjustWW = 200;
            int iStart = 0;
            bool blInserted = true;
            for (int i = 0; i < lstIN.Count; i++)
            {
                asCVID = lstIN[i] as string;
                blInserted = true;
                // Contains means the marker may sit anywhere in the line, and a following line
                // that is empty is skipped without any insert.
                if (asCVID.Contains(@"[Cabinets]"))
                {
                    blInserted = true;
                    asCVID = lstIN[i + 1] as string;
                }
                else
                {
                    blInserted = false;
                }
                if (asCVID != "" && blInserted)
                {
                    string[] asCS;
                    asCS = CsvParser(asCVID);
                    iCounter++;

                    // Record layout: 0 position, 1 description, 2 to 4 width, height and depth, 5
                    // hinge side, 8 code; quotes are stripped from the text fields.
                    string asPos = asCS[0];
                    string asQ = "1";
                    string asCode1 = asCS[8].Replace("\"", "");
                    string asCode2 = "";
                    string asDesc = asCS[1].Replace("\"", "");
                    string asHQUnit = "";
                    string asQUnit = "";
                    string asPrice = "0.00";
                    string asW = asCS[2];
                    string asH = asCS[3];
                    string asD = asCS[4];
                    // An empty code becomes the "!NOTIN!" placeholder, spaces are removed, and
                    // codes longer than 25 characters are cut to their first 24.
                    if (asCode1.Trim() == "") asCode1 = "!NOTIN!";
                    asCode1 = asCode1.Replace(" ", "");
                    if (asCode1.Length > 25) asCode1 = asCode1.Substring(0, 24);
                    double dTQ = 0;
                    bool bln = Double.TryParse(asQ, out dTQ);
                    if (!bln) asQ = "1";


                    Hashtable hshFlds = new Hashtable();
                    hshFlds.Add("ISCHILD", "N");
                    hshFlds.Add("POS", asPos);
                    hshFlds.Add("CODE", asCode1);
                    hshFlds.Add("CODE1", asCode1);
                    if (asDesc.Length > 213)
                    {
                        asDesc = asDesc.Substring(0, 212);
                    }
                    hshFlds.Add("NAME", asDesc);
                    asQUnit = "";
                    asQUnit = asDesc.ToLower();
                    // NAME1 combines the dimensions with the lower-case description, for example
                    // "600x720x560 base unit", and is cut to 112 characters when it is longer than
                    // 113.
                    asQUnit = asW + "x" + asH + "x" + asD + " " + asQUnit.ToLower();
                    if (asQUnit.Length > 113)
                    {
                        asQUnit = asQUnit.Substring(0, 112);
                        asQUnit = asQUnit.ToLower();
                    }
                    hshFlds.Add("NAME1", asQUnit);
                    hshFlds.Add("SUPP", kSupp);
                    hshFlds.Add("QTY", asQ);
                    hshFlds.Add("QTY1", asQ);
                    hshFlds.Add("COST", 0.00);
                    hshFlds.Add("QUOTE", 0.00);
                    hshFlds.Add("ORDERNO", kOrderno);
                    hshFlds.Add("WHAT", kWhat);
                    hshFlds.Add("WIDTH", asW);
                    hshFlds.Add("HEIGHT", asH);
                    hshFlds.Add("DEPTH", asD);
                    hshFlds.Add("TAXCODE", strVATCODE);
                    hshFlds.Add("VATP", 0.00);
                    hshFlds.Add("DISCOUNT", 0.00);
                    hshFlds.Add("TYPEI", 0);
                    hshFlds.Add("LEFT", "N");
                    hshFlds.Add("RIGHT", "N");
                    hshFlds.Add("FTPROP1", "Unhinged");

                    // Hinge side "L" or "R" sets the matching flag, "B" sets both with "Both", and
                    // anything else stays "Unhinged".
                    asCS[5] = asCS[5].Replace("\"", "");
                    if (asCS[5] == "L")
                    {
                        hshFlds["FTPROP1"] = "Left";
                        hshFlds["LEFT"] = "Y";
                    }
                    if (asCS[5] == "R")
                    {
                        hshFlds["FTPROP1"] = "Right";
                        hshFlds["RIGHT"] = "Y";
                    }
                    if (asCS[5] == "B")
                    {
                        hshFlds["FTPROP1"] = "Both";
                        hshFlds["RIGHT"] = "Y";
                        hshFlds["LEFT"] = "Y";
                    }
                    string asQ1 = GenerateInsertStr("OGOODS", "ID", hshFlds);
                    QueryOpen(1, kBID, kToken, kUserID, asQ1);
                }
            }


            return iRet;
        }
    }
}
