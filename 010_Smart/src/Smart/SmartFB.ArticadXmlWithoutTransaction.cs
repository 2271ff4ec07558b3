/*
 * Imports a room design XML file into an existing order. The client details update the order's
 * customer fields on ORDERS. Each Unit then becomes one OGOODS line, followed by its door lines
 * and build-list lines, and after all units come worktop, plinth, cornice and pelmet lines from
 * the attachments and a single line carrying the handle count. Every candidate line is a Hashtable
 * of column values, turned into SQL by GenerateInsertStr and run through QueryOpen. When the order
 * already had OGOODS rows, each candidate first goes through kCheckIfAlreadyThere, and a null
 * result stops its insert; OFTI5 is cleared on those rows at the start and rows still null at the
 * end are deleted, so those two steps belong together.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;

namespace Smart
{

    public partial class SmartFB
    {

        /// <summary>
        /// Returns 0 whenever it reaches the end. The kSupp argument is overwritten at once from
        /// the order row, so its incoming value is never used. kPars may be null and only its CODES
        /// entry is read. kFileName must name an XML file whose root element is Room, because every
        /// selection below uses an absolute path starting at /Room.
        /// </summary>
        private int ArticadXmlTransferOLDNOTRANSACTION(string kBID, string kToken, int kUserID, string kFileName, int kSupp, int kOrderno, int kWhat, System.Collections.Hashtable kPars)
        {
            // kvatCode holds the CODES parameter. When it equals "1", each parent unit line gets
            // the unit's ManufacturersCode in CODE and CODE1 instead of the placeholder.
            string kvatCode = "0";
            string @strSql;
            int @kpos = 0;
            // kHandleType 1 turns on the insertion of door lines after each unit. It stays 0
            // unless the external supplier check or the empty-order rule below sets it.
            int @kHandleType = 0;
            // kAltSupp, when above zero, replaces kSupp as the supplier on door lines; -1 means
            // doors keep kSupp.
            int @kAltSupp = -1;
            // kLimit is the priced-door threshold for the external supplier check, and it is also
            // the SUPP value in the door size lookup further down.
            int @kLimit = 20;
            // kFTCol is passed as the BID argument of the door size lookup, so that lookup runs
            // under this BID and not under kBID.
            string @kFTCol = "7";

            DataTable kDataTable;
            DataTable kDataTableSub;

            // Both tables are loaded before anything changes. Rows[0] of the ORDERS table is read
            // below without a count check, so the order must exist. kDataTableSub stays a
            // snapshot, and its row count decides for the rest of the method whether duplicate
            // checks, the OFTI5 reset and the final delete happen.
            kDataTable = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM ORDERS WHERE ORDERNO=" + kOrderno.ToString());
            kDataTableSub = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString());

            // The supplier comes from the section column named by kWhat; for example kWhat 1 reads
            // SECTMAN1.
            kSupp = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN" + kWhat.ToString());

            DataTable kmDataTable;
            // CHECK FOR EXTERNAL SUPPLIER 
            kmDataTable = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + kSupp.ToString());
            // When the supplier is missing from SUPP, the external checks are skipped and only the
            // empty-order rule below can enable door lines.
            if (kmDataTable.Rows.Count > 0)
            {

                // CheckIfExternalSupplier returns a table whose BID and SID entries name where the
                // supplier is held. When that BID differs, the checks below run against that BID
                // and SID instead of kBID and kSupp.
                System.Collections.Hashtable kPars1 = CheckIfExternalSupplier(kBID, kToken, kUserID, kSupp, kmDataTable.Rows[0], null);

                if (kPars1["BID"] != kBID)
                {
                    string kTmpBID = kBID;
                    int kTmpSupp = kSupp;

                    kTmpBID = kPars1["BID"].ToString();
                    kTmpSupp = Convert.ToInt32(kPars1["SID"].ToString());


                    // CHECK TO SEE IF SUPPLIER IS SIGNED UP ON SMART TO FURNITURE
                    kmDataTable = QueryOpen(2, kTmpBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + kTmpSupp.ToString());
                    if (kmDataTable.Rows.Count > 0)
                    {
                        // Only suppliers with SUPPTYPEI 1 can enable door lines through this path.
                        if (GetFieldAsInt(kmDataTable.Rows[0], "SUPPTYPEI") == 1)
                        {
                            // CHECK TO SEE IF THEY ALREADY HAVE SOME DOORS PRICED
                            kmDataTable = QueryOpen(2, kTmpBID, kToken, kUserID, "SELECT FIRST 50 PGOODS.*,SUBGOODS.CODE FROM PGOODS,SUBGOODS WHERE PGOODS.SUPP=" + kTmpSupp.ToString() + " and PGOODS.ID=SUBGOODS.ITEM and SUBGOODS.TYPEI=10");
                            // The query returns at most 50 door-type priced goods (SUBGOODS.TYPEI
                            // 10), which is enough to compare with kLimit. Example: 12 rows found
                            // is below 20, so kHandleType becomes 1; 20 or more leaves door lines
                            // off.
                            if (kmDataTable.Rows.Count < @kLimit)
                            {
                                @kHandleType = 1;

                                // The sub-type row with ID 10, the same TYPEI given to door lines,
                                // supplies the door supplier. If no such row exists, kAltSupp
                                // stays -1 and doors keep kSupp.
                                DataTable kpDataTable = GetSubTypes(kBID, kToken, kUserID, kOrderno);
                                DataRow kqRow = Locate(kpDataTable, "ID", "10");
                                if (kqRow != null)
                                {
                                    @kAltSupp = GetFieldAsInt(kqRow, "SUPP");
                                }
                            }
                        }
                    }
                }
            }

            // An order with no goods yet always gets door lines. Here kAltSupp is set to kSupp,
            // which overrides any value found by the external supplier check.
            if (kDataTableSub.Rows.Count == 0)
            {
                @kHandleType = 1;
                @kAltSupp = kSupp;
            }

            if (kDataTableSub.Rows.Count > 0)
            {
                // Clearing OFTI5 on every existing line makes each one a candidate for the delete
                // at the end; a line survives only if its OFTI5 is set again before then.
                QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET OFTI5=null WHERE ORDERNO=" + kOrderno.ToString());
            }

            // PRODUCTID must hold a value, because Convert.ToInt32 throws on DBNull. Together with
            // kWhat it selects the VAT code that goes into TAXCODE on every inserted line.
            int kProdId = Convert.ToInt32(kDataTable.Rows[0]["PRODUCTID"]);

            // Need to get required VAT code
            string @kVAT = GetVatCodeForSection(kBID, kToken, kUserID, kOrderno, kProdId, kWhat);

            // Both checks are needed because kPars may be null and may lack CODES.
            if (kPars != null) if (kPars.ContainsKey("CODES")) kvatCode = kPars["CODES"].ToString();


            XmlDocument kXmlDoc;
            XmlElement kRootNode;
            XmlNodeList kNodeDetailsNodes;


            string @kCustomerName = "";
            string @kTitle = "";
            string @kInit = "";
            string @kSurmame = "";
            string @kEmail = "";


            // ADDRESSES
            XmlNodeList kNodesAddresses;
            string @kAdd1 = "";
            string @kAdd2 = "";
            string @kAdd3 = "";
            string @kAdd4 = "";
            string @kAdd5 = "";

            // KTELS
            XmlNodeList kNodesTels;
            string @kHomeNo = "";
            string @kMobileNo = "";
            string @kWorkNo = "";


            Hashtable kHashTable;
            string @kStrSql;

            XmlNodeList kNodeUnits;
            string @kMan = "!NOTIN!";
            string @kCategory;
            string @kID;
            string @kDesc;


            string @kitemNoKeeper;


            string @kQty = "1";
            string @kLeft = "N";
            string @kRight = "N";
            string @kWidth = "";
            string @kDepth = "";
            string @kHeight = "";
            string @kType;
            int kNewWhat = kWhat;
            int lefter = 0;
            int righter = 0;
            // kChilds collects the current unit's door lines and kGoodsChilds its build-list
            // lines. Both are recreated for each unit and doubled when full, so the starting
            // lengths only set the first allocation.
            Hashtable[] kChilds = new Hashtable[33];
            int kChildCount = 0;
            Hashtable[] kGoodsChilds = new Hashtable[99];
            int kGoodsChildCount = 0;
            Hashtable kHashTable2;
            string source;
            string regex;
            string @kNotes;
            int ACount;
            XmlNodeList kAttachNodes;
            // kCheckHandles is never reset between units, so it totals handles over the whole room
            // and produces one HANDLE line at the end.
            int kCheckHandles = 0;
            Hashtable kAttachChild;

            // Make doc
            kXmlDoc = new XmlDocument();
            // With XmlResolver set to null, Load does not fetch external DTDs or entities that the
            // file refers to.
            kXmlDoc.XmlResolver = null;
            // Load xml file
            kXmlDoc.Load(kFileName);
            // Get root node
            kRootNode = kXmlDoc.DocumentElement;


            // Child elements are matched by name. When a name repeats, or when there are several
            // ClientDetails nodes, the last value found for each field wins.
            kNodeDetailsNodes = kRootNode.SelectNodes("/Room/ClientDetails");
            @kCustomerName = "";
            @kTitle = "";
            @kInit = "";
            @kSurmame = "";
            @kEmail = "";
            foreach (XmlNode kNodeDetailsNode in kNodeDetailsNodes)
            {
                foreach (XmlNode kNodeX in kNodeDetailsNode.ChildNodes)
                {
                    if (kNodeX.Name == "CustomerName")
                    {
                        // InnerXml returns the node's markup, so escaped characters stay escaped
                        // in every field read this way. CustomerName, Title and Initial get the
                        // &amp replacement; Surname and Email do not.
                        @kCustomerName = kNodeX.InnerXml; 
                        @kCustomerName = @kCustomerName.Replace("&amp", "&");
                    }

                    if (kNodeX.Name == "Title")
                    {
                        @kTitle = kNodeX.InnerXml; 
                        @kTitle = @kTitle.Replace("&amp", "&");
                    }
                    if (kNodeX.Name == "Initial")
                    { 
                        @kInit = kNodeX.InnerXml; 
                        @kInit = @kInit.Replace("&amp", "&");
                    }
                    if (kNodeX.Name == "Surname")
                    {
                        @kSurmame = kNodeX.InnerXml; 
                    }
                    if (kNodeX.Name == "Email")
                    {
                        @kEmail = kNodeX.InnerXml; 
                    }
                }
            }

            // Get addresses
            kNodesAddresses = kRootNode.SelectNodes("/Room/ClientDetails/Addresses/Address");
            @kAdd1 = "";
            @kAdd2 = "";
            @kAdd3 = "";
            @kAdd4 = "";
            @kAdd5 = "";
            // With several Address nodes, each AddressLine field keeps the value from the last
            // address that has it.
            foreach (XmlNode kNodeDetailsNode in kNodesAddresses)
            {
                foreach (XmlNode kNodeX in kNodeDetailsNode.ChildNodes)
                {
                    if (kNodeX.Name == "AddressLine1") { @kAdd1 = kNodeX.InnerXml; }
                    if (kNodeX.Name == "AddressLine2") { @kAdd2 = kNodeX.InnerXml; }
                    if (kNodeX.Name == "AddressLine3") { @kAdd3 = kNodeX.InnerXml; }
                    if (kNodeX.Name == "AddressLine4") { @kAdd4 = kNodeX.InnerXml; }
                    if (kNodeX.Name == "AddressLine5") { @kAdd5 = kNodeX.InnerXml; }
                }
            }


            // Get Tel
            kNodesTels = kRootNode.SelectNodes(@"/Room/ClientDetails/Contact/ContactNumber");
            @kHomeNo = "";
            @kMobileNo = "";
            @kWorkNo = "";
            foreach (XmlNode kNodeDetailsNode in kNodesTels)
            {
                // kType is reset for each ContactNumber, and PhoneTypeDesc must come before
                // PhoneNum inside it, or the number is not stored. Only the types Home, Work and
                // Mobile are recognised.
                @kType = "";
                foreach (XmlNode kNodeX in kNodeDetailsNode.ChildNodes)
                {
                    if (kNodeX.Name == "PhoneTypeDesc") { @kType = kNodeX.InnerXml; }
                    if (kNodeX.Name == "PhoneNum")
                    {
                        if (@kType == "Home") { @kHomeNo = kNodeX.InnerXml; }
                        if (@kType == "Work") { @kWorkNo = kNodeX.InnerXml; }
                        if (@kType == "Mobile") { @kMobileNo = kNodeX.InnerXml; }
                    }
                }
            }


            kHashTable = new Hashtable();
            // A non-empty Surname replaces CustomerName as CUSTREFERENCE. Title and initials are
            // written only when non-empty, so existing values stay otherwise. Address, phone and
            // email columns are always written, with empty text when the XML lacks them.
            kHashTable["CUSTREFERENCE"] = CutString(@kCustomerName, 33);
            if (@kSurmame != "") { kHashTable["CUSTREFERENCE"] = CutString(@kSurmame, 33); }
            if (@kTitle != "") { kHashTable["PTITLE"] = CutString(@kTitle, 24); }
            if (@kInit != "") { kHashTable["PINITIALS"] = CutString(@kInit, 24); }


            kHashTable["ADDRESS1"] = CutString(@kAdd1, 50);
            kHashTable["ADDRESS2"] = CutString(@kAdd2, 50);
            kHashTable["ADDRESS3"] = CutString(@kAdd3, 50);
            kHashTable["ADDRESS4"] = CutString(@kAdd4, 50);
            kHashTable["ADDRESS5"] = CutString(@kAdd5, 50);

            kHashTable["STEL"] = CutString(@kHomeNo, 50);
            kHashTable["SCONTACT"] = CutString(@kEmail, 50);
            kHashTable["SMOBILE"] = CutString(@kMobileNo, 50);

            // A single UPDATE keyed on ORDERNO writes all the collected customer fields.
            @kStrSql = GenerateUpdateByIDStr("ORDERS", "ORDERNO", kHashTable, kOrderno);
            QueryOpen(1, kBID, kToken, kUserID, @kStrSql);

            // Now get product information...
            kNodeUnits = kRootNode.SelectNodes(@"/Room/ProductInformation/Unit");
            // Each Unit becomes one parent line plus its children. All per-unit fields are reset
            // first so values from the previous unit do not carry over; kCheckHandles is the
            // exception and keeps accumulating.
            foreach (XmlNode Unit in kNodeUnits)
            {
                @kMan = "!NOTIN!";
                @kCategory = "";
                @kID = "";
                @kitemNoKeeper = "";
                @kDesc = "";
                @kQty = "1";
                @kLeft = "N";
                @kRight = "N";
                @kWidth = "";
                @kDepth = "";
                @kHeight = "";
                @kNotes = "";
                @kType = "";
                lefter = 0;
                righter = 0;

                // kNewWhat restarts at kWhat and is changed only by the item-type checks after the
                // child loop.
                kNewWhat = kWhat;

                kChilds = new Hashtable[33];
                kChildCount = 0;
                // NEW BUILDLIST
                kGoodsChilds = new Hashtable[99];
                kGoodsChildCount = 0;

                // Child elements are matched by name, and a repeated name keeps its last value.
                // Only the names tested below have any effect.
                foreach (XmlNode kNodeOrder in Unit.ChildNodes)
                {
                    if (kNodeOrder.Name == "ItemType")
                    {
                        @kType = kNodeOrder.InnerXml;
                    }

                    if (kNodeOrder.Name == "ItemNo")
                    {
                        // kID becomes POS and is later replaced with "1" when empty or zero.
                        // kitemNoKeeper keeps the raw ItemNo, which is used for the parent's SREF3
                        // and as the prefix of door SREF3 values.
                        @kID = kNodeOrder.InnerXml; // Articad Item no
                        @kitemNoKeeper = kNodeOrder.InnerXml;
                    }

                    if (kNodeOrder.Name == "ManufacturersCode")
                    {
                        @kMan = kNodeOrder.InnerXml;
                    }

                    if (kNodeOrder.Name == "Description")
                    {
                        @kDesc = kNodeOrder.InnerXml;
                    }

                    // SmartCategory is used only in NAME1, and only for the special kBID value
                    // further down.
                    if (kNodeOrder.Name == "SmartCategory")
                    {
                        @kCategory = kNodeOrder.InnerXml;
                    }

                    if (kNodeOrder.Name == "Qty")
                    {
                        @kQty = kNodeOrder.InnerXml;
                    }

                    if (kNodeOrder.Name == "UnitWidth")
                    {
                        @kWidth = kNodeOrder.InnerXml;
                    }

                    if (kNodeOrder.Name == "UnitDepth")
                    {
                        @kDepth = kNodeOrder.InnerXml;
                    }

                    if (kNodeOrder.Name == "UnitHeight")
                    {
                        @kHeight = kNodeOrder.InnerXml;
                    }

                    if (kNodeOrder.Name == "Notes")
                    {
                        @kNotes = kNodeOrder.InnerXml;
                    }


                    // DOORS
                    if (kNodeOrder.Name == "DoorList")
                    {
                        // Each Door child becomes one line in kChilds, indexed by kChildCount.
                        foreach (XmlNode kNodeX in kNodeOrder.ChildNodes)
                        {
                            if (kNodeX.Name == "Door")
                            {
                                // Example: the 34th door finds kChildCount 33 equal to Length 33,
                                // so the array grows to 66.
                                if (kChildCount >= kChilds.Length) Array.Resize(ref kChilds, kChilds.Length * 2);
                                kChilds[kChildCount] = new Hashtable();

                                string @kRequiredType = "";
                                int @kDoorHeight = 0;
                                int @kDoorWidth = 0;

                                foreach (XmlNode kNodeY in kNodeX.ChildNodes)
                                {
                                    if (kNodeY.Name == "Handing")
                                    {
                                        // lefter and righter belong to the unit, not to one door.
                                        // Once set they stay set for later doors in the same unit
                                        // and for the parent line, and when both are set Right
                                        // wins because it is applied second.
                                        if (kNodeY.InnerXml == "Right") righter = 1;
                                        if (kNodeY.InnerXml == "Left") lefter = 1;
                                    }

                                    if (kNodeY.Name == "Width")
                                    {
                                        // The text is parsed with the current culture and rounded
                                        // to a whole number, so 496.6 becomes 497. WIDTH keeps the
                                        // raw text for CODE and NAME.
                                        @kDoorWidth = (int)(Math.Round(Convert.ToDouble(kNodeY.InnerXml), 0));
                                        kChilds[kChildCount]["WIDTH"] = kNodeY.InnerXml;
                                    }

                                    if (kNodeY.Name == "Height")
                                    {
                                        @kDoorHeight = (int)(Math.Round(Convert.ToDouble(kNodeY.InnerXml), 0));
                                        kChilds[kChildCount]["HEIGHT"] = kNodeY.InnerXml;
                                    }

                                    if (kNodeY.Name == "Type")
                                    {
                                        @kRequiredType = kNodeY.InnerXml;
                                        kChilds[kChildCount]["NAME"] = kNodeY.InnerXml;
                                    }
                                }
                                // Each Door must carry Height, Width and Type, because all three
                                // are read back here without checks. Example: Height 720, Width
                                // 497 and Type Glass give CODE 720x497 and NAME "720x497 Glass".
                                kChilds[kChildCount]["CODE"] = kChilds[kChildCount]["HEIGHT"].ToString() + "x" + kChilds[kChildCount]["WIDTH"].ToString();
                                kChilds[kChildCount]["CODE1"] = kChilds[kChildCount]["CODE"];
                                kChilds[kChildCount]["NAME"] = kChilds[kChildCount]["HEIGHT"].ToString() + "x" + kChilds[kChildCount]["WIDTH"].ToString() + " " + kChilds[kChildCount]["NAME"].ToString();

                                // TRY TO SEE IF DOORS EXIST
                                int @kTol = 7;
                                // The size match allows kTol either way around the rounded sizes.
                                // A 720x497 door searches HEIGHT 713 to 727 and WIDTH 490 to 504.
                                @strSql = "SELECT * FROM PGOODS WHERE SUPP=" + @kLimit.ToString() + " and WIDTH>=" + (@kDoorWidth - @kTol).ToString() + " and WIDTH<=" + (@kDoorWidth + @kTol).ToString() + " and HEIGHT>=" + (@kDoorHeight - @kTol).ToString() + " and HEIGHT<=" + (@kDoorHeight + @kTol).ToString();
                                DataTable kDoorDataTable = QueryOpen(2, @kFTCol, kToken, kUserID, @strSql);
                                // The first matching row's NAME1 is used. Glass and Frame doors
                                // get a trailing g unless the name already ends in g, so "panel"
                                // becomes "panelg".
                                if (kDoorDataTable.Rows.Count > 0)
                                {
                                    kChilds[kChildCount]["NAME1"] = GetFieldAsString(kDoorDataTable.Rows[0], "NAME1");
                                    if (@kRequiredType == "Glass" || @kRequiredType == "Frame")
                                    {
                                        string kDoorName = GetFieldAsString(kDoorDataTable.Rows[0], "NAME1");
                                        // Don't add g if already ends in g
                                        if (kDoorName.Substring(kDoorName.Length - 1, 1) != "g") kChilds[kChildCount]["NAME1"] = kDoorName + "g";
                                    }
                                }
                                else
                                {
                                    // Without a match, the name is built from the rounded sizes,
                                    // for example "720x497 door", or "720x497 doorg" for Glass and
                                    // Frame.
                                    kChilds[kChildCount]["NAME1"] = @kDoorHeight.ToString() + "x" + @kDoorWidth.ToString() + " door";
                                    if (@kRequiredType == "Glass" || @kRequiredType == "Frame")
                                    {
                                        kChilds[kChildCount]["NAME1"] = @kDoorHeight.ToString() + "x" + @kDoorWidth.ToString() + " doorg";
                                    }
                                }


                                kChilds[kChildCount]["POS"] = @kID;
                                // A door's SREF3 is the unit's ItemNo plus a 1-based index. For
                                // example, the second door of item 5 gets 5.2. This value and
                                // NAME1 are what kCheckIfAlreadyThere receives when matching
                                // existing lines.
                                kChilds[kChildCount]["SREF3"] = @kitemNoKeeper + "." + (kChildCount + 1).ToString();

                                kChilds[kChildCount]["WHAT"] = 1;
                                kChilds[kChildCount]["ORDERNO"] = kOrderno;
                                kChilds[kChildCount]["ISCHILD"] = "Y";
                                kChilds[kChildCount]["SUPP"] = kSupp;
                                // Doors use kSupp unless kAltSupp is positive.
                                if (@kAltSupp > 0) kChilds[kChildCount]["SUPP"] = @kAltSupp;

                                kChilds[kChildCount]["COST"] = 0.0;
                                kChilds[kChildCount]["QUOTE"] = 0.0;
                                kChilds[kChildCount]["QTY"] = 1;
                                kChilds[kChildCount]["QTY1"] = 1;
                                kChilds[kChildCount]["TAXCODE"] = @kVAT;
                                kChilds[kChildCount]["VATP"] = 0.0;
                                kChilds[kChildCount]["DISCOUNT"] = 0.0;
                                // TYPEI 10 is the same door sub-type value used in the supplier
                                // checks at the top.
                                kChilds[kChildCount]["TYPEI"] = 10;
                                kChilds[kChildCount]["LEFT"] = "N";
                                kChilds[kChildCount]["RIGHT"] = "N";
                                kChilds[kChildCount]["FTPROP1"] = "Unhinged";
                                if (lefter == 1)
                                {
                                    kChilds[kChildCount]["FTPROP1"] = "Left";
                                    kChilds[kChildCount]["LEFT"] = "Y"; 
                                }
                                if (righter == 1)
                                {
                                    kChilds[kChildCount]["FTPROP1"] = "Right";
                                    kChilds[kChildCount]["RIGHT"] = "Y"; 
                                }

                                kChildCount++;
                            }
                        }
                    }

                    // Handles under Doors are always counted. Under Drawers and PanDrawers they
                    // count only when the unit's ManufacturersCode is HANDLE.
                    if (kNodeOrder.Name == "Doors")
                    {
                        foreach (XmlNode kNodeX in kNodeOrder.ChildNodes)
                        {
                            if (kNodeX.Name == "NumberOfHandles")
                            {
                                // Empty and "0" values are skipped. Any other text that is not an
                                // integer makes Convert.ToInt32 throw.
                                if (kNodeX.InnerXml != null && kNodeX.InnerXml != "0" && kNodeX.InnerXml != "")
                                {
                                    @kCheckHandles = @kCheckHandles + Convert.ToInt32(kNodeX.InnerXml);
                                }
                            }
                        }
                    }

                    // Drawers
                    if (kNodeOrder.Name == "Drawers")
                    {
                        foreach (XmlNode kNodeX in kNodeOrder.ChildNodes)
                        {
                            if (kNodeX.Name == "NumberOfHandles" || kNodeX.Name == "NumberOfDrawers")
                            {
                                // kMan is tested as it stands at this point in the child loop, so
                                // ManufacturersCode must come before Drawers in the Unit for this
                                // test to pass. Both NumberOfHandles and NumberOfDrawers are added
                                // to the total.
                                if (@kMan == "HANDLE")
                                {
                                    if (kNodeX.InnerXml != null && kNodeX.InnerXml != "0" && kNodeX.InnerXml != "")
                                    {
                                        @kCheckHandles = @kCheckHandles + Convert.ToInt32(kNodeX.InnerXml);
                                    }
                                }
                            }
                        }
                    }

                    // PanDrawers
                    if (kNodeOrder.Name == "PanDrawers")
                    {
                        foreach (XmlNode kNodeX in kNodeOrder.ChildNodes)
                        {
                            if (kNodeX.Name == "NumberOfHandles" || kNodeX.Name == "NumberOfDrawers")
                            {
                                // The same ordering rule applies here: ManufacturersCode must
                                // precede PanDrawers for its counts to be added.
                                if (@kMan == "HANDLE")
                                {
                                    if (kNodeX.InnerXml != null && kNodeX.InnerXml != "0" && kNodeX.InnerXml != "")
                                    {
                                        @kCheckHandles = @kCheckHandles + Convert.ToInt32(kNodeX.InnerXml);
                                    }
                                }
                            }
                        }
                    }

                    // NEW BUILDLIST
                    if (kNodeOrder.Name == "BuildList")
                    {
                        // Each SubUnit in the BuildList becomes one line in kGoodsChilds.
                        foreach (XmlNode kNodeX in kNodeOrder.ChildNodes)
                        {
                            if (kNodeX.Name == "SubUnit")
                            {
                                if (kGoodsChildCount >= kGoodsChilds.Length) Array.Resize(ref kGoodsChilds, kGoodsChilds.Length * 2);
                                kGoodsChilds[kGoodsChildCount] = new Hashtable();

                                string @kaType = "";
                                string @kaID = "";
                                string @kaNotes = "";
                                string @kaDesc = "";

                                foreach (XmlNode kNodeY in kNodeX.ChildNodes)
                                {
                                    if (kNodeY.Name == "ItemType")
                                    {
                                        @kaType = kNodeY.InnerXml;
                                    }

                                    if (kNodeY.Name == "ItemNo")
                                    {
                                        @kaID = kNodeY.InnerXml;
                                    }

                                    if (kNodeY.Name == "Description")
                                    {
                                        @kaDesc = kNodeY.InnerXml;

                                        kGoodsChilds[kGoodsChildCount]["NAME"] = kNodeY.InnerXml;
                                        kGoodsChilds[kGoodsChildCount]["NAME1"] = kNodeY.InnerXml.ToLower();
                                    }

                                    if (kNodeY.Name == "Notes")
                                    {
                                        @kaNotes = kNodeY.InnerXml;
                                        // Notes longer than 232 characters are cut to their first
                                        // 232.
                                        if (@kaNotes.Length > 232) @kaNotes = @kaNotes.Substring(0, 232);
                                        kGoodsChilds[kGoodsChildCount]["MANNOTES"] = @kaNotes;
                                    }
                                }

                                // Build-list lines always get the placeholder in CODE and CODE1,
                                // whatever kvatCode holds.
                                kGoodsChilds[kGoodsChildCount]["CODE"] = "!NOTIN!";
                                kGoodsChilds[kGoodsChildCount]["CODE1"] = "!NOTIN!";

                                kGoodsChilds[kGoodsChildCount]["POS"] = @kID;
                                // SREF3 is "A", then the sub-unit's ItemNo, then a 1-based index
                                // within this unit. For example, ItemNo 7 as the third sub-unit
                                // gives A7.3.
                                kGoodsChilds[kGoodsChildCount]["SREF3"] = "A" + @kaID + "." + (kGoodsChildCount + 1).ToString();

                                kGoodsChilds[kGoodsChildCount]["WHAT"] = 1;
                                kGoodsChilds[kGoodsChildCount]["ORDERNO"] = kOrderno;
                                // By default a sub-unit has WHAT 1, TYPEI 0 and ISCHILD Y, and no
                                // SUPP entry. Each override below sets its own WHAT, SUPP and
                                // TYPEI and changes ISCHILD to N.
                                kGoodsChilds[kGoodsChildCount]["TYPEI"] = 0;
                                kGoodsChilds[kGoodsChildCount]["ISCHILD"] = "Y";

                                // ItemType exactly equal to Appliance moves the line to WHAT 3
                                // with the SECTMAN3 supplier.
                                if (@kaType == "Appliance")
                                {
                                    kGoodsChilds[kGoodsChildCount]["WHAT"] = 3;
                                    kGoodsChilds[kGoodsChildCount]["SUPP"] = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN3");
                                    kGoodsChilds[kGoodsChildCount]["TYPEI"] = 2;
                                    kGoodsChilds[kGoodsChildCount]["ISCHILD"] = "N";
                                }

                                // An Appliance whose description contains Floating Sink, Bowl or
                                // Tap moves on to WHAT 2 with SECTMAN2. This check runs after the
                                // plain Appliance one, so it wins.
                                if (@kaType == "Appliance" && (@kaDesc.Contains("Floating Sink") || @kaDesc.Contains("Bowl") || @kaDesc.Contains("Tap")))
                                {
                                    kGoodsChilds[kGoodsChildCount]["WHAT"] = 2;
                                    kGoodsChilds[kGoodsChildCount]["SUPP"] = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN2");
                                    kGoodsChilds[kGoodsChildCount]["TYPEI"] = 1;
                                    kGoodsChilds[kGoodsChildCount]["ISCHILD"] = "N";
                                }

                                // A type containing light in any letter case becomes WHAT 4 with
                                // SECTMAN4. Because this check runs last, it overrides the
                                // appliance checks.
                                if (@kaType.ToLower().Contains("light"))
                                {
                                    kGoodsChilds[kGoodsChildCount]["WHAT"] = 4;
                                    kGoodsChilds[kGoodsChildCount]["SUPP"] = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN4");
                                    kGoodsChilds[kGoodsChildCount]["TYPEI"] = 3;
                                    kGoodsChilds[kGoodsChildCount]["ISCHILD"] = "N";
                                }

                                kGoodsChilds[kGoodsChildCount]["COST"] = 0.0;
                                kGoodsChilds[kGoodsChildCount]["QUOTE"] = 0.0;
                                kGoodsChilds[kGoodsChildCount]["QTY"] = 1;
                                kGoodsChilds[kGoodsChildCount]["QTY1"] = 1;
                                kGoodsChilds[kGoodsChildCount]["TAXCODE"] = @kVAT;
                                kGoodsChilds[kGoodsChildCount]["VATP"] = 0.0;
                                kGoodsChilds[kGoodsChildCount]["DISCOUNT"] = 0.0;
                                kGoodsChilds[kGoodsChildCount]["LEFT"] = "N";
                                kGoodsChilds[kGoodsChildCount]["RIGHT"] = "N";
                                kGoodsChilds[kGoodsChildCount]["FTPROP1"] = "Unhinged";


                                kGoodsChildCount++;
                            }
                        }
                    }
                }

                int itemCount;
                // Empty or "0" item numbers become "1". kpos takes the numeric value, so an ItemNo
                // that is not an integer makes Convert.ToInt32 throw. After the loop, kpos holds
                // the last unit's number, which the plinth and handle lines count on from.
                if (kID == "") kID = "1";
                if (kID == "0") kID = "1";


                kHashTable2 = new Hashtable();
                kHashTable2.Add("ISCHILD", "N");
                kHashTable2.Add("POS", kID);
                @kpos = Convert.ToInt32(kID);
                kHashTable2.Add("CODE", "!NOTIN!");
                kHashTable2.Add("CODE1", "!NOTIN!");
                // If the unit had no ManufacturersCode, kMan still holds the placeholder, so CODE
                // gets the placeholder here as well.
                if (kvatCode == "1")
                {
                    kHashTable2["CODE"] = @kMan;
                    kHashTable2["CODE1"] = @kMan;
                }

                source = "";
                // Example: width 600, description Base Unit, height 720 and depth 560 give "600
                // Base Unit, Height:720, Depth:560". Text longer than 213 characters is cut to
                // 212.
                source = @kWidth + " " + @kDesc + ", Height:" + @kHeight + ", Depth:" + @kDepth;
                if (source.Length > 213) source = source.Substring(0, 212);
                kHashTable2.Add("NAME", source);


                regex = "";

                // For this one kBID value, the lower-cased SmartCategory is placed between bars
                // after the description. Example: "600 base unit |base|, height:720, depth:560".
                if (kBID == "4764")
                {
                    // Category added to the name
                    regex = @kWidth + " " + @kDesc.ToLower() + " |" + @kCategory.ToLower() + "|, height:" + @kHeight + ", depth:" + @kDepth;
                }
                else
                {
                    regex = @kWidth + " " + @kDesc.ToLower() + ", height:" + @kHeight + ", depth:" + @kDepth;
                }

                // regex holds the lower-case NAME1 text, and it is also the match text passed to
                // kCheckIfAlreadyThere. Text longer than 113 characters is cut to 112.
                if (regex.Length > 113) regex = regex.Substring(0, 112);

                if (@kNotes != "")
                {
                    // MANNOTES is set only when Notes is non-empty, and the notes are cut to 232
                    // characters.
                    if (@kNotes.Length > 232) @kNotes = @kNotes.Substring(0, 232);
                    kHashTable2["MANNOTES"] = @kNotes;
                }

                kHashTable2.Add("NAME1", regex);
                kHashTable2.Add("SUPP", kSupp);
                kHashTable2.Add("QTY", 1);
                kHashTable2.Add("QTY1", 1);
                kHashTable2.Add("COST", 0.0);
                kHashTable2.Add("QUOTE", 0.0);
                kHashTable2.Add("ORDERNO", kOrderno);
                // WHAT starts as kWhat and SUPP as kSupp; the type checks below may override both.
                kHashTable2.Add("WHAT", kNewWhat);
                kHashTable2.Add("WIDTH", @kWidth);
                kHashTable2.Add("HEIGHT", @kHeight);
                kHashTable2.Add("DEPTH", @kDepth);
                kHashTable2.Add("TAXCODE", @kVAT);
                kHashTable2.Add("VATP", 0.0);
                kHashTable2.Add("DISCOUNT", 0.0);
                kHashTable2.Add("TYPEI", 0);
                kHashTable2.Add("LEFT", @kLeft);
                kHashTable2.Add("RIGHT", @kRight);
                kHashTable2.Add("FTPROP1", "Unhinged");
                if (lefter == 1)
                {
                    kHashTable2["FTPROP1"] = "Left";
                    kHashTable2["LEFT"] = "Y"; 
                }
                if (righter == 1)
                {
                    kHashTable2["FTPROP1"] = "Right";
                    kHashTable2["RIGHT"] = "Y"; 
                }
                // The checks run in order and later matches override earlier ones: Appliance gives
                // 3, Appliance with Floating Sink, Bowl or Tap in the NAME text gives 2, then
                // Light gives 4, Worktop 6 and Install 9, each with the same-numbered SECTMAN
                // supplier. Example: ItemType Appliance with description Double Bowl ends with
                // WHAT 2. All of these tests are case-sensitive.
                if (@kType.Contains("Appliance"))
                {
                    kNewWhat = 3;
                    kHashTable2["WHAT"] = 3;
                    kHashTable2["SUPP"] = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN3");
                }

                // Sink Mixer Wate Trap Waste Bowl
                if (@kType.Contains("Appliance") && (source.Contains("Floating Sink") || source.Contains("Bowl") || source.Contains("Tap")))
                {
                    kNewWhat = 2;
                    kHashTable2["WHAT"] = 2;
                    kHashTable2["SUPP"] = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN2");
                }

                if (@kType.Contains("Light"))
                {
                    kNewWhat = 4;
                    kHashTable2["WHAT"] = 4;
                    kHashTable2["SUPP"] = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN4");
                }

                if (@kType.Contains("Worktop"))
                {
                    kNewWhat = 6;
                    kHashTable2["WHAT"] = 6;
                    kHashTable2["SUPP"] = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN6");
                }

                if (@kType.Contains("Install"))
                {
                    kNewWhat = 9;
                    kHashTable2["WHAT"] = 9;
                    kHashTable2["SUPP"] = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN9");
                }
                // The parent's SREF3 is the raw ItemNo, which keeps it distinct from its doors'
                // ItemNo.n values and from the A-prefixed build-list references.
                kHashTable2["SREF3"] = @kitemNoKeeper;

                // The flag starts true, so for an order with no goods beforehand every line is
                // inserted unchecked. Otherwise the return value of kCheckIfAlreadyThere replaces
                // kHashTable2 and is what gets inserted, and a null result turns the flag false
                // and skips the insert.
                bool kiAlreadyThere = true;
                if (kDataTableSub.Rows.Count > 0)
                {
                    kHashTable2 = kCheckIfAlreadyThere(kBID, kToken, kUserID, kHashTable2, kDataTableSub, regex, @kitemNoKeeper, kNewWhat);

                    if (kHashTable2 == null) kiAlreadyThere = false;
                }

                if (kiAlreadyThere)
                {
                    @kStrSql = GenerateInsertStr("OGOODS", "ID", kHashTable2);
                    QueryOpen(1, kBID, kToken, kUserID, @kStrSql);
                }

                // Now add doors
                if (@kHandleType == 1)
                {
                    // Door lines are checked and inserted in reverse order, last door first.
                    // Build-list lines below are inserted in forward order.
                    for (itemCount = kChildCount - 1; itemCount >= 0; itemCount += -1)
                    {
                        bool itemScanIsOk = true;

                        if (kDataTableSub.Rows.Count > 0)
                        {
                            // Do a check here to see if we already have this limitation made
                            kChilds[itemCount] = kCheckIfAlreadyThere(kBID, kToken, kUserID, kChilds[itemCount], kDataTableSub, kChilds[itemCount]["NAME1"].ToString(), kChilds[itemCount]["SREF3"].ToString(), Convert.ToInt32(kChilds[itemCount]["WHAT"].ToString()));

                            // A null from the check leaves a null slot in kChilds. Nothing reads
                            // that slot again, because the arrays are rebuilt for the next unit.
                            if (kChilds[itemCount] == null) itemScanIsOk = false;
                        }

                        if (itemScanIsOk)
                        {
                            @kStrSql = GenerateInsertStr("OGOODS", "ID", kChilds[itemCount]);
                            QueryOpen(1, kBID, kToken, kUserID, @kStrSql);
                        }

                    }
                }

                // Build-list lines are inserted whatever kHandleType holds.
                for (itemCount = 0; itemCount < kGoodsChildCount; itemCount++)
                {
                    bool itemScanIsOk = true;
                    if (kDataTableSub.Rows.Count > 0)
                    {
                        // Do a check here to see if we already have this limitation made
                        kGoodsChilds[itemCount] = kCheckIfAlreadyThere(kBID, kToken, kUserID, kGoodsChilds[itemCount], kDataTableSub, kGoodsChilds[itemCount]["NAME1"].ToString(), kGoodsChilds[itemCount]["SREF3"].ToString(), Convert.ToInt32(kGoodsChilds[itemCount]["WHAT"].ToString()));

                        if (kGoodsChilds[itemCount] == null) itemScanIsOk = false;

                    }

                    if (itemScanIsOk)
                    {
                        @kStrSql = GenerateInsertStr("OGOODS", "ID", kGoodsChilds[itemCount]);
                        QueryOpen(1, kBID, kToken, kUserID, @kStrSql);
                    }

                }


            }

            // ATTACHMENTS
            // PELMETS WORKTOPS PLINTHS CORNICESS etc
            kAttachNodes = kRootNode.SelectNodes(@"/Room/Attachments");
            // ACount numbers worktop sections across all Attachments nodes, giving POS 1, 2 and so
            // on and SREF3 W1, W2 and so on, independent of kpos.
            ACount = 0;

            foreach (XmlNode x in kAttachNodes)
            {
                foreach (XmlNode y in x.ChildNodes)
                {
                    if (y.Name == "Worktop")
                    {
                        foreach (XmlNode z in y.ChildNodes)
                        {
                            if (z.Name == "WorktopSection")
                            {
                                string twidth = "";
                                string tdepth = "";

                                kAttachChild = new Hashtable();

                                // Width and Depth are kept as text, but Width must parse as a
                                // number because QTY is the width divided by 1000. For example,
                                // 3000 gives 3.
                                foreach (XmlNode zz in z.ChildNodes)
                                {
                                    if (zz.Name == "Width")
                                    {
                                        twidth = zz.InnerXml;
                                    }
                                    if (zz.Name == "Depth")
                                    {
                                        tdepth = zz.InnerXml;
                                    }
                                }

                                kAttachChild["CODE"] = @"WORKTOP";
                                kAttachChild["CODE1"] = @"WORKTOP";
                                kAttachChild["NAME"] = @"WORKTOP " + twidth.ToString() + "x" + tdepth.ToString();
                                kAttachChild["NAME1"] = twidth + "x" + tdepth + "worktop";
                                kAttachChild["POS"] = (ACount + 1).ToString();
                                kAttachChild["SREF3"] = "W" + (ACount + 1).ToString();

                                kAttachChild["WHAT"] = 6;
                                kAttachChild["ORDERNO"] = kOrderno;
                                kAttachChild["TYPEI"] = 5;
                                kAttachChild["ISCHILD"] = "N";
                                // Worktop sections take WHAT 6 and the SECTMAN6 supplier, the same
                                // section that units of type Worktop use.
                                kAttachChild["SUPP"] = GetFieldAsInt(kDataTable.Rows[0], "SECTMAN6");

                                kAttachChild["COST"] = 0.0;
                                kAttachChild["QUOTE"] = 0.0;
                                kAttachChild["WIDTH"] = twidth;
                                kAttachChild["DEPTH"] = tdepth;
                                kAttachChild["QTY"] = Convert.ToDouble(twidth) / 1000;
                                kAttachChild["QTY1"] = Convert.ToDouble(twidth) / 1000;
                                kAttachChild["TAXCODE"] = @kVAT;
                                kAttachChild["VATP"] = 0.0;
                                kAttachChild["DISCOUNT"] = 0.0;
                                kAttachChild["TYPEI"] = 0;
                                kAttachChild["LEFT"] = "N";
                                kAttachChild["RIGHT"] = "N";
                                kAttachChild["FTPROP1"] = "Unhinged";

                                ACount++;

                                bool atiAlreadyThere = true;

                                if (kDataTableSub.Rows.Count > 0)
                                {
                                    kAttachChild = kCheckIfAlreadyThere(kBID, kToken, kUserID, kAttachChild, kDataTableSub, kAttachChild["NAME1"].ToString(), kAttachChild["SREF3"].ToString(), Convert.ToInt32(kAttachChild["WHAT"].ToString()));

                                    if (kAttachChild == null) atiAlreadyThere = false;

                                }

                                if (atiAlreadyThere)
                                {
                                    @kStrSql = GenerateInsertStr("OGOODS", "ID", kAttachChild);
                                    QueryOpen(1, kBID, kToken, kUserID, @kStrSql);
                                }

                            }

                        }

                    }

                    // Each TotalLength under a Plinth, Cornice or Pelmet element becomes one line
                    // named after that element. For example, a Plinth with TotalLength 2400 gives
                    // CODE Plinth, NAME1 plinth and QTY 2.4.
                    if (y.Name == "Plinth" || y.Name == "Cornice" || y.Name == "Pelmet")
                    {
                        foreach (XmlNode z in y.ChildNodes)
                        {
                            if (z.Name == "TotalLength")
                            {
                                // kpos continues from the last unit's item number. For example, if
                                // the last ItemNo was 12, the first such line gets POS and SREF3
                                // 13.
                                @kpos++;
                                string tlength = z.InnerXml.ToLower();

                                kAttachChild = new Hashtable();

                                kAttachChild["CODE"] = y.Name;
                                kAttachChild["CODE1"] = y.Name;
                                kAttachChild["NAME"] = y.Name;
                                kAttachChild["NAME1"] = y.Name.ToLower();
                                kAttachChild["POS"] = @kpos;
                                kAttachChild["SREF3"] = @kpos.ToString();

                                kAttachChild["WHAT"] = 1;
                                kAttachChild["ORDERNO"] = kOrderno;
                                kAttachChild["TYPEI"] = 0;
                                kAttachChild["ISCHILD"] = "N";
                                // Unlike worktop lines, these lines use WHAT 1 and kSupp.
                                kAttachChild["SUPP"] = kSupp;

                                kAttachChild["COST"] = 0.0;
                                kAttachChild["QUOTE"] = 0.0;
                                kAttachChild["WIDTH"] = tlength;
                                kAttachChild["QTY"] = Convert.ToDouble(tlength) / 1000;
                                kAttachChild["QTY1"] = Convert.ToDouble(tlength) / 1000;
                                kAttachChild["TAXCODE"] = @kVAT;
                                kAttachChild["VATP"] = 0.0;
                                kAttachChild["DISCOUNT"] = 0.0;
                                kAttachChild["TYPEI"] = 0;
                                kAttachChild["LEFT"] = "N";
                                kAttachChild["RIGHT"] = "N";
                                kAttachChild["FTPROP1"] = "Unhinged";

                                bool atyAlreadyThere = true;

                                if (kDataTableSub.Rows.Count > 0)
                                {
                                    kAttachChild = kCheckIfAlreadyThere(kBID, kToken, kUserID, kAttachChild, kDataTableSub, kAttachChild["NAME1"].ToString(), kAttachChild["SREF3"].ToString(), Convert.ToInt32(kAttachChild["WHAT"].ToString()));

                                    if (kAttachChild == null) atyAlreadyThere = false;
                                }

                                if (atyAlreadyThere)
                                {
                                    @kStrSql = GenerateInsertStr("OGOODS", "ID", kAttachChild);
                                    QueryOpen(1, kBID, kToken, kUserID, @kStrSql);
                                }
                            }

                        }
                    }

                }
            }

            // add handles for articad
            if (@kCheckHandles > 0)
            {
                // One HANDLE line is added when any handles were counted. Its QTY is the room
                // total, so 14 door handles plus 6 drawers on HANDLE units give 20, and it takes
                // the next kpos after the plinth-type lines.
                @kpos++;

                kAttachChild = new Hashtable();

                kAttachChild["CODE"] = "HANDLE";
                kAttachChild["CODE1"] = "HANDLE";
                kAttachChild["NAME"] = "HANDLE";
                kAttachChild["NAME1"] = "HANDLE".ToLower();
                kAttachChild["POS"] = @kpos;
                kAttachChild["SREF3"] = @kpos.ToString();

                kAttachChild["WHAT"] = 1;
                kAttachChild["ORDERNO"] = kOrderno;
                kAttachChild["TYPEI"] = 0;
                kAttachChild["ISCHILD"] = "N";
                kAttachChild["SUPP"] = kSupp;

                kAttachChild["COST"] = 0.0;
                kAttachChild["QUOTE"] = 0.0;
                kAttachChild["QTY"] = @kCheckHandles;
                kAttachChild["QTY1"] = @kCheckHandles;
                kAttachChild["TAXCODE"] = @kVAT;
                kAttachChild["VATP"] = 0.0;
                kAttachChild["DISCOUNT"] = 0.0;
                kAttachChild["TYPEI"] = 0;
                kAttachChild["LEFT"] = "N";
                kAttachChild["RIGHT"] = "N";
                kAttachChild["FTPROP1"] = "Unhinged";

                bool achandleAlreadyThere = true;

                if (kDataTableSub.Rows.Count > 0)
                {
                    // The same duplicate check as every other line: a null return skips the
                    // insert.
                    kAttachChild = kCheckIfAlreadyThere(kBID, kToken, kUserID, kAttachChild, kDataTableSub, kAttachChild["NAME1"].ToString(), kAttachChild["SREF3"].ToString(), Convert.ToInt32(kAttachChild["WHAT"].ToString()));

                    if (kAttachChild == null) achandleAlreadyThere = false;

                }

                if (achandleAlreadyThere)
                {
                    @kStrSql = GenerateInsertStr("OGOODS", "ID", kAttachChild);
                    QueryOpen(1, kBID, kToken, kUserID, @kStrSql);
                }


            }


            // Remove junk records
            if (kDataTableSub.Rows.Count > 0)
            {
                // Runs only for orders that had goods at the start. Every row of the order still
                // holding a null OFTI5 and a non-null SREF3 is deleted, so rows without SREF3 are
                // always kept.
                QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " and OFTI5 is null and SREF3 is not null");
            }

            // Returns 0 on every path that reaches this point.
            return 0;
        }


    }

}
