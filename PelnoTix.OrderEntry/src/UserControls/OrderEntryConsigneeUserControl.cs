/*
 * Keeps an order's consignee data (buyer, contact, address, store, logistics, invoice, notes and
 * flags) in step with the shared WFPUSER_T0404Model that the caller passes in. Almost every editor
 * change goes through Text_change, which trims the inputs, copies them into the model, moves the
 * region names out of the typed address and raises OperaChangedab0008. Customers come from server
 * or local tables into model113, which backs the keyword lookup. Choosing a row there fills the
 * fields and recomputes grade prices. The model must be supplied, by the model constructor or
 * InitializeLoad, before Load runs: Load restores saved check states, and their change handlers
 * write to the model.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using TALVENO.Controls;
using TALVENO.Helper;
using TALVENO.Localhost.BLL;
using TALVENO.Localhost.BLL.Helper;
using TALVENO.MODEL;
using TALVENO.Server.BLL;
using PelnoTix.Helper;
using PelnoTix.View;

namespace PelnoTix.UserControls
{
    public partial class OrderEntryConsigneeUserControl : UserControl
    {
        #region 定义事件委托
        /// <summary>
        /// 定义委托
        /// </summary>
        public delegate void UpdateYF();
        /// <summary>
        /// 推荐更新运费
        /// </summary>
        public event UpdateYF UpdateYFed;

        /// <summary>
        /// 定义委托
        /// </summary>
        public delegate void OperaChangedAB0008();
        /// <summary>
        /// 保留库存
        /// </summary>
        public event OperaChangedAB0008 OperaChangedab0008;
        #endregion

        #region 数据初始化
        /// <summary>
        /// Customer rows behind txtKeyWord. It is readonly, so the lookup stays bound to this one
        /// instance. SetKeyWordPosition and Txt_shrgjz_EditDataLookup both fill it. Its columns are
        /// created only once, from the first result set, and rows are added by position from
        /// ItemArray.
        /// </summary>
        readonly DataTable model113 = new DataTable("113");
        private OrderEntryMainForm _MainForm = null;
        /// <summary>
        /// Supplies the province, city and district lists through SelectProvinceInfo; a parent id
        /// of "0" returns the provinces.
        /// </summary>
        PelnoTix.Server.BLL.WFPUSER_T1121ServerBLL serverBLL = new PelnoTix.Server.BLL.WFPUSER_T1121ServerBLL();
        private WFPUSER_T0404Model modelt0404 = null;
        public WFPUSER_T0910Model modelt0910;
        /// <summary>
        /// Search text for customer lookups, updated by txtKeyWord_TextChanged from whichever
        /// keyword lookup raised it.
        /// </summary>
        string KeyWord = "";
        private bool isChange = false;

        /// <summary>
        /// 购物车
        /// </summary>
        private OrderEntryShoppingCartUserControl shoppingcar;

        /// <summary>
        /// Must be assigned before a customer is chosen in the lookup, because
        /// Txt_shrgjz_EditValueChanging calls ReferenceGridView on it after every value change.
        /// </summary>
        public OrderEntryShoppingCartUserControl ShoppingCar
        {
            get { return shoppingcar; }
            set { shoppingcar = value; }
        }

        /// <summary>
        /// Stores the model first, so that handlers raised later by Load or by selection changes
        /// have a model to write to.
        /// </summary>
        public OrderEntryConsigneeUserControl(WFPUSER_T0404Model modelt0404)
        {
            InitializeComponent();
            #region 初始化数据
            Txt_shrshr.Text = "";
            this.modelt0404 = modelt0404;

            Txt_shrssdp.SelectedIndex = -1;
            Txt_shrpswl.SelectedIndex = -1;
            #endregion
        }

        /// <summary>
        /// Leaves the model null; InitializeLoad must run before any handler that touches the
        /// model.
        /// </summary>
        public OrderEntryConsigneeUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the control for a new order: it stores the model, sets the order-merge date,
        /// applies user restrictions, binds provinces, stores and logistics, and finally loads the
        /// customer lookup.
        /// </summary>
        public void InitializeLoad(WFPUSER_T0404Model modelt0404)
        {
            #region 初始化数据
            // Selects the free-text parsing mode of simpleButton2_Click by default.
            this.boxSearchType.Text = "数据分析";
            Txt_shrshr.Text = "";
            this.modelt0404 = modelt0404;
            // With smart-express calculation on, AQ0021 becomes 1900-01-01; otherwise it is the
            // current time, cut to whole seconds by the format-and-parse round trip.
            if (chk_Znkd.Checked) this.modelt0404.AQ0021 = DateTime.Parse(Convert.ToDateTime("1900-01-01").ToString("yyyy-MM-dd"));
            else this.modelt0404.AQ0021 = modelt0404.AQ0021 = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            //客服没有标签操作权限，不允许编辑内部便签
            if (EdbPublic.GetLoginUser().Contains("edb_c") || EdbPublic.GetLoginUser().Contains("ecj_c"))
            {
                // Logins containing either marker cannot edit the internal note.
                txtBianQian.Enabled = false;
            }

            Txt_shrssdp.SelectedIndex = -1;
            Txt_shrpswl.SelectedIndex = -1;

            // Table 1 of the result holds the rows; objjc is shown and objid is the key that
            // cmbsheng_SelectedIndexChanged uses to load cities.
            cmbsheng.DataSource = serverBLL.SelectProvinceInfo("0").Tables[1];
            cmbsheng.DisplayMember = "objjc";
            cmbsheng.ValueMember = "objid";

            #region 绑定快递到控件

            BindStoreInfo();
            #endregion

            #region 绑定物流到控件

            BindExpressInfo();
            #endregion
            #endregion
            SynchronizationDataServerBLL.UpdateClientInfo();
            // Runs last, after the client info update, so the customer list is built from the
            // updated data.
            SetKeyWordPosition();
        }

        /// <summary>
        /// Loads up to 100 customers into model113, binds them to txtKeyWord, then moves the
        /// keyword lookup and the member card field into the slots of the hidden lblhy/txthy and
        /// lblgjz/txtgjz.
        /// </summary>
        public void SetKeyWordPosition()
        {
            WFPUSER_C1103LocalhostBLL wfpuser_c1103localhostBLL = new WFPUSER_C1103LocalhostBLL();
            DataTable sel = new DataTable();
            bool keqicusStated = false; //如果有权限查看客户
            DataTable userCusPower = new DataTable(); //查看客户权限
            userCusPower = wfpuser_c1103localhostBLL.SelectIsDisplayCustomersByUser();

            WFPUSER_C1103ServerBLL c1103ServerBLL = new WFPUSER_C1103ServerBLL();
            DataSet ds = null;
            //如果存在客户权限
            if (userCusPower != null && userCusPower.Rows.Count == 1)
            {
                //如果客户权限为查看客户，先设置为false，有权限后设置为true
                if (userCusPower.Rows[0]["objjc"].ToString() == "1")
                {
                    // Viewing customers needs exactly one permission row whose objjc is "1"; any
                    // other result takes the restricted queries below.
                    keqicusStated = true; //有权限
                }
            }

            if (keqicusStated)
            {
                if (Config.isDownloadCustomerData)
                {
                    // In server mode the permission flag "1" or "0" is passed through; 100 caps
                    // the row count.
                    ds = c1103ServerBLL.SelectCustomersInfo("1", KeyWord.Trim(), "100");
                    if (ds != null && ds.Tables[1] != null)
                    {
                        sel = ds.Tables[1];
                    }
                }
                else
                {
                    sel = wfpuser_c1103localhostBLL.SelectCustomerInfoTopByUser("", 100);
                }
            }
            else
            {
                if (Config.isDownloadCustomerData)
                {
                    ds = c1103ServerBLL.SelectCustomersInfo("0", KeyWord.Trim(), "100");
                    if (ds != null && ds.Tables[1] != null)
                    {
                        sel = ds.Tables[1];
                    }
                }
                else
                {
                    try
                    {
                        sel = wfpuser_c1103localhostBLL.SelectCustomerInfoTop("", 100);
                    }
                    catch
                    {
                        // A failing local query is taken to mean the local tables are missing;
                        // they are created and the query runs once more, and a second failure
                        // propagates.
                        CreateLocalTable.CreateTable();
                        sel = wfpuser_c1103localhostBLL.SelectCustomerInfoTop("", 100);
                    }
                }
            }

            // Column names are copied without types, so every model113 column has the default
            // string type.
            if (model113.Columns.Count < 1)
            {
                foreach (DataColumn column in sel.Columns)
                {
                    model113.Columns.Add(column.ColumnName);
                }
            }

            // Rows are appended to whatever model113 already holds; this method does not clear it.
            foreach (DataRow row in sel.Rows)
            {
                model113.Rows.Add(row.ItemArray);
            }

            // These hidden columns stay in each row, so Txt_shrgjz_EditValueChanging can still
            // read 客户等级编号 from SelectRow.
            txtKeyWord.DataSource = model113;
            txtKeyWord.DisplayMember = "客户收货人";
            txtKeyWord.hidenColumns.Add("客户等级编号");
            txtKeyWord.hidenColumns.Add("密码");
            txtKeyWord.hidenColumns.Add("objid");
            txtKeyWord.hidenColumns.Add("省市编号");

            //生成一个区域
            lblKeyWord.Location = new Point(lblhy.Left + 12, lblhy.Top + lblhy.Height + 5);
            // With the designer geometry, lblKeyWord goes to (5+12, 15+14+5) = (17, 34) and
            // txtKeyWord to (58, 12+21) = (58, 33), just below the hidden member card row.
            txtKeyWord.Location = new Point(txthy.Left, txthy.Top + txthy.Height);

            lblKeyWord.Visible = true;
            txtKeyWord.Visible = true;

            // In the same way, Lbl_shrhykh goes to (174-7, 34) = (167, 34) and Txt_shrhykh to
            // (216, 33), which moves the member card into the column beside the keyword lookup.
            Lbl_shrhykh.Location = new Point(lblgjz.Left - 7, lblgjz.Top + lblgjz.Height + 5);
            Txt_shrhykh.Location = new Point(txtgjz.Left, txtgjz.Top + txtgjz.Height);
        }

        /// <summary>
        /// Binds the stores of the main account: objjc is shown and Objname is the value that
        /// Text_change writes to AD0527.
        /// </summary>
        public void BindStoreInfo()
        {
            WFPUSER_T0527LocalhostBLL currBll = new WFPUSER_T0527LocalhostBLL();
            try
            {
                DataTable temp = new DataTable();
                EdbPublic edb = new EdbPublic();
                temp = edb.DataCode(currBll.SelectShopInfoByUserName(OrderEntryPeopleUserControl.zendazo_cMainAccount));
                // An empty list clears the model's store and warns the user; the empty table is
                // still bound.
                if (temp != null && temp.Rows.Count == 0)
                {
                    modelt0404.AD0527 = "";
                    MessageBox.Show("没有店铺数据，请检查是否有权限！", "提示");
                }
                Txt_shrssdp.DataSource = temp;
                Txt_shrssdp.DisplayMember = "objjc";
                Txt_shrssdp.ValueMember = "Objname";
                // Setting -1 raises SelectedIndexChanged, and so Text_change, which selects index
                // 0 again whenever nothing is selected and the list has items.
                Txt_shrssdp.SelectedIndex = -1;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Binds the logistics of the main account; Objname becomes AD0006 in Text_change.
        /// </summary>
        public void BindExpressInfo()
        {
            WFPCODE_TD0006LocalhostBLL currBll = new WFPCODE_TD0006LocalhostBLL();
            Txt_shrpswl.DataSource = currBll.SelectLogisticsListByUserName(OrderEntryPeopleUserControl.zendazo_cMainAccount);
            Txt_shrpswl.DisplayMember = "objjc";
            Txt_shrpswl.ValueMember = "Objname";
            Txt_shrpswl.SelectedIndex = -1;
        }
        #endregion

        /// <summary>
        /// Fills the consignee from Txt_shrsjfx in the mode chosen in boxSearchType. The checks use
        /// Contains in this order: free-text parse, order number, external platform number, express
        /// tracking number.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            #region 快递单贴到系统识别
            PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL currBll = null;
            if (boxSearchType.Text.Contains("数据分析"))
            {
                currBll = new PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL();
                // ASCII commas become full-width ones, so both kinds separate fields; for example
                // "a,b，c,d,e" splits into 5 parts.
                string cStr = Txt_shrsjfx.Text.Replace(',', '，');
                string[] array = cStr.Split('，');
                // Exactly five parts are required, in the order name, mobile, phone, address,
                // postcode; any other count only shows the format message.
                if (array.Length == 5)
                {
                    Txt_shrshr.Text = array[0];//输入姓名

                    Txt_shrsj.Text = array[1];//输入手机
                    Txt_shrdh.Text = array[2];//输入电话
                    Txt_shrdz.Text = array[3];//输入地址
                    Txt_shryb.Text = array[4];//输入邮编

                    // The server derives province, city and district from the address text;
                    // columns 0, 1 and 2 of the first row are shown in the three region combos.
                    DataSet ds = currBll.SelectProvinceCity(array[3]);//检测是否有省市信息
                    if (ds.Tables.Count > 1)
                    {
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            cmbsheng.Text = ds.Tables[1].Rows[0][0].ToString();
                            cmbshi.Text = ds.Tables[1].Rows[0][1].ToString();
                            cmbqu.Text = ds.Tables[1].Rows[0][2].ToString();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("输入格式必须如下:\r\n收货人，手机，电话，地址，邮编");
                }
            }
            /* 订单编号查找 */
            else if (boxSearchType.Text.Contains("订单编号"))
            {
                // The number goes in the first of the three SelectUserInfo slots; the other modes
                // use the second and third slots.
                currBll = new PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL();
                DataSet ds = currBll.SelectUserInfo(Txt_shrsjfx.Text.Trim(), "", "");
                // When the server reports an error, nothing is filled and no message is shown.
                if (string.IsNullOrEmpty(currBll.Err))
                {
                    if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                    {
                        Txt_shrmjid.Text = ds.Tables[1].Rows[0]["买家ID"].ToString().Trim();
                        Txt_shrshr.Text = ds.Tables[1].Rows[0]["收货人"].ToString().Trim();
                        Txt_shrsj.Text = ds.Tables[1].Rows[0]["手机"].ToString().Trim();
                        Txt_shrdh.Text = ds.Tables[1].Rows[0]["电话"].ToString().Trim();
                        Txt_shrdz.Text = ds.Tables[1].Rows[0]["地址"].ToString().Trim();
                        Txt_shryb.Text = ds.Tables[1].Rows[0]["邮编"].ToString().Trim();
                        cmbsheng.Text = ds.Tables[1].Rows[0]["省"].ToString().Trim();
                        cmbshi.Text = ds.Tables[1].Rows[0]["市"].ToString().Trim();
                        cmbqu.Text = ds.Tables[1].Rows[0]["区"].ToString().Trim();

                        // The order stores codes (objname); the loops below map them to the
                        // display text objjc of the bound store and logistics tables.
                        string db_Name = ds.Tables[1].Rows[0]["所属店铺"].ToString().Trim();
                        string ps_wl = ds.Tables[1].Rows[0]["派送物流"].ToString().Trim();
                        DataTable tmpdb = Txt_shrssdp.DataSource as DataTable;
                        if (tmpdb != null)
                        {
                            Txt_shrssdp.Text = "";
                            // The text is cleared first, so an unknown code leaves the combo
                            // empty; if several rows match, the last one wins.
                            for (int i = 0; i < tmpdb.Rows.Count; i++)
                            {
                                if (tmpdb.Rows[i]["objname"].ToString().Trim() == db_Name)
                                {
                                    Txt_shrssdp.Text = tmpdb.Rows[i]["objjc"].ToString().Trim();
                                }
                            }
                        }
                        DataTable tmpwl = Txt_shrpswl.DataSource as DataTable;
                        if (tmpwl != null)
                        {
                            Txt_shrpswl.Text = "";
                            for (int i = 0; i < tmpwl.Rows.Count; i++)
                            {
                                if (tmpwl.Rows[i]["objname"].ToString().Trim() == ps_wl)
                                {
                                    Txt_shrpswl.Text = tmpwl.Rows[i]["objjc"].ToString().Trim();
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("订单编号不存在，请重新录入。", "提示");
                    }
                }
            }
            /* 外部平台编号（原始单号）查找 */
            else if (boxSearchType.Text.Contains("外部平台编号"))
            {
                // Same fill and code mapping as the order number branch, keyed by the external
                // platform number.
                currBll = new PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL();
                DataSet ds = currBll.SelectUserInfo("", Txt_shrsjfx.Text.Trim(), "");
                if (string.IsNullOrEmpty(currBll.Err))
                {
                    if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                    {
                        Txt_shrmjid.Text = ds.Tables[1].Rows[0]["买家ID"].ToString().Trim();
                        Txt_shrshr.Text = ds.Tables[1].Rows[0]["收货人"].ToString().Trim();
                        Txt_shrsj.Text = ds.Tables[1].Rows[0]["手机"].ToString().Trim();
                        Txt_shrdh.Text = ds.Tables[1].Rows[0]["电话"].ToString().Trim();
                        Txt_shrdz.Text = ds.Tables[1].Rows[0]["地址"].ToString().Trim();
                        Txt_shryb.Text = ds.Tables[1].Rows[0]["邮编"].ToString().Trim();
                        cmbsheng.Text = ds.Tables[1].Rows[0]["省"].ToString().Trim();
                        cmbshi.Text = ds.Tables[1].Rows[0]["市"].ToString().Trim();
                        cmbqu.Text = ds.Tables[1].Rows[0]["区"].ToString().Trim();

                        string db_Name = ds.Tables[1].Rows[0]["所属店铺"].ToString().Trim();
                        string ps_wl = ds.Tables[1].Rows[0]["派送物流"].ToString().Trim();
                        DataTable tmpdb = Txt_shrssdp.DataSource as DataTable;
                        if (tmpdb != null)
                        {
                            Txt_shrssdp.Text = "";
                            for (int i = 0; i < tmpdb.Rows.Count; i++)
                            {
                                if (tmpdb.Rows[i]["objname"].ToString().Trim() == db_Name)
                                {
                                    Txt_shrssdp.Text = tmpdb.Rows[i]["objjc"].ToString().Trim();
                                }
                            }
                        }
                        DataTable tmpwl = Txt_shrpswl.DataSource as DataTable;
                        if (tmpwl != null)
                        {
                            Txt_shrpswl.Text = "";
                            for (int i = 0; i < tmpwl.Rows.Count; i++)
                            {
                                if (tmpwl.Rows[i]["objname"].ToString().Trim() == ps_wl)
                                {
                                    Txt_shrpswl.Text = tmpwl.Rows[i]["objjc"].ToString().Trim();
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("外部平台编号不存在，请重新录入。", "提示");
                    }
                }
            }
            /* 快递单号查找 */
            else if (boxSearchType.Text.Contains("快递单号"))
            {
                // Same fill and code mapping, keyed by the express tracking number.
                currBll = new PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL();
                DataSet ds = currBll.SelectUserInfo("", "", Txt_shrsjfx.Text.Trim());
                if (string.IsNullOrEmpty(currBll.Err))
                {
                    if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                    {
                        Txt_shrmjid.Text = ds.Tables[1].Rows[0]["买家ID"].ToString().Trim();
                        Txt_shrshr.Text = ds.Tables[1].Rows[0]["收货人"].ToString().Trim();
                        Txt_shrsj.Text = ds.Tables[1].Rows[0]["手机"].ToString().Trim();
                        Txt_shrdh.Text = ds.Tables[1].Rows[0]["电话"].ToString().Trim();
                        Txt_shrdz.Text = ds.Tables[1].Rows[0]["地址"].ToString().Trim();
                        Txt_shryb.Text = ds.Tables[1].Rows[0]["邮编"].ToString().Trim();
                        cmbsheng.Text = ds.Tables[1].Rows[0]["省"].ToString().Trim();
                        cmbshi.Text = ds.Tables[1].Rows[0]["市"].ToString().Trim();
                        cmbqu.Text = ds.Tables[1].Rows[0]["区"].ToString().Trim();

                        string db_Name = ds.Tables[1].Rows[0]["所属店铺"].ToString().Trim();
                        string ps_wl = ds.Tables[1].Rows[0]["派送物流"].ToString().Trim();
                        DataTable tmpdb = Txt_shrssdp.DataSource as DataTable;
                        if (tmpdb != null)
                        {
                            Txt_shrssdp.Text = "";
                            for (int i = 0; i < tmpdb.Rows.Count; i++)
                            {
                                if (tmpdb.Rows[i]["objname"].ToString().Trim() == db_Name)
                                {
                                    Txt_shrssdp.Text = tmpdb.Rows[i]["objjc"].ToString().Trim();
                                }
                            }
                        }
                        DataTable tmpwl = Txt_shrpswl.DataSource as DataTable;
                        if (tmpwl != null)
                        {
                            Txt_shrpswl.Text = "";
                            for (int i = 0; i < tmpwl.Rows.Count; i++)
                            {
                                if (tmpwl.Rows[i]["objname"].ToString().Trim() == ps_wl)
                                {
                                    Txt_shrpswl.Text = tmpwl.Rows[i]["objjc"].ToString().Trim();
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("快递单号不存在，请重新录入。", "提示");
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Checking opens the modal invoice dialog on the shared model and then sets the box from
        /// modelt0404.AB0003. If the dialog leaves AB0003 false, the box unchecks, this handler
        /// runs again, and the else branch clears the invoice fields.
        /// </summary>
        private void Txt_shrkfp_CheckedChanged(object sender, EventArgs e)
        {
            if (Chk_shrkfp.Checked)
            {
                OrderEntryInvoiceSettingAidForm form = new OrderEntryInvoiceSettingAidForm(modelt0404);
                form.SetModel += new OrderEntryInvoiceSettingAidForm.mydelegate(invoiceset_SetModel);
                form.ShowDialog();
                Chk_shrkfp.Checked = modelt0404.AB0003;
            }
            else
            {
                // Clears the invoice flag, its text fields and the amount, so the order carries no
                // invoice data.
                modelt0404.AB0003 = false;
                modelt0404.EC0981 = "";
                modelt0404.TC0262 = "";
                modelt0404.ED1011 = "";
                modelt0404.TC0035 = "";
                modelt0404.EM0934 = 0;
            }
        }

        /// <summary>
        /// Receives the invoice detail model from the dialog's SetModel event; it stays in the
        /// public modelt0910 field for the caller.
        /// </summary>
        void invoiceset_SetModel(WFPUSER_T0910Model model0910)
        {
            modelt0910 = model0910;
        }


        private void BindProvinces()
        {
            try
            {
                WFPUSER_T1121LocalhostBLL currBll = new WFPUSER_T1121LocalhostBLL();
                EdbPublic edb = new EdbPublic();
                Txt_shrshss.DataSource = edb.DataCode(currBll.SelectAdministrativeDivision());
                Txt_shrshss.DisplayMember = "objjc";
                Txt_shrshss.ValueMember = "Objname";
                Txt_shrshss.Items.Add("");
                Txt_shrshss.SelectedIndex = -1;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Runs when the keyword lookup value changes. When a customer row is selected, it copies
        /// that customer into the fields and the model, recomputes prices, and then always
        /// refreshes the shopping cart grid.
        /// </summary>
        private void Txt_shrgjz_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                if (txtKeyWord.SelectRow != null)
                {
                    // The same buyer ID means the same customer is already loaded, so the fill and
                    // the price recomputation are skipped; the cart refresh is skipped as well.
                    if (Txt_shrmjid.Text == txtKeyWord.SelectRow["买家ID"].ToString()) return;

                    // Txt_shrmjid's TextChanged clears TC0348 and EC0151, so the grade and
                    // customer code further down must be set after this line.
                    Txt_shrmjid.Text = txtKeyWord.SelectRow["买家ID"].ToString();
                    Txt_shrhykh.Text = txtKeyWord.SelectRow["会员卡号"].ToString();
                    Txt_shrshr.Text = txtKeyWord.SelectRow["客户收货人"].ToString();
                    Txt_shrsj.Text = txtKeyWord.SelectRow["手机"].ToString();
                    Txt_shrdh.Text = txtKeyWord.SelectRow["联系电话"].ToString();
                    Txt_shrdz.Text = txtKeyWord.SelectRow["收货地址"].ToString();

                    // The region combos come from a server parse of the address, not from the
                    // customer row; when nothing matches they keep their old text.
                    PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL currBll = new PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL();
                    DataSet ds = currBll.SelectProvinceCity(Txt_shrdz.Text);//检测是否有省市信息
                    if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                    {
                        cmbsheng.Text = ds.Tables[1].Rows[0][0].ToString();
                        cmbshi.Text = ds.Tables[1].Rows[0][1].ToString();
                        cmbqu.Text = ds.Tables[1].Rows[0][2].ToString();
                    }
                    Txt_shryb.Text = txtKeyWord.SelectRow["邮编"].ToString();
                    int cityCode;
                    // A numeric 省 value is taken as a division code and selected by value in the
                    // hidden Txt_shrshss; otherwise it is matched as display text.
                    string city = txtKeyWord.SelectRow["省"].ToString();
                    if (int.TryParse(city, out cityCode))
                    {
                        Txt_shrshss.SelectedValue = city.Trim();
                    }
                    else
                    {
                        Txt_shrshss.Text = city.Trim();
                    }

                    modelt0404.TC0348 = txtKeyWord.SelectRow["客户等级编号"].ToString();
                    modelt0404.EC0151 = txtKeyWord.SelectRow["客户编码"].ToString();

                    // Runs only after the grade code is set, because the price calculation reads
                    // the model.
                    UpdateT0408Price();
                }

                ShoppingCar.ReferenceGridView();
            }
            catch (Exception ex)
            {
                // This row-removed message is suppressed because Txt_shrgjz_EditDataLookup clears
                // model113 while the lookup may still hold an old row; any other error is shown.
                if (!ex.Message.Contains("此行已从表中移除并且没有任何数据"))
                    MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reloads model113 with up to 100 customers matching KeyWord, choosing server or local and
        /// the permission variant just as SetKeyWordPosition does. When nothing is found, it falls
        /// back to a synchronization query.
        /// </summary>
        private void Txt_shrgjz_EditDataLookup()
        {
            WFPUSER_C1103LocalhostBLL currBll = new WFPUSER_C1103LocalhostBLL();
            DataTable sel = new DataTable();

            DataSet ds = null;
            // Only rows are cleared; columns stay, so later result sets must have the same column
            // order as the first one.
            model113.Rows.Clear();

            WFPUSER_C1103ServerBLL c1103ServerBLL = new WFPUSER_C1103ServerBLL();
            if (SynchronizationDataServerBLL.IsKhqx == true)
            {
                if (Config.isDownloadCustomerData)
                {
                    ds = c1103ServerBLL.SelectCustomersInfo("1", KeyWord.Trim(), "100");
                    if (ds != null && ds.Tables[1] != null)
                    {
                        sel = ds.Tables[1];
                    }
                }
                else
                {
                    sel = currBll.SelectCustomerInfoTopByUser(KeyWord.Trim(), 100);
                }
            }
            else
            {
                if (Config.isDownloadCustomerData)
                {
                    ds = c1103ServerBLL.SelectCustomersInfo("0", KeyWord.Trim(), "100");
                    if (ds != null && ds.Tables[1] != null)
                    {
                        sel = ds.Tables[1];
                    }
                }
                else
                {
                    sel = currBll.SelectCustomerInfoTop(KeyWord.Trim(), 100);
                }
            }

            if (model113.Columns.Count < 1)
            {
                foreach (DataColumn column in sel.Columns)
                {
                    model113.Columns.Add(column.ColumnName);
                }
            }
            foreach (DataRow row in sel.Rows)
            {
                if (row.ItemArray != null)
                model113.Rows.Add(row.ItemArray);
            }

            // The fallback sends a one-row table with the keyword under 用户KEY, asking for rows 0
            // to 100; its rows are appended by position, so its columns must line up with
            // model113.
            if (sel.Rows.Count == 0)
            {
                AllWaitingSynchronizationDataServerBLL awsdsb = new AllWaitingSynchronizationDataServerBLL();
                DataSet dsNew = new DataSet();
                DataTable paramTable = new DataTable();
                paramTable.Columns.Add("用户KEY", typeof(string));

                DataRow newRow = paramTable.NewRow();
                newRow[0] = KeyWord;
                paramTable.Rows.Add(newRow);
                dsNew.Tables.Add(paramTable);

                dsNew = awsdsb.GetUSR_T0904_08(dsNew, 0, 100);
                if (dsNew.Tables.Count > 1)
                {
                    foreach (DataRow row in dsNew.Tables[1].Rows)
                    {
                        if (row.ItemArray != null)
                            model113.Rows.Add(row.ItemArray);
                    }
                }
            }
        }

        /// <summary>
        /// Shared change handler. It copies the trimmed inputs, the store, logistics, SMS flag and
        /// region names into modelt0404, raises OperaChangedab0008, then rebuilds the full address
        /// EC0142 and leaves only the street part in Txt_shrdz.
        /// </summary>
        private void Text_change(object sender, EventArgs e)
        {
            #region 校验
            // Writing the trimmed text back into each editor can raise that editor's change events
            // again, and so run this method again.
            modelt0404.AC0543 = Txt_shrmjid.Text.Trim(); //买家ID
            Txt_shrmjid.Text = modelt0404.AC0543;
            modelt0404.AC0020 = Txt_shrshr.Text.Trim(); //买家名称
            Txt_shrshr.Text = modelt0404.AC0020;
            modelt0404.EC0514 = Txt_shrsj.Text.Trim(); //手机号码
            Txt_shrsj.Text = modelt0404.EC0514;
            modelt0404.EC0141 = Txt_shrdh.Text.Trim(); //联系电话
            Txt_shrdh.Text = modelt0404.EC0141;
            modelt0404.EC0516 = Txt_shryb.Text.Trim(); //邮编
            Txt_shryb.Text = modelt0404.EC0516;

            // While binding is still in progress, SelectedValue can be the DataRowView itself; its
            // type name is removed so that no row object text reaches AD0006.
            if (Txt_shrpswl.SelectedValue != null)
            {
                modelt0404.AD0006 = Txt_shrpswl.SelectedValue.ToString().Replace("System.Data.DataRowView", ""); //派送物流
            }
            else
            {
                modelt0404.AD0006 = "";
            }
            // A store is always forced when any exist: with no selection, index 0 is chosen, which
            // runs this handler again through Txt_shrssdp's SelectedIndexChanged.
            if (Txt_shrssdp.SelectedValue == null)
            {
                modelt0404.AD0527 = "";
                if (Txt_shrssdp.Items.Count > 0)
                    Txt_shrssdp.SelectedIndex = 0;
            }
            if (Txt_shrssdp.SelectedValue != null)
            {
                modelt0404.AD0527 = Txt_shrssdp.SelectedValue.ToString();
            }

            // The SMS flag is copied before the event, so subscribers see the current state.
            modelt0404.AB0008 = Chk_shrdxtz.Checked;

            //预留库存
            if (OperaChangedab0008 != null)
            {
                OperaChangedab0008();
            }
            if (cmbsheng.Text != null)
            {
                modelt0404.ED1000 = cmbsheng.Text.ToString();
            }
            if (cmbshi.Text != null)
            {
                modelt0404.ED1001 = cmbshi.Text.ToString();
            }
            if (cmbqu.Text != null)
            {
                modelt0404.ED1002 = cmbqu.Text.ToString();
            }
            #endregion
            string strDz = Txt_shrdz.Text.Trim();
            string strXxdz = string.Empty;
            int index;
            // The deepest filled region level is searched for in the address: district, else city,
            // else province.
            if (!string.Empty.Equals(cmbqu.Text))
            {
                try
                {
                    string xxdz;
                    xxdz = cmbqu.Text;
                    index = strDz.IndexOf(xxdz);
                    // A region name that is missing, or that starts the address, ends the method
                    // early; EC0142 and Txt_shrdz then stay as they were.
                    if (index == -1 || index == 0)
                        return;
                    // Keeps the text after the region name; for example, with address
                    // "浙江省杭州市西湖区文三路1号" and district "西湖区", the index is 6 and the result is
                    // "文三路1号".
                    strXxdz = strDz.Substring(index + xxdz.Length, strDz.Length - index - xxdz.Length);
                }
                catch (Exception)
                {
                }
            }
            else if (!string.Empty.Equals(cmbshi.Text))
            {
                try
                {
                    string xxdz;
                    xxdz = cmbshi.Text;
                    index = strDz.IndexOf(xxdz);
                    if (index == -1 || index == 0)
                        return;
                    strXxdz = strDz.Substring(index + xxdz.Length, strDz.Length - index - xxdz.Length);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                try
                {
                    string xxdz;
                    xxdz = cmbsheng.Text;
                    index = strDz.IndexOf(xxdz);
                    if (index == -1 || index == 0)
                        return;
                    strXxdz = strDz.Substring(index + xxdz.Length, strDz.Length - index - xxdz.Length);
                }
                catch (Exception)
                {
                }
            }
            // Uses strDz, the address before the split, so the region names appear before the full
            // typed address.
            modelt0404.EC0142 = cmbsheng.Text + cmbshi.Text + cmbqu.Text + strDz;
            // Setting the street part raises Txt_shrdz's change events, so this method runs again;
            // that pass normally exits early because the region name has gone from the text.
            Txt_shrdz.Text = strXxdz;
        }

        /// <summary>
        /// A manually changed buyer ID drops the customer grade and code linked to the earlier
        /// customer.
        /// </summary>
        private void Txt_shrmjid_TextChanged(object sender, EventArgs e)
        {
            modelt0404.TC0348 = "";
            modelt0404.EC0151 = "";
            modelt0404.AC0543 = Txt_shrmjid.Text.Trim();//买家ID
        }

        /// <summary>
        /// Rebuilds EC0142 from the region combos and the current Txt_shrdz, which after
        /// Text_change holds only the street part, and clears the model's region fields whose combo
        /// is empty.
        /// </summary>
        public void Validate()
        {
            modelt0404.EC0142 = cmbsheng.Text + cmbshi.Text + cmbqu.Text + Txt_shrdz.Text; //地址
            if (cmbsheng.Text == "")
                modelt0404.ED1000 = "";
            if (cmbshi.Text == "")
                modelt0404.ED1001 = "";
            if (cmbqu.Text == "")
                modelt0404.ED1002 = "";
        }
        #region 计算客户单价
        /// <summary>
        /// Recomputes product prices from the model's customer grade, then raises
        /// OperaChangedab0008 so subscribers can act on the new prices.
        /// </summary>
        private void UpdateT0408Price()
        {
            WFPUSER_T0304LocalhostBLL currBll = new WFPUSER_T0304LocalhostBLL(modelt0404);
            currBll.CalculateProductGradePrice();
            if (OperaChangedab0008 != null)
            {
                OperaChangedab0008();
            }
        }
        #endregion

        #region 客服备注
        /// <summary>
        /// Stores the service note text as typed, without trimming.
        /// </summary>
        private void Txt_fxsbz_TextChanged(object sender, EventArgs e)
        {
            modelt0404.AC0551 = Txt_fxsbz.Text;
        }
        #endregion

        #region 客服便签
        private void memoEdit1_TextChanged(object sender, EventArgs e)
        {
            modelt0404.AC0580 = txtBianQian.Text;
        }
        #endregion

        /// <summary>
        /// Both keyword lookups share this handler; the trimmed text is the search term for
        /// Txt_shrgjz_EditDataLookup.
        /// </summary>
        private void txtKeyWord_TextChanged(object sender, EventArgs e)
        {
            KeyWord = txtKeyWord.Text.Trim();
        }

        private void Txt_shrdz_Leave(object sender, EventArgs e)
        {
        }

        private void Txt_shrdz_Enter(object sender, EventArgs e)
        {
            isChange = false;
        }



        /// <summary>
        /// Stretches the internal note box and restores the three saved check states. Each restored
        /// value that differs from the current state raises its change handler, which writes the
        /// setting back and updates the model.
        /// </summary>
        private void OrderEntryConsigneeUserControl_Load(object sender, EventArgs e)
        {
            // With the designer size, the width becomes 1034 - 887 + 80 = 227.
            this.txtBianQian.Width = this.Width - this.txtBianQian.Left + 80;
            XMLHelper xMLHelper = new XMLHelper();
            // A missing key reads as "False", so the box stays unchecked.
            bool bIsCanUsePromotion = Convert.ToBoolean(xMLHelper.G_GetXml(XMLHelper.xmlPath, "保存选择配置", "参与促销", "False"));
            chk_Cx.Checked = bIsCanUsePromotion;
            bool bIsCanUseZNKD = Convert.ToBoolean(xMLHelper.G_GetXml(XMLHelper.xmlPath, "保存选择配置", "参与智能快递计算", "False"));
            chk_Znkd.Checked = bIsCanUseZNKD;
            bool bIsMsgSend = Convert.ToBoolean(xMLHelper.G_GetXml(XMLHelper.xmlPath, "保存选择配置", "短信通知", "False"));
            Chk_shrdxtz.Checked = bIsMsgSend;
        }

        /// <summary>
        /// 派送物流选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Txt_shrpswl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A logistics change updates the model through the shared handler, then runs the
            // address Leave handler.
            Text_change(sender, e);
            Txt_shrdz_Leave(sender, e);
        }

        /// <summary>
        /// 收货地址
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Txt_shrdz_EditValueChanged(object sender, EventArgs e)
        {
            // Address edits go through the shared handler, which also performs the region split.
            Text_change(sender, e);
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        public void DataReconstruction()
        {
            // Resets the control for the next order. Clearing each editor raises its change
            // handlers, so these clears also flow into modelt0404 through Text_change and the
            // other handlers.
            modelt0404.AB0003 = false;              //开发票勾选
            modelt0404.ED1011 = "";                 //发票申请编号
            modelt0404.EM0934 = 0;                  //发票金额
            modelt0404.TC0262 = "";                 //发票内容

            Txt_shrhykh.Text = "";//过滤会员卡号
            Txt_shrsjfx.Text = "";//过滤收件分析

            // Unchecking raises Txt_shrkfp_CheckedChanged, which also clears EC0981 and TC0035.
            Chk_shrkfp.Checked = false;//开发票
            Chk_shrdxtz.Checked = false;//短信通知
            Txt_fxsbz.Text = "";//客服备注
            txtBianQian.Text = "";//客服便签

            Txt_shrmjid.Text = ""; //清空买家ID
            Txt_shrshr.Text = ""; //清空买家名称
            Txt_shrdz.Text = ""; //清空收货地址
            Txt_shryb.Text = ""; //清空收货邮编
            Txt_shrsj.Text = ""; //清空手机
            Txt_shrdh.Text = ""; //清空连系电话

            // The selected row is cleared before the keyword text, so an EditValueChanging raised
            // by the text reset finds no row and does not refill the fields.
            txtKeyWord.SelectRow = null;
            txtKeyWord.Properties.View.FocusedRowHandle = -1;

            txtKeyWord.Text = ""; //关键字
            cmbsheng.Text = "";
            cmbshi.Text = "";
            cmbqu.Text = "";
        }

        /// <summary>
        /// Fills buyer ID, name, address and mobile with fixed values and picks the first logistics
        /// entry, which in turn runs Text_change.
        /// </summary>
        private void Lbl_shrhykh_DoubleClick(object sender, EventArgs e)
        {
            Txt_shrmjid.Text = "aa";
            Txt_shrshr.Text = "bb";
            Txt_shrdz.Text = "test";
            Txt_shrsj.Text = "13566778899";

            if (Txt_shrpswl.Items.Count > 0) Txt_shrpswl.SelectedIndex = 0; //快递公司
        }

        /// <summary>
        /// Saves the promotion choice for the next Load and sets AC2510 to "1" or "0".
        /// </summary>
        private void chk_Cx_CheckedChanged(object sender, EventArgs e)
        {
            XMLHelper xMLHelper = new XMLHelper();
            xMLHelper.G_WriteXML(XMLHelper.xmlPath, "保存选择配置", "参与促销", chk_Cx.Checked.ToString());

            if (chk_Cx.Checked)
            {
                //是否使用促销自动赠送商品
                modelt0404.AC2510 = "1";
            }
            else
            {
                //是否使用促销自动赠送商品
                modelt0404.AC2510 = "0";
            }
        }

        /// <summary>
        /// Saves the smart-express choice and sets AQ0021 exactly as InitializeLoad does: the fixed
        /// 1900-01-01 date when checked, the current time otherwise.
        /// </summary>
        private void chk_Znkd_CheckedChanged(object sender, EventArgs e)
        {
            XMLHelper xMLHelper = new XMLHelper();
            xMLHelper.G_WriteXML(XMLHelper.xmlPath, "保存选择配置", "参与智能快递计算", chk_Znkd.Checked.ToString());

            if (chk_Znkd.Checked)
            {
                //不让合并订单
                modelt0404.AQ0021 = DateTime.Parse(Convert.ToDateTime("1900-01-01").ToString("yyyy-MM-dd"));
            }
            else
            {
                modelt0404.AQ0021 = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// 短信通知
        /// </summary>
        private void Chk_shrdxtz_Click(object sender, EventArgs e)
        {
            // Stores the negation of Checked as read during Click; Load reads this key back into
            // the box, and the model flag itself is set by Text_change through CheckedChanged.
            XMLHelper xMLHelper = new XMLHelper();
            if (Chk_shrdxtz.Checked)
            {
                xMLHelper.G_WriteXML(XMLHelper.xmlPath, "保存选择配置", "短信通知", "False");
            }
            else
            {
                xMLHelper.G_WriteXML(XMLHelper.xmlPath, "保存选择配置", "短信通知", "True");
            }
        }

        #region 长度校验
        /// <summary>
        /// If the length reported by CommHelper.GetLength is over 50, the user is warned and the
        /// whole field is cleared, not trimmed.
        /// </summary>
        private void Txt_shrmjid_KeyUp(object sender, KeyEventArgs e)
        {
            if (CommHelper.GetLength(Txt_shrmjid.Text) > 50)
            {
                MessageBox.Show("买家ID不允许超过50个字符,请重新填写!", "提示");
                Txt_shrmjid.Text = "";
            }
        }

        /// <summary>
        /// Same rule for the consignee name, with a limit of 255.
        /// </summary>
        private void Txt_shrshr_KeyUp(object sender, KeyEventArgs e)
        {
            if (CommHelper.GetLength(Txt_shrshr.Text) > 255)
            {
                MessageBox.Show("收货人不允许超过255个字符,请重新填写!", "提示");
                Txt_shrshr.Text = "";
            }
        }

        /// <summary>
        /// Same rule for the address, with a limit of 500; the editor itself also caps input at 255
        /// characters.
        /// </summary>
        private void Txt_shrdz_KeyUp(object sender, KeyEventArgs e)
        {
            if (CommHelper.GetLength(Txt_shrdz.Text) > 500)
            {
                MessageBox.Show("收货地址不允许超过500个字符,请重新填写!", "提示");
                Txt_shrdz.Text = "";
            }
        }

        /// <summary>
        /// Used by both member card editors: if either one is over 50, both are cleared.
        /// </summary>
        private void Txt_shrhykh_KeyUp(object sender, KeyEventArgs e)
        {
            if (CommHelper.GetLength(Txt_shrhykh.Text) > 50 || CommHelper.GetLength(txthy.Text) > 50)
            {
                MessageBox.Show("会员卡号不允许超过50个字符,请重新填写!", "提示");
                Txt_shrhykh.Text = "";
                txthy.Text = "";
            }
        }
        #endregion

        #region 省市区联动
        /// <summary>
        /// Reloads the city list for the chosen province. No selection, a DataRowView placeholder,
        /// an empty value or "0" clears the city and district lists.
        /// </summary>
        private void cmbsheng_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbsheng.SelectedValue == null || cmbsheng.SelectedValue.ToString().Equals("System.Data.DataRowView") || string.IsNullOrEmpty(cmbsheng.SelectedValue.ToString()) || cmbsheng.SelectedValue.ToString().Equals("0"))
            {
                cmbshi.DataSource = null;
                cmbqu.DataSource = null;
            }
            else
            {
                cmbshi.DataSource = serverBLL.SelectProvinceInfo(cmbsheng.SelectedValue.ToString()).Tables[1];
                cmbshi.DisplayMember = "objjc";
                cmbshi.ValueMember = "objid";
                // Called directly so that the district list and the model follow the new city
                // list.
                cmbshi_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Reloads the district list for the chosen city and then updates the model; a null
        /// selection changes nothing.
        /// </summary>
        private void cmbshi_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbshi.SelectedValue == null) return;
            if (cmbshi.SelectedValue.ToString().Equals("System.Data.DataRowView") || string.IsNullOrEmpty(cmbshi.SelectedValue.ToString()))
            {
                cmbqu.DataSource = null;
            }
            else
            {
                // A city without districts clears the district text and list, so Text_change then
                // splits the address on the city name.
                DataSet ds = serverBLL.SelectProvinceInfo(cmbshi.SelectedValue.ToString());
                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    cmbqu.DataSource = ds.Tables[1];
                }
                else
                {
                    cmbqu.Text = "";
                    cmbqu.DataSource = null;
                }
                cmbqu.DisplayMember = "objjc";
                cmbqu.ValueMember = "objid";
                Text_change(sender, e);
            }
        }

        private void cmbqu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A district change only updates the model and redoes the address split.
            Text_change(sender, e);
        }
        #endregion
    }
}
