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
			dtOrders = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM ORDERS WHERE ORDERNO=" + kOrderno.ToString());
			dtItems = QueryOpen(1, kBID, kToken, kUserID, "SELECT * FROM OGOODS WHERE ORDERNO=" + kOrderno.ToString());
			if (dtItems.Rows.Count > 0)
				QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET OFTI5=null WHERE ORDERNO=" + kOrderno.ToString());
			int nProductId = Convert.ToInt32(dtOrders.Rows[0]["PRODUCTID"]);
			string sVatCode = GetVatCodeForSection(kBID, kToken, kUserID, kOrderno, nProductId, kWhat);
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
				if (kPars.ContainsKey("COEF"))
				{
					nCoef = Convert.ToDouble(kPars["COEF"].ToString());
					if (nCoef == 0) nCoef = 1.0;
				}
				if (kPars.ContainsKey("OPERATOR"))
					sOp = kPars["OPERATOR"].ToString();
			}
			double nVatPerc = 0;
			if (sPrices == "1") // nuzno proverit' na kakuju stavku NDS u ljubogo stolja
			{
				DataTable mVats;
				mVats = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VAT WHERE CODE='" + (sVatCode ?? "").Replace("'", "''") + "'");
				if (mVats.Rows.Count > 0)
				{
					nVatPerc = GetFieldAsDouble(mVats.Rows[0], "VAT_PERC");
					nVatPerc = nVatPerc / 100;
				}
			}
			DataTable dtSup;
			int nSuppTransferWhat = 0;
			kSupp = GetFieldAsInt(dtOrders.Rows[0], "SECTMAN" + kWhat.ToString());
			dtSup = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + kSupp.ToString());
			if (dtSup.Rows.Count > 0)
			{
				Hashtable mMap;
				mMap = CheckIfExternalSupplier(kBID, kToken, kUserID, kSupp, dtSup.Rows[0], null);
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
			return 0;
		}
	}
}
