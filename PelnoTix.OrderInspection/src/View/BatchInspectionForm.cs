/*
 * Loads the orders whose tracking numbers fall in a typed range into the upper grid, runs a batch
 * inspection on the checked ones, and loads the focused order's items into the lower grid. A query
 * goes through WT_USR_T1006_22ServerBll; UpdateOrdersNumber then ticks every row whose 异常状态 is
 * empty, and the row-focus handler loads that order's items into dtDDXX. Executing the inspection
 * checks the optional batch weight and the 配货员 code, builds a table of the checked orders, and
 * asks WT_USR_T1006_28ServerBll for abnormal ones. Only when none is reported does it submit
 * through WT_USR_T1006_30ServerBll and mark the rows locally. Column layouts are read from
 * per-user XML files after the first query and written back on closing.
 */
#region 命名空间

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using TALVENO.Helper;
using PelnoTix.Server.BLL;
using wfp.classlibrary;
#endregion

namespace PelnoTix.View
{
    public partial class BatchInspectionForm : Form
    {
        #region 属性

        /// <summary>
        /// Ends with a backslash, so file names are appended directly; the Load handler creates
        /// this folder if it is missing.
        /// </summary>
        private string sFilePath = ZendazoPublic.GetConfigPath() + @"YH\";
        private string worktable = "WT_USR_T1006_22";//验货工作表
        private string worktable2 = "WT_USR_T1006_24";//明细工作表
        private string worktable3 = "WT_USR_T1006_26";//配货员工作表
        private string worktable4 = "WT_USR_T1006_28";//异常单校验工作表
        private string worktable5 = "WT_USR_T1006_30";//执行验货工作表
        /// <summary>
        /// Set only by the constructor that takes the main form; FormClosing sets its flag to
        /// false.
        /// </summary>
        private OrderInspectionMainForm f = null;
        /// <summary>
        /// Holds 1 or 0 from checkDY at each query and is passed to the order query.
        /// </summary>
        private int isCheck = 0;
        /// <summary>
        /// Holds 1 when batch weighing is ticked at execution and 0 otherwise, and is sent with the
        /// inspection.
        /// </summary>
        private int isCheckCZ = 0;
        /// <summary>
        /// The order table bound to the upper grid; UpdateOrdersNumber writes 选择 into it, and a
        /// successful inspection writes 验货状态.
        /// </summary>
        private DataTable dtTableData = null;
        /// <summary>
        /// Stays true until the first query attempt, so saved layouts are applied at most once per
        /// form instance.
        /// </summary>
        private bool IsLoad = true;
        /// <summary>
        /// A copy of the focused order's item table; it holds only one order's items at a time.
        /// </summary>
        private DataTable dtDDXX = null;
        #endregion

        #region 构造方法

        /// <summary>
        /// Leaves f null.
        /// </summary>
        public BatchInspectionForm()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        /// <summary>
        /// Keeps the main form so that FormClosing can reach it.
        /// </summary>
        public BatchInspectionForm(OrderInspectionMainForm form)
        {
            f = form;
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        #endregion

        #region 窗体方法

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void BatchInspectionForm_Load(object sender, EventArgs e)
        {
            txtStartOrderNumber.Focus();
            OrderInspectionMainForm f = new OrderInspectionMainForm();
            // Creates the YH folder so the layout files saved in FormClosing have a place to go.
            DirectoryInfo folder = new DirectoryInfo(ZendazoPublic.GetConfigPath() + "YH");
            if (!folder.Exists)
                folder.Create();
        }



        #endregion

        /// <summary>
        /// Rebuilds a grid's columns from the DataSet table named "GRW" plus strModName in the XML
        /// file. Grid columns missing from the file are added, and file rows naming no grid column
        /// are dropped. The grid is then cleared and refilled in 显示序号 order. If the file is missing
        /// or holds no such table, the grid is left unchanged.
        /// </summary>
        public void SelectColumnFromLocal(string strModName, ref GridView GrdwList, string strXmlFile)
        {
            DataSet newDs = new DataSet();  //--将本地新的配置文件读入DATASET中
            string str_FieldName = "";
            string str_Name = "";
            int int_width;
            int int_Index;
            #region 读取本地XML
            // A missing file leaves newDs empty, so the loop below finds no table. A read error
            // shows a warning and goes on with whatever was read.
            if (File.Exists(strXmlFile))
            {
                try
                {
                    newDs.ReadXml(strXmlFile);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("读取xml文件:" + strXmlFile + "发生错误:" + ex.Message.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            #endregion

            bool ifExist = false;
            // Only the first table with the matching name is used, because of the break at the
            // end.
            for (int i = 0; i < newDs.Tables.Count; i++)
            {
                if (newDs.Tables[i].TableName == "GRW" + strModName)
                {
                    DataTable LocalConfig_dt1 = newDs.Tables[i].Copy();
                    //数据库中有而xml中没有，则添加
                    foreach (GridColumn c in GrdwList.Columns)
                    {
                        // Each new column gets 显示序号 equal to the column count. For example, with
                        // 12 grid columns every added row gets 12, so after sorting it follows the
                        // rows numbered below 12.
                        if (LocalConfig_dt1.Select("列名='" + c.FieldName + "'").Length == 0)
                        {
                            DataRow nDr = LocalConfig_dt1.NewRow();
                            nDr["列名"] = c.FieldName;
                            nDr["是否显示"] = true;
                            nDr["显示宽度"] = "100";
                            nDr["显示序号"] = GrdwList.Columns.Count;
                            LocalConfig_dt1.Rows.Add(nDr);
                        }
                    }
                    //查出XML有而数据库中没有的字段，则删除
                    List<string> colList = new List<string>();
                    // Names are collected first and removed in a second loop, because removing
                    // rows while enumerating Rows would throw.
                    foreach (DataRow dr in LocalConfig_dt1.Rows)
                    {
                        if (GrdwList.Columns.ColumnByFieldName(dr["列名"].ToString()) == null)
                        {
                            colList.Add(dr["列名"].ToString());
                        }
                    }
                    if (colList.Count > 0)
                    {
                        DataRow[] drList = null;
                        foreach (string strCol in colList)
                        {
                            drList = LocalConfig_dt1.Select("列名='" + strCol.Trim() + "'");
                            if (drList.Length > 0)
                            {
                                LocalConfig_dt1.Rows.Remove(drList[0]);
                            }
                        }
                    }
                    //数据库中有，xml中也有，则取配置文件样式
                    GrdwList.Columns.Clear();
                    //排序
                    DataView dv = LocalConfig_dt1.DefaultView;
                    dv.Sort = "显示序号 ASC";
                    // ToTable gives a sorted copy, so j follows the saved display order.
                    LocalConfig_dt1 = dv.ToTable();

                    for (int j = 0; j < LocalConfig_dt1.Rows.Count; j++)
                    {
                        str_FieldName = LocalConfig_dt1.Rows[j]["列名"].ToString().Trim();
                        str_Name = LocalConfig_dt1.Rows[j]["是否显示"].ToString().Trim();
                        // A width or index that is not an integer makes int.Parse throw, and no
                        // handler here catches it.
                        int_width = int.Parse(LocalConfig_dt1.Rows[j]["显示宽度"].ToString());
                        int_Index = int.Parse(LocalConfig_dt1.Rows[j]["显示序号"].ToString());
                        // Captions are set to the field name, so any caption the grid had before
                        // is replaced.
                        GridColumn gridcolumn = new GridColumn();
                        gridcolumn.FieldName = str_FieldName;
                        gridcolumn.Name = str_FieldName;
                        gridcolumn.Caption = str_FieldName;
                        GrdwList.Columns.Add(gridcolumn);
                        GridColumn gColumn = GrdwList.Columns.ColumnByFieldName(str_FieldName);
                        if (gColumn != null)
                        {
                            GrdwList.Columns[str_FieldName].Width = int_width;
                            //给列赋是否可见属性
                            GrdwList.Columns[str_FieldName].Visible = str_Name == "True" ? true : false;
                            //列的显示序号赋值
                            if (int_Index == 0)
                            {
                                ifExist = true;
                            }
                            GrdwList.Columns[str_FieldName].VisibleIndex = int_Index;
                            if (ifExist)
                            {
                                // Adds the gap between the stored index and the one read back:
                                // stored 5 read back as 3 gives 7, and a read-back equal to the
                                // stored index changes nothing.
                                GrdwList.Columns[str_FieldName].VisibleIndex = (int_Index + (int_Index - GrdwList.Columns[str_FieldName].VisibleIndex));
                            }
                            if (!GrdwList.Columns[str_FieldName].Visible)
                            {
                                // VisibleIndex -1 keeps a hidden column out of the view.
                                GrdwList.Columns[str_FieldName].VisibleIndex = -1;
                            }
                        }
                    }
                    break;
                }
            }
        }

        #region 事件方法

        /// <summary>
        /// 查询订单列表
        /// </summary>
        private void SelectOrderList()
        {
            // Reads the range from the two text boxes; an empty end number makes the query cover
            // the start number alone.
            string beginOrderNumber = "";
            string endOrderNumber = "";
            beginOrderNumber = txtStartOrderNumber.Text.Trim();
            endOrderNumber = txtEndOrderNumber.Text.Trim();
            if (endOrderNumber == "")
            {
                endOrderNumber = beginOrderNumber;
            }
            // checkDY decides whether the query filters orders by matching print time.
            isCheck = checkDY.Checked ? 1 : 0;
            WT_USR_T1006_22ServerBll bll = new WT_USR_T1006_22ServerBll();
            DataSet dataSet = bll.GetWT_USR_T1006_22(WFPConfig.Login_Usr, beginOrderNumber, endOrderNumber,isCheck, worktable);
            // On a server error nothing is shown and the grid keeps its previous data, but the
            // column hiding at the end still runs.
            if (string.IsNullOrEmpty(bll.Err))
            {
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    // More than 1000 rows returns before binding, so the grid keeps its old data
                    // and the column hiding below is skipped.
                    if(dataSet.Tables[1].Rows.Count>1000)
                    {
                        MessageBox.Show("单量大于1000时不允许校验！");
                        return;
                    }
                    dtTableData = dataSet.Tables[1];
                    gControlOrders.DataSource = dtTableData;
                    // Runs before the read-only settings, so 选择 is already ticked for normal rows
                    // when the grid shows them.
                    UpdateOrdersNumber();
                    // Leaves only the column whose text is "选择" editable; every other column
                    // becomes read-only.
                    for (int i = 0; i < gvOrders.Columns.Count; i++)
                    {
                        if (gvOrders.Columns[i].ToString() == "选择")
                        {
                            gvOrders.Columns["选择"].OptionsColumn.ReadOnly = false;
                        }
                        else
                        {
                            gvOrders.Columns[i].OptionsColumn.ReadOnly = true;
                        }
                    }
                    // Row handle 0 is the first row in the grid's current order.
                    SelectOrderDetail(0);//默认加载查询第一行订单
                }
            }
            // Each hide is guarded, because a failed query may leave the grid without these
            // columns.
            if (gvOrders.Columns["客服备注"] != null) gvOrders.Columns["客服备注"].Visible = false;
            if (gvOrders.Columns["打印状态"] != null) gvOrders.Columns["打印状态"].Visible = false;
            if (gvOrders.Columns["是否挂起"] != null) gvOrders.Columns["是否挂起"].Visible = false;
            if (gvOrders.Columns["发货状态"] != null) gvOrders.Columns["发货状态"].Visible = false;
            if (gvOrders.Columns["仓库"] != null) gvOrders.Columns["仓库"].Visible = false;
        }

        /// <summary>
        /// 验货查询按键
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Enabled before validation, so the button is re-enabled even when a check below
            // fails.
            btnExecuteGoods.Enabled = true;//点击查询 执行验货按钮设为可用
            if (string.IsNullOrEmpty(txtStartOrderNumber.Text.Trim()))
            {
                MessageBox.Show("开始快递单号为空！");
            }
            else if (string.IsNullOrEmpty(txtEndOrderNumber.Text.Trim()))
            {
                MessageBox.Show("结束快递单号为空！");
            }
            //验证输入的开始订单编号、结束订单编号是否合法
            else if (txtEndOrderNumber.Text.Trim().Length != txtStartOrderNumber.Text.Trim().Length)
            {
                MessageBox.Show("开始结束快递单号长度不相等！");
            }
            else
            {
                SelectOrderList();//查询订单列表
                // The layout is applied after the query so the grid already has data columns to
                // match against. IsLoad turns false even when the query returned nothing.
                if (IsLoad)
                {
                    IsLoad = false;
                    
                    string fileName1 = ZendazoPublic.loginuser + "_团购验货订单样式.xml";
                    string fileName2 = ZendazoPublic.loginuser + "_团购验货订单明细样式.xml";
                    SelectColumnFromLocal("团购验货订单样式", ref gvOrders, sFilePath + fileName1);
                    SelectColumnFromLocal("团购验货订单明细样式", ref gvProduct, sFilePath + fileName2);
                }
            }
        }


        /// <summary>
        /// 执行验货按键
        /// </summary>
        private void btnExecuteGoods_Click(object sender, EventArgs e)
        {
            // Every exception in the steps below ends in the same failure message.
            try
            {
                string chengZhongNum = txtChengZhongNum.Text.Trim();
                // The weight is checked only when checkCHZ is ticked. "abc" and "0" are rejected
                // and "2.5" passes; the trimmed text, not the parsed number, is sent on.
                if (checkCHZ.Checked)
                {
                    if (string.IsNullOrEmpty(chengZhongNum))
                    {
                        MessageBox.Show("请先填入批量称重重量");
                        return;
                    }
                    double groupNum = 0;
                    if (!double.TryParse(chengZhongNum, out groupNum))
                    {
                        MessageBox.Show("称重重量格式错误，重新输入！");
                        return;
                    }
                    if (groupNum <=0)
                    {
                        MessageBox.Show("请填入有效的批量称重重量");
                        return;
                    }
                }
                string distributionMember = txtDistributionMember.Text.Trim();
                // An empty code passes this check without a server lookup.
                if (!IsDistributionMember(distributionMember))
                {
                    MessageBox.Show("配货员条码无效！");
                    return;
                }

                DataTable dt = SelectCheckOrderData();
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        //判断异常订单
                        string Error = SelectBatchCheckOrders(dt);
                        // An empty string means no order was reported abnormal; otherwise it lists
                        // the reported order numbers.
                        if (Error == "")
                        {
                            DataSet tmpDataSet = new DataSet();
                            // dt now belongs to the DataSet built in SelectBatchCheckOrders, and a
                            // DataTable can belong to only one DataSet, so a copy is added here.
                            tmpDataSet.Tables.Add(dt.Copy());
                            WT_USR_T1006_30ServerBll bll = new WT_USR_T1006_30ServerBll();
                            DataSet dsConver = new DataSet();
                            if (checkCHZ.Checked)
                            {
                                isCheckCZ = 1;
                                // isCheckCZ is set to match checkCHZ, and the weight text is sent
                                // only when batch weighing is ticked.
                                dsConver = bll.GetWT_USR_T1006_30(distributionMember, tmpDataSet, isCheckCZ,chengZhongNum, worktable5);
                            }
                            else
                            {
                                isCheckCZ = 0;
                                dsConver = bll.GetWT_USR_T1006_30(distributionMember, tmpDataSet, isCheckCZ,"", worktable5);
                            }
                            if (string.IsNullOrEmpty(bll.Err))
                            {
                                if (dsConver != null && dsConver.Tables.Count > 0)
                                {
                                    if (dsConver.Tables[1].Rows.Count > 0)
                                    {
                                        // Success is a "1" in the first cell of table 1. Any other
                                        // value shows the failure message. An empty table 1 or a
                                        // server error shows nothing.
                                        if (dsConver.Tables[1].Rows[0][0].ToString() == "1")
                                        {
                                            MessageBox.Show("团购验货成功！");
                                            btnExecuteGoods.Enabled = false;//禁用执行验货按钮
                                            //修改选定表格状态
                                            for (int i = 0; i < gvOrders.RowCount; i++)
                                            {
                                                string isNormal = gvOrders.GetRowCellValue(i, "选择").ToString();
                                                if (isNormal.ToLower() == "true")
                                                {
                                                    string orderNumber = gvOrders.GetRowCellValue(i, "订单编号").ToString();
                                                    DataRow[] drList = dtTableData.Select("订单编号='" + orderNumber + "'");
                                                    drList[0]["验货状态"] = "已验货";
                                                    // dtDDXX holds only the focused order's items, so
                                                    // other orders match no rows and this loop does
                                                    // nothing for them.
                                                    DataRow[] allItem = dtDDXX.Select("订单编号='" + orderNumber + "'");
                                                    for (int j = 0; j < allItem.Length; j++)
                                                    {
                                                        allItem[j]["验货数量"] = allItem[j]["订货数量"];
                                                    }
                                                }
                                            }
                                            // The grids keep showing the result, and the button
                                            // stays disabled until the next query or Enter in a
                                            // number box.
                                            txtStartOrderNumber.Text = "";
                                            txtEndOrderNumber.Text = "";
                                            txtStartOrderNumber.Focus();
                                        }
                                        else
                                        {
                                            MessageBox.Show("团购验货失败！请联系相关人员检验！");
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The reported numbers come joined by "、", for example "A1、B2、". The
                            // list is queried again so the grid shows the new 异常状态 values.
                            string errorInfo = "存在异常单：单号：";
                            errorInfo += Error;
                            MessageBox.Show(errorInfo);
                            SelectOrderList();
                        }
                    }
                    else
                    {
                        MessageBox.Show("没有要验货的订单！");
                        return;
                    }
                }
            }
            catch
            {
                MessageBox.Show("团购验货失败！请联系相关人员检验！");
            }
        }

        /// <summary>
        /// 验证是否存在异常订单
        /// </summary>
        public string SelectBatchCheckOrders(DataTable dt)
        {
            // Sends the checked orders and collects the 订单编号 of each returned row with a non-empty
            // 异常状态. A server error or empty result also returns an empty string.
            StringBuilder errorOrder = new StringBuilder();
            DataSet tmpDataSet = new DataSet();
            // This adds the caller's table itself, which ties dt to tmpDataSet.
            tmpDataSet.Tables.Add(dt);
            WT_USR_T1006_28ServerBll bll = new WT_USR_T1006_28ServerBll();
            DataSet dataSet = new DataSet();
            dataSet = bll.GetWT_USR_T1006_28(tmpDataSet, WFPConfig.Login_Usr, worktable4);
            string strErr = bll.Err;
            if (string.IsNullOrEmpty(strErr))
            {
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    foreach (DataRow dr in dataSet.Tables[1].Rows)
                    {
                        if (dr["异常状态"].ToString().Trim() != "")
                        {
                            errorOrder.Append(dr["订单编号"] + "、");
                        }
                    }
                }
            }
            return errorOrder.ToString();
        }

        /// <summary>
        /// 组装要验货的订单数据
        /// </summary>
        private DataTable SelectCheckOrderData()
        {
            // Builds the three-column table that the inspection calls send, with one row for each
            // row whose 选择 is "true" in any case.
            DataTable checkOrderDt = new DataTable();
            checkOrderDt.Columns.Add(new DataColumn("序号", Type.GetType("System.Int32")));
            checkOrderDt.Columns.Add(new DataColumn("快递单号", Type.GetType("System.String")));
            checkOrderDt.Columns.Add(new DataColumn("订单编号", Type.GetType("System.String")));

            DataRow dr = null;
            // This local hides the isCheck field within this method.
            string isCheck = string.Empty;
            string orderIsNormal = string.Empty;

            // RowCount covers the rows the view currently shows, in grid order.
            for (int i = 0; i < gvOrders.RowCount; i++)
            {
                isCheck = gvOrders.GetRowCellValue(i, "选择").ToString();
                if (isCheck.ToLower() == "true")
                {
                    dr = checkOrderDt.NewRow();

                    // 序号 is assigned as text to an Int32 column; the DataRow converts it, and a
                    // value that is not a number throws into the caller's catch.
                    if (checkOrderDt.Columns.Contains("序号")) dr["序号"] = gvOrders.GetRowCellValue(i, "序号").ToString();
                    if (checkOrderDt.Columns.Contains("快递单号")) dr["快递单号"] = gvOrders.GetRowCellValue(i, "快递单号").ToString();
                    if (checkOrderDt.Columns.Contains("订单编号")) dr["订单编号"] = gvOrders.GetRowCellValue(i, "订单编号").ToString();
                    checkOrderDt.Rows.Add(dr);
                }
            }
            return checkOrderDt;
        }

        /// <summary>
        /// 验证配货员条码
        /// </summary>
        private bool IsDistributionMember(string distributionMember)
        {
            // An empty code is accepted as valid.
            if (distributionMember.Length == 0)
            {
                return true;
            }
            else
            {
                // The input is lower-cased before the prefix is removed, so the prefix matches in
                // any case: "ZENDAZO_PH0042" becomes "0042".
                distributionMember = distributionMember.ToLower().Replace("zendazo_ph", "");

                // A code containing a single quote is rejected before any lookup.
                if (distributionMember.Contains("'"))
                {
                    return false;
                }
                else
                {
                    WT_USR_T1006_26ServerBll bll = new WT_USR_T1006_26ServerBll();
                    DataSet dataSet = bll.GetWT_USR_T1006_26(distributionMember, WFPConfig.Login_Usr, worktable3);
                    string strErr = bll.Err;
                    if (string.IsNullOrEmpty(strErr))
                    {
                        if (dataSet != null && dataSet.Tables.Count > 0)
                        {
                            // The code is valid only when the first cell of table 1 is "1".
                            if (dataSet.Tables[1].Rows[0][0].ToString() == "1")
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// 焦点变换
        /// </summary>
        private void gvProduct_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Wired to the order grid. Negative handles are ignored; they are not data rows.
            int FocusedRowHandle = e.FocusedRowHandle;
            if (FocusedRowHandle > -1)
            {
                SelectOrderDetail(FocusedRowHandle);
                orderIsOrNo(FocusedRowHandle);
            }
        }

        /// <summary>
        /// 判断订单列表，能否选择异常订单
        /// </summary>
        private void orderIsOrNo(int iRow)
        {
            // AllowEdit applies to the whole 选择 column, so the focused row decides whether any row
            // can be edited.
            string orderIsNormal = gvOrders.GetRowCellValue(iRow, "异常状态").ToString();
            if (orderIsNormal.Trim() == "")
            {
                gvOrders.Columns["选择"].OptionsColumn.AllowEdit = true;
            }
            else
            {
                gvOrders.Columns["选择"].OptionsColumn.AllowEdit = false;
            }
        }

        /// <summary>
        /// 更新订单列表已勾选的正常单数量
        /// </summary>
        private void UpdateOrderNumbers()
        {
            // Counts rows that are normal and ticked, and refreshes only the checked label. It
            // runs after each cell edit in the order grid.
            int rowHandleCount = gvOrders.RowCount;
            int normalOrderNumber = 0;
            for (int i = 0; i < rowHandleCount; i++)
            {
                string orderIsNormal = gvOrders.GetRowCellValue(i, "异常状态").ToString();
                if (orderIsNormal.Trim() == "")
                {
                    string isSelect = gvOrders.GetRowCellValue(i, "选择").ToString();
                    if (isSelect.Trim().ToLower() == "true")
                    {
                        normalOrderNumber++;
                    }
                }
            }
            lblChecked.Text = "已勾选：" + normalOrderNumber;
        }

        /// <summary>
        /// 查询订单对应产品
        /// </summary>
        private void SelectOrderDetail(int FocusedRowHandle)
        {
            // Any exception is swallowed, and the item grid keeps its previous content.
            try
            {
                string orderNumber = "";
                // An empty order table shows a message instead of querying items.
                if (dtTableData.Rows.Count == 0)
                {
                    MessageBox.Show("快递单号不存在，请重新输入！");
                    return;
                }

                // The row handle is resolved through the grid, so sorting and filtering are
                // taken into account.
                orderNumber = gvOrders.GetRowCellValue(FocusedRowHandle, "订单编号").ToString();

                WT_USR_T1006_24ServerBll bll = new WT_USR_T1006_24ServerBll();
                DataSet dataSet = bll.GetWT_USR_T1006_24(orderNumber, worktable2);
                string strErr = bll.Err;
                // The item table is copied into dtDDXX before the error is checked, so dtDDXX
                // changes even when the grid is not rebound.
                dtDDXX = dataSet.Tables[1].Copy();
                if (string.IsNullOrEmpty(strErr))
                {
                    if (dataSet != null && dataSet.Tables.Count > 0)
                    {
                        // Clearing the columns makes the grid build them again from dtDDXX, which
                        // drops any layout applied earlier by SelectColumnFromLocal.
                        gvProduct.Columns.Clear();
                        gControlProduct.DataSource = null;
                        gControlProduct.DataSource = dtDDXX;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 格式化某行显示
        /// </summary> 
        private void gvOrders_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Negative handles are not data rows and have no 异常状态 value.
            if (e.RowHandle < 0)
                return;
            string strStatus = gvOrders.GetRowCellValue(e.RowHandle, "异常状态").ToString().Trim();
            //控制行的背景色
            if (strStatus == "")
            {
                // Green marks normal rows and red marks abnormal ones, matching the count label
                // colours.
                e.Appearance.BackColor = Color.Green;
            }
            else
            {
                e.Appearance.BackColor = Color.Red;
            }
        }

        /// <summary>
        /// 更新订单列表上数量
        /// </summary>
        private void UpdateOrdersNumber()
        {
            // Also ticks 选择 on every normal row, while abnormal rows keep their value. For
            // example, 8 normal and 2 abnormal rows show 8, 2, a total of 10, and 8 checked.
            int normalOrderNumber = 0;
            int abnormalOrderNumber = 0;
            int totalCount = 0;
            foreach (DataRow dr in dtTableData.Rows)
            {
                if (dr["异常状态"].ToString().Trim() == "")
                {
                    normalOrderNumber++;
                    dr["选择"] = "True";
                }
                else
                {
                    abnormalOrderNumber++;
                }
            }
            lblNormalOrderNumber.Text = "正常单数量：" + normalOrderNumber;
            lblAbnormalOrderNumber.Text = "异常单数量：" + abnormalOrderNumber;
            totalCount = normalOrderNumber + abnormalOrderNumber;//总单量
            lblTotalOrderNumber.Text = "总单量：" + totalCount;
            lblChecked.Text = "已勾选：" + normalOrderNumber;
        }

        #endregion

        /// <summary>
        /// Key value 13 is Enter. It moves focus to the end box and queries at once, with no length
        /// check; an empty end number makes the query use the start number.
        /// </summary>
        private void txtStartOrderNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)//回车
            {
                txtEndOrderNumber.Focus();
                btnExecuteGoods.Enabled = true;//点击查询 执行验货按钮设为可用
                SelectOrderList();//查询订单列表 
                if (IsLoad)
                {
                    IsLoad = false;
                    
                    string fileName1 = ZendazoPublic.loginuser + "_团购验货订单样式.xml";
                    string fileName2 = ZendazoPublic.loginuser + "_团购验货订单明细样式.xml";
                    SelectColumnFromLocal("团购验货订单样式", ref gvOrders, sFilePath + fileName1);
                    SelectColumnFromLocal("团购验货订单明细样式", ref gvProduct, sFilePath + fileName2);
                }
            }
        }

        /// <summary>
        /// The length check runs only when both boxes have text; otherwise the query goes ahead.
        /// </summary>
        private void txtEndOrderNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)//回车
            {
                if (!string.IsNullOrEmpty(txtStartOrderNumber.Text.Trim()) && !string.IsNullOrEmpty(txtEndOrderNumber.Text.Trim()))
                {
                    if (txtEndOrderNumber.Text.Trim().Length != txtStartOrderNumber.Text.Trim().Length)
                    {
                        MessageBox.Show("开始结束快递单号长度不相等！");
                        return;
                    }
                }
                btnExecuteGoods.Enabled = true;//点击查询 执行验货按钮设为可用
                SelectOrderList();//查询订单列表
                if (IsLoad)
                {
                    IsLoad = false;
                    
                    string fileName1 = ZendazoPublic.loginuser + "_团购验货订单样式.xml";
                    string fileName2 = ZendazoPublic.loginuser + "_团购验货订单明细样式.xml";
                    SelectColumnFromLocal("团购验货订单样式", ref gvOrders, sFilePath + fileName1);
                    SelectColumnFromLocal("团购验货订单明细样式", ref gvProduct, sFilePath + fileName2);
                }
            }
        }

        /// <summary>
        /// Saves both layouts under the same file names that SelectColumnFromLocal reads, using a
        /// separate OrderInspectionMainForm instance for the write.
        /// </summary>
        private void BatchInspectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            f.flag = false;
            this.DialogResult = DialogResult.OK;
            OrderInspectionMainForm m = new OrderInspectionMainForm();

            // Grids without columns are not saved, so an unused form leaves earlier files
            // untouched.
            if (gvOrders.Columns.Count > 0)
            {
                m.AddorUpdateColumnToLocal("团购验货订单样式", gvOrders.Columns, sFilePath + ZendazoPublic.loginuser+"_团购验货订单样式.xml");
            }
            if (gvProduct.Columns.Count > 0)
            {
                m.AddorUpdateColumnToLocal("团购验货订单明细样式", gvProduct.Columns, sFilePath + ZendazoPublic.loginuser + "_团购验货订单明细样式.xml");
            }
        }

        /// <summary>
        /// Keeps the checked count in step with every committed edit.
        /// </summary>
        private void gvOrders_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            UpdateOrderNumbers();
        }

        /// <summary>
        /// Reads the value still stored in the row and turns it over: "False" becomes "True" for a
        /// normal row. An abnormal row instead has editing of 选择 turned off, and any other value
        /// becomes "False".
        /// </summary>
        private void gvOrders_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            int iRow = e.RowHandle;
            if (gvOrders.GetRowCellValue(e.RowHandle, "选择").ToString() == "False")
            {
                string orderIsNormal = gvOrders.GetRowCellValue(iRow, "异常状态").ToString();
                if (orderIsNormal.Trim() == "")
                {
                    gvOrders.SetRowCellValue(e.RowHandle, "选择", "True");
                }
                else
                {
                    gvOrders.Columns["选择"].OptionsColumn.AllowEdit = false;
                }
            }
            else
            {
                gvOrders.SetRowCellValue(e.RowHandle, "选择", "False");
            }
        }
    }
}
