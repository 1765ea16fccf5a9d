using System.Data;
using System.Windows.Forms;

namespace WFPPublic
{
    /// <summary>
    /// 工作表的表格控件(WFPDataGridView、WFPGridControl、WFPGridMultilayerControl)
    /// </summary>
    public interface IGrid
    {
        string Name { get; set; }
        Control DataGridCtrl { get; }
        int RowCount();
        int ColumnCount(bool visible);
        bool ColumnVisible(int index);
        int ColumnWidth(int index);
        void ColumnWidth(int index, int colWidth);
        string ColumnName(int index);
        string ColumnText(int index);
        object Value(int rowIndex, int columnIndex);
        int ColumnIndex(string colName);
        int NextVisibleColumn(int index);
        void SetColumnDataSource(string colName, object dataSource);
        void SetDisplayIndex(int index, int colindex);
        DataView ViewSource { get; }
        int CurrentRowIndex { get; }
        DataRow CurrentDataRow { get; }
        DataRow[] SelectedDataRows { get; }
        DataRow GetDataRows(int rowIndex);
        void SetCurrent(int rowIndex, int colIndex);
        bool IsCheckingAll { get; set; }
        void ShowSettingDialog(Control owner);
    }
}
