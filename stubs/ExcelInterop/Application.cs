// Stand-in for Microsoft.Office.Interop.Excel: Application, Workbooks, Workbook, Sheets, Worksheet. No Excel process runs; SaveAs writes the workbook with NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        readonly Workbooks m_Workbooks;

        public Application()
        {
            m_Workbooks = new Workbooks();
        }

        public Workbooks Workbooks
        {
            get { return m_Workbooks; }
        }

        /// <summary>Window handle of the Excel main window: 0, no Excel window (and no Excel process) exists.</summary>
        public int Hwnd
        {
            get { return 0; }
        }

        public bool Visible { get; set; }

        public bool DisplayAlerts { get; set; }

        /// <summary>Whether the user controls Excel (kept; no Excel window here).</summary>
        public bool UserControl { get; set; }

        public void Quit()
        {
        }
    }

    /// <summary>The creatable class of the Excel application (new ApplicationClass()); the same as Application.</summary>
    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        readonly List<Workbook> m_Books = new List<Workbook>();

        /// <summary>A new workbook; xlWBATWorksheet (and a missing template) starts it with one sheet, Sheet1.</summary>
        public Workbook Add(object Template = null)
        {
            Workbook book = new Workbook();
            m_Books.Add(book);
            return book;
        }

        public int Count
        {
            get { return m_Books.Count; }
        }
    }

    public class Workbook : _Workbook
    {
        internal readonly List<Worksheet> SheetList = new List<Worksheet>();
        readonly Sheets m_Sheets;

        internal Workbook()
        {
            m_Sheets = new Sheets(this);
            SheetList.Add(new Worksheet("Sheet1"));
        }

        public Sheets Worksheets
        {
            get { return m_Sheets; }
        }

        public Sheets Sheets
        {
            get { return m_Sheets; }
        }

        /// <summary>
        /// Writes every sheet (in order) with NPOI: xlExcel8 / xlWorkbookNormal or a .xls name give the 97-2003 format,
        /// xlOpenXMLWorkbook or a .xlsx name the 2007 format.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string path = Convert.ToString(Filename);
            bool xlsx = path.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase);
            if (FileFormat is XlFileFormat)
            {
                xlsx = (XlFileFormat)FileFormat == XlFileFormat.xlOpenXMLWorkbook;
            }
            IWorkbook book = xlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            foreach (Worksheet sheet in SheetList)
            {
                sheet.WriteTo(book);
            }
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                book.Write(fs);
            }
        }

        public void Save()
        {
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
        }
    }

    public class Sheets
    {
        readonly Workbook m_Book;

        internal Sheets(Workbook book)
        {
            m_Book = book;
        }

        public int Count
        {
            get { return m_Book.SheetList.Count; }
        }

        /// <summary>A sheet by 1-based number or by name.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    return m_Book.SheetList.Find(s => s.Name == (string)Index);
                }
                return m_Book.SheetList[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>A sheet by 1-based number or by name (the indexer as a method).</summary>
        public object get_Item(object Index)
        {
            return this[Index];
        }

        /// <summary>
        /// Adds Count new sheets (default 1) before the sheet Before, after the sheet After, or, with neither, before the
        /// first sheet (the active one of a new workbook); returns the last one added.
        /// </summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int n = (Count == null || Count == System.Type.Missing) ? 1 : Convert.ToInt32(Count);
            int at = 0;
            if (After is Worksheet) at = m_Book.SheetList.IndexOf((Worksheet)After) + 1;
            else if (Before is Worksheet) at = m_Book.SheetList.IndexOf((Worksheet)Before);
            Worksheet added = null;
            for (int i = 0; i < n; i++)
            {
                added = new Worksheet("Sheet" + (m_Book.SheetList.Count + 1));
                m_Book.SheetList.Insert(at, added);
            }
            return added;
        }
    }

    public class Worksheet : _Worksheet
    {
        internal readonly Dictionary<long, CellData> CellMap = new Dictionary<long, CellData>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        /// <summary>Merged areas: first row, first column, last row, last column (1-based).</summary>
        internal readonly List<int[]> Merges = new List<int[]>();

        /// <summary>ws.Range[Cell1, Cell2] of the interface: the same as get_Range.</summary>
        WorksheetRanges _Worksheet.Range
        {
            get { return new WorksheetRanges(this); }
        }
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly HashSet<int> AutoFitColumns = new HashSet<int>();

        internal Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>All cells of the sheet; Cells[row, column] (1-based) is one cell.</summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, Range.MaxRow, Range.MaxColumn); }
        }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range a = (Range)Cell1;
            Range b = Cell2 as Range ?? a;
            return new Range(this, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column), Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastColumn, b.LastColumn));
        }

        internal CellData Cell(int row, int column, bool create)
        {
            long key = ((long)row << 20) | (uint)column;
            CellData c;
            if (!CellMap.TryGetValue(key, out c) && create)
            {
                c = new CellData { Row = row, Column = column };
                CellMap[key] = c;
            }
            return c;
        }

        internal int UsedRows
        {
            get { int m = 0; foreach (CellData c in CellMap.Values) m = Math.Max(m, c.Row); return m; }
        }

        internal int UsedColumns
        {
            get { int m = 0; foreach (CellData c in CellMap.Values) m = Math.Max(m, c.Column); return m; }
        }

        internal void WriteTo(IWorkbook book)
        {
            ISheet sheet = book.CreateSheet(Name);
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            Dictionary<int, int> textWidth = new Dictionary<int, int>();
            foreach (CellData c in CellMap.Values)
            {
                IRow row = sheet.GetRow(c.Row - 1) ?? sheet.CreateRow(c.Row - 1);
                ICell cell = row.CreateCell(c.Column - 1);
                object v = c.Value;
                string shown = "";
                if (v == null || v == DBNull.Value)
                {
                }
                else if (v is DateTime)
                {
                    cell.SetCellValue((DateTime)v);
                    shown = ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss");
                }
                else if (v is bool)
                {
                    cell.SetCellValue((bool)v);
                    shown = v.ToString();
                }
                else if (v is int || v is long || v is short || v is double || v is float || v is decimal || v is byte)
                {
                    cell.SetCellValue(Convert.ToDouble(v));
                    shown = Convert.ToString(v);
                }
                else
                {
                    shown = Convert.ToString(v);
                    // A text starting with "=" is a formula, as when it is assigned to an Excel cell.
                    if (shown.Length > 1 && shown[0] == '=')
                    {
                        try { cell.SetCellFormula(shown.Substring(1)); }
                        catch (Exception) { cell.SetCellValue(shown); }
                    }
                    else
                    {
                        cell.SetCellValue(shown);
                    }
                }
                cell.CellStyle = Style(book, styles, c, v is DateTime);
                int width = 0;
                foreach (char ch in shown) width += ch > 0xFF ? 2 : 1;
                int old;
                textWidth.TryGetValue(c.Column, out old);
                textWidth[c.Column] = Math.Max(old, width);
            }
            foreach (KeyValuePair<int, double> h in RowHeights)
            {
                IRow row = sheet.GetRow(h.Key - 1) ?? sheet.CreateRow(h.Key - 1);
                row.HeightInPoints = (float)h.Value;
            }
            foreach (int[] m in Merges)
            {
                if (m[0] != m[2] || m[1] != m[3]) sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(m[0] - 1, m[2] - 1, m[1] - 1, m[3] - 1));
            }
            foreach (KeyValuePair<int, double> w in ColumnWidths)
            {
                sheet.SetColumnWidth(w.Key - 1, (int)Math.Min(255, w.Value) * 256 + (int)((w.Value % 1) * 256));
            }
            foreach (int col in AutoFitColumns)
            {
                int chars;
                textWidth.TryGetValue(col, out chars);
                sheet.SetColumnWidth(col - 1, Math.Min(255, chars + 2) * 256);
            }
        }

        static ICellStyle Style(IWorkbook book, Dictionary<string, ICellStyle> styles, CellData c, bool date)
        {
            string key = string.Join("|", c.Bold, c.FontSize, c.HAlign, c.Top, c.Bottom, c.Left, c.Right, date, c.NumberFormat, c.WrapText);
            ICellStyle style;
            if (styles.TryGetValue(key, out style)) return style;
            style = book.CreateCellStyle();
            if (c.Bold || c.FontSize > 0)
            {
                IFont font = book.CreateFont();
                font.IsBold = c.Bold;
                if (c.FontSize > 0) font.FontHeightInPoints = c.FontSize;
                style.SetFont(font);
            }
            if (c.HAlign.HasValue)
            {
                style.Alignment = c.HAlign == XlHAlign.xlHAlignCenter ? HorizontalAlignment.Center
                    : c.HAlign == XlHAlign.xlHAlignLeft ? HorizontalAlignment.Left
                    : c.HAlign == XlHAlign.xlHAlignRight ? HorizontalAlignment.Right : HorizontalAlignment.General;
            }
            style.BorderTop = c.Top;
            style.BorderBottom = c.Bottom;
            style.BorderLeft = c.Left;
            style.BorderRight = c.Right;
            if (date) style.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
            else if (!string.IsNullOrEmpty(c.NumberFormat)) style.DataFormat = book.CreateDataFormat().GetFormat(c.NumberFormat);
            style.WrapText = c.WrapText;
            styles[key] = style;
            return style;
        }
    }

    internal class CellData
    {
        public int Row;
        public int Column;
        public object Value;
        public bool Bold;
        public double FontSize;
        public XlHAlign? HAlign;
        public BorderStyle Top, Bottom, Left, Right;
        public string NumberFormat;
        public bool WrapText;
    }
}
