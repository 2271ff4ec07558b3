using System.Collections.Generic;

namespace SyteNia
{
    /// <summary>
    /// One column of a printed table: its heading, its left position
    /// (hundredths of an inch from the left margin) and the text of its rows.
    /// </summary>
    public class StringTableColumnEntry
    {
        public string Heading = "";
        public int LeftPos;
        public List<string> Rows = new List<string>();
    }
}
