/*
 * Imports a design export XML file into an existing order. It writes customer details to ORDERS,
 * style block rows to STYLEBLOCKS and one OGOODS line per exported item. KPSXmlTransfer first
 * reads the order, its current lines and the options in kPars. If needed it rewrites the file so
 * the declaration no longer says utf-16, and then loads it. Each item is routed to a section and
 * supplier, optionally compared against the lines already on the order, and inserted. Existing
 * lines get OFTI5 nulled at the start, and the final delete depends on that column, so the two
 * steps belong together.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Collections;
using System.Linq;
using System.Globalization;

namespace Smart {
    public partial class SmartFB {
    //
    private DataTable GetKPSXMLMANUF(string kBID, string kToken, int kUserID, XmlDocument kDoc)
    {
      // Builds one row per catalogue under the order's manufacturers: F1 is the name, F2 the
      // unique-id and F3 the branch-id, all trimmed. ID is always 0 and F4 stays empty. The caller
      // reads only F1 of the first row.
      XmlElement ROOT = kDoc.DocumentElement;
      XmlNodeList XMLORDPS = ROOT.SelectNodes("/MainExportObject/design/order/manufacturers/manufacturer/catalogues/catalogue");
      DataTable XMLOPS = new DataTable();
      XMLOPS = new DataTable();
      XMLOPS.Columns.Add(NewField("ID", "System.Int32"));
      XMLOPS.Columns.Add(NewField("F1", "System.String"));
      XMLOPS.Columns.Add(NewField("F2", "System.String"));
      XMLOPS.Columns.Add(NewField("F3", "System.String"));
      XMLOPS.Columns.Add(NewField("F4", "System.String"));

      foreach (XmlNode xa in XMLORDPS)
      {
        DataRow NR = XMLOPS.NewRow();
        NR["ID"] = 0;
        NR["F1"] = kGetTagValue(xa, "", "name", "").Trim();//NAME
        NR["F2"] = kGetTagValue(xa, "", "unique-id", "").Trim();//UNIQUE-ID
        NR["F3"] = kGetTagValue(xa, "", "branch-id", "").Trim();//BRANCH-ID BranchId
        XMLOPS.Rows.Add(NR);
      }
      return XMLOPS;
    }
    /// <summary>
    /// The incoming kSupp value is replaced by the order's SECTMAN column for section kWhat before
    /// it is used anywhere. Every path that finishes returns 0.
    /// </summary>
    public int KPSXmlTransfer(string kBID, string kToken, int kUserID, string kFileName, int kSupp, int kOrderno, int kWhat, System.Collections.Hashtable kPars)
    {
      string kCode = "0";
      string kPrice = "0";
      string kSoLa = "0";
      int kMakeItems = 0;
      int kMakeItemsSup = -1;
      int kSplitSize = 20;
      string kBID1 = "7";
      double kExchRate = 1;
      string kExchOp = "*";
      // The order row must exist, because PRODUCTID is read from Rows[0] below without a check.
      DataTable dtOrder = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM ORDERS WHERE ORDERNO=" + kOrderno.ToString());
      DataTable dtOgoods = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString());
      // Nulls OFTI5 on every existing line, so that the delete at the end can tell which of them
      // were not filled again during this import.
      if (dtOgoods.Rows.Count > 0) {
        //
        QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET OFTI5=null WHERE ORDERNO=" + kOrderno.ToString());
      }
      int ProdID = Convert.ToInt32(dtOrder.Rows[0]["PRODUCTID"]);
      string TaxCode = GetVatCodeForSection(kBID, kToken, kUserID, kOrderno, ProdID, kWhat);
      //
      if (kPars != null) {
        // Options come from kPars. PRICES sets kSoLa to "1" unless SOLA is also given, because
        // SOLA is read afterwards and wins. A COEF of 0 is treated as 1, so no later price is
        // multiplied by zero.
        if (kPars.ContainsKey("CODES")) {
          kCode = kPars[ "CODES"].ToString();
        }
        if (kPars.ContainsKey("PRICES")) {
          kPrice = kPars[ "PRICES"].ToString();
          kSoLa = "1";
        }
        if (kPars.ContainsKey("SOLA")) {
          kSoLa = kPars["SOLA"].ToString();
        }
        if (kPars.ContainsKey("COEF")) {
          kExchRate = Convert.ToDouble(kPars["COEF"].ToString());
          if (kExchRate==0) kExchRate = 1;
        }
        if (kPars.ContainsKey("OPERATOR")) {
          kExchOp = kPars["OPERATOR"].ToString();
        }
      }

      //
      double TPercent = 0;
      // Turns the VAT percentage into a fraction, for example VAT_PERC 20 becomes 0.2. It is used
      // only when a surcharge forces the VAT amount to be recomputed.
      if (kPrice == "1") {
        DataTable dt1 = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VAT WHERE CODE='" + (TaxCode ?? "").Replace("'", "''") + "'");
        if (dt1.Rows.Count > 0) {
          TPercent = GetFieldAsDouble(dt1.Rows[0],"VAT_PERC");
          TPercent = TPercent / 100;
        }
      }
      //
      kSupp = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN" + kWhat.ToString());
      //
      DataTable dtSupp = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + kSupp.ToString());
      if (dtSupp.Rows.Count > 0) {
        //
        Hashtable hExtSup = CheckIfExternalSupplier(kBID, kToken, kUserID, kSupp, dtSupp.Rows[0], null);
        if (hExtSup["BID"] != kBID) {
          string BIDn = kBID;
          int Supp_ID_n = kSupp;
          //
          BIDn = hExtSup["BID"].ToString();
          Supp_ID_n = Convert.ToInt32(hExtSup["SID"].ToString());
          //
          dtSupp = QueryOpen(2, BIDn, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + Supp_ID_n.ToString());
          if (dtSupp.Rows.Count > 0) {
            //DO WE HAVE ITEMS?
            if (GetFieldAsInt(dtSupp.Rows[0], "SUPPTYPEI") == 1) {
              dtSupp = QueryOpen(2, BIDn, kToken, kUserID, "SELECT FIRST 50 PGOODS.*,SUBGOODS.CODE FROM PGOODS,SUBGOODS WHERE PGOODS.SUPP=" + Supp_ID_n.ToString() + " and PGOODS.ID=SUBGOODS.ITEM and SUBGOODS.TYPEI=10");
              if (dtSupp.Rows.Count < 20) {
                kMakeItems = 1;
                DataTable SubTypes = GetSubTypes(kBID, kToken, kUserID, kOrderno);
                DataRow TypeRow = Locate(SubTypes, "ID", "10");
                if (TypeRow != null) {
                  kMakeItemsSup = GetFieldAsInt(TypeRow, "SUPP");
                }
              }
            }
          }
        }
      }
      // An order without lines always generates door and drawer items, and those go to the section
      // supplier.
      if (dtOgoods.Rows.Count == 0) {
        kMakeItems = 1;
        kMakeItemsSup = kSupp;
      }
      //
      StreamReader file1 = new StreamReader(kFileName);
      string sLine = file1.ReadLine();
      file1.Close();
      //
      if (sLine.Contains("utf-16")) {
        //
        StreamReader file = new StreamReader(kFileName);
        // Copies the file to kFileName + ".xml" and renames the utf-16 declaration on the first
        // line to UTF-8. The declaration then matches the UTF-8 text that StreamWriter writes, and
        // the copy is loaded instead of the original.
        StreamWriter outputFile = new StreamWriter(kFileName + ".xml");
        kFileName += ".xml";
        int L = 0;
        //
        while (file.Peek() > -1) {
          L++;
          string line = file.ReadLine();
          if (L == 1) {
            //write another !!!
            line = line.Replace("utf-16", "UTF-8");
          }
          outputFile.WriteLine(line);
        }
        file.Close();
        outputFile.Close();
      }
      //
      XmlDocument KPSXML = new XmlDocument();
      // With no resolver, loading does not fetch external DTDs or entities.
      KPSXML.XmlResolver = null;
      KPSXML.Load(kFileName);
      XmlElement ROOT = KPSXML.DocumentElement;
      //
      DataTable XMLORDPOS = GetKPSXMLSB(kBID, kToken, kUserID, KPSXML);
      //
      DataTable XMLORDMAN = GetKPSXMLMANUF(kBID, kToken, kUserID, KPSXML);
      string ManufName = "";
      if (XMLORDMAN.Rows.Count > 0) {
        ManufName = GetFieldAsString(XMLORDMAN.Rows[0], "F1");
      }
      //PGOODS -> PGNAME
      string PGName = "";
      // The first position row whose F1 is '001' supplies the product range name from its F5. That
      // name is stored on the order as PRDRANGE and on every inserted line as PGNAME.
      DataRow[] itemR = XMLORDPOS.Select("F1='001'");
      if (itemR.Count() > 0) {
        PGName = GetFieldAsString(itemR[0], "F5");
        QueryOpen1(1, kBID, "UPDATE ORDERS SET PRDRANGE='" + (PGName ?? "").Replace("'", "''") + "' WHERE ORDERNO=" + kOrderno.ToString());
      }
      //
      XmlNodeList obj = ROOT.SelectNodes("/MainExportObject/design/order/customer/billing-address");
      string kCustRef = "";
      string kTel = "";
      string kMob = "";
      string kEmal = "";
      string kAdd = "";
      string kAdd1 = "";
      string kAdd2 = "";
      string kAdd3 = "";
      string kAdd4 = "";
      string kPCode = "";
      //
      string kPTitle = "";
      string kPINITIALS = "";
      string kCUSTREFERENCE = "";
      int kWorkOrderCustomer = 0;
      //
      foreach (XmlNode article in obj) {
        foreach (XmlNode subE in article.ChildNodes) {
          if (subE.Name == "last-name") {
            kCustRef = subE.InnerXml;
            kCustRef = kCustRef.Replace("&amp", "&");
          }
          if (subE.Name == "salutation") {
            kPTitle = subE.InnerXml;
            kPTitle = kPTitle.Replace("&amp", "&");
          }
          if (subE.Name == "first-name") {
            kPINITIALS = subE.InnerXml;
            kPINITIALS = kPINITIALS.Replace("&amp", "&");
          }
          if (subE.Name == "last-name") {
            kCUSTREFERENCE = subE.InnerXml;
            kCUSTREFERENCE = kCUSTREFERENCE.Replace("&amp", "&");
          }
          if (subE.Name == "street") {
            kAdd1 = subE.InnerXml;
          }
          if (subE.Name == "city") {
            kAdd3 = subE.InnerXml;
          }
          if (subE.Name == "postcode") {
            kPCode = subE.InnerXml;
          }
        }
      }
      obj = ROOT.SelectNodes("/MainExportObject/design/order/customer/contact");
      foreach (XmlNode article in obj) {
        foreach (XmlNode subE in article.ChildNodes) {
          if (subE.Name == "phone-private") {
            kTel = subE.InnerXml;
            kTel = kTel.Replace("&amp", "&");
          }
          if (subE.Name == "phone-office-mobile") {
            kMob = subE.InnerXml;
            kMob = kMob.Replace("&amp", "&");
          }
          if (subE.Name == "e-mail-private") {
            kEmal = subE.InnerXml;
            kEmal = kEmal.Replace("&amp", "&");
          }
        }
      }
      if (kAdd1 != "" && kAdd2 != "")
        kAdd1 = kAdd2 + ", " + kAdd1;
      else if (kAdd2 != "" && kAdd1 == "") kAdd1 = kAdd2;
      //
      Hashtable htCustomer = new Hashtable();
      // Values are cut to the column sizes: 33 characters for the reference, 24 for title and
      // initials, 50 for address and contact fields. Title and initials are only written when they
      // are present.
      htCustomer["CUSTREFERENCE"] = CutString(kCustRef, 33);
      if (kCUSTREFERENCE != "") {
        htCustomer["CUSTREFERENCE"] = CutString(kCUSTREFERENCE, 33);
      }
      if (kPTitle != "") {
        htCustomer["PTITLE"] = CutString(kPTitle, 24);
      }
      if (kPINITIALS != "") {
        htCustomer["PINITIALS"] = CutString(kPINITIALS, 24);
      }
      htCustomer["ADDRESS1"] = CutString(kAdd1, 50);
      htCustomer["ADDRESS2"] = CutString(kAdd2, 50);
      htCustomer["ADDRESS3"] = CutString(kAdd3, 50);
      htCustomer["ADDRESS4"] = CutString(kAdd4, 50);
      htCustomer["ADDRESS5"] = CutString(kPCode, 50);
      htCustomer["STEL"] = CutString(kTel, 50);
      htCustomer["SMOBILE"] = CutString(kMob, 50);
      htCustomer["SCONTACT"] = CutString(kEmal, 50);

      // A single UPDATE on the order row carries all the customer fields collected above.
      string Q3 = GenerateUpdateByIDStr("ORDERS", "ORDERNO", htCustomer, kOrderno);
      QueryOpen(1, kBID, kToken, kUserID, Q3);
      //FIRST LINE...
      XmlNodeList root1 = ROOT.SelectNodes("/MainExportObject/design/content/items/item");
      //
      Hashtable htBlocks = new Hashtable();
      int maxCount = 0;
      string BID = "";
      foreach (XmlNode article in root1) {
        //
        string ST = kGetTagValue(article, "", "StyleBlockID", "");
        if (ST != "" && ST != "0") {
          if (!htBlocks.ContainsKey(ST)) {
            htBlocks[ST] = 1;
          } else {
            htBlocks[ST] = Convert.ToInt32(htBlocks[ST]) + 1;
          }
        }
      }
      foreach (string BID1 in htBlocks.Keys) {
        int docCount = Convert.ToInt32(htBlocks[BID1]);
        if (maxCount < docCount) {
          maxCount = docCount;
          BID = BID1;
        }
      }
      BID = "0";
      if (BID != "") {
        //
        int scToInsert = -1;
        if (dtOrder.Rows.Count > 0) {
          scToInsert = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN1");
        }
        DataRow[] r1 = XMLORDPOS.Select("BLOCKID='" + BID + "'");
        //
        QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " AND SWHAT=1 AND SUPP=" + scToInsert.ToString());
        foreach (DataRow NR in r1) {
          //
          Hashtable sbI3 = new Hashtable();
          sbI3["SSHORTNAME"] = GetFieldAsString(NR, "F4");
          sbI3["SWIDENAME"] = GetFieldAsString(NR, "F5");
          sbI3["SPROPERTYPOSID"] = -1;
          sbI3["SPROPERTYNAME"] = GetFieldAsString(NR, "F3");
          sbI3["SSHORTPROPERTYNAME"] = GetFieldAsString(NR, "F1");
          sbI3["ORDERNO"] = kOrderno;
          sbI3["SWHAT"] = 1;
          sbI3["SUPP"] = scToInsert;
          sbI3["BLOCKID"] = 0;
          //
          string sbQI3 = GenerateInsertStr("STYLEBLOCKS", "ID", sbI3);
          //
          QueryOpen(1, kBID, kToken, kUserID, sbQI3);
          //
        }
      }
      //
      foreach (XmlNode article in root1) {
        //
        string Code = "";
        // Per-item values are reset for each exported item. The loop over its children fills them,
        // and whichever matching child element comes last overrides earlier ones.
        string Code1 = "";
        string Quan = "";
        string Pos = "";
        string PosBase = "";
        string Descr = "";
        string Descr1 = "";//6 lines....
        string Width = "";
        string Height = "";
        string Depth = "";
        string Left = "N";
        string Right = "N";
        string Handing = "";
        string CatType = "";
        string TAXRT = "";
        double kCost = 0;
        double kQuote = 0;
        double kSur = 0;
        double kPriceVat = 0;
        string kUnicID = "";
        string kManID = "";
        string OL_2 = "";
        string OS_1 = "";
        string OS_7 = "";
        bool isLast = false;
        int KCHILD = 0;
        //
        int kKWhat = kWhat;
        foreach (XmlNode articleS in article.ChildNodes) {
          if (articleS.Name == "GraphicItem") {
            OL_2 = articleS.InnerXml;
          }
          if (articleS.Name == "report-category") {
            CatType = articleS.InnerXml;
          }
          if (articleS.Name == "report-category") {
            CatType = articleS.InnerXml;
          }
          if (articleS.Name == "LayerName") {
            OS_7 = articleS.InnerXml;
          }
          // A dotted position marks a child line, and only the part before the first dot is kept,
          // for example "3.2" gives Pos "3" and KCHILD 1. A value starting with a dot, such as
          // ".5", has its dot at index 0 and is kept unchanged.
          if (articleS.Name == "order-info") {
            Pos = kGetTagValue(articleS, "", "order-position", "");
            OS_1 = Pos;
            int idx = Pos.IndexOf(".");
            if (idx > 0) {
              KCHILD = 1;
              Pos = Pos.Substring(0, idx);
              if (Pos == "") Pos = "0";
            }
            PosBase = Pos;
          }
          // With kSoLa "1", position-id sets the position the same way, overriding order-position
          // if it appears later among the children.
          if (kSoLa == "1") {
            if (articleS.Name == "position-id") {
              Pos = articleS.InnerXml;
              OS_1 = articleS.InnerXml;
              int idx = Pos.IndexOf(".");
              if (idx > 0) {
                KCHILD = 1;
                Pos = Pos.Substring(0, idx);
                if (Pos == "") Pos = "0";
              }
              PosBase = Pos;
            }
          }
          if (articleS.Name == "unique-id") {
            kUnicID = articleS.InnerXml;
          }
          if (articleS.Name == "name") {
            Code = articleS.InnerXml;
          }
          if (articleS.Name == "UnitName") {
            Code1 = articleS.InnerXml;
          }
          if (articleS.Name == "descriptions") {
            Descr = kGetTagValue(articleS, "", "long", "");
            Descr = Descr.Replace("'"," ");
            Descr1 = Descr;
          }
          if (articleS.Name == "handing") {
            Handing = articleS.InnerXml;
          }
          if (articleS.Name == "quantity") {
            Quan = articleS.InnerXml;
          }
          if (articleS.Name == "geometry") {
            Width = kGetTagValue(articleS, "", "width", "size");
            Width = Width.Replace(",", ".");
            Width = Width.Replace("#", "");
            Height = kGetTagValue(articleS, "", "height", "size");
            Height = Height.Replace(",", ".");
            Height = Height.Replace("#", "");
            Depth = kGetTagValue(articleS, "", "depth", "size");
            Depth = Depth.Replace(",", ".");
            Depth = Depth.Replace("#", "");
          }
          if (articleS.Name == "vat") {
            TAXRT = articleS.InnerXml;
          }
          if (articleS.Name == "ManfID") {
            kManID = articleS.InnerXml;
          }
          // Export prices are in hundredths: a trade-price of 18556 becomes 185.56. For business
          // 6938 with kSoLa, an exchange rate left at 1 divides the price by 7.1 and rounds to 2
          // places (185.56 gives 26.14). Any other COEF multiplies or divides according to
          // OPERATOR.
          if (kPrice == "1") {
            if (articleS.Name == "price") {
              //trade-price
              string pr1 = kGetTagValue(articleS, "", "trade-price", "");
              //<price trade-price="0" retail-price="18556" retail-price-vat="22225" unit="p" />
              if (!double.TryParse(pr1, out kCost)) {
                kCost = 0;
              }
              kCost = kCost / 100;
              if (kSoLa == "1") {
                if (kBID == "6938") {
                    if(kExchRate==1) {
                        kCost = Math.Round(kCost / 7.1, 2);
                    }
                    else {
                        if(kExchOp=="*") {
                            kCost *= kExchRate;
                        }
                        if(kExchRate!=0 && kExchOp=="/") {
                            kCost /= kExchRate;
                        }
                    }
                }
              }
              //
            }
            // The surcharge uses the same hundredths and conversion rules as the trade price.
            if (articleS.Name == "Surcharge") {
              string pr1 = articleS.InnerXml;
              if (!double.TryParse(pr1, out kSur)) {
                kSur = 0;
              }
              kSur = kSur / 100;
              if (kSoLa == "1") {
                if (kBID == "6938") {
                    if(kExchRate==1) {
                        kSur = Math.Round(kSur / 7.1, 2);
                    }
                    else {
                        if(kExchOp=="*") {
                            kSur *= kExchRate;
                        }
                        if(kExchRate!=0 && kExchOp=="/") {
                            kSur /= kExchRate;
                        }
                    }
                }
              }
            }
            // The retail price becomes the quote, with the same scaling and conversion as the
            // cost.
            if (articleS.Name == "price") {
              string pr2 = kGetTagValue(articleS, "", "retail-price", "");
              if (!double.TryParse(pr2, out kQuote)) {
                kQuote = 0;
              }
              kQuote = kQuote / 100;
              if (kSoLa == "1") {
                if (kBID == "6938") {
                    if(kExchRate==1) {
                        kQuote = Math.Round(kQuote / 7.1, 2);
                    }
                    else {
                        if(kExchOp=="*") {
                            kQuote *= kExchRate;
                        }
                        if(kExchRate!=0 && kExchOp=="/") {
                            kQuote /= kExchRate;
                        }
                    }
                }
              }
            }
            // The VAT amount is the difference between the retail prices with and without VAT, in
            // hundredths, for example (22225 - 18556) / 100 = 36.69. It is not converted by the
            // exchange rate.
            if (articleS.Name == "price") {
              string pr1 = kGetTagValue(articleS, "", "retail-price-vat", "");
              string pr2 = kGetTagValue(articleS, "", "retail-price", "");
              if (!double.TryParse(pr1, out kPriceVat)) {
                kPriceVat = 0;
              }
              double pr3 = 0;
              if (!double.TryParse(pr2, out pr3)) {
                pr3 = 0;
              }
              kPriceVat = (kPriceVat - pr3) / 100;
            }
          }
        }
        //
        if (kPrice == "1") {
          // A surcharge is added to both cost and quote. VAT is then recomputed from the new
          // quote: 185.56 + 10 at 0.2 gives 39.112, rounded to 4 places.
          if (kSur != 0) {
            kCost = kCost + kSur;
            kQuote = kQuote + kSur;
            //
            kPriceVat = kQuote * TPercent;
            kPriceVat = Math.Round(kPriceVat, 4);
          }
        }
        if (kCode == "1") {
          // When codes are requested and name is empty, UnitName serves as the code.
          if (Code == "") if (Code1 != "" && Code1 != null) Code = Code1;
        }
        //
        if (kUnicID != "" && kUnicID != "-1" && kUnicID != "0") {
          string outPos = "";
          XmlNodeList pNodes = ROOT.SelectNodes("/Room/Object");
          foreach (XmlNode subS in pNodes) {
            string UniqID = "";
            string Ann = "";
            foreach (XmlNode subP in subS.ChildNodes) {
              if (subP.Name == "UniqueID") {
                UniqID = subP.InnerXml;
              }
              if (subP.Name == "Annotation") {
                Ann = subP.InnerXml;
              }
              if (kSoLa == "1") {
                if (subP.Name == "AnnotationIndex") {
                  Ann = subP.InnerXml;
                }
              }
            }
            if (outPos == "") {
              if (UniqID == kUnicID) {
                if (Ann != "" && Ann != "0") {
                  outPos = Ann;
                }
              }
            }
          }
          if (outPos != "") {
            Pos = outPos;
            KCHILD = 1;
          }
        }
        kKWhat = kWhat;
        Hashtable htOgoods = new Hashtable();
        htOgoods.Add("ISCHILD", "N");
        //
        if (Pos == "") Pos = "1";
        if (Pos == "0") Pos = "1";
        if (KCHILD != 0) {
          htOgoods["ISCHILD"] = "Y";
        }
        if (Quan == "") {
          Quan = "1";
        }
        Quan = Quan.Replace(",", ".");
        htOgoods.Add("POS", Pos);
        // The codes keep the "!NOTIN!" value unless CODES is "1".
        htOgoods.Add("CODE", "!NOTIN!");
        htOgoods.Add("CODE1", "!NOTIN!");
        //
        if (kCode == "1") {
          //
          if (Code.Length > 25) {
            // Codes of up to 25 characters are kept whole, and longer ones are cut to 24. Spaces
            // are removed and the code is upper-cased, except for the supplier-specific overrides
            // below.
            Code = Code.Substring(0, 24);
          }
          htOgoods["CODE"] = Code.Replace(" ", "").Trim().ToUpper();
          htOgoods["CODE1"] = Code.Replace(" ", "").Trim().ToUpper();
          //
          if (kSupp == 810 && kBID == "6766") {
            htOgoods["CODE"] = Code1.Replace(" ", "").Trim();
            htOgoods["CODE1"] = Code1.Replace(" ", "").Trim();
          }
          if (kSupp == 1176 || kSupp == 1177 || kSupp == 1178) {
            htOgoods["CODE"] = "*" + Code.Replace(" ", "").Trim();
            htOgoods["CODE1"] = "*" + Code.Replace(" ", "").Trim();
          }
        }
        string Name = "";
        
        // NAME is the width followed by the description, cut to 212 characters when longer than
        // 213. With kSoLa the description alone is used.
        Name = Width + " " + Descr;
        if (Name.Length > 213) Name = Name.Substring(0, 212);
        htOgoods.Add("NAME", Name);
        if (kSoLa == "1") {
          if (Descr1.Length > 213) Descr1 = Descr1.Substring(0, 212);
          htOgoods["NAME"] = Descr1;
        }
        string Name1 = "";
        // NAME1 adds height and depth to the lower-cased description, is cut to 112 characters
        // when longer than 113, and has quotes turned into spaces.
        Name1 = Width + " " + Descr.ToLower() + ", height:" + Height + ", depth:" + Depth;
        if (Name1.Length > 113) Name1 = Name1.Substring(0, 112);
        Name1 = Name1.Replace("'"," ");
        htOgoods.Add("NAME1", Name1);
        htOgoods.Add("SUPP", kSupp);
        htOgoods.Add("QTY", Quan);
        htOgoods.Add("QTY1", Quan);
        htOgoods.Add("COST", kCost);
        htOgoods.Add("QUOTE", kQuote);
        htOgoods.Add("ORDERNO", kOrderno);
        htOgoods.Add("WHAT", kKWhat);
        htOgoods.Add("WIDTH", Width);
        htOgoods.Add("HEIGHT", Height);
        htOgoods.Add("DEPTH", Depth);
        htOgoods.Add("TAXCODE", TaxCode);
        htOgoods.Add("PGNAME", PGName);
        // An item-level vat of "0" forces tax code T0 instead of the section's code.
        if (TAXRT == "0") {
          htOgoods["TAXCODE"] = "T0";
        }
        htOgoods.Add("VATP", kPriceVat);
        htOgoods.Add("DISCOUNT", 0d);
        htOgoods.Add("TYPEI", 0);
        htOgoods.Add("LEFT", Left);
        htOgoods.Add("RIGHT", Right);
        htOgoods.Add("FTPROP1", "Unhinged");
        // Handing "1" means left and "2" means right. Anything else keeps "Unhinged" with both
        // flags "N".
        if (Handing == "1") {
          htOgoods["FTPROP1"] = "Left";
          htOgoods["LEFT"] = "Y";
        }
        if (Handing == "2") {
          htOgoods["FTPROP1"] = "Right";
          htOgoods["RIGHT"] = "Y";
        }


        // Report categories move the item to another section, and its supplier becomes the order's
        // SECTMAN column for that section. Later checks override earlier ones. Categories 4, 8 and
        // 17 end in section 1.
        if (CatType.ToString() == "6" || CatType.ToString() == "18") {
          kKWhat = 2;
          htOgoods["WHAT"] = 2;
          htOgoods["SUPP"] = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN2");
        }
        if (CatType.ToString() == "7" || CatType.ToString() == "21") {
          kKWhat = 3;
          htOgoods["WHAT"] = 3;
          htOgoods["SUPP"] = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN3");
        }
        if (CatType.ToString() == "24") {
          kKWhat = 4;
          htOgoods["WHAT"] = 4;
          htOgoods["SUPP"] = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN4");
        }
        if (CatType.ToString() == "4" || CatType.ToString() == "8" || CatType.ToString() == "17") {
          //
          kKWhat = 5;
          htOgoods["WHAT"] = 5;
          //
          kKWhat = 1;
          htOgoods["WHAT"] = 1;
          htOgoods["SUPP"] = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN1");
        }
        //FOR CUSTOM KPS
        if (kSoLa == "1") {
          bool chkCata = false;
          bool chkPSent = false;
          if ((PosBase == "" || PosBase.ToString() == "0") && KCHILD == 0) {
            chkCata = true;
          }
          if (KCHILD != 0) {
            if (kCost == 0) {
              chkPSent = true;
            }
          }

          if (CatType.ToString() == "1" && (chkCata || chkPSent)) {
            kKWhat = 5;
            htOgoods["WHAT"] = 5;
            htOgoods["SUPP"] = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN5");
            //
            isLast = true;
          }
        }
        // Worktops go to section 6. For business 7715 a Worktop layer only counts when GraphicItem
        // is "1", while categories 5 and 22 always count.
        if (kBID != "7715") {
          if (OS_7.Contains("Worktop") || CatType.ToString() == "5" || (CatType.ToString() == "22")) {
            kKWhat = 6;
            htOgoods["WHAT"] = 6;
            htOgoods["SUPP"] = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN6");
          }
        } else {
          if ((CatType.ToString() == "5" || CatType.ToString() == "22") || (OL_2.ToString() == "1" && OS_7.Contains("Worktop"))) {
            //
            kKWhat = 6;
            htOgoods["WHAT"] = 6;
            htOgoods["SUPP"] = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN6");
          }
        }
        // Installation layers and categories 11 to 13 go to section 9. This check runs last, so it
        // overrides any earlier section.
        if (OS_7.Contains("Install") || CatType.ToString() == "11" || CatType.ToString() == "12" || (CatType.ToString() == "13")) {
          kKWhat = 9;
          htOgoods["WHAT"] = 9;
          htOgoods["SUPP"] = GetFieldAsInt(dtOrder.Rows[0], "SECTMAN9");
        }
        //MAKE SUP...
        if (kMakeItemsSup != -1) {
          //YES...
          if (htOgoods["ISCHILD"] == "Y") {
            //Check If Doors or Drawers
            if (kKWhat == 1) {
              // Child doors and drawers in section 1 need both dimensions. The width and height
              // are rounded to whole numbers, and catalogue goods of supplier 20 in business "7"
              // are searched within ±5 of them. For example 597 x 715 searches widths 592 to 602
              // and heights 710 to 720.
              if (Descr.ToLower().Contains("door") || Descr.ToLower().Contains("drawer") || CatType == "20") {
                if (Width != "" && Height != "") {
                  int w = Convert.ToInt32(Convert.ToDouble(Width, CultureInfo.InvariantCulture));
                  int h = Convert.ToInt32(Convert.ToDouble(Height, CultureInfo.InvariantCulture));
                  string Q2 = "SELECT * FROM PGOODS WHERE SUPP=" + kSplitSize.ToString() + " and WIDTH>=" + (w - 5).ToString() + " and WIDTH<=" + (w + 5).ToString() + " and HEIGHT>=" + (h - 5).ToString() + " and HEIGHT<=" + (h + 5).ToString();
                  DataTable dtC = QueryOpen(2, kBID1, kToken, kUserID, Q2);
                  if (dtC.Rows.Count > 0) {
                    // On a match, the catalogue NAME1 is used. Glass or Frame descriptions get a
                    // trailing "g" unless the name already ends in one. Without a match the name
                    // is built as height x width "door" or "doorg". Either way the line becomes
                    // TYPEI 10 under the generating supplier.
                    htOgoods["NAME1"] = GetFieldAsString(dtC.Rows[0], "NAME1");
                    if (Descr.Contains("Glass") || Descr.Contains("Frame")) {
                      string Dr = GetFieldAsString(dtC.Rows[0], "NAME1");
                      if (Dr.Substring(Dr.Length-1,1) != "g")
                        htOgoods["NAME1"] = Dr + "g";
                    }
                    htOgoods["SUPP"] = kMakeItemsSup;
                    htOgoods["TYPEI"] = 10;
                  } else {
                    htOgoods["NAME1"] = Height + "x" + Width + " door";
                    if (Descr.Contains("Glass") || Descr.Contains("Frame")) {
                      htOgoods["NAME1"] = Height + "x" + Width + " doorg";
                    }
                    htOgoods["SUPP"] = kMakeItemsSup;
                    htOgoods["TYPEI"] = 10;
                  }
                }
              }
            }
          }
        }
        // SREF3 keeps the raw position string. The final delete only considers lines where SREF3
        // is set.
        htOgoods.Add("SREF3", OS_1);
        bool doIt = true;
        if (dtOgoods.Rows.Count > 0) {
          // When the order already had lines, the helper either returns the row to insert or null,
          // which skips the insert.
          htOgoods = kCheckIfAlreadyThere(kBID, kToken, kUserID, htOgoods, dtOgoods, Name1, OS_1, kKWhat);
          if (htOgoods == null)
            doIt = false;
        }
        if (doIt) {
          string Q2 = GenerateInsertStr("OGOODS", "ID", htOgoods);
          // Only items with a code are stored, and by default not those with GraphicItem "1".
          // Business 4186 instead excludes ManfID "6", and business 7715 stores every coded item
          // on the "Worktops" layer.
          bool doParOne = OL_2 != "1" && Code.Trim() != "";
          if (kBID == "4186") {
            doParOne = kManID != "6" && Code.Trim() != "";
          }
          if (kBID == "7715") {
            if (OS_7=="Worktops") {
              doParOne = Code.Trim() != "";
            }
          }
          if (doParOne) {
            // Flagged section-5 items are merged into an existing line with the same code, name
            // and cost. For example, an existing quantity of 2 plus 3 gives 5 in both QTY and
            // QTY1. Otherwise a new line is inserted.
            if (kSoLa == "1" && isLast) {
                DataTable dtQ = QueryOpen(1, kBID, kToken, kUserID, "SELECT ID,QTY,CODE,COST,QUOTE FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " AND WHAT=5 AND CODE='"+Code.Replace("'", "''")+"' AND NAME='"+htOgoods["NAME"].ToString().Replace("'", "''")+"' AND COST="+kCost.ToString(CultureInfo.InvariantCulture));
                if(dtQ.Rows.Count==0) {
                    QueryOpen(1, kBID, kToken, kUserID, Q2);
                } else {
                    double qquan2 = GetFieldAsDouble(dtQ.Rows[0], "QTY") + Convert.ToDouble(Quan);
                    QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET QTY=" + qquan2.ToString(CultureInfo.InvariantCulture) + ",QTY1="+qquan2.ToString(CultureInfo.InvariantCulture)+" WHERE ID=" + GetFieldAsInt(dtQ.Rows[0], "ID").ToString());
                }
            } else {
                QueryOpen(1, kBID, kToken, kUserID, Q2);
            }
          }
        }
      }
      if (kSoLa == "1") {
        int MaxPos = 0;
        // The maximum is read once, so every panel and filler line gets the same position: one
        // past the current highest section-1 position, for example 7 gives 8.
        DataTable dtMPS = QueryOpen(1, kBID, kToken, kUserID, "SELECT MAX(COALESCE(POS,0)) as MP FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString()+" AND WHAT=1");
        if(dtMPS.Rows.Count>0) {
          MaxPos = GetFieldAsInt(dtMPS.Rows[0],"MP");
        }
        MaxPos++;

        // Lines whose name contains Panel or Filler are moved to section 1, whatever section the
        // item loop gave them.
        DataTable dtPANEL = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " AND (NAME containing 'Panel' or NAME containing 'Filler')");
        foreach (DataRow drP in dtPANEL.Rows) {
            QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET WHAT=1,POS="+MaxPos.ToString()+" WHERE ID=" + GetFieldAsString(drP, "ID"));
        }
      }
      // Removes the order's lines whose OFTI5 is still null and whose SREF3 is set. Because OFTI5
      // was cleared for all earlier lines at the start, an earlier line survives only if its OFTI5
      // was filled during this import or it has no SREF3.
      if (dtOgoods.Rows.Count > 0) {
        //
        QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " and OFTI5 is null and SREF3 is not null");
      }
      return 0;
    }
    }
}
