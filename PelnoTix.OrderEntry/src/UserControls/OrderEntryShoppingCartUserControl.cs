/*
 * Shopping-cart control for order entry. It keeps one order model (modelt0404) whose T0408
 * collection holds the cart lines, and ReferenceGridView rebuilds the grid from that collection
 * while recomputing quantity, freight, payment fee and order total on the model. Toolbar buttons
 * open dialogs (product search, Excel import) that work on the same model, after which the control
 * refreshes the grid and calls SetControlValue to show the focused line's picture and notify
 * listeners. Host forms react to added, removed or cleared products, focus changes, freight and
 * discount updates and order creation through the public events. InitializeLoad must run before
 * use so the model is set and the grid is first bound.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid;
/*购物车界面*/
namespace PelnoTix.UserControls
{
    public partial class OrderEntryShoppingCartUserControl : UserControl
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this control.
        /// </summary>
        public static bool isCheckPwd = false;
        /// <summary>
        /// Raised with no arguments after an Excel import for A/B-type accounts: once if the cart
        /// is non-empty before the refresh, then once per grid row.
        /// </summary>
        public event UpdProductInfo UpdProduct;
        public event AddProducted AddProduct;
        public event CreateOrder CreateOrdering;
        /// <summary>
        /// Receives the product detail number of the focused row, from SetControlValue and from the
        /// per-row loop after Excel import.
        /// </summary>
        public event deleUpdataProductInfos UpdataProductInfos;
        public event ChangeRow ChangeRowed;
        /// <summary>
        /// Raised with the clicking sender and null event args once the cart has no lines left,
        /// after a delete or a clear.
        /// </summary>
        public event ClearRow ClearRowed;
        public event UpdateYf UpdateYunfeiing;
        public event Updatedpzk Updatezkjg;
        /// <summary>
        /// Row handle last chosen by a click or by the import loop; -1 means none.
        /// ReferenceGridView refocuses this handle after rebinding only when it is 0 or more.
        /// </summary>
        private int RowIndex = -1;
        /// <summary>
        /// Reused for all three BeginInvoke calls in RecordIsUpdated, each time pointing at a
        /// different label setter.
        /// </summary>
        private myDelegate mydelegate = null;
        /// <summary>
        /// Optional status labels from the host; they stay null with the parameterless constructor,
        /// which is why each setter checks for null.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl UpdateDataSize = null;
        private DevExpress.XtraEditors.LabelControl UpdateDateCount = null;
        private DevExpress.XtraEditors.LabelControl LastUpdatedTime = null;
        /// <summary>
        /// Order model whose T0408 collection is the cart. InitializeLoad swaps in the caller's
        /// model unless it passes null, in which case this empty instance stays.
        /// </summary>
        private TALVENO.MODEL.WFPUSER_T0404Model modelt0404 = new TALVENO.MODEL.WFPUSER_T0404Model();
        /// <summary>
        /// Cart line looked up for the focused row by SetControlValue.
        /// </summary>
        private TALVENO.MODEL.WFPUSER_T0408Model t0408 = new TALVENO.MODEL.WFPUSER_T0408Model();
        /// <summary>
        /// Set by InitializeLoad.
        /// </summary>
        OrderEntryMainForm _MainForm = null;

        /// <summary>
        /// The 30-pixel indicator column leaves room for the row numbers drawn by
        /// gvShoppingCar_CustomDrawRowIndicator.
        /// </summary>
        public OrderEntryShoppingCartUserControl()
        {
            InitializeComponent();
            gvShoppingCar.IndicatorWidth = 30;
        }

        /// <summary>
        /// Keeps the three status labels for RecordIsUpdated and shows the custom-freight check
        /// item to every login except the C-type customer-service accounts.
        /// </summary>
        public OrderEntryShoppingCartUserControl(DevExpress.XtraEditors.LabelControl UpdateDataSize, DevExpress.XtraEditors.LabelControl UpdateDateCount, DevExpress.XtraEditors.LabelControl LastUpdatedTime)
        {
            InitializeComponent();
            this.UpdateDataSize = UpdateDataSize;
            this.UpdateDateCount = UpdateDateCount;
            this.LastUpdatedTime = LastUpdatedTime;
            // Login name is read from the server data source here, while the other methods ask
            // ZendazoPublic.GetLoginUser.
            string loginName = wfp.Server.WFPWS_DataSource.Login_Usr;
            if (loginName.Contains("zendazo_c")
                || loginName.Contains("galsanor_c"))//客服账户
            {//自定义运费
                this.barCheckItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else
            {
                this.barCheckItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }

            gvShoppingCar.IndicatorWidth = 30;
        }


        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="modelt0404">明细表</param>
        ///  <param name="MainForm">引用父窗体，用于提交订单时，刷新客户产品飙升榜和控制客户切换操作</param>
        public void InitializeLoad(TALVENO.MODEL.WFPUSER_T0404Model modelt0404, OrderEntryMainForm MainForm)
        {

            // A null argument keeps the current model instead of clearing it.
            if (modelt0404 != null)
            {
                this.modelt0404 = modelt0404;
            }
            _MainForm = MainForm;
            // First bind of the grid; totals on the model are computed as part of it.
            ReferenceGridView();
            // Picks the placeholder picture by login name, the same rule SetControlValue applies
            // when a line has no image URL.
            if (TALVENO.Helper.ZendazoPublic.GetLoginUser().Contains("galsanor"))
            {
                Pic_gwccptp.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                Pic_gwccptp.Image = PelnoTix.Properties.Resources.dranolia1;
            }
            else
            {
                Pic_gwccptp.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                Pic_gwccptp.Image = PelnoTix.Properties.Resources._default;
            }
        }


        public delegate void UpdProductInfo();
        public delegate void deleUpdataProductInfos(string _productNum);
        public delegate void AddProducted();
        public delegate void CreateOrder(object sender, System.EventArgs e);

        #region  订单生成
        /// <summary>
        /// 订单生成
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="System.EventArgs"/></param>
        private void barButtonItem3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only forwards the click; the designer sets this button to Visibility.Never.
            if (CreateOrdering != null)
            {
                CreateOrdering(sender, e);
            }
        }
        #endregion

        #region   EXCEL导入
        /// <summary>
        /// EXCEL导入
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="DevExpress.XtraBars.ItemClickEventArgs"/></param>
        private void barButtonItem5_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // ShowDialog blocks until the import form closes. The form gets the same model, so
            // lines it adds appear only after the ReferenceGridView call below.
            PelnoTix.View.ExcelImportCart excelForm = new View.ExcelImportCart(modelt0404);
            excelForm.ShowDialog();//打开弹出窗体
                // For A/B-type accounts with a non-empty cart, listeners get UpdProduct and
                // Updatezkjg before the grid is rebuilt.
                if (TALVENO.Helper.ZendazoPublic.GetLoginUser().IndexOf("zendazo_a") >= 0
                    || TALVENO.Helper.ZendazoPublic.GetLoginUser().IndexOf("galsanor_a") >= 0
                    || TALVENO.Helper.ZendazoPublic.GetLoginUser().IndexOf("zendazo_b") >= 0
                    || TALVENO.Helper.ZendazoPublic.GetLoginUser().IndexOf("galsanor_b") >= 0)
                {
                    if (modelt0404.T0408 != null && modelt0404.T0408.Count > 0)
                    {
                        if (UpdProduct != null)
                        {
                            UpdProduct();
                        }
                        if (Updatezkjg != null)
                        {
                            Updatezkjg();
                        }
                    }
                }
                ReferenceGridView();
            // Same account test again, now after the refresh: A/B accounts walk every row; other
            // accounts only get the focused row shown.
            if (TALVENO.Helper.ZendazoPublic.GetLoginUser().IndexOf("zendazo_a") >= 0
                || TALVENO.Helper.ZendazoPublic.GetLoginUser().IndexOf("galsanor_a") >= 0
                || TALVENO.Helper.ZendazoPublic.GetLoginUser().IndexOf("zendazo_b") >= 0
                || TALVENO.Helper.ZendazoPublic.GetLoginUser().IndexOf("galsanor_b") >= 0)//A类用户 客服
            {
                if (gvShoppingCar.DataSource != null)
                {
                    int count = this.gvShoppingCar.RowCount;
                    // With n rows, UpdProduct and UpdataProductInfos each fire n times and
                    // RowIndex ends at n-1, so the last row stays focused.
                    for (int i = 0; i < count; i++)
                    {
                        // Row i is focused and remembered first, so the number passed below is
                        // read from that row.
                        RowIndex = i;
                        this.gvShoppingCar.FocusedRowHandle = i;
                        if (UpdProduct != null)
                        {
                            UpdProduct();
                        }
                        if (UpdataProductInfos != null)
                        {
                            UpdataProductInfos(gvShoppingCar.GetFocusedRowCellValue("产品明细编号").ToString());
                        }
                    }
                }
            }
            else
            {
                SetControlValue();
            }
        }
        #endregion

        #region   查找产品
        /// <summary>
        ///  查找产品
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="KeyPressEventArgs"/></param>
        private void Txt_gwcgjz_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter (character 13) starts a search; every other key is left to the editor.
            if (e.KeyChar == 13)
            {
                TALVENO.Server.BLL.UpdatedinRealtime server = new TALVENO.Server.BLL.UpdatedinRealtime();
                // Distribution rights are refreshed from the server before the search form opens.
                server.UpdateFX();//重新更新分销权限
                // The search form works on the shared model, so the refresh that follows shows
                // whatever it added.
                PelnoTix.View.OrderEntrySearchProductAidForm searchProductAidForm = new PelnoTix.View.OrderEntrySearchProductAidForm(modelt0404, this.Txt_gwcgjz.Text);
                searchProductAidForm.ShowDialog();
                ReferenceGridView();
                SetControlValue();
            }
        }
        #endregion

        #region  删除购物车中产品
        /// <summary>
        /// 删除购物车中产品
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="DevExpress.XtraBars.ItemClickEventArgs"/></param>
        private void barButtonItem6_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Removal is keyed by the product detail number of the focused row, read from a column
            // that ReferenceGridView hides but keeps bound.
            if (gvShoppingCar.RowCount > 0)
            {
                if (MessageBox.Show(string.Format("确定要删除该产品吗?产品明细编号：{0}", gvShoppingCar.GetFocusedRowCellValue("产品明细编号")), "删除确认", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    modelt0404.T0408.Remove(gvShoppingCar.GetFocusedRowCellValue("产品明细编号").ToString());
                    ReferenceGridView();
                    ClearInfo();

                    // Counted after rebinding. An empty cart raises ClearRowed; otherwise
                    // AddProduct fires when rows remain.
                    if (gvShoppingCar.DataRowCount == 0)//当购物车没有产品时
                    {
                        if (ClearRowed != null)
                        {
                            ClearRowed(sender, null);
                        }
                    }

                    if (gvShoppingCar.RowCount > 0 && AddProduct != null)
                    {
                        AddProduct();
                    }
                }
            }
        }
        #endregion

        #region  刷新购物车grid
        /// <summary>
        /// 刷新购物车grid
        /// </summary>
        public void ReferenceGridView()
        {
            TALVENO.Helper.ZendazoPublic publicClass = new TALVENO.Helper.ZendazoPublic();
            // Totals are recomputed from the line collection on every call, so any change to T0408
            // needs this method afterwards to keep the model in step.
            modelt0404.TI0110 = modelt0404.T0408.AllEI0734();//总数量
            modelt0404.EM0945 = modelt0404.T0408.AllEM0945();//超出部门（总销售额）上限的金额之和
            // Reset to zero here, so payFee and EM0974 below are built only from freight,
            // differential freight and SMS fee.
            modelt0404.AM0030 = 0;//应收款合计

            //计算运费和总金额汇总
            TALVENO.Localhost.BLL.WFPUSER_T0422LocalhostBLL t422 = new TALVENO.Localhost.BLL.WFPUSER_T0422LocalhostBLL();
            TALVENO.Localhost.BLL.WFPUSER_T0101LocalhostBLL t101 = new TALVENO.Localhost.BLL.WFPUSER_T0101LocalhostBLL();
            TALVENO.Localhost.BLL.WFPCODE_TD0510LocalhostBLL tD510 = new TALVENO.Localhost.BLL.WFPCODE_TD0510LocalhostBLL();
            //获得支付方式对应的运费计算口径
            TALVENO.MODEL.WFPCODE_TD0510Model modelTD0510 = tD510.SelectPayInfoOne(modelt0404.AD0510);
            decimal costYunfei = 0;
            //计算快递
            try
            {
                // Any exception while calculating freight leaves costYunfei at 0 and the refresh
                // carries on.
                costYunfei = t422.CalculateCustomerFreight(modelt0404.AD0005, modelt0404.ED1000, modelt0404.AD0006, modelt0404.T0408.AllAD0001());
            }
            catch (System.Exception)
            {
            }
            //TM0067短信服务费及汇报下载服务费合计
            decimal smsMoney = modelt0404.AB0008 ? t101.SelectSMSMoney() : 0;
            decimal diffYunfei = modelt0404.T0408.AllAM0008();//完成最终差异化运费
            // Example: freight 10, differential 5, SMS 2, rate 0.01, fixed fee 1 gives payFee = 17
            // × 0.01 + 1 = 1.17 and EM0974 = 17 + 1.17 = 18.17.
            decimal payFee = (modelt0404.AM0030 + costYunfei + diffYunfei + smsMoney) * modelTD0510.TN0030 + modelTD0510.EM0949;
            modelt0404.EM0974 = modelt0404.AM0030 + costYunfei + diffYunfei + smsMoney + payFee;
            modelt0404.TM0034 = modelt0404.T0408.AllTM0034();//总利润
            modelt0404.AM0008 = diffYunfei;
            modelt0404.TM0021 = costYunfei;
            modelt0404.EM0949 = payFee;
            modelt0404.TM0067 = smsMoney;

            TALVENO.Localhost.BLL.WFPUSER_T0408LocalhostBLL t0408BLL = new TALVENO.Localhost.BLL.WFPUSER_T0408LocalhostBLL();
            // The grid gets a fresh DataTable built from the cart lines on each call, and the
            // column visibility below follows every bind.
            Dg_gwc.DataSource = t0408BLL.TransformationT0408ModelAidToDataTable(modelt0404.T0408);//绑定
            TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL td0504BLL = new TALVENO.Localhost.BLL.WFPCODE_TD0504LocalhostBLL();
            // Selects which of the three stock columns stays visible; any other value leaves their
            // visibility as it was.
            string colValue = td0504BLL.SelectParameterValue("110504002");//显示可销库存还是显示实物库存  or 显示台账库存？
            if (colValue == "可销库存")
            {
                this.gvShoppingCar.Columns["实物库存"].Visible = false;
                this.gvShoppingCar.Columns["台账库存"].Visible = false;
                this.gvShoppingCar.Columns["可销库存"].Visible = true;
            }
            else if (colValue == "实物库存")
            {
                this.gvShoppingCar.Columns["可销库存"].Visible = false;
                this.gvShoppingCar.Columns["台账库存"].Visible = false;
                this.gvShoppingCar.Columns["实物库存"].Visible = true;
            }
            else if (colValue == "台账库存")
            {
                this.gvShoppingCar.Columns["可销库存"].Visible = false;
                this.gvShoppingCar.Columns["实物库存"].Visible = false;
                this.gvShoppingCar.Columns["台账库存"].Visible = true;
            }
            // These two columns stay in the data so GetFocusedRowCellValue can still read them
            // while users do not see them.
            this.gvShoppingCar.Columns["产品明细编号"].Visible = false;
            this.gvShoppingCar.Columns["成交价格"].Visible = false;
            
            //动态设置自定义列是否可见
            TALVENO.Server.BLL.WFPUSER_T0304ServerBLL t0304BLL = new TALVENO.Server.BLL.WFPUSER_T0304ServerBLL();
            // Rows of the second table whose enable field reads "false" (trimmed, any case) hide
            // the column named in tc0115. Nothing is hidden when the service reports an error in
            // Err.
            System.Data.DataSet dt = t0304BLL.SelectCustomColumns();
            if (string.IsNullOrEmpty(t0304BLL.Err))
            {
                if (dt != null && dt.Tables.Count > 0 && dt.Tables[1].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow row in dt.Tables[1].Rows)
                    {
                        if (row["enable"].ToString().ToLower().Trim() == "false")
                        {
                            string tc0115 = row["tc0115"].ToString().Trim();
                            this.gvShoppingCar.Columns[tc0115].Visible = false;
                        }
                    }
                }
            }

            // Puts focus back on the remembered row, because rebinding moves it.
            if (RowIndex > -1)
            {
                this.gvShoppingCar.FocusedRowHandle = RowIndex;
            }
        }
        #endregion

        #region   【购物车】取到选择的一行数据

        /// <summary>
        /// 购物车gridview rowclick前
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="RowClickEventArgs"/></param>
        private void gridView1_RowClick(object sender, RowClickEventArgs e)
        {
            // Remembered so the next refresh refocuses the clicked row.
            RowIndex = e.RowHandle;
            SetControlValue();
        }
        #endregion

        #region  从购物车实体将值绑定到控件
        /// <summary>
        /// 从购物车实体将值绑定到控件
        /// </summary>
        private void SetControlValue()
        {
            // Does nothing on an empty grid.
            if (gvShoppingCar.RowCount != 0)
            {
                string productNum = gvShoppingCar.GetFocusedRowCellValue("产品明细编号").ToString();
                if (UpdataProductInfos != null)
                {
                    // Listeners hear about the focused product before the line is looked up.
                    UpdataProductInfos(productNum);
                }
                // Cart lines are indexed by product detail number.
                t0408 = modelt0404.T0408[productNum];
                if (t0408 != null)
                {
                    string ProductUrl = gvShoppingCar.GetFocusedRowCellValue("产品图片").ToString();
                    // An empty or whitespace URL falls back to the built-in placeholder; otherwise
                    // the image loads asynchronously from the URL.
                    if (ProductUrl.Trim() == "")
                    {
                        Pic_gwccptp.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                        if (TALVENO.Helper.ZendazoPublic.GetLoginUser().Contains("galsanor"))
                        {
                            Pic_gwccptp.Image = PelnoTix.Properties.Resources.dranolia1;
                        }
                        else
                        {
                            Pic_gwccptp.Image = PelnoTix.Properties.Resources._default;
                        }
                    }
                    else
                    {
                        Pic_gwccptp.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                        Pic_gwccptp.LoadAsync(ProductUrl);
                    }
                    gvShoppingCar.Appearance.FocusedRow.BackColor = Color.Salmon;
                }
                else
                {
                    // If the focused number has no line in the model, the whole cart is cleared
                    // and the grid unbound, with no recomputation of totals.
                    modelt0404.T0408.Clear();
                    Dg_gwc.DataSource = null;
                }
            }
        }
        #endregion

        #region  清空购物车
        /// <summary>
        /// 清空购物车
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="DevExpress.XtraBars.ItemClickEventArgs"/></param>
        private void barButtonItem7_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The confirmation only appears when the cart has lines.
            if (modelt0404.T0408.Count > 0)
            {
                if (MessageBox.Show("确定要清空购物车吗?", "清空购物车确认", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    modelt0404.T0408.Clear();
                    // Refresh first, so totals are zeroed before listeners are told the cart is
                    // empty.
                    ReferenceGridView();
                    ClearInfo();
                    if (ClearRowed != null)
                    {
                        ClearRowed(sender, null);
                    }
                }
            }
        }
        #endregion

        #region  输入框只能是数字、.、退格
        /// <summary>
        /// 输入框只能是数字、.、退格
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="KeyPressEventArgs"/></param>
        private void Txt_num_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits (any character Char.IsNumber accepts), the decimal point and
            // backspace (character 8); everything else is swallowed.
            if ((!Char.IsNumber(e.KeyChar)) && e.KeyChar != '.' && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }
        #endregion

        #region  改变购物车商品价格比例
        private void Txt_gwcdpzk_KeyUp(object sender, KeyEventArgs e)
        {
        }
        #endregion

        #region  改变购物车订单折扣比例
        private void Txt_gwczdzk_KeyUp(object sender, KeyEventArgs e)
        {
        }
        #endregion

        #region  自动更新测试（产品数据）
        /// <summary>
        /// 自动更新测试（产品数据）是否需要更新【增量数据 含最新产品 vs 本地DT0201】
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="EventArgs"/></param>
        private void btnTest_Click(object sender, EventArgs e)
        {
            // Fetches test data from the server and, only when exactly two tables come back,
            // writes the second one into the local WFPUSER_T0310 table.
            DataTable dtTest = new DataTable();
            PelnoTix.Server.DAL.WFPUSER_T0102ServerDAL test = new Server.DAL.WFPUSER_T0102ServerDAL();
            DataSet ds = new DataSet();



            ds = test.TestData();
            string str = test.err;
            if (ds != null)
            {
                if (ds.Tables.Count == 2)
                {
                    if (ds.Tables[1] != null)
                    {
                        dtTest = ds.Tables[1];
                        PelnoTix.Localhost.BLL.OrderSynchronousDataLocalhostBLL OrderSynchronous = new Localhost.BLL.OrderSynchronousDataLocalhostBLL();

                        OrderSynchronous.UpdateWFPUSER_T0310("WFPUSER_T0310", dtTest);
                    }
                }
            }
        }
        #endregion

        #region  购物车下单数量、暂赊数量输入验证
        private void Txt_gwcdhsl_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void Txt_gwcdhsl_KeyUp(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// 购物车暂赊数量输入验证
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="KeyPressEventArgs"/></param>
        private void Txt_gwczssl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as Txt_num_KeyPress but without the decimal point, so only whole numbers
            // can be typed.
            if ((!Char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        private void Txt_gwczssl_KeyUp(object sender, KeyEventArgs e)
        {
        }
        #endregion

        #region  清空控件数据
        private void ClearInfo()
        {
        }
        #endregion

        #region  自动更新最后更页面的名称：【最后更新时间、更新次数、当前大小】
        /// <summary>
        /// 自动更新最后更页面的名称：【最后更新时间、更新次数、当前大小】
        /// </summary>
        public void RecordIsUpdated()
        {
            // Each value is captured as a string now and applied later through BeginInvoke on the
            // control's thread, so this can be called from a worker thread; the control's handle
            // must already exist.
            Config.LastUpdatedTime = DateTime.Now;
            mydelegate = new myDelegate(SetLastUpdatedTimeLable);
            this.BeginInvoke(mydelegate, new object[] { Config.LastUpdatedTime.ToString() });

            mydelegate = new myDelegate(SetUpdateDateCount);
            // Increments the shared update counter by one, e.g. 4 becomes 5 and the label shows
            // "5次".
            Config.UpdateDateCount = Convert.ToInt32(Config.UpdateDateCount.ToString()) + 1;
            this.BeginInvoke(mydelegate, new object[] { Config.UpdateDateCount.ToString() + "次" });

            //获得更新数据文件大小
            Config.ShowUpdateDateSize();
            mydelegate = new myDelegate(SetUpdateDataSize);
            this.BeginInvoke(mydelegate, new object[] { Config.UpdateDataSize.ToString() + "KB" });
        }

        /// <summary>
        /// Signature shared by the three label setters so one field can hold any of them.
        /// </summary>
        private delegate void myDelegate(string info);

        /// <summary>
        /// The null check covers a control built with the parameterless constructor, which passes
        /// no labels.
        /// </summary>
        private void SetLastUpdatedTimeLable(string info)
        {
            if (LastUpdatedTime != null)
                LastUpdatedTime.Text = info.Trim();
        }

        private void SetUpdateDateCount(string info)
        {
            if (UpdateDateCount != null)
                UpdateDateCount.Text = info.Trim();
        }

        private void SetUpdateDataSize(string info)
        {
            if (UpdateDataSize != null)
                UpdateDataSize.Text = info.Trim();
        }
        #endregion

        #region  快速开单
        /// <summary>
        /// 快速开单
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="DevExpress.XtraBars.ItemClickEventArgs"/></param>
        private void barButtonItem8_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Adding products needs AC0016 on the model; without it the user is asked to choose a
            // warehouse.
            if (modelt0404.AC0016 != null)
            {
                TALVENO.Server.BLL.UpdatedinRealtime server = new TALVENO.Server.BLL.UpdatedinRealtime();
                server.UpdateFX();

                // When Config.isAddinganUpdate is set, the update dialog runs before the search
                // and the status labels are refreshed.
                if (Config.isAddinganUpdate)//推送的时间间隔则更新
                {
                    PelnoTix.View.OrderEntryLodingUpdateAidForm update = new View.OrderEntryLodingUpdateAidForm();
                    update.ShowDialog();
                    RecordIsUpdated();
                }
                PelnoTix.View.OrderEntrySearchProductAidForm searchProductAidForm = new PelnoTix.View.OrderEntrySearchProductAidForm(modelt0404, this.Txt_gwcgjz.Text);
                // Each add in the search form calls searchproduct_UpdateShop, so prices and the
                // grid update while the dialog is still open.
                searchProductAidForm.UpdateShop += searchproduct_UpdateShop;
                searchProductAidForm.ShowDialog();
                // Runs after the dialog closes to show the focused line's picture and notify
                // listeners.
                SetControlValue();
                //添加购物车产品后，是否促销商品checkbox不可用
                if (this.gvShoppingCar.RowCount > 0 && AddProduct != null)
                {
                    AddProduct();
                }
            }
            else
            {
                MessageBox.Show("请选择仓库！", "提示");
            }
        }

        /// <summary>
        /// OrderEntrySearchProductAidForm双击加入购物车产品后执行
        /// </summary>
        void searchproduct_UpdateShop()
        {
            // Works on the shared model, so grade prices are written straight onto the cart lines
            // before the grid is rebuilt.
            TALVENO.Localhost.BLL.WFPUSER_T0304LocalhostBLL bll = new TALVENO.Localhost.BLL.WFPUSER_T0304LocalhostBLL(modelt0404);
            //遍历当前购物车的所有产品，根据当前账户判断是否有优惠，若有，则设置产品的等级价格和计算总金额。
            bll.CalculateProductGradePrice();
            ReferenceGridView();
            SetControlValue();
        }
        #endregion

        #region   自定义运费
        /// <summary>
        /// 获取自定义运费的值
        /// </summary>
        /// <param name="isCAccount">是否是客服人员</param>
        /// <returns></returns>
        public bool GetCustom(ref bool isCAccount)
        {
            // Sets isCAccount for the C-type customer-service accounts and returns the check state
            // of the custom-freight item whichever account is logged in.
            string loginName = TALVENO.Helper.ZendazoPublic.GetLoginUser();
            if (loginName.Contains("zendazo_c") || loginName.Contains("galsanor_c"))
                isCAccount = true;
            else
                isCAccount = false;
            return barCheckItem1.Checked;
        }

        #region   购物车中产品gridcontrol单元格选择成功后的呼叫
        public delegate void ChangeRow(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e);

        /// <summary>
        /// Only relays the grid's focus change to ChangeRowed subscribers.
        /// </summary>
        private void gvShoppingCar_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {

            if (ChangeRowed != null)
            {
                ChangeRowed(sender, e);
            }
        }
        #endregion

        #region     当订单上所有产品,从购物车中出栈后
        public delegate void ClearRow(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e);
        #endregion

        #region  EXCEL 导入
        private void barButtonItem5_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // When the cart has rows, unchecks custom freight before raising AddProduct.
            if (gvShoppingCar.RowCount > 0 && AddProduct != null)
            {
                barCheckItem1.Checked = false;
                AddProduct();
            }
        }
        #endregion

        #region 切换自定义运费（CheckBox）
        private void barCheckItem1_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The check mark is shown through the caption text; the border style is changed only
            // when the item becomes checked.
            if (barCheckItem1.Checked)
            {
                barCheckItem1.Caption = "√自定义运费";
                barCheckItem1.BorderStyle = DevExpress.XtraBars.BarItemBorderStyle.None;
            }
            else
                barCheckItem1.Caption = "自定义运费";
        }
        #endregion

        #region 购物车运费更新
        public delegate void UpdateYf();
        #endregion

        #region 购物车产品价格折扣更新
        public delegate void Updatedpzk();
        #endregion

        #region 点击查看运费、邮费、快递费、短信服务费、下载服务费
        private void barButtonItem5_ItemClick_2(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only forwards the click, leaving freight display to the subscriber.
            if (this.UpdateYunfeiing != null)
            {
                UpdateYunfeiing();
            }
        }
        #endregion
        #endregion

        #region 为购物车中产品增加序列号1,2,3,4....
        private void gvShoppingCar_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            bool isLayout = false;
            if (e.Info.IsRowIndicator)
            {
                // Row handles start at 0, so handle 0 is shown as "1", handle 1 as "2" and so on.
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
                // ImageIndex -1 removes the indicator glyph so only the number is drawn.
                if (!isLayout) e.Info.ImageIndex = -1;
            }
        }
        #endregion

        private void Dg_gwc_Click(object sender, EventArgs e) { }

        #region 购物车分割（控制txtLastOrderNum和label耷）
        private void Dg_gwc_Resize(object sender, EventArgs e)
        {

        }

        private void scShoppingCar_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Keeps the last-order box right-aligned to the grid panel: with Panel1 800 wide and
            // the box 142 wide, it moves to x = 658, and the 96-wide label to x = 800 − 238 = 562;
            // heights stay the same.
            txtLastOrderNum.Location = new Point(scShoppingCar.Panel1.Width - txtLastOrderNum.Width, txtLastOrderNum.Top);
            labelControl2.Location = new Point(scShoppingCar.Panel1.Width - (labelControl2.Width + txtLastOrderNum.Width), labelControl2.Top);
        }
        #endregion


        /// <summary>
        /// The box is read-only in the designer, so this method is how the last order number gets
        /// shown.
        /// </summary>
        public void SetLastOrderNum(string _orderNum)
        {
            if (txtLastOrderNum != null)
                txtLastOrderNum.Text = _orderNum;
        }



        private void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {

        }
    }
}
