/*
 * Reads values out of semicolon-separated export lines held in an ArrayList, where each line
 * begins with a numeric record code and fields are picked by their position after splitting on
 * ';'. The k-prefixed parsers take a start index into that list and either read that line or scan
 * forward to the next line with a given code prefix. Two lookups match a range name against the
 * supplier's QUOTENAME values. kFillInDeafultSB rebuilds the STYLEBLOCKS rows for one order and
 * SWHAT value from supplier property tables, first inserting one row per property group and then
 * rewriting dependent child values.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;


namespace Smart {
    public partial class SmartFB {

        //AC-Winner PROP structure

        private string kGetWinnerProp(int kProp, ArrayList StringList1, int kPosI) {
            // Returns one field for property code kProp, taken from the line at kPosI, the line
            // after it, or a later line found by prefix, always trimmed at the end. The if blocks
            // are independent, but each tests different kProp values, so at most one runs; an
            // unlisted kProp returns "". Fields count from 0, so for the line "x;12;34" field 1 is
            // "12".
            string sValue = "";
            string dummy = "";

            //Drawer F/B Dimension
            if (kProp == 2) {
                // Code 2 reads field 9 of the line at kPosI itself, with no search.
                dummy = StringList1[kPosI].ToString();
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[9];
            }

            //Shelf F/B Dimension
            if (kProp == 4) {
                // Code 4 reads field 1 of the line just after kPosI.
                dummy = StringList1[kPosI+1].ToString();
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[1];
            }

            //Shelf LR/Depth Dimension
            if (kProp == 5 || kProp == 6 || kProp == 7) {
                // Scans forward from kPosI+1 for the first line starting with "510;". The bound
                // Count-1 keeps p+1 inside the list. If no such line exists, breakout stays true
                // and the value stays "", even though dummy holds the last line examined. For
                // example, with kPosI=3 and the marker at index 6, p stops at 6.
                int p = kPosI;
                bool breakout = true;
                while (p < StringList1.Count - 1 && breakout) {
                    p = p + 1;
                    dummy = StringList1[p].ToString();
                    if (dummy.IndexOf("510;")==0) breakout = false;
                }
                string[] xYsplit = dummy.Split(';');
                // Codes 5, 6 and 7 take fields 3, 6 and 9 of the same found line.
                if (kProp == 5 && !breakout) sValue = xYsplit[3];
                if (kProp == 6 && !breakout) sValue = xYsplit[6];
                if (kProp == 7 && !breakout) sValue = xYsplit[9];
            }

            //Door Hinge Horizontal
            if (kProp == 9) {
                dummy = StringList1[kPosI].ToString();
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[14];
            }
            //Door Hinge Vertical
            if (kProp == 11) {
                dummy = StringList1[kPosI].ToString();
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[15];
            }

            //LF Drilling
            if (kProp == 12) {
                dummy = StringList1[kPosI].ToString();
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[21];
            }

            //Leg
            if (kProp == 13) {
                dummy = StringList1[kPosI].ToString();
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[25];
            }

            //SlideMounting
            if (kProp == 14) {
                // Code 14 uses the first "520;" line after kPosI and takes field 4. Unlike code
                // 15, it does not check breakout before reading the field.
                int p = kPosI;
                bool breakout = true;
                while (p < StringList1.Count && breakout) {
                    p = p + 1;
                    dummy = StringList1[p].ToString();
                    if (dummy.IndexOf("520;") == 0 ) breakout = false;
                }
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[4];
            }
            //SlideLength
            if (kProp == 15) {
                // Code 15 uses the first "524;" line after kPosI and returns field 2 only when
                // such a line was found; otherwise it returns "".
                int p = kPosI;
                bool breakout = true;
                while (p < StringList1.Count - 1 && breakout) {
                    p = p + 1;
                    dummy = StringList1[p].ToString();
                    if (dummy.IndexOf("524;") == 0) breakout = false;
                }
                string[] xYsplit = dummy.Split(';');
                if (!breakout) sValue = xYsplit[2];
            }
            //BottomMounting
            if (kProp == 16) {
                // Code 16 matches the longer prefix "513;1;1;260;", so the first four fields must
                // be exactly those. Field 8 maps "1" to RIGHT and "2" to LEFT. Any other value,
                // "0" included, gives "".
                int p = kPosI;
                bool breakout = true;
                while (p < StringList1.Count && breakout) {
                    p = p + 1;
                    dummy = StringList1[p].ToString();
                    if (dummy.IndexOf("513;1;1;260;") == 0) breakout = false;
                }
                string[] xYsplit = dummy.Split(';');
                string sTMP = xYsplit[8];
                sValue = "";
                if (sTMP == "1") sValue = "RIGHT";
                if (sTMP == "2") sValue = "LEFT";
                if (sTMP == "0") sValue = "";
            }
            //Property Position ID
            if (kProp == 17) {
                // Code 17 takes field 1 of the first "502;" line after kPosI.
                int p = kPosI;
                bool breakout = true;
                while (p < StringList1.Count && breakout) {
                    p = p + 1;
                    dummy = StringList1[p].ToString();
                    if (dummy.IndexOf("502;") == 0) breakout = false;
                }
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[1];
            }
            // Codes 18, 19 and 20 read fields 20, 21 and 22 of the kPosI line. Code 19 reads the
            // same field as code 12.
            if (kProp == 18) {
                dummy = StringList1[kPosI].ToString();
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[20];
            }
            if (kProp == 19) {
                dummy = StringList1[kPosI].ToString();
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[21];
            }
            if (kProp == 20) {
                dummy = StringList1[kPosI].ToString();
                string[] xYsplit = dummy.Split(';');
                sValue = xYsplit[22];
            }
            // Trimming here applies to every branch, so padded fields come back without
            // surrounding spaces.
            return sValue.Trim();
        }

        /// <summary>
        /// Scans forward from kPosI+1 for the first line starting with "424;" and returns its field
        /// 2 untrimmed. It returns "" when no such line exists before the end of the list.
        /// </summary>
        private string kGetWinnerMainRange(int kProp, ArrayList StringList1, int kPosI) {
            //Main Range (MR Code)
            string sValue = "";
            int p = kPosI;
            bool breakout = true;
            string dummy = "";
            while (p < StringList1.Count - 1 && breakout) {
                p = p + 1;
                dummy = StringList1[p].ToString();
                if (dummy.IndexOf("424;") == 0) breakout = false;
            }
            string[] xYsplit = dummy.Split(';');
            if (!breakout) sValue = xYsplit[2];

            return sValue;
        }

        /// <summary>
        /// Builds a table from the block of "425;" lines that follows the first "424;" line after
        /// kPosI. Fields 1 to 4 of each line go into F1 to F4. ID is left unset here.
        /// </summary>
        private DataTable kGetWinnerDeafultSB(int kProp, ArrayList StringList1, int kPosI) {

            DataTable dt=new DataTable();
            dt = new DataTable();
            dt.Columns.Add(NewField("ID", "System.Int32"));
            dt.Columns.Add(NewField("F1", "System.String"));
            dt.Columns.Add(NewField("F2", "System.String"));
            dt.Columns.Add(NewField("F3", "System.String"));
            dt.Columns.Add(NewField("F4", "System.String"));

            int p = kPosI;
            bool breakout = true;
            string dummy = "";
            // This first pass leaves p on the "424;" line. If no such line is found, p ends at
            // Count-1, so the second loop never runs and the table comes back empty.
            while (p < StringList1.Count - 1 && breakout) {
                p = p + 1;
                dummy = StringList1[p].ToString();
                if (dummy.IndexOf("424;") == 0) breakout = false;
            }

            // breakout is reset so the second pass can reuse it. That pass collects lines until
            // one appears that lacks "425;".
            breakout = true;
            while (p < StringList1.Count - 1 && breakout) {
                p = p + 1;
                dummy = StringList1[p].ToString();
                if (dummy.IndexOf("425;") == 0) {
                    string[] xYsplit = dummy.Split(';');
                    DataRow dr = dt.NewRow();
                    dr["F1"] = xYsplit[1];
                    dr["F2"] = xYsplit[2];
                    dr["F3"] = xYsplit[3];
                    dr["F4"] = xYsplit[4];
                    dt.Rows.Add(dr);
                }
                // The end test uses -1 rather than a start-of-line match. A line that contains
                // "425;" only in the middle adds no row and also does not end the loop.
                if (dummy.IndexOf("425;") == -1) breakout = false;
            }


            return dt;
        }

        /// <summary>
        /// Works like the 424/425 reader, but starts after the first "524;" line and collects the
        /// "525;" lines that follow it into F1 to F4.
        /// </summary>
        private DataTable kGetWinnerItemSB(int kProp, ArrayList StringList1, int kPosI) {

            DataTable dt = new DataTable();
            dt = new DataTable();
            dt.Columns.Add(NewField("ID", "System.Int32"));
            dt.Columns.Add(NewField("F1", "System.String"));
            dt.Columns.Add(NewField("F2", "System.String"));
            dt.Columns.Add(NewField("F3", "System.String"));
            dt.Columns.Add(NewField("F4", "System.String"));

            int p = kPosI;
            bool breakout = true;
            string dummy = "";
            while (p < StringList1.Count - 1 && breakout) {
                p = p + 1;
                dummy = StringList1[p].ToString();
                if (dummy.IndexOf("524;") == 0) breakout = false;
            }

            breakout = true;
            while (p < StringList1.Count-1 && breakout) {
                p = p + 1;
                dummy = StringList1[p].ToString();
                if (dummy.IndexOf("525;") == 0) {
                    string[] xYsplit = dummy.Split(';');
                    DataRow dr = dt.NewRow();
                    dr["F1"] = xYsplit[1];
                    dr["F2"] = xYsplit[2];
                    dr["F3"] = xYsplit[3];
                    dr["F4"] = xYsplit[4];
                    dt.Rows.Add(dr);
                }
                if (dummy.IndexOf("525;") == -1) breakout = false;
            }


            return dt;
        }


        /// <summary>
        /// Returns the zero-based position, among the rows GetSupplierRanges returns, of the first
        /// row whose QUOTENAME contains kRangeName, ignoring case. It returns -1 when kRangeName is
        /// empty or nothing matches. For example, with rows "Alpha Oak" and "Beta Oak", the name
        /// "oak" gives 0.
        /// </summary>
        private int kGetRangeIndex(string kBID, string kToken, int kUserID, int kSupp, int kOrderno, int kWhat, string kRangeName) {

            // get the rangeindes DRW_XS
            int RangeIdx = -1;
            if (kRangeName != "") {

                Hashtable parms = new Hashtable();
                DataTable dtsup = GetSupplierRanges(kBID, kToken, kUserID, kSupp, parms);
                string sTmp = "";
                int iCnt = 0;
                foreach (DataRow xRow in dtsup.Rows) {
                    sTmp = GetFieldAsString(xRow, "QUOTENAME");
                    // The RangeIdx == -1 test keeps the first match. iCnt still counts every row,
                    // so the index stays equal to the row position.
                    if (sTmp.ToUpper().Contains(kRangeName.ToUpper()) && RangeIdx==-1) {
                        RangeIdx = iCnt;
                    }
                    iCnt++;
                }
            }

            return RangeIdx;
        }


        /// <summary>
        /// Uses the same first case-insensitive substring match as kGetRangeIndex, but returns the
        /// matched QUOTENAME text instead of its position. It returns "" when the name is empty or
        /// nothing matches.
        /// </summary>
        private string kGetKBBCRangeName(string kBID, string kToken, int kUserID, int kSupp, int kOrderno, int kWhat, string kRangeName) {

            // get the rangeindes DRW_XS
            int RangeIdx = -1;
            string kRangeQN = "";
            if (kRangeName != "") {

                Hashtable parms = new Hashtable();
                DataTable dtsup = GetSupplierRanges(kBID, kToken, kUserID, kSupp, parms);
                string sTmp = "";
                int iCnt = 0;
                foreach (DataRow xRow in dtsup.Rows) {
                    sTmp = GetFieldAsString(xRow, "QUOTENAME");
                    if (sTmp.ToUpper().Contains(kRangeName.ToUpper()) && RangeIdx == -1) {
                        RangeIdx = iCnt;
                        kRangeQN = sTmp;
                    }
                    iCnt++;
                }
            }

            return kRangeQN;
        }

        /// <summary>
        /// First deletes every STYLEBLOCKS row for this order and kWhat. It then inserts one block
        /// per property group of the supplier, then rewrites child values driven by dependency
        /// rows. It relies on that order, because the second phase reads back the rows it just
        /// inserted.
        /// </summary>
        public int kFillInDeafultSB(string kBID, string kToken, int kUserID, int kSupp, int kOrderno, int kWhat, string kRangeName, int kRangeIdx, int kAccentID) {
            // lost the range & accentID, but we know the sw and its interior or exterior


            QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString()+ " AND SWHAT=" + kWhat.ToString());


                string kSBID = kBID;
            int kSSupp = kSupp;
            // Check if supplier is enabled for externalcheck (BC=TRUE)
            Hashtable res = new Hashtable();
            // When the returned BID differs from kBID, supplier lookups (QueryOpen mode 2) use the
            // returned BID and SID. The delete, insert and update calls keep using kBID.
            res = CheckIfExternalSupplier(kBID, kToken, kUserID, kSupp, null, new Hashtable());
            if (res["BID"] != kBID) {
                kSBID = res["BID"].ToString();
                kSSupp = Convert.ToInt32(res["SID"].ToString());
            }
            // get the resources (combination available)

            DataTable dtSUPP = QueryOpen(2, kSBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + kSSupp.ToString());
            // Lookups by RECTYPE: 210 rows are matched against the range name, 250 rows each
            // produce one block, 295 rows link a range and group to a value, and 260 rows supply
            // each value's SHORTNAME and WIDENAME.
            DataTable dtRanges = QueryOpen(2, kSBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSSupp.ToString() + " and RECTYPE=210");
            DataTable dtPDGroups = QueryOpen(2, kSBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSSupp.ToString() + " and RECTYPE=250");
            DataTable dtPDW = QueryOpen(2, kSBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSSupp.ToString() + " and RECTYPE=260");
            DataTable dtPCat = QueryOpen(2, kSBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSSupp.ToString() + " and RECTYPE=295");


            DataRow dRange = null;
            // The loop does not stop at a match, so the last row whose "PPROP1 PPROP2" equals
            // kRangeName wins. For example, PPROP1 "12" and PPROP2 "Oak" match the name "12 Oak".
            // dRange stays null if nothing matches.
            foreach (DataRow xRow in dtRanges.Rows) {
                if (kRangeName ==GetFieldAsString(xRow, "PPROP1")+" "+GetFieldAsString(xRow, "PPROP2")) {
                    dRange = xRow;

                }
            }



            // PDW
            Hashtable PDWPropertiesAdded = new Hashtable();
            foreach (DataRow dr in dtPDGroups.Rows) {
                // These defaults are stored whenever no catalogue or value row is found for the
                // group.
                string SPropValueShortName = "N/S";
                string SPropValueWideName = "Not Selected";

                // Resources
                string PROPERTYPOSID = "";
                string PPROP1 = "";
                string xWhere = "";
                string SHORTPROPERTYNAME = GetFieldAsString(dr, "SHORTPROPERTYNAME");
                int SERIESNO = GetFieldAsInt(dr, "SERIESNO");
                // With a matched range, the 295 rows are filtered by the range's PPROP1, the group
                // short name and the group SERIESNO. Without a match, only kRangeIdx as text and
                // the group short name are used.
                if (dRange != null) {
                    PROPERTYPOSID = GetFieldAsString(dRange, "PROPERTYPOSID");
                    PPROP1 = GetFieldAsString(dRange, "PPROP1");
                    xWhere = "PPROP1='" + PPROP1 + "' AND PPROP3='" + SHORTPROPERTYNAME + "' AND SERIESNO='" + SERIESNO.ToString() + "'";
                }
                else {
                    xWhere = "PPROP1='" + kRangeIdx.ToString() + "' AND PPROP3='" + SHORTPROPERTYNAME + "'";
                }

                // Only the first matching catalogue row is used. Its PPROP3 and PPROP4 select the
                // value row among the 260 rows, again taking the first match.
                DataRow[] dRCPLs = dtPCat.Select(xWhere);
                DataRow dCPL = null;
                if (dRCPLs.Length > 0) {
                    dCPL = dRCPLs[0];
                    string PPROP3 = GetFieldAsString(dCPL, "PPROP3");
                    string PPROP4 = GetFieldAsString(dCPL, "PPROP4");
                    DataRow[] dRPDWs = dtPDW.Select("SHORTPROPERTYNAME='" + PPROP3 + "' AND SHORTNAME='" + PPROP4 + "'");
                    DataRow dPDWL = null;
                    if (dRPDWs.Length > 0) {
                        dPDWL = dRPDWs[0];
                        SPropValueShortName = GetFieldAsString(dPDWL, "SHORTNAME");
                        SPropValueWideName = GetFieldAsString(dPDWL, "WIDENAME");
                    }
                }



                Hashtable insarr = new Hashtable();
                insarr["SPROPERTYPOSID"] = GetFieldAsString(dr, "PROPERTYPOSID");
                insarr["SSHORTNAME"] = SPropValueShortName;
                // Apostrophes are removed from the wide name before it goes into the generated
                // insert. SUPP stores the caller's kSupp, not the possibly substituted SID.
                insarr["SWIDENAME"] = SPropValueWideName.Replace("'", "");
                insarr["SSHORTPROPERTYNAME"] = GetFieldAsString(dr, "SHORTPROPERTYNAME");
                insarr["SPROPERTYNAME"] = GetFieldAsString(dr, "PROPERTYNAME");
                insarr["SPGQ"] = kRangeIdx;
                insarr["STYPE1"] = kAccentID; 
                insarr["SPICTURENAME"] = kRangeName;
                insarr["ORDERNO"] = kOrderno;
                insarr["SWHAT"] = kWhat;
                insarr["SUPP"] = kSupp;
                insarr["BLOCKID"] = 0;

                // Groups that share a SHORTPROPERTYNAME get a single block, filled from the first
                // such group in row order.
                if (!PDWPropertiesAdded.ContainsKey(GetFieldAsString(dr, "SHORTPROPERTYNAME"))) {
                    string mystrINS2 = GenerateInsertStr("STYLEBLOCKS", "ID", insarr);
                    QueryOpen(1, kBID, kToken, kUserID, mystrINS2);
                    PDWPropertiesAdded[GetFieldAsString(dr, "SHORTPROPERTYNAME")] = 1;
                }
            }

            // PDG
            if (dRange != null) {

                // This phase runs only when a range row matched. The 265 rows are read as
                // dependencies: PROPERTYPOSID and PPROP1 name a parent group and value, while
                // PPROP2 and PPROP3 name a child group and value.
                DataTable dtSupDep = QueryOpen(2, kSBID, kToken, kUserID, "SELECT * FROM SUPP_PROPS WHERE SUPP=" + kSSupp.ToString() + " and RECTYPE=265");
                // The blocks are read once, after the inserts and filtered by accent with COALESCE
                // treating null as 0. Updates made in this phase are not seen by later passes of
                // the loop.
                DataTable dtEXIS = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " AND SWHAT=" + kWhat.ToString() + " AND COALESCE(STYPE1,0)=" + kAccentID.ToString());

                // Getting the parent child too
                for (int pc = 0; pc < 3; pc++) {
                    string SHORTPROPERTYNAME = "105";
                    //Frame
                    if (pc == 0) {
                        SHORTPROPERTYNAME = "105";
                    }
                    //Option - Difference between Carcass Material
                    if (pc == 1) {
                        SHORTPROPERTYNAME = "201";
                    }
                    //Option - Shelfdividers
                    if (pc == 2) {
                        SHORTPROPERTYNAME = "303";
                    }

                    // Passes whose parent group has no block are skipped. Only the first block per
                    // group is used.
                    DataRow[] dREXISs = dtEXIS.Select("SSHORTPROPERTYNAME='" + SHORTPROPERTYNAME + "'");
                    DataRow dEXIS = null;
                    if (dREXISs.Length > 0) {
                        dEXIS = dREXISs[0];
                    }



                    if (dEXIS != null) {
                        foreach (DataRow dr in dtSupDep.Rows) {
                            string PDES = GetFieldAsString(dEXIS, "SSHORTPROPERTYNAME");
                            string PDEV = GetFieldAsString(dEXIS, "SSHORTNAME");

                            // A dependency applies only when its parent group and value equal the
                            // block's current group and short value.
                            if (GetFieldAsString(dr, "PROPERTYPOSID") == PDES && GetFieldAsString(dr, "PPROP1") == PDEV) {
                                string PPROP2 = GetFieldAsString(dr, "PPROP2");
                                string PPROP3 = GetFieldAsString(dr, "PPROP3");

                                // The child value is written only if a block for the child group
                                // exists and the value appears among the 260 rows.
                                DataRow[] dRPROPs = dtEXIS.Select("SSHORTPROPERTYNAME='" + PPROP2 + "'");
                                if (dRPROPs.Length > 0) {
                                    string sCHILDGROUP = PPROP2;
                                    string sCHILDVALUE = PPROP3;


                                    DataRow[] dCHPROPs = dtPDW.Select("SHORTPROPERTYNAME='" + sCHILDGROUP + "' AND SHORTNAME='" + sCHILDVALUE + "'");
                                    if (dCHPROPs.Length > 0) {

                                        // The short value has its apostrophes doubled to fit
                                        // inside the SQL literal, while the wide name has them
                                        // removed.
                                        string PPVALUE = GetFieldAsString(dCHPROPs[0], "SHORTNAME").Replace("'", "''");
                                        string PPNAME = GetFieldAsString(dCHPROPs[0], "WIDENAME").Replace("'", "");
                                        string mystrUPD = "UPDATE STYLEBLOCKS SET SSHORTNAME='" + PPVALUE + "', SWIDENAME='" + PPNAME + "' WHERE ID=" + GetFieldAsInt(dRPROPs[0], "ID");

                                        QueryOpen(1, kBID, kToken, kUserID, mystrUPD);
                                    }

                                }
                            }
                        }


                    }

                }
            }

            // The method returns 1 on every path that reaches here, whatever was inserted or
            // updated.
            return 1;

        }

    }
}
