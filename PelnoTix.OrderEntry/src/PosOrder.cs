/*
 * Runs a point-of-sale order entry form. The constructor prepares the local order database, works
 * out the operator and distributor identity, fills the warehouse, shop and logistics pickers,
 * loads the latest stored order into modelt0404 and hands it to the cart control. The handlers
 * then edit that single modelt0404, whose T0408 collection holds the cart lines, and refresh or
 * reload the cart control after each change. Products are added by barcode, from Enter in the
 * keyword box or the search button: suits and single products are told apart, one line is built
 * from the first result row plus stock and cost figures, and a miss falls back to the product
 * search dialog. Choosing a customer or a salesperson rewrites customer or distributor fields and
 * reruns grade pricing, and checkout copies the shop and warehouse into the order before opening
 * the payment dialog, which reports back through two callbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelnoTix.Helper;
using TALVENO.MODEL;
using TALVENO.Helper;
using PelnoTix.Localhost.BLL;
using TALVENO.Server.BLL;
using System.Threading;
using TALVENO.Localhost.DAL;
using System.Data.SQLite;
using System.Data.SqlClient;
using wfp.classlibrary;
using wfp.Server;

namespace PelnoTix
{
    public partial class PosOrder : Form
    {

        /// <summary>
        /// The order being entered. It is created in the constructor from the latest stored order
        /// and given to posShoppingCar1 by InitializeLoad. Most handlers write into it: customer
        /// fields, warehouse AC0016, shop AD0527, salesperson TC0359, distributor level AD0502 and
        /// the cart lines in T0408.
        /// </summary>
        TALVENO.MODEL.WFPUSER_T0404Model modelt0404;
        public InvokeShortCutKey MyInvokeShortCutKey = null;
        /// <summary>
        /// One lookup object serves both barcode paths. Each query is judged by reading its Err
        /// property right after the call, so that check must follow its own call with no other
        /// query run on this object in between.
        /// </summary>
        WFPUSER_T0304LocalhostBLL tT0301_304 = new WFPUSER_T0304LocalhostBLL();
        /// <summary>
        /// Decides whether a line with zero, negative or empty stock may still be added. It is
        /// static, so one value serves every PosOrder in the process, and FkucunChuKu only ever
        /// sets it to true, so once it is on it stays on.
        /// </summary>
        private static bool bFukucun = false;
        /// <summary>
        /// 操作员当前操作的用户名
        /// </summary>
        public string loginuser = ZendazoPublic.loginuser;

        /// <summary>
        /// Reused table behind the customer keyword lookup. Txt_shrgjz_EditDataLookup empties and
        /// refills its rows on each lookup and builds its columns only on the first fill, so the
        /// lookup keeps one table instance with one column set.
        /// </summary>
        DataTable model113 = new DataTable("113");

        /// <summary>
        /// The steps run in a fixed order: local database first, then identity, then the pickers
        /// that query with loginuser, then the order model, and the negative-stock permission last.
        /// If the first database step reports failure, the form closes and disposes itself and the
        /// constructor returns before any of the rest runs.
        /// </summary>
        public PosOrder()
        {
            InitializeComponent();

            // With false, the size of an existing local order file is recorded in
            // Config.OldDataSize before the loading dialog runs.
            if (!InitializeServerDb(false))
            {
                Close();
                Dispose();
                return;
            }

            #region 分销商订单录入，融标登录

            // When the distributor lookup returns more than one entry and the first is non-empty,
            // loginuser switches to that first entry. From here on loginuser and
            // ZendazoPublic.loginuser can differ. Warehouse, shop, logistics and customer queries
            // use loginuser. The default panel, the latest order and TC0011 use
            // ZendazoPublic.loginuser.
            string[] customer = CommHelper.SelectDistributor(loginuser);
            // A one-entry result, or an empty first entry, leaves loginuser as the logged-in user.
            if (customer.Length > 1 && !string.IsNullOrEmpty(customer[0]))
            {
                loginuser = customer[0];
            }

            #endregion

            // _posModel only carries the default warehouse number AC0016 from InitrialModel into
            // modelt0404 further down; _helper passes the shop and logistics tables through
            // DataCode before they are bound.
            TALVENO.MODEL.WFPUSER_T0401Model _posModel = new TALVENO.MODEL.WFPUSER_T0401Model();
            TALVENO.Helper.ZendazoPublic _helper = new TALVENO.Helper.ZendazoPublic();

            try
            {

                // InitrialModel swallows its own exceptions, so a failed panel query leaves AC0016
                // and AC0017 of _posModel at their defaults instead of reaching this catch.
                InitrialModel(_posModel);
            }
            catch (Exception ex)
            {
                MessageBox.Show("初始化下单库房失败，" + ex.Message, "提示");
            }


            // The operator label shows the configured short user name;
            // Txt_shrgjz_EditValueChanging later copies this label text into six order fields.
            lblLoginUser.Text = wfp.classlibrary.WFPConfig.UserJc;
            lblTime.Text = System.DateTime.Now.ToString();

            try
            {
                TALVENO.Localhost.BLL.WFPUSER_T0401LocalhostBLL tT0401 = new TALVENO.Localhost.BLL.WFPUSER_T0401LocalhostBLL();

                // The warehouses offered are those of loginuser, which may already be the
                // distributor chosen above.
                DataTable db = tT0401.SelectOperatorWarehouseInfo(loginuser);



                Ddl_kxc.DataSource = db;

                // The number columns are put in hidenColumns and the name column is the display
                // member; handlers later read 仓库编号 from Ddl_kxc.SelectRow to fill AC0016.
                Ddl_kxc.hidenColumns.Add("仓库编号");
                Ddl_kxc.hidenColumns.Add("仓库省市编号");
                Ddl_kxc.DisplayMember = "仓库名称";


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }

            PelnoTix.Localhost.BLL.WFPUSER_T0401LocalhostBLL BLL_T0401 = new PelnoTix.Localhost.BLL.WFPUSER_T0401LocalhostBLL();

            try
            {
                // The shop list shows objjc and uses Objname as its value. SelectedIndex -1 leaves
                // no shop chosen, so btnGetPay_Click refuses checkout until the operator picks
                // one.
                Txt_shrssdp.Items.Insert(0, "");
                Txt_shrssdp.DataSource = _helper.DataCode(BLL_T0401.SelectShopInfo(loginuser));
                Txt_shrssdp.DisplayMember = "objjc";
                Txt_shrssdp.ValueMember = "Objname";
                Txt_shrssdp.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            Txt_shrpswl.Items.Insert(0, "");
            // Contains is case-sensitive here, unlike the lowered salesperson checks elsewhere.
            // Logins containing "zendazo_c" or "ecj_c" get the distributor logistics list.
            if (!(WFPConfig.Login_Usr.Contains("zendazo_c") || WFPConfig.Login_Usr.Contains("ecj_c")))
                Txt_shrpswl.DataSource = _helper.DataCode(BLL_T0401.SelectLogisticsList(loginuser));
            else
                Txt_shrpswl.DataSource = _helper.DataCode(BLL_T0401.SelectDistributorsLogisticsList(loginuser));
            // Same binding as the shop list, and nothing is selected at start.
            Txt_shrpswl.DisplayMember = "objjc";
            Txt_shrpswl.ValueMember = "Objname";
            Txt_shrpswl.SelectedIndex = -1;

            PelnoTix.Localhost.BLL.WFPUSER_T0404LocalhostBLL t0404BLL = new WFPUSER_T0404LocalhostBLL();

            try
            {

                // The starting model is the latest stored order of the real login user. It is then
                // retargeted: delivery unit to loginuser, entry clerk to the real login user,
                // warehouse to the panel default.
                modelt0404 = t0404BLL.GetLatestT0404(ZendazoPublic.loginuser);

                modelt0404.EC0139 = loginuser; //客户配送单位
                modelt0404.TC0011 = ZendazoPublic.loginuser; //订单录入员
                modelt0404.AC0016 = _posModel.AC0016;


                // From here on the cart control is built from this model.
                posShoppingCar1.InitializeLoad(modelt0404);

                AllWaitingSynchronizationDataServerBLL serverBll = new AllWaitingSynchronizationDataServerBLL();
                DataSet dataSource = new DataSet();
                // The WT_USR_T0904_109 result decides whether the customer keyword lookup can be
                // used. Only when no error is reported, the set has two or three tables and the
                // second table has rows does the first row's objjc count: "1" enables Txt_shrgjz,
                // any other value disables it. Any other outcome leaves Enabled unchanged.
                dataSource = serverBll.GetDataSourceByObjname("WT_USR_T0904_109", new DataSet());
                if (string.IsNullOrEmpty(serverBll.Err))
                {
                    if (dataSource != null)
                        if (dataSource.Tables.Count == 2 || dataSource.Tables.Count == 3)
                        {
                            if (dataSource.Tables.Count > 1)
                                if (dataSource.Tables[1].Rows.Count > 0)
                                {
                                    // The test compares text, so a value such as " 1" or "01"
                                    // disables the lookup.
                                    if (dataSource.Tables[1].Rows[0]["objjc"].ToString() == "1")
                                        Txt_shrgjz.Enabled = true;
                                    else
                                        Txt_shrgjz.Enabled = false;
                                }
                        }
                }

            }
            catch (Exception ex)
            {
                // Any failure above, whether in the model load, the cart load or the flag query,
                // forces a full reload with isload true and then repeats the model setup. This
                // second attempt has no catch, so an exception here leaves the constructor.
                MessageBox.Show(ex.Message + "。尝试重新加载数据后再进入软件，请勿中断。", "数据异常");
                if (!InitializeServerDb(true))
                {

                    Close();
                    Dispose();
                    return;
                }
                // Same model setup as in the try block, now run on the reloaded data.
                modelt0404 = t0404BLL.GetLatestT0404(ZendazoPublic.loginuser);
                modelt0404.EC0139 = loginuser; //客户配送单位
                modelt0404.TC0011 = ZendazoPublic.loginuser; //订单录入员
                modelt0404.AC0016 = _posModel.AC0016;
                posShoppingCar1.InitializeLoad(modelt0404);
            }
            // Reads the negative-stock permission into the static bFukucun used by both barcode
            // paths.
            FkucunChuKu();
        }

        /// <summary>
        /// 后台更新数据
        /// </summary>
        public void UpdateData()
        {
            // The loop never returns, so a caller must run it on a thread of its own. On each pass
            // it measures the time since Config.LastUpdatedTime. When auto update is on and the
            // Minutes part of that span reaches Config.AutoUpdateNum, it runs a realtime update,
            // shows any error text, calls RecordIsUpdated and then pauses for one minute.
            while (true)
            {

                TimeSpan ts1 = DateTime.Now.Subtract(Config.LastUpdatedTime);

                int minute = ts1.Minutes;

                if (Config.isAutoUpdate && minute >= Config.AutoUpdateNum)
                {
                    TALVENO.Server.BLL.UpdatedinRealtime u = new TALVENO.Server.BLL.UpdatedinRealtime();
                    string error = "";
                    // Update hands problems back through the ref string; a non-empty value is
                    // shown in a message box.
                    u.Update(ref error);
                    if (error != "")
                    {
                        MessageBox.Show(error, "后台自动更新错误");
                    }
                    RecordIsUpdated();
                    Thread.Sleep(1000 * 60);

                }

            }

        }

        /// <summary>
        /// 记录本地是否是更新的
        /// </summary>
        public void RecordIsUpdated()
        {

        }

        /// <summary>
        /// 初始化数据库
        /// </summary>
        /// <param name="isload">true 覆盖重新下载 false 判断文件大小来确定是否下载</param>
        public bool InitializeServerDb(bool isload)
        {
            // The method returns boo, which is set true here and not reassigned below.
            bool boo = true;

            long oldDataSize = 0;

            // Relative path, so it is resolved against the process working directory.
            string sqliteDbPath = "../UserData/Order/";

            #region ===========订单数据的保存路径没有提供时设置成默认存储位置

            string serverWebUrl = WFPConfig.WebServiceUrl;
            string dbName = serverWebUrl.Split('.')[0].Replace("http://", "") + "_" + WFPConfig.getDBname().Replace(".", "_") + "order.db";


            #endregion

            // Only a normal start (isload false) with an existing file records its size in
            // Config.OldDataSize. A forced reload or a missing file leaves the earlier value
            // there.
            if (!isload)
                if (System.IO.File.Exists(sqliteDbPath + dbName))
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(sqliteDbPath + dbName);
                    oldDataSize = fileInfo.Length;
                    Config.OldDataSize = oldDataSize;
                }

            // The loading form runs modally, so the caller waits until it closes.
            PelnoTix.View.OrderEntryLodingAidForm a = new PelnoTix.View.OrderEntryLodingAidForm();
            a.ShowDialog();

            return boo;
        }

        /// <summary>
        /// Fills the default warehouse number AC0016 and the warehouse name AC0017 from the panel
        /// info of the real login user. Only a result of exactly one row is used; zero or several
        /// rows leave both fields as they were, and every exception is swallowed.
        /// </summary>
        public void InitrialModel(TALVENO.MODEL.WFPUSER_T0401Model _posModel)
        {

            DataTable db = new DataTable();

            try
            {
                PelnoTix.Localhost.BLL.WFPUSER_T0401LocalhostBLL BLL_T0401 = new PelnoTix.Localhost.BLL.WFPUSER_T0401LocalhostBLL();

                db = BLL_T0401.GetZendazo_PanelInfoByLoginUser(ZendazoPublic.loginuser);

                if (db != null)
                {
                    if (db.Rows.Count == 1)
                    {
                        _posModel.AC0016 = db.Rows[0]["仓库编号"].ToString();
                        _posModel.AC0017 = db.Rows[0]["下单库房"].ToString();
                    }
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Enter-key handler that first tries the keyword as a customer ID. Exactly one matching
        /// customer fills the customer labels, the grade TC0348 and the customer code EC0151, then
        /// empties the box. Any other result, or an empty box, drops the last cart line, copies the
        /// current warehouse into the order, opens the product search dialog with the keyword and
        /// then reloads the cart from the order.
        /// </summary>
        private void txtKeyWord_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (txtKeyWord.Text != null && txtKeyWord.Text.Length > 0)
                {
                    DataTable dt = new DataTable();
                    WFPUSER_C1103LocalhostBLL bll = new WFPUSER_C1103LocalhostBLL();
                    // The keyword is trimmed before the customer lookup, so surrounding spaces do
                    // not block a match.
                    dt = bll.SelectCustomerInfoByCustmoerID(txtKeyWord.Text.Trim());

                    if (dt.Rows.Count == 1)
                    {
                        lblEC0151.Text = dt.Rows[0]["客户编码"].ToString();
                        lblEC0150.Text = dt.Rows[0]["客户名称"].ToString();
                        lblObjjc.Text = dt.Rows[0]["客户等级"].ToString();
                        lblAM0001.Text = dt.Rows[0]["积分"].ToString();
                        lblAM0002.Text = dt.Rows[0]["预付款余额"].ToString();

                        modelt0404.TC0348 = dt.Rows[0]["客户等级编号"].ToString();
                        modelt0404.EC0151 = dt.Rows[0]["客户编码"].ToString();
                        txtKeyWord.Text = "";
                    }
                    else
                    {
                        // ClearSumRow removes the last T0408 line before the dialog works on the
                        // same model.
                        ClearSumRow();
                        if (Ddl_kxc.SelectRow["仓库编号"] != null)
                        {
                            modelt0404.AC0016 = Ddl_kxc.SelectRow["仓库编号"].ToString();//下单库房
                        }
                        // After the modal dialog closes, InitializeLoad reloads the cart from
                        // modelt0404.
                        PelnoTix.View.OrderEntrySearchProductAidForm fsp = new PelnoTix.View.OrderEntrySearchProductAidForm(modelt0404, txtKeyWord.Text.Trim());
                        fsp.ShowDialog();
                        //带回来的选中的那条记录，并加入到购物车里面
                        posShoppingCar1.InitializeLoad(modelt0404);
                    }

                }
                else
                {
                    ClearSumRow();
                    if (Ddl_kxc.SelectRow["仓库编号"] != null)
                    {
                        modelt0404.AC0016 = Ddl_kxc.SelectRow["仓库编号"].ToString();//下单库房
                    }
                    PelnoTix.View.OrderEntrySearchProductAidForm fsp = new PelnoTix.View.OrderEntrySearchProductAidForm(modelt0404, txtKeyWord.Text.Trim());
                    fsp.ShowDialog();
                    //带回来的选中的那条记录，并加入到购物车里面
                    posShoppingCar1.InitializeLoad(modelt0404);
                }
            }
        }

        /// <summary>
        /// Checkout needs a selected shop with a non-blank value and at least one line in T0408.
        /// The shop and warehouse are copied into modelt0404 just before ZendazoPayCash is built,
        /// so the dialog gets the current choices.
        /// </summary>
        private void btnGetPay_Click(object sender, EventArgs e)
        {
            if (Txt_shrssdp.SelectedValue == null || Txt_shrssdp.SelectedValue.ToString().Trim() == "")
            {

                MessageBox.Show("请选择店铺信息！");
            }
            else
                if (modelt0404.T0408.Count > 0)
                {
                    // SelectedValue is already known to be non-null and non-blank here, so AD0527
                    // always gets the chosen shop.
                    if (Txt_shrssdp.SelectedValue != null)
                    {
                        modelt0404.AD0527 = Txt_shrssdp.SelectedValue.ToString();
                    }
                    if (Ddl_kxc.SelectRow["仓库编号"] != null)
                    {
                        modelt0404.AC0016 = Ddl_kxc.SelectRow["仓库编号"].ToString();//下单库
                    }
                    
                    // The dialog gets two callbacks: BindErrData marks cart lines listed in an
                    // error table it passes back, and SetLastOrderId shows the new order number in
                    // txtLastOrder.
                    ZendazoPayCash payCash = new ZendazoPayCash(modelt0404);
                    payCash.myDelegateErrData = BindErrData;
                    payCash.SetMyLastOrder += new ZendazoPayCash.SetLastOrder(SetLastOrderId);
                    payCash.ShowDialog();
                    // The refresh runs after the modal dialog closes, so flags set by BindErrData
                    // show in the cart.
                    posShoppingCar1.RefreshShoppingCar();
                }
                else
                {
                    MessageBox.Show("购物车为空，不允许收款。");
                }
        }

        private void SetLastOrderId(string _orderID)
        {
            txtLastOrder.Text = _orderID;
        }

        /// <summary>
        /// Marks every T0408 line whose TC0013 equals the TC0013 of any row in _dt by setting
        /// IsDataErr to "1". Several lines with the same TC0013 are all marked, lines not listed
        /// keep their flag, and an empty table changes nothing. Each row scans the whole cart.
        /// </summary>
        private void BindErrData(DataTable _dt)
        {
            if (_dt.Rows.Count > 0)
            {
                for (int i = 0; i < _dt.Rows.Count; i++)
                {

                    string id = _dt.Rows[i]["TC0013"].ToString();

                    foreach (PelnoTix.MODEL.WFPUSER_T0408Model t0408 in modelt0404.T0408)
                    {
                        if (t0408.TC0013 == id)
                        {
                            t0408.IsDataErr = "1";
                        }
                    }
                }
            }

        }
        /// <summary>
        /// 窗体显示事件
        /// </summary>
        private void PosOrder_Shown(object sender, EventArgs e)
        {
            // Focus goes to the product keyword box when the form shows, so the first keystrokes
            // land there.
            txtKeyWord.Focus();
        }

        /// <summary>
        /// Search button. An empty box opens the product search. A suit barcode is looked up with
        /// SelectSuitInfo and takes stock and cost from GetTZProductInfo; any other keyword uses
        /// SelectProductInfo and GetProductInfo. The first result row becomes one T0408 line with
        /// quantity 1. When the single-product query returns no rows, the search dialog opens
        /// instead. Unlike the Enter handler, this one leaves the keyword in the box.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // f marks that the product search dialog should open at the end.
            bool f = false;
            string barcode = txtKeyWord.Text.Trim();
            if (string.IsNullOrEmpty(barcode))
            {
                f = true;
            }
            else
            {
                // IsGoodsSuit decides which query and which stock source are used for this
                // keyword.
                bool isSuit = tT0301_304.IsGoodsSuit(barcode);

                if (isSuit)
                {
                    string ku = "";
                    // With no warehouse number selected, ku stays empty and the query runs with
                    // that.
                    if (Ddl_kxc.SelectRow["仓库编号"] != null)
                    {
                        ku = Ddl_kxc.SelectRow["仓库编号"].ToString();
                    }
                    DataTable dt = tT0301_304.SelectSuitInfo(barcode, ku, loginuser);

                    if (string.IsNullOrEmpty(tT0301_304.Err))
                    {

                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                try
                                {

                                    PelnoTix.MODEL.WFPUSER_T0408Model model = new PelnoTix.MODEL.WFPUSER_T0408Model();

                                    model.AC0018 = modelt0404.AC0018;//系统单号
                                    model.TC0013 = dt.Rows[0]["产品明细编号"].ToString();//数据主键
                                    model.AC0016 = modelt0404.AC0016;//库房编号
                                    model.TD0502 = dt.Rows[0]["品牌"].ToString();//商品品牌
                                    model.EC0155 = dt.Rows[0]["产品名称"].ToString();//货品名称
                                    model.EC0123 = dt.Rows[0]["规格"].ToString();//规格
                                    model.AC2037 = dt.Rows[0]["条形码"].ToString();//条形码
                                    model.TB0017 = false;//表示商品是否为赠品false表示不是
                                    model.AI0033 = 0;//赠品数量
                                    model.EI0734 = 1;//订单数量和发货雾量
                                    model.AI0013 = 1;//订货数量
                                    model.EC0128 = dt.Rows[0]["产品状态"].ToString();//产品状态
                                    model.EQ0147 = System.DateTime.Now;
                                    model.TC0027 = modelt0404.AD0527;//订货店铺编号
                                    // AI0520 is 1 on the suit path and 0 on the single-product
                                    // path; the two paths otherwise fill the same fields from the
                                    // row.
                                    model.AI0520 = 1;//套装的个数
                                    model.AM0024 = Convert.ToDecimal(dt.Rows[0]["等级价格"]);//单价
                                    model.AM0100 = 0;//成本金额总价
                                    model.TM0030 = Convert.ToDecimal(dt.Rows[0]["等级价格"]);//折后金额
                                    model.TM0037 = 0;//折后单元
                                    model.AD0001 = Convert.ToDecimal(dt.Rows[0]["重量"]);//重量
                                    model.AC0534 = dt.Rows[0]["产品图片"].ToString();//产品图片
                                    // Only the exact text 是 marks the line as packaged; any other
                                    // text gives false.
                                    model.AB0002 = dt.Rows[0]["是否包装"].ToString() == "是" ? true : false;//是否包装
                                    model.AM0008 = Convert.ToDecimal(dt.Rows[0]["包装费"]);//包装费
                                    model.AM0009 = Convert.ToDecimal(dt.Rows[0]["毛重比例"]);//毛重比例

                                    // Stock and cost come from a second lookup by barcode.
                                    // GetProductKeyValue always supplies both keys, defaulting to
                                    // "0", so these indexers find their keys.
                                    Dictionary<string, string> mydic = GetTZProductInfo(model.AC2037);

                                    model.AI0030 = mydic["库存数量"];
                                    model.AM0025 = Convert.ToDecimal(mydic["成本价"].ToString());
                                    // On the suit path the cost goes into both AM0025 and AM0040;
                                    // the single-product path sets AM0040 to zero.
                                    model.AM0040 = Convert.ToDecimal(mydic["成本价"].ToString());
                                    if (model.AI0030 == "")
                                        model.AI0030 = "0";
                                    // The stock text is parsed as an integer. "5" adds the line,
                                    // while "0" or "-2" adds it only when bFukucun is true and
                                    // otherwise shows the negative-stock message. Text that is not
                                    // a whole number, such as "2.5", throws and is reported by the
                                    // catch below.
                                    if (int.Parse(model.AI0030) <= 0)
                                    {
                                        if (bFukucun)
                                        {
                                            modelt0404.T0408.Add(model, 1);
                                        }
                                        else
                                        {
                                            MessageBox.Show("不允许负库存出库");
                                        }
                                    }
                                    else
                                    {
                                        modelt0404.T0408.Add(model, 1);
                                    }


                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message, "提示");
                                }
                            }

                        }
                    }
                }
                else
                {
                    string ku = "";
                    if (Ddl_kxc.SelectRow["仓库编号"] != null)
                    {
                        ku = Ddl_kxc.SelectRow["仓库编号"].ToString();
                    }
                    // Same warehouse and loginuser filter as the suit query, for a single product.
                    DataTable dt = tT0301_304.SelectProductInfo(barcode, ku, loginuser);
                    if (string.IsNullOrEmpty(tT0301_304.Err))
                    {

                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                try
                                {
                                    PelnoTix.MODEL.WFPUSER_T0408Model model = new PelnoTix.MODEL.WFPUSER_T0408Model();


                                    model.AC0018 = modelt0404.AC0018;//系统单号
                                    model.TC0013 = dt.Rows[0]["产品明细编号"].ToString();//数据主键
                                    model.AC0016 = modelt0404.AC0016;//库房编号
                                    model.TD0502 = dt.Rows[0]["品牌"].ToString();//商品品牌
                                    model.EC0155 = dt.Rows[0]["产品名称"].ToString();//货品名称
                                    model.EC0123 = dt.Rows[0]["规格"].ToString();//规格
                                    model.AC2037 = dt.Rows[0]["条形码"].ToString();//条形码
                                    model.TB0017 = false;//表示商品是否为赠品false表示不是
                                    model.AI0033 = 0;//赠品数量
                                    model.EI0734 = 1;//订单数量和发货雾量
                                    model.AI0013 = 1;//订货数量
                                    model.EC0128 = dt.Rows[0]["产品状态"].ToString();//产品状态
                                    model.EQ0147 = System.DateTime.Now;
                                    model.TC0027 = modelt0404.AD0527;//订货店铺编号
                                    model.AI0520 = 0;//套装的个数
                                    model.AM0024 = Convert.ToDecimal(dt.Rows[0]["等级价格"]);//单价
                                    model.AM0100 = 0;//成本金额总价
                                    model.TM0030 = Convert.ToDecimal(dt.Rows[0]["等级价格"]);//折后金额
                                    model.TM0037 = 0;//折后单元
                                    // Weight falls back to "0" when the cell is null or its text
                                    // is empty, so Convert.ToDecimal is given a number string.
                                    string nn = "0";
                                    if (dt.Rows[0]["重量"] != null && !dt.Rows[0]["重量"].ToString().Equals(""))
                                        nn = dt.Rows[0]["重量"].ToString();
                                    model.AD0001 = Convert.ToDecimal(nn);//重量
                                    Dictionary<string, string> mydic = GetProductInfo(model.AC2037); model.AI0030 = mydic["库存数量"];
                                    model.AM0025 = Convert.ToDecimal(mydic["成本价"].ToString());
                                    model.AM0040 = new decimal(0);
                                    model.AC0534 = dt.Rows[0]["产品图片"].ToString();//产品图片
                                    model.AB0002 = dt.Rows[0]["是否包装"].ToString() == "是" ? true : false;//是否包装
                                    nn = "0";
                                    if (dt.Rows[0]["包装费"] != null && !dt.Rows[0]["包装费"].Equals(""))
                                        nn = dt.Rows[0]["包装费"].ToString();
                                    model.AM0008 = Convert.ToDecimal(nn);//包装费
                                    nn = "0";
                                    if (dt.Rows[0]["毛重比例"] != null && !dt.Rows[0]["毛重比例"].Equals(""))
                                        nn = dt.Rows[0]["毛重比例"].ToString();
                                    model.AM0009 = Convert.ToDecimal(nn);//毛重比例
                                    // Empty stock text is treated like zero stock: the line is
                                    // added only when bFukucun allows it.
                                    if (model.AI0030.Length > 0 && model.AI0030 != null)
                                    {
                                        if (int.Parse(model.AI0030) <= 0)
                                        {
                                            if (bFukucun)
                                            {

                                                modelt0404.T0408.Add(model, 1);
                                            }
                                            else
                                            {
                                                MessageBox.Show("不允许负库存出库", "提示");
                                            }

                                        }
                                        else
                                        {
                                            modelt0404.T0408.Add(model, 1);
                                        }
                                    }
                                    else
                                    {
                                        if (bFukucun)
                                        {

                                            modelt0404.T0408.Add(model, 1);
                                        }
                                        else
                                        {
                                            MessageBox.Show("不允许负库存出库", "提示");
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message, "提示");
                                }
                            }
                            else
                            {
                                // No single-product match: the search dialog opens at the end
                                // instead.
                                f = true;
                            }

                        }
                    }
                }
                // The refresh runs whenever a keyword was given, even when nothing was added.
                posShoppingCar1.RefreshShoppingCar();
            }
            // Also true when the keyword was empty from the start, which had already set f.
            if (txtKeyWord.Text.Trim().Length == 0 || f)
            {
                selectTxtKeyWord();
            }
        }
        /// <summary>
        /// 选择一个产品
        /// </summary>
        public void selectTxtKeyWord()
        {
            // AD0502 follows the selected salesperson. Names containing zendazo_a, zendazo_b,
            // ecj_a or ecj_b clear it. Names containing zendazo_c or ecj_c take the distributor
            // level of ZendazoPublic.loginuser, keeping the old value when no row is found. Any
            // other name leaves it unchanged. The check runs on the lowered value, so case does
            // not matter.
            WFPUSER_T0102LocalhostDAL dal = new WFPUSER_T0102LocalhostDAL();

            if (ddlYWY.SelectedValue.ToString().ToLower().IndexOf("zendazo_a") >= 0 ||
                ddlYWY.SelectedValue.ToString().ToLower().IndexOf("zendazo_b") >= 0 ||
                ddlYWY.SelectedValue.ToString().ToLower().IndexOf("ecj_a")>=0 ||
                ddlYWY.SelectedValue.ToString().ToLower().IndexOf("ecj_b")>=0)
            {
                modelt0404.AD0502 = "";
            }
            else if (ddlYWY.SelectedValue.ToString().ToLower().IndexOf("zendazo_c") >= 0
                || ddlYWY.SelectedValue.ToString().ToLower().IndexOf("ecj_c")>=0)
            {
                // This branch looks up the real login user, not the selected salesperson, and
                // without a row AD0502 keeps its earlier value.
                var dtDealerLevel = dal.SelectDistributorRight(ZendazoPublic.loginuser);
                if (dtDealerLevel != null && dtDealerLevel.Rows.Count > 0)
                {
                    modelt0404.AD0502 = dtDealerLevel.Rows[0]["分销商级别"].ToString();
                }
            }

            // The keyword is first tried as a customer: exactly one match fills the customer
            // labels and order fields and empties the box, and no search dialog opens.
            if (txtKeyWord.Text != null && txtKeyWord.Text.Length > 0)
            {
                DataTable dt = new DataTable();
                WFPUSER_C1103LocalhostBLL bll = new WFPUSER_C1103LocalhostBLL();
                dt = bll.SelectCustomerInfoByCustmoerID(txtKeyWord.Text.Trim());

                if (dt != null && dt.Rows.Count == 1)
                {
                    lblEC0151.Text = dt.Rows[0]["客户编码"].ToString();
                    lblEC0150.Text = dt.Rows[0]["客户名称"].ToString();
                    lblObjjc.Text = dt.Rows[0]["客户等级"].ToString();
                    lblAM0001.Text = dt.Rows[0]["积分"].ToString();
                    lblAM0002.Text = dt.Rows[0]["预付款余额"].ToString();

                    modelt0404.TC0348 = dt.Rows[0]["客户等级编号"].ToString();
                    modelt0404.EC0151 = dt.Rows[0]["客户编码"].ToString();
                    txtKeyWord.Text = "";
                }
                else
                {
                    // Any other result, several matches included, drops the last cart line and
                    // opens the product search with the keyword.
                    ClearSumRow();
                    if (Ddl_kxc.SelectRow["仓库编号"] != null)
                    {
                        modelt0404.AC0016 = Ddl_kxc.SelectRow["仓库编号"].ToString();//下单库房
                    }
                    PelnoTix.View.OrderEntrySearchProductAidForm fsp = new PelnoTix.View.OrderEntrySearchProductAidForm(modelt0404, txtKeyWord.Text.Trim());
                    fsp.ShowDialog();
                    //带回来的选中的那条记录，并加入到购物车里面
                    posShoppingCar1.InitializeLoad(modelt0404);
                }

            }
            else
            {
                // An empty keyword opens the search dialog with an empty filter.
                ClearSumRow();
                if (Ddl_kxc.SelectRow["仓库编号"] != null)
                {
                    modelt0404.AC0016 = Ddl_kxc.SelectRow["仓库编号"].ToString();//下单库房
                }
                PelnoTix.View.OrderEntrySearchProductAidForm fsp = new PelnoTix.View.OrderEntrySearchProductAidForm(modelt0404, txtKeyWord.Text.Trim());
                fsp.ShowDialog();
                //带回来的选中的那条记录，并加入到购物车里面
                posShoppingCar1.InitializeLoad(modelt0404);
            }
        }
        /// <summary>
        /// Drops the last line of T0408 when there is one; an empty cart is left as it is. It is
        /// called before each product search dialog opens.
        /// </summary>
        protected void ClearSumRow()
        {
            if (modelt0404.T0408.Count > 0)
                modelt0404.T0408.RemoveAt(modelt0404.T0408.Count - 1);
        }
        /// <summary>
        /// 窗体加载时触发的事件
        /// </summary>
        private void PosOrder_Load(object sender, EventArgs e)
        {
            PelnoTix.Helper.Chinese c = new PelnoTix.Helper.Chinese();

            // The salesperson list is bound first, then TC0359 is set to the login user. Load runs
            // after the constructor, so modelt0404 is already in place.
            BingYWYData();
            modelt0404.TC0359 = wfp.classlibrary.WFPConfig.Login_Usr; //订单录入员

        }

        private void BingYWYData()
        {
            DataTable dt = new DataTable();
            string err = "";

            // The parameter text for WT_USR_T0906_21 is a [##]-separated list: the database
            // switch, then the quoted pair 'WFPUSER','<login>'. For a switch S and a login u1 it
            // reads [##]S[##]'WFPUSER','u1'.
            string errMsg = "[##]" + WFPConfig.DBSwitch;
            errMsg += "[##]" + "'WFPUSER','" + WFPConfig.Login_Usr + "'";//只查当前登陆

            dt = WFPWS_DataSource.WTSelectDataTable("WT_USR_T0906_21", errMsg, out err);

            // err is not read; a null table leaves the list unbound.
            if (dt != null)
            {
                ddlYWY.DataSource = dt;
                ddlYWY.DisplayMember = "objname";
                // The name is both display text and value, so SelectedValue is the salesperson
                // name that later handlers test for the zendazo_ and ecj_ markers.
                ddlYWY.ValueMember = "objname";
                // Setting Text selects the entry whose text matches the login name, when there is
                // one.
                ddlYWY.Text = wfp.classlibrary.WFPConfig.Login_Usr;
            }
        }

        /// <summary>
        /// Committed salesperson change. It sets TC0359, works out the delivery unit EC0139 and the
        /// distributor level AD0502 for that salesperson, then recalculates grade prices and
        /// refreshes the cart. With no selection, TC0359 falls back to the service login user.
        /// </summary>
        private void ddlYWY_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (ddlYWY.SelectedValue != null)
            {
                modelt0404.TC0359 = ddlYWY.SelectedValue.ToString();

                #region 分销商录入。讲录对应关系设置

                // When the lookup returns more than one entry and the first is non-empty, the
                // salesperson name itself becomes EC0139; otherwise EC0139 takes the first entry.
                string[] customer = CommHelper.SelectDistributor(ddlYWY.SelectedValue.ToString());
                if (customer.Length > 1 && !string.IsNullOrEmpty(customer[0]))
                {
                    modelt0404.EC0139 = ddlYWY.SelectedValue.ToString();
                }
                else
                {
                    modelt0404.EC0139 = customer[0];
                }

                #endregion

                #region 判断是分销商还是各级公司

                WFPUSER_T0102LocalhostDAL dal = new WFPUSER_T0102LocalhostDAL();

                if (ddlYWY.SelectedValue.ToString().ToLower().IndexOf("zendazo_a") >= 0 ||
                    ddlYWY.SelectedValue.ToString().ToLower().IndexOf("zendazo_b") >= 0 ||
                    ddlYWY.SelectedValue.ToString().ToLower().IndexOf("ecj_a")>=0 ||
                    ddlYWY.SelectedValue.ToString().ToLower().IndexOf("ecj_b")>=0)
                {
                    modelt0404.AD0502 = "";
                }
                else if (ddlYWY.SelectedValue.ToString().ToLower().IndexOf("zendazo_c") >= 0 ||
                    ddlYWY.SelectedValue.ToString().ToLower().IndexOf("ecj_c")>=0)
                {
                    // Here the level is looked up with the lowered salesperson name, and a missing
                    // row clears AD0502.
                    var dtDealerLevel = dal.SelectDistributorRight(ddlYWY.SelectedValue.ToString().ToLower());
                    if (dtDealerLevel != null && dtDealerLevel.Rows.Count > 0)
                    {
                        modelt0404.AD0502 = dtDealerLevel.Rows[0]["分销商级别"].ToString();
                    }
                    else
                    {
                        modelt0404.AD0502 = "";
                    }
                }

                #endregion

                // Grade prices are recalculated on the updated model, then the cart is redrawn.
                TALVENO.Localhost.BLL.WFPUSER_T0304LocalhostBLL _localhost = new TALVENO.Localhost.BLL.WFPUSER_T0304LocalhostBLL(modelt0404);
                _localhost.CalculateProductGradePrice();
                posShoppingCar1.RefreshShoppingCar();

            }
            else
            {
                modelt0404.TC0359 = wfp.Server.WFPWS_DataSource.Login_Usr;
            }
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            // Runs the local database optimisation with false and reports completion; the button
            // is not visible in the designer layout.
            TALVENO.Localhost.BLL.OperationLocalDataLocalhostBLL operaBll = new TALVENO.Localhost.BLL.OperationLocalDataLocalhostBLL();
            operaBll.OptimizationDb(false);
            MessageBox.Show("优化完成", "提示");
        }

        /// <summary>
        /// Update-data-source button. It forces a full reload, then sets the customer keyword
        /// lookup from SynchronizationDataServerBLL.IsKeyWordDisplay rather than from the query the
        /// constructor uses.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            if (!InitializeServerDb(true))
            {
                Close();
                Dispose();
                return;
            }
            else
                if (SynchronizationDataServerBLL.IsKeyWordDisplay)
                {
                    Txt_shrgjz.Enabled = true;
                }
                else
                {
                    Txt_shrgjz.Enabled = false;
                }
        }

        /// <summary>
        /// Fills the customer lookup with up to 100 customers that match the typed text for
        /// loginuser, using the per-user query when SynchronizationDataServerBLL.IsKhqx is set. The
        /// display column is 客户收货人.
        /// </summary>
        private void Txt_shrgjz_EditDataLookup()
        {
            WFPUSER_C1103LocalhostBLL bll = new WFPUSER_C1103LocalhostBLL();
            try
            {

                DataTable dt = new DataTable();
                if (SynchronizationDataServerBLL.IsKhqx)
                {
                    dt = bll.SelectCustomerInfoTopByUser(Txt_shrgjz.Text, 100, loginuser);
                }
                else
                {
                    dt = bll.SelectCustomerInfoTop(Txt_shrgjz.Text, 100, loginuser);
                }
                // Clearing the rows rather than replacing the table keeps the same instance bound
                // to Txt_shrgjz.
                model113.Rows.Clear();
                // Columns are made from the first result only, by name and with the default string
                // type. Later results are copied into them by position through ItemArray.
                if (model113.Columns.Count < 1)
                {
                    foreach (DataColumn dc in dt.Columns)
                    {
                        model113.Columns.Add(dc.ColumnName);
                    }
                }
                foreach (DataRow dr in dt.Rows)
                {
                    model113.Rows.Add(dr.ItemArray);
                }


                Txt_shrgjz.DataSource = model113;
                Txt_shrgjz.DisplayMember = "客户收货人";

                // Hidden columns are added only while the hidden list is empty, so they are set on
                // the first successful lookup.
                if (Txt_shrgjz.hidenColumns.Count == 0)
                {
                    if (!isContains("客户类别编号"))
                        Txt_shrgjz.hidenColumns.Add("客户类别编号");
                    if (!isContains("客户等级编号"))
                        Txt_shrgjz.hidenColumns.Add("客户等级编号");
                    if (!isContains("密码"))
                        Txt_shrgjz.hidenColumns.Add("密码");
                    if (!isContains("省市编号"))
                        Txt_shrgjz.hidenColumns.Add("省市编号");
                    if (!isContains("objid"))
                        Txt_shrgjz.hidenColumns.Add("objid");
                }
            }
            catch (Exception ex)
            {
                // Errors whose message contains this row-removed text are ignored; any other error
                // is shown.
                if (!ex.Message.Contains("此行已从表中移除并且没有任何数据"))
                    MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Exact, case-sensitive search of Txt_shrgjz.hidenColumns, used to keep a column name from
        /// being added twice.
        /// </summary>
        private bool isContains(string value)
        {
            foreach (string item in this.Txt_shrgjz.hidenColumns)
            {
                if (item.Equals(value))
                    return true;
            }
            return false;
        }



        /// <summary>
        /// When no shop is selected and the list has items, the first item is selected; the chosen
        /// shop value is then copied into AD0527.
        /// </summary>
        private void Text_change(object sender, EventArgs e)
        {
            if (Txt_shrpswl.SelectedValue != null)
            {
            }
            if (Txt_shrssdp.SelectedValue == null)
            {
                if (Txt_shrssdp.Items.Count > 0)
                    Txt_shrssdp.SelectedIndex = 0;
            }
            if (Txt_shrssdp.SelectedValue != null)
            {
                modelt0404.AD0527 = Txt_shrssdp.SelectedValue.ToString();//订货店铺编号
            }
        }

        /// <summary>
        /// Raised by UpdateT0408Price after grade prices are recalculated; with no subscribers the
        /// call is skipped.
        /// </summary>
        public event OperaChangedAB0008 OperaChangedab0008;

        /// <summary>
        /// Runs while the customer lookup value is changing and reads the row now held in
        /// SelectRow. A row copies the customer's identity, grade, balance, receiver and address
        /// into modelt0404, stamps six operator fields and recalculates prices. No row resets the
        /// labels to the designer defaults and clears the lookup. The cart is refreshed either way.
        /// </summary>
        private void Txt_shrgjz_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                if (Txt_shrgjz.SelectRow != null)
                {
                    lblEC0151.Text = Txt_shrgjz.SelectRow["客户编码"].ToString();
                    lblEC0150.Text = Txt_shrgjz.SelectRow["客户收货人"].ToString();
                    lblObjjc.Text = Txt_shrgjz.SelectRow["客户等级"].ToString();
                    lblAM0001.Text = Txt_shrgjz.SelectRow["积分"].ToString();
                    lblAM0002.Text = Txt_shrgjz.SelectRow["预付款余额"].ToString();

                    modelt0404.TC0348 = Txt_shrgjz.SelectRow["客户等级编号"].ToString();
                    modelt0404.EC0151 = Txt_shrgjz.SelectRow["客户编码"].ToString();
                    // AM0002 and EC0151 are taken from the labels set just above, so they hold the
                    // same text as the row cells.
                    modelt0404.AM0002 = lblAM0002.Text;
                    modelt0404.EC0151 = lblEC0151.Text;
                    modelt0404.AC0543 = Txt_shrgjz.SelectRow["买家ID"].ToString();
                    modelt0404.AC0020 = Txt_shrgjz.SelectRow["客户收货人"].ToString();
                    modelt0404.AC0565 = Txt_shrgjz.SelectRow["客户收货人"].ToString();
                    // All six fields get the operator short name shown in lblLoginUser.
                    modelt0404.AC0572 = lblLoginUser.Text;
                    modelt0404.AC0573 = lblLoginUser.Text;
                    modelt0404.AC0574 = lblLoginUser.Text;
                    modelt0404.AC0575 = lblLoginUser.Text;
                    modelt0404.AC0576 = lblLoginUser.Text;
                    modelt0404.AC0579 = lblLoginUser.Text;
                    modelt0404.ED1000 = Txt_shrgjz.SelectRow["省"].ToString();
                    modelt0404.ED1001 = Txt_shrgjz.SelectRow["市"].ToString();
                    modelt0404.ED1002 = Txt_shrgjz.SelectRow["县区"].ToString();
                    modelt0404.EC0514 = Txt_shrgjz.SelectRow["手机"].ToString();
                    modelt0404.EC0141 = Txt_shrgjz.SelectRow["联系电话"].ToString();
                    modelt0404.EC0516 = Txt_shrgjz.SelectRow["邮编"].ToString();
                    modelt0404.EC0142 = Txt_shrgjz.SelectRow["收货地址"].ToString();

                    // Prices are recalculated after TC0348 and the other customer fields are
                    // written.
                    UpdateT0408Price();
                }
                else
                {
                    // These default texts match the designer's texts and mark that no customer is
                    // chosen.
                    lblEC0150.Text = "系统管理员";
                    lblEC0151.Text = "系统管理员";
                    lblObjjc.Text = "普通买家";
                    lblAM0001.Text = "0";
                    lblAM0002.Text = "0";
                    Txt_shrgjz.DataSource = null;
                    // Dropping the data source and selection makes the next lookup start from an
                    // empty list.
                    Txt_shrgjz.SelectRow = null;
                }
                posShoppingCar1.RefreshShoppingCar();
            }
            catch (Exception ex)
            {
                if (!ex.Message.Contains("此行已从表中移除并且没有任何数据"))
                    MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 更新T0408表中的数据价格等
        /// </summary>
        private void UpdateT0408Price()
        {
            // The price calculator is built on modelt0404 and recalculates its grade prices, then
            // any OperaChangedab0008 subscribers are told.
            TALVENO.Localhost.BLL.WFPUSER_T0304LocalhostBLL _localhost = new TALVENO.Localhost.BLL.WFPUSER_T0304LocalhostBLL(modelt0404);
            _localhost.CalculateProductGradePrice();
            if (OperaChangedab0008 != null)
            {
                OperaChangedab0008();
            }
        }
        //分销库房改变事件
        private void Ddl_kxc_EditValueChanged(object sender, EventArgs e)
        {
            // Any warehouse change empties the cart; lines already added keep the AC0016 value
            // that was current when they were built.
            posShoppingCar1.ClearShoppingCart();
        }
        //界面重绘
        private void panelInfo_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// KeyDown fires before the key's character is inserted, so the blank test sees the text as
        /// it was before this key. A blank box resets the customer labels and the lookup.
        /// </summary>
        private void Txt_shrgjz_KeyDown(object sender, KeyEventArgs e)
        {
            if (Txt_shrgjz.Text.Trim() == "")
            {
                lblEC0150.Text = "系统管理员";
                lblEC0151.Text = "系统管理员";
                lblObjjc.Text = "普通买家";
                lblAM0001.Text = "0";
                lblAM0002.Text = "0";
                Txt_shrgjz.DataSource = null;
                Txt_shrgjz.SelectRow = null;
            }
        }

        /// <summary>
        /// 搜索产品信息
        /// 并加入到购物车
        /// </summary>
        private void txtKeyWord_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            // Enter key (char 13) handler for the product keyword box. Empty text opens the
            // product search. Other text is looked up as a suit barcode or a product barcode and
            // adds one line by the same rules as simpleButton1_Click. Here a product miss opens
            // the search from inside the branch, and the box is emptied at the end of every Enter
            // press.
            if (e.KeyChar == Convert.ToChar(13))
            {
                string keyView = txtKeyWord.Text.Trim();

                //判断有没有信息，如果没有信息就打开产品对比表
                #region 此时keyview==  ==0；

                if (keyView.Length == 0)
                {
                    selectTxtKeyWord();
                }

                #endregion
                else
                {
                    //先判断导入的数据是不是套装条码

                    bool isSuit = tT0301_304.IsGoodsSuit(keyView);
                    #region 如果输入了套装条码就根据套装条码查询是否存在此套装

                    if (isSuit)
                    {
                        string ku = "";
                        if (Ddl_kxc.SelectRow["仓库编号"] != null)
                        {
                            ku = Ddl_kxc.SelectRow["仓库编号"].ToString();
                        }
                        DataTable dt = tT0301_304.SelectSuitInfo(keyView, ku, loginuser);

                        #region 成功的处理价格

                        if (string.IsNullOrEmpty(tT0301_304.Err))
                        {

                            if (dt != null)
                            {
                                // The line object is made before the row count is checked; with
                                // zero rows it is dropped and nothing is added.
                                PelnoTix.MODEL.WFPUSER_T0408Model model = new PelnoTix.MODEL.WFPUSER_T0408Model();
                                if (dt.Rows.Count > 0)
                                {
                                    try
                                    {
                                        model.AC0018 = modelt0404.AC0018;//系统单号
                                        model.TC0013 = dt.Rows[0]["产品明细编号"].ToString();//数据主键
                                        model.AC0016 = modelt0404.AC0016;//库房编号
                                        model.TD0502 = dt.Rows[0]["品牌"].ToString();//商品品牌
                                        model.EC0155 = dt.Rows[0]["产品名称"].ToString();//货品名称
                                        model.EC0123 = dt.Rows[0]["规格"].ToString();//规格
                                        model.AC2037 = dt.Rows[0]["条形码"].ToString();//条形码
                                        model.TB0017 = false;//表示商品是否为赠品false表示不是
                                        model.AI0033 = 0;//赠品数量
                                        model.EI0734 = 1;//订单数量和发货雾量
                                        model.AI0013 = 1;//订货数量
                                        model.EC0128 = dt.Rows[0]["产品状态"].ToString();//产品状态
                                        model.EQ0147 = System.DateTime.Now;
                                        model.TC0027 = modelt0404.AD0527;//订货店铺编号
                                        model.AI0520 = 1;//套装的个数
                                        model.AM0024 = Convert.ToDecimal(dt.Rows[0]["等级价格"]);//单价
                                        model.AM0100 = 0;//成本金额总价
                                        model.TM0030 = Convert.ToDecimal(dt.Rows[0]["等级价格"]);//折后金额
                                        model.TM0037 = 0;//折后单元
                                        model.AD0001 = Convert.ToDecimal(dt.Rows[0]["重量"]);//重量
                                        model.AC0534 = dt.Rows[0]["产品图片"].ToString();//产品图片
                                        model.AB0002 = dt.Rows[0]["是否包装"].ToString() == "是" ? true : false;//是否包装
                                        model.AM0008 = Convert.ToDecimal(dt.Rows[0]["包装费"]);//包装费
                                        model.AM0009 = Convert.ToDecimal(dt.Rows[0]["毛重比例"]);//毛重比例

                                        #region 处理库存价格

                                        // Suit stock and cost come from the suit lookup; both keys
                                        // are always present.
                                        Dictionary<string, string> mydic = GetTZProductInfo(model.AC2037);
                                        model.AI0030 = mydic["库存数量"];
                                        model.AM0025 = Convert.ToDecimal(mydic["成本价"].ToString());
                                        model.AM0040 = Convert.ToDecimal(mydic["成本价"].ToString());
                                        #endregion

                                        if (model.AI0030 == "")
                                            model.AI0030 = "0";
                                        // Same stock rule as the button: a parsed value above zero
                                        // adds the line, and zero or less needs bFukucun.
                                        if (int.Parse(model.AI0030) <= 0)
                                        {
                                            if (bFukucun)
                                            {

                                                modelt0404.T0408.Add(model, 1);
                                            }
                                            else
                                            {
                                                MessageBox.Show("不允许负库存出库");
                                            }

                                        }
                                        else
                                        {
                                            modelt0404.T0408.Add(model, 1);
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message, "提示");
                                    }
                                }
                            }
                        }

                        #endregion

                    }

                    #endregion
                    else
                    {

                        #region 不是套装调用产品条码处理

                        string ku = "";
                        if (Ddl_kxc.SelectRow["仓库编号"] != null)
                        {
                            ku = Ddl_kxc.SelectRow["仓库编号"].ToString();
                        }
                        // Same warehouse and loginuser filter as the suit query, for a single
                        // product.
                        DataTable dt = tT0301_304.SelectProductInfo(keyView, ku, loginuser);
                        if (string.IsNullOrEmpty(tT0301_304.Err))
                        {

                            if (dt != null)
                            {
                                if (dt.Rows.Count > 0)
                                {
                                    try
                                    {
                                        PelnoTix.MODEL.WFPUSER_T0408Model model = new PelnoTix.MODEL.WFPUSER_T0408Model();
                                        model.AC0018 = modelt0404.AC0018;//系统单号
                                        model.TC0013 = dt.Rows[0]["产品明细编号"].ToString();//数据主键
                                        model.AC0016 = modelt0404.AC0016;//库房编号
                                        model.TD0502 = dt.Rows[0]["品牌"].ToString();//商品品牌
                                        model.EC0155 = dt.Rows[0]["产品名称"].ToString();//货品名称
                                        model.EC0123 = dt.Rows[0]["规格"].ToString();//规格
                                        model.AC2037 = dt.Rows[0]["条形码"].ToString();//条形码
                                        model.TB0017 = false;//表示商品是否为赠品false表示不是
                                        model.AI0033 = 0;//赠品数量
                                        model.EI0734 = 1;//订单数量和发货雾量
                                        model.AI0013 = 1;//订货数量
                                        model.EC0128 = dt.Rows[0]["产品状态"].ToString();//产品状态
                                        model.EQ0147 = System.DateTime.Now;
                                        model.TC0027 = modelt0404.AD0527;//订货店铺编号
                                        model.AI0520 = 0;//套装的个数
                                        model.AM0024 = Convert.ToDecimal(dt.Rows[0]["等级价格"]);//单价
                                        model.AM0100 = 0;//成本金额总价
                                        model.TM0030 = Convert.ToDecimal(dt.Rows[0]["等级价格"]);//折后金额
                                        model.TM0037 = 0;//折后单元
                                        // Weight defaults to "0" for a null cell or empty text.
                                        string nn = "0";
                                        if (dt.Rows[0]["重量"] != null && !dt.Rows[0]["重量"].ToString().Equals(""))
                                            nn = dt.Rows[0]["重量"].ToString();
                                        model.AD0001 = Convert.ToDecimal(nn);//重量
                                        #region 处理库存价格
                                        Dictionary<string, string> mydic = GetProductInfo(model.AC2037); model.AI0030 = mydic["库存数量"];
                                        model.AM0025 = Convert.ToDecimal(mydic["成本价"].ToString());
                                        model.AM0040 = new decimal(0);
                                        #endregion
                                        model.AC0534 = dt.Rows[0]["产品图片"].ToString();//产品图片
                                        model.AB0002 = dt.Rows[0]["是否包装"].ToString() == "是" ? true : false;//是否包装
                                        nn = "0";
                                        // Because of ToString(), DBNull and empty cells both give
                                        // "", so the fee falls back to 0 before reaching
                                        // Convert.ToDecimal.
                                        if (dt.Rows[0]["包装费"] != null && !dt.Rows[0]["包装费"].ToString().Equals(""))
                                            nn = dt.Rows[0]["包装费"].ToString();
                                        model.AM0008 = Convert.ToDecimal(nn);//包装费
                                        nn = "0";
                                        if (dt.Rows[0]["毛重比例"] != null && !dt.Rows[0]["毛重比例"].ToString().Equals(""))
                                            nn = dt.Rows[0]["毛重比例"].ToString();
                                        model.AM0009 = Convert.ToDecimal(nn);//毛重比例
                                        // Empty stock text follows the zero-stock rule and needs
                                        // bFukucun.
                                        if (model.AI0030.Length > 0 && model.AI0030 != null)
                                        {
                                            if (int.Parse(model.AI0030) <= 0)
                                            {
                                                if (bFukucun)
                                                {

                                                    modelt0404.T0408.Add(model, 1);
                                                }
                                                else
                                                {
                                                    MessageBox.Show("不允许负库存出库", "提示");
                                                }

                                            }
                                            else
                                            {
                                                modelt0404.T0408.Add(model, 1);
                                            }
                                        }
                                        else
                                        {
                                            if (bFukucun)
                                            {

                                                modelt0404.T0408.Add(model, 1);
                                            }
                                            else
                                            {
                                                MessageBox.Show("不允许负库存出库", "提示");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message, "提示");
                                    }


                                }
                                else
                                {
                                    //揭示点击搜索产品
                                    selectTxtKeyWord();
                                }
                            }
                        }

                        #endregion
                    }

                }

                // The refresh and the clearing run after any dialog has closed, so the box is
                // empty for the next entry.
                posShoppingCar1.RefreshShoppingCar();

                /***下一个录入炸开**/
                txtKeyWord.Text = "";
            }
        }

        /// <summary>
        /// Reads system parameter 110504003; only the value "1" sets bFukucun. Any other value
        /// leaves the static flag as it was.
        /// </summary>
        private void FkucunChuKu()
        {
            TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL bll = new TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL();
            // The value is compared as text, so only exactly "1" counts.
            string inOrout = bll.SelectParameterValue("110504003");
            if (inOrout == "1")
            {
                bFukucun = true;
            }
        }

        /// <summary>
        /// Stock and cost for a single-product barcode, shaped by GetProductKeyValue.
        /// </summary>
        private Dictionary<string, string> GetProductInfo(string barcode)
        {
            DataTable dt = tT0301_304.GetProductInfo(barcode);

            Dictionary<string, string> mydic = GetProductKeyValue(dt);

            return mydic;
        }
        /// <summary>
        /// The same shaping for a suit barcode, from the suit query.
        /// </summary>
        private Dictionary<string, string> GetTZProductInfo(string barcode)
        {
            DataTable dt = tT0301_304.GetTZProductInfo(barcode);

            Dictionary<string, string> mydic = GetProductKeyValue(dt);

            return mydic;
        }

        /// <summary>
        /// Turns the first row of a stock table into three string entries: stock quantity, cost
        /// price and sales price. A missing column or an empty cell gives "0", and a null or empty
        /// table gives "0" for all three, so callers can index any of the three keys. Only the
        /// first row is read.
        /// </summary>
        private Dictionary<string, string> GetProductKeyValue(DataTable dt)
        {
            Dictionary<string, string> mydic = new Dictionary<string, string>();

            if (dt != null && dt.Rows.Count > 0)
            {
                // For example, a row with stock 12 and an empty cost cell gives 库存数量 "12" and 成本价
                // "0".
                if (dt.Columns.Contains("库存数量") && !string.IsNullOrEmpty(dt.Rows[0]["库存数量"].ToString())) mydic.Add("库存数量", dt.Rows[0]["库存数量"].ToString()); else mydic.Add("库存数量", "0");
                if (dt.Columns.Contains("成本价") && !string.IsNullOrEmpty(dt.Rows[0]["成本价"].ToString())) mydic.Add("成本价", dt.Rows[0]["成本价"].ToString()); else mydic.Add("成本价", "0");
                if (dt.Columns.Contains("销售价") && !string.IsNullOrEmpty(dt.Rows[0]["销售价"].ToString())) mydic.Add("销售价", dt.Rows[0]["销售价"].ToString()); else mydic.Add("销售价", "0");
            }
            else
            {
                mydic.Add("库存数量", "0");
                mydic.Add("成本价", "0");
                mydic.Add("销售价", "0");
            }

            return mydic;
        }
        /// <summary>
        /// Signature for OperaChangedab0008: it takes no arguments and is raised after a price
        /// recalculation.
        /// </summary>
        public delegate void OperaChangedAB0008();

    }
}
