/*
 * Imports a kitchen-design JSON export into the line items (OGOODS) of one order section.
 * KDJSonTransfer first reads the order and its existing lines and works out VAT, options and which
 * supplier a door or drawer goes to. It then loads the file's Headings and Items into in-memory
 * tables and rewrites the order's main style blocks and range. Next it turns each item into an
 * OGOODS line, matching against existing lines when there are any. Last, it moves panels and
 * fillers to the end and deletes old lines the run left unmarked.
 */
using System;
using System.Collections.Concurrent;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Data.Common;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Smart
{
	public partial class SmartFB
	{

		public int KDJSonTransfer(string kBID, string kToken, int kUserID, string kFileName, int kSupp, int kOrderno, int kWhat, Hashtable kPars)
		{
			string sTypes = "0";
			string sPrices = "0";
			string sSOLA = "0";
			int nSuppTransferNo = 0;
			int nMakeInSupp = -1;
			int nPostToItemId = 20;
			string sDefVAtCode = "7";
			double nCoef = 1;
			string sOp = "*";
			DataTable dtOrders, dtItems;
			// Both later reads of dtOrders.Rows[0] assume the order exists; an unknown order
			// number throws there.
			dtOrders = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM ORDERS WHERE ORDERNO=" + kOrderno.ToString());
			dtItems = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString());
			// Clearing OFTI5 pairs with the final DELETE, which removes lines whose OFTI5 is still
			// null and that carry an SREF3, so this reset must happen before any matching.
			if (dtItems.Rows.Count > 0)
				QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET OFTI5=null WHERE ORDERNO=" + kOrderno.ToString());
			int nProductId = Convert.ToInt32(dtOrders.Rows[0]["PRODUCTID"]);
			string sVatCode = GetVatCodeForSection(kBID, kToken, kUserID, kOrderno, nProductId, kWhat);
			// kPars options are read in this order so that an explicit SOLA overrides the "1" that
			// PRICES implies.
			if (kPars != null && kPars.ContainsKey("CODES"))
				sTypes = kPars["CODES"].ToString();
			if (kPars != null && kPars.ContainsKey("PRICES"))
			{
				sPrices = kPars["PRICES"].ToString();
				sSOLA = "1";
			}
			if (kPars != null && kPars.ContainsKey("SOLA"))
				sSOLA = kPars["SOLA"].ToString();
			if (kPars != null)
			{
				// A COEF of 0 is treated as 1, so prices are never multiplied to zero or divided
				// by zero.
				if (kPars.ContainsKey("COEF"))
				{
					nCoef = Convert.ToDouble(kPars["COEF"].ToString());
					if (nCoef == 0) nCoef = 1.0;
				}
				if (kPars.ContainsKey("OPERATOR"))
					sOp = kPars["OPERATOR"].ToString();
			}
			double nVatPerc = 0;
			// VAT is only looked up when prices are imported; otherwise nVatPerc stays 0.
			if (sPrices == "1") // nuzno proverit' na kakuju stavku NDS u ljubogo stolja
			{
				DataTable mVats;
				mVats = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VAT WHERE CODE='" + (sVatCode ?? "").Replace("'", "''") + "'");
				if (mVats.Rows.Count > 0)
				{
					nVatPerc = GetFieldAsDouble(mVats.Rows[0], "VAT_PERC");
					// The table holds a percentage, so 20 becomes 0.2 for the VATP calculation
					// below.
					nVatPerc = nVatPerc / 100;
				}
			}
			DataTable dtSup;
			int nSuppTransferWhat = 0;
			// The kSupp argument is replaced by the order's section supplier, read from the column
			// SECTMAN plus kWhat, for example SECTMAN1 when kWhat is 1.
			kSupp = GetFieldAsInt(dtOrders.Rows[0], "SECTMAN" + kWhat.ToString());
			dtSup = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + kSupp.ToString());
			if (dtSup.Rows.Count > 0)
			{
				Hashtable mMap;
				mMap = CheckIfExternalSupplier(kBID, kToken, kUserID, kSupp, dtSup.Rows[0], null);
				// When the supplier map points to another base, the supplier is read again there
				// with the mapped BID and SID.
				if (mMap["BID"] != kBID)
				{
					string bidItem = kBID;
					int idItem = kSupp;
					bidItem = mMap["BID"].ToString();
					idItem = Convert.ToInt32(mMap["SID"].ToString());
					dtSup = QueryOpen(2, bidItem, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + idItem.ToString());
					if (dtSup.Rows.Count > 0)
					{
						if (GetFieldAsInt(dtSup.Rows[0], "SUPPTYPEI") == 1) // ustanovka verojatnogo suppliera dlja
						{                                  // perenosa u obektov s zimnej verzii
							dtSup = QueryOpen(2, bidItem, kToken, kUserID, "SELECT FIRST 50 PGOODS.*,SUBGOODS.CODE FROM PGOODS,SUBGOODS WHERE PGOODS.SUPP=" + idItem.ToString() + " and PGOODS.ID=SUBGOODS.ITEM and SUBGOODS.TYPEI=10");
							// Only the first 50 matching goods are read, so this test asks whether
							// that supplier has fewer than 20 goods with a type-10 sub-code. In
							// that case the door supplier is taken from the order's sub-type 10,
							// if it has one.
							if (dtSup.Rows.Count < 20)
							{
								nSuppTransferWhat = 1;
								DataTable mTypes;
								mTypes = GetSubTypes(kBID, kToken, kUserID, kOrderno);
								DataRow mRow = Locate(mTypes, "ID", "10");
								if (mRow != null)
									nMakeInSupp = GetFieldAsInt(mRow, "SUPP");
							}
						}
					}
				}
			}
			// An order with no lines yet sends doors and drawers to the section supplier itself.
			if (dtItems.Rows.Count == 0)
			{
				nSuppTransferWhat = 1;
				nMakeInSupp = kSupp;
			}

			string json = System.IO.File.ReadAllText(kFileName);
			dynamic dataJSON = JsonConvert.DeserializeObject(json);
			DataTable dtHeadings = new DataTable();
			// Headings: 
			dtHeadings = new DataTable();
			dtHeadings.Columns.Add(NewField("ID", "System.Int32"));
			dtHeadings.Columns.Add(NewField("NAME", "System.String"));
			dtHeadings.Columns.Add(NewField("SUPPLIER", "System.String"));
			dtHeadings.Columns.Add(NewField("SUPPID", "System.Int32"));
			// Style blocks:
			DataTable dtStyles = new DataTable();
			dtStyles = new DataTable();
			dtStyles.Columns.Add(NewField("HID", "System.Int32"));
			dtStyles.Columns.Add(NewField("SSHORTPROPERTYNAME", "System.String"));
			dtStyles.Columns.Add(NewField("SPROPERTYNAME", "System.String"));
			dtStyles.Columns.Add(NewField("SSHORTNAME", "System.String"));
			dtStyles.Columns.Add(NewField("SWIDENAME", "System.String"));
			dtStyles.Columns.Add(NewField("ITEMID", "System.Int32"));
			// Each heading's style blocks get ITEMID -1, which is what the later Select calls use
			// to tell them from item style rows.
			foreach (dynamic heading in dataJSON["Headings"])
			{
				DataRow row = dtHeadings.NewRow();
				row["ID"] = heading["ID"];
				row["NAME"] = heading["NAME"];
				row["SUPPLIER"] = heading["SUPP"];
				row["SUPPID"] = heading["MANUFACTURERID"];
				dtHeadings.Rows.Add(row);
				foreach (dynamic style in heading["Styleblocks"])
				{
					DataRow rowS = dtStyles.NewRow();
					rowS["HID"] = heading["ID"];
					rowS["SSHORTPROPERTYNAME"] = style["SSHORTPROPERTYNAME"];
					rowS["SPROPERTYNAME"] = style["SPROPERTYNAME"];
					rowS["SSHORTNAME"] = style["SSHORTNAME"];
					rowS["SWIDENAME"] = style["SWIDENAME"];
					rowS["ITEMID"] = -1;
					dtStyles.Rows.Add(rowS);
				}
			}

			// Items:
			DataTable dtItemsA = new DataTable();
			dtItemsA = new DataTable();
			dtItemsA.Columns.Add(NewField("ID", "System.Int32"));
			dtItemsA.Columns.Add(NewField("HEADINGID", "System.Int32"));
			dtItemsA.Columns.Add(NewField("PARENTID", "System.Int32"));
			dtItemsA.Columns.Add(NewField("SUPPLIER", "System.String"));
			dtItemsA.Columns.Add(NewField("SUPPID", "System.Int32"));
			dtItemsA.Columns.Add(NewField("CODE", "System.String"));
			dtItemsA.Columns.Add(NewField("FTPROP1", "System.String"));
			dtItemsA.Columns.Add(NewField("NAME", "System.String"));
			dtItemsA.Columns.Add(NewField("WIDTH", "System.Double"));
			dtItemsA.Columns.Add(NewField("HEIGHT", "System.Double"));
			dtItemsA.Columns.Add(NewField("DEPTH", "System.Double"));
			dtItemsA.Columns.Add(NewField("QTY", "System.Double"));
			dtItemsA.Columns.Add(NewField("MANNOTES", "System.String"));
			dtItemsA.Columns.Add(NewField("COST", "System.Double"));
			dtItemsA.Columns.Add(NewField("QUOTE", "System.Double"));
			dtItemsA.Columns.Add(NewField("DISCOUNT", "System.Double"));
			dtItemsA.Columns.Add(NewField("VATRATE", "System.Double"));
			foreach (dynamic item in dataJSON["Items"])
			{
				DataRow row = dtItemsA.NewRow();
				row["ID"] = item["ID"];
				row["HEADINGID"] = item["HEADINGID"];
				row["PARENTID"] = item["PARENTID"];
				row["SUPPLIER"] = item["SUPP"];
				row["SUPPID"] = item["MANUFACTURERID"];
				row["CODE"] = item["CODE"];
				row["FTPROP1"] = item["FTPROP1"];
				row["NAME"] = item["NAME"];
				row["WIDTH"] = item["WIDTH"];
				row["HEIGHT"] = item["HEIGHT"];
				row["DEPTH"] = item["DEPTH"];
				row["QTY"] = item["QTY"];
				row["MANNOTES"] = item["MANNOTES"];
				row["COST"] = item["COST"];
				row["QUOTE"] = item["QUOTE"];
				row["DISCOUNT"] = item["DISCOUNT"];
				row["VATRATE"] = item["VATRATE"];
				dtItemsA.Rows.Add(row);

				// Styles' Values
				try
				{
					// An item without Styleblocks throws inside the dynamic access; the catch only
					// logs it, and the item row already added is kept.
					foreach (dynamic style in item["Styleblocks"])
					{
						DataRow rowV = dtStyles.NewRow();
						rowV["HID"] = -1;
						rowV["SSHORTPROPERTYNAME"] = style["SSHORTPROPERTYNAME"];
						rowV["SPROPERTYNAME"] = style["SPROPERTYNAME"];
						rowV["SSHORTNAME"] = style["SSHORTNAME"];
						rowV["SWIDENAME"] = style["SWIDENAME"];
						rowV["ITEMID"] = item["ID"];
						dtStyles.Rows.Add(rowV);
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.Write("No styles in item " + (string)item["ID"]);
				}
			}
			// Style blocks: the headings' styles are the order's main block
			int nSectMan1 = GetFieldAsInt(dtOrders.Rows[0], "SECTMAN1");
			// Only the heading styles (ITEMID=-1) are written back, replacing the order's SWHAT=1
			// blocks for supplier SECTMAN1; item-level style rows are collected but not stored.
			QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM STYLEBLOCKS WHERE ORDERNO=" + kOrderno.ToString() + " AND SWHAT=1 AND SUPP=" + nSectMan1.ToString());
			foreach (DataRow rowS in dtStyles.Select("ITEMID=-1"))
			{
				Hashtable hsSB = new Hashtable();
				hsSB["SSHORTNAME"] = GetFieldAsString(rowS, "SSHORTNAME");
				hsSB["SWIDENAME"] = GetFieldAsString(rowS, "SWIDENAME");
				hsSB["SPROPERTYPOSID"] = -1;
				hsSB["SPROPERTYNAME"] = GetFieldAsString(rowS, "SPROPERTYNAME");
				hsSB["SSHORTPROPERTYNAME"] = GetFieldAsString(rowS, "SSHORTPROPERTYNAME");
				hsSB["ORDERNO"] = kOrderno;
				hsSB["SWHAT"] = 1;
				hsSB["SUPP"] = nSectMan1;
				hsSB["BLOCKID"] = 0;
				QueryOpen(1, kBID, kToken, kUserID, GenerateInsertStr("STYLEBLOCKS", "ID", hsSB));
			}
			// The range (style 1) names the lines' price group and the order's range
			DataRow[] rowsRange = dtStyles.Select("ITEMID=-1 AND SSHORTPROPERTYNAME='1'");
			// The range is the wide name of the first heading style whose short property name is
			// '1'; with none, sRange stays empty and PRDRANGE is left unchanged.
			string sRange = rowsRange.Length > 0 ? GetFieldAsString(rowsRange[0], "SWIDENAME") : "";
			if (rowsRange.Length > 0) QueryOpen1(1, kBID, "UPDATE ORDERS SET PRDRANGE='" + sRange.Replace("'", "''") + "' WHERE ORDERNO=" + kOrderno.ToString());
			// Prices pass through unchanged unless sSOLA is "1" and kBID is "6938". In that case a
			// coefficient of 1 gives p / 7.1 rounded to 2 places, so 71 becomes 10. Otherwise the
			// OPERATOR decides: "*" with COEF 2 turns 50 into 100, "/" turns it into 25, and any
			// other operator leaves 50.
			Func<double, double> fCoef = p => sSOLA != "1" || kBID != "6938" ? p : nCoef == 1 ? Math.Round(p / 7.1, 2) : sOp == "*" ? p * nCoef : sOp == "/" ? p / nCoef : p;
			// Lines: an item without a parent takes the next position, a child item its parent's
			Hashtable hsPos = new Hashtable();
			foreach (DataRow rowI in dtItemsA.Rows)
			{
				int nParent = GetFieldAsInt(rowI, "PARENTID");
				// Top-level items are numbered in file order, so the first gets 1 and the second
				// 2. A child takes its parent's number, or "1" when its parent has not been seen
				// yet.
				if (nParent == 0) hsPos[GetFieldAsInt(rowI, "ID")] = hsPos.Count + 1;
				string sPos = nParent == 0 ? hsPos[GetFieldAsInt(rowI, "ID")].ToString() : (hsPos.ContainsKey(nParent) ? hsPos[nParent].ToString() : "1");
				string sName = GetFieldAsString(rowI, "NAME").Replace("'", " ");
				if (sName.Length > 213) sName = sName.Substring(0, 212);
				// Builds the descriptive NAME1, for example "600 base unit, height:720,
				// depth:560", cut to 112 characters when longer than 113.
				string sName1 = GetFieldAsString(rowI, "WIDTH") + " " + sName.ToLower() + ", height:" + GetFieldAsString(rowI, "HEIGHT") + ", depth:" + GetFieldAsString(rowI, "DEPTH");
				if (sName1.Length > 113) sName1 = sName1.Substring(0, 112);
				Hashtable h1 = new Hashtable();
				h1["ISCHILD"] = nParent != 0 ? "Y" : "N";
				h1["POS"] = sPos;
				h1["CODE"] = "!NOTIN!";
				h1["CODE1"] = "!NOTIN!";
				if (sTypes == "1")
				{
					// With CODES set to "1" the item code is kept without spaces and in upper
					// case, so "ab 12" becomes "AB12". Otherwise both codes get the "!NOTIN!"
					// marker.
					h1["CODE"] = GetFieldAsString(rowI, "CODE").Replace(" ", "").Trim().ToUpper();
					h1["CODE1"] = h1["CODE"];
				}
				string sNameW = GetFieldAsString(rowI, "WIDTH") + " " + sName;
				// In SOLA mode the plain name is stored; otherwise the width is prefixed and the
				// result is capped at 200 characters.
				h1["NAME"] = sSOLA == "1" ? sName : sNameW.Substring(0, Math.Min(sNameW.Length, 200));
				h1["NAME1"] = sName1;
				h1["SUPP"] = kSupp;
				h1["QTY"] = GetFieldAsString(rowI, "QTY");
				h1["QTY1"] = GetFieldAsString(rowI, "QTY");
				h1["COST"] = 0d;
				h1["QUOTE"] = 0d;
				h1["DISCOUNT"] = 0d;
				h1["VATP"] = 0d;
				if (sPrices == "1")
				{
					h1["COST"] = fCoef(GetFieldAsDouble(rowI, "COST"));
					h1["QUOTE"] = fCoef(GetFieldAsDouble(rowI, "QUOTE"));
					h1["DISCOUNT"] = fCoef(GetFieldAsDouble(rowI, "DISCOUNT"));
					// VAT is charged on quote minus discount: a quote of 100, a discount of 10 and
					// a rate of 0.2 give 18.
					h1["VATP"] = Math.Round(((double)h1["QUOTE"] - (double)h1["DISCOUNT"]) * nVatPerc, 4);
				}
				h1["ORDERNO"] = kOrderno;
				h1["WHAT"] = kWhat;
				h1["WIDTH"] = GetFieldAsString(rowI, "WIDTH");
				h1["HEIGHT"] = GetFieldAsString(rowI, "HEIGHT");
				h1["DEPTH"] = GetFieldAsString(rowI, "DEPTH");
				// Items whose VATRATE reads "0" get tax code T0; all others get the section's
				// code.
				h1["TAXCODE"] = GetFieldAsString(rowI, "VATRATE") == "0" ? "T0" : sVatCode;
				h1["PGNAME"] = sRange;
				h1["TYPEI"] = 0;
				h1["LEFT"] = "N";
				h1["RIGHT"] = "N";
				h1["FTPROP1"] = "Unhinged";
				if (GetFieldAsString(rowI, "FTPROP1") == "Left")
				{
					h1["FTPROP1"] = "Left";
					h1["LEFT"] = "Y";
				}
				if (GetFieldAsString(rowI, "FTPROP1") == "Right")
				{
					h1["FTPROP1"] = "Right";
					h1["RIGHT"] = "Y";
				}
				h1["MANNOTES"] = GetFieldAsString(rowI, "MANNOTES");
				// A child door or drawer is made by the door supplier
				if (nMakeInSupp != -1 && nParent != 0 && kWhat == 1 && (sName.ToLower().Contains("door") || sName.ToLower().Contains("drawer")) && GetFieldAsString(rowI, "WIDTH") != "" && GetFieldAsString(rowI, "HEIGHT") != "")
				{
					int nDoorW = Convert.ToInt32(GetFieldAsDouble(rowI, "WIDTH"));
					int nDoorH = Convert.ToInt32(GetFieldAsDouble(rowI, "HEIGHT"));
					// Looks for a supplier-20 product within 5 either way of the rounded size, so
					// a 596 wide door matches widths 591 to 601.
					DataTable dtDoor = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM PGOODS WHERE SUPP=" + nPostToItemId.ToString() + " and WIDTH>=" + (nDoorW - 5).ToString() + " and WIDTH<=" + (nDoorW + 5).ToString() + " and HEIGHT>=" + (nDoorH - 5).ToString() + " and HEIGHT<=" + (nDoorH + 5).ToString());
					// Without a match the name is built from the size, height first, for example
					// "720x596 door".
					string sDoor = dtDoor.Rows.Count > 0 ? GetFieldAsString(dtDoor.Rows[0], "NAME1") : nDoorH.ToString() + "x" + nDoorW.ToString() + " door";
					// The "g" suffix is added once for names containing Glass or Frame, a
					// case-sensitive check.
					h1["NAME1"] = (sName.Contains("Glass") || sName.Contains("Frame")) && !sDoor.EndsWith("g") ? sDoor + "g" : sDoor;
					h1["SUPP"] = nMakeInSupp;
					h1["TYPEI"] = 10;
				}
				// SREF3 keeps the JSON item ID, so existing lines can be matched and the final
				// cleanup can target imported lines only.
				h1["SREF3"] = GetFieldAsString(rowI, "ID");
				bool bAdd = true;
				if (dtItems.Rows.Count > 0)
				{
					// When the order already has lines, the returned hashtable replaces h1, and a
					// null result means the item must not be inserted.
					h1 = kCheckIfAlreadyThere(kBID, kToken, kUserID, h1, dtItems, sName1, GetFieldAsString(rowI, "ID"), kWhat);
					if (h1 == null) bAdd = false;
				}
				// Items whose source CODE is blank are never inserted, whatever code h1 carries.
				if (bAdd && GetFieldAsString(rowI, "CODE").Trim() != "")
					QueryOpen(1, kBID, kToken, kUserID, GenerateInsertStr("OGOODS", "ID", h1));
			}
			if (sSOLA == "1") // panels and fillers go to the end of the list
			{
				// The new position is one past the highest WHAT=1 position, or 1 when there are
				// none.
				DataTable dtMax = QueryOpen(1, kBID, kToken, kUserID, "SELECT MAX(COALESCE(POS,0)) as MP FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " AND WHAT=1");
				int nMaxPos = (dtMax.Rows.Count > 0 ? GetFieldAsInt(dtMax.Rows[0], "MP") : 0) + 1;
				// Firebird's CONTAINING matches case-insensitively. Every matching line of the
				// order is moved to WHAT=1 and given the same last position.
				foreach (DataRow rowP in QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " AND (NAME containing 'Panel' or NAME containing 'Filler')").Rows)
					QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET WHAT=1,POS=" + nMaxPos.ToString() + " WHERE ID=" + GetFieldAsString(rowP, "ID"));
			}
			// Only runs when there were lines before the import, removing imported lines that this
			// run did not mark through OFTI5.
			if (dtItems.Rows.Count > 0)
				QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString() + " and OFTI5 is null and SREF3 is not null");
			// The method returns 0 on every path that completes; failures surface as exceptions.
			return 0;
		}
	}
}
