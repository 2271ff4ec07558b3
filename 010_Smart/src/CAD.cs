/*
 * Reads order data from Firebird databases, updates it, and turns room XML into tables of
 * properties. Most database calls go through QueryOpen, which builds a pooled connection for each
 * call from kGetConnStr and GetConnectionPort and fills a DataTable. GetFBConnection and the
 * ExecuteFB methods instead run statements on an open connection and transaction that the caller
 * holds. The kCheckIfAlreadyThere methods compare one incoming item with an order's existing
 * OGOODS rows, then update a row, delete one, or fill an insert hashtable. GetArticadItemsSB,
 * kGetTagValue and CompareSBlocks1 flatten unit features out of the XML and match them against
 * saved blocks.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Drawing.Imaging;
using System.Net.Cache;
using FirebirdSql.Data;
using FirebirdSql.Data.FirebirdClient;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Timers;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Net.Http;
using System.Drawing.Text;

namespace Smart
{
    public partial class SmartFB
    {

        /// <summary>
        /// Builds the order's sub-type table with the columns ID, NAME, SUPP, PGC, PGQ and
        /// QUOTENAME from the multi-line TYPESUPP text of ORDERS. If that text yields no rows, it
        /// falls back to three fixed rows. Finally it fills in a supplier for the row with ID 10
        /// when that row has none.
        /// </summary>
        public DataTable GetSubTypes(string kBID, string kToken, int kUserID, int kOrderno)
        {
            DataTable dt = null;
            DataTable subtypes = new DataTable();


            // kOrderno is an int, so the concatenated SQL holds only digits. QueryOpen always
            // returns a table, possibly empty, so dt is not null below.
            dt = QueryOpen(1, kBID, kToken, kUserID, "SELECT TYPESUPP FROM ORDERS WHERE ORDERNO=" + kOrderno);

            subtypes.Columns.Add(NewField("ID", "System.Int32"));
            subtypes.Columns.Add(NewField("NAME", "System.String"));
            subtypes.Columns.Add(NewField("SUPP", "System.Int32"));
            subtypes.Columns.Add(NewField("PGC", "System.Int32"));
            subtypes.Columns.Add(NewField("PGQ", "System.Int32"));
            subtypes.Columns.Add(NewField("QUOTENAME", "System.String"));

            if (dt.Rows.Count > 0)
            {
                string x = dt.Rows[0]["TYPESUPP"].ToString();
                string NL = Environment.NewLine;
                // Splitting on each character of the newline string splits on CR and LF
                // separately, so a "\r\n" pair leaves an empty string between lines. The
                // empty-string check below drops those, along with truly blank lines.
                char[] splitchar = NL.ToCharArray();
                
                string[] s1 = x.Split(splitchar);

                int seq = 0;
                foreach (string s in s1)
                {
                    if (s != "")
                    {
                        // IDs start at 9 and rise by one only for non-empty lines, so the first
                        // three real lines get 9, 10 and 11 whatever blank lines lie between them.
                        // The fallback rows use the same numbers.
                        int typeid = 9 + seq;
                        seq++;

                        string name;
                        int supp;
                        int pgc;
                        int pgq;

                        DataRow newrow;

                        // Each line is pipe-separated as name|SUPP|PGC|PGQ|...|...|QUOTENAME, and
                        // the fifth and sixth fields are not read. Example: "Doors|12||3|||Std"
                        // gives NAME Doors, SUPP 12, PGC 0 (the blank becomes "0"), PGQ 3 and
                        // QUOTENAME Std.
                        string[] s2 = s.Split('|');

                        name = "";
                        if (s2.Length > 0) { name = s2[0]; }

                        string s3;
                        string s4;
                        string s5;
                        string quotetext = "";

                        s3 = "0";
                        // A missing or whitespace-only field becomes "0", so Convert.ToInt32 below
                        // sees a number for it.
                        if (s2.Length > 1) { s3 = s2[1]; if (s3.Trim() == "") { s3 = "0"; } }

                        s4 = "0";
                        if (s2.Length > 2) { s4 = s2[2]; if (s4.Trim() == "") { s4 = "0"; } }

                        s5 = "0";
                        if (s2.Length > 3) { s5 = s2[3]; if (s5.Trim() == "") { s5 = "0"; } }

                        quotetext = "";
                        // QUOTENAME comes from the seventh field only; a line with fewer than
                        // seven fields gets an empty string.
                        if (s2.Length > 6) { quotetext = s2[6]; }

                        supp = 0;
                        pgc = 0;
                        pgq = 0;

                        // Convert.ToInt32 throws FormatException on any non-blank field that is
                        // not an integer, which aborts the whole call.
                        supp = Convert.ToInt32(s3);
                        pgc = Convert.ToInt32(s4);
                        pgq = Convert.ToInt32(s5);

                        newrow = subtypes.NewRow();
                        newrow["ID"] = typeid;
                        newrow["NAME"] = name;
                        newrow["SUPP"] = supp;
                        newrow["PGC"] = pgc;
                        newrow["PGQ"] = pgq;
                        newrow["QUOTENAME"] = quotetext;
                        subtypes.Rows.Add(newrow);
                    }

                }
           }

            // Runs when TYPESUPP is empty or holds only blank lines. QUOTENAME is not set in these
            // rows, so it stays DBNull.
            if (subtypes.Rows.Count == 0)
            {
                DataRow newrow1;

                newrow1 = subtypes.NewRow();
                newrow1["ID"] = 9; ;
                newrow1["NAME"] = "Carcase Range";
                newrow1["SUPP"] = 0;
                newrow1["PGC"] = 0;
                newrow1["PGQ"] = 0;
                subtypes.Rows.Add(newrow1);

                newrow1 = subtypes.NewRow();
                newrow1["ID"] = 10; ;
                newrow1["NAME"] = "Door Range";
                newrow1["SUPP"] = 0;
                newrow1["PGC"] = 0;
                newrow1["PGQ"] = 0;
                subtypes.Rows.Add(newrow1);

                newrow1 = subtypes.NewRow();
                newrow1["ID"] = 11; ;
                newrow1["NAME"] = "Handle";
                newrow1["SUPP"] = 0;
                newrow1["PGC"] = 0;
                newrow1["PGQ"] = 0;
                subtypes.Rows.Add(newrow1);
            }

            // Runs after the fallback, so the default "Door Range" row with ID 10 can also receive
            // a supplier.
            foreach (DataRow subtype in subtypes.Rows)
            {

                /*Lets see if we can default in some thing for the Door type*/
                if (Convert.ToInt32(subtype["ID"]) == 10 && Convert.ToInt32(subtype["SUPP"])==0)
                {
                    // Takes the first row returned for SUPPTYPEI=2. With no ORDER BY, the
                    // database's row order decides which supplier that is. If no row exists, SUPP
                    // stays 0 and PGC and PGQ are unchanged.
                    DataTable lsupp = QueryOpen(2, kBID, kToken, kUserID, "SELECT ID,NAME FROM SUPP WHERE SUPPTYPEI=2");

                    if (lsupp.Rows.Count > 0)
                    {
                        // The ID is assigned as a string and converted by the Int32 column.
                        subtype["SUPP"] = lsupp.Rows[0]["ID"].ToString();
                        subtype["PGC"] = 1;
                        subtype["PGQ"] = 1;
                    }
                }
            }

            return subtypes;
        }

        /// <summary>
        /// Returns the VAT code for one section of an order. It reads the order's VATSCHEMA, then
        /// reads column VATCODE&lt;kSection&gt; of that VATSCHEME row; for example, kSection 3
        /// reads VATCODE3. "T1" comes back when no scheme row is found.
        /// </summary>
        public string GetVatCodeForSection(string kBID, string kToken, int kUserID, int kOrderno, int kProductID, int kSection)
        {
            DataTable dt, dt1;
            string ReturnCode = "T1";
            int VatSchema =0;
            int ProductID = 0;

            // If the order is missing, VatSchema stays 0 and the scheme lookup below uses ID 0.
            dt = QueryOpen(1, kBID, kToken, kUserID, "SELECT PRODUCTID,VATSCHEMA FROM ORDERS WHERE ORDERNO=" + kOrderno);
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                kProductID = Convert.ToInt32(dt.Rows[0]["PRODUCTID"]);
                VatSchema = Convert.ToInt32(dt.Rows[0]["VATSCHEMA"]);
            }

            dt1 = QueryOpen(2, kBID, kToken, kUserID, "SELECT * FROM VATSCHEME WHERE ID=" + VatSchema);

            if(dt1!=null && dt1.Rows!=null && dt1.Rows.Count>0)
            {
                // A kSection with no matching VATCODE column makes the DataRow indexer throw. A
                // DBNull code comes back as an empty string through ToString.
                ReturnCode = dt1.Rows[0]["VATCODE" + kSection].ToString();
            }

            return ReturnCode;

        }

        /// <summary>
        /// Null input gives an empty string, and a value no longer than kMaxLen is returned
        /// unchanged.
        /// </summary>
        private string CutString(string kValue, int kMaxLen)
        {
            string ReturnValue = "";

            if(kValue != null)
            {
                if (kValue.Length > kMaxLen)
                    ReturnValue = kValue.Substring(0, kMaxLen - 1);
                else
                    ReturnValue = kValue;
            }

            return ReturnValue;
        }

        public double GetFieldAsDouble(DataTable kTable, int kIndex, string kField)
        {
            double tReturn = 0;
            if(kTable.Rows[kIndex][kField] is DBNull)
            {
                /*Leave the value as 0*/
            }
            else
            {
                // This test catches empty strings that are stored as values rather than as DBNull.
                if (kTable.Rows[kIndex][kField].ToString() != "")
                    tReturn = Convert.ToDouble(kTable.Rows[kIndex][kField]);
            }
            return tReturn;
        }

        /// <summary>
        /// Same rule as the table overload, applied to a single row that the caller already holds.
        /// </summary>
        public double GetFieldAsDouble(DataRow kRow, string kField)
        {
            double tReturn = 0;
            if (kRow[kField] is DBNull)
            {
                /*Leave the value as 0*/
            }
            else
            {
                if (kRow[kField].ToString() != "")
                    tReturn = Convert.ToDouble(kRow[kField]);
            }
            return tReturn;
        }


        /// <summary>
        /// Runs kSQL on a fresh pooled connection and returns the filled table, which is empty when
        /// the statement yields no rows. Callers also pass UPDATE and DELETE statements, which the
        /// adapter still executes while filling nothing. kAPIID is passed only to kGetConnStr;
        /// callers here pass 1 for ORDERS and OGOODS and 2 for SUPP and VATSCHEME.
        /// </summary>
        private DataTable QueryOpen(int kAPIID, string kBID, string kToken, int kUserID, string kSQL)
        {
            bool CheckID = true;
            DataTable dt = new DataTable();
            Hashtable hs;
            // Convert.ToInt32 throws when kBID is not a number, so every call needs a numeric BID
            // string.
            if ((Convert.ToInt32(kBID) >= 4004 && Convert.ToInt32(kBID) <= 9999) || Convert.ToInt32(kBID) == 3014 || Convert.ToInt32(kBID) == 3015)
            {
                /*We are a web customer - Bid and Token and UserID */
                hs = new Hashtable();
                hs["BID"] = kBID;
                hs["TOKEN"] = kToken;
                hs["USERID"] = kUserID;
                CheckID = true;
            }

            if (kBID == "7659") { CheckID = true; }

            if (CheckID)
            {
                string tConnStr;
                int tPort;
                string tConnStr1 = "";
                // The string from kGetConnStr becomes the Database setting, and GetConnectionPort
                // reads a port out of the same string.
                tConnStr = kGetConnStr(kAPIID,kBID,"");
                tPort = GetConnectionPort(tConnStr);

                FbCommand cmd;
                FbConnection c;
                FbDataAdapter fb;
                FbConnectionStringBuilder FBstrbuilder = new FbConnectionStringBuilder();

                // FBUser and FBPassword are class members, shared by every connection built here
                // and in GetFBConnection.
                FBstrbuilder.UserID = FBUser;
                FBstrbuilder.Password = FBPassword;
                // Pooling lets repeated calls with the same settings reuse physical connections;
                // at most 100 are pooled per connection string.
                FBstrbuilder.Pooling = true;
                FBstrbuilder.MinPoolSize = 0;
                FBstrbuilder.MaxPoolSize = 100;
                // Pooled connections older than 240 seconds are discarded rather than reused.
                FBstrbuilder.ConnectionLifeTime = 240;
                FBstrbuilder.Database = tConnStr;
                // Only this one BID value sets the UTF8 charset; every other BID uses the
                // provider's default.
                if (kBID == "7513") { FBstrbuilder.Charset = "UTF8"; }

                FBstrbuilder.ServerType = FbServerType.Default;

                // A port of 0 from GetConnectionPort leaves the provider's default port in place.
                if (tPort != 0) FBstrbuilder.Port = tPort;
                FbConnection myConnection = new FbConnection(FBstrbuilder.ToString());

                FbDataAdapter myCommand = new FbDataAdapter();

                myCommand.SelectCommand = new FbCommand(kSQL, myConnection);
                // Fill opens the closed connection itself. The finally block closes it again even
                // when the statement fails, so each call returns its connection to the pool.
                try { myCommand.Fill(dt); } finally { myConnection.Close(); }
            }
            else throw new Exception("Session expired. Please relogin.");

            return dt;
        }


        /// <summary>
        /// Runs a non-query statement on the caller's open connection inside its transaction and
        /// returns the number of affected rows. Committing, rolling back and closing are left to
        /// the caller.
        /// </summary>
        private int ExecuteFBCommand1(FbConnection kFBConn, FbTransaction kFBTran, string kSQL)
        {
            int rowsAffected = 0;

            try
            {
                FbCommand fBCommand = new FbCommand(kSQL, kFBConn, kFBTran);
                rowsAffected = fBCommand.ExecuteNonQuery();
            }
            catch (FbException e)
            {
                // Only the message survives, so callers see a plain Exception instead of an
                // FbException.
                throw new Exception(e.Message);
            }

            return rowsAffected;
        }

        /// <summary>
        /// Fills a table on the caller's connection and transaction, like ExecuteFBSelect. On an
        /// FbException it closes that connection before rethrowing, so the caller's connection is
        /// no longer open after a failure. The Tran variants of kCheckIfAlreadyThere use it for
        /// UPDATE and DELETE statements, which fill no rows.
        /// </summary>
        private DataTable ExecuteFBCommand(FbConnection kFBConn, FbTransaction kFBTran, string kSQL)
        {
            DataTable dataTable = new DataTable();

            try
            {
                FbDataAdapter fBDataAdapter = new FbDataAdapter();
                fBDataAdapter.SelectCommand = new FbCommand(kSQL, kFBConn, kFBTran);
                try { fBDataAdapter.Fill(dataTable); } finally { }
            }
            catch (FbException e)
            { 
                // Closing here is the only difference from ExecuteFBSelect.
                kFBConn.Close();
                throw new Exception(e.Message);
            }

            return dataTable;
        }

        /// <summary>
        /// On an FbException the connection stays open, so the caller can still roll back its
        /// transaction.
        /// </summary>
        private DataTable ExecuteFBSelect(FbConnection kFBConn, FbTransaction kFBTran, string kSQL)
        {
            DataTable dataTable = new DataTable();

            try
            {
                FbDataAdapter fBDataAdapter = new FbDataAdapter();
                fBDataAdapter.SelectCommand = new FbCommand(kSQL, kFBConn, kFBTran);
                try { fBDataAdapter.Fill(dataTable); } finally { }
            }
            catch (FbException e)
            {
                throw new Exception(e.Message);
            }

            return dataTable;
        }

        /// <summary>
        /// Opens and returns a connection that the caller owns and must close. It fits the
        /// ExecuteFB methods, which need an open connection and a transaction started on it. Unlike
        /// QueryOpen, it sets no pool size limits and no charset.
        /// </summary>
        private FbConnection GetFBConnection(int kAPIID, string kBID, string kToken, int kUserID)
        {
            string tConnStr;
            int tPort;
            string tConnStr1 = "";

            tConnStr = kGetConnStr(kAPIID, kBID, "");
            tPort = GetConnectionPort(tConnStr);

            FbCommand cmd;
            FbConnection c;
            FbDataAdapter fb;
            FbConnectionStringBuilder FBstrbuilder = new FbConnectionStringBuilder();

            FBstrbuilder.UserID = FBUser;
            FBstrbuilder.Password = FBPassword;
            FBstrbuilder.Pooling = true;
            FBstrbuilder.Database = tConnStr;

            FBstrbuilder.ServerType = FbServerType.Default;
            // Allows 600 seconds to connect and keeps a pooled connection for up to 600 seconds,
            // which is longer than QueryOpen's 240.
            FBstrbuilder.ConnectionTimeout = 600;
            FBstrbuilder.ConnectionLifeTime = 600;

            if (tPort != 0) FBstrbuilder.Port = tPort;
            FbConnection myConnection = new FbConnection(FBstrbuilder.ToString());
            // Open throws if the server cannot be reached within the timeout, and nothing here
            // catches that.
            myConnection.Open();

            return myConnection;
        }

        /// <summary>
        /// Scans the rows in a line, comparing each row's kField text with kValue.
        /// </summary>
        private DataRow Locate(DataTable kTable, string kField, string kValue)
        {
            DataRow ReturnRow = null;

            foreach (DataRow row in kTable.Rows)
            {
                // The loop does not stop at a match, so the last matching row wins and null means
                // no row matched. A DBNull cell compares as "".
                if (row[kField].ToString() == kValue)
                    ReturnRow = row;
            }
            return ReturnRow;
        }

        /// <summary>
        /// Decides whether an item at CAD position kCadPos with WHAT kStoreWhat needs a new OGOODS
        /// row. If the same NAME1 already sits there, it marks that row OFTI5=1 in the database and
        /// returns null. Otherwise it deletes any different row at that position and returns
        /// kInsertStr, with price, supplier and size values copied from an original item that has
        /// the same NAME1.
        /// </summary>
        private Hashtable kCheckIfAlreadyThere(string kBID, string kToken, int kUserID, Hashtable kInsertStr, DataTable kOrigItems, string Name1, string kCadPos, int kStoreWhat)
        {
            bool ToProceed = true;

            // Set before the checks, so any insert hashtable that is returned carries OFTI5=1, the
            // same flag the update branch writes.
            kInsertStr["OFTI5"] = 1;

            /*Lets see if we can find the item in the original table based on what it says together with cad_pos*/
            DataRow[] rows = kOrigItems.Select("SREF3='" + kCadPos + "'" + " and " + "WHAT=" + kStoreWhat);

            // Only rows[0] is used when several original rows share the position and WHAT.
            if (rows.Length != 0)
            {
                /*Record found - now lets see if the same item else we are going to delete the record and then create a new entry*/
                if (Name1 == GetFieldAsString((DataRow)rows[0], "NAME1"))
                {
                    //Same item - so just update the FTI5
                    ToProceed = false;

                    // Goes through QueryOpen, so the update runs on its own connection outside any
                    // transaction.
                    QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET OFTI5=1 WHERE ID=" + GetFieldAsInt(rows[0], "ID"));

                }
                else //delete the record and then create a new entry
                {
                    // The delete runs on its own connection before the caller inserts the
                    // replacement row.
                    QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM OGOODS WHERE ID=" + GetFieldAsInt(rows[0], "ID"));

                    // An empty Name1 skips the copy, so the caller inserts only the values it set
                    // itself.
                    if (Name1 != "")
                    {

                        // Apostrophes become spaces so the name cannot end the quoted literal in
                        // the Select filter. For example, "Men's" is searched as "Men s", which
                        // matches only a stored NAME1 written that way.
                        Name1 = Name1.Replace("'", " ");
                        DataRow[] rows1 = kOrigItems.Select("NAME1='" + Name1 + "'");

                        if (rows1.Length != 0)
                        {

                            // Copies from the first original row with this NAME1 and overwrites
                            // these keys if the caller already set them. Missing numbers arrive as
                            // 0 through GetFieldAsDouble.
                            kInsertStr["CODE"] = GetFieldAsString((DataRow)rows1[0], "CODE");
                            kInsertStr["CODE1"] = GetFieldAsString((DataRow)rows1[0], "CODE1");
                            kInsertStr["NAME"] = GetFieldAsString((DataRow)rows1[0], "NAME");

                            kInsertStr["COST"] = GetFieldAsDouble((DataRow)rows1[0], "COST");
                            kInsertStr["QUOTE"] = GetFieldAsDouble((DataRow)rows1[0], "QUOTE");
                            kInsertStr["DISCOUNT"] = GetFieldAsDouble((DataRow)rows1[0], "DISCOUNT");
                            kInsertStr["VATP"] = GetFieldAsDouble((DataRow)rows1[0], "VATP");

                            kInsertStr["PGNAME"] = GetFieldAsString((DataRow)rows1[0], "PGNAME");
                            kInsertStr["PGQ"] = GetFieldAsInt(rows1[0], "PGQ");
                            kInsertStr["SUPP"] = GetFieldAsInt(rows1[0], "SUPP");

                            kInsertStr["WIDTH"] = GetFieldAsDouble((DataRow)rows1[0], "WIDTH");
                            kInsertStr["HEIGHT"] = GetFieldAsDouble((DataRow)rows1[0], "HEIGHT");
                            kInsertStr["DEPTH"] = GetFieldAsDouble((DataRow)rows1[0], "DEPTH");

                        }
                    }
                }
            }
            else //record not found
            {
                // This branch does not skip an empty Name1, so the filter NAME1='' can match
                // original rows with an empty name and copy their values.
                Name1 = Name1.Replace("'", " ");

                DataRow[] rows1 = kOrigItems.Select("NAME1='" + Name1 + "'");

                if (rows1.Length != 0)
                {

                    kInsertStr["CODE"] = GetFieldAsString((DataRow)rows1[0], "CODE");
                    kInsertStr["CODE1"] = GetFieldAsString((DataRow)rows1[0], "CODE1");
                    kInsertStr["NAME"] = GetFieldAsString((DataRow)rows1[0], "NAME");

                    kInsertStr["COST"] = GetFieldAsDouble((DataRow)rows1[0], "COST");
                    kInsertStr["QUOTE"] = GetFieldAsDouble((DataRow)rows1[0], "QUOTE");
                    kInsertStr["DISCOUNT"] = GetFieldAsDouble((DataRow)rows1[0], "DISCOUNT");
                    kInsertStr["VATP"] = GetFieldAsDouble((DataRow)rows1[0], "VATP");

                    kInsertStr["PGNAME"] = GetFieldAsString((DataRow)rows1[0], "PGNAME");
                    kInsertStr["PGQ"] = GetFieldAsInt(rows1[0], "PGQ");
                    kInsertStr["SUPP"] = GetFieldAsInt(rows1[0], "SUPP");

                    kInsertStr["WIDTH"] = GetFieldAsDouble((DataRow)rows1[0], "WIDTH");
                    kInsertStr["HEIGHT"] = GetFieldAsDouble((DataRow)rows1[0], "HEIGHT");
                    kInsertStr["DEPTH"] = GetFieldAsDouble((DataRow)rows1[0], "DEPTH");

                }
            }

            // A null return tells the caller that nothing needs inserting.
            if (!ToProceed)
                kInsertStr = null;


            return kInsertStr;
        }
        /// <summary>
        /// Makes the same decision as kCheckIfAlreadyThere. When kFBconn is given, the UPDATE and
        /// DELETE run through ExecuteFBCommand on that connection inside kFBTran, so they commit or
        /// roll back with the caller's other work. With a null kFBconn, each statement runs on its
        /// own connection through QueryOpen.
        /// </summary>
        private Hashtable kCheckIfAlreadyThereTran(string kBID, string kToken, int kUserID, Hashtable kInsertStr, DataTable kOrigItems, string Name1, string kCadPos, int kStoreWhat,
                FbConnection kFBconn, FbTransaction kFBTran)
        {
            bool ToProceed = true;

            // Set first, so the returned hashtable always carries the flag.
            kInsertStr["OFTI5"] = 1;

            /*Lets see if we can find the item in the original table based on what it says together with cad_pos*/
            DataRow[] rows = kOrigItems.Select("SREF3='" + kCadPos + "'" + " and " + "WHAT=" + kStoreWhat);

            // Only the first original row at this position and WHAT is compared.
            if (rows.Length != 0)
            {
                /*Record found - now lets see if the same item else we are going to delete the record and then create a new entry*/
                if (Name1 == GetFieldAsString((DataRow)rows[0], "NAME1"))
                {
                    //Same item - so just update the FTI5
                    ToProceed = false;

                    // The null check picks between QueryOpen on its own connection and the
                    // caller's transaction.
                    if(kFBconn == null)
                    {
                        QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET OFTI5=1 WHERE ID=" + GetFieldAsInt(rows[0], "ID"));
                    }
                    else
                    {
                        // An FbException here closes kFBconn inside ExecuteFBCommand before it
                        // reaches the caller.
                        ExecuteFBCommand(kFBconn, kFBTran, "UPDATE OGOODS SET OFTI5=1 WHERE ID=" + GetFieldAsInt(rows[0], "ID"));
                    }

                }
                else //delete the record and then create a new entry
                {
                    // The delete stays inside kFBTran when a connection is given, so a rollback
                    // restores the old row.
                    if(kFBconn == null) {
                        QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM OGOODS WHERE ID=" + GetFieldAsInt(rows[0], "ID"));
                    }
                    else
                    {
                        ExecuteFBCommand(kFBconn, kFBTran, "DELETE FROM OGOODS WHERE ID=" + GetFieldAsInt(rows[0], "ID"));
                    }

                    // An empty Name1 skips the copy from original items, as in
                    // kCheckIfAlreadyThere.
                    if (Name1 != "")
                    {

                        Name1 = Name1.Replace("'", " ");
                        DataRow[] rows1 = kOrigItems.Select("NAME1='" + Name1 + "'");

                        if (rows1.Length != 0)
                        {

                            kInsertStr["CODE"] = GetFieldAsString((DataRow)rows1[0], "CODE");
                            kInsertStr["CODE1"] = GetFieldAsString((DataRow)rows1[0], "CODE1");
                            kInsertStr["NAME"] = GetFieldAsString((DataRow)rows1[0], "NAME");

                            kInsertStr["COST"] = GetFieldAsDouble((DataRow)rows1[0], "COST");
                            kInsertStr["QUOTE"] = GetFieldAsDouble((DataRow)rows1[0], "QUOTE");
                            kInsertStr["DISCOUNT"] = GetFieldAsDouble((DataRow)rows1[0], "DISCOUNT");
                            kInsertStr["VATP"] = GetFieldAsDouble((DataRow)rows1[0], "VATP");

                            kInsertStr["PGNAME"] = GetFieldAsString((DataRow)rows1[0], "PGNAME");
                            kInsertStr["PGQ"] = GetFieldAsInt(rows1[0], "PGQ");
                            kInsertStr["SUPP"] = GetFieldAsInt(rows1[0], "SUPP");

                            kInsertStr["WIDTH"] = GetFieldAsDouble((DataRow)rows1[0], "WIDTH");
                            kInsertStr["HEIGHT"] = GetFieldAsDouble((DataRow)rows1[0], "HEIGHT");
                            kInsertStr["DEPTH"] = GetFieldAsDouble((DataRow)rows1[0], "DEPTH");

                        }
                    }
                }
            }
            else //record not found
            {
                // As in kCheckIfAlreadyThere, an empty Name1 is not skipped here and can match
                // original rows with an empty NAME1.
                Name1 = Name1.Replace("'", " ");

                DataRow[] rows1 = kOrigItems.Select("NAME1='" + Name1 + "'");

                if (rows1.Length != 0)
                {

                    kInsertStr["CODE"] = GetFieldAsString((DataRow)rows1[0], "CODE");
                    kInsertStr["CODE1"] = GetFieldAsString((DataRow)rows1[0], "CODE1");
                    kInsertStr["NAME"] = GetFieldAsString((DataRow)rows1[0], "NAME");

                    kInsertStr["COST"] = GetFieldAsDouble((DataRow)rows1[0], "COST");
                    kInsertStr["QUOTE"] = GetFieldAsDouble((DataRow)rows1[0], "QUOTE");
                    kInsertStr["DISCOUNT"] = GetFieldAsDouble((DataRow)rows1[0], "DISCOUNT");
                    kInsertStr["VATP"] = GetFieldAsDouble((DataRow)rows1[0], "VATP");

                    kInsertStr["PGNAME"] = GetFieldAsString((DataRow)rows1[0], "PGNAME");
                    kInsertStr["PGQ"] = GetFieldAsInt(rows1[0], "PGQ");
                    kInsertStr["SUPP"] = GetFieldAsInt(rows1[0], "SUPP");

                    kInsertStr["WIDTH"] = GetFieldAsDouble((DataRow)rows1[0], "WIDTH");
                    kInsertStr["HEIGHT"] = GetFieldAsDouble((DataRow)rows1[0], "HEIGHT");
                    kInsertStr["DEPTH"] = GetFieldAsDouble((DataRow)rows1[0], "DEPTH");

                }
            }

            // Null means the existing row was kept and only flagged.
            if (!ToProceed)
                kInsertStr = null;


            return kInsertStr;
        }

        /// <summary>
        /// Works like kCheckIfAlreadyThereTran, but an existing row counts as the same item only
        /// when both NAME1 and QTY match as text. For example, kQty "2" against a stored QTY that
        /// reads "2.5" deletes the row and returns the insert hashtable. Because the match is
        /// textual, kQty must be formatted the way the stored QTY converts to a string.
        /// </summary>
        private Hashtable kCheckIfAlreadyThereTranQ(string kBID, string kToken, int kUserID, Hashtable kInsertStr, DataTable kOrigItems, string Name1, string kCadPos, 
            int kStoreWhat, string kQty, FbConnection kFBconn, FbTransaction kFBTran)
        {
            bool ToProceed = true;

            kInsertStr["OFTI5"] = 1;

            /*Lets see if we can find the item in the original table based on what it says together with cad_pos*/
            DataRow[] rows = kOrigItems.Select("SREF3='" + kCadPos + "'" + " and " + "WHAT=" + kStoreWhat);

            // The position and WHAT lookup is the same as in the other variants; only the sameness
            // test below adds QTY.
            if (rows.Length != 0)
            {
                /*Record found - now lets see if the same item else we are going to delete the record and then create a new entry*/
                if (Name1 == GetFieldAsString((DataRow)rows[0], "NAME1") && kQty == GetFieldAsString(rows[0], "QTY"))
                {
                    //Same item - so just update the FTI5
                    ToProceed = false;

                    // With no connection given, the update runs on its own connection through
                    // QueryOpen.
                    if (kFBconn == null)
                    {
                        QueryOpen(1, kBID, kToken, kUserID, "UPDATE OGOODS SET OFTI5=1 WHERE ID=" + GetFieldAsInt(rows[0], "ID"));
                    }
                    else
                    {
                        ExecuteFBCommand(kFBconn, kFBTran, "UPDATE OGOODS SET OFTI5=1 WHERE ID=" + GetFieldAsInt(rows[0], "ID"));
                    }

                }
                else //delete the record and then create a new entry
                {
                    // A change in quantity alone also lands here, so the row is deleted and
                    // re-inserted with the new quantity.
                    if (kFBconn == null)
                    {
                        QueryOpen(1, kBID, kToken, kUserID, "DELETE FROM OGOODS WHERE ID=" + GetFieldAsInt(rows[0], "ID"));
                    }
                    else
                    {
                        ExecuteFBCommand(kFBconn, kFBTran, "DELETE FROM OGOODS WHERE ID=" + GetFieldAsInt(rows[0], "ID"));
                    }

                    // An empty Name1 skips copying values from original items.
                    if (Name1 != "")
                    {

                        Name1 = Name1.Replace("'", " ");
                        DataRow[] rows1 = kOrigItems.Select("NAME1='" + Name1 + "'");

                        if (rows1.Length != 0)
                        {

                            kInsertStr["CODE"] = GetFieldAsString((DataRow)rows1[0], "CODE");
                            kInsertStr["CODE1"] = GetFieldAsString((DataRow)rows1[0], "CODE1");
                            kInsertStr["NAME"] = GetFieldAsString((DataRow)rows1[0], "NAME");

                            kInsertStr["COST"] = GetFieldAsDouble((DataRow)rows1[0], "COST");
                            kInsertStr["QUOTE"] = GetFieldAsDouble((DataRow)rows1[0], "QUOTE");
                            kInsertStr["DISCOUNT"] = GetFieldAsDouble((DataRow)rows1[0], "DISCOUNT");
                            kInsertStr["VATP"] = GetFieldAsDouble((DataRow)rows1[0], "VATP");

                            kInsertStr["PGNAME"] = GetFieldAsString((DataRow)rows1[0], "PGNAME");
                            kInsertStr["PGQ"] = GetFieldAsInt(rows1[0], "PGQ");
                            kInsertStr["SUPP"] = GetFieldAsInt(rows1[0], "SUPP");

                            kInsertStr["WIDTH"] = GetFieldAsDouble((DataRow)rows1[0], "WIDTH");
                            kInsertStr["HEIGHT"] = GetFieldAsDouble((DataRow)rows1[0], "HEIGHT");
                            kInsertStr["DEPTH"] = GetFieldAsDouble((DataRow)rows1[0], "DEPTH");

                        }
                    }
                }
            }
            else //record not found
            {
                // An empty Name1 still runs the filter here and may match rows with an empty
                // NAME1.
                Name1 = Name1.Replace("'", " ");

                DataRow[] rows1 = kOrigItems.Select("NAME1='" + Name1 + "'");

                if (rows1.Length != 0)
                {

                    kInsertStr["CODE"] = GetFieldAsString((DataRow)rows1[0], "CODE");
                    kInsertStr["CODE1"] = GetFieldAsString((DataRow)rows1[0], "CODE1");
                    kInsertStr["NAME"] = GetFieldAsString((DataRow)rows1[0], "NAME");

                    kInsertStr["COST"] = GetFieldAsDouble((DataRow)rows1[0], "COST");
                    kInsertStr["QUOTE"] = GetFieldAsDouble((DataRow)rows1[0], "QUOTE");
                    kInsertStr["DISCOUNT"] = GetFieldAsDouble((DataRow)rows1[0], "DISCOUNT");
                    kInsertStr["VATP"] = GetFieldAsDouble((DataRow)rows1[0], "VATP");

                    kInsertStr["PGNAME"] = GetFieldAsString((DataRow)rows1[0], "PGNAME");
                    kInsertStr["PGQ"] = GetFieldAsInt(rows1[0], "PGQ");
                    kInsertStr["SUPP"] = GetFieldAsInt(rows1[0], "SUPP");

                    kInsertStr["WIDTH"] = GetFieldAsDouble((DataRow)rows1[0], "WIDTH");
                    kInsertStr["HEIGHT"] = GetFieldAsDouble((DataRow)rows1[0], "HEIGHT");
                    kInsertStr["DEPTH"] = GetFieldAsDouble((DataRow)rows1[0], "DEPTH");

                }
            }

            // A non-null return means the caller should insert a row.
            if (!ToProceed)
                kInsertStr = null;


            return kInsertStr;
        }

        /// <summary>
        /// Searches depth-first below kXN for the first element named kTag whose InnerXml is not
        /// empty, and returns that InnerXml, or "" if none is found. With kIfParentTag empty, any
        /// depth matches. Otherwise the tag's direct parent must be named kIfParentTag: kParentTag
        /// carries each node's name down the recursion, and for kXN's own children the argument is
        /// used as given. Example: under
        /// &lt;Unit&gt;&lt;Info&gt;&lt;ItemNo&gt;12&lt;/ItemNo&gt;&lt;/Info&gt;&lt;/Unit&gt;, kTag
        /// "ItemNo" returns "12".
        /// </summary>
        public string kGetTagValue(XmlNode kXN, string kIfParentTag, string kTag, string kParentTag)
        {
            string tReturn = "";

            foreach (XmlNode node in kXN.ChildNodes)
            {
                // Once a value is found, the remaining siblings are skipped. An empty match does
                // not count as found, so the search continues past empty elements.
                if (tReturn == "")
                {
                    if (kIfParentTag == "")
                    {
                        // InnerXml keeps child markup and escaped characters, so a value such as
                        // A&B comes back as "A&amp;B".
                        if (node.Name == kTag) tReturn = node.InnerXml;
                        if (tReturn == "")
                        {
                            // Recursion passes this node's name as the parent of its children.
                            if (node.ChildNodes.Count > 0) tReturn = kGetTagValue(node, kIfParentTag, kTag, node.Name);
                        }
                    }
                    else
                    {
                        // Both the name and the parent must match; the parent test uses the name
                        // passed down from the level above.
                        if (node.Name == kTag && kIfParentTag == kParentTag) tReturn = node.InnerXml;
                        if (tReturn == "")
                        {
                            if (node.ChildNodes.Count > 0) tReturn = kGetTagValue(node, kIfParentTag, kTag, node.Name);
                        }
                    }
                }
            }

            return tReturn;
        }

        #region "Articad2020"

        /// <summary>
        /// Copies the given rows into a new table that has kFromDataTable's schema. The source rows
        /// stay in their own table.
        /// </summary>
        public DataTable DataRowToDataTable(DataTable kFromDataTable, DataRow[] kRows)
        {
            // Clone copies columns and constraints but no rows, so ImportRow below can add rows
            // with matching columns.
            DataTable rowTable = kFromDataTable.Clone();

            foreach (DataRow row in kRows)
            {
                // ImportRow keeps each row's values and row state. kRows should come from a table
                // with the same columns, such as the result of kFromDataTable.Select.
                rowTable.ImportRow(row);
            }

            return rowTable;
        }

        /// <summary>
        /// Flattens the room XML into one row per Feature. Each Unit under /Room/ProductInformation
        /// becomes a block numbered from 1, and each Feature in its first Features child becomes a
        /// row. The row holds the unit's ItemNo as POS, plus the feature's Type, Description, Key
        /// and KeyDescription texts.
        /// </summary>
        public DataTable GetArticadItemsSB(string kBID, string kToken, int kUserID, XmlDocument kDoc)
        {
            XmlElement root = kDoc.DocumentElement;
            // The absolute path reads only Units at exactly this place. kDoc needs a document
            // element, or root is null here.
            XmlNodeList nodes = root.SelectNodes("/Room/ProductInformation/Unit");

            // ------------------------------------ 
            //Step 1 - Create a DataTable in the correct name

            DataTable dtSB = new DataTable();

            dtSB = new DataTable();

            dtSB.Columns.Add(NewField("ID", "System.Int32"));
            dtSB.Columns.Add(NewField("ORDERNO", "System.String"));
            dtSB.Columns.Add(NewField("SWHAT", "System.String"));
            dtSB.Columns.Add(NewField("SUPP", "System.String"));
            dtSB.Columns.Add(NewField("STYPE1", "System.String"));
            dtSB.Columns.Add(NewField("SPICTURENAME", "System.String"));
            dtSB.Columns.Add(NewField("BLOCKID", "System.String"));
            dtSB.Columns.Add(NewField("POS", "System.String"));
            dtSB.Columns.Add(NewField("SPROPERTYPOSID", "System.String"));
            dtSB.Columns.Add(NewField("SSHORTPROPERTYNAME", "System.String"));
            dtSB.Columns.Add(NewField("SPROPERTYNAME", "System.String"));
            dtSB.Columns.Add(NewField("SSHORTNAME", "System.String"));
            dtSB.Columns.Add(NewField("SWIDENAME", "System.String"));
            dtSB.Columns.Add(NewField("SAVED_BLOCKID", "System.String"));
            dtSB.Columns.Add(NewField("SPGQ", "System.Int32"));

            // ------------------------------------ 
            //Step 2 - Fill up the DataTable with the XML data
            int nodeid = 0;
            foreach (XmlNode node in nodes)
            {
                // nodeid rises for every Unit, even ones without features, so BLOCKID values can
                // skip numbers. If only the first and third units have features, the rows carry
                // BLOCKID "1" and "3".
                nodeid++;
                // ItemNo may sit at any depth under the Unit. The first non-empty one found is
                // used, or "" if there is none.
                string position = kGetTagValue(node, "", "ItemNo", "").Trim();

                // A relative path, so only Features elements that are direct children of the Unit
                // count, and only the first of them is read below.
                XmlNodeList userpropertygroup = node.SelectNodes("Features");

                if (userpropertygroup != null && userpropertygroup.Count > 0)
                {
                    // A Features element with no Feature children adds no rows, but its unit still
                    // took a block number.
                    XmlNodeList userpropertynodes = userpropertygroup[0].SelectNodes("Feature");
                    foreach (XmlNode upn in userpropertynodes)
                    {
                        DataRow drsb = dtSB.NewRow();

                        // These fixed values are stored as text in the string columns, for example
                        // "-1". SPICTURENAME and SPGQ are left DBNull.
                        drsb["ID"] = 0;
                        drsb["ORDERNO"] = -1;
                        drsb["SWHAT"] = -1;
                        drsb["SUPP"] = -1;
                        drsb["STYPE1"] = -1;
                        // BLOCKID groups all features of one unit, which is how CompareSBlocks1
                        // splits kAllSB into blocks.
                        drsb["BLOCKID"] = nodeid;
                        drsb["POS"] = position.Trim();
                        drsb["SSHORTPROPERTYNAME"] = kGetTagValue(upn, "", "Type", "").Trim();
                        drsb["SPROPERTYNAME"] = kGetTagValue(upn, "", "Description", "").Trim();
                        drsb["SSHORTNAME"] = kGetTagValue(upn, "", "Key", "").Trim();
                        drsb["SWIDENAME"] = kGetTagValue(upn, "", "KeyDescription", "").Trim();
                        drsb["SAVED_BLOCKID"] = -1;

                        dtSB.Rows.Add(drsb);
                    }
                
                }
            }

            return dtSB;
        }


        /// <summary>
        /// Finds which block in kAllSB agrees with kOneSB. For each distinct BLOCKID it looks up
        /// every row's SSHORTPROPERTYNAME in kOneSB, and the block fails when the first row with
        /// that name has a different SSHORTNAME. Returns the first block that passes, or -1 when
        /// none passes or kAllSB is empty. Example: block 2 holds DOOR=Oak and HANDLE=Bar, and
        /// kOneSB holds only DOOR=Oak. HANDLE is absent, so 2 is returned; with DOOR=Ash in kOneSB,
        /// block 2 would fail.
        /// </summary>
        public int CompareSBlocks1(DataTable kAllSB, DataTable kOneSB, int kSBID)
        {
            int ReturnValue = -1;
            bool ProceedToCompare = true;

            //Step 1 - get the blockids from the incoming table and the types from the existing saved blocks
            if (kAllSB.Rows.Count > 0)
            {

                // Hashtable keys give the distinct BLOCKID values. Their enumeration order is not
                // defined, so when several blocks pass, this code does not fix which one is
                // returned.
                Hashtable bypassstage1 = new Hashtable();

                foreach (DataRow row in kAllSB.Rows)
                {
                    // Duplicate block IDs collapse to one key, so each block is compared once.
                    bypassstage1[GetFieldAsString(row, "BLOCKID")] = 1;
                }

                foreach (string type in bypassstage1.Keys)
                {
                    int typeid = 0;

                    // A blank BLOCKID is treated as block 0.
                    if (type.Trim() != "") typeid = Convert.ToInt32(type.Trim());

                    // After a match, the remaining blocks are still enumerated but skipped.
                    if (ReturnValue == -1)
                    {
                        ProceedToCompare = true;

                        // Copies only this block's rows into a separate table for the comparison.
                        DataTable dtsb1 = DataRowToDataTable(kAllSB, kAllSB.Select("BLOCKID=" + typeid));

                        foreach (DataRow row1 in dtsb1.Rows)
                        {
                            /*Now we need to scan through the sblocks and compare against what the kOneSB has*/
                            DataRow[] rows = kOneSB.Select("SSHORTPROPERTYNAME='" + GetFieldAsString(row1, "SSHORTPROPERTYNAME") + "'");
                            if (rows.Length != 0)
                            {
                                // Property names absent from kOneSB do not fail a block, so an
                                // empty kOneSB lets the first block tried pass.
                                if (GetFieldAsString(row1, "SSHORTNAME") == GetFieldAsString(rows[0], "SSHORTNAME"))
                                {
                                    //well nothing - it matches so lets check the next one
                                }
                                else
                                {
                                    //Not match
                                    ProceedToCompare = false;
                                }
                            }
                            else
                            {
                            }

                        }

                        // The block passes only if no property in it disagreed.
                        if (ProceedToCompare)
                        {
                            ReturnValue = typeid;
                        }

                    }
                }
            }

            // Returns -1 when no block matched.
            return ReturnValue;
        }


        #endregion

    }
}
