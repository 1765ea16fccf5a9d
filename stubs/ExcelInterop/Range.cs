// Stand-in for Microsoft.Office.Interop.Excel: Range (cells, values, font, alignment, column width, borders) over the sheet's cell model.
using System;
using System.Collections.Generic;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        internal const int MaxRow = 65536;
        internal const int MaxColumn = 256;
        readonly Worksheet m_Sheet;
        readonly int m_Row, m_Col, m_LastRow, m_LastCol;

        internal Range(Worksheet sheet, int row, int col, int lastRow, int lastCol)
        {
            m_Sheet = sheet;
            m_Row = row;
            m_Col = col;
            m_LastRow = lastRow;
            m_LastCol = lastCol;
        }

        public int Row { get { return m_Row; } }
        public int Column { get { return m_Col; } }
        internal int LastRow { get { return m_LastRow; } }
        internal int LastColumn { get { return m_LastCol; } }

        public Worksheet Worksheet { get { return m_Sheet; } }

        /// <summary>The cell at (RowIndex, ColumnIndex), 1-based from this range's top left; assigning sets its value.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = m_Row + Convert.ToInt32(RowIndex) - 1, c = m_Col + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(m_Sheet, r, c, r, c);
            }
            set
            {
                int r = m_Row + Convert.ToInt32(RowIndex) - 1, c = m_Col + Convert.ToInt32(ColumnIndex) - 1;
                m_Sheet.Cell(r, c, true).Value = value is Range ? ((Range)value).Value2 : value;
            }
        }

        /// <summary>The value of the top-left cell; assigning sets every cell of the range.</summary>
        public object Value2
        {
            get
            {
                CellData c = m_Sheet.Cell(m_Row, m_Col, false);
                return c == null ? null : c.Value;
            }
            set
            {
                foreach (CellData c in cells(true)) c.Value = value;
            }
        }

        public object Value
        {
            get { return Value2; }
            set { Value2 = value; }
        }

        public object Text
        {
            get { return Convert.ToString(Value2); }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        public object HorizontalAlignment
        {
            get
            {
                CellData c = m_Sheet.Cell(m_Row, m_Col, false);
                return c == null || !c.HAlign.HasValue ? (object)XlHAlign.xlHAlignGeneral : c.HAlign.Value;
            }
            set
            {
                XlHAlign a = (XlHAlign)Convert.ToInt32(value);
                foreach (CellData c in cells(true)) c.HAlign = a;
            }
        }

        /// <summary>Width of the range's columns in characters.</summary>
        public object ColumnWidth
        {
            get
            {
                double w;
                return m_Sheet.ColumnWidths.TryGetValue(m_Col, out w) ? w : 8.43;
            }
            set
            {
                for (int col = m_Col; col <= m_LastCol; col++)
                {
                    m_Sheet.ColumnWidths[col] = Convert.ToDouble(value);
                    m_Sheet.AutoFitColumns.Remove(col);
                }
            }
        }

        public Range EntireColumn
        {
            get { return new Range(m_Sheet, 1, m_Col, MaxRow, m_LastCol); }
        }

        public Range EntireRow
        {
            get { return new Range(m_Sheet, m_Row, 1, m_LastRow, MaxColumn); }
        }

        /// <summary>Fits the range's columns to their longest text when the file is written.</summary>
        public object AutoFit()
        {
            for (int col = m_Col; col <= Math.Min(m_LastCol, MaxColumn); col++)
            {
                m_Sheet.AutoFitColumns.Add(col);
                m_Sheet.ColumnWidths.Remove(col);
            }
            return true;
        }

        /// <summary>A border around the outside of the range.</summary>
        public object BorderAround(object LineStyle, XlBorderWeight Weight = XlBorderWeight.xlThin, XlColorIndex ColorIndex = XlColorIndex.xlColorIndexAutomatic, object Color = null)
        {
            BorderStyle style = Border.StyleOf(LineStyle, Weight);
            foreach (CellData c in cells(true))
            {
                if (c.Row == m_Row) c.Top = style;
                if (c.Row == lastRow()) c.Bottom = style;
                if (c.Column == m_Col) c.Left = style;
                if (c.Column == lastCol()) c.Right = style;
            }
            return true;
        }

        public Borders Borders
        {
            get { return new Borders(this); }
        }

        /// <summary>Merges the range into one cell (kept as a merged area when the file is written).</summary>
        public void Merge(object Across = null)
        {
            // As in Excel, merging over a merged area merges the union of both.
            int[] area = new int[] { m_Row, m_Col, lastRow(), lastCol() };
            for (bool grown = true; grown; )
            {
                grown = false;
                foreach (int[] m in m_Sheet.Merges)
                {
                    if (m[0] <= area[2] && area[0] <= m[2] && m[1] <= area[3] && area[1] <= m[3])
                    {
                        area = new int[] { Math.Min(m[0], area[0]), Math.Min(m[1], area[1]), Math.Max(m[2], area[2]), Math.Max(m[3], area[3]) };
                        m_Sheet.Merges.Remove(m);
                        grown = true;
                        break;
                    }
                }
            }
            m_Sheet.Merges.Add(area);
        }

        /// <summary>Height of the range's rows in points.</summary>
        public object RowHeight
        {
            get
            {
                double h;
                return m_Sheet.RowHeights.TryGetValue(m_Row, out h) ? h : 13.5;
            }
            set
            {
                for (int r = m_Row; r <= lastRow(); r++) m_Sheet.RowHeights[r] = Convert.ToDouble(value);
            }
        }

        /// <summary>The number format of the range's cells ("@" text, "0.0000", ...; "" general).</summary>
        public object NumberFormat
        {
            get
            {
                CellData c = m_Sheet.Cell(m_Row, m_Col, false);
                return c == null || c.NumberFormat == null ? "General" : c.NumberFormat;
            }
            set
            {
                string f = Convert.ToString(value);
                foreach (CellData c in cells(true)) c.NumberFormat = f;
            }
        }

        public object WrapText
        {
            get { CellData c = m_Sheet.Cell(m_Row, m_Col, false); return c != null && c.WrapText; }
            set { bool b = Convert.ToBoolean(value); foreach (CellData c in cells(true)) c.WrapText = b; }
        }

        int lastRow()
        {
            return m_LastRow >= MaxRow ? Math.Max(m_Row, m_Sheet.UsedRows) : m_LastRow;
        }

        int lastCol()
        {
            return m_LastCol >= MaxColumn ? Math.Max(m_Col, m_Sheet.UsedColumns) : m_LastCol;
        }

        /// <summary>The cells of the range; a whole column or sheet stops at the last used row or column.</summary>
        internal IEnumerable<CellData> cells(bool create)
        {
            int lr = lastRow(), lc = lastCol();
            for (int r = m_Row; r <= lr; r++)
            {
                for (int c = m_Col; c <= lc; c++)
                {
                    CellData cell = m_Sheet.Cell(r, c, create);
                    if (cell != null) yield return cell;
                }
            }
        }
    }

    public class Font
    {
        readonly Range m_Range;

        internal Font(Range range)
        {
            m_Range = range;
        }

        public object Bold
        {
            get { foreach (CellData c in m_Range.cells(false)) return c.Bold; return false; }
            set { bool b = Convert.ToBoolean(value); foreach (CellData c in m_Range.cells(true)) c.Bold = b; }
        }

        public object Size
        {
            get { foreach (CellData c in m_Range.cells(false)) return c.FontSize > 0 ? c.FontSize : 11d; return 11d; }
            set { double s = Convert.ToDouble(value); foreach (CellData c in m_Range.cells(true)) c.FontSize = s; }
        }
    }

    public class Borders
    {
        readonly Range m_Range;

        internal Borders(Range range)
        {
            m_Range = range;
        }

        public Border this[XlBordersIndex Index]
        {
            get { return new Border(m_Range, Index); }
        }

        /// <summary>Setting a colour draws thin lines around every cell of the range (the colour itself is not kept).</summary>
        public object Color
        {
            get { return 0; }
            set
            {
                foreach (CellData c in m_Range.cells(true))
                {
                    c.Top = c.Bottom = c.Left = c.Right = BorderStyle.Thin;
                }
            }
        }
    }

    /// <summary>One edge kind of a range: the outer edges, or the lines between its rows / columns.</summary>
    public class Border
    {
        readonly Range m_Range;
        readonly XlBordersIndex m_Index;
        object m_LineStyle = XlLineStyle.xlContinuous;

        internal Border(Range range, XlBordersIndex index)
        {
            m_Range = range;
            m_Index = index;
        }

        public object LineStyle
        {
            get { return m_LineStyle; }
            set { m_LineStyle = value; apply(StyleOf(value, XlBorderWeight.xlThin)); }
        }

        public object Weight
        {
            get { return XlBorderWeight.xlThin; }
            set { apply(StyleOf(m_LineStyle, (XlBorderWeight)Convert.ToInt32(value))); }
        }

        void apply(BorderStyle style)
        {
            foreach (CellData c in m_Range.cells(true))
            {
                switch (m_Index)
                {
                    case XlBordersIndex.xlEdgeTop: if (c.Row == m_Range.Row) c.Top = style; break;
                    case XlBordersIndex.xlEdgeLeft: if (c.Column == m_Range.Column) c.Left = style; break;
                    case XlBordersIndex.xlEdgeBottom: if (c.Row == m_Range.LastRow) c.Bottom = style; break;
                    case XlBordersIndex.xlEdgeRight: if (c.Column == m_Range.LastColumn) c.Right = style; break;
                    case XlBordersIndex.xlInsideHorizontal:
                        if (c.Row > m_Range.Row) c.Top = style;
                        if (c.Row < m_Range.LastRow) c.Bottom = style;
                        break;
                    case XlBordersIndex.xlInsideVertical:
                        if (c.Column > m_Range.Column) c.Left = style;
                        if (c.Column < m_Range.LastColumn) c.Right = style;
                        break;
                }
            }
        }

        internal static BorderStyle StyleOf(object lineStyle, XlBorderWeight weight)
        {
            if (lineStyle != null && lineStyle != Type.Missing && Convert.ToInt32(lineStyle) == (int)XlLineStyle.xlLineStyleNone) return BorderStyle.None;
            switch (weight)
            {
                case XlBorderWeight.xlHairline: return BorderStyle.Hair;
                case XlBorderWeight.xlMedium: return BorderStyle.Medium;
                case XlBorderWeight.xlThick: return BorderStyle.Thick;
                default: return BorderStyle.Thin;
            }
        }
    }
}
