/*
 * Runs the order printing form: when it is shown, a background thread loads template settings from
 * the server, and the form then fills the express and delivery template combo boxes and the
 * parameter panel. The worker hands each UI update back to the form through BeginInvoke with the
 * shared setValue delegate, and calls the target directly if posting throws. A query click checks
 * the conditions in UCQuery and fetches the order list from the server. It binds the list to
 * grdwList, saves a side table to local XML and applies column visibility and read-only rules.
 * Closing is refused while blnPrinting is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QualeNo.Helper;
using QualeNo.Model;
using TALVENO.Helper;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using System.Threading;
using TALVENO.Model;

namespace QualeNo
{
    public partial class PrintMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// SelectExpressList sets this false when it starts and true once the server call returns,
        /// even if that call reported an error, so it marks completion rather than success.
        /// </summary>
        public static bool LoadOk = false;
        /// <summary>
        /// Set true when the template load reports a server error and false after a successful
        /// load; an exception during the load leaves it unchanged.
        /// </summary>
        public static bool LoadError = false;
        /// <summary>
        /// Read by frmQualeNo_FormClosing, which cancels any close while this is true.
        /// </summary>
        private bool blnPrinting = false; //true 正在打印
        private bool isok = false;
        private Dictionary<string, string> MyParamters = new Dictionary<string, string>(); //xml参数
        private bool isPrintPreview = false;//判断打印预览是否打印
        public string orderNum = "";//订单号
        private string wkname;
        private string wkjc;
        private string ExpressNum = "";
        public int dd = 0;
        private int SelectRowsNum = -1;
        private bool blnLoadColumnStyle = false;
        private bool blnLoadDetailColumnStyle = false;
        private bool isUpdateNumber = true; //判断是否生成的是新单号
        /// <summary>
        /// UCQuery.SelectLocalConfig reads this file when the form is shown, and
        /// UCQuery.AddorUpdateLocalConfig writes it after each query.
        /// </summary>
        private string strXml = Config.GetConfigPathByConfig() + "\\LocalConfig.xml";
        private string fjxml = "";
        public DevExpress.XtraGrid.Views.Grid.GridView Mygridview = null;
        /// <summary>
        /// Shared by all BeginInvoke postings and reassigned just before each one, so it only ever
        /// points at the update being posted at that moment.
        /// </summary>
        private SetValue setValue = null;
        private string ColumnFieldName = "";
        /// <summary>
        /// Lets CalculateGridViewColumnStyle hide its default columns once; after the first list is
        /// bound it is cleared, so later queries keep the columns the user has shown.
        /// </summary>
        private bool isFristLoad = true;
        private GridView drvMouseClick = null;
        private bool isUpdate = false;
        /// <summary>
        /// Holds a copy of the most recently bound order table, taken in SelectOrderList.
        /// </summary>
        private DataTable dtTample = null;
        private Point mouse_offset;//鼠标位置
        private int RowFor = 0;
        private bool isLeave = true;
        private string oldnum = "";
        private DataTable boxOrderInfo = new DataTable(); //箱单信息
        private int productCount = 0; //订单商品种类数
        private decimal boxCount = 0; //订单总数量
        private decimal totalWeight = 0; //订单的总重量
        private string boxOrderNum = ""; //当前打印的箱单订单号

        /// <summary>
        /// Stores the two arguments in wkname and wkjc, then inserts the thermal print button at
        /// position 7 of bar1 when the server flag enables it.
        /// </summary>
        public PrintMainForm(string objname, string objjc)
        {
            InitializeComponent();
            wkname = objname;
            wkjc = objjc;
            isFristLoad = true;
            ZendazoPublic.SetFormICO(this);
            if (IsThermalPrintBtn())
            {
                bar1.LinksPersistInfo.Insert(7, new LinkPersistInfo(btnThremalPrint));
            }
        }

        public PrintMainForm()
        {
            ZendazoPublic.SetFormICO(this);
            if (IsThermalPrintBtn() && btnThremalPrint != null && bar1.LinksPersistInfo!=null)
            {
                bar1.LinksPersistInfo.Insert(7, new LinkPersistInfo(btnThremalPrint));
            }
        }

        /// <summary>
        /// 是否显示热敏打印按钮
        /// </summary>
        /// <returns></returns>
        private bool IsThermalPrintBtn()
        {
            // Starts as false, so any server error, a missing second table or an empty second
            // table hides the button.
            bool result = false; 
            QualeNo.Server.BLL.WFPUSER_T0404ServerBLL ServerBLL = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL(); 

            DataSet dsParam = ServerBLL.IsThermalPrintBtn(ZendazoPublic.GetLoginUser());
            if (string.IsNullOrEmpty(ServerBLL.Err))
            {
                if (dsParam != null && dsParam.Tables.Count > 1 && dsParam.Tables[1].Rows.Count > 0)
                {
                    // The button shows only for an exact "1" in the first cell of table 1; for
                    // example, "0" or "true" give false.
                    if (dsParam.Tables[1].Rows[0][0].ToString() == "1")
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        #region 加模板到模板combobox---AddExpressTemplateList AddDeliveryTemplateList
        /// <summary>
        /// Runs on the UI thread through BeginInvoke from SelectExpressList(DataTable); the
        /// argument is typed object because the SetValue delegate takes one object.
        /// </summary>
        private void AddExpressTemplateList(object list)
        {
            ((RepositoryItemComboBox)barEditItem2.Edit).Items.Clear();
            List<string> templatelist = (List<string>)list;
            for (int i = 0; i < templatelist.Count; i++)
            {
                ((RepositoryItemComboBox)barEditItem2.Edit).Items.Add(templatelist[i]);
            }

            // A default express template is preselected only when the shared settings set has more
            // than five tables and table 5 has rows; the name comes from table 1, matched against
            // the current express company.
            if (VelteLioPrintQueryUserControl.dsDefaultTemplate != null && VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables.Count > 5 && VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[5].Rows.Count > 0)
                barEditItem2.EditValue = UCQuery.SelectNameByExpressName(UCQuery.GetExpressName(), VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[1]);
        }

        /// <summary>
        /// Does the same for delivery templates, but the default it picks is just the first
        /// template in the list.
        /// </summary>
        private void AddDeliveryTemplateList(object list)
        {
            ((RepositoryItemComboBox)barEditItem1.Edit).Items.Clear();
            List<string> templatelist = (List<string>)list;
            for (int i = 0; i < templatelist.Count; i++)
            {
                ((RepositoryItemComboBox)barEditItem1.Edit).Items.Add(templatelist[i]);
            }

            if (VelteLioPrintQueryUserControl.dsDefaultTemplate != null && VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables.Count > 5 && VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[5].Rows.Count > 0)
            {
                // An empty list leaves EditValue unchanged.
                if (templatelist.Count > 0)
                    barEditItem1.EditValue = templatelist[0];
            }
        }
        #endregion

        #region frmQualeNo_Shown
        private void frmQualeNo_Shown(object sender, EventArgs e)
        {
            // The background load started below sets xtraTabPage7.PageVisible directly from its
            // worker thread, while other UI updates go through BeginInvoke.
            Control.CheckForIllegalCrossThreadCalls = false;
            UCQuery.SetVersion(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            UCQuery.SetBarEditItem(barEditItem2);
            grdOrderList.Controls[0].Width = 300;
            // The server load runs on a worker thread, so the local config read and list loading
            // below go ahead while the templates are still arriving.
            SelectExpressList_Thernd();
            UCQuery.SelectLocalConfig(strXml);
            UCQuery.SelectAllList();
            UCQuery.LoadProgramList();
            string ip = MyHelper.SelectPublicIp();
            // The print preview option is checked only when the value loaded from local config is
            // exactly "是".
            if (UCQuery.strIsPrint == "是")
            {
                barChkPrintPre.Checked = true;
            }
            ShowOrHideBarIcon("显示工具栏图标和文字");
            
            LoadParameter();
            grdwDetail.OptionsBehavior.KeepFocusedRowOnUpdate = true;

            // Database names are lower-cased before the comparison, so the account match ignores
            // case.
            if (!ZendazoPublic.DBName.ToLower().Equals("zendazo_a69974") && !ZendazoPublic.DBName.ToLower().Equals("zendazo_auat02") && !ZendazoPublic.DBName.ToLower().Equals("zendazo_a66035")
                && !ZendazoPublic.DBName.ToLower().Equals("zendazo_a00002") && !ZendazoPublic.DBName.ToLower().Equals("zendazo_a70519")) //指定账套以外隐藏箱单tab页
            {
                xtraTabPage6.PageVisible = false;
            }
        }

        private void SelectExpressList_Thernd()
        {
            Thread thr = new Thread(new ThreadStart(SelectExpressList));
            // As a background thread it does not keep the process alive if the form closes
            // mid-load.
            thr.IsBackground = true;
            thr.Start();
        }

        /// <summary>
        /// Keeps only rows whose type is the express template type, and registers each name and
        /// number with UCQuery. A null table still clears UCQuery's list and posts an empty list,
        /// which empties the combo box.
        /// </summary>
        private void SelectExpressList(DataTable dt)
        {
            UCQuery.ClearExpressList();
            List<string> list = new List<string>();
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    if (row["模板类型"].ToString().Equals("快递单"))
                    {
                        list.Add(row["模板名称"].ToString());
                        UCQuery.AddExpressList(row["模板名称"].ToString(), row["模板编号"].ToString());
                    }
                }
            }
            // If BeginInvoke throws, the combo box is filled directly on the calling thread
            // instead.
            try
            {
                setValue = new SetValue(AddExpressTemplateList);
                this.BeginInvoke(setValue, new object[] { list });
            }
            catch
            {
                AddExpressTemplateList(list);
            }
        }

        /// <summary>
        /// Mirrors SelectExpressList(DataTable) for delivery templates, filtering the same table on
        /// the delivery type.
        /// </summary>
        private void SelectDeliveryList(DataTable dt)
        {
            UCQuery.ClearDeliveryList();
            List<string> list = new List<string>();
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    if (row["模板类型"].ToString().Equals("发货单"))
                    {
                        list.Add(row["模板名称"].ToString());
                        UCQuery.AddDeliveryList(row["模板名称"].ToString(), row["模板编号"].ToString());
                    }
                }
            }
            try
            {
                setValue = new SetValue(AddDeliveryTemplateList);
                this.BeginInvoke(setValue, new object[] { list });
            }
            catch
            {
                AddDeliveryTemplateList(list);
            }
        }
        #endregion

        #region 查询打印模板
        /// <summary>
        /// 查询打印模板
        /// </summary>
        public void SelectExpressList()
        {
            try
            {
                // Runs on the worker thread started by SelectExpressList_Thernd. While the server
                // call runs, the parameter panel is hidden and its title shows a loading text;
                // both are restored after a successful load.
                LoadOk = false;
                setValue = new SetValue(UCQuery.SetConfigTitle);
                this.BeginInvoke(setValue, new object[] { "参数设置模板读取中..." });
                setValue = new SetValue(UCQuery.SetPanelVisible);
                this.BeginInvoke(setValue, new object[] { false });
                QualeNo.Server.BLL.WFPCODE_TD0006ServerBLL ServerBLL = new QualeNo.Server.BLL.WFPCODE_TD0006ServerBLL();
                String strErr = "";
                DataSet dsDefaultTemplate = ServerBLL.SelectExpressListByTemplateSettings();
                // Published in a static field so that AddExpressTemplateList and
                // AddDeliveryTemplateList can pick defaults from it.
                VelteLioPrintQueryUserControl.dsDefaultTemplate = dsDefaultTemplate;
                strErr = ServerBLL.Err;
                LoadOk = true;
                if (strErr != "")
                {
                    setValue = new SetValue(UCQuery.SetConfigLbl);
                    this.BeginInvoke(setValue, new object[] { "读取参数失败" });
                    setValue = new SetValue(UCQuery.SetConfigTitle);
                    this.BeginInvoke(setValue, new object[] { "读取参数失败" });
                    LoadError = true;
                    MyHelper.ShowMessage("加载快递打印模板列表时发生错误:" + strErr);
                }
                else
                {
                    Dictionary<string, string> parameters = null;
                    // With fewer than six tables, parameters stays null and null is what
                    // SetConfigValues receives.
                    if (dsDefaultTemplate != null && dsDefaultTemplate.Tables.Count > 5)
                    {
                        parameters = new Dictionary<string, string>();
                        foreach (DataRow row in dsDefaultTemplate.Tables[5].Rows)
                        {
                            if (row["编码"].ToString().Equals("201305261") && row["值"].ToString().ToLower().Equals("false") == true)//201305261 仓库升级开启/关闭共用系统参数
                            {
                                xtraTabPage7.PageVisible = false;
                            }
                            // Dictionary.Add throws on a repeated code, which jumps to the outer
                            // catch and skips filling the template lists and restoring the panel.
                            parameters.Add(row["编码"].ToString(), row["值"].ToString());
                        }
                    }
                    // Both template lists are built from table 2, split only by the template type
                    // column.
                    SelectExpressList(dsDefaultTemplate.Tables[2]);
                    SelectDeliveryList(dsDefaultTemplate.Tables[2]);
                    setValue = new SetValue(UCQuery.SetConfigValues);
                    try
                    {
                        this.BeginInvoke(setValue, new object[] { parameters });
                    }
                    catch
                    {
                        UCQuery.SetConfigValues(parameters);
                    }
                    setValue = new SetValue(UCQuery.SetPanelVisible);
                    try
                    {
                        this.BeginInvoke(setValue, new object[] { true });
                    }
                    catch
                    {
                        UCQuery.SetPanelVisible(true);
                    }
                    setValue = new SetValue(UCQuery.SetConfigTitle);
                    try
                    {
                        this.BeginInvoke(setValue, new object[] { "参数设置查看" });
                    }
                    catch
                    {
                        UCQuery.SetConfigTitle("参数设置查看");
                    }
                    LoadError = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the load ends here as a message box, without changing
                // LoadError.
                MyHelper.ShowMessage("提示", "加载快递公司对应模板列表 异常：" + ex.Message, "提示");
            }
        }
        #endregion

        #region UCQuery 查询按钮事件-UCQuery_ClickOkButton_1
        private void UCQuery_ClickOkButton_1(object sender, EventArgs e)
        {
            // When work assignment is on, an empty warehouse value (meaning all warehouses) is
            // rejected before any query runs.
            if (UCQuery.GetAssignment() && UCQuery.GetWareHous().ToString().Trim().Equals(""))
            {
                MyHelper.ShowMessage("提示", "系统参数[工作分配]开启，不支持多仓库查询，请选择其中一个仓库！", "提示");
                return;
            }

            if (!UCQuery.GetConditionLegal())
            {
                MyHelper.ShowMessage("提示", "当自定义条件选择“订单仅含条形码”时，逻辑条件只能选择“等于”！", "提示");
                return;
            }
            SelectOrderList(null);
            // SelectCount holds the row count as a string, so details are loaded here only when
            // exactly one order came back.
            if (UCQuery.SelectCount.Equals("1"))
            {
                SelectMX(0);
            }
            UCQuery.AddorUpdateLocalConfig(strXml);

            DisplayMemo(0);

            // Called with null arguments so that state depending on the current selection is
            // refreshed after the new list is bound.
            grdwList_SelectionChanged(null, null);
        }

        /// <summary>
        /// 查询单据列表
        /// </summary>
        /// <param name="dt"></param>
        private void SelectOrderList(DataTable dt)
        {
            xtraTabControl1.SelectedTabPageIndex = 0;

            this.Cursor = Cursors.WaitCursor;

            DataTable dtSelectList = MyHelper.GetDgvToTableSelect(grdwList);
            DataSet ds = null;
            // With no table passed in, the server is queried with UCQuery's condition string and
            // the currently selected rows. A passed table is wrapped as table 1 behind an empty
            // table 0, so both paths read orders from index 1.
            if (dt == null)
            {
                string isSql = "";

                if (UCQuery.strParm.Contains("★"))// 查询条件含★时，★之后为提示信息
                {
                    // For example, a condition string "x★msg" shows "msg" and returns without
                    // querying.
                    isSql = UCQuery.strParm.Substring(UCQuery.strParm.IndexOf("★") + 1);
                    MyHelper.ShowMessage(isSql);
                    return;
                }
                
                QualeNo.Server.BLL.WFPUSER_T0404ServerBLL ServerBLL = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
                ds = ServerBLL.SelectOrderListByParm(UCQuery.strParm,dtSelectList);
                // On a server error the grid keeps its previous data.
                if (ServerBLL.Err != "")
                {
                    this.Cursor = Cursors.Default;
                    MyHelper.ShowMessage("提示", "查询异常，请重新选择自定义查询方案条件！", "提示");
                    return;
                }
            }
            else
            {
                ds = new DataSet();
                DataTable dt1 = new DataTable();
                ds.Tables.Add(dt1);
                ds.Tables.Add(dt);
            }

            if (ds == null)
            {
                grdOrderList.DataSource = null;
            }

            if (ds != null && ds.Tables.Count > 1)
            {
                this.Cursor = Cursors.Default;

                DataTable dtOrderList = ds.Tables[1];
                if (dtOrderList.Columns.Contains("TC0067"))
                {
                    // This column is removed before binding, so the grid never shows it.
                    dtOrderList.Columns.Remove("TC0067");
                }
                // Sorting is cleared so the new rows appear in the order the server returned them.
                grdwList.SortInfo.Clear();
                grdOrderList.DataSource = dtOrderList;

                dtTample = dtOrderList.Copy();
                grdOrderList.Controls[0].Width = 300;
                UCQuery.SelectCount = ds.Tables[1].Rows.Count.ToString();
                DevGridViewHelper ddd = new DevGridViewHelper();
                ddd.ColunmsToDateTime(grdwList);

                #region 将本地订单列表保存作为临时订单回单使用
                // Table 2 is written over the local schema and data files on every query that
                // returns it.
                if (ds.Tables.Count > 2)
                {
                    string xmlDataPath, xmlSchemaPath;
                    GetLocalDataPath(out xmlDataPath, out xmlSchemaPath);
                    ds.Tables[2].WriteXmlSchema(xmlSchemaPath);
                    ds.Tables[2].WriteXml(xmlDataPath);
                }
                #endregion

                if (ds.Tables.Count > 3)
                {
                    // Reads only the first row of table 3; the total count is shown with " 条"
                    // appended, for example "25 条".
                    UCQuery.SelectTotalCount = ds.Tables[3].Rows[0]["数量总"].ToString() + " 条";
                }
            }
            // Loads details for the first row whenever the list is not empty.
            if (grdwList.DataRowCount > 0)
                SelectMX(0);

            // Applied after every bind, because a new DataSource can rebuild the grid columns.
            CalculateGridViewColumnStyle();
            barBtnSelect1.Caption = "全选(&A)";
            grdwList.IndicatorWidth = 60;
            this.Cursor = Cursors.Default;
        }
        #endregion

        #region UCQuery_ClickCloseButton 关闭
        private void UCQuery_ClickCloseButton(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region frmQualeNo_FormClosing 打印正常关闭窗口
        private void frmQualeNo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (blnPrinting)
            {
                e.Cancel = true;
                MyHelper.ShowMessage("提示", "本模块正在打印单据...不允许关闭界面!", "提示");
            }
        }
        #endregion

        #region 列表隐藏 CalculateGridViewColumnStyle
        private void CalculateGridViewColumnStyle()
        {
            if (grdwList.Columns.Count > 0)
            {
                if (grdwList.Columns["objid"] != null && isFristLoad)
                {
                    if (grdwList.Columns["objid"].Visible == true)
                    {
                        grdwList.Columns["objid"].Visible = false;

                        grdwList.Columns["仓库"].Visible = false;
                        grdwList.Columns["快递公司编号"].Visible = false;
                    }
                    grdwList.Columns["地址"].Visible = false;
                    grdwList.Columns["发件人省市"].Visible = false;
                    grdwList.Columns["快递公司"].Visible = false;
                    grdwList.Columns["业务员姓名"].Visible = false;
                    grdwList.Columns["业务员账号"].Visible = false;
                    grdwList.Columns["配货员姓名"].Visible = false;
                    grdwList.Columns["预配货员账号"].Visible = false;
                    grdwList.RefreshData();
                    isFristLoad = false;
                }
            }

            // Column 0 stands in for the whole grid: if it is still editable, every column is made
            // read-only.
            if (!grdwList.Columns[0].OptionsColumn.ReadOnly)
            {
                for (int i = 0; i < grdwList.Columns.Count; i++)
                {
                    grdwList.Columns[i].OptionsColumn.ReadOnly = true;
                }
            }
             
            // Afterwards only the selection column and the express number column stay editable,
            // and only when the selection column exists.
            if (grdwList.Columns["选择"] != null)
            {
                grdwList.Columns["选择"].OptionsColumn.ReadOnly = false;
                grdwList.Columns["快递单号"].OptionsColumn.ReadOnly = false;
            }
            // The saved layout under "订单打印订单列表" is applied once per form instance, so later
            // queries do not undo changes the user makes during the session.
            if (!blnLoadColumnStyle)
            {
                QualeNo.Helper.VelteLio.GridViewLocalSet.SelectColumnFromLocal("订单打印订单列表", ref grdwList);
                blnLoadColumnStyle = true;
            }
        }
        #endregion
    }
}
