/*
 * Turns sections of a parsed planning JSON object into DataTables. GetKPSJSONSB flattens every
 * valueList entry of every finish into one row. GetKPSJSONMANUF first creates one row per catalog
 * id, then fills F1 from catalogNames by position, so the two arrays must line up.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Smart
{
    public partial class SmartFB
    {
        /// <summary>
        /// Yields one row per valueList entry across all finishes, e.g. finishes holding 3 and 2
        /// values give 5 rows; F2, F6 and F7 stay DBNull.
        /// </summary>
        private DataTable GetKPSJSONSB(String kBID, String kToken, int kUserID, dynamic kJson)
        {
            DataTable FBSB = new DataTable();

            FBSB = new DataTable();
            FBSB.Columns.Add(NewField("ID", "System.Int32"));
            FBSB.Columns.Add(NewField("BLOCKID", "System.String"));
            FBSB.Columns.Add(NewField("BLOCKID1", "System.String"));
            FBSB.Columns.Add(NewField("MANUFID", "System.String"));
            FBSB.Columns.Add(NewField("F1", "System.String"));
            FBSB.Columns.Add(NewField("F2", "System.String"));
            FBSB.Columns.Add(NewField("F3", "System.String"));
            FBSB.Columns.Add(NewField("F4", "System.String"));
            FBSB.Columns.Add(NewField("F5", "System.String"));
            FBSB.Columns.Add(NewField("F6", "System.String"));
            FBSB.Columns.Add(NewField("F7", "System.String"));

            // Indexing assumes planning and finishes both exist in kJson.
            dynamic exfn = kJson["planning"]["finishes"];
            foreach (dynamic exbox in exfn)
            {
                dynamic exvalL = exbox["valueList"];
                foreach (dynamic exval in exvalL)
                {
                    DataRow RW_ = FBSB.NewRow();
                    // ID, BLOCKID and MANUFID are fixed at 0; only the finish fields carry data.
                    RW_["ID"] = 0;
                    RW_["BLOCKID"] = 0;
                    RW_["BLOCKID1"] = exval["finishId"];
                    RW_["MANUFID"] = 0;
                    RW_["F4"] = exval["valueOptionKey"];
                    RW_["F5"] = exval["valueName"];
                    RW_["F3"] = exval["featureDescription"];
                    RW_["F1"] = exval["featureDetailNo"];
                    FBSB.Rows.Add(RW_);
                }
            }
            return FBSB;
        }
        private DataTable GetKPSJSONMANUF(String kBID, String kToken, int kUserID, dynamic kJson)
        {
            DataTable FBMANUF = new DataTable();

            FBMANUF = new DataTable();
            FBMANUF.Columns.Add(NewField("ID", "System.Int32"));
            FBMANUF.Columns.Add(NewField("F1", "System.String"));
            FBMANUF.Columns.Add(NewField("F2", "System.String"));
            FBMANUF.Columns.Add(NewField("F3", "System.String"));
            FBMANUF.Columns.Add(NewField("F4", "System.String"));

            dynamic exfn = kJson["planning"]["catalogIds"];
            foreach (dynamic exval in exfn)
            {
                // Each id goes through string to Int32, so a non-numeric id throws
                // FormatException.
                string valId = ((string)exval).ToString();
                DataRow RW_ = FBMANUF.NewRow();
                RW_["ID"] = Convert.ToInt32(valId);
                FBMANUF.Rows.Add(RW_);
            }

            // i pairs catalogNames[i] with the row made from catalogIds[i]; surplus names make
            // Rows[i] throw IndexOutOfRangeException, while missing names leave F1 DBNull.
            int i = 0;
            dynamic exfn2 = kJson["planning"]["catalogNames"];
            foreach (dynamic exval in exfn2)
            {
                string valId2 = ((string)exval).ToString();
                FBMANUF.Rows[i]["F1"] = valId2;
                i++;
            }

            return FBMANUF;
        }
    }
}
