using System.Collections;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace VelraVia.Commons
{
    /// <summary>
    /// 表格的勾选列:在 GridView 上加一个不绑定数据的复选框列(CheckMarkColumn),
    /// 勾中的行对象(DataRowView)按勾选顺序放在 _Selection 中。
    /// </summary>
    public class GridCheckBoxSelection
    {
        protected GridView _view;
        public ArrayList _Selection = new ArrayList();
        private GridColumn column;
        private RepositoryItemCheckEdit edit;

        public GridCheckBoxSelection(GridView view)
        {
            _view = view;
            edit = new RepositoryItemCheckEdit();
            _view.GridControl.RepositoryItems.Add(edit);

            column = new GridColumn();
            column.Caption = "选择";
            column.FieldName = "CheckMarkSelection";
            column.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            column.ColumnEdit = edit;
            column.Width = 40;
            _view.Columns.Add(column);
            column.Visible = true;
            column.VisibleIndex = 0;

            _view.CustomUnboundColumnData += new CustomColumnDataEventHandler(view_CustomUnboundColumnData);
        }

        public GridColumn CheckMarkColumn
        {
            get { return column; }
        }

        public int SelectedCount
        {
            get { return _Selection.Count; }
        }

        public bool IsRowSelected(int rowHandle)
        {
            object row = _view.GetRow(rowHandle);
            return row != null && _Selection.Contains(row);
        }

        public void ClearSelection()
        {
            _Selection.Clear();
            _view.RefreshData();
        }

        public void SelectRow(int rowHandle, bool select)
        {
            object row = _view.GetRow(rowHandle);
            if (row == null) return;
            if (select)
            {
                if (!_Selection.Contains(row)) _Selection.Add(row);
            }
            else
            {
                _Selection.Remove(row);
            }
            _view.RefreshRow(rowHandle);
        }

        void view_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column != column) return;
            if (e.IsGetData)
            {
                e.Value = _Selection.Contains(e.Row);
            }
            else
            {
                bool check = e.Value is bool && (bool)e.Value;
                if (check)
                {
                    if (!_Selection.Contains(e.Row)) _Selection.Add(e.Row);
                }
                else
                {
                    _Selection.Remove(e.Row);
                }
            }
        }
    }
}
