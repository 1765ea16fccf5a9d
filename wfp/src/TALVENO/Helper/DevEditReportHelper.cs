/*
 * Opens a report layout file in the XtraReports designer as a modal dialog and can push the saved
 * layout back to the server. OpenXtraReport loads the layout, binds the data set and runs the
 * virtual customization hooks. It then opens the report in an XRDesignForm and attaches a
 * SaveCommandHandler before showing the form. The handler writes the layout to the path stored in
 * the design panel's Text, and optionally uploads it under the UpFileName. The three flag setters
 * are read only inside OpenXtraReport, so they must be set before it is called.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.UI;
using System.Windows.Forms;
using WFPPublic;
using wfp.Server;
using System.Data;
using System.IO;
using WFPCSBase;
using DevExpress.XtraReports.Parameters;

namespace TALVENO.Helper
{
    public class DevEditReportHelper
    {
        /// <summary>
        /// Target name for uploads; when empty, saving only writes the local file and nothing is
        /// uploaded.
        /// </summary>
        string upfilename;
        /// <summary>
        /// Holds the full exception text when loading the layout throws; OpenXtraReport then
        /// returns without showing the designer.
        /// </summary>
        private string _err = "";
        public string Err
        {
            get { return _err; }
        }
        string filename = "";
        /// <summary>
        /// The flags are write-only and default to true (fields below), so every hook runs unless a
        /// caller turns it off.
        /// </summary>
        public bool RemoveProperties { set { _bRemoveProperties = value; } }
        public bool bHidePanel { set { _bHidePanel = value; } }
        public bool bHidePanleButtons { set { _bHidePanleButtons = value; } }
        bool _bRemoveProperties = true;
        bool _bHidePanel = true;
        bool _bHidePanleButtons = true;
        public DevEditReportHelper()
        {
        }
        public string UpFileName
        {
            get
            {
                return upfilename;
            }
            set
            {
                upfilename = value;
            }
        }
        /// <summary>
        /// Takes over the designer's save commands: it writes the layout to the local path kept in
        /// the panel's Text and, for explicit saves, offers to upload it.
        /// </summary>
        private class SaveCommandHandler : ICommandHandler
        {
            XRDesignPanel panel;
            DevEditReportHelper mydevedit;
            public SaveCommandHandler(XRDesignPanel panel,DevEditReportHelper devEditHelp)
            {
                this.panel = panel;
                mydevedit = devEditHelp;
            }
            /// <summary>
            /// SaveFile and SaveFileAs are marked handled so the designer's own save does not run
            /// as well. SaveAll and Closing only write the layout and leave handled unchanged, so
            /// the designer's default processing continues after them.
            /// </summary>
            public virtual void HandleCommand(ReportCommand command, object[] args, ref bool handled)
            {
                if (!CanHandleCommand(command))
                    return;
                if (command == ReportCommand.SaveFile || command == ReportCommand.SaveFileAs )
                {
                    Save();
                    // Upload is attempted only after the local save, because uploadfile reads the
                    // bytes back from that same file.
                    if (!string.IsNullOrEmpty(mydevedit.UpFileName))
                    {
                        uploadfile();
                    }
                    handled = true;
                    return;
                }
                else
                {
                    Save();
                }
            }
            /// <summary>
            /// Only these four commands reach HandleCommand's logic; any other command returns at
            /// once and the designer handles it normally.
            /// </summary>
            public virtual bool CanHandleCommand(ReportCommand command)
            {
                return command == ReportCommand.SaveFile ||
                    command == ReportCommand.SaveAll || 
                    command == ReportCommand.SaveFileAs ||
                    command == ReportCommand.Closing ;
            }
            void Save()
            {
                // panel.Text was set to the opened file path in OpenXtraReport; if the path was
                // null it is an empty string.
                string filePath = panel.Text;
                panel.Report.SaveLayout(filePath);
                // Marking the state Saved tells the designer there are no unsaved changes.
                panel.ReportState = ReportState.Saved;
            }
            private void uploadfile()
            {
                // Asks whether to overwrite the server template; any answer but Yes leaves the
                // file saved locally only.
                DialogResult dr = MessageBox.Show("是否更新覆盖模板吗？", "重新定义模板", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr != DialogResult.Yes)
                    return;
                System.IO.FileInfo fileInfor = new System.IO.FileInfo(panel.Text);
                FileStream fs = new FileStream(fileInfor.FullName, FileMode.OpenOrCreate);
                // The whole file is read into one array sized from the stream length.
                byte[] contentByte = new Byte[fs.Length];
                BinaryReader br = new BinaryReader(fs);//定义二进制读取流
                br.Read(contentByte, 0, contentByte.Length);
                fs.Close();
                string strMsg;
                // The server name drops the directory and extension: an UpFileName of
                // "c:\t\sale.repx" is sent as "sale" with type "repx".
                WFPWS_DataSource.WFP_SYS_UploadNZ(contentByte, System.IO.Path.GetFileNameWithoutExtension(mydevedit.UpFileName), "repx", out strMsg);
                // If the message returned by the first call contains the HTTP-header text, the
                // upload is retried through WFP_SYS_Upload with the bytes passed through
                // DataCtrl.ZipByte.
                if (strMsg.Contains("未能识别 HTTP 头"))
                {
                    WFPWS_DataSource.WFP_SYS_Upload(DataCtrl.ZipByte(contentByte), System.IO.Path.GetFileNameWithoutExtension(mydevedit.UpFileName), "repx", out strMsg);
                }
                // Any non-empty message left after the upload calls is shown as a failure.
                if (!string.IsNullOrEmpty(strMsg))
                {
                    IOctrl.MsgShow(strMsg, "模板更新失败");
                }
            }
        }
        public void OpenXtraReport(string filePath, DataSet ds)
        {
            // Kept so it can be copied into the form title and the panel Text, which the save
            // handler uses as its target path.
            filename = filePath;
            XtraReport report = new XtraReport();
            if (_bRemoveProperties)
            {
                XtraReport.FilterControlProperties += new FilterControlPropertiesEventHandler(OnFilterControlProperties);
            }
            try
            {
                // A missing file is not an error: the designer then opens an empty report that
                // will be saved to this path.
                if (File.Exists(filePath))
                {
                    report.LoadLayout(filePath);
                }
            }
            catch (Exception err)
            {
                _err = err.ToString();
                return;
            }
            // The data set is attached before the designer opens so fields are available while
            // editing.
            report.DataSource = ds;

            XRDesignForm form = new XRDesignForm();
            if (_bHidePanel)
            {
                HidePanel(form);
            }
            // The override hook runs before PaperKind is forced to Custom, so any paper size set
            // there is overwritten.
            SetXtraReportsProperties(report);
            report.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            form.DesignMdiController.OpenReport(report);
            form.Text = filename;
            // Must be set before the save handler can run; Save writes to exactly this text.
            form.DesignMdiController.ActiveDesignPanel.Text = filename == null ? "" : filename;
            XRDesignPanel panel = form.DesignMdiController.ActiveDesignPanel;
            if (_bHidePanleButtons)
            {
                SetHidePanelButton(panel);
            }
            panel.AddCommandHandler(new SaveCommandHandler(panel, this));
            // Blocks until the designer closes, so CloseReport runs only after the user has
            // finished.
            form.ShowDialog(Utility.AppMainform);
            panel.CloseReport();
        }
        /// <summary>
        /// 移除部分属性的显示，此函数可覆盖重写
        /// </summary>
        public virtual void OnFilterControlProperties(object sender, FilterControlPropertiesEventArgs e) {
            // Only the report object itself is filtered; bands and controls keep their full
            // property lists in the grid.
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
        /// 报表的部分属性设置，此函数可覆盖重写
        /// </summary>
        public virtual void SetXtraReportsProperties(XtraReport myXtraReport) { }

        /// <summary>
        /// 隐藏右侧属性和报表设置面板
        /// </summary>
        /// <param name="form">XRDesignForm类的实例，用于隐藏报表窗口右侧属性及报表设置面板</param>
        public virtual void HidePanel(XRDesignForm form) {
                // Hides the error list and group-and-sort dock panels; both are looked up by type
                // and cast, so a designer lacking either panel makes the cast or assignment fail.
                ErrorListDockPanel errorList = (ErrorListDockPanel)form.DesignDockManager[DesignDockPanelType.ErrorList];
                errorList.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                GroupAndSortDockPanel groupAndSort = (GroupAndSortDockPanel)form.DesignDockManager[DesignDockPanelType.GroupAndSort];
                groupAndSort.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
        }

        /// <summary>
        /// 设置报表打开页面中的按钮及子功能按钮的是否隐藏可见，此函数可覆盖重写
        /// </summary>
        /// <param name="panel">XRDesignPanel类的对象实例，用于设置按钮功能按钮是否隐藏</param>
        public virtual void SetHidePanelButton(XRDesignPanel panel)
        {
            //  设置隐藏按钮
            panel.SetCommandVisibility(new ReportCommand[] {
                        ReportCommand.NewReport,
						ReportCommand.SaveFileAs,
						ReportCommand.OpenFile,
						ReportCommand.Close,
                         ReportCommand.NewReportWizard
                     }, CommandVisibility.None);

        }
    }
}
