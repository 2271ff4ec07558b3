/*
 * Imports a room-design XML export into an existing order, replacing its goods lines in the
 * ORDERS/OGOODS tables. FusionXmlTransfer first clears OFTI5 on the order's current lines, reads
 * the options in kPars, and resolves the VAT rate and the section supplier. It then copies
 * customer details into the order header and, with style-block handling on, rebuilds STYLEBLOCKS
 * from the most frequent StyleBlockID. Each /Room/Object becomes one OGOODS hashtable whose
 * section (WHAT) and supplier come from its report category or layer, and which is then inserted,
 * merged or skipped. Lines still lacking OFTI5 are deleted at the end, so that first reset must
 * run before the import. GetKPSXMLSB turns another export layout into the same kind of style-block
 * table.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml;

namespace Smart
{
    public partial class SmartFB
    {
        /// <summary>
        /// Returns 0 whenever it completes. The kSupp argument is replaced by the header's section
        /// supplier before it is first used. The order header must exist, because its first row is
        /// read without a count check.
        /// </summary>
        public int FusionXmlTransfer(string kBID, string kToken, int kUserID, string kFileName, int kSupp, int kOrderno, int kWhat, Hashtable kPars)
        {
            // Option flags are the strings "0" or "1" and are compared as text. Only the values
            // taken from kPars can switch them on.
            string kDoCodes = "0";
            string kDoPrices = "0";
            string kSetSLA = "0";
            bool kSubTypes = false;
            // A value of -1 means there is no sub-type supplier, and that turns off the door and
            // drawer size matching further down.
            int kSubTypeSupp = -1;
            int kSubTypeTO = 20;
            string kSubTypeBID = "7";
            double kCoefValue = 1;
            string kOperator = "*";

            // Both tables are loaded before anything is changed. kOGOODSTable keeps the lines that
            // existed before this run and later tells whether existing lines need to be checked.
            DataTable kSHDRTable = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM ORDERS WHERE ORDERNO=" + kOrderno);
            DataTable kOGOODSTable = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno);
            if (kOGOODSTable.Rows.Count > 0)
            {
                // Every existing line loses its OFTI5 mark here. The final delete removes lines
                // whose OFTI5 is still null, so this step decides which old lines can go.
                QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET OFTI5=null WHERE ORDERNO=" + kOrderno);
            }
            int kPRODUCTID = System.Convert.ToInt32(kSHDRTable.Rows[0]["PRODUCTID"]);
            string kVatCode = GetVatCodeForSection(kBID, kToken, kUserID, kOrderno, kPRODUCTID, kWhat);


            if (kPars != null)
            {
                // The options are read in order: PRICES turns style-block handling on, and a SOLA
                // key read after it overrides that. For example, PRICES=1 with SOLA=0 leaves
                // kSetSLA at "0".
                if (kPars.ContainsKey("CODES"))
                {
                    kDoCodes = kPars["CODES"].ToString();
                }
                if (kPars.ContainsKey("PRICES"))
                {
                    kDoPrices = kPars["PRICES"].ToString();
                    kSetSLA = "1";
                }
                if (kPars.ContainsKey("SOLA"))
                {
                    kSetSLA = kPars["SOLA"].ToString();
                }
            }

            if (kPars != null)
            {
                if (kPars.ContainsKey("COEF"))
                {
                    kCoefValue = System.Convert.ToDouble(kPars["COEF"].ToString());
                    if (kCoefValue == 0)
                        kCoefValue = 1;
                }
                if (kPars.ContainsKey("OPERATOR"))
                {
                    kOperator = kPars["OPERATOR"].ToString();
                }
            }

            double kVatRate = 0;
            // The VAT rate is loaded only when prices are imported, so without prices VATP stays
            // 0. A VAT_PERC of 20 is stored here as 0.2.
            if (kDoPrices == "1")
            {
                DataTable kVATTable = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VAT WHERE CODE='" + kVatCode + "'");
                if (kVATTable.Rows.Count > 0)
                {
                    kVatRate = GetFieldAsDouble(kVATTable.Rows[0], "VAT_PERC");
                    kVatRate /= 100;
                }
            }


            // The supplier column name is built from the section number, so kWhat 3 reads
            // SECTMAN3.
            kSupp = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN" + kWhat);

            DataTable kSuppTable = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + kSupp);
            if (kSuppTable.Rows.Count > 0)
            {
                Hashtable kChkSup = new Hashtable();
                // The returned hashtable carries BID and SID entries. When its BID differs, the
                // supplier is looked up again in that other business.
                kChkSup = CheckIfExternalSupplier(kBID, kToken, kUserID, kSupp, kSuppTable.Rows[0], null);
                if (kChkSup["BID"] != kBID)
                {
                    string kMyBid = kBID;
                    int kMySid = kSupp;
                    kMyBid = kChkSup["BID"].ToString();
                    kMySid = System.Convert.ToInt32(kChkSup["SID"].ToString());
                    kSuppTable = QueryOpen(2, kMyBid, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + kMySid);
                    if (kSuppTable.Rows.Count > 0)
                    {
                        // For suppliers with SUPPTYPEI 1, the sub-goods rows of TYPEI 10 are
                        // counted, with the query capped at 50 rows. Fewer than 20 rows enables
                        // sub-type matching, and the supplier is taken from the sub-type row whose
                        // ID is 10, if one is found.
                        if (GetFieldAsInt(kSuppTable.Rows[0], "SUPPTYPEI") == 1)
                        {
                            kSuppTable = QueryOpen(2, kMyBid, kToken, kUserID, "SELECT FIRST 50 PGOODS.*,SUBGOODS.CODE FROM PGOODS,SUBGOODS WHERE PGOODS.SUPP=" + kMySid + " and PGOODS.ID=SUBGOODS.ITEM and SUBGOODS.TYPEI=10");
                            if (kSuppTable.Rows.Count < 20)
                            {
                                kSubTypes = true;
                                DataTable tb = GetSubTypes(kBID, kToken, kUserID, kOrderno);
                                DataRow dr = Locate(tb, "ID", "10");
                                if (dr != null)
                                {
                                    kSubTypeSupp = GetFieldAsInt(dr, "SUPP");
                                }
                            }
                        }
                    }
                }
            }


            // An order with no lines yet always gets sub-type matching, with the section supplier
            // as the sub-type supplier.
            if (kOGOODSTable.Rows.Count == 0)
            {
                kSubTypes = true;
                kSubTypeSupp = kSupp;
            }

            // Only the first line is read here, to look for the encoding named in the XML
            // declaration.
            StreamReader kStr = new StreamReader(kFileName);
            string kLine = kStr.ReadLine();
            kStr.Close();


            // The file is copied line by line into a new file with ".xml" appended to its name,
            // and every later step reads that copy. StreamWriter writes UTF-8 by default, so the
            // first line's declaration is changed to match. Without that change, XmlDocument.Load
            // would reject a file whose declaration names UTF-16 but whose bytes are UTF-8.
            if (kLine.Contains("UTF-16"))
            {
                StreamReader kFromTemp = new StreamReader(kFileName);
                StreamWriter kTempStr = new StreamWriter(kFileName + ".xml");
                kFileName = kFileName + ".xml";
                int kLineCount = 0;

                while (kFromTemp.Peek() > -1)
                {
                    kLineCount++;
                    string kTmpLine = kFromTemp.ReadLine();
                    if (kLineCount == 1)
                    {
                        kTmpLine = kTmpLine.Replace("UTF-16", "UTF-8");
                    }
                    kTempStr.WriteLine(kTmpLine);
                }
                kFromTemp.Close();
                kTempStr.Close();
            }


            XmlDocument kXDoc = new XmlDocument();
            kXDoc.Load(kFileName);
            XmlElement kRootElement = kXDoc.DocumentElement;

            // kSBT holds the style-block rows that are filtered by BLOCKID further down.
            DataTable kSBT = GetFusionXMLSB(kBID, kToken, kUserID, kXDoc);
            DataTable kMFT = GetFusionXMLMANUF(kBID, kToken, kUserID, kXDoc);


            // Name and Phone take the last matching element. CustomerName and Address take only
            // the first, because their counters block any repeats.
            XmlNodeList kCusomerRootNodes = kRootElement.SelectNodes("/Room/Customer");
            string customerName = ""; string tel = ""; string mobile = ""; string email = "";
            string addressLine1 = "", addressLine2 = "", addressLine3 = "", addressLine4 = "", addressLine5 = "", addressLine6 = "";
            int kFoundAddress = 0;
            string Title = "", Intials = "", customerSurName = "";
            int foundCustomerName = 0;
            foreach (XmlNode xn in kCusomerRootNodes)
            {
                foreach (XmlNode xnn in xn.ChildNodes)
                {
                    if (xnn.Name == "Name")
                    {
                        customerName = xnn.InnerXml;
                        customerName = customerName.Replace("&amp", "&");
                    }

                    if (xnn.Name == "Phone")
                    {
                        string kType = "";
                        // The phone type must come before PhoneNum inside the same Phone element.
                        // A number that appears before any type, or under an unlisted type, is
                        // dropped. Email addresses also arrive as Phone entries, with the type
                        // Email1.
                        foreach (XmlNode ynn in xnn.ChildNodes)
                        {
                            if (ynn.Name == "PhoneTypeDesc") { kType = ynn.InnerXml; }
                            if (ynn.Name == "PhoneNum")
                            {
                                if (kType == "Home") { tel = ynn.InnerXml; }
                                if (kType == "Mobile") { mobile = ynn.InnerXml; }
                                if (kType == "Email1") { email = ynn.InnerXml; }
                            }
                        }
                    }

                    if (xnn.Name == "CustomerName" && foundCustomerName == 0)
                    {
                        foundCustomerName++;
                        foreach (XmlNode ynn in xnn.ChildNodes)
                        {
                            if (ynn.Name == "Title")
                            {
                                Title = ynn.InnerXml;
                                Title = Title.Replace("&amp", "&");
                            }
                            if (ynn.Name == "FirstName")
                            {
                                Intials = ynn.InnerXml;
                                Intials = Intials.Replace("&amp", "&");
                            }
                            if (ynn.Name == "Surname")
                            {
                                customerSurName = ynn.InnerXml;
                                customerSurName = customerSurName.Replace("&amp", "&");
                            }
                        }
                    }

                    if (xnn.Name == "Address" && kFoundAddress == 0)
                    {
                        kFoundAddress++;
                        foreach (XmlNode ynn in xnn.ChildNodes)
                        {
                            if (ynn.Name == "AddressLine1") { addressLine1 = ynn.InnerXml; }
                            if (ynn.Name == "AddressLine2") { addressLine2 = ynn.InnerXml; }
                            if (ynn.Name == "AddressLine3") { addressLine3 = ynn.InnerXml; }
                            if (ynn.Name == "AddressLine4") { addressLine4 = ynn.InnerXml; }
                            if (ynn.Name == "AddressLine5") { addressLine5 = ynn.InnerXml; }
                            if (ynn.Name == "AddressLine6") { addressLine6 = ynn.InnerXml; }
                        }
                    }
                    
                }
            }

            if (addressLine2 != "" && addressLine1 != "") addressLine2 = addressLine1 + ", " + addressLine2;
            else if (addressLine1 != "" && addressLine2 == "") addressLine2 = addressLine1;

            Hashtable kHSHDR = new Hashtable();
            // The surname, when present, replaces the Name element as the customer reference.
            // Title and initials are written only when they are non-empty, so existing header
            // values stay otherwise.
            kHSHDR["CUSTREFERENCE"] = CutString(customerName, 33);
            if (customerSurName != "") { kHSHDR["CUSTREFERENCE"] = CutString(customerSurName, 33); }
            if (Title != "") { kHSHDR["PTITLE"] = CutString(Title, 24); }
            if (Intials != "") { kHSHDR["PINITIALS"] = CutString(Intials, 24); }

            kHSHDR["ADDRESS1"] = CutString(addressLine2, 50);
            kHSHDR["ADDRESS2"] = CutString(addressLine3, 50);
            kHSHDR["ADDRESS3"] = CutString(addressLine4, 50);
            kHSHDR["ADDRESS4"] = CutString(addressLine5, 50);
            kHSHDR["ADDRESS5"] = CutString(addressLine6, 50);

            kHSHDR["STEL"] = CutString(tel, 50);
            kHSHDR["SMOBILE"] = CutString(mobile, 50);
            kHSHDR["SCONTACT"] = CutString(email, 50);


            // The update covers only the keys set in kHSHDR, for the row matching kOrderno.
            string kUpdateStrXMLSB = GenerateUpdateByIDStr("ORDERS", "ORDERNO", kHSHDR, kOrderno);
            QueryOpen(1, kBID, kToken, kUserID, kUpdateStrXMLSB);



            XmlNodeList kRootNodes = kRootElement.SelectNodes("/Room/Object");
            Hashtable StyleBlocks = new Hashtable();
            int kMaxStyleBlock = 0;
            string kMaxStyle = "";
            // Each non-empty StyleBlockID other than "0" is counted across all objects. The strict
            // "<" keeps the first key that reaches the highest count, in the hashtable's
            // enumeration order. For example, A:3 and B:5 selects B.
            if (kSetSLA == "1")
            {
                foreach (XmlNode kn in kRootNodes)
                {
		            string kStyleBlockID = kGetTagValue(kn,"","StyleBlockID","");
                    
		            if (kStyleBlockID != "" && kStyleBlockID != "0")
		            {
    	    	        if (!StyleBlocks.ContainsKey(kStyleBlockID))
	        	        {
		                    StyleBlocks[kStyleBlockID] = 1;
	    	    	    }
    	    	        else
        		        {
        		            StyleBlocks[kStyleBlockID] = System.Convert.ToInt32(StyleBlocks[kStyleBlockID]) + 1;
				        }
			        }
			    }
                foreach (string skey in StyleBlocks.Keys)
                {
		            int k = System.Convert.ToInt32(StyleBlocks[skey]);
		            if (kMaxStyleBlock < k){
                		kMaxStyleBlock = k;
				        kMaxStyle = skey;
				    }
                }

                if (kMaxStyle != "")
                {
                    // Style blocks are always stored under section 1 and the SECTMAN1 supplier,
                    // whatever kWhat is. The old rows for that order and supplier are deleted
                    // first, so a re-import replaces them instead of adding to them.
                    int kOriginalSupp = -1;
                    if (kSHDRTable.Rows.Count > 0)
                    {
                        kOriginalSupp = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN1");
                    }

                    DataRow[] fr1 = kSBT.Select("BLOCKID='" + kMaxStyle + "'");
                    QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno + " AND SWHAT=1 AND SUPP=" + kOriginalSupp);

                    // One STYLEBLOCKS row is written per kSBT row with the winning BLOCKID. The
                    // F1, F3, F4 and F5 columns map to the property and name fields, and BLOCKID
                    // is stored as 0.
                    foreach (DataRow drr in fr1)
                    {
                        Hashtable kHSTYLEBLOCKS = new Hashtable();
                        kHSTYLEBLOCKS["SSHORTNAME"] = GetFieldAsString(drr, "F4");
                        kHSTYLEBLOCKS["SWIDENAME"] = GetFieldAsString(drr, "F5");
                        kHSTYLEBLOCKS["SPROPERTYPOSID"] = -1;
                        kHSTYLEBLOCKS["SPROPERTYNAME"] = GetFieldAsString(drr, "F3");
                        kHSTYLEBLOCKS["SSHORTPROPERTYNAME"] = GetFieldAsString(drr, "F1");
                        kHSTYLEBLOCKS["ORDERNO"] = kOrderno;
                        kHSTYLEBLOCKS["SWHAT"] = 1;
                        kHSTYLEBLOCKS["SUPP"] = kOriginalSupp;
                        kHSTYLEBLOCKS["BLOCKID"] = 0;
                        string kInsertStyle = GenerateInsertStr("STYLEBLOCKS", "ID", kHSTYLEBLOCKS);
                        QueryOpen(1, kBID, kToken, kUserID, kInsertStyle);

                    }
                }
            }




            // Each object's values start empty here, so nothing carries over from the previous
            // object.
            foreach (XmlNode kNode in kRootNodes)
            {
                string kCode = "";
                string kUnit = "";
                string kDesc = "";
                string fdesc = "";
                string ShortName = "";
                string Annotation = "";
                string qDescription = "";
                string qHanding = "";
                string qWidth = "";
                string qHeight = "";
                string qDepth = "";
                string qQty = "";
                string qIsLeft = "N";
                string qIsRight = "N";
                string qVatRate = "";
                string qCarriageFlag = "";
                string qGraphicItem = "";
                string qLayerName = "";
                string qReportCat = "";
                double qTradePrice = 0;
                double qRetailPrice = 0;
                double qRetailVatPrice = 0;
                double qSurCharge = 0;
                string qParentUID = "";
                string qManfID = "";
                bool qIsCarriage = false;
                int kUseWHAT = kWhat;
                int ChildFlag = 0;
                foreach (XmlNode kn in kNode.ChildNodes)
                {
                    if (kn.Name == "GraphicItem")
                    {
                        qGraphicItem = kn.InnerXml;
                    }
                    if (kn.Name == "ReportCat")
                    {
                        qReportCat = kn.InnerXml;
                    }
                    if (kn.Name == "LayerName")
                    {
                        qLayerName = kn.InnerXml;
                    }
                    // The text before the first '.' becomes the position and marks the object as a
                    // child. "3.1" gives ShortName "3" and ChildFlag 1. A leading dot, as in ".5",
                    // is not treated as a child marker, because IndexOf must be greater than 0.
                    // fdesc keeps the position for the carriage check.
                    if (kn.Name == "Annotation")
                    {
                        ShortName = kn.InnerXml;
                        Annotation = kn.InnerXml;
                        int ChildC = ShortName.IndexOf(".");
                        if (ChildC > 0)
                        {
                            ChildFlag = 1;
                            ShortName = ShortName.Substring(0, ChildC);
                            if (ShortName == "") ShortName = "0";
                        }
                        fdesc = ShortName;
                    }


                    // With style blocks on, AnnotationIndex is read the same way. Whichever of
                    // Annotation and AnnotationIndex comes later among the child elements wins.
                    if (kSetSLA == "1")
                    {
                        if (kn.Name == "AnnotationIndex")
                        {
                            ShortName = kn.InnerXml;
                            Annotation = kn.InnerXml;
                            int ChildC = ShortName.IndexOf(".");
                            if (ChildC > 0)
                            {
                                ChildFlag = 1;
                                ShortName = ShortName.Substring(0, ChildC);
                                if (ShortName == "") ShortName = "0";
                            }
                            fdesc = ShortName;
                        }
                    }

                    if (kn.Name == "ParentUniqueID")
                    {
                        qParentUID = kn.InnerXml;
                    }
                    if (kn.Name == "OrderCode")        { kCode = kn.InnerXml; }
                    if (kn.Name == "UnitName")        { kUnit = kn.InnerXml; }
                    // Apostrophes in the description become spaces, and the cleaned text is used
                    // for both the name fields and the door and drawer test.
                    if (kn.Name == "Description")        { kDesc = kn.InnerXml; kDesc = kDesc.Replace("'", " "); qDescription = kDesc; }
                    if (kn.Name == "Handing")        { qHanding = kn.InnerXml; }
                    if (kn.Name == "Qty")        { qQty = kn.InnerXml; }
                    // Dimensions are normalised to a decimal point with '#' removed, so "600,5#"
                    // becomes "600.5". This lets the invariant-culture conversion in the door
                    // matching parse them.
                    if (kn.Name == "Width")        { qWidth = kn.InnerXml; qWidth = qWidth.Replace(",", "."); qWidth = qWidth.Replace("#", ""); }
                    if (kn.Name == "Depth")        { qDepth = kn.InnerXml; qDepth = qDepth.Replace(",", "."); qDepth = qDepth.Replace("#", ""); }
                    if (kn.Name == "Height")        { qHeight = kn.InnerXml; qHeight = qHeight.Replace(",", "."); qHeight = qHeight.Replace("#", ""); }
                    if (kn.Name == "VatRate")        { qVatRate = kn.InnerXml; }
                    if (kn.Name == "ManfID")        { qManfID = kn.InnerXml; }

                            // Prices arrive as whole numbers of hundredths, and unparsable text
                            // counts as 0. For business 6938 with style blocks on, the default
                            // coefficient divides by 7.1 and rounds to 2 places, so 71000 becomes
                            // 710 and then 100. Any other coefficient applies the chosen operator,
                            // so COEF 1.2 with "*" gives 852.
                            if (kDoPrices == "1")
                    {
                        if (kn.Name == "TradePrice")
                        {
                            string kInputValue = kn.InnerXml;
                            if(!double.TryParse(kInputValue, out qTradePrice)) {
                                qTradePrice = 0;
                            }
                            qTradePrice = qTradePrice / 100;
                    
                    if (kSetSLA == "1")
                    {
                        if (kBID == "6938")
                        {
                            if (kCoefValue == 1){qTradePrice = System.Math.Round(qTradePrice/7.1,2);}
                            else
                            {
                    			if (kOperator == "*")
                    			{
                    				qTradePrice = qTradePrice * kCoefValue;
                    			}
                    			if (kCoefValue != 0 && kOperator == "/")
                    			{
                    				qTradePrice = qTradePrice / kCoefValue;
                    			}
                            }
                        }
                    }		 
                        }
                        
                        // The surcharge is parsed and scaled the same way as the trade price. It
                        // is added to both prices once the object's elements have all been read.
                        if (kn.Name == "Surcharge")
                        {
                            string kInputValue = kn.InnerXml;
                            if(!double.TryParse(kInputValue, out qSurCharge)) {
                                qSurCharge = 0;
                            }
                            qSurCharge = qSurCharge / 100;
                    
                    if (kSetSLA == "1")
                    {
                        if (kBID == "6938")
                        {
                            if (kCoefValue == 1){qSurCharge = System.Math.Round(qSurCharge/7.1,2);}
                            else
                            {
                    			if (kOperator == "*")
                    			{
                    				qSurCharge = qSurCharge * kCoefValue;
                    			}
                    			if (kCoefValue != 0 && kOperator == "/")
                    			{
                    				qSurCharge = qSurCharge / kCoefValue;
                    			}
                            }
                        }
                    }		 
                        }
                        if (kn.Name == "RetailExVatPrice")
                        {
                            string kInputValue = kn.InnerXml;
                            if(!double.TryParse(kInputValue, out qRetailPrice)) {
                                qRetailPrice = 0;
                            }
                            qRetailPrice = qRetailPrice / 100;
                    
                    if (kSetSLA == "1")
                    {
                        if (kBID == "6938")
                        {
                            if (kCoefValue == 1){qRetailPrice = System.Math.Round(qRetailPrice/7.1,2);}
                            else
                            {
                    			if (kOperator == "*")
                    			{
                    				qRetailPrice = qRetailPrice * kCoefValue;
                    			}
                    			if (kCoefValue != 0 && kOperator == "/")
                    			{
                    				qRetailPrice = qRetailPrice / kCoefValue;
                    			}
                            }
                        }
                    }		 
                        }
                        // The element's own value is parsed and then replaced by the net retail
                        // price times the VAT rate. This relies on RetailExVatPrice appearing
                        // earlier in the same object.
                        if (kn.Name == "RetailVatPrice")
                        {
                            string kInputValue = kn.InnerXml;
                            if(!double.TryParse(kInputValue, out qRetailVatPrice)) {
                                qRetailVatPrice = 0;
                            }
                            qRetailVatPrice = qRetailPrice * kVatRate;
                            qRetailVatPrice = System.Math.Round(qRetailVatPrice,4);
                        }
                    }
                    
                    
                }

                // A surcharge raises both cost and retail, and VAT is worked out again from the
                // new retail. For example, retail 100 with surcharge 10 at rate 0.2 gives 110 and
                // 22.
                if (kDoPrices == "1")
                {
                    if (qSurCharge != 0)
                    {
                        qTradePrice = qTradePrice + qSurCharge;
                        qRetailPrice = qRetailPrice + qSurCharge;
                        qRetailVatPrice = qRetailPrice * kVatRate;
                        qRetailVatPrice = System.Math.Round(qRetailVatPrice, 4);
                    }
                }

                // With codes on, an object without an OrderCode falls back to its UnitName.
                if (kDoCodes == "1")
                {
                    if (kCode == "")
                    {
                        if (kUnit != null && kUnit != "")
                        {
                            kCode = kUnit;
                        }
                    }
                }

                // The position of a child object comes from its parent. All objects are scanned
                // again for a UniqueID match, and the first one with a usable annotation supplies
                // its full annotation text as the position.
                if (qParentUID != "" && qParentUID != "-1" && qParentUID != "0")
                {
                    string ParentAKS = "";
                    XmlNodeList kRootNodes2 = kRootElement.SelectNodes("/Room/Object");
                    foreach (XmlNode kn in kRootNodes2)
                    {
                        string UID = "";
                        string Annotation1 = "";
                        foreach (XmlNode kn2 in kn.ChildNodes)
                        {
                            if (kn2.Name == "UniqueID") { UID = kn2.InnerXml; }
                            if (kn2.Name == "Annotation") { Annotation1 = kn2.InnerXml; }
                            if (kSetSLA == "1")
                            {
                                if (kn2.Name == "AnnotationIndex") { Annotation1 = kn2.InnerXml; }
                            }
                        }
                        if (ParentAKS == "" && UID == qParentUID)
                        {
                            if (Annotation1 != "" && Annotation1 != "0")
                            {
                                ParentAKS = Annotation1;
                            }
                        }
                    }
                    if (ParentAKS != "")
                    {
                        ShortName = ParentAKS;
                        ChildFlag = 1;
                    }
                }


                kUseWHAT = kWhat;

                Hashtable kOTIMES = new Hashtable();
                kOTIMES.Add("ISCHILD","N");
                // An empty or "0" position is stored as "1".
                if (ShortName == "") ShortName = "1";
                if (ShortName == "0") ShortName = "1";
                if (ChildFlag != 0)
                {
                    kOTIMES["ISCHILD"] = "Y";
                }

                // A missing quantity counts as 1. A decimal comma becomes a point, to match the
                // dimension fields.
                if (qQty == "")
                {
                    qQty = "1";
                }

                qQty = qQty.Replace(",", ".");


                kOTIMES.Add("POS", ShortName);
                // The "!NOTIN!" marker fills both code fields unless codes are switched on.
                kOTIMES.Add("CODE", "!NOTIN!");
                kOTIMES.Add("CODE1", "!NOTIN!");
                if (kDoCodes == "1")
                {
                    // A code longer than 25 characters is cut to its first 24. Spaces are removed
                    // and the code is uppercased. Two supplier cases differ: supplier 810 in
                    // business 6766 uses the unit name, and suppliers 1176 to 1178 get a '*'
                    // prefix. Neither of these is uppercased.
                    if (kCode.Length > 25)
                    {
                        kCode = kCode.Substring(0, 24);
                    }
                    kOTIMES["CODE"] = kCode.Replace(" ", "").Trim().ToUpper();
                    kOTIMES["CODE1"] = kCode.Replace(" ", "").Trim().ToUpper();
                    if (kSupp == 810 && kBID == "6766")
                    {
                        kOTIMES["CODE"] = kUnit.Replace(" ", "").Trim();
                        kOTIMES["CODE1"] = kUnit.Replace(" ", "").Trim();
                    }
                    if (kSupp == 1176 || kSupp == 1177 || kSupp == 1178)
                    {
                        kOTIMES["CODE"] = "*" + kCode.Replace(" ", "").Trim();
                        kOTIMES["CODE1"] = "*" + kCode.Replace(" ", "").Trim();
                    }
                }

                string kShortName = "";
                // NAME combines width, description, height and depth. Text longer than 213
                // characters is cut to 212. With style blocks on, NAME is the description alone,
                // under the same limit.
                kShortName = qWidth + " " + kDesc + ", Height:" + qHeight + ", Depth:" + qDepth;
                if (kShortName.Length > 213) kShortName = kShortName.Substring(0, 212);
                kOTIMES.Add("NAME", kShortName);
		if (kSetSLA == "1")
        	{
			if (qDescription.Length > 213) qDescription = qDescription.Substring(0, 212);
            		kOTIMES["NAME"] = qDescription;
		}

                string kShortName1 = "";
                // NAME1 is a lowercase version capped at 112 characters. It is also the text
                // passed to kCheckIfAlreadyThere to match existing lines.
                kShortName1 = qWidth + " " + kDesc.ToLower() + ", height:" + qHeight + ", depth:" + qDepth;
                if (kShortName1.Length > 113) kShortName1 = kShortName1.Substring(0, 112);
                kShortName1 = kShortName1.Replace("'", " ");
                kOTIMES.Add("NAME1", kShortName1);
                kOTIMES.Add("SUPP", kSupp);
                kOTIMES.Add("QTY", qQty);
                kOTIMES.Add("QTY1", qQty);
                kOTIMES.Add("COST", qTradePrice);
                kOTIMES.Add("QUOTE", qRetailPrice);
                kOTIMES.Add("ORDERNO", kOrderno);
                kOTIMES.Add("WHAT", kUseWHAT);
                kOTIMES.Add("WIDTH", qWidth);
                kOTIMES.Add("HEIGHT", qHeight);
                kOTIMES.Add("DEPTH", qDepth);
                kOTIMES.Add("TAXCODE", kVatCode);
                // An object whose VatRate is "0" gets tax code T0 instead of the section's code.
                if (qVatRate == "0")
                {
                    kOTIMES["TAXCODE"] = "T0";
                }
                kOTIMES.Add("VATP", qRetailVatPrice);
                kOTIMES.Add("DISCOUNT", 0.0);
                kOTIMES.Add("TYPEI", 0);
                kOTIMES.Add("LEFT", qIsLeft);
                kOTIMES.Add("RIGHT", qIsRight);
                kOTIMES.Add("FTPROP1", "Unhinged");

                // Handing "1" marks the object left, "2" marks it right, and any other value
                // leaves it Unhinged.
                if (qHanding == "1")
                {
                    kOTIMES["FTPROP1"] = "Left";
                    kOTIMES["LEFT"] = "Y";
                }
                if (qHanding == "2")
                {
                    kOTIMES["FTPROP1"] = "Right";
                    kOTIMES["RIGHT"] = "Y";
                }

                // Report categories move an object to another section and that section's supplier
                // column. The checks run in sequence, so the carriage, worktop and install checks
                // below override these. Categories 4, 8 and 17 end up in section 1, because WHAT
                // is set to 5 and then straight back to 1.
                if (qReportCat.ToString() == "6" || qReportCat.ToString() == "18")
                {
                    kUseWHAT = 2;
                    kOTIMES["WHAT"] = 2;
                    kOTIMES["SUPP"] = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN2");
                }
                if (qReportCat.ToString() == "7" || qReportCat.ToString() == "21")
                {
                    kUseWHAT = 3;
                    kOTIMES["WHAT"] = 3;
                    kOTIMES["SUPP"] = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN3");
                }



                if (qReportCat.ToString() == "24")
                {
                    kUseWHAT = 4;
                    kOTIMES["WHAT"] = 4;
                    kOTIMES["SUPP"] = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN4");
                }

                if (qReportCat.ToString() == "4" || qReportCat.ToString() == "8" || qReportCat.ToString() == "17")
                {
                    kUseWHAT = 5;
                    kOTIMES["WHAT"] = 5;

                    kUseWHAT = 1;
                    kOTIMES["WHAT"] = 1;
                    kOTIMES["SUPP"] = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN1");
                }

                // A category "1" object counts as carriage when it is a top-level item with no
                // position, or a child with zero trade price. It is then moved to section 5.
                if (kSetSLA == "1")
                {

                    bool DoCarriageChecks = false;
                    bool DoCarriageChecks1 = false;
                    if ((fdesc == "" || fdesc.ToString() == "0") && ChildFlag == 0)
                    {
                        DoCarriageChecks = true;
                    }

                    if (ChildFlag != 0)
                    {
                        if (qTradePrice == 0)
                        {
                            DoCarriageChecks1 = true;
                        }
                    }

                    if ((qReportCat.ToString() == "1") && (DoCarriageChecks || DoCarriageChecks1))
                    {
                        kUseWHAT = 5;
                        kOTIMES["WHAT"] = 5;
                        kOTIMES["SUPP"] = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN5");
                        qIsCarriage = true;
                    }
                }


                // Business 7715 needs both GraphicItem "1" and a Worktop layer before the layer
                // rule applies. Other businesses accept the layer name alone. Categories 5 and 22
                // always go to section 6.
                if (kBID != "7715")
                {
                    if (qLayerName.Contains("Worktop") || qReportCat.ToString() == "5" || qReportCat.ToString() == "22")
                    {
                        kUseWHAT = 6;
                        kOTIMES["WHAT"] = 6;
                        kOTIMES["SUPP"] = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN6");
                    }
                }
                else
                {
                    if (qReportCat.ToString() == "5" || qReportCat.ToString() == "22" || (qGraphicItem == "1" && qLayerName.Contains("Worktop")))
                    {
                        kUseWHAT = 6;
                        kOTIMES["WHAT"] = 6;
                        kOTIMES["SUPP"] = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN6");
                    }

                }
                // Install layers and categories 11 to 13 are checked last, so they override every
                // earlier section choice.
                if (qLayerName.Contains("Install") || qReportCat.ToString() == "11" || qReportCat.ToString() == "12" || qReportCat.ToString() == "13")
                {
                    kUseWHAT = 9;
                    kOTIMES["WHAT"] = 9;
                    kOTIMES["SUPP"] = GetFieldAsInt(kSHDRTable.Rows[0], "SECTMAN9");
                }


                // Child doors and drawers in section 1 are matched by size when a sub-type
                // supplier is known. Width and height are rounded to whole numbers, and a match
                // must fall within 5 either way, so 596.4 searches widths 591 to 601. A match
                // takes its NAME1. Glass or Frame items get a trailing "g" unless the name already
                // ends with one. Without a match, a "HxW door" name is built. Both paths set the
                // sub-type supplier and TYPEI 10.
                if (kSubTypeSupp != -1 && (kOTIMES["ISCHILD"] == "Y") && kUseWHAT == 1 && (kDesc.ToLower().Contains("door") || kDesc.ToLower().Contains("drawer") || qReportCat == "20") && qWidth != "" && qHeight != "")
                {
                    int kWidth = System.Convert.ToInt32(System.Convert.ToDouble(qWidth, System.Globalization.CultureInfo.InvariantCulture));
                    int kHeight = System.Convert.ToInt32(System.Convert.ToDouble(qHeight, System.Globalization.CultureInfo.InvariantCulture));
                    string kPgoodSQL = "SELECT * FROM PGOODS WHERE SUPP=" + kSubTypeTO + " and WIDTH>=" + (kWidth - 5) + " and WIDTH<=" + (kWidth + 5) + " and HEIGHT>=" + (kHeight - 5) + " and HEIGHT<=" + (kHeight + 5);

                    DataTable kPgoodTable = QueryOpen(2, kSubTypeBID, kToken, kUserID, kPgoodSQL);
                    if (kPgoodTable.Rows.Count > 0)
                    {
                        kOTIMES["NAME1"] = GetFieldAsString(kPgoodTable.Rows[0], "NAME1");
                        if (kDesc.Contains("Glass") || kDesc.Contains("Frame"))
                        {
                            string kTmp = GetFieldAsString(kPgoodTable.Rows[0], "NAME1");
                            if (kTmp.Substring(kTmp.Length - 1, 1) != "g")
                                kOTIMES["NAME1"] = kTmp + "g";
                        }
                        kOTIMES["SUPP"] = kSubTypeSupp;
                        kOTIMES["TYPEI"] = 10;
                    }
                    else
                    {
                        kOTIMES["NAME1"] = qHeight + "x" + qWidth + " door";
                        if (kDesc.Contains("Glass") || kDesc.Contains("Frame"))
                        {
                            kOTIMES["NAME1"] = qHeight + "x" + qWidth + " doorg";
                        }
                        kOTIMES["SUPP"] = kSubTypeSupp;
                        kOTIMES["TYPEI"] = 10;
                    }
                }
                // SREF3 holds the object's annotation. The final delete only removes lines where
                // SREF3 is not null.
                kOTIMES.Add("SREF3", Annotation);

                // When the order already had lines, kCheckIfAlreadyThere returns either the
                // hashtable to insert or null. Null means the object is not inserted.
                bool DoInsert = true;
                if (kOGOODSTable.Rows.Count > 0)
                {
                    kOTIMES = kCheckIfAlreadyThere(kBID, kToken, kUserID, kOTIMES, kOGOODSTable, kShortName1, Annotation, kUseWHAT);
                    if (kOTIMES == null) DoInsert = false;
                }
                if (DoInsert == true)
                {
                    string kOgoodsInsertStr = GenerateInsertStr("OGOODS", "ID", kOTIMES);

                    // By default, graphic items and objects without a code are not inserted.
                    // Business 4186 skips ManfID "6" instead of graphic items. For business 7715,
                    // objects on the "Worktops" layer need only a code.
                    bool DoPerformInsert = qGraphicItem != "1"  && kCode.Trim() != "" ;          

                    if (kBID == "4186")
                    {
                        DoPerformInsert = qManfID != "6"  && kCode.Trim() != "" ;          
                    }

                    if (kBID == "7715")
                    {
                        if(qLayerName == "Worktops")
                        {
	                        DoPerformInsert = kCode.Trim() != "";          
                        }
                    }


                    if (DoPerformInsert)
                    {
                        // Carriage lines are merged. If section 5 already has a line with the same
                        // code, name and cost, its quantity is raised instead of adding a row, so
                        // 1 plus 2 gives 3. The incoming quantity is parsed with the current
                        // culture.
                        if (kSetSLA == "1" && qIsCarriage)
                        {
                            DataTable kTestSuccessful = QueryOpen(1, kBID, kToken, kUserID, "SELECT ID,QTY,CODE,COST,QUOTE FROM OGOODS WHERE ORDERNO=" + kOrderno + " AND WHAT=5 AND CODE='" + kCode.Replace("'", "''") + "' AND NAME='" + kOTIMES["NAME"].ToString().Replace("'", "''") + "' AND COST=" + qTradePrice.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            if (kTestSuccessful.Rows.Count == 0)
                            {
                                QueryOpen(1, kBID, kToken, kUserID, kOgoodsInsertStr);
                            }
                            else
                            {
                                double kFoundQty = GetFieldAsDouble(kTestSuccessful.Rows[0],"QTY");
                                kFoundQty = kFoundQty + System.Convert.ToDouble(qQty);
                                QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET QTY=" + kFoundQty.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",QTY1=" + kFoundQty.ToString(System.Globalization.CultureInfo.InvariantCulture) + " WHERE ID=" + GetFieldAsInt(kTestSuccessful.Rows[0],"ID").ToString());
                            }
                        }
                        else
                        {
                            QueryOpen(1, kBID, kToken, kUserID, kOgoodsInsertStr);
                        }
                    }
                }
            }





            // Do accessory positioning to panel / filler lines
            if (kSetSLA == "1")
            {
                // After every object is imported, each Panel or Filler line moves to section 1 at
                // one past the highest section-1 position. A maximum of 12 puts all of them at
                // position 13.
                int kCurMaxPos = 0;
                DataTable kRetMax = QueryOpen(1, kBID, kToken, kUserID, "SELECT MAX(COALESCE(POS,0)) as MP FROM OGOODS WHERE ORDERNO=" + kOrderno +" AND WHAT=1");
                if (kRetMax.Rows.Count > 0)
                {
                    kCurMaxPos = GetFieldAsInt(kRetMax.Rows[0], "MP");
                }
                kCurMaxPos++;

                DataTable kToAdjustPanels = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno + " AND (NAME containing 'Panel' or NAME containing 'Filler')");

                foreach (DataRow kDR in kToAdjustPanels.Rows)
                {
                    QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET WHAT=1,POS=" + kCurMaxPos + " WHERE ID=" + GetFieldAsString(kDR, "ID"));                       
                }
            }

            // The cleanup runs only when the order had lines before the import. It removes those
            // still without an OFTI5 mark that have SREF3 set.
            if (kOGOODSTable.Rows.Count > 0)
            {
                QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM OGOODS WHERE ORDERNO=" + kOrderno + " and OFTI5 is null and SREF3 is not null");
            }

            return 0;
        }





        /// <summary>
        /// Builds a style-block table from each differing-variant node of a different export
        /// layout, using the same column names that FusionXmlTransfer filters. ID, BLOCKID and
        /// MANUFID are set to 0, and F2, F6 and F7 are left unset. F4 is the first space-separated
        /// word of the variant's value, and F5 is the whole value, so "WH White gloss" gives "WH"
        /// and "WH White gloss".
        /// </summary>
        private DataTable GetKPSXMLSB(string kBID, string kToken, int kUserID, XmlDocument kDoc)
        {
            XmlElement kRootElement = kDoc.DocumentElement;
            XmlNodeList kRootNodes = kRootElement.SelectNodes("/MainExportObject/design/order/manufacturers/manufacturer/catalogues/catalogue/differing-variants/differing-variant");
            DataTable kGT = new DataTable();
            kGT = new DataTable();
            kGT.Columns.Add(NewField("ID", "System.Int32"));
            kGT.Columns.Add(NewField("BLOCKID", "System.String"));
            kGT.Columns.Add(NewField("MANUFID", "System.String"));
            kGT.Columns.Add(NewField("F1", "System.String"));
            kGT.Columns.Add(NewField("F2", "System.String"));
            kGT.Columns.Add(NewField("F3", "System.String"));
            kGT.Columns.Add(NewField("F4", "System.String"));
            kGT.Columns.Add(NewField("F5", "System.String"));
            kGT.Columns.Add(NewField("F6", "System.String"));
            kGT.Columns.Add(NewField("F7", "System.String"));

            foreach (XmlNode kNode in kRootNodes)
            {
                string kBlockID = kGetTagValue(kNode, "", "BlockID", "");
                string kLocalManfID = kGetTagValue(kNode, "", "LocalManfID", "");
                DataRow kN = kGT.NewRow();
                kN["ID"] = 0;
                kN["BLOCKID"] = 0;
                kN["MANUFID"] = 0;
                kN["F1"] = kGetTagValue(kNode, "", "edidata-code", "").Trim();
                kN["F3"] = kGetTagValue(kNode, "", "name", "").Trim();
                string kShortCode = kGetTagValue(kNode, "", "value", "").Trim();
                string[] kShortCodeArr = kShortCode.Split(' ');
                if (kShortCodeArr.Length > 0)
                {
                    kN["F4"] = kShortCodeArr[0].Trim();
                }
                else
                {
                    kN["F4"] = kGetTagValue(kNode, "", "id", "").Trim();
                }
                kN["F5"] = kGetTagValue(kNode, "", "value", "").Trim();

                kGT.Rows.Add(kN);
            }
            return kGT;
        }


    }
}
