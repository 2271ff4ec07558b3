/*
 * Reads and writes Firebird databases for SmartFB and builds the SQL text sent to them. A database
 * location is a Firebird connection string. Numbers 1 to 3 take it from dbor.txt, dbcl.txt or
 * dbstr.txt, found in the application folder or else in the install folder read from the registry.
 * Number 0 takes it from the first line of Bin\SmartAS.ini. The query methods turn that string
 * into a pooled FbConnection with the environment login, fill a DataTable and rewrite blob
 * columns, and in two of the three also date columns, as strings. GetBID keeps fetched customer
 * rows in a DataTable stored as AppDomain data, so later lookups in the process skip the database.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Smart
{
    public partial class SmartFB
    {
        // The Firebird login: Firebird's client settings ISC_USER and ISC_PASSWORD, else SYSDBA/masterkey.
        private static string FBUser => Environment.GetEnvironmentVariable("ISC_USER") ?? "SYSDBA";
        private static string FBPassword => Environment.GetEnvironmentVariable("ISC_PASSWORD") ?? "masterkey";

        /// <summary>
        /// Returns the zero-based line Line of Bin\SmartAS.ini in the application folder, or an
        /// empty string when the file has fewer lines. The whole file is read either way.
        /// </summary>
        private string ReadFile(string kBID, int Line)
        {
            string sLine = "";
            string sRes = "";
            int i;
            ArrayList arrText = new ArrayList();
            StreamReader objReader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bin", "SmartAS.ini"));
            i = 0;
            while (objReader.Peek() > -1)
            {
                sLine = objReader.ReadLine();
                arrText.Add(sLine);
                if (i == Line) sRes = sLine;
                i += 1;
            }
            objReader.Close();
            return sRes;
        }

        /// <summary>
        /// Returns the connection string that GetSMARTConnStr gives for database number kType.
        /// </summary>
        public string GetBIDDBBath(string kBID, int kType)
        {
            string sRes = "";
            sRes = GetSMARTConnStr(kType);
            return sRes;
        }

        /// <summary>
        /// Returns a one-row table with the GSCUSTOMERS columns for one customer. The row comes
        /// from the AppDomain cache when it is there; otherwise it comes from database 0 and is
        /// then added to the cache. When kPar1 is 1 the key is matched against the numeric ID
        /// column; any other value matches the CID text. When nothing matches, the empty query
        /// result is returned and nothing is cached, so the next call queries again.
        /// </summary>
        public DataTable GetBID(string kBIDS, int kPar1)
        {
            string sSQL;
            DataTable objDT2 = null;
            // The cache is shared by every SmartFB instance in the AppDomain. Its columns follow
            // the SELECT list below in order, because rows are copied between the two by position
            // through ItemArray.
            DataTable objCust = AppDomain.CurrentDomain.GetData("GSCUSTOMERS") as DataTable;
            if (objCust is null)
            {
                objCust = new DataTable();
                objCust.Columns.Add(NewField("ID", "System.Int32"));
                objCust.Columns.Add(NewField("CID", "System.String"));
                objCust.Columns.Add(NewField("CFOLDER", "System.String"));
                objCust.Columns.Add(NewField("CDBDATA1FILE", "System.String"));
                objCust.Columns.Add(NewField("CDBDATAFILE", "System.String"));
                objCust.Columns.Add(NewField("CDBDATASTRFILE", "System.String"));
                objCust.Columns.Add(NewField("CDATA", "System.String"));
                objCust.Columns.Add(NewField("CDBSUPPFILE", "System.String"));
                objCust.Columns.Add(NewField("CNAME", "System.String"));
                objCust.Columns.Add(NewField("CNUMUSERSALLOWED", "System.Int32"));
                objCust.Columns.Add(NewField("ALLOWEDAPPS", "System.String"));
                objCust.Columns.Add(NewField("KBBCPARTNER", "System.Int32"));
                objCust.Columns.Add(NewField("SUBTYPEAPPS", "System.Int32"));
                objCust.Columns.Add(NewField("APPROVEEMAIL", "System.String"));
                objCust.Columns.Add(NewField("CPHONE", "System.String"));
                objCust.Columns.Add(NewField("CREMCONN", "System.String"));

                AppDomain.CurrentDomain.SetData("GSCUSTOMERS", objCust);
            }

            DataRow objCustRow = null;
            string sField = "CID";
            if (kPar1==1) sField = "ID";

            //Дали съществува в DataTable-a, да не се достъпва Hostinga   
            if (objCust != null)
            {
                DataRow[] objRow = null;
                if (kPar1 == 1)
                {
                    // The ID filter is built without quotes, as in "ID=42", so kBIDS must be a
                    // number here. In either branch, a filter that DataTable.Select cannot parse
                    // drops the whole cache before the message is rethrown, so the next call
                    // rebuilds it empty.
                    try
                    {
                        objRow = objCust.Select(sField + "=" + kBIDS);
                    }
                    catch (Exception ex)
                    {
                        AppDomain.CurrentDomain.SetData("GSCUSTOMERS", null);
                        throw new Exception(ex.Message);
                    }
                }
                else
                {
                    try
                    {
                        objRow = objCust.Select(sField + "='" + kBIDS + "'");
                    } catch (Exception ex)
                    {
                        AppDomain.CurrentDomain.SetData("GSCUSTOMERS", null);
                        throw new Exception(ex.Message);
                    }
                }

                // Only the first match is used. Select returns an empty array, not null, when
                // nothing matches.
                if (objRow.Length != 0)
                {
                    objCustRow = objRow[0];
                }
            }

            if (objCustRow == null)
            {
                sSQL = "SELECT ID,CID,CFOLDER,CDBDATA1FILE,CDBDATAFILE,CDBDATASTRFILE,CDATA,CDBSUPPFILE,CNAME,CNUMUSERSALLOWED,ALLOWEDAPPS,KBBCPARTNER,SUBTYPEAPPS,APPROVEEMAIL,CPHONE,CREMCONN FROM GSCUSTOMERS WHERE CID='" + (kBIDS ?? "").Replace("'", "''") + "'";
                if (kPar1==1)
                {
                    int iBID;
                    // When kBIDS is not a whole number, TryParse leaves iBID at 0 and the query
                    // asks for ID=0.
                    int.TryParse(kBIDS, out iBID);
                    sSQL = "SELECT ID,CID,CFOLDER,CDBDATA1FILE,CDBDATAFILE,CDBDATASTRFILE,CDATA,CDBSUPPFILE,CNAME,CNUMUSERSALLOWED,ALLOWEDAPPS,KBBCPARTNER,SUBTYPEAPPS,APPROVEEMAIL,CPHONE,CREMCONN FROM GSCUSTOMERS WHERE ID=" + iBID;
                }
                // QueryOpen1 returns this result with its date and blob columns already converted
                // to strings.
                objDT2 = QueryOpen1(0, "", sSQL);
                if (objDT2.Rows.Count > 0)
                {
                    // Because the cached row holds both ID and CID, a later call finds it by
                    // either key without a query.
                    DataRow dr = objCust.NewRow();
                    dr.ItemArray = objDT2.Rows[0].ItemArray;
                    objCust.Rows.Add(dr);
                }
            } else
            {
                // A separate table is built, so the caller gets its own row, and changes to it do
                // not reach the cache.
                objDT2 = new DataTable();
                objDT2.Columns.Add(NewField("ID", "System.Int32"));
                objDT2.Columns.Add(NewField("CID", "System.String"));
                objDT2.Columns.Add(NewField("CFOLDER", "System.String"));
                objDT2.Columns.Add(NewField("CDBDATA1FILE", "System.String"));
                objDT2.Columns.Add(NewField("CDBDATAFILE", "System.String"));
                objDT2.Columns.Add(NewField("CDBDATASTRFILE", "System.String"));
                objDT2.Columns.Add(NewField("CDATA", "System.String"));
                objDT2.Columns.Add(NewField("CDBSUPPFILE", "System.String"));
                objDT2.Columns.Add(NewField("CNAME", "System.String"));
                objDT2.Columns.Add(NewField("CNUMUSERSALLOWED", "System.Int32"));
                objDT2.Columns.Add(NewField("ALLOWEDAPPS", "System.String"));
                objDT2.Columns.Add(NewField("KBBCPARTNER", "System.Int32"));
                objDT2.Columns.Add(NewField("SUBTYPEAPPS", "System.Int32"));
                objDT2.Columns.Add(NewField("APPROVEEMAIL", "System.String"));
                objDT2.Columns.Add(NewField("CPHONE", "System.String"));
                objDT2.Columns.Add(NewField("CREMCONN", "System.String"));

                DataRow dr = objDT2.NewRow();
                dr.ItemArray = objCustRow.ItemArray;
                objDT2.Rows.Add(dr);
            }

            return objDT2;
        }

        /// <summary>
        /// Builds a Firebird CASE expression that turns the date in kField into the year, a slash
        /// and a two-digit month. A March value yields year || '/03'. A NULL date matches no WHEN
        /// and gives NULL. kField is used both inside the expression and as the alias, so it must
        /// be a plain column name.
        /// </summary>
        public string SQLYearMonth(string kField)
        {
            string sRes = "(CASE (EXTRACT(MONTH FROM " + kField + "))" + Environment.NewLine;
            sRes = sRes + " WHEN 1 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '01'" + Environment.NewLine;
            sRes = sRes + " WHEN 2 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '02'" + Environment.NewLine;
            sRes = sRes + " WHEN 3 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '03'" + Environment.NewLine;
            sRes = sRes + " WHEN 4 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '04'" + Environment.NewLine;
            sRes = sRes + " WHEN 5 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '05'" + Environment.NewLine;
            sRes = sRes + " WHEN 6 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '06'" + Environment.NewLine;
            sRes = sRes + " WHEN 7 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '07'" + Environment.NewLine;
            sRes = sRes + " WHEN 8 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '08'" + Environment.NewLine;
            sRes = sRes + " WHEN 9 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '09'" + Environment.NewLine;
            sRes = sRes + " WHEN 10 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '10'" + Environment.NewLine;
            sRes = sRes + " WHEN 11 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '11'" + Environment.NewLine;
            sRes = sRes + " WHEN 12 THEN EXTRACT(YEAR FROM " + kField + ") || '/' || '12'" + Environment.NewLine;
            sRes = sRes + " ELSE NULL" + Environment.NewLine;
            sRes = sRes + " END) AS " + kField + Environment.NewLine;
            return sRes;
        }
        /// <summary>
        /// Works like SQLYearMonth but gives a number: year*100 plus the month, so July gives
        /// year*100+7 and the values sort in calendar order. The alias is kField with _NUM
        /// appended.
        /// </summary>
        public string SQLYearMonthToNum(string kField)
        {
            string sRes = "(CASE (EXTRACT(MONTH FROM " + kField + "))" + Environment.NewLine;
            sRes = sRes + " WHEN 1 THEN EXTRACT(YEAR FROM " + kField + ")*100+1*1" + Environment.NewLine;
            sRes = sRes + " WHEN 2 THEN EXTRACT(YEAR FROM " + kField + ")*100+2*1" + Environment.NewLine;
            sRes = sRes + " WHEN 3 THEN EXTRACT(YEAR FROM " + kField + ")*100+3*1" + Environment.NewLine;
            sRes = sRes + " WHEN 4 THEN EXTRACT(YEAR FROM " + kField + ")*100+4*1" + Environment.NewLine;
            sRes = sRes + " WHEN 5 THEN EXTRACT(YEAR FROM " + kField + ")*100+5*1" + Environment.NewLine;
            sRes = sRes + " WHEN 6 THEN EXTRACT(YEAR FROM " + kField + ")*100+6*1" + Environment.NewLine;
            sRes = sRes + " WHEN 7 THEN EXTRACT(YEAR FROM " + kField + ")*100+7*1" + Environment.NewLine;
            sRes = sRes + " WHEN 8 THEN EXTRACT(YEAR FROM " + kField + ")*100+8*1" + Environment.NewLine;
            sRes = sRes + " WHEN 9 THEN EXTRACT(YEAR FROM " + kField + ")*100+9*1" + Environment.NewLine;
            sRes = sRes + " WHEN 10 THEN EXTRACT(YEAR FROM " + kField + ")*100+10*1" + Environment.NewLine;
            sRes = sRes + " WHEN 11 THEN EXTRACT(YEAR FROM " + kField + ")*100+11*1" + Environment.NewLine;
            sRes = sRes + " WHEN 12 THEN EXTRACT(YEAR FROM " + kField + ")*100+12*1" + Environment.NewLine;
            sRes = sRes + " ELSE NULL" + Environment.NewLine;
            sRes = sRes + " END) AS " + kField + "_NUM" + Environment.NewLine;
            return sRes;
        }

        /// <summary>
        /// Makes a writable, non-unique column whose type comes from Type.GetType. It therefore
        /// needs a full type name such as "System.Int32", because a short name like "int" does not
        /// resolve.
        /// </summary>
        public DataColumn NewField(string kFName, string kFType)
        {
            DataColumn iDTColumn = new DataColumn();
            iDTColumn.DataType = System.Type.GetType(kFType);
            iDTColumn.ColumnName = kFName;
            iDTColumn.ReadOnly = false;
            iDTColumn.Unique = false;
            return iDTColumn;
        }


        /// <summary>
        /// Returns the ID of the first CLIENT row in database 2 whose PHONE and EMAIL both match
        /// exactly, or -1 when none does. Quotes are doubled so a value like it's stays one
        /// literal, and a null argument is compared as an empty string.
        /// </summary>
        public int GetClientID(string phone, string email)
        {
            int result = -1;

            DataTable dt = ReqQueryOpen(GetDBPath(2), "SELECT ID FROM CLIENT WHERE PHONE='" + (phone ?? "").Replace("'", "''") + "' AND EMAIL='" + (email ?? "").Replace("'", "''") + "'");

            if (dt.Rows.Count > 0)
            {
                result = GetFieldAsInt(dt.Rows[0], "ID");
            }

            return result;
        }

        /// <summary>
        /// Returns GetSMARTConnStr(kDB). Numbers 1 to 3 give a connection string; 4 gives the
        /// folder holding Options.ini, ending in a separator.
        /// </summary>
        public string GetDBPath(int kDB)
        {
            string sConnStr  = "";
            string data = AppDomain.CurrentDomain.BaseDirectory + @"\Bin\connect.ini";

            string sDBDataFile = "";
            string sDBDataStr = "";
           
            string sDBDataId = "";

            string sBID = "";
            sConnStr = GetSMARTConnStr(kDB);
            return sConnStr;
        }

        /// <summary>
        /// DBNull gives an empty string. Any other value goes through its own ToString, so dates
        /// come out in the current culture's format.
        /// </summary>
        public string GetFieldAsString(DataRow kRow, string kField)
        {
            string sRes = "";
            if (!(kRow[kField] is System.DBNull)) sRes = kRow[kField].ToString();
            return sRes;
        }

        /// <summary>
        /// Returns 0 for DBNull or empty text. Otherwise Convert.ToInt32 is used, so a decimal is
        /// rounded and non-numeric text throws FormatException.
        /// </summary>
        public int GetFieldAsInt(DataRow kRow, string kField)
        {
            int iRes = 0;
            if (kRow[kField] is System.DBNull) { return iRes; }
            if (kRow[kField].ToString() != "")
                iRes = Convert.ToInt32(kRow[kField]);
            return iRes;
        }

        public string kDatatTableToJson(DataTable dt)
        {
            string json = "";
            foreach (DataRow dr in dt.Rows)
            {
                string rows = "{";
                foreach (DataColumn dc in dt.Columns)
                {
                    string key = dc.ColumnName.Trim();
                    string value = GetFieldAsString(dr, dc.ColumnName);
                    rows = rows + key + ":'" + value + "',"; 

                } rows += "}";
                json += rows;                
            }
            json = json ?? "";
            return "[\"11\",\"22\"]";
        }

        /// <summary>
        /// Splits kConstr at every ':' and '/' and returns the second piece as the port when it has
        /// 2 to 5 characters, else 0. For example, "server/3051:D:\db\x.fdb" splits into server,
        /// 3051, D and \db\x.fdb, giving 3051, while "D:\db\x.fdb" has a second piece longer than 5
        /// and gives 0. kConstr must contain ':' or '/', and a second piece of 2 to 5 characters
        /// must be digits.
        /// </summary>
        private int GetConnectionPort(String kConstr)
        {
            string sPort = "";
            int iPort = 0;
            sPort = kConstr.Split(new Char[] { ':', '/' })[1];
            if (sPort.Length > 1 && sPort.Length <= 5) iPort = Convert.ToInt32(sPort);
            return iPort;
        }
        /// <summary>
        /// Runs kSQL against kConnStr and returns a copy in which every date and blob column is a
        /// string. The connection is closed in the finally block, so when Fill throws, the
        /// exception propagates and the connection is still closed.
        /// </summary>
        public DataTable ReqQueryOpen(string kConnStr, string kSQL)
        {
            DataTable result = null;
            DataTable QTable = new DataTable();
            FbCommand objFBSQLCommand;
            FbConnection objFBConnection;
            FbDataAdapter objFBDataAdapter;
            FbConnectionStringBuilder objFBConn = new FbConnectionStringBuilder();

            int iPort = GetConnectionPort(kConnStr);

            string sBID = "";
            objFBConn.UserID = FBUser;
            objFBConn.Password = FBPassword;
            objFBConn.Pooling = true;
            objFBConn.Database = kConnStr;
            objFBConn.ServerType = FbServerType.Default;

            if (iPort != 0)
                objFBConn.Port = iPort;

            objFBConnection = new FbConnection(objFBConn.ToString());
            objFBDataAdapter = new FbDataAdapter();

            objFBDataAdapter.SelectCommand = new FbCommand(kSQL, objFBConnection);

            try
            {
                objFBDataAdapter.Fill(QTable);
                // Clone copies only the schema. A column's type can only change while the table
                // holds no data, which is why the types are switched before any row is imported.
                result = QTable.Clone();

                foreach (DataColumn column in result.Columns)
                {
                    if (column.DataType == typeof(DateTime))
                    {
                        column.DataType = typeof(string);
                    }

                    if (column.DataType == typeof(byte[]))
                    {
                        column.DataType = typeof(string);
                    }
                }

                foreach (DataRow row in QTable.Rows)
                {
                    // The imported values for the converted columns are then replaced in this new
                    // last row: blobs are decoded as UTF-8 and dates are written as text, and
                    // DBNull stays DBNull.
                    result.ImportRow(row);

                    DataRow rw = result.Rows[result.Rows.Count - 1];

                    foreach (DataColumn col in QTable.Columns)
                    {
                        if (col.DataType == typeof(byte[]))
                        {
                            if (row[col.ColumnName] is System.DBNull) { }
                            else
                            {
                                rw[col.ColumnName] = Encoding.UTF8.GetString((byte[])row[col.ColumnName]);
                            }
                        }

                        if (col.DataType == typeof(DateTime))
                        {
                            // ToString of DBNull is empty, so the first space-separated token is
                            // empty only for a null date, which is skipped.
                            string sSpl = row[col.ColumnName].ToString();
                            sSpl = sSpl.Split(' ')[0];
                            if (sSpl != "")
                            {
                                DateTime foo = (DateTime)row[col.ColumnName];
                                // A date with no hour, minute or second gets dd/MM/yyyy; any other
                                // gets the time added as well. Milliseconds are neither checked
                                // nor shown, and the / is the current culture's date separator.
                                if (foo.Hour == 0 && foo.Minute == 0 && foo.Second == 0)
                                    rw[col.ColumnName] = foo.ToString("dd/MM/yyyy");
                                else
                                    rw[col.ColumnName] = foo.ToString("dd/MM/yyyy HH:mm:ss");
                            }
                        }
                    }
                }
            }
            finally
            {
                objFBConnection.Close();
            }

            return result;

        }
        /// <summary>
        /// Works like ReqQueryOpen, except that date columns keep their DateTime type; only blob
        /// columns become UTF-8 strings.
        /// </summary>
        public DataTable ReqQueryOpen1(string kConnStr, string kSQL)
        {
            DataTable result = null;
            DataTable QTable = new DataTable();
            FbCommand objFBSQLCommand;
            FbConnection objFBConnection;
            FbDataAdapter objFBDataAdapter;
            FbConnectionStringBuilder objFBConn = new FbConnectionStringBuilder();

            int iPort = GetConnectionPort(kConnStr);

            string sBID = "";
            objFBConn.UserID = FBUser;
            objFBConn.Password = FBPassword;
            objFBConn.Pooling = true;
            objFBConn.Database = kConnStr;
            objFBConn.ServerType = FbServerType.Default;

            if (iPort != 0)
                objFBConn.Port = iPort;

            objFBConnection = new FbConnection(objFBConn.ToString());
            objFBDataAdapter = new FbDataAdapter();

            objFBDataAdapter.SelectCommand = new FbCommand(kSQL, objFBConnection);

            try
            {
                objFBDataAdapter.Fill(QTable);
                result = QTable.Clone();

                foreach (DataColumn column in result.Columns)
                {

                    if (column.DataType == typeof(byte[]))
                    {
                        column.DataType = typeof(string);
                    }
                }

                foreach (DataRow row in QTable.Rows)
                {
                    result.ImportRow(row);

                    DataRow rw = result.Rows[result.Rows.Count - 1];

                    foreach (DataColumn col in QTable.Columns)
                    {

                        if (col.DataType == typeof(byte[]))
                        {
                            if (row[col.ColumnName] is System.DBNull) { }
                            else
                            {
                                rw[col.ColumnName] = Encoding.UTF8.GetString((byte[])row[col.ColumnName]);
                            }
                        }

                    }
                }
            }
            finally
            {
                objFBConnection.Close();
            }

            return result;

        }

        /// <summary>
        /// Chooses the database location the way QueryOpen1 does. kAPIID 0 takes the second ';'
        /// field of the first line of Bin\SmartAS.ini, whatever kBID is, so "x;srv/3050:D:\a.fdb"
        /// gives srv/3050:D:\a.fdb. A positive kAPIID goes to GetSMARTConnStr; when kBID is "0"
        /// both branches run and the later one wins. A negative kAPIID gives an empty string.
        /// </summary>
        public string GetDBPathOData(int kAPIID, string kBID)
        {
            var result = "";
            if ((kBID == "" || kBID == "0") && kAPIID > 0)
            {
                result = GetDBPath(kAPIID);

            }
            if (kBID != "" && kAPIID > 0)
            {
                result = GetBIDDBBath(kBID, kAPIID);
            }
            if (kAPIID == 0)
            {
                string sGBData = ReadFile("0", 0);
                result = sGBData.Split(';')[1];
            }
            return result;
        }

        /// <summary>
        /// Resolves the database as GetDBPathOData does, holding the connection string in result,
        /// then runs kSQL with the same date and blob conversion as ReqQueryOpen.
        /// </summary>
        public DataTable QueryOpen1(int kAPIID, string kBID, string kSQL)
        {
            var result = "";
            if ((kBID == "" || kBID == "0") && kAPIID > 0)
            {
                result = GetDBPath(kAPIID);

            }
            if (kBID != "" && kAPIID > 0)
            {
                result = GetBIDDBBath(kBID, kAPIID);
            }
            if (kAPIID == 0)
            {
                string sGBData = ReadFile("0", 0);
                sGBData = sGBData.Split(';')[1];
                result = sGBData;
            }
            DataTable objTable = null;

            DataTable QTable = new DataTable();
            FbCommand objFBSQLCommand;
            FbConnection objFBConnection;
            FbDataAdapter objFBDataAdapter;
            FbConnectionStringBuilder objFBConn = new FbConnectionStringBuilder();

            int iPort = GetConnectionPort(result);

            string sBID = "";
            objFBConn.UserID = FBUser;
            objFBConn.Password = FBPassword;
            objFBConn.Pooling = true;
            objFBConn.Database = result;
            objFBConn.ServerType = FbServerType.Default;

            if (iPort != 0)
                objFBConn.Port = iPort;

            objFBConnection = new FbConnection(objFBConn.ToString());
            objFBDataAdapter = new FbDataAdapter();

            objFBDataAdapter.SelectCommand = new FbCommand(kSQL, objFBConnection);

            try
            {
                objFBDataAdapter.Fill(QTable);
                objTable = QTable.Clone();

                foreach (DataColumn column in objTable.Columns)
                {
                    if (column.DataType == typeof(DateTime))
                    {
                        column.DataType = typeof(string);
                    }

                    if (column.DataType == typeof(byte[]))
                    {
                        column.DataType = typeof(string);
                    }
                }

                foreach (DataRow row in QTable.Rows)
                {
                    objTable.ImportRow(row);

                    DataRow rw = objTable.Rows[objTable.Rows.Count - 1];

                    foreach (DataColumn col in QTable.Columns)
                    {
                        if (col.DataType == typeof(byte[]))
                        {
                            if (row[col.ColumnName] is System.DBNull) { }
                            else
                            {
                                rw[col.ColumnName] = Encoding.UTF8.GetString((byte[])row[col.ColumnName]);
                            }
                        }

                        if (col.DataType == typeof(DateTime))
                        {
                            string sSpl = row[col.ColumnName].ToString();
                            sSpl = sSpl.Split(' ')[0];
                            if (sSpl != "")
                            {
                                DateTime foo = (DateTime)row[col.ColumnName];
                                if (foo.Hour == 0 && foo.Minute == 0 && foo.Second == 0)
                                    rw[col.ColumnName] = foo.ToString("dd/MM/yyyy");
                                else
                                    rw[col.ColumnName] = foo.ToString("dd/MM/yyyy HH:mm:ss");
                            }
                        }
                    }
                }
            }
            finally
            {
                objFBConnection.Close();
            }

            return objTable;

        }

        /// <summary>
        /// Collects the lines of Options.ini that follow a line equal to kSection, ignoring case,
        /// up to the next blank line or the next line starting with '['. kSection is compared with
        /// the whole untrimmed line, so it must include the brackets, as in "[Orders]". The header
        /// itself is not added, because bFound is tested before the header sets it.
        /// </summary>
        public ArrayList GetGridCols(string kSection)
        {
            ArrayList arrColumns = new ArrayList();
            string sLine;
            string sDAFolder = GetDBPath(4);
            bool bFound = false;
            int i;
            // For number 4, GetDBPath returns a folder that already ends in a separator.
            StreamReader objReader = new StreamReader(sDAFolder + "Options.ini");
            i = 0;
            while (objReader.Peek() > -1)
            {
                sLine = objReader.ReadLine();
                if (bFound)
                {
                    if (sLine.Trim()=="" || sLine.StartsWith("[")) bFound = false;
                    else
                    arrColumns.Add(sLine);
                }
                if (sLine.ToLower()==kSection.ToLower()) bFound = true;
                i += 1;
            }
            objReader.Close();
            return arrColumns;
        }

        /// <summary>
        /// Splits each section line on '=' and ';'. For "Name=120;L;Customer" the pieces are Name,
        /// 120, L and Customer, giving FIELDNAME NAME, FIELDSIZE 120 and DISPLAYNAME Customer. Each
        /// line needs at least four pieces, and the second must be a whole number because it goes
        /// into an Int32 column.
        /// </summary>
        public DataTable GetGridColsDT(string kSection)
        {
            DataTable objNew = new DataTable();
            objNew.Columns.Add(NewField("FIELDNAME", "System.String"));
            objNew.Columns.Add(NewField("DISPLAYNAME", "System.String"));
            objNew.Columns.Add(NewField("FIELDSIZE", "System.Int32"));
            ArrayList arrCol = GetGridCols(kSection);
            foreach (string sCol in arrCol) {
                if (sCol.Trim() != "")
                {
                    string [] sLine = sCol.Split('=', ';');
                    DataRow objRow = objNew.NewRow();
                    objRow["FIELDNAME"] = sLine[0].ToString().ToUpper();
                    objRow["DISPLAYNAME"] = sLine[3].ToString();
                    objRow["FIELDSIZE"] = sLine[1].ToString();
                    objNew.Rows.Add(objRow);
                }
            }

            return objNew;
        }

        /// <summary>
        /// Uses the dictionary keys, in enumeration order and unquoted, as column names. Each value
        /// is trimmed, has its quotes doubled and is wrapped in quotes; a null or blank value
        /// becomes null. For table T, {NAME: "it's", CODE: " "} gives INSERT INTO T (NAME,CODE)
        /// VALUES ('it''s',null). An empty dictionary returns an empty string.
        /// </summary>
        public string GenerateInsertStr(string kTable, Dictionary<string, string> results, string kExclude)
        {
            string result = "";
            string values = "";
            foreach (KeyValuePair<string, string> kvp in results)
            {
                string a = "";
                if (kvp.Value != null)
                {
                    a = kvp.Value.ToString().Trim();
                    if (a.Contains("'"))
                    {
                        a = a.Replace("'", "''");
                    }
                }

                if (result == "")
                {
                    result = kvp.Key;
                    if (a != "") { values = "'" + a + "'"; }
                    else { values = "null"; }
                }
                else
                {
                    result = result + "," + kvp.Key;
                    if (a != "") { values = values + ",'" + a + "'"; }
                    else { values += ",null"; }
                }

            }

            string sSQL = "";

            if (result != "" && values != "")
            {
                sSQL = "INSERT INTO " + kTable + " (" + result + ") VALUES (" + values + ")";
            }
            return sSQL;
        }
        /// <summary>
        /// Uses the same value rules as GenerateInsertStr. With kID 5, {NAME: "x", CODE: ""} gives
        /// UPDATE T SET NAME='x',CODE=null WHERE ID=5, and an empty dictionary returns an empty
        /// string.
        /// </summary>
        public string GenerateUpdateStr(string kTable, int kID, Dictionary<string, string> results, string kExclude)
        {
            string result = "";
            foreach (KeyValuePair<string, string> kvp in results)
            {
                string a = "";
                if (kvp.Value != null)
                {
                    a = kvp.Value.ToString().Trim();
                    if (a.Contains("'"))
                    {
                        a = a.Replace("'", "''");
                    }
                }

                if (result == "")
                {
                    if (a == "") result = kvp.Key + "=null";
                    else
                        result = kvp.Key + "=" + "'" + a + "'";
                }
                else
                {
                    if (a == "") { result = result + "," + kvp.Key + "=null"; }
                    else
                        result = result + "," + kvp.Key + "=" + "'" + a + "'";
                }
            }

            if (result != "")
            {
                result = "UPDATE " + kTable + " SET " + result + " WHERE ID=" + kID.ToString();
            }

            return result;
        }

        /// <summary>
        /// Reads the value "path" from a fixed key under HKEY_CURRENT_USER, removes the double
        /// quotes and returns its folder, so "C:\App\run.exe" in quotes gives C:\App. Returns an
        /// empty string when the key is missing.
        /// </summary>
        public string GetSMARTPath()
        {
            string sRes = "";
            Microsoft.Win32.RegistryKey objKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Ralrelia\Business Agenda\");
            if (!(objKey == null))
            {
                string sPath = objKey.GetValue("path").ToString();
                sPath = sPath.Replace("\"", "");
                sRes = Path.GetDirectoryName(sPath);
            }
            return sRes;
        }

        /// <summary>
        /// Maps kAPIID 1 to dbor.txt, 2 to dbcl.txt, 3 to dbstr.txt and 4 to Options.ini. When the
        /// file exists in the application folder, that folder replaces the registry one. For 1 to
        /// 3, the result is the third ';' field of the first line that has at least four fields and
        /// whose fourth is exactly "True". For example, "A;B;srv/3050:D:\x.fdb;True" gives
        /// srv/3050:D:\x.fdb. If no line matches, the result is empty.
        /// </summary>
        public string GetSMARTConnStr(int kAPIID)
        {
            string sRes = "";
            string sFile = "";
            string sSmartPath = GetSMARTPath();
            if (kAPIID == 1) { sFile = "dbor.txt"; }
            if (kAPIID == 2) { sFile = "dbcl.txt"; }
            if (kAPIID == 3) { sFile = "dbstr.txt"; }
            if (kAPIID == 4) { sFile = "Options.ini"; }
            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFile))) { sSmartPath = AppDomain.CurrentDomain.BaseDirectory; }
            // For Options.ini only the folder is returned. TrimEnd removes any trailing slashes,
            // so the result ends in exactly one separator.
            if (kAPIID == 4) { return sSmartPath.TrimEnd('\\', '/') + Path.DirectorySeparatorChar; }
            StreamReader objReader = new StreamReader(Path.Combine(sSmartPath, sFile));
            while (objReader.Peek() > -1)
            {
                string sLine = objReader.ReadLine();
                string[] split = sLine.Split(';');
                if (split.Length > 3)
                {
                    if (sRes == "" && split[3] == "True")
                    {
                        sRes = split[2];
                    }
                }
            }
            objReader.Close();

            return sRes;
        }
        /// <summary>
        /// Steps the generator named kGen_Name by 1 on a separate pooled connection and returns the
        /// new value, or -1 if no row comes back. Generator steps are not undone by a rollback, and
        /// this one runs outside any caller transaction, so a number that is taken but never used
        /// leaves a gap.
        /// </summary>
        public int GetNextID(int kDatabase, string kBID, string kToken, int kUserID, string kGen_Name)
        {
            int iRes=-1;
            string sConnStr;
            sConnStr = kGetConnStr(kDatabase, kBID, "");
            int iPort = GetConnectionPort(sConnStr);
            FbCommand objFBSQLCommand;
            FbConnection objFBConnection;
            FbDataAdapter objFBDataAdapter;
            FbConnectionStringBuilder objFBConn = new FbConnectionStringBuilder();

            objFBConn.UserID = FBUser;
            objFBConn.Password = FBPassword;
            objFBConn.Pooling = true;
            objFBConn.MinPoolSize = 0;
            objFBConn.MaxPoolSize = 100;
            objFBConn.ConnectionLifeTime = 240;
            objFBConn.Database = sConnStr;
            objFBConn.ServerType = FbServerType.Default;

            if (iPort != 0)
                objFBConn.Port = iPort;

            objFBConnection = new FbConnection(objFBConn.ToString());
            objFBDataAdapter = new FbDataAdapter();
            objFBDataAdapter.SelectCommand = new FbCommand("SELECT gen_id(" + kGen_Name + ", 1) AS ID FROM Rdb$database", objFBConnection);

            DataTable dt = new DataTable();
            try
            {
                objFBDataAdapter.Fill(dt);

                // Rdb$database has exactly one row, so the loop runs once.
                foreach (DataRow dr in dt.Select())
                {
                    iRes = Convert.ToInt32(dr["ID"]);
                }
            }
            finally
            {
                objFBConnection.Close();
            }

            return iRes;
        }

        /// <summary>
        /// Takes the same generator step as GetNextID, but on the caller's connection and
        /// transaction. It neither commits nor closes them, so kFBconn must already be open when a
        /// transaction is given.
        /// </summary>
        public int GetFBNextID(FbConnection kFBconn, FbTransaction kFBTran, string kGen_Name)
        {
            int iRes = -1;
            FbDataAdapter objFBDataAdapter = new FbDataAdapter();
            objFBDataAdapter.SelectCommand = new FbCommand("SELECT gen_id(" + kGen_Name + ", 1) AS ID FROM Rdb$database", kFBconn, kFBTran);
            
            DataTable dt = new DataTable();
            try
            {
                objFBDataAdapter.Fill(dt);

                foreach (DataRow dr in dt.Select())
                {
                    iRes = Convert.ToInt32(dr["ID"]);
                }

            }
            finally
            {
            }
            return iRes;
        }

        /// <summary>
        /// Writes each Hashtable key as a double-quoted Firebird identifier, which makes the name
        /// case-sensitive. A null or blank value becomes null; any other value keeps its spaces,
        /// has its quotes doubled and is wrapped in quotes. For example, {"Name": "it's"} with
        /// kPrimaryKey ID and kID 7 gives UPDATE T SET "Name"='it''s' Where ID=7.
        /// </summary>
        public string GenerateUpdateByIDStr(string kTable, string kPrimaryKey, Hashtable kAr, int kID)
        {
            string sSQL = "UPDATE " + kTable + " SET ";
            string sValue = "";
            int i = 0;
            foreach (string key in kAr.Keys)
            {
                sValue = "";
                if (kAr[key] != null)
                {
                    sValue = kAr[key].ToString();
                }
                if (sValue.Trim() == "")
                {
                    sValue = "null";
                }
                else
                {
                    if (sValue.Contains("'")) sValue = sValue.Replace("'", "''");
                    sValue = "'" + sValue + "'";
                }

                if (i == 0)
                    sSQL = sSQL + "\"" + key + "\"=" + sValue;
                else
                    sSQL = sSQL + ",\"" + key + "\"=" + sValue;
                i += 1;
            }

            sSQL = sSQL + " Where " + kPrimaryKey.ToString() + "=" + kID;
            return sSQL;

        }

        /// <summary>
        /// Returns BID, SID, PRLISTTYPE and ISIDM for supplier SID, with the last two defaulting to
        /// 0. The row is kD11 when given; otherwise it is read from SUPP in database 2, and when no
        /// row is found the defaults are kept. A DBNull column keeps its default. Other values must
        /// be whole numbers, because their text goes through Convert.ToInt32.
        /// </summary>
        public Hashtable CheckIfExternalSupplier(string kBID, string kToken, int kUserID, int SID, DataRow kD11, Hashtable kPars)
        {
            DataTable objTable = null;
            DataRow objRow = kD11;

            Hashtable arrPars = new Hashtable();
            arrPars.Add("BID", kBID);
            arrPars.Add("SID", SID);
            arrPars.Add("PRLISTTYPE", 0);
            arrPars.Add("ISIDM", 0);
            //Проверка дали доставчика е външиен от друга база
            if (kD11 == null)
            {
                objTable = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM SUPP WHERE ID=" + SID);
                if (objTable.Rows.Count > 0) objRow = objTable.Rows[0];
            }
            if (objRow != null)
            {
                if (!(objRow["ISIDM"] is System.DBNull))
                {
                    arrPars["ISIDM"] = Convert.ToInt32(objRow["ISIDM"].ToString());
                }
                if (!(objRow["PRLISTTYPE"] is System.DBNull))
                {
                    arrPars["PRLISTTYPE"] = Convert.ToInt32(objRow["PRLISTTYPE"].ToString());
                }
            }
            return arrPars;
        }

        /// <summary>
        /// Builds the column list and the value list in the same pass, so they line up whatever
        /// order the Hashtable uses. Every value must be non-null, because ToString is called on it
        /// directly. A blank value becomes null; any other is wrapped in quotes with its quotes
        /// doubled and is not trimmed.
        /// </summary>
        public string GenerateInsertStr(string kTable, string kPrimaryKey, Hashtable kAr)
        {
            string sSQL = "INSERT INTO " + kTable + " ";
            string sKeys = "";
            string sValues = "";
            string sValue = "";
            int i = 0;
            foreach (string key in kAr.Keys) { 
                sValue = kAr[key].ToString();
                if (sValue.Trim() == "")
                {
                    sValue = "null";
                }
                else
                {
                    if (sValue.Contains("'")) sValue = sValue.Replace("'", "''");
                    sValue = "'" + sValue + "'";
                }

                if (i==0)
                {
                    sValues = sValues + sValue;
                    sKeys = sKeys + "\"" + key + "\"";
                }
                else
                {
                    sValues = sValues + "," + sValue;
                    sKeys = sKeys + ",\"" + key + "\"";
                }
                i += 1;
            }
            sValues = "(" + sValues + ")";
            sKeys = "(" + sKeys + ")";
            sSQL = sSQL + sKeys + " VALUES " + sValues;
            return sSQL;
        }
        private string kGetConnStr(int kAPIID, string kBID, string Par1)
        {
            string sConnStr = "";
            sConnStr = GetSMARTConnStr(kAPIID);
            return sConnStr;
        } 
    }
}
