/*
 * Hosts a warehouse-sync screen that loads warehouse setup data when its embedded panel loads and
 * lets the user pick a store type, then an operation, then a storeroom. A query step fills the
 * grid and any order data set, and a run step sends that data to the warehouse interface on a
 * BackgroundWorker. The isSelect flag ties the two steps: every selection change resets it to 0,
 * and the query button or a direct-run operation sets it to 1, so a run normally needs a fresh
 * query. Choices pass to the worker and the sync classes through static PublicCls fields, and
 * results come back through callbacks marshalled onto the UI thread.
 */
using Middleware;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using WareHouse;

namespace WareHouse.WareHouseForm
{
    public partial class WMS : Form
    {
        #region 变量设置

        /// <summary>
        /// 0 means no query has run for the current selections, and 1 means the run button may
        /// proceed. tsb_Exec_Click resets it to 0 after every accepted run.
        /// </summary>
        private int isSelect = 0;

        /// <summary>
        /// Database switch and user name, passed on to every data call, factory and error wrapper;
        /// Customer_Name is stored but not read in this class.
        /// </summary>
        private string DBSwitch = "";
        private string UserName = "";
        private string Customer_Name = "";

        /// <summary>
        /// Holds the result of GetWareHouseData. Tables 1 to 4 feed the store-type, operation,
        /// storeroom and shop lists, and table 5, when present, goes to KDdataTable.
        /// </summary>
        WuLiuDs wuLiuDs = new WuLiuDs();
        DataSet ds = null;
        /// <summary>
        /// Filled by the query step for some operations and handed unchanged to the sync call in
        /// BG_WMSWork_DoWork. It keeps its last value when an operation's query does not replace
        /// it.
        /// </summary>
        DataSet dsOrder = new DataSet();

        /// <summary>
        /// Maps storeroom name to storeroom code. It grows each time a store type is picked and is
        /// never cleared, and for a duplicate name the first code added is kept.
        /// </summary>
        Dictionary<string, string> dicStoreCode = new Dictionary<string, string>();

        /// <summary>
        /// Static, so one courier table is shared by every WMS window; each panel load replaces it
        /// only when a sixth table came back.
        /// </summary>
        public static DataTable KDdataTable = new DataTable();

        #endregion

        /// <summary>
        /// User_JC is stored as the customer name; More is not used. The fields are set before
        /// InitializeComponent, so they are ready when the embedded panel's Load event runs.
        /// </summary>
        public WMS(string User_Name, string User_JC, string DB_Switch, string More)
        {
            UserName = User_Name;
            DBSwitch = DB_Switch;
            Customer_Name = User_JC;


            InitializeComponent();
        }


        private void storeUI1_Load(object sender, EventArgs e)
        {
            // Wires the panel's controls to this form's handlers. This must happen before the
            // combo boxes are bound below, so that binding data raises the selection handlers and
            // fills the dependent lists.
            storeUI1.dgv_Data.AllowUserToAddRows = false;
            storeUI1.tsc_shop.ComboBox.Visible = false;
            storeUI1.tscb_StoreType.SelectedIndexChanged += new EventHandler(tscb_StoreType_SelectedIndexChanged);
            storeUI1.cboWType.SelectedIndexChanged += new EventHandler(cboWType_SelectedIndexChanged);
            storeUI1.tscb_WareType.SelectedIndexChanged += new EventHandler(tscb_WareType_SelectedIndexChanged);

            storeUI1.tscb_OperateType.SelectedIndexChanged += new EventHandler(tscb_OperateType_SelectedIndexChanged);
            storeUI1.tsb_WLSelectAll.Click += new EventHandler(tsb_WLSelectAll_Click);
            storeUI1.dgv_Data.CellContentClick += new DataGridViewCellEventHandler(dgv_Data_CellContentClick);
            storeUI1.tsbt_select.Click += new EventHandler(tsbt_select_Click);
            storeUI1.tsb_Exec.Click += new EventHandler(tsb_Exec_Click);
            storeUI1.btnshow.Click += btnshow_Click;
            string errorlog = string.Empty;
            try
            {
                // errorlog is checked only after the tables are read and bound, so a failed call
                // that still returns a data set can bind partial lists before its message shows. A
                // missing table throws into the catch, which shows the message and leaves the
                // lists unbound.
                ds = wuLiuDs.GetWareHouseData(DBSwitch, UserName, out errorlog);
                DataTable dt1 = ds.Tables[1];
                DataTable dt = ds.Tables[2];
                DataTable dt2 = ds.Tables[3];
                DataTable dt3 = ds.Tables[4];
                //快递公司信息列表
                if (ds.Tables.Count >= 6)
                {
                    // Needs at least six tables, because indexes 0 to 5 are counted; with fewer,
                    // the previous courier table stays.
                    KDdataTable = ds.Tables[5];
                }

                // An empty warehouse id binds the full list to both store-type boxes instead of
                // filtering it.
                GetWareHose("", dt1);
                //将错误提示弹出
                if (!string.IsNullOrEmpty(errorlog))
                {
                    MessageBox.Show(errorlog, "联系E店宝技术！");
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            // The log tab's operation list is filtered by the store type now selected, with the
            // same filter cboWType_SelectedIndexChanged applies later.
            storeUI1.cboOtype.DataSource = PublicCls.GetNewDataTable(ds.Tables[2], "objjc='" + storeUI1.tscb_StoreType.Text + "'");
            storeUI1.cboOtype.DisplayMember = "AC0072";
        }

        private void tscb_WareType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new storeroom invalidates the last query, so the run button again asks for one
            // unless the query button is hidden.
            isSelect = 0;
            storeUI1.tsb_Exec.Enabled = true;
        }

        private void cboWType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Filters the operation table by the display name of the chosen store type, so the log
            // tab's operation list follows the log tab's store-type box.
            DataTable dt = PublicCls.GetNewDataTable(ds.Tables[2], "objjc='" + storeUI1.cboWType.Text + "'");
            storeUI1.cboOtype.DataSource = dt;
            storeUI1.cboOtype.DisplayMember = "AC0072";
        }

        void btnshow_Click(object sender, EventArgs e)
        {
            // The date pickers are passed as strings in the current culture's default format, and
            // the grid shows whatever ShowLogs returns.
            storeUI1.dgvlogs.DataSource = wuLiuDs.ShowLogs(DBSwitch, UserName, storeUI1.cboWType.Text, storeUI1.cboOtype.Text, storeUI1.dtpstime.Value.ToString(), storeUI1.dtpetime.Value.ToString());
        }

        /// <summary>
        /// The query step: it picks the storeroom code and lets the factory fill dgv_Data for the
        /// chosen operation. Errors are wrapped in ClsErrorEx and rethrown to the caller.
        /// </summary>
        public void OperateType_Selected()
        {
            try
            {
                //存储store_type,只有当仓库编码信息全时才进行赋值
                if (dicStoreCode.ContainsKey(storeUI1.tscb_WareType.Text))
                {
                    // When the storeroom name is unknown, storeName keeps its previous value, so
                    // SetKey may read settings for an earlier storeroom.
                    PublicCls.storeName = dicStoreCode[storeUI1.tscb_WareType.Text];

                }
                // storeType was set by tscb_OperateType_SelectedIndexChanged, so this depends on
                // an operation having been picked after the store type.
                if (PublicCls.storeType == "酷武新")
                {
                    storeUI1.tsb_WLSelectAll.Enabled = false;
                }
                else
                {
                    storeUI1.tsb_WLSelectAll.Enabled = true;//控制全选按钮  有的不支持
                }


                // The factory gets the grid control itself; the query methods below write their
                // rows into it directly.
                ClsFactory factory = new ClsFactory(DBSwitch, UserName, PublicCls.storeType, storeUI1.dgv_Data, storeUI1.tscb_WareType.Text);
                storeUI1.toolStripStatusLabel.Text = "";
                storeUI1.toolStripProgressBar.Value = 0;
                // Only some operations return a data set into dsOrder; the rest fill the grid
                // only. An unlisted operation does nothing here and still leaves the grid editable
                // as set below.
                switch (storeUI1.tscb_OperateType.Text)
                {
                    case "获取库存同步":
                        factory.CreateClsGetDataInfo().GetStoreTrueInfo();
                        break;
                    case "商品信息同步":
                        factory.CreateClsGetDataInfo().GetProductInfo();
                        break;
                    case "读取发货同步":
                        dsOrder = factory.CreateClsGetDataInfo().GetSalesOrderInfo();
                        break;
                    case "获取发货订单":
                        factory.CreateClsGetDataInfo().GetSyncSalesOrderInfo();
                        break;
                    case "库存信息同步":
                        dsOrder = factory.CreateClsGetDataInfo().GetStorOrderInfo();
                        break;
                    case "订单取消":
                        dsOrder = factory.CreateClsGetDataInfo().GetCancelanorder();
                        break;
                    case "退货入库单":
                        dsOrder = factory.CreateClsGetDataInfo().GetReturnOfGoods();
                        break;
                    case "退货单同步":
                        dsOrder = factory.CreateClsGetDataInfo().GetReturnOfGoods();
                        break;
                    case "其他入库单":
                        dsOrder = factory.CreateClsGetDataInfo().GetInOperation();
                        break;
                    case "其他出库单":
                        dsOrder = factory.CreateClsGetDataInfo().GetOutOperation();
                        break;
                    case "入库取消":
                        factory.CreateClsGetDataInfo().GetStorCancelInfo();
                        break;
                    case "出入库单取消":
                        factory.CreateClsGetDataInfo().GetOutInStoreCancel();
                        break;
                    case "库存信息查询":
                        factory.CreateClsGetDataInfo().GetStoreInfo();
                        break;
                    default:
                        break;
                }
                // After the grid is filled, only the "选择" checkbox column stays editable. The
                // cell-click and select-all handlers depend on that column name.
                for (int i = 0; i < storeUI1.dgv_Data.Columns.Count; i++)
                {
                    if (storeUI1.dgv_Data.Columns[i].Name == "选择")
                    {
                        storeUI1.dgv_Data.Columns[i].ReadOnly = false;
                    }
                    else
                    {
                        storeUI1.dgv_Data.Columns[i].ReadOnly = true;
                    }
                }
            }
            catch (Exception exp)
            {
                // Rethrown to tsbt_select_Click, which does not catch it, so SetKey is skipped
                // when the query fails.
                throw new WareHouse.ClsErrorEx(exp, UserName, DBSwitch);
            }
        }

        /// <summary>
        /// An empty id binds the whole table to both store-type boxes. Any other id filters the
        /// operation lists to rows whose Objname equals that id. The display member and select-all
        /// caption are reset in both cases.
        /// </summary>
        public void GetWareHose(string wareHouseID, DataTable dt1)
        {
            //設置仓库下拉列表框
            if (wareHouseID.Equals(""))
            {
                storeUI1.tscb_StoreType.ComboBox.DataSource = dt1;
                storeUI1.cboWType.DataSource = dt1;
            }
            else
            {
                // The id is pasted into a row filter expression, so a quote inside it would change
                // the filter.
                storeUI1.tscb_OperateType.ComboBox.DataSource = PublicCls.GetNewDataTable(dt1, "Objname='" + wareHouseID
                + "'");
                storeUI1.cboOtype.DataSource = PublicCls.GetNewDataTable(dt1, "Objname='" + wareHouseID
                + "'");
            }
            storeUI1.tscb_StoreType.ComboBox.DisplayMember = "objjc";
            storeUI1.cboWType.DisplayMember = "objjc";
            storeUI1.tsb_WLSelectAll.Text = "全选";
        }

        /// <summary>
        /// A new store type resets the query flag and rebuilds the operation list from table 2 and
        /// the storeroom list from table 3, both matched on the store type's display text.
        /// </summary>
        void tscb_StoreType_SelectedIndexChanged(object sender, EventArgs e)
        {
            isSelect = 0;
            storeUI1.tsb_Exec.Enabled = true;
            DataTable dt = PublicCls.GetNewDataTable(ds.Tables[2], "objjc='" + storeUI1.tscb_StoreType.ComboBox.Text + "'");

            storeUI1.tscb_OperateType.ComboBox.DataSource = dt;
            storeUI1.tscb_OperateType.ComboBox.DisplayMember = "AC0072";

            // Each storeroom row for this store type adds its name-to-code pair to dicStoreCode
            // before the storeroom box is bound, so OperateType_Selected can look up the code for
            // whichever name is chosen.
            DataTable dt1 = PublicCls.GetNewDataTable(ds.Tables[3], "仓储='" + storeUI1.tscb_StoreType.ComboBox.Text + "'");
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                if (!dicStoreCode.ContainsKey(dt1.Rows[i]["库房"].ToString()))
                {
                    dicStoreCode.Add(dt1.Rows[i]["库房"].ToString(), dt1.Rows[i]["库房编码"].ToString());
                }
            }

            // A binding error here is swallowed, and the storeroom box keeps its earlier contents.
            try
            {
                storeUI1.tscb_WareType.ComboBox.DataSource = dt1;
                storeUI1.tscb_WareType.ComboBox.DisplayMember = "库房";
                storeUI1.toolStripStatusLabel.Text = "";
                storeUI1.toolStripProgressBar.Value = 0;
                storeUI1.tsb_WLSelectAll.Text = "全选";
            }
            catch
            {

            }
        }


        /// <summary>
        /// Sets the static operation and store type that other classes read, then shows or hides
        /// the shop box, query button and condition box for particular store types.
        /// </summary>
        private void tscb_OperateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            isSelect = 0;
            storeUI1.tsb_Exec.Enabled = true;
            storeUI1.tscb_WareType.Enabled = true;

            PublicCls.operType = storeUI1.tscb_OperateType.Text;
            PublicCls.storeType = storeUI1.tscb_StoreType.Text;

            // Only this pair needs a shop. tsb_Exec_Click copies the box text into
            // PublicCls.ShopId on every run, so for other operations it passes the hidden box's
            // text.
            if (storeUI1.tscb_StoreType.Text == "百世"&& storeUI1.tscb_OperateType.Text== "库存信息同步")
            {
                storeUI1.tsc_shop.ComboBox.Visible = true;
                storeUI1.tsc_shop.ComboBox.DataSource = ds.Tables[4];
                storeUI1.tsc_shop.ComboBox.DisplayMember = "objname";
                storeUI1.tsc_shop.ComboBox.ValueMember = "objname";
                storeUI1.tsc_shop.ComboBox.SelectedIndex = -1;   // Mono keeps the first shop selected behind the text, so picking it changed nothing
                storeUI1.tsc_shop.ComboBox.Text = "请选择店铺";
            }
            else
            {
                storeUI1.tsc_shop.ComboBox.Visible = false;
            }


            //选择针对特殊仓库1.伊藤忠2.标杆
            #region 部分特殊操作需求处理
            //伊藤忠  发货/退货/返厂  可以直接运行  不需要执行查询
            if (storeUI1.tscb_StoreType.Text == "伊藤忠" && (
                storeUI1.tscb_OperateType.Text == "发货回传" || storeUI1.tscb_OperateType.Text == "返厂回传" ||
                storeUI1.tscb_OperateType.Text == "退货回传" || storeUI1.tscb_OperateType.Text == "日在库实绩"))
            {
                // For these operations isSelect becomes 1 and the query button is hidden, so
                // tsb_Exec_Click runs straight away without a query.
                this.isSelect = 1;
                this.storeUI1.tsbt_select.Visible = false;
            }
            else
            {
                this.storeUI1.tsbt_select.Visible = true;
            }

            //选择出/入库时  要求查询  标杆
            if (storeUI1.tscb_StoreType.Text == "标杆物流")
            {
                // Query-style operations here take their input from tstb_Qcondition, which
                // BG_WMSWork_DoWork reads. The text set here acts as a prompt that the worker
                // compares against for some operations.
                switch (storeUI1.tscb_OperateType.Text)
                {
                    case "查询订单状态":
                        //手动运行  不需要查询
                        this.isSelect = 1;
                        storeUI1.tstb_Qcondition.Visible = true;
                        storeUI1.tsbt_select.Visible = false;
                        //显示提示信息
                        storeUI1.tstb_Qcondition.Text = "在此输入订单号";
                        break;
                    case "查询库存状态":
                        this.isSelect = 1;
                        storeUI1.tstb_Qcondition.Visible = true;
                        storeUI1.tsbt_select.Visible = false;
                        //显示提示信息
                        storeUI1.tstb_Qcondition.Text = "在此输入产品条码";
                        break;
                    case "查询入库明细":
                        this.isSelect = 1;
                        storeUI1.tsbt_select.Visible = false;
                        storeUI1.tstb_Qcondition.Visible = true;
                        storeUI1.tstb_Qcondition.Text = "请输入入库单号";
                        break;
                    case "查询出库明细":
                        this.isSelect = 1;
                        storeUI1.tsbt_select.Visible = false;
                        storeUI1.tstb_Qcondition.Visible = true;
                        storeUI1.tstb_Qcondition.Text = "请输入出库单号";
                        break;
                    case "查询出库汇总":
                        this.isSelect = 1;
                        storeUI1.tsbt_select.Visible = false;
                        storeUI1.tstb_Qcondition.Visible = false;
                        break;
                    default:
                        //输入框改为不可见
                        storeUI1.tstb_Qcondition.Visible = false;
                        storeUI1.tsbt_select.Visible = true;
                        break;
                }
            }
            #endregion
        }

        /// <summary>
        /// The query button marks the selections as queried before running the query, then reads
        /// the storeroom's keys. If OperateType_Selected throws, the flag is already 1.
        /// </summary>
        private void tsbt_select_Click(object sender, EventArgs e)
        {
            this.isSelect = 1;
            storeUI1.tsb_WLSelectAll.Text = "全选";
            // This must come before SetKey, because it sets PublicCls.storeName, which SetKey uses
            // to look up the storeroom's settings.
            this.OperateType_Selected();
            //存储基本信息
            SetKey();
        }



        /// <summary>
        /// 让想要执行同步操作的那个同步按钮进入操作的运行队列中，然后这样就可以在DoWork方法中对按钮进行操作了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_Exec_Click(object sender, EventArgs e)
        {
            // The run is refused only when no query has run and the query button is visible; with
            // the button hidden, isSelect is not needed.
            if (this.isSelect == 0 && storeUI1.tsbt_select.Visible == true)
            {
                MessageBox.Show("请点击查询按钮，确定要操作的内容！");
                return;
            }
            this.isSelect = 0;

            // Throttles this one store type and operation pair to one run per ten minutes across
            // all windows, through the static LastTime. For example, with 3.4 minutes elapsed, it
            // shows 11 - 3.4 = 7.6, formatted "f0" as 8.
            if(storeUI1.tscb_StoreType.Text=="发网"&& storeUI1.tscb_OperateType.Text== "读取发货同步")
            {
                TimeSpan diff = DateTime.Now - PublicCls.LastTime;
                if (diff.TotalMinutes<10)
                {
                    MessageBox.Show("亲，不要提交太勤。\n请"+(11-diff.TotalMinutes).ToString("f0")+ "分钟后再提交哦！","提示！");
                    return;
                }
                PublicCls.LastTime = DateTime.Now;
            }


            // Disabled until the worker re-enables it at the end of BG_WMSWork_DoWork;
            // RunWorkerCompleted does not touch it.
            storeUI1.tsb_Exec.Enabled = false;
            PublicCls.storeType = storeUI1.tscb_StoreType.Text;
            string operateType = storeUI1.tscb_OperateType.Text;//操作类型
            string store = storeUI1.tscb_WareType.Text;//保存仓库编码
            // Set on every run, even when the shop box is hidden, so the sync classes always see
            // the box's current text.
            PublicCls.ShopId = storeUI1.tsc_shop.Text;//百世店铺ID
            BackgroundWorker BG_UpWork = new BackgroundWorker();



            BG_UpWork.DoWork += new DoWorkEventHandler(BG_WMSWork_DoWork);
            BG_UpWork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BG_WMSWork_RunWorkerCompleted);
            // Store type, operation and storeroom text are taken on the UI thread and passed as
            // the worker argument, in that order, which BG_WMSWork_DoWork reads as s[0], s[1] and
            // s[2].
            string[] s = { PublicCls.storeType, operateType, store };
            BG_UpWork.RunWorkerAsync(s);
        }

        /// <summary>
        /// 设置标杆物流的key值，appKey
        /// </summary>
        private void SetKey()
        {
            // The local wuLiuDs and ds hide the fields of the same names; the form's warehouse
            // data set is not touched. The first row of table 1 fills the four keys, and with no
            // such row the previous keys stay.
            ClsPWL clsPWL = new ClsPWL();
            WuLiuDs wuLiuDs = new WuLiuDs();
            string errorLog = "";
            DataSet ds = wuLiuDs.GetData("", DBSwitch, UserName, "读取仓储信息",
                PublicCls.storeType, PublicCls.storeName, out errorLog);
            if (ds != null)
            {
                if (ds.Tables.Count > 1)
                {
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        string key = ds.Tables[1].Rows[0]["仓库编码"].ToString();//仓库编码
                        string ParentId = ds.Tables[1].Rows[0]["parentID"].ToString();//商家编码
                        string tempKey = ds.Tables[1].Rows[0]["appKey"].ToString();//tempKey
                        string customer = ds.Tables[1].Rows[0]["customer"].ToString();//标杆客户代码
                        PublicCls.publicModel.SetKey1 = key;
                        PublicCls.publicModel.SetKey2 = ParentId;
                        PublicCls.publicModel.SetKey3 = tempKey;
                        PublicCls.publicModel.SetKey4 = customer;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns; it only forces a collection.
        /// </summary>
        private void BG_WMSWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            GC.Collect();
        }

        /// <summary>
        /// Runs on the worker thread. It picks the BiaoGanLogic path for "标杆物流" and the
        /// factory-built InterFaceSync for every other store type, wires progress and grid
        /// callbacks, then calls the method for the operation. An operation not listed for its
        /// branch does nothing.
        /// </summary>
        private void BG_WMSWork_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // e.Argument is the string array from tsb_Exec_Click; storeType is set again from
                // it in case the UI changed the static while the job was starting.
                if (e == null) return;
                string[] s = e.Argument as string[];//将参数传递进来
                PublicCls.storeType = s[0];//s[0] // 仓储类型
                string operateType = s[1];

                #region 标杆逻辑
                // This branch reports through the shared PublicCls.PD events. The other branch
                // uses events on its own InterFaceSync instance, so only PD's handlers are removed
                // in finally.
                if (PublicCls.storeType == "标杆物流")
                {
                    BiaoGanLogic biaoGanLogic = new BiaoGanLogic(DBSwitch, UserName, PublicCls.storeType, storeUI1.dgv_Data, storeUI1.dgvlogs, s[2]);
                    PublicCls.PD.onDownloadInfo += new PubDelegate.dDownloadInfo(iSync_onDownloadInfo);//这个时候的onDOwnloadInfo是一个事件，当事件触发的时候会调用iSync_onDownloadInfo方法
                    PublicCls.PD.onDownLoadProgress += new PubDelegate.dDownloadProgress(iSync_onDownLoadProgress);
                    PublicCls.PD.onDownloadMsg += new PubDelegate.dDownloadMsg(iSync_onDownloadMsg);
                    biaoGanLogic.setGridViewDsCallbackS += new PubDelegate.dSetGridViewDsCallbackS(iSync_setGridViewDsCallbackS);
                    DialogResult dgr = DialogResult.None;

                    switch (operateType)
                    {
                        case "商品信息同步":
                            biaoGanLogic.SyncProductInfo();
                            break;
                        case "读取发货同步":
                            biaoGanLogic.SyncSalesOrderInfo(dsOrder);
                            break;
                        case "库存信息同步":
                            biaoGanLogic.SyncCha_InStore(dsOrder);
                            break;
                        case "订单取消":
                            biaoGanLogic.CancelOrder();
                            break;
                        case "查询订单状态":
                            biaoGanLogic.Cha_OrderQuery(storeUI1.tstb_Qcondition.Text.Trim());
                            break;
                        case "查询库存状态":
                            biaoGanLogic.Cha_StoreQuery(storeUI1.tstb_Qcondition.Text.Trim());
                            break;
                        case "查询出库汇总":
                            // Yes queries today's data and No the previous day's; Cancel or
                            // closing the box skips the query.
                            dgr = MessageBox.Show("是否查询当天的数据，点击‘是’查询当天数据，点击‘否’查询前一天数据，点击取消则取消本次查询", "提示", MessageBoxButtons.YesNoCancel);
                            if (dgr==DialogResult.Yes)
                            {
                                biaoGanLogic.Cha_OutStoreGather(true);
                            }
                            else if (dgr == DialogResult.No)
                            {
                                biaoGanLogic.Cha_OutStoreGather(false);
                            }
                            break;
                        case "查询入库明细":

                            // An empty box or the untouched prompt falls back to the date
                            // question; any other text is used as the document number.
                            if (storeUI1.tstb_Qcondition.Text.Length>0 && storeUI1.tstb_Qcondition.Text!= "请输入入库单号")
                            {
                                biaoGanLogic.Cha_InStoreDetailByID(storeUI1.tstb_Qcondition.Text);
                            }
                            else
                            {
                                dgr = MessageBox.Show("是否查询当天的数据，点击‘是’查询当天数据，点击‘否’查询前一天数据，点击取消则取消本次查询", "提示", MessageBoxButtons.YesNoCancel);
                                if (dgr == DialogResult.Yes)
                                {
                                    biaoGanLogic.Cha_InStoreDetail(true);
                                }
                                else if (dgr == DialogResult.No)
                                {
                                    biaoGanLogic.Cha_InStoreDetail(false);
                                }
                            }
                            
                            break;
                        case "查询出库明细":                            

                            if (storeUI1.tstb_Qcondition.Text.Length>0&& storeUI1.tstb_Qcondition.Text != "请输入出库单号")
                            {
                                biaoGanLogic.Cha_OutStoreDetailByID(storeUI1.tstb_Qcondition.Text);
                            }
                            else
                            {
                                dgr = MessageBox.Show("是否查询当天的数据，点击‘是’查询当天数据，点击‘否’查询前一天数据，点击取消则取消本次查询", "提示", MessageBoxButtons.YesNoCancel);
                                if (dgr == DialogResult.Yes)
                                {
                                    biaoGanLogic.Cha_OutStoreDetail(true);
                                }
                                else if (dgr == DialogResult.No)
                                {
                                    biaoGanLogic.Cha_OutStoreDetail(false);
                                }
                            }
                            
                            break;
                    }
                }
                #endregion
                #region 其他仓库逻辑
                else
                {
                    // The factory turns the store type into the InterFaceSync implementation, and
                    // its callbacks reach this form through the four handlers below.
                    ClsFactory factory = new ClsFactory(DBSwitch, UserName, PublicCls.storeType, storeUI1.dgv_Data, s[2]);
                    InterFaceSync wmsSync_BD = factory.CreateInterFaceSync(PublicCls.storeType);//获取BD仓储实例
                    wmsSync_BD.onDownloadInfo += new PubDelegate.dDownloadInfo(iSync_onDownloadInfo);//这个时候的onDOwnloadInfo是一个事件，当事件触发的时候会调用iSync_onDownloadInfo方法
                    wmsSync_BD.onDownLoadProgress += new PubDelegate.dDownloadProgress(iSync_onDownLoadProgress);
                    wmsSync_BD.onDownloadMsg += new PubDelegate.dDownloadMsg(iSync_onDownloadMsg);
                    wmsSync_BD.setGridViewDsCallbackS += new PubDelegate.dSetGridViewDsCallbackS(iSync_setGridViewDsCallbackS);
                    // dsOrder is whatever the last query stored. Operations that take it get the
                    // query's result only if the query step for that operation assigned it.
                    switch (operateType)
                    {
                        case "获取库存同步":
                            wmsSync_BD.SynGetStorInfo();
                            break;
                        case "商品信息同步":
                            wmsSync_BD.SyncProductInfo();
                            break;
                        case "读取发货同步":
                            wmsSync_BD.SyncSalesOrderInfo(dsOrder);
                            break;
                        case "库存信息同步":
                            wmsSync_BD.SyncStorInfo(dsOrder);
                            break;
                        case "获取发货订单":
                            wmsSync_BD.SyncGetSalesOrderInfo();
                            break;
                        case "入库取消":
                            wmsSync_BD.SyncCancelStock();
                            break;
                        case "退货入库单":
                            wmsSync_BD.SynOrderBack(dsOrder);
                            break;
                        case "退货单同步":
                            wmsSync_BD.SynOrderBack(dsOrder);
                            break;
                        case "其他入库单":
                            wmsSync_BD.SyncStorInfo(dsOrder);
                            break;
                        case "其他出库单":
                            wmsSync_BD.SynOutOrder(dsOrder);
                            break;
                        case "发货回传":
                            wmsSync_BD.SynOrderUpdate();
                            break;
                        case "返厂回传":
                            wmsSync_BD.OutStoreReturn();
                            break;
                        case "退货回传":
                            wmsSync_BD.InStoreReturn();
                            break;
                        case "日在库实绩":
                            wmsSync_BD.StoreInfo();
                            break;
                        case "库存信息查询":
                            wmsSync_BD.GetStoreInfo();
                            break;
                        case "订单取消":
                            wmsSync_BD.CancelOrder();
                            break;
                        case "出入库单取消":
                            wmsSync_BD.CancelOutInStore();
                            break;
                    }
                }
                #endregion
            }
            catch (Exception exp)
            {
                // Runs on the worker thread, so it marshals to the UI itself.
                ExceptionProgress();
                // The error object is only constructed, not thrown, so the worker ends normally
                // and RunWorkerCompleted still runs.
                new WareHouse.ClsErrorEx(exp, UserName, DBSwitch);
            }
            finally
            {
                // PublicCls.PD is shared by every WMS window: the handlers come off again once the job is done, even when
                // it failed, so a later run (or a window opened later) does not call back into this one twice.
                PublicCls.PD.onDownloadInfo -= new PubDelegate.dDownloadInfo(iSync_onDownloadInfo);
                PublicCls.PD.onDownLoadProgress -= new PubDelegate.dDownloadProgress(iSync_onDownLoadProgress);
                PublicCls.PD.onDownloadMsg -= new PubDelegate.dDownloadMsg(iSync_onDownloadMsg);
            }

            // Reached after both success and a caught error, so the run button comes back either
            // way.
            storeUI1.tsb_Exec.Enabled = true;
        }

        /// <summary>
        /// Each call re-enters itself through Invoke when raised from the worker. The message is
        /// put in front of the existing log text, so the newest entry is on top.
        /// </summary>
        private void iSync_onDownloadMsg(string str)
        {
            if (this.InvokeRequired)
            {
                PubDelegate.dDownloadMsg dlg = new PubDelegate.dDownloadMsg(iSync_onDownloadMsg);
                this.Invoke(dlg, new object[] { str });
            }
            else
            {
                try
                {
                    storeUI1.Autouplogs_txt.Text = str + storeUI1.Autouplogs_txt.Text;
                    storeUI1.Autouplogs_txt.ReadOnly = true;
                }
                catch
                {

                }
            }
        }

        private void iSync_setGridViewDsCallbackS(DataTable dt)
        {
            // A null table leaves the grid showing its previous data.
            if (dt == null)
            {
                return;
            }
            // Checks the grid's thread but invokes on the form; both belong to the UI thread, so
            // the re-entered call takes the else branch.
            if (storeUI1.dgv_Data.InvokeRequired)
            {
                PubDelegate.dSetGridViewDsCallbackS dlg = new PubDelegate.dSetGridViewDsCallbackS(iSync_setGridViewDsCallbackS);
                this.Invoke(dlg, new object[] { dt });
            }
            else
            {
                try
                {
                    storeUI1.dgv_Data.DataSource = dt;
                }
                catch
                {
                    storeUI1.dgv_Data.Refresh();
                }
            }
        }

        /// <summary>
        /// Both values are cast to int. If current is above total, setting Value throws and the
        /// catch leaves the bar with the new maximum and its old value.
        /// </summary>
        private void iSync_onDownLoadProgress(long total, long current)
        { 
            if (this.InvokeRequired)
            {
                PubDelegate.dDownloadProgress dlg = new PubDelegate.dDownloadProgress(iSync_onDownLoadProgress);
                this.Invoke(dlg, new object[] { total, current });
            }
            else
            {
                try
                {
                    storeUI1.toolStripProgressBar.Maximum = (int)total;
                    storeUI1.toolStripProgressBar.Value = (int)current;
                }
                catch
                { }
            }
        }

        private delegate void ExceptionDelegate();
        /// <summary>
        /// 异常进度条
        /// </summary>
        private void ExceptionProgress()
        {
            // Maximum 1 and Value 1 give a full bar, and the status text points to the error log.
            this.Invoke(new EventHandler(delegate
            {
                this.storeUI1.toolStripProgressBar.Maximum = 1;
                this.storeUI1.toolStripProgressBar.Value = 1;
                this.storeUI1.toolStripStatusLabel.Text = "发生异常错误，详情请查看错误日志";
            }));
        }

        /// <summary>
        /// Marshals to the UI thread like the other callbacks, and refreshes the form so the status
        /// text repaints while the worker keeps going.
        /// </summary>
        private void iSync_onDownloadInfo(string str)
        {
            if (this.InvokeRequired)
            {
                PubDelegate.dDownloadInfo dlg = new PubDelegate.dDownloadInfo(iSync_onDownloadInfo);
                this.Invoke(dlg, new object[] { str });
            }
            else
            {
                try
                {
                    storeUI1.toolStripStatusLabel.Text = str;
                    this.Refresh();
                }
                catch
                { }
            }
        }


        private void dgv_Data_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (storeUI1.dgv_Data.Rows.Count < 1) return;
            if (!storeUI1.dgv_Data.Columns.Contains("选择")) return;

            // Only clicks on the first column of a data row toggle the value; the header row is
            // index -1. The column is named "选择" and assumed to be the first column.
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                // The cell is treated as text: null, empty or any case of "false" becomes "True",
                // and anything else, such as "True", becomes "False".
                if (storeUI1.dgv_Data["选择", e.RowIndex].Value == null || storeUI1.dgv_Data["选择", e.RowIndex].Value.ToString() == "" ||
                    storeUI1.dgv_Data["选择", e.RowIndex].Value.ToString().ToLower() == "false")
                {
                    storeUI1.dgv_Data["选择", e.RowIndex].Value = "True";
                }
                else
                {
                    storeUI1.dgv_Data["选择", e.RowIndex].Value = "False";
                }
            }
        }

        private void tsb_WLSelectAll_Click(object sender, EventArgs e)
        {
            if (!storeUI1.dgv_Data.Columns.Contains("选择")) return;

            // The button caption keeps the state: "全选" sets every row to "True" and switches the
            // caption to "取消", and the next click clears every row and switches it back.
            if (storeUI1.tsb_WLSelectAll.Text == "全选")
            {
                for (int i = 0; i < storeUI1.dgv_Data.RowCount; i++)
                {
                    storeUI1.dgv_Data["选择", i].Value = "True";
                }
                storeUI1.tsb_WLSelectAll.Text = "取消";
            }
            else
            {
                for (int i = 0; i < storeUI1.dgv_Data.RowCount; i++)
                {
                    storeUI1.dgv_Data["选择", i].Value = "False";
                }
                storeUI1.tsb_WLSelectAll.Text = "全选";
            }
        }

    }
}
