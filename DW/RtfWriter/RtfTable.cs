/*
 * Builds a fixed grid of table cells, lets callers merge rectangles of cells and set column widths
 * and a bottom border, and writes the table as RTF rows. The constructor creates every cell with
 * the table's font size, which becomes the default size of each paragraph that cell adds. A merge
 * points each covered cell at the merge's top-left cell, and both cell() and Render follow that
 * link, so content added through any covered position lands in the first cell. Render writes each
 * row's cell definitions first, then that row's cell contents in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DW.RtfWriter
{
    public class RtfTableCell
    {
        private readonly float fontSize;
        internal readonly List<RtfParagraph> Paragraphs = new List<RtfParagraph>();
        // A cell covered by another's merge is not written; the first cell of a merge spans
        // ColSpan columns and starts a vertical merge when RowSpan is more than 1.
        internal RtfTableCell MergedInto;
        /// <summary>
        /// Row and Col hold the cell's own grid position; Render compares them with the current row
        /// and column to tell a merge's first cell from the cells it covers.
        /// </summary>
        internal int Row, Col, RowSpan = 1, ColSpan = 1;

        public ColorDescriptor BackgroundColour { get; set; }
        /// <summary>
        /// The alignment of the paragraphs added after it is set.
        /// </summary>
        public Align Alignment { get; set; }
        public AlignVertical AlignmentVertical { get; set; }

        internal RtfTableCell(float fontSize)
        {
            this.fontSize = fontSize;
        }

        public RtfParagraph addParagraph()
        {
            RtfParagraph par = new RtfParagraph { Alignment = Alignment };
            // Only the default format gets this size, so a char format that sets its own FontSize
            // still lies over it.
            par.DefaultCharFormat.FontSize = fontSize;
            Paragraphs.Add(par);
            return par;
        }
    }

    /// <summary>
    /// A table of fixed size; column widths are in points.
    /// </summary>
    public class RtfTable
    {
        private readonly RtfTableCell[,] cells;
        private readonly float[] colWidths;
        private BorderStyle bottomBorder = BorderStyle.None;
        private float bottomBorderWidth;

        public bool StartNewPage { get; set; }
        public Margins Margins { get; } = new Margins();

        internal RtfTable(int rowCount, int colCount, float fontSize)
        {
            cells = new RtfTableCell[rowCount, colCount];
            colWidths = new float[colCount];
            for (int row = 0; row < rowCount; row++)
                for (int col = 0; col < colCount; col++)
                    cells[row, col] = new RtfTableCell(fontSize) { Row = row, Col = col };
            // Default widths split 490 points evenly; with 4 columns each is 122.5 points, which
            // Twips writes as 2450.
            for (int col = 0; col < colCount; col++)
                colWidths[col] = 490f / colCount;
        }

        /// <summary>
        /// The merged area is written as the cell at (row, col).
        /// </summary>
        public RtfTableCell cell(int row, int col)
        {
            // After merge(0, 0, 2, 2), cell(1, 1) returns the cell at (0, 0).
            return cells[row, col].MergedInto ?? cells[row, col];
        }

        public void setColWidth(int col, float width)
        {
            colWidths[col] = width;
        }

        public void merge(int topRow, int leftCol, int rowSpan, int colSpan)
        {
            RtfTableCell first = cells[topRow, leftCol];
            first.RowSpan = rowSpan;
            first.ColSpan = colSpan;
            // The area must lie inside the grid; otherwise the array index throws, possibly after
            // some cells are already linked.
            for (int row = topRow; row < topRow + rowSpan; row++)
                for (int col = leftCol; col < leftCol + colSpan; col++)
                    if (cells[row, col] != first) cells[row, col].MergedInto = first;
        }

        /// <summary>
        /// A border under the last row; width in points.
        /// </summary>
        public void setBottomBorder(BorderStyle style, float width)
        {
            bottomBorder = style;
            bottomBorderWidth = width;
        }

        internal void Render(StringBuilder rtf)
        {
            // \fs2 is half-points, so the page-break paragraph is set at 1 point and takes little
            // height.
            if (StartNewPage) rtf.Append(@"\pard\plain\fs2\page\par").Append('\n');
            int rows = cells.GetLength(0), cols = cells.GetLength(1);
            for (int row = 0; row < rows; row++)
            {
                rtf.Append(@"\trowd\trgaph0\trleft0");
                Margins.Render(rtf, @"\trpaddfl3\trpaddl", @"\trpaddfr3\trpaddr", @"\trpaddfb3\trpaddb");
                var written = new List<RtfTableCell>();
                for (int col = 0; col < cols; col++)
                {
                    // A merge is written by its first cell, across its columns; the rows under
                    // its first row continue it with an empty cell.
                    RtfTableCell first = cells[row, col].MergedInto ?? cells[row, col];
                    // Columns covered by a merge that starts further left are skipped, so a
                    // three-column merge writes one cell definition.
                    if (first.Col != col) continue;
                    // The merge's first row opens the vertical merge with \clvmgf, and each row
                    // below continues it with \clvmrg.
                    if (first.RowSpan > 1) rtf.Append(first.Row == row ? @"\clvmgf" : @"\clvmrg");
                    rtf.Append(first.AlignmentVertical == AlignVertical.Bottom ? @"\clvertalb" : @"\clvertalc");
                    if (first.BackgroundColour != null) rtf.Append(@"\clcbpat").Append(first.BackgroundColour.Index);
                    if (row == rows - 1 && bottomBorder != BorderStyle.None)
                        rtf.Append(@"\clbrdrb").Append(BorderCode()).Append(@"\brdrw").Append(RtfParagraph.Twips(bottomBorderWidth));
                    // \cellx is the cell's right edge: with widths 100, 150, 200, a cell at column
                    // 1 spanning 2 ends at 450 points, written as 9000.
                    rtf.Append(@"\cellx").Append(RtfParagraph.Twips(colWidths.Take(col + first.ColSpan).Sum()));
                    // A null stands for a row below a merge's first row, so the content loop
                    // writes an empty cell there and the count of contents matches the count of
                    // definitions.
                    written.Add(first.Row == row ? first : null);
                }
                rtf.Append('\n');
                foreach (RtfTableCell cell in written)
                {
                    // An empty or continuing cell still needs its own \cell, or the following
                    // contents would shift into the wrong cells.
                    if (cell == null || cell.Paragraphs.Count == 0)
                        rtf.Append(@"\pard\plain\intbl\cell").Append('\n');
                    else
                        for (int i = 0; i < cell.Paragraphs.Count; i++)
                            cell.Paragraphs[i].Render(rtf, true, i == cell.Paragraphs.Count - 1);
                }
                rtf.Append(@"\row").Append('\n');
            }
        }

        /// <summary>
        /// Any style other than Dotted, Dashed or Double is written as a single line; Render calls
        /// this only when the style is not None.
        /// </summary>
        private string BorderCode()
        {
            switch (bottomBorder)
            {
                case BorderStyle.Dotted: return @"\brdrdot";
                case BorderStyle.Dashed: return @"\brdrdash";
                case BorderStyle.Double: return @"\brdrdb";
                default: return @"\brdrs";
            }
        }
    }
}
