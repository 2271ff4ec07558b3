/*
 * Holds a printed table as a list of columns, each carrying its own rows. The table's row count
 * comes from its longest column, so shorter columns just run out early.
 */
using System.Collections.Generic;

namespace SyteNia
{
    /// <summary>
    /// A printed table: its columns, each with its own rows.
    /// </summary>
    public class TableInfo
    {
        public List<StringTableColumnEntry> Columns = new List<StringTableColumnEntry>();

        public void AddColumnEntry(StringTableColumnEntry columnEntry)
        {
            Columns.Add(columnEntry);
        }

        /// <summary>
        /// Takes the longest column. For example, columns of 3, 5 and 2 rows give 5, and a table
        /// with no columns gives 0.
        /// </summary>
        public int RowCount
        {
            get
            {
                int count = 0;
                foreach (StringTableColumnEntry column in Columns)
                    count = System.Math.Max(count, column.Rows.Count);
                return count;
            }
        }
    }
}
