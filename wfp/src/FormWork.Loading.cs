/*
 * Loads a work definition into this form, builds its layout and runs its work tables. LoadFormWork
 * creates the work, workflow, task flow and task objects. ShowWork then builds nested panels from
 * the 'frame' panel rows, or falls back to a single tab control, and queues tables on m_TaskList;
 * createWorkTable makes each table and caches it in m_Work.WorkTables. WorkTable_Exe runs one
 * table: it gathers parameters from search text, pending arguments, paging, parent-form keys or
 * upstream-table keys, starts the table, and stores the record in m_Task.TaskRecords under the
 * table's name. WorkTable_Save and WorkTable_Get copy a record's result to and from a stored
 * record stream. For main-form works it also builds a report-template toolbar whose hidden
 * templates live in a per-user, comma-terminated UI style setting.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using wfp.classlibrary;
using WFPPublic;
using WFPPublic.BytesQuery;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;

namespace wfp
{
    public partial class FormWork : WFPPublic.Base_Control.FormBase
    {
        #region 执行工作
        /// <summary>
        /// 执行工作表方法
        /// </summary>
        /// <param name="workTable">工作表对像</param>
        /// <returns></returns>
        internal DataTable WorkTable_Exe(WFPWorkTable workTable, out string title, out string infoMessage)
        {
            // Both outputs are cleared first, so a null workTable returns null with no title or
            // message at all.
            title = null;
            infoMessage = null;
            if (workTable == null) return null;
            // The table must belong to a FormWork whose work has a loaded panel table, because
            // those panel rows are queried next to find the tables that feed this one.
            if (workTable.FormWork == null || workTable.FormWork.m_Work == null || workTable.FormWork.m_Work.WorkPanels == null)
            {
                title = "错误";
                infoMessage = "工作表信息异常，不能执行操作！";
                return null;
            }
            //检查数据表的状态执行操作

            workTable.GetIFWFState(m_Task.TaskID, out title, out infoMessage); 

            // Panel rows whose NextWorkTable names this table identify its upstream tables; each
            // one contributes its keys to this table's query below.
            DataRow[] rows = workTable.FormWork.m_Work.WorkPanels.Select(string.Format("NextWorkTable='{0}'", workTable.Objname));

            // Parameters are gathered in this order: the toolbar search/filter pair, pending
            // ListArg values, paging values, then parent-form keys or upstream keys, and last the
            // optional database name.
            ParaList list = new ParaList();
            // The search text and filter text are sent only as a pair; if either one is null,
            // neither is added.
            if (workTable.ToolStripSearchText != null && workTable.ToolStripFiltText != null)
                workTable.ListArg.AddParameter(workTable.ToolStripSearchText, workTable.ToolStripFiltText);
            list.AddRange(workTable.ListArg.List);
            // ListArg is emptied once its values are copied, so pending arguments apply to this
            // one execution and are not sent again on the next refresh.
            workTable.ListArg.Clear();
            // An IsPaging value of 1 turns paging on; the page index and page size go to the query
            // as SYSPageIndex and SYSPageRows.
            if (workTable.IsPaging == 1)
            {
                if (workTable.AppPager != null)
                {
                    list.AddParameter("SYSPageIndex", workTable.AppPager.CurrentPagerIndex);
                    list.AddParameter("SYSPageRows", workTable.AppPager.PageSize);
                }
                else
                {
                    // With no pager control, the query asks for page 1 with 200 rows per page.
                    list.AddParameter("SYSPageIndex", 1);
                    list.AddParameter("SYSPageRows", 200);
                }
            }
            // Parent-form keys are used only by a table that has no upstream table in this work; a
            // table fed by another table takes its keys from that table instead.
            if (rows.Length == 0 && ParentFormKeys != null)
                list.AddRange(ParentFormKeys.List);

            for (int i = 0; i < rows.Length; i++)
            {
                // If an upstream table yields no keys, the whole run stops and returns null;
                // infoMessage comes from WorkTable_GetKeys, and title keeps whatever GetIFWFState
                // set.
                ParaList wtKeys = WorkTable_GetKeys(rows[i]["WorkTable"].ToString(), out infoMessage);
                if (wtKeys == null) return null;
                list.AddRange(wtKeys.List);
            }
            // ListPar holds the same list object, so the database-name parameter added next and
            // any page-index reset below also show up through ListPar.
            workTable.ListPar = list;
            if (!string.IsNullOrEmpty(WFPConfig.DBSwitch))
                list.AddParameter("AGT_TRAD.", WFPConfig.getDBname());
            list.WFPString();
            workTable.GetKeysString(list);
            // The table's close flag is copied to the form; ShowWork closes the form once loading
            // ends if this flag is set.
            this.m_UserCloseForm = workTable.UserCloseform;

            // Start replaces title and infoMessage with its own messages, overwriting those set by
            // GetIFWFState.
            WFPTaskRecord record = workTable.Start(m_Task.TaskID, list, out title, out infoMessage);
            if (workTable.IsPaging == 1)
            {
                int iCount;
                // Any failure to read SYSRowsCount counts as zero total rows, which skips the
                // retry: a null record, no rows in DataValue2, a missing column or a bad value.
                try
                {
                    iCount = DataCtrl.StrToInt(record.DataValue2.Rows[0]["SYSRowsCount"]);
                }
                catch
                {
                    iCount = 0;
                }
                // A positive total with an empty page means the page index is past the end.
                // Example: 20 rows per page on page 3 after the total drops from 45 to 30 returns
                // nothing, so the query runs again at page 1 and the pager is reset to match.
                if (iCount > 0 && record.ExecuteResult.Rows.Count == 0)
                {
                    // The old index is removed before the new one is added, so the list carries a
                    // single SYSPageIndex.
                    list.Remove("SYSPageIndex");
                    list.AddParameter("SYSPageIndex", 1);
                    if (workTable.AppPager != null)
                    {
                        workTable.AppPager.CurrentPagerIndex = 1;
                    }
                    record = workTable.Start(m_Task.TaskID, list, out title, out infoMessage);
                }
            }
            if (record != null)
            {
                // Old records stored under the table's name and under the record's WorkTable name
                // are both removed first, so the new record replaces them and one record per name
                // is kept.
                if (workTable.FormWork.m_Task.TaskRecords.Contains(workTable.Objname))
                {
                    workTable.FormWork.m_Task.TaskRecords.Remove(workTable.Objname);
                }
                if (workTable.FormWork.m_Task.TaskRecords.Contains(record.WorkTable))
                {
                    workTable.FormWork.m_Task.TaskRecords.Remove(record.WorkTable);

                }
                m_Task.TaskRecords.Add(record);
                CtrlColumnHandle2(workTable, workTable.Objname, this.m_WorkFlow.Objname);
            }
            else
            {
                return null;
            }
            try
            {
                // A saved query is loaded only when the result has exactly one row and
                // WorkTableCtrl has its single "C" at position 0. For example "C" or "CE" qualify,
                // while "EC" or "CC" do not.
                if (workTable.IsSeveQuery && record.ExecuteResult.Rows.Count == 1 && workTable.WorkTableCtrl.IndexOf("C") == 0 && workTable.WorkTableCtrl.LastIndexOf("C") == 0)
                {
                    return workTable.loadConfig(record.ExecuteResult, m_Task.TaskRecords[workTable.Objname].WorkFieldSet);
                }
            }
            catch (Exception ex)
            {
                // If loading the saved query fails for any reason, the error is logged and the
                // plain query result is returned instead.
                RunLog.WriteLog("加载窗体的保存查询条件出错：" + ex.Message.ToString());
                return record.ExecuteResult;
            }
            return record.ExecuteResult;
        }
        /// <summary>
        /// 保存查询工作表
        /// </summary>
        /// <param name="WorkTable"></param>
        internal void WorkTable_Save(string WorkTable)
        {

            // Nothing is saved when the table has no record or its record has no result yet.
            if (!m_Task.TaskRecords.Contains(WorkTable) || m_Task.TaskRecords[WorkTable].ExecuteResult == null) return;

            // A copy is saved, so the stream receives a snapshot that later edits to the stored
            // result cannot change.
            WFPWorkTable.SaveRecordStream(m_Task.TaskID, WorkTable, this.UserName, m_Task.TaskRecords[WorkTable].ExecuteResult.Copy());
        }
        /// <summary>
        /// 获取工作表
        /// </summary>
        /// <param name="WorkTable"></param>
        /// <returns></returns>
        internal DataTable WorkTable_Get(string WorkTable)
        {
            // The result is read from the record stream for this task and table name.
            DataTable data = WFPWorkTable.GetRecordStream(m_Task.TaskID, WorkTable);
            // A table that has never run gets an empty record first, so the stream data has a
            // record to attach to.
            if (!m_Task.TaskRecords.Contains(WorkTable))
            {
                WFPTaskRecord record = new WFPTaskRecord(WorkTable,m_Task.TaskID,UserName);
                m_Task.TaskRecords.Add(record);
            }

            // The stored record and the caller each get their own copy, so edits the caller makes
            // to the returned table leave the record unchanged.
            m_Task.TaskRecords[WorkTable].ExecuteResult = data.Copy();
            return data.Copy();
        }
        #endregion

        /// <summary>
        /// These four properties pass straight through to their backing fields with no checks.
        /// </summary>
        public string CloseRefreshWTs
        {
            get
            {
                return m_CloseRefreshWTs;
            }
            set
            {
                m_CloseRefreshWTs = value;
            }
        }
        public string ClosePartialRefreshWTs
        {
            get
            {
                return m_ClosePartialRefreshWTs;
            }
            set
            {
                m_ClosePartialRefreshWTs = value;
            }
        }
        public bool IsRefershBtn
        {
            get
            {
                return m_IsRefershBtn;
            }
            set
            {
                m_IsRefershBtn = value;
            }
        }
        public bool CloseParent
        {
            get
            {
                return this.m_CloseParent;
            }
            set
            {
                this.m_CloseParent = value;
            }
        }
        internal event EventHandler<ThreadList.TaskChangedArgs> OnTaskChanged
        {
            add
            {
                bm += value;
            }
            remove
            {
                bm -= value;
            }
        }
        private string PartialParentFormName = "";
        private Dictionary<string, string> WorktableIsSaved = new Dictionary<string, string>();
        private Dictionary<string, Dictionary<int, string>> PrimaryKeyCol = new Dictionary<string, Dictionary<int, string>>();
        /// <summary>
        /// Starts empty and is replaced by the WorkTablekeys argument in LoadFormWork;
        /// WorkTable_Exe adds these keys only for tables with no upstream table.
        /// </summary>
        private ParaList ParentFormKeys=new ParaList();
        private System.Data.DataSet ds = new System.Data.DataSet();
        /// <summary>
        /// Form background colour, RGB 216, 230, 243.
        /// </summary>
        private Color MyFromBGColor = Color.FromArgb(0xd8, 0xe6, 0xf3);
        private List<WTableField> workTableFields = new List<WTableField>();
        /// <summary>
        /// ShowWork sets this to false when the opening FormWork's ChildFormName already equals the
        /// name being shown.
        /// </summary>
        private bool IsFormWork = true;
        private System.Data.DataTable ActivatedTabPage = new System.Data.DataTable("ActivatedTabPage");
        private System.Windows.Forms.ToolTip toolTipInfo = new System.Windows.Forms.ToolTip();

        public FormWork()
        {
            InitializeComponent();
            loadCustomPicture();
        }
        /// <summary>
        /// When a logo.png image is available it becomes the window icon; otherwise the form keeps
        /// its default icon.
        /// </summary>
        private void loadCustomPicture()
        {
            if (Utility.GetLogoImage("logo.png") != null)
            {
                base.Icon = Utility.GetLogoIcon(Utility.GetLogoImage("logo.png"));
            }
        }
        /// <summary>
        /// 工作表的主体
        /// </summary>
        /// <param name="Work_Name">工作名</param>
        /// <param name="TaskFlow_ID">任务流口令</param>
        /// <param name="Task_ID">任务口令</param>
        /// <param name="User_Name">操作用户</param>
        /// <param name="WorkTablekeys">上级工作表传递参数 WorkTablekeys</param>
        /// <param name="AutoClose">自动关闭时间</param>
        /// /// <param name="startForm_WorkType">启动窗体时的类别</param>
        /// <param name="startForm_Objname">启动窗体时的名称</param>
        /// <param name="nextWork_Table">接着要加载的表名</param>
        public void LoadFormWork(string Work_Name, int TaskFlow_ID, int Task_ID, string User_Name, ParaList WorkTablekeys, int AutoClose, WorkType startForm_WorkType, string startForm_Objname, params string[] nextWork_Table)
        {
            try
            {
                // Layout is suspended for the whole build and resumed in finally, so it resumes
                // even when loading throws. Such exceptions end loading and are logged and shown.
                this.SuspendLayout();
                m_StartForm_WorkType = startForm_WorkType;
                m_StartForm_Objname = startForm_Objname;
                WebServUrl = wfp.classlibrary.WFPConfig.WebServiceUrl;
                // UserName must be set before the work objects are built, because each constructor
                // below receives it.
                UserName = User_Name;
                ParentFormKeys = WorkTablekeys;

                // A fresh WorkTables collection is created before GetInfo, so createWorkTable's
                // cache starts empty for each load of this form.
                m_Work = new classlibrary.WFPWork(Work_Name, UserName);
                m_Work.WorkTables = new classlibrary.WFPWorkTables();
                m_Work.GetInfo();

                m_WorkFlow = new classlibrary.WFPWorkFlow(m_Work.WorkFlow, UserName);
                m_WorkFlow.GetInfo();
                m_TaskFlow = new WFPTaskFlow(m_Work.WorkFlow, TaskFlow_ID, UserName);
                // With no nextWork_Table names the whole work is shown. When names are given, only
                // the first one is used: the panels are narrowed to it with SetPanels, it is
                // shown, and ISNewWin is set.
                if (nextWork_Table.Length == 0)
                {
                    m_Task = new classlibrary.WFPTask(m_Work.Objname, Task_ID, UserName);
                    m_Task.TaskRecords = new WFPTaskRecords();
                    // For workflow works the new task's state starts at "0".
                    if (m_WorkFlow.ISWF) m_Task.TaskState = "0";
                    ShowWork(Work_Name);
                }
                else
                {
                    m_Task = new classlibrary.WFPTask(m_Work.Objname, Task_ID, UserName);
                    m_Task.TaskRecords = new WFPTaskRecords();
                    m_Work.SetPanels(nextWork_Table[0]);
                    ShowWork(nextWork_Table[0]);
                    ISNewWin = true;
                }
                // Toolbars are built only for main-form works. Each one is built only when no
                // control with its name exists yet, so a second load does not add a duplicate.
                if (m_Work.ISMainForm)
                {
                    if (!this.Controls.ContainsKey("WorkAppToolBar"))
                    {
                        MoveableToolStrip MyWorkAppToolMenu = new MoveableToolStrip();
                        MyWorkAppToolMenu.Name = "WorkAppToolBar";
                        // Flow-control buttons exist only for workflow works. They are added in
                        // the order previous, next, stop, back, pause, whatever order they were
                        // created in.
                        if (m_WorkFlow.ISWF)
                        {
                            ToolStripButton stopFlow = new ToolStripButton("停止");
                            stopFlow.Name = "WorkStop";

                            ToolStripButton backFlow = new ToolStripButton("打回");
                            backFlow.Name = "WorkBack";

                            ToolStripButton pauseFlow = new ToolStripButton("暂停");
                            pauseFlow.Name = "WorkPause";

                            ToolStripButton beforeFlow = new ToolStripButton("上一步");
                            beforeFlow.Name = "WorkBefore";

                            ToolStripButton nextFlow = new ToolStripButton("下一步");
                            nextFlow.Name = "WorkNext";

                            MyWorkAppToolMenu.Items.Add(beforeFlow);
                            MyWorkAppToolMenu.Items.Add(nextFlow);
                            MyWorkAppToolMenu.Items.Add(stopFlow);
                            MyWorkAppToolMenu.Items.Add(backFlow);
                            MyWorkAppToolMenu.Items.Add(pauseFlow);
                        }

                        #region 有报表打印模块的查看打印、编辑模板按钮
                        #region 有报表打印模块看打印、编辑模板按钮
                        // The print-type selector and template controls appear only when the work
                        // has report templates.
                        if (m_Work.GetWorkApp.Rows.Count > 0)
                        {
                            appTsPrintType = new ToolStripComboBox();
                            appTsPrintType.DropDownStyle = ComboBoxStyle.DropDownList;
                            appTsPrintType.Items.AddRange(new object[] { "Excel打印", "高速打印(兼容)", "高速打印" });
                            appTsPrintType.MergeIndex = 1;
                            appTsPrintType.Name = "btn_appPType";
                            appTsPrintType.Size = new System.Drawing.Size(130, 25);
                            appTsPrintType.SelectedIndexChanged += new System.EventHandler(this.btn_appPType_SelectedIndexChanged);
                            // The saved print type is stored per work. An unreadable or
                            // out-of-range value makes the SelectedIndex assignment throw, and the
                            // catch then falls back to the first entry.
                            string pstype = wfp.classlibrary.WFPConfig.xmlConfig_Read("print", "printtype", m_Work.Objname);

                            try { appTsPrintType.SelectedIndex = DataCtrl.StrToInt(pstype); }
                            catch { appTsPrintType.SelectedIndex = 0; }
                            MyWorkAppToolMenu.Items.Add(appTsPrintType);

                            ToolStripComboBox SelAppList = new ToolStripComboBox();
                            SelAppList.Font = new Font("宋体", 9);
                            SelAppList.Name = "WorkAppList";
                            SelAppList.AccessibleName = m_Work.Objname;
                            foreach (DataRow row2 in m_Work.GetWorkApp.Rows)
                            {
                                // Each entry reads "FileName(FileVersion)", for example
                                // "Report(2)"; the hidden-template list and the hide/show caption
                                // logic match against this exact text.
                                SelAppList.Items.Add(row2["FileName"] + "(" + row2["FileVersion"] + ")");
                            }
                            MyWorkAppToolMenu.Items.Add(SelAppList);
                            SelAppList.TextChanged += new System.EventHandler(this.sel_applist_TextChanged);
                            // The last chosen template index is restored only when it is less than
                            // the template count; otherwise the selection is left as it is.
                            DataRow[] ArrWorkAppIdx = wfp.classlibrary.WFPConfig.GetXmlUIStyle("WKAppLastIdx_" + m_Work.Objname);
                            if (ArrWorkAppIdx != null && ArrWorkAppIdx.Length > 0)
                            {
                                int appIdx = 0;
                                int.TryParse(ArrWorkAppIdx[0]["pvalue"].ToString(), out appIdx);
                                if (appIdx < m_Work.GetWorkApp.Rows.Count)
                                {
                                    SelAppList.SelectedIndex = appIdx;
                                }
                            }
                            else if (SelAppList.Items.Count > 0)
                            {
                                SelAppList.SelectedIndex = 0;
                            }

                            // Users with edit rights see an overwrite caption on the upload button
                            // instead of the custom-template caption.
                            string stringHideText = "自定义模板";

                            if (m_Work.RightEdit)
                            {
                                stringHideText = "覆盖模板";
                            }

                            ToolStripButton TSBtnHideWorkApp = new ToolStripButton("隐藏模板");
                            TSBtnHideWorkApp.Image = this.FormImgList.Images[2];
                            TSBtnHideWorkApp.Name = "WorkAppDel";
                            TSBtnHideWorkApp.Font = new Font("宋体", 9);
                            TSBtnHideWorkApp.ToolTipText = "隐藏当前模板";
                            MyWorkAppToolMenu.Items.Add(TSBtnHideWorkApp);

                            ToolStripButton TSBtnShowAllWorkApp = new ToolStripButton("编辑模板");
                            TSBtnShowAllWorkApp.Image = this.FormImgList.Images[11];
                            TSBtnShowAllWorkApp.Name = "WorkAppAll";
                            TSBtnShowAllWorkApp.Font = new Font("宋体", 9);
                            TSBtnShowAllWorkApp.ToolTipText = "显示所有模板,包含被删除的模板";
                            MyWorkAppToolMenu.Items.Add(TSBtnShowAllWorkApp);

                            ToolStripButton TSBtnUploadWorkapp = new ToolStripButton(stringHideText);
                            TSBtnUploadWorkapp.Image = this.FormImgList.Images[0];
                            TSBtnUploadWorkapp.Name = "WorkAppAdd";
                            TSBtnUploadWorkapp.Font = new Font("宋体", 9);
                            TSBtnUploadWorkapp.ToolTipText = "上传本地模板";
                            // Upload, design and download start hidden and are registered with
                            // AddHideColumns; VisibleAllWorkApp shows them again when all
                            // templates are being edited.
                            TSBtnUploadWorkapp.Visible = false;
                            MyWorkAppToolMenu.AddHideColumns("WorkAppAdd");
                            MyWorkAppToolMenu.Items.Add(TSBtnUploadWorkapp);

                            ToolStripButton TSBtnNewDevEdit = new System.Windows.Forms.ToolStripButton("设计模板");
                            TSBtnNewDevEdit.Image = this.FormImgList.Images[11];
                            TSBtnNewDevEdit.Name = "WorkAppDevEdit";
                            TSBtnNewDevEdit.Font = new Font("宋体", 9);
                            TSBtnNewDevEdit.ToolTipText = "设计模板";
                            TSBtnNewDevEdit.Visible = false;
                            MyWorkAppToolMenu.AddHideColumns("WorkAppDevEdit");
                            MyWorkAppToolMenu.Items.Add(TSBtnNewDevEdit);

                            ToolStripButton TSBtnSaveAsWorkApp = new ToolStripButton("下载模板");

                            TSBtnSaveAsWorkApp.Image = this.FormImgList.Images["filter"];
                            TSBtnSaveAsWorkApp.ToolTipText = "下载模板到本地";
                            TSBtnSaveAsWorkApp.Font = new Font("宋体", 9);
                            TSBtnSaveAsWorkApp.Name = "WorkAppDown";
                            TSBtnSaveAsWorkApp.Visible = false;
                            MyWorkAppToolMenu.AddHideColumns("WorkAppDown");
                            MyWorkAppToolMenu.Items.Add(TSBtnSaveAsWorkApp);

                            ToolStripButton TSBtnOpenExcel = new ToolStripButton("预览");
                            TSBtnOpenExcel.Image = this.FormImgList.Images[8];
                            TSBtnOpenExcel.Font = new Font("宋体", 9);
                            TSBtnOpenExcel.Name = "WorkAppOpen";
                            TSBtnOpenExcel.ToolTipText = "生成报表预览";
                            MyWorkAppToolMenu.Items.Add(TSBtnOpenExcel);

                            ToolStripButton TSBtnSendToPrinter = new ToolStripButton("打印(&P)");
                            TSBtnSendToPrinter.Image = this.FormImgList.Images[9];
                            TSBtnSendToPrinter.Font = new Font("宋体", 9);
                            TSBtnSendToPrinter.Name = "WorkAppPrint";
                            TSBtnSendToPrinter.ToolTipText = "直接发送文件到打印机,特别提醒“系统自动选择模板名与打印机名一致的打印机”。";
                            MyWorkAppToolMenu.Items.Add(TSBtnSendToPrinter);

                            ToolStripLabel toolAppLabel4 = new ToolStripLabel();
                            toolAppLabel4.Name = "TSWorkAppText";
                            toolAppLabel4.Size = new System.Drawing.Size(11, 22);
                            toolAppLabel4.Text = "";
                            toolAppLabel4.ForeColor = Color.Navy;
                            MyWorkAppToolMenu.Items.Add(toolAppLabel4);

                            // Called with an empty template name, this only strips hidden
                            // templates from the list and resets button visibility; no prompt
                            // appears and the setting is not written.
                            UnVisibleWorkApp(MyWorkAppToolMenu, "", m_Work.Objname, SelAppList);
                        }
                        #endregion
                        #endregion

                        // Every item on this strip reports clicks to WorkToolBtn_Click, workflow
                        // buttons and template buttons alike.
                        MyWorkAppToolMenu.ItemClicked += new ToolStripItemClickedEventHandler(WorkToolBtn_Click);
                        // The strip is added only if it received items, so a work that is neither
                        // a workflow nor has templates gets no toolbar.
                        if (MyWorkAppToolMenu.Items.Count > 0)
                        {
                            addControls(this, MyWorkAppToolMenu, true);
                            MyWorkAppToolMenu.LoadConfig();
                        }
                    }

                    // The task-app strip is docked at the bottom and starts hidden; ShowTaskApp
                    // fills it and makes it visible when the task has apps.
                    if (!this.Controls.ContainsKey("TaskAppList"))
                    {
                        MoveableToolStrip TaskAppList = new MoveableToolStrip();
                        TaskAppList.Dock = System.Windows.Forms.DockStyle.Bottom;
                        TaskAppList.Name = "TaskAppList";
                        TaskAppList.Visible = false;
                        addControls(this, TaskAppList, true);
                    }


                }

                this.Text = m_Work.Objjc;
                // AutoClose is the timer interval in milliseconds. The timer is never stopped, so
                // FormWork_AutoClose tries again on every tick until the form closes.
                if (AutoClose > 0)
                {
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                    timer.Interval = AutoClose;
                    timer.Tick += new EventHandler(FormWork_AutoClose);
                    timer.Start();
                }

            }
            catch (Exception ex)
            {
                RunLog.WriteLog("加载窗体出错：" + ex.Message);
                MessageBox.Show("加载窗体出错：" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.ResumeLayout();
            }
        }
        internal void FormWork_AutoClose(object sender, EventArgs e)
        {
            // The form closes only when the task list is not running; a busy tick is skipped and
            // the next tick tries again.
            if (!m_TaskList.Running)
            {
                CloseNum = -1;
                this.Close();
            }
        }

        /// <summary>
        /// Depends on the TaskAppList strip that LoadFormWork adds for main-form works. Each app
        /// row becomes a button named "app_" plus its Objid, with the Objid also kept in
        /// AccessibleName.
        /// </summary>
        private void ShowTaskApp()
        {
            DataTable tableapp = m_Task.GetTaskApp;
            if (tableapp.Rows.Count > 0)
            {
                Control[] target = this.Controls.Find("TaskAppList", true);
                ToolStripButton toolbtn;
                foreach (DataRow row in tableapp.Rows)
                {
                    toolbtn = new ToolStripButton(row["Objjc"].ToString());
                    toolbtn.Name = "app_" + row["Objid"];
                    toolbtn.ToolTipText = row["Objjc"].ToString();
                    toolbtn.AccessibleName = row["Objid"].ToString();
                    ((ToolStrip)target[0]).Items.Add(toolbtn);
                }
                ((ToolStrip)target[0]).Visible = true;
            }
        }
        /// <summary>
        /// Toggles one template in the per-user hidden list stored under
        /// "FormWorkApp_&lt;work&gt;_&lt;user&gt;", then removes hidden templates from the combo
        /// box. The list is comma-terminated, for example "A(1),B(2),": hiding "C(1)" appends
        /// "C(1),", and un-hiding "A(1)" removes "A(1),".
        /// </summary>
        private void UnVisibleWorkApp(MoveableToolStrip MyToolStrip, string WorkAppName, string MyWorkName, ToolStripComboBox MyItem)
        {
            DialogResult dr;

            if (WorkAppName != "")
            {
                // The last template left in the list cannot be hidden.
                if (MyItem.Items.Count == 1) return;
                string retMsg = "是否确认这里不在显示本模板？";
                // The prompt follows the button caption, which sel_applist_TextChanged switches to
                // "显示模板" when the current template is already hidden.
                if (((ToolStripButton)MyToolStrip.Items["WorkAppDel"]).Text == "显示模板") retMsg = "是否确认这里继续显示本模板?";
                dr = MessageBox.Show(retMsg, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No) return;
            }

            DataRow[] ArrXMLDefHideWorkApp = wfp.classlibrary.WFPConfig.GetXmlUIStyle("FormWorkApp_" + MyWorkName + "_" + this.UserName);
            string sDefHideApp = "";

            if (ArrXMLDefHideWorkApp != null && ArrXMLDefHideWorkApp.Length > 0)
            {
                sDefHideApp = ArrXMLDefHideWorkApp[0]["pvalue"].ToString();
            }
            // Membership is tested by substring search over the whole list string; a present name
            // is removed and an absent one is appended.
            if (sDefHideApp.IndexOf(WorkAppName) >= 0 && WorkAppName != "")
            {
                sDefHideApp = sDefHideApp.Replace(WorkAppName + ",", "");
                wfp.classlibrary.WFPConfig.SetReloadXmlUIStyle("FormWorkApp_" + MyWorkName + "_" + this.UserName, sDefHideApp, "");
            }
            else if (WorkAppName != "")
            {
                sDefHideApp = sDefHideApp + WorkAppName + ",";
                wfp.classlibrary.WFPConfig.SetReloadXmlUIStyle("FormWorkApp_" + MyWorkName + "_" + this.UserName, sDefHideApp, "");
            }

            // Any entry whose text appears in the hidden list is removed, and i is set to -1 so
            // the scan restarts from the first item. With items "A(1)", "B(2)", "C(1)" and list
            // "A(1),C(1),", only "B(2)" remains.
            for (int i = 0; i < MyItem.Items.Count; i++)
            {
                if (sDefHideApp.IndexOf(MyItem.Items[i].ToString()) >= 0)
                {
                    MyItem.Items.RemoveAt(i); i = -1;
                }
            }
            if (MyItem.Items.Count > 0) MyItem.Text = MyItem.Items[0].ToString();


            // After any toggle the strip goes back to its normal view: upload, download and design
            // hidden, edit-all shown. This is the reverse of VisibleAllWorkApp.
            MyToolStrip.Items["WorkAppAdd"].Visible = false;
            MyToolStrip.AddHideColumns("WorkAppAdd");

            MyToolStrip.Items["WorkAppDown"].Visible = false;
            MyToolStrip.AddHideColumns("WorkAppDown");

            MyToolStrip.Items["WorkAppAll"].Visible = true;

            MyToolStrip.Items["WorkAppDevEdit"].Visible = false;
            MyToolStrip.AddHideColumns("WorkAppDevEdit");
        }

        /// <summary>
        /// AccessibleName on the combo box holds the work name, so the same per-user hidden list is
        /// read. The hide/show button's caption and image are set from whether the selected text is
        /// in that list.
        /// </summary>
        private void sel_applist_TextChanged(object sender, System.EventArgs e)
        {
            Control[] Mymain = this.Controls.Find("WorkAppToolBar", true);
            if (Mymain.Length == 0) return;
            ToolStrip MyWorkAppToolMenu = Mymain[0] as ToolStrip;
            if (MyWorkAppToolMenu == null) return;
            ToolStripComboBox sel = sender as ToolStripComboBox;
            if (sel == null) return;
            DataRow[] ArrXMLDefHideWorkApp = wfp.classlibrary.WFPConfig.GetXmlUIStyle("FormWorkApp_" + sel.AccessibleName + "_" + this.UserName);
            string sDefHideApp = "";
            if (ArrXMLDefHideWorkApp != null && ArrXMLDefHideWorkApp.Length > 0)
            {
                sDefHideApp = ArrXMLDefHideWorkApp[0]["pvalue"].ToString();
            }
            if (sDefHideApp.IndexOf(sel.Text) >= 0)
            {
                MyWorkAppToolMenu.Items["WorkAppDel"].Image = this.FormImgList.Images[10];
                MyWorkAppToolMenu.Items["WorkAppDel"].Text = "显示模板";
            }
            else
            {
                MyWorkAppToolMenu.Items["WorkAppDel"].Image = this.FormImgList.Images[2];
                MyWorkAppToolMenu.Items["WorkAppDel"].Text = "隐藏模板";
            }
        }
        /// <summary>
        /// Refills the combo box with every template, hidden ones included, and opens its
        /// drop-down. It then shows upload, download and design and hides edit-all.
        /// </summary>
        private void VisibleAllWorkApp(MoveableToolStrip MyToolStrip, ToolStripComboBox MyItem)
        {
            MyItem.Items.Clear();
            if (m_Work.GetWorkApp.Rows.Count > 0)
            {
                foreach (DataRow row2 in m_Work.GetWorkApp.Rows)
                {
                    MyItem.Items.Add(row2["FileName"] + "(" + row2["FileVersion"] + ")");
                }
            }
            MyItem.DroppedDown = true;

            MyToolStrip.Items["WorkAppAdd"].Visible = true;
            MyToolStrip.Items["WorkAppDown"].Visible = true;
            MyToolStrip.Items["WorkAppAll"].Visible = false;
            MyToolStrip.AddHideColumns("WorkAppAll");
            MyToolStrip.Items["WorkAppDevEdit"].Visible = true;
        }
        /// <summary>
        /// Starts the file with the shell "Print" verb, so the program registered for that file
        /// type does the printing from the file's own folder. The Process object is disposed right
        /// after start, with no wait for printing to finish.
        /// </summary>
        private void Send2Printer(string fileName)
        {
            using (Process process = new Process())
            {
                process.StartInfo.FileName = fileName;
                process.StartInfo.WorkingDirectory = new FileInfo(fileName).DirectoryName;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.Verb = "Print";
                process.Start();
            }
        }
        private void ShowWork(string Objname)
        {
            try
            {
                // Any exception from the opener check is ignored, so a failure here never stops
                // the layout from being built.
                if (this.Opener is FormWork)
                {
                    FormWork frm = (FormWork)this.Opener;
                    if (frm.ChildFormName == Objname)
                        this.IsFormWork = false;
                    frm.ChildFormName = Objname;
                }
            }
            catch { }
            DataTable tablePanels = m_Work.WorkPanels;
            // Panel rows targeted at 'frame' are sorted by objorder. If any exist, a nested panel
            // layout is built; otherwise the else branch uses a single tab control.
            DataRow[] panelsImage = tablePanels.Select("Target='frame'", "objorder");
            if (panelsImage.Length > 0)
            {
                // The deepest grade is taken from the last panel row, so the panel rows are
                // expected in ascending Grade order.
                int maxGrade = Utility.GetIntValue(tablePanels.Rows[tablePanels.Rows.Count - 1]["Grade"], 0);
                BuildPanel(1, maxGrade, "", tablePanels, this.Controls);
                for (int i = 0; i < panelsImage.Length; i++)
                {
                    // DoEvents lets the window repaint and handle input between the creation of
                    // each table.
                    System.Windows.Forms.Application.DoEvents();
                    string thisWorkTable = panelsImage[i]["WorkTable"].ToString();
                    string nextWorkTable = panelsImage[i]["NextWorkTable"].ToString();
                    WFPWorkTable mtmpWorkTable = createWorkTable(thisWorkTable);

                    // A frame table is queued when it runs on load, is a workflow table, or sits
                    // at grade 1. Its next table is refreshed with it only when that table also
                    // runs on load or is a workflow table.
                    if (mtmpWorkTable.RunOnLoad || mtmpWorkTable.ISWF || Utility.GetIntValue(panelsImage[i]["Grade"], 0) == 1)
                    {
                        WFPWorkTable mtmpWorkTable2 = createWorkTable(nextWorkTable);
                        if (!mtmpWorkTable2.RunOnLoad && !mtmpWorkTable2.ISWF)
                            m_TaskList.AddRefreshWorkTable(mtmpWorkTable, null, true, null);
                        else
                            m_TaskList.AddRefreshWorkTable(mtmpWorkTable, mtmpWorkTable2, true, null);
                    }
                }
            }
            else
            {
                WFPTabControl Mytabctrl = new WFPTabControl();
                Mytabctrl.Dock = System.Windows.Forms.DockStyle.Fill;
                addControls(this, Mytabctrl, true);
                // A name starting with "WK_" means the whole work. Each row of GetFirstTable gives
                // a table name in column 0 and a tab caption in column 1, and only visible tables
                // get a tab and a place in the queue.
                if (Objname.Substring(0, 3) == "WK_")
                {
                    DataTable tablePanels2 = m_Work.GetFirstTable();
                    foreach (DataRow row in tablePanels2.Rows)
                    {
                        WFPWorkTable mtmpWorkTable2 = createWorkTable(row[0].ToString());
                        if (mtmpWorkTable2 != null && mtmpWorkTable2.Visible)
                        {
                            WFPTabPage tabpage = new WFPTabPage(row[1].ToString());
                            tabpage.Name = row[0].ToString();
                            Mytabctrl.TabPages.Add(tabpage);
                            m_TaskList.Add(mtmpWorkTable2, true, null);
                            addAndRefreshWTS(mtmpWorkTable2, mtmpWorkTable2.RefreshWTS, true);
                        }
                    }
                }
                else
                {
                    // Any other name is treated as a single table, shown on one tab captioned with
                    // its Objjc.
                    WFPWorkTable mtmpWorkTable2 = createWorkTable(Objname);
                    if (mtmpWorkTable2 != null && mtmpWorkTable2.Visible)
                    {
                        WFPTabPage tabpage = new WFPTabPage(mtmpWorkTable2.Objjc);
                        tabpage.Name = Objname;
                        Mytabctrl.TabPages.Add(tabpage);
                        m_TaskList.Add(mtmpWorkTable2, true, null);
                        addAndRefreshWTS(mtmpWorkTable2, mtmpWorkTable2.RefreshWTS, true);
                    }
                }
            }
            // With nothing queued, the task-changed notice is raised at once; otherwise refreshWTS
            // starts the queued refreshes.
            if (m_TaskList.Count == 0)
            {
                raiseTaskChanged();
            }
            else
            {
                refreshWTS(null, null, false);
            }
            // Closes the form when a table run during loading set the close flag through
            // WorkTable_Exe.
            if (this.m_UserCloseForm) this.Close();
        }
        /// <summary>
        /// 创建工作表
        /// </summary>
        /// <param name="workTableName"></param>
        /// <returns></returns>
        private WFPWorkTable createWorkTable(string workTableName, bool cache = true)
        {
            #region 原始方法
            string title = null;
            string infoMessage = null;
            WFPWorkTable workTable = null;
            // A cached table is returned even when cache is false. A new table is fetched with
            // GetInfo; its title and message are discarded, and it is stored only when cache is
            // true.
            if (!m_Work.WorkTables.Contains(workTableName))
            {
                workTable = new WFPWorkTable(this, workTableName,UserName);
                workTable.GetInfo(out title, out infoMessage);
                if (cache)
                {
                    m_Work.WorkTables.Add(workTable);
                    return m_Work.WorkTables[workTableName];
                }
                return workTable;
            }
            else
            {
                return m_Work.WorkTables[workTableName];
            }
            #endregion
        }
        /// <summary>
        /// 在当前窗体及其上级窗体中查找工作表
        /// </summary>
        /// <param name="workTableName"></param>
        /// <returns></returns>
        private WFPWorkTable openOpenerWorkTable(string workTableName)
        {
            // Looks in this form first, then walks up the chain of opener FormWorks and returns
            // the nearest match. It never creates a table, and a null, empty or unknown name gives
            // null.
            if (string.IsNullOrEmpty(workTableName))
                return null;
            if (!m_Work.WorkTables.Contains(workTableName))
            {              
                for (FormWork tempForm = this.m_Opener as FormWork; tempForm != null; tempForm = tempForm.Opener as FormWork)
                {
                    if (tempForm.m_Work.WorkTables.Contains(workTableName))
                        return tempForm.m_Work.WorkTables[workTableName];                    
                }
                return null;
            }
            else
            {
                return m_Work.WorkTables[workTableName];
            }
        }
    }
}
