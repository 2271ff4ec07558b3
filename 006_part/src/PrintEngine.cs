/*
 * Prints a list of objects onto the pages of one PrintDocument, starting each object below the
 * previous one. HeaderInfo objects become a two-sided block of labels and values, and TableInfo
 * objects become headings, a rule and rows. PrintPage runs once per page and carries ObjectIndex
 * and RowIndex from one page to the next, so a table left unfinished resumes on the next page with
 * its headings drawn again. BeginPrint resets both indexes, so a preview and a later print each
 * start from the first object. Every piece of text is drawn through DrawCell, which squeezes it to
 * fit its cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SyteNia
{
    /// <summary>
    /// Prints its objects (header blocks and tables) one after another on the pages
    /// of a PrintDocument; a table's rows flow onto further pages, each
    /// starting with the table's headings again.
    /// </summary>
    public class PrintEngine
    {
        /// <summary>
        /// Objects that are neither HeaderInfo nor TableInfo are skipped by PrintPage without
        /// printing anything.
        /// </summary>
        private List<object> PrintObjects = new List<object>();
        private PrintDocument Document = new PrintDocument();
        private Font TextFont = new Font(FontFamily.GenericSansSerif, 9);
        private Font HeadingFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);
        /// <summary>
        /// ObjectIndex and RowIndex mark where the next page resumes: which object, and which row
        /// of it when it is a table.
        /// </summary>
        private int ObjectIndex;
        private int RowIndex;
        /// <summary>
        /// Set on each page before any table is drawn, because ColumnWidth needs it to size the
        /// last column.
        /// </summary>
        private float PageRight;

        public PrintEngine()
        {
            Document.DocumentName = "Part list";
            Document.BeginPrint += delegate { ObjectIndex = 0; RowIndex = 0; };
            Document.PrintPage += PrintPage;
        }

        public void Clear()
        {
            PrintObjects.Clear();
        }

        public void AddPrintObject(object printObject)
        {
            PrintObjects.Add(printObject);
        }

        public void ShowPageSettings()
        {
            using (PageSetupDialog dialog = new PageSetupDialog())
            {
                dialog.Document = Document;
                dialog.ShowDialog();
            }
        }

        public void ShowPreview()
        {
            // The dialogs may leave their own print controller in the document (Mono's do): keep ours
            PrintController printController = Document.PrintController;
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = Document;
                dialog.ShowDialog();
            }
            Document.PrintController = printController;
        }

        public void ShowPrintDialog()
        {
            // As in ShowPreview, the controller is saved before the dialog and put back
            // afterwards.
            PrintController printController = Document.PrintController;
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = Document;
                if (dialog.ShowDialog() == DialogResult.OK)
                    Document.Print();
            }
            Document.PrintController = printController;
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            RectangleF bounds = e.MarginBounds;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PageRight = e.PageBounds.Right;
            float lineHeight = TextFont.GetHeight(100) + 2; // hundredths of an inch, as the page's positions
            float y = bounds.Top;
            // One page takes as many objects as fit, and stops early only when a table has rows
            // left over.
            while (ObjectIndex < PrintObjects.Count)
            {
                if (PrintObjects[ObjectIndex] is HeaderInfo header)
                {
                    y = PrintHeader(e.Graphics, header, bounds, y, lineHeight);
                }
                else if (PrintObjects[ObjectIndex] is TableInfo table)
                {
                    y = PrintTable(e.Graphics, table, bounds, y, lineHeight);
                    // The table's remaining rows continue on the next page, so neither ObjectIndex
                    // nor RowIndex is advanced.
                    if (RowIndex < table.RowCount)
                        break;
                }
                ObjectIndex++;
                // The next object starts at its first row.
                RowIndex = 0;
            }
            e.HasMorePages = ObjectIndex < PrintObjects.Count;
        }

        private float PrintHeader(Graphics graphics, HeaderInfo header, RectangleF bounds, float y, float lineHeight)
        {
            string[,] fields = {
                { "Customer Name", header.CustomerName, "Site name", header.SiteName },
                { "Cust. Numb.", header.CustomerNumber, "Estimate number", header.EstimateNumber },
                { "Cust. order number", header.OrderNumber, "Est. vers. number", header.EstimateVersionNumber },
                { "House type", header.HouseType, "Room description", header.RoomDescription } };
            // With a margin width of 800, half is 400, so the right side's label starts at
            // Left+400 and its value at Left+530, 260 wide.
            float half = bounds.Width / 2;
            for (int line = 0; line < fields.GetLength(0); line++)
            {
                for (int side = 0; side < 2; side++)
                {
                    float x = bounds.Left + side * half;
                    DrawCell(graphics, fields[line, side * 2], HeadingFont, x, y, 126, lineHeight);
                    DrawCell(graphics, fields[line, side * 2 + 1], TextFont, x + 130, y, half - 140, lineHeight);
                }
                y += lineHeight;
            }
            // An empty line is left below the block.
            return y + lineHeight;
        }

        private float PrintTable(Graphics graphics, TableInfo table, RectangleF bounds, float y, float lineHeight)
        {
            // Below the page's top, a table starts on the next page unless its headings and one row fit here
            if (y > bounds.Top && RowIndex < table.RowCount && y + 2 * lineHeight + 2 > bounds.Bottom)
                return y;
            // This line is reached again on each continuation page with RowIndex above 0, so the
            // headings repeat on every page of the table.
            foreach (StringTableColumnEntry column in table.Columns)
                DrawCell(graphics, column.Heading, HeadingFont, bounds.Left + column.LeftPos, y, ColumnWidth(table, column, bounds), lineHeight);
            y += lineHeight;
            graphics.DrawLine(Pens.Black, bounds.Left, y, bounds.Right, y);
            y += 2;

            int rowCount = table.RowCount;
            bool rowPrinted = false;
            // At least one row is drawn per call even when it overruns the bottom margin, so a
            // page too short for any row can't produce endless pages with no rows on them.
            while (RowIndex < rowCount && (y + lineHeight <= bounds.Bottom || !rowPrinted))
            {
                foreach (StringTableColumnEntry column in table.Columns)
                {
                    // A column with fewer rows than the table leaves its cell blank for the rows
                    // it lacks.
                    if (RowIndex < column.Rows.Count)
                        DrawCell(graphics, column.Rows[RowIndex], TextFont, bounds.Left + column.LeftPos, y, ColumnWidth(table, column, bounds), lineHeight);
                }
                y += lineHeight;
                RowIndex++;
                rowPrinted = true;
            }
            return y + lineHeight;
        }

        // A column reaches to the next column on its right, the last one to the paper's edge
        private float ColumnWidth(TableInfo table, StringTableColumnEntry column, RectangleF bounds)
        {
            // LeftPos is measured from the left margin, so the paper's right edge is converted to
            // that measure here.
            float right = PageRight - bounds.Left;
            foreach (StringTableColumnEntry other in table.Columns)
            {
                if (other.LeftPos > column.LeftPos && other.LeftPos < right)
                    right = other.LeftPos;
            }
            // With columns at 0, 300 and 600, the column at 300 gets 600-300-4 = 296, leaving a
            // 4-unit gap. The minimum of 1 keeps DrawCell's division from being 0/0.
            return Math.Max(right - column.LeftPos - 4, 1);
        }

        // The text is drawn as a path, narrowed to its cell where it is wider: libgdiplus draws plain text on a
        // printer's page at another scale than the lines, a path it draws at the page's scale.
        private void DrawCell(Graphics graphics, string text, Font font, float x, float y, float width, float height)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                // The point size times 100/72 gives the em size in hundredths of an inch, so 9 pt
                // becomes 12.5.
                path.AddString(text ?? "", font.FontFamily, (int)font.Style, font.SizeInPoints * 100 / 72, new PointF(x, y), StringFormat.GenericDefault);
                // If text reaching x+150 must fit a width of 100, the scale is 100/150 ≈ 0.67.
                // Text narrower than its cell keeps a scale of 1.
                float scale = width / Math.Max(path.GetBounds().Right - x, width);
                // The matrix scales only horizontally, around x (x' = scale·x + x − x·scale), so
                // the text's left edge stays where it is.
                path.Transform(new Matrix(scale, 0, 0, 1, x - x * scale, 0));
                graphics.FillPath(Brushes.Black, path);
            }
        }
    }
}
