// Stand-in for DevExpress v11.1 (DevExpress.XtraGrid): GridControl shows its MainView through a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    /// <summary>The grid control: holds the data source and shows its main view in a DataGridView.</summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        internal readonly InnerGrid Grid;
        internal readonly Panel Footer;
        object dataSource;
        string dataMember = "";
        BaseView mainView;
        bool initializing;
        ToolTipController toolTipController;

        public GridControl()
        {
            Grid = new InnerGrid { Dock = DockStyle.Fill };
            Footer = new DoubleBufferedPanel { Dock = DockStyle.Bottom, Height = 22, Visible = false };
            Controls.Add(Grid);
            Controls.Add(Footer);
            ViewCollection = new ViewRepositoryCollection(this);
            LevelTree = new GridLevelNode { Grid = this };
            RepositoryItems = new RepositoryItemCollection();
            EmbeddedNavigator = new ControlNavigator();
            LookAndFeel = new LookAndFeel.UserLookAndFeel();
            Grid.MouseDown += (s, e) => OnMouseDown(Translate(e));
            Grid.MouseUp += (s, e) => OnMouseUp(Translate(e));
            Grid.MouseMove += (s, e) => OnMouseMove(Translate(e));
            Grid.MouseClick += (s, e) => OnMouseClick(Translate(e));
            Grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Translate(e));
            Grid.Click += (s, e) => OnClick(e);
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
            Grid.KeyDown += (s, e) => OnKeyDown(e);
            Grid.KeyUp += (s, e) => OnKeyUp(e);
            Grid.KeyPress += (s, e) => OnKeyPress(e);
            Grid.MouseEnter += (s, e) => OnMouseEnter(e);
            Grid.MouseLeave += (s, e) => OnMouseLeave(e);
            ContextMenuStripChanged += (s, e) => Grid.ContextMenuStrip = ContextMenuStrip;
        }

        MouseEventArgs Translate(MouseEventArgs e)
        {
            return new DXMouseEventArgs(e.Button, e.Clicks, e.X + Grid.Left, e.Y + Grid.Top, e.Delta);
        }

        /// <summary>The view shown; a GridView is made for it when data comes before any view.</summary>
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value) return;
                var old = mainView as ColumnView;
                if (old != null) old.Detach();
                mainView = value;
                if (value == null) return;
                if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                value.SetGridControlCore(this);
                if (!initializing) BindMainView();
            }
        }
        public BaseView FocusedView { get { return MainView; } set { } }
        /// <summary>The view under a point of the control (no detail views here: the main view, or null outside).</summary>
        public BaseView GetViewAt(Point pt) { return ClientRectangle.Contains(pt) ? MainView : null; }
        public BaseView DefaultView { get { return MainView; } }
        public event EventHandler DataSourceChanged;
        public object MenuManager { get; set; }
        public ViewRepositoryCollection ViewCollection { get; private set; }
        public ViewRepositoryCollection Views { get { return ViewCollection; } }
        public GridLevelNode LevelTree { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public ControlNavigator EmbeddedNavigator { get; private set; }
        public bool UseEmbeddedNavigator { get; set; }
        public bool ShowOnlyPredefinedDetails { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; private set; }
        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; if (value != null) value.Hook(Grid); }
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; EnsureMainView(); if (!initializing) BindMainView(); if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty); }
        }
        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value ?? ""; if (!initializing && dataSource != null) BindMainView(); }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            var v = mainView as ColumnView;
            if (v != null && Parent != null) v.PopulateIfEmpty();
        }

        void EnsureMainView()
        {
            if (mainView == null) MainView = CreateDefaultView();
        }
        protected virtual BaseView CreateDefaultView() { return new GridView(this); }

        internal void BindMainView()
        {
            var v = mainView as ColumnView;
            if (v != null) v.Attach(Grid, Footer);
        }

        /// <summary>The list the data source stands for (a DataTable gives its DefaultView).</summary>
        internal IList ResolveList()
        {
            object ds = dataSource;
            if (ds == null) return null;
            if (ds is DataSet && !string.IsNullOrEmpty(dataMember))
            {
                var set = (DataSet)ds;
                return set.Tables.Contains(dataMember) ? set.Tables[dataMember].DefaultView : null;
            }
            if (ds is DataSet) return ((DataSet)ds).Tables.Count > 0 ? ((DataSet)ds).Tables[0].DefaultView : null;
            var src = ds as IListSource;
            if (src != null) return src.GetList();
            return ds as IList;
        }

        public void RefreshDataSource() { var v = mainView as ColumnView; if (v != null) v.RefreshData(); }
        public void BeginUpdate() { var v = mainView as ColumnView; if (v != null) v.BeginUpdate(); }
        public void EndUpdate() { var v = mainView as ColumnView; if (v != null) v.EndUpdate(); }
        public void ForceInitialize() { if (initializing) EndInit(); }
        public void BeginInit() { initializing = true; }
        public void EndInit()
        {
            initializing = false;
            if (mainView != null || dataSource != null) { EnsureMainView(); BindMainView(); }
        }

        public bool IsPrintingAvailable { get { return false; } }
        public void ShowPrintPreview() { var v = mainView as ColumnView; if (v != null) v.ShowPrintPreview(); }
        public void Print() { var v = mainView as ColumnView; if (v != null) v.Print(); }

        public void ExportToXls(string filePath) { Export.ToXls(mainView as ColumnView, filePath, null, false); }
        public void ExportToXls(string filePath, XtraPrinting.XlsExportOptions options) { Export.ToXls(mainView as ColumnView, filePath, options, false); }
        public void ExportToXls(Stream stream) { Export.ToXls(mainView as ColumnView, stream, null, false); }
        public void ExportToXlsx(string filePath) { Export.ToXls(mainView as ColumnView, filePath, null, true); }
        public void ExportToText(string filePath) { Export.ToText(mainView as ColumnView, filePath, "\t"); }
        public void ExportToCsv(string filePath) { Export.ToText(mainView as ColumnView, filePath, ","); }
        public void ExportToHtml(string filePath) { Export.ToHtml(mainView as ColumnView, filePath); }
        public void ExportToTextOld(string filePath) { ExportToText(filePath); }
        public void ExportToHtmlOld(string filePath) { ExportToHtml(filePath); }

        internal sealed class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel() { DoubleBuffered = true; ResizeRedraw = true; }
        }
    }

    /// <summary>The DataGridView that draws a view.</summary>
    internal sealed class InnerGrid : DataGridView
    {
        public InnerGrid()
        {
            DoubleBuffered = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AutoGenerateColumns = false;
            VirtualMode = true;
            BackgroundColor = SystemColors.Window;
            RowHeadersWidth = 24;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            RowTemplate.Height = 20;
            BorderStyle = BorderStyle.None;
        }
    }

    public class ControlNavigator
    {
        public ControlNavigatorButtons Buttons { get; } = new ControlNavigatorButtons();
        public string TextStringFormat { get; set; }
    }
    public class ControlNavigatorButtons { }

    public class ViewRepositoryCollection : CollectionBase
    {
        readonly GridControl grid;
        internal ViewRepositoryCollection(GridControl grid) { this.grid = grid; }
        public BaseView this[int index] { get { return (BaseView)List[index]; } }
        public int Add(BaseView view) { if (view.GridControl == null) view.SetGridControlCore(grid); return List.Add(view); }
        public void AddRange(BaseView[] views) { foreach (var v in views) if (!Contains(v)) Add(v); }
        public bool Contains(BaseView view) { return List.Contains(view); }
        public void Remove(BaseView view) { List.Remove(view); }
    }

    /// <summary>Master-detail levels (kept; detail views are not shown).</summary>
    public class GridLevelNode
    {
        public GridLevelNode() { Nodes = new GridLevelNodeCollection(this); }
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; private set; }
        public GridLevelNode Parent { get; internal set; }
        internal GridControl Grid { get; set; }
    }

    public class GridLevelNodeCollection : CollectionBase
    {
        readonly GridLevelNode owner;
        internal GridLevelNodeCollection(GridLevelNode owner) { this.owner = owner; }
        public GridLevelNode this[int index] { get { return (GridLevelNode)List[index]; } }
        public GridLevelNode Add(string relationName, BaseView template)
        {
            var n = new GridLevelNode { RelationName = relationName, LevelTemplate = template, Parent = owner };
            List.Add(n);
            return n;
        }
        public void AddRange(GridLevelNode[] nodes) { foreach (var n in nodes) { n.Parent = owner; List.Add(n); } }
    }

    /// <summary>A total shown in the view's footer under its column.</summary>
    public class GridSummaryItem
    {
        public GridSummaryItem() { DisplayFormat = ""; }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat ?? ""; }
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
        public object SummaryValue { get; internal set; }
        public string GetDisplayText(object value)
        {
            if (string.IsNullOrEmpty(DisplayFormat)) return value == null ? "" : Convert.ToString(value);
            string f = DisplayFormat.Contains("{") ? DisplayFormat : "{0:" + DisplayFormat + "}";
            try { return string.Format(f, value); } catch (FormatException) { return Convert.ToString(value); }
        }
        public string SummaryText { get { return SummaryType == SummaryItemType.None ? "" : GetDisplayText(SummaryValue); } }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { SummaryType = SummaryItemType.None; }
        public GridColumnSummaryItem(SummaryItemType summaryType) : this(summaryType, null, null) { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat) { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat, object tag) : base(summaryType, fieldName, displayFormat) { Tag = tag; }
    }

    public class GridColumnSummaryItemCollection : List<GridSummaryItem>
    {
        public new GridColumnSummaryItem Add(SummaryItemType type, string fieldName, string displayFormat)
        {
            var i = new GridColumnSummaryItem(type, fieldName, displayFormat);
            base.Add(i);
            return i;
        }
        public void Add(GridColumnSummaryItem item) { base.Add(item); }
    }

    /// <summary>Writes the rows a view shows, with its visible columns and display texts.</summary>
    internal static class Export
    {
        static List<GridColumn> Columns(ColumnView v) { return v.VisibleColumnsInternal(); }

        public static void ToXls(ColumnView v, string path, XtraPrinting.XlsExportOptions options, bool xlsx)
        {
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write)) ToXls(v, fs, options, xlsx || path.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase));
        }

        public static void ToXls(ColumnView v, Stream stream, XtraPrinting.XlsExportOptions options, bool xlsx)
        {
            if (v == null) return;
            NPOI.SS.UserModel.IWorkbook wb = xlsx ? (NPOI.SS.UserModel.IWorkbook)new NPOI.XSSF.UserModel.XSSFWorkbook() : new NPOI.HSSF.UserModel.HSSFWorkbook();
            string sheetName = options != null && !string.IsNullOrEmpty(options.SheetName) ? options.SheetName : "Sheet";
            var sheet = wb.CreateSheet(sheetName);
            bool asText = options != null && options.TextExportMode == XtraPrinting.TextExportMode.Text;
            var cols = Columns(v);
            var header = sheet.CreateRow(0);
            for (int c = 0; c < cols.Count; c++) header.CreateCell(c).SetCellValue(cols[c].GetTextCaption());
            for (int r = 0; r < v.RowCount; r++)
            {
                var row = sheet.CreateRow(r + 1);
                for (int c = 0; c < cols.Count; c++)
                {
                    var cell = row.CreateCell(c);
                    object val = v.GetRowCellValue(r, cols[c]);
                    if (!asText && (val is int || val is long || val is short || val is decimal || val is double || val is float || val is byte))
                        cell.SetCellValue(Convert.ToDouble(val));
                    else
                        cell.SetCellValue(v.GetRowCellDisplayText(r, cols[c]));
                }
            }
            wb.Write(stream, true);
        }

        public static void ToText(ColumnView v, string path, string sep)
        {
            if (v == null) return;
            var cols = Columns(v);
            var sb = new StringBuilder();
            var cells = new List<string>();
            foreach (var c in cols) cells.Add(c.GetTextCaption());
            sb.AppendLine(string.Join(sep, cells.ToArray()));
            for (int r = 0; r < v.RowCount; r++)
            {
                cells.Clear();
                foreach (var c in cols) cells.Add(v.GetRowCellDisplayText(r, c));
                sb.AppendLine(string.Join(sep, cells.ToArray()));
            }
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        public static void ToHtml(ColumnView v, string path)
        {
            if (v == null) return;
            var cols = Columns(v);
            var sb = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\"><tr>");
            foreach (var c in cols) sb.Append("<th>").Append(System.Net.WebUtility.HtmlEncode(c.GetTextCaption())).Append("</th>");
            sb.Append("</tr>");
            for (int r = 0; r < v.RowCount; r++)
            {
                sb.Append("<tr>");
                foreach (var c in cols) sb.Append("<td>").Append(System.Net.WebUtility.HtmlEncode(v.GetRowCellDisplayText(r, c))).Append("</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table></body></html>");
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
    }
}
