/*
 * Opens a report layout file in the report designer as a modal dialog, with the supplied DataSet
 * bound as its data source. Three write-only switches, set before OpenXtraReport, decide whether
 * report-level properties are filtered from the property grid, whether docked panels and the
 * layout toolbar are hidden, and whether a fixed set of designer commands is hidden. Those steps
 * are virtual members, so a subclass can change what each one hides while the open sequence stays
 * the same. A load failure is kept as text in Err and is not thrown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using PelnoTix.ZENDAZOUserControl;

namespace PelnoTix.Helper
{
    public class DevEditReport  
    {
        /// <summary>
        /// Set only when LoadLayout throws, and then holds the full exception text.
        /// </summary>
        private string _err = "";
        private bool _bRemoveProperties = false;
        private bool _bHidePanel = false;
        private bool _bHidePanleButtons = false;

        public string Err
        {
            get { return _err; }
        }

        public bool RemoveProperties
        {
            set { _bRemoveProperties = value; }
        }

        public bool bHidePanel
        {
            set { _bHidePanel = value; }
        }

        public bool bHidePanleButtons
        {
            set { _bHidePanleButtons = value; }
        }

        /// <summary>
        /// Blocks until the designer window is closed. The dataset is assigned even when the layout
        /// failed to load, so the designer then opens a blank report bound to it.
        /// </summary>
        public void OpenXtraReport(string filePath, System.Data.DataSet ds)
        {
            //创建报表对象
            XtraReport myXtraReport = new XtraReport();
            //如果需要去掉属性列表中的属性，就需要先注册一个处理属性列表事件
            if (_bRemoveProperties)
                XtraReport.FilterControlProperties += new FilterControlPropertiesEventHandler(OnFilterControlProperties);

            //加载报表
            try
            {
                // The property filter attached above uses a static event, so it affects every
                // XtraReport shown in a designer, not only this one. The @ prefix on filePath has
                // no effect on an identifier.
                myXtraReport.LoadLayout(@filePath);

            }
            catch (Exception e)
            {
                _err = e.ToString();
            }

            myXtraReport.DataSource = ds;

            //创建报表设计器
            XRDesignForm designForm = new XRDesignForm();
            //如果需要隐藏报表设计器中界面组件的话，需要加载下面的方法
            if (_bHidePanel)
                HidePanel(designForm);

            //加载报表模板
            SetXtraReportsProperties(myXtraReport);
            // The report name is set before the report is handed to the designer.
            designForm.DesignMdiController.OpenReport(myXtraReport);

            // ActiveDesignPanel is read after OpenReport, so it is the panel showing this report.
            // Command hiding and the command handler are applied to that panel.
            XRDesignPanel designPanele = designForm.DesignMdiController.ActiveDesignPanel;

            //如果需要隐藏设计器的菜单按钮需要加载下面的方法
            if (_bHidePanleButtons)
                SetHidePanelButton(designPanele);

            designPanele.AddCommandHandler(new SaveCommandHandler(designPanele));
            ((Form)designForm).ShowDialog();

            // ShowDialog returns only after the window closes, so CloseReport runs once the user
            // has finished editing.
            designPanele.CloseReport();
        }

        /// <summary>
        /// Only the report object itself is filtered; bands and controls keep their full property
        /// lists. Each removed name drops that property from the designer's property grid.
        /// </summary>
        public virtual void OnFilterControlProperties(object sender, FilterControlPropertiesEventArgs e)
        {
            if (e.Control is XtraReport)
            {
                e.Properties.Remove("ReportSource");
                e.Properties.Remove("Scripts");
                e.Properties.Remove("Bands");
                e.Properties.Remove("ShowPrintStatusDialog");
                e.Properties.Remove("ShowPrintMarginsWarning");
                e.Properties.Remove("Parameters");
                e.Properties.Remove("RequestParameters");
                e.Properties.Remove("DefaultPrinterSettingsUsing");
                e.Properties.Remove("XmlDataPath");
                e.Properties.Remove("DetailPrintCount");
                e.Properties.Remove("DetailPrintCountOnEmptyDataSource");
                e.Properties.Remove("DrawGrid");
                e.Properties.Remove("SnapGridSize");
                e.Properties.Remove("SnapToGrid");
                e.Properties.Remove("SnappingMode");
                e.Properties.Remove("DisplayName");
                e.Properties.Remove("MeasureUnits");
                e.Properties.Remove("ExportOptions");
                e.Properties.Remove("ScriptLanguage");
                e.Properties.Remove("ScriptReferences");
                e.Properties.Remove("ShowPreviewMarginLines");
                e.Properties.Remove("PrintOnEmptyDataSource");
                e.Properties.Remove("VerticalContentSplitting");
                e.Properties.Remove("StyleSheetPath");
                e.Properties.Remove("StyleSheet");
                e.Properties.Remove("FormattingRuleSheet");
                e.Properties.Remove("FormattingRules");
                e.Properties.Remove("PaperName");
                e.Properties.Remove("Landscape");
                e.Properties.Remove("Bookmark");
                e.Properties.Remove("Name");
                e.Properties.Remove("DataSourceSchema");
                e.Properties.Remove("DesignerOptions");
                e.Properties.Remove("Tag");
                e.Properties.Remove("CalculatedFields");
                e.Properties.Remove("DataMember");
                e.Properties.Remove("DataSource");
                e.Properties.Remove("DataAdapter");
                e.Properties.Remove("Visible");
                e.Properties.Remove("ExportOptions");
                e.Properties.Remove("FilterString");
                e.Properties.Remove("Watermark");
                e.Properties.Remove("XMLDataPath");
             }
        }

        /// <summary>
        /// This is the point for adjusting the report before it opens in the designer; the base
        /// version only sets its name.
        /// </summary>
        public virtual void SetXtraReportsProperties(XtraReport myXtraReport)
        {
            myXtraReport.Name = "小票调整"; //报表的名字
        }

        /// <summary>
        /// Each panel is fetched from the dock manager by its panel type and cast to its concrete
        /// class. The field list stays visible but loses its parameters node.
        /// </summary>
        public virtual void HidePanel(XRDesignForm form)
        {
            //隐藏报表资源管理器
            ReportExplorerDockPanel reportExplorerPanel = (ReportExplorerDockPanel)form.DesignDockManager[DesignDockPanelType.ReportExplorer];
            reportExplorerPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;

            //隐藏错误提示
            ErrorListDockPanel errorPanel = (ErrorListDockPanel)form.DesignDockManager[DesignDockPanelType.ErrorList];
            errorPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;

            //隐藏参数节点
            FieldListDockPanel fieldListPanel = (FieldListDockPanel)form.DesignDockManager[DesignDockPanelType.FieldList];
            fieldListPanel.ShowParametersNode = false;

            //隐藏组以及排序
            GroupAndSortDockPanel groupAndSortPanel = (GroupAndSortDockPanel)form.DesignDockManager[DesignDockPanelType.GroupAndSort];
            groupAndSortPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;

            //隐藏布局工具栏
            form.DesignBarManager.LayoutToolbar.Visible = false;
            form.DesignBarManager.ShowFullMenusAfterDelay = true;
        }

        /// <summary>
        /// Sets each listed command, given as numeric ReportCommand values, to
        /// CommandVisibility.None so it disappears from the designer's menus and toolbars. Commands
        /// not in the list keep their visibility.
        /// </summary>
        public virtual void SetHidePanelButton(XRDesignPanel panel)
        {
            XRDesignPanel temp = panel;
            temp.SetCommandVisibility(new ReportCommand[] {(ReportCommand)1,(ReportCommand)6,
                                                           (ReportCommand)3,(ReportCommand)26,
                                                           (ReportCommand)2,(ReportCommand)20,
                                                           (ReportCommand)24,(ReportCommand)25,
                                                           (ReportCommand)7,(ReportCommand)22,
                                                           (ReportCommand)23,(ReportCommand)17,(ReportCommand)18,
                                                           (ReportCommand)15,(ReportCommand)16,
                                                           (ReportCommand)5,(ReportCommand)21},
                                                          CommandVisibility.None);
        }
    }
}
