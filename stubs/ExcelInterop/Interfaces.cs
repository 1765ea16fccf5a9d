// Stand-in for Microsoft.Office.Interop.Excel: the _Workbook and _Worksheet interfaces of the interop and ws.Range[Cell1, Cell2].
namespace Microsoft.Office.Interop.Excel
{
    public interface _Workbook
    {
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        WorksheetRanges Range { get; }
    }

    /// <summary>The indexed property Range[Cell1, Cell2] of a worksheet.</summary>
    public class WorksheetRanges
    {
        readonly Worksheet m_Sheet;

        internal WorksheetRanges(Worksheet sheet)
        {
            m_Sheet = sheet;
        }

        public Range this[object Cell1, object Cell2 = null]
        {
            get { return m_Sheet.get_Range(Cell1, Cell2); }
        }
    }
}
