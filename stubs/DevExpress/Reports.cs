// Stand-in for DevExpress v11.1 (DevExpress.XtraReports, DevExpress.XtraPrinting): no report renderer or designer; the report keeps its layout file and data, and shows or prints its data as plain rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }

    public class XlsExportOptions
    {
        public XlsExportOptions() { }
        public XlsExportOptions(TextExportMode mode) { TextExportMode = mode; }
        public string SheetName { get; set; }
        public TextExportMode TextExportMode { get; set; }
        public bool ShowGridLines { get; set; }
        public bool ExportHyperlinks { get; set; } = true;
        public bool UseNativeFormat { get; set; }
    }

    public class Page { internal Page(XtraReport report) { Report = report; } internal XtraReport Report { get; private set; } }

    public class PageList : IEnumerable<Page>
    {
        readonly List<Page> items = new List<Page>();
        public int Count { get { return items.Count; } }
        public Page this[int index] { get { return items[index]; } }
        public void Add(Page page) { items.Add(page); }
        public void AddRange(Page[] pages) { items.AddRange(pages); }
        public void Clear() { items.Clear(); }
        public IEnumerator<Page> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class PrintingSystem : Component
    {
        public PrintingSystem() { }
        public bool ShowMarginsWarning { get; set; } = true;
        public bool ShowPrintStatusDialog { get; set; } = true;
        public PageList Pages { get; } = new PageList();
        public Form PreviewForm { get; internal set; }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter { public string Name { get; set; } public object Value { get; set; } public Type Type { get; set; } = typeof(string); public string Description { get; set; } public bool Visible { get; set; } = true; }
    public class ParameterCollection : List<Parameter> { public Parameter this[string name] { get { return Find(p => p.Name == name); } } }
}

namespace DevExpress.XtraReports.UI
{
    public delegate void FilterControlPropertiesEventHandler(object sender, FilterControlPropertiesEventArgs e);
    public class FilterControlPropertiesEventArgs : EventArgs
    {
        public FilterControlPropertiesEventArgs(object control, Dictionary<string, PropertyDescriptor> properties) { Control = control; Properties = properties; }
        public object Control { get; private set; }
        public Dictionary<string, PropertyDescriptor> Properties { get; private set; }
    }

    /// <summary>
    /// A report stand-in: LoadLayout/SaveLayout keep the layout file's bytes as they are; the pages are
    /// the rows of the data source, shown in a preview window or printed as plain text lines.
    /// </summary>
    public class XtraReport : Component
    {
        byte[] layout;
        public XtraReport() { PrintingSystem = new XtraPrinting.PrintingSystem(); }
        public static event FilterControlPropertiesEventHandler FilterControlProperties;
        internal static void RaiseFilterControlProperties(object control, Dictionary<string, PropertyDescriptor> props)
        {
            if (FilterControlProperties != null) FilterControlProperties(null, new FilterControlPropertiesEventArgs(control, props));
        }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public Size PageSize { get; set; }
        public bool Landscape { get; set; }
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public string PrinterName { get; set; }
        public bool ShowPrintStatusDialog { get; set; } = true;
        public bool ShowPrintMarginsWarning { get; set; } = true;
        public XtraPrinting.PrintingSystem PrintingSystem { get; private set; }
        public XtraPrinting.PageList Pages { get { return PrintingSystem.Pages; } }
        public Parameters.ParameterCollection Parameters { get; } = new Parameters.ParameterCollection();
        public bool RequestParameters { get; set; }
        public string FilterString { get; set; }
        public string SourceFileName { get; private set; }
        /// <summary>The print tool of the last preview.</summary>
        public object ReportPrintTool { get; set; }

        public void LoadLayout(string fileName) { layout = File.ReadAllBytes(fileName); SourceFileName = fileName; }
        public void LoadLayout(Stream stream) { var ms = new MemoryStream(); stream.CopyTo(ms); layout = ms.ToArray(); }
        public void SaveLayout(string fileName) { File.WriteAllBytes(fileName, LayoutBytes); }
        public void SaveLayout(Stream stream) { var b = LayoutBytes; stream.Write(b, 0, b.Length); }
        byte[] LayoutBytes { get { return layout ?? System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<XtraReportsLayout />\r\n"); } }
        public static XtraReport FromFile(string path, bool loadState) { var r = new XtraReport(); r.LoadLayout(path); return r; }

        /// <summary>The rows the report prints: the DataMember table of a DataSet, or the list itself.</summary>
        internal IList Rows
        {
            get
            {
                object ds = DataSource;
                var set = ds as DataSet;
                if (set != null) ds = !string.IsNullOrEmpty(DataMember) && set.Tables.Contains(DataMember) ? set.Tables[DataMember] : set.Tables.Count > 0 ? set.Tables[0] : null;
                var src = ds as IListSource;
                return src != null ? src.GetList() : ds as IList;
            }
        }
        internal List<string> Lines()
        {
            var lines = new List<string>();
            var rows = Rows;
            if (rows == null) return lines;
            var props = ListBindingHelper.GetListItemProperties(rows);
            lines.Add(string.Join("\t", props.Cast<PropertyDescriptor>().Select(p => p.DisplayName).ToArray()));
            foreach (var r in rows) lines.Add(string.Join("\t", props.Cast<PropertyDescriptor>().Select(p => Convert.ToString(p.GetValue(r))).ToArray()));
            return lines;
        }

        public void CreateDocument() { CreateDocument(false); }
        public void CreateDocument(bool buildPagesInBackground) { Pages.Clear(); Pages.Add(new XtraPrinting.Page(this)); }

        /// <summary>Opens a window listing the rows of every page's report.</summary>
        public void ShowPreview()
        {
            if (Pages.Count == 0) CreateDocument();
            var f = PreviewForm();
            PrintingSystem.PreviewForm = f;
            ReportPrintTool = new ReportPrintTool(this);
            f.Show();
        }
        public DialogResult ShowPreviewDialog()
        {
            if (Pages.Count == 0) CreateDocument();
            using (var f = PreviewForm()) { PrintingSystem.PreviewForm = f; return f.ShowDialog(); }
        }
        Form PreviewForm()
        {
            var f = new Form { Text = DisplayName ?? Name ?? "Preview", Width = 800, Height = 600 };
            var tb = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
            tb.Text = string.Join(Environment.NewLine, Pages.Select(p => p.Report).Distinct().SelectMany(r => r.Lines()).ToArray());
            f.Controls.Add(tb);
            return f;
        }

        /// <summary>Prints the rows as text lines to the named printer; without a valid printer nothing is printed.</summary>
        public void Print() { Print(PrinterName); }
        public void Print(string printerName)
        {
            if (Pages.Count == 0) CreateDocument();
            var lines = Pages.Select(p => p.Report).Distinct().SelectMany(r => r.Lines()).ToList();
            using (var doc = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName))
                {
                    // Mono throws for a printer name it does not know (no such printer): not valid, nothing printed.
                    try { doc.PrinterSettings.PrinterName = printerName; }
                    catch (NullReferenceException) { return; }
                }
                if (!doc.PrinterSettings.IsValid) return;
                doc.DefaultPageSettings.Landscape = Landscape;
                int next = 0;
                doc.PrintPage += (s, e) =>
                {
                    float y = e.MarginBounds.Top;
                    using (var font = new Font(FontFamily.GenericMonospace, 9))
                        while (next < lines.Count && y + font.Height < e.MarginBounds.Bottom) { e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left, y); y += font.Height; }
                    e.HasMorePages = next < lines.Count;
                };
                doc.Print();
            }
        }
        public DialogResult PrintDialog()
        {
            using (var d = new System.Windows.Forms.PrintDialog { PrinterSettings = new PrinterSettings() })
            {
                if (!string.IsNullOrEmpty(PrinterName)) d.PrinterSettings.PrinterName = PrinterName;
                var r = d.ShowDialog();
                if (r == DialogResult.OK) Print(d.PrinterSettings.PrinterName);
                return r;
            }
        }
        public void ExportToXls(string path) { ExportText(path); }
        public void ExportToPdf(string path) { ExportText(path); }
        void ExportText(string path) { File.WriteAllLines(path, Lines().ToArray()); }
    }

    public class ReportPrintTool : IDisposable
    {
        readonly XtraReport report;
        public ReportPrintTool(XtraReport report) { this.report = report; }
        public XtraReport Report { get { return report; } }
        public XtraPrinting.PrintingSystem PrintingSystem { get { return report.PrintingSystem; } }
        public Form PreviewForm { get { return report.PrintingSystem.PreviewForm; } }
        public void ShowPreview() { report.ShowPreview(); }
        public void ShowPreviewDialog() { report.ShowPreviewDialog(); }
        public void Print() { report.Print(); }
        public void Print(string printerName) { report.Print(printerName); }
        public DialogResult PrintDialog() { return report.PrintDialog(); }
        public void Dispose() { }
    }
}

namespace DevExpress.XtraReports.UserDesigner
{
    public enum ReportCommand
    {
        None, NewReport, NewReportWizard, OpenFile, SaveFile, SaveFileAs, SaveAll, Close, Closing, Exit,
        Undo, Redo, Cut, Copy, Paste, Delete, SelectAll, AlignLeft, AlignRight, AlignTop, AlignBottom,
        ShowPreviewTab, ShowHTMLViewTab, ShowScriptsTab, ShowDesignerTab, AddNewDataSource, Zoom, ZoomIn, ZoomOut,
        VerbReportWizard, VerbEditBands, VerbEditBindings, ShowToolbox, ShowFieldList, ShowPropertiesWindow, ShowReportExplorer, ShowGroupAndSort, ShowErrorList
    }
    public enum CommandVisibility { None = 0, Verb = 1, Toolbar = 2, All = 3 }
    public enum ReportState { None, Opening, Opened, Changed, Saved, Closing }
    public enum DesignDockPanelType { FieldList, PropertyGrid, ReportExplorer, ToolBox, GroupAndSort, ErrorList, ScriptEditor }

    public interface ICommandHandler
    {
        void HandleCommand(ReportCommand command, object[] args, ref bool handled);
        bool CanHandleCommand(ReportCommand command);
    }

    public class DesignDockPanel : Panel
    {
        public XtraBars.Docking.DockVisibility Visibility { get { return Visible ? XtraBars.Docking.DockVisibility.Visible : XtraBars.Docking.DockVisibility.Hidden; } set { Visible = value == XtraBars.Docking.DockVisibility.Visible; } }
    }
    public class FieldListDockPanel : DesignDockPanel { public bool ShowParametersNode { get; set; } = true; }
    public class PropertyGridDockPanel : DesignDockPanel { }
    public class ReportExplorerDockPanel : DesignDockPanel { }
    public class ToolBoxDockPanel : DesignDockPanel { }
    public class GroupAndSortDockPanel : DesignDockPanel { }
    public class ErrorListDockPanel : DesignDockPanel { }
    public class ScriptEditorDockPanel : DesignDockPanel { }

    public class XRDesignDockManager
    {
        readonly Dictionary<DesignDockPanelType, DesignDockPanel> panels = new Dictionary<DesignDockPanelType, DesignDockPanel>
        {
            { DesignDockPanelType.FieldList, new FieldListDockPanel() }, { DesignDockPanelType.PropertyGrid, new PropertyGridDockPanel() },
            { DesignDockPanelType.ReportExplorer, new ReportExplorerDockPanel() }, { DesignDockPanelType.ToolBox, new ToolBoxDockPanel() },
            { DesignDockPanelType.GroupAndSort, new GroupAndSortDockPanel() }, { DesignDockPanelType.ErrorList, new ErrorListDockPanel() },
            { DesignDockPanelType.ScriptEditor, new ScriptEditorDockPanel() },
        };
        public DesignDockPanel this[DesignDockPanelType type] { get { return panels[type]; } }
    }

    public class XRDesignBarManager : XtraBars.BarManager
    {
        public XtraBars.Bar LayoutToolbar { get; } = new XtraBars.Bar();
        public XtraBars.Bar FormattingToolbar { get; } = new XtraBars.Bar();
        public XtraBars.Bar Toolbar { get; } = new XtraBars.Bar();
    }

    /// <summary>The design surface stand-in: holds the open report and runs save/close commands through the handlers.</summary>
    public class XRDesignPanel : Panel
    {
        readonly List<ICommandHandler> handlers = new List<ICommandHandler>();
        readonly Dictionary<ReportCommand, CommandVisibility> visibility = new Dictionary<ReportCommand, CommandVisibility>();
        readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
        public XRDesignPanel() { Controls.Add(grid); }
        public XtraReport Report { get; private set; }
        public ReportState ReportState { get; set; }
        public string FileName { get; set; }
        public void OpenReport(XtraReport report)
        {
            Report = report;
            grid.SelectedObject = report;
            ReportState = ReportState.Opened;
        }
        public void OpenReport(string fileName) { var r = new XtraReport(); r.LoadLayout(fileName); FileName = fileName; OpenReport(r); }
        public void CloseReport() { ExecCommand(ReportCommand.Closing); Report = null; grid.SelectedObject = null; ReportState = ReportState.None; }
        public void AddCommandHandler(ICommandHandler handler) { handlers.Add(handler); }
        public void RemoveCommandHandler(ICommandHandler handler) { handlers.Remove(handler); }
        public void SetCommandVisibility(ReportCommand command, CommandVisibility v) { visibility[command] = v; }
        public void SetCommandVisibility(ReportCommand[] commands, CommandVisibility v) { foreach (var c in commands) visibility[c] = v; }
        public CommandVisibility GetCommandVisibility(ReportCommand command) { CommandVisibility v; return visibility.TryGetValue(command, out v) ? v : CommandVisibility.All; }
        /// <summary>Offers the command to the handlers (last added first); an unhandled save writes the layout to FileName.</summary>
        public void ExecCommand(ReportCommand command) { ExecCommand(command, new object[0]); }
        public void ExecCommand(ReportCommand command, object[] args)
        {
            bool handled = false;
            for (int i = handlers.Count - 1; i >= 0 && !handled; i--)
                if (handlers[i].CanHandleCommand(command)) handlers[i].HandleCommand(command, args, ref handled);
            if (handled || Report == null) return;
            if ((command == ReportCommand.SaveFile || command == ReportCommand.SaveAll) && !string.IsNullOrEmpty(FileName)) { Report.SaveLayout(FileName); ReportState = ReportState.Saved; }
        }
    }

    public class XRDesignMdiController : Component
    {
        public XRDesignPanel ActiveDesignPanel { get; internal set; }
        public XRDesignForm Form { get; internal set; }
        public void OpenReport(XtraReport report) { ActiveDesignPanel.OpenReport(report); }
        public void AddCommandHandler(ICommandHandler handler) { ActiveDesignPanel.AddCommandHandler(handler); }
    }

    /// <summary>The designer window stand-in: the report's properties, with Save and Close buttons that go through the command handlers.</summary>
    public class XRDesignForm : Form
    {
        public XRDesignForm()
        {
            Text = "Report Designer";
            Width = 700; Height = 500;
            var panel = new XRDesignPanel { Dock = DockStyle.Fill };
            DesignMdiController = new XRDesignMdiController { ActiveDesignPanel = panel, Form = this };
            var bar = new ToolStrip();
            var save = new ToolStripButton("Save");
            save.Click += (s, e) => panel.ExecCommand(ReportCommand.SaveFile);
            var close = new ToolStripButton("Close");
            close.Click += (s, e) => Close();
            bar.Items.Add(save); bar.Items.Add(close);
            Controls.Add(panel);
            Controls.Add(bar);
        }
        public XRDesignMdiController DesignMdiController { get; private set; }
        public XRDesignPanel DesignPanel { get { return DesignMdiController.ActiveDesignPanel; } }
        public XRDesignDockManager DesignDockManager { get; } = new XRDesignDockManager();
        public XRDesignBarManager DesignBarManager { get; } = new XRDesignBarManager();
        public void OpenReport(XtraReport report) { DesignMdiController.OpenReport(report); }
        public void OpenReport(string fileName) { DesignPanel.OpenReport(fileName); }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            var r = DesignPanel.Report;
            if (r != null) XtraReport.RaiseFilterControlProperties(r, TypeDescriptor.GetProperties(r).Cast<PropertyDescriptor>().ToDictionary(p => p.Name));
        }
    }
}
