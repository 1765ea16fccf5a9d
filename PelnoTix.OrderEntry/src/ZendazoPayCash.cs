/*
 * Runs the checkout dialog for one order: it shows the amount due from the order model, lets the
 * operator pick a payment method and enter discount, prepaid, bank-card and cash amounts, and
 * recomputes the change each time one of those boxes changes. Confirming validates the boxes and,
 * for prepaid payment, checks the customer's balance and password. It then writes status values
 * and one timestamp into the model, inserts the order rows locally, and sends those rows with a
 * payment-method table to the server. The server's reply decides what follows: error details go to
 * myDelegateErrData; on success SetMyLastOrder is raised, a receipt may print and the form closes.
 * The model field and the text of the edit boxes are the shared state, and each step parses those
 * boxes again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TALVENO.MODEL;
using PelnoTix.Localhost.BLL;
using PelnoTix.Server.BLL;
using PelnoTix.Helper;
using TALVENO.Helper;
using TALVENO.Server.BLL;
using wfp.classlibrary;
using System.Data;
using System.Data.Sql;
using wfp.Server;
using WFPUSER_T0404ServerBLL = PelnoTix.Server.BLL.WFPUSER_T0404ServerBLL;

namespace PelnoTix
{
    /// <summary>
    /// Build this form with the model constructor when taking payment; the parameterless
    /// constructor leaves txtCash empty and modelt0404 as a fresh model with no order data.
    /// </summary>
    public class ZendazoPayCash : Form
    {
        public static bool IsPrint = true;
        #region 常量变量
        /// <summary>
        /// Receives the error-detail table the server returns when order creation fails, so the
        /// owner can show those rows in its cart.
        /// </summary>
        public delegate void BindErrDataToShoppingCar(DataTable _dt);
        /// <summary>
        /// Receives the order number that the server returns in its fifth table after a successful
        /// payment.
        /// </summary>
        public delegate void SetLastOrder(string _orderID);
        /// <summary>
        /// The order being paid. The model constructor replaces it with the caller's instance, so
        /// the fields Run writes and the later refresh are visible to the caller. Its AC0018 keys
        /// the local rows that are inserted, sent and deleted.
        /// </summary>
        readonly WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();
        public event SetLastOrder SetMyLastOrder;

        /// <summary>
        /// When this is null, a server error table is only announced in a message box and the form
        /// stays open.
        /// </summary>
        public BindErrDataToShoppingCar myDelegateErrData = null;
        string _ac0018 = null;
        #endregion 

        private LabelControl labelControl1;
        private TextEdit txtCash;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private TextEdit txtDiscount;
        private LabelControl labelControl5;
        private TextEdit txtYfk;
        private LabelControl labelControl6;
        private TextEdit txtBankCard;
        private LabelControl labelControl7;
        private TextEdit txtPayCash;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private TextEdit txtZL;
        private LabelControl labelControl10;
        private SimpleButton btnSure;
        private LabelControl lblPwd;
        private TextBox txtPwd;
        private LabelControl lblErr;
        private ComboBox ddlPayWay;
        private MemoEdit txtRemark;
        private Label lbl_message;
        private Label lbl_Money;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Leaves the receivable box empty, because SetValue is called only by the model
        /// constructor.
        /// </summary>
        public ZendazoPayCash()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        /// <summary>
        /// SetValue runs here, after the model is stored, because it reads AM0060 from it. The
        /// payment-method list is filled later, in the Load handler.
        /// </summary>
        public ZendazoPayCash(WFPUSER_T0404Model _model)
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
            modelt0404 = _model;
            SetValue();
        }

        /// <summary>
        /// The combo box is bound on Load, not in the constructor, so the data query runs only when
        /// the dialog is shown.
        /// </summary>
        private void ZendazoPayCash_Load(object sender, EventArgs e)
        {
            SetPayWay();
        }

        /// <summary>
        /// 初始化形式
        /// </summary>
        protected void SetPayWay()
        {
            // The display column is the method's name and the value column is its code. Run stores
            // the code of the selected method in AD0510.
            ddlPayWay.DataSource = CreatePayWay();
            ddlPayWay.DisplayMember = "objjc";
            ddlPayWay.ValueMember = "objname";
            // Selecting 现金 by text starts the dialog in cash-only mode, which is why the bank-card
            // and prepaid boxes are disabled here.
            ddlPayWay.Text = "现金";
            txtBankCard.Enabled = false;
            txtYfk.Enabled = false;
        }


        /// <summary>
        /// 设置 值
        /// </summary>
        public void SetValue()
        {
            // The amount due is shown read-only. JudgeRun, Run and AddServerDataT0404AndT0408 all
            // parse it again from this text, not from the model.
            txtCash.Text = modelt0404.AM0060.ToString();
            txtCash.Enabled = false;
        }


        
        /// <summary>
        /// 转态获取支付形式
        /// </summary>
        /// <returns></returns>
        public DataTable CreatePayWay()
        {
            // Asks the server for the payment-method table. When the call reports an error, two
            // string columns and four fixed rows (display name plus code) are added to the
            // returned table so the combo box still has choices. The codes xianjin, hhzf and cash
            // are the ones GetPayWay writes.
            DataTable dt = new DataTable();
            string err = "";
            dt = WFPWS_DataSource.WTSelectDataTable("WT_USR_T0906_20", "", out err);

            if (!string.IsNullOrEmpty(err))
            {
                DataColumn dc1 = new DataColumn();
                dc1.DataType = Type.GetType("System.String");
                dc1.ColumnName = "Objjc";
                dt.Columns.Add(dc1);
                DataColumn dc2 = new DataColumn();
                dc2.DataType = Type.GetType("System.String");
                dc2.ColumnName = "Objname";
                dt.Columns.Add(dc2);

                DataRow dr1 = dt.NewRow();
                dr1["Objjc"] = "现金";
                dr1["Objname"] = "xianjin";
                dt.Rows.Add(dr1);

                DataRow dr2 = dt.NewRow();
                dr2["Objjc"] = "银行卡";
                dr2["Objname"] = "yhk";
                dt.Rows.Add(dr2);

                DataRow dr3 = dt.NewRow();
                dr3["Objjc"] = "混合支付";
                dr3["Objname"] = "hhzf";
                dt.Rows.Add(dr3);

                DataRow dr4 = dt.NewRow();
                dr4["Objjc"] = "预付卡";
                dr4["Objname"] = "cash";
                dt.Rows.Add(dr4);
            }
            return dt;
        }

        /// <summary>
        /// 校验用户预付款余额
        /// </summary>
        /// <param name="customerID"></param>
        /// <returns></returns>
        protected bool CheckCustomerBalance(string customerID)
        {
            // Reads the first row of the local customer lookup and copies its 预付款余额 into txtYfk,
            // which raises txtYfk_TextChanged and updates the change. Returns true only for a
            // balance strictly above zero. A null or empty table returns false and leaves txtYfk
            // alone; a value that is not a number makes decimal.Parse throw.
            bool res = false;
            WFPUSER_C1103LocalhostBLL client = new WFPUSER_C1103LocalhostBLL();
            DataTable dtTmp = new DataTable();
            dtTmp = client.SelectCustomerInfoByCustmoerID(customerID);
            if (dtTmp != null)
            {
                if (dtTmp.Rows.Count > 0)
                {
                    decimal balance = new decimal();
                    balance = decimal.Parse(dtTmp.Rows[0]["预付款余额"].ToString());
                    //自动复制预付款余额
                    txtYfk.Text = balance.ToString();
                    if (balance > 0)
                    {
                        res = true;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 校验用户密码
        /// </summary>
        /// <param name="pwd"></param>
        /// <param name="customerID"></param>
        /// <returns></returns>
        protected bool CheckCustomerPassword(string pwd, string customerID)
        {
            // Compares the 密码 column of the first matching customer row with the given text using
            // plain string equality. A null or empty lookup result returns false.
            bool res = false;
            WFPUSER_C1103LocalhostBLL client = new WFPUSER_C1103LocalhostBLL();
            DataTable dtTmp = new DataTable();
            dtTmp = client.SelectCustomerInfoByCustmoerID(customerID);
            if (dtTmp != null)
            {
                if (dtTmp.Rows.Count > 0)
                {
                    string strpwd = dtTmp.Rows[0]["密码"].ToString();
                    if (strpwd == pwd)
                    {
                        res = true;
                    }
                }
            }
            return res;
        }



        #region 事件

        /// <summary>
        /// 确认付款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSure_Click(object sender, EventArgs e)
        {
            // Both prepaid checks below apply only when the method text is 预付款. Other methods go
            // straight to JudgeRun.
            bool skipPwd = IsPwdCheckSkipped();
            // When the password step is skipped, the balance already in txtYfk must cover the
            // amount due. For example, 120 due against a balance of 100 is refused before any
            // order is written.
            if (ddlPayWay.Text.Equals("预付款") && Convert.ToDecimal(txtCash.Text) > Convert.ToDecimal(txtYfk.Text) && skipPwd)
            {
                MessageBox.Show("预付款余额不足，无法支付。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // When a password is required, the balance is fetched again with the typed password
            // and written into txtYfk. Any error text stops the payment.
            if (ddlPayWay.Text.Equals("预付款") && !skipPwd)
            {
                string strErr = "";
                CheckPwdCustomersBalance(ref strErr);
                if (strErr != "")
                {
                    MessageBox.Show(strErr, "提示");
                    return;
                }
            }
            JudgeRun();
        }

        /// <summary>
        /// 线下分销且无需验证密码
        /// </summary>
        /// <returns></returns>
        private bool IsPwdCheckSkipped()
        {
            // True only when the login name contains zendazo_c and the model's IsCheckPwd is
            // false. ddlPayWay_SelectionChangeCommitted applies the same test.
            return WFPConfig.Login_Usr.Contains("zendazo_c") && !modelt0404.IsCheckPwd;
        }

        /// <summary>
        /// 执行下单
        /// </summary>
        private void JudgeRun()
        {
            // Empty boxes become "0" before the patterns are checked. Each assignment raises that
            // box's TextChanged handler, so the change is recomputed along the way.
            if (string.IsNullOrEmpty(txtPayCash.Text)) txtPayCash.Text = "0";
            if (string.IsNullOrEmpty(txtDiscount.Text)) txtDiscount.Text = "0";
            if (string.IsNullOrEmpty(txtYfk.Text)) txtYfk.Text = "0";
            if (string.IsNullOrEmpty(txtBankCard.Text)) txtBankCard.Text = "0";
            // This pattern accepts plain digits or digits with a decimal part, and it also matches
            // an empty string or ".5". The discount pattern below needs at least one leading
            // digit. A failed box is cleared and focused, and the method returns, so only the
            // first bad field is reported.
            if (!Regex.IsMatch(txtPayCash.Text, @"^\d*$|^\d*\.\d{1,}$"))
            {
                MessageBox.Show("请输入数字", "提示");
                txtPayCash.Text = "";
                txtPayCash.Focus();
                return;
            }
            if (!Regex.IsMatch(txtDiscount.Text, @"^[0-9]+\d*(\.\d+)?$"))
            {
                MessageBox.Show("请输入数字", "提示");
                txtDiscount.Text = "";
                txtDiscount.Focus();
                return;
            }
            if (!Regex.IsMatch(txtYfk.Text.Trim(), @"^\d*$|^\d*\.\d{1,}$"))
            {
                MessageBox.Show("请输入数字", "提示");
                txtYfk.Text = "";
                txtYfk.Focus();
                return;
            }
            if (!Regex.IsMatch(txtBankCard.Text.Trim(), @"^\d*$|^\d*\.\d{1,}$"))
            {
                MessageBox.Show("请输入数字", "提示");
                txtBankCard.Text = "";
                txtBankCard.Focus();
                return;
            }

            // TryParse leaves zero when the text does not parse. Only the receivable and discount
            // values are compared below; the change check works on the text again.
            decimal paycash = 0.0M;
            decimal.TryParse(txtPayCash.Text.Trim(), out paycash); //现金
            decimal pawFkcash = 0.0M;
            decimal.TryParse(txtYfk.Text.Trim(), out pawFkcash); //预付卡
            decimal yhkCash = 0.0M;
            decimal.TryParse(txtBankCard.Text.Trim(), out yhkCash); //银行卡
            decimal change = 0.0M;
            decimal.TryParse(txtZL.Text.Trim(), out change); //找零

            decimal receivable = 0.0M;
            decimal.TryParse(txtCash.Text.Trim(), out receivable); // 应收金额
            decimal discount = 0.0M;
            decimal.TryParse(txtDiscount.Text.Trim(), out discount); // 优惠金额

            // A discount larger than the amount due is refused. For example, 120 off an amount of
            // 100 stops here.
            if (discount > receivable)
            {
                MessageBox.Show("优惠金额不应该大于应收金额!", "提示");
                return;
            }

            // The sum's default string form is compared with the change text, which zhaoling
            // formats with two decimals. For whole sums they differ, for example "50" against
            // "50.00", so in that case the change is simply recomputed before the sign test.
            if (txtZL.Text != Convert.ToString(double.Parse(txtDiscount.Text) + double.Parse(txtYfk.Text) + double.Parse(txtBankCard.Text) + Double.Parse(txtPayCash.Text) - Double.Parse(txtCash.Text)))
            {
                zhaoling();
            }

            // A negative change means the amounts entered do not cover the amount due. For
            // example, 80 cash against 100 due gives -20.00 and the payment is blocked.
            if (Double.Parse(txtZL.Text) < 0)
            {
                MessageBox.Show("找零不能为负数！", "提示");
                return;
            }
            // Run is reached only when every box holds a valid number, the discount does not
            // exceed the amount due and the change is zero or more.
            Run();
        }


        /// <summary>
        /// 找零
        /// </summary>
        private void zhaoling()
        {
            // Change = cash + prepaid + bank card + discount − amount due, with empty boxes
            // counted as 0, formatted to two decimals. For example, 200 cash and 10 discount
            // against 185.5 due gives 24.50. If any box fails to parse, the exception is swallowed
            // and txtZL keeps its old value.
            try
            {
                txtZL.Text = (Double.Parse(txtPayCash.Text.Equals("") ? "0" : txtPayCash.Text) + Double.Parse(txtYfk.Text.Equals("") ? "0" : txtYfk.Text) + Double.Parse((txtBankCard.Text.Equals("") ? "0" : txtBankCard.Text)) + Double.Parse(txtDiscount.Text.Equals("") ? "0" : txtDiscount.Text) - Double.Parse(txtCash.Text.Equals("") ? "0" : txtCash.Text)).ToString("F2");
            }
            catch { }
        }

        /// <summary>
        /// 验证数字
        /// </summary>
        private void CheckNumber()
        {
            // Runs the same four pattern checks as JudgeRun and stops at the first failure.
            // Clearing a box here raises that box's TextChanged handler again.
            if (!Regex.IsMatch(txtPayCash.Text, @"^\d*$|^\d*\.\d{1,}$"))
            {
                MessageBox.Show("请输入数字", "提示");
                txtPayCash.Text = "";
                txtPayCash.Focus();
                return;
            }
            if (!Regex.IsMatch(txtDiscount.Text, @"^[0-9]+\d*(\.\d+)?$"))
            {
                MessageBox.Show("请输入数字", "提示");
                txtDiscount.Text = "";
                txtDiscount.Focus();
                return;
            }
            if (!Regex.IsMatch(txtYfk.Text.Trim(), @"^\d*$|^\d*\.\d{1,}$"))
            {
                MessageBox.Show("请输入数字", "提示");
                txtYfk.Text = "";
                txtYfk.Focus();
                return;
            }
            if (!Regex.IsMatch(txtBankCard.Text.Trim(), @"^\d*$|^\d*\.\d{1,}$"))
            {
                MessageBox.Show("请输入数字", "提示");
                txtBankCard.Text = "";
                txtBankCard.Focus();
                return;
            }
        }

        /// <summary>
        /// 设置值
        /// </summary>
        private void SetAllValue()
        {
            // Resets the four amount boxes whenever the payment method changes. Each assignment
            // raises a TextChanged handler, so the change is recomputed from zeros.
            txtPayCash.Text = "0.00";
            txtDiscount.Text = "0.00";
            txtYfk.Text = "0.00";
            txtBankCard.Text = "0.00";
        }

        /// <summary>
        /// 执行插表
        /// </summary>
        private void Run()
        {
            //下单类型
            if (WFPConfig.Login_Usr.Contains("zendazo_c"))
            {
                // The order type depends on WFPConfig.Login_Usr, while EC0139 below is decided
                // from ZendazoPublic.loginuser.
                modelt0404.TD0425 = "线下分销"; //下单类型
            }
            else
            {
                modelt0404.TD0425 = "pos零售"; //下单类型
            }
            // decimal.Parse is used here because JudgeRun has already checked both boxes against
            // the number patterns.
            modelt0404.TM0034 = decimal.Parse(txtDiscount.Text);
            modelt0404.AM0060 = decimal.Parse(txtCash.Text);

            // One captured time is written to every date field, so all the timestamps on this
            // order are identical.
            DateTime curdate = System.DateTime.Now;
            modelt0404.EQ0722 = curdate;
            // SelectedValue is the code column of the bound table (for example xianjin), not the
            // display text.
            modelt0404.AD0510 = ddlPayWay.SelectedValue.ToString();
            modelt0404.AD0545 = "未确认";
            modelt0404.TD0423 = "已付款";
            modelt0404.TD0424 = "未发货";
            modelt0404.TQ0010 = curdate;
            modelt0404.EQ0914 = curdate;
            modelt0404.AQ0007 = curdate;
            modelt0404.TQ0029 = curdate;
            modelt0404.AQ2520 = curdate;
            modelt0404.AQ2046 = curdate;
            modelt0404.AQ2523 = curdate;
            modelt0404.AQ2047 = curdate;
            modelt0404.AQ0001 = curdate;
            modelt0404.AQ0002 = curdate;
            modelt0404.EQ0147 = curdate;
            modelt0404.TC0114 = ZendazoPublic.loginuser;
            // For zendazo_c or ecj_c users, EC0139 takes the second element returned by
            // SelectDistributor when there is one and it is not empty. Otherwise, and for all
            // other users, it is the login user.
            if (ZendazoPublic.loginuser.Contains("zendazo_c") || ZendazoPublic.loginuser.Contains("ecj_c"))
            {
                string[] lstr = CommHelper.SelectDistributor(ZendazoPublic.loginuser);
                if (lstr.Length > 1 && !string.IsNullOrEmpty(lstr[1]))
                {
                    modelt0404.EC0139 = lstr[1].ToString();
                }
                else
                {
                    modelt0404.EC0139 = ZendazoPublic.loginuser;
                }
            }
            else
            {
                modelt0404.EC0139 = ZendazoPublic.loginuser;
            }
            //备注
            modelt0404.TC0031 = "pos下单";
            //订单类型
            modelt0404.TD0421 = "正常订单";
            modelt0404.AQ0006 = curdate;
            modelt0404.AC0550 = txtRemark.Text.Trim(); //备注
            // Both BLLs are built from the same model instance, so the T0404 header and T0408 rows
            // carry the same AC0018 and the values just set.
            WFPUSER_T0404LocalhostBLL t0404 = new WFPUSER_T0404LocalhostBLL(modelt0404);
            WFPUSER_T0408LocalhostBLL t0408 = new WFPUSER_T0408LocalhostBLL(modelt0404);
            try
            {
                // The T0408 rows are inserted only after the T0404 insert reports no Err. Any
                // exception from either insert, or from the later steps, is shown with its full
                // text.
                t0404.InsertT0404();
                if (string.IsNullOrEmpty(t0404.Err))
                {
                    // Once both local inserts succeed, the order is pushed to the server, its
                    // local rows are deleted and the model is refreshed. This happens whatever the
                    // server answered, because AddServerDataT0404AndT0408 reports only through
                    // dialogs, events and closing the form.
                    t0408.InsertT0408();
                    if (string.IsNullOrEmpty(t0408.Err))
                    {
                        //执行完插表，转到存储过程执行
                        AddServerDataT0404AndT0408(modelt0404.AC0018);
                        //删除本地临时数据
                        t0404.DeleteLocalOrderByAC0018(modelt0404.AC0018);
                        modelt0404.refresh();
                    }
                    else
                    {
                        MessageBox.Show("订单生成失败！" + t0408.Err, "提示");
                    }
                }
                else
                {
                    MessageBox.Show("订单生成失败！" + t0404.Err, "提示");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "提示");
            }
        }

        /// <summary>
        /// 执行插表
        /// </summary>
        /// <param name="_ac0018"></param>
        protected void AddServerDataT0404AndT0408(string _ac0018)
        {
            // Builds the request DataSet in a fixed order: the T0404 header row, the T0408 rows,
            // then the one-row payment table from GetPayWay. The server reply is read by position:
            // table 1 carries errmsg or 提示, table 2 the error details, and tables 3 and 4 the
            // print data and last order.
            DataSet ds = new DataSet();
            WFPUSER_T0404LocalhostBLL shopCar = new WFPUSER_T0404LocalhostBLL();
            WFPUSER_T0408LocalhostBLL shopCarOrder = new WFPUSER_T0408LocalhostBLL();

            DataTable dtT0404 = new DataTable();
            dtT0404 = shopCar.GetAC0018(_ac0018);

            if (dtT0404 != null)
            {
                // The header is adjusted only when exactly one row matches AC0018. In that case
                // the discount and amount due are copied from the form, overwriting the stored
                // values.
                if (dtT0404.Rows.Count == 1)
                {
                    dtT0404.Rows[0]["TM0034"] = decimal.Parse(txtDiscount.Text.Trim());//优惠金额
                    dtT0404.Rows[0]["AM0060"] = decimal.Parse(txtCash.Text.Trim()); //应收金额

                    // AM0030 is the amount actually paid: cash + bank card + prepaid − change. For
                    // example, 200 cash with 14.50 change gives 185.50.
                    decimal paycash = 0.0M;//现金
                    decimal.TryParse(txtPayCash.Text.Trim(), out paycash);
                    decimal pawFkcash = 0.0M;//预付卡
                    decimal.TryParse(txtYfk.Text.Trim(), out pawFkcash);
                    decimal yhkCash = 0.0M;//银行卡
                    decimal.TryParse(txtBankCard.Text.Trim(), out yhkCash);
                    decimal zhaoling = 0.0M;//找零
                    decimal.TryParse(txtZL.Text.Trim(), out zhaoling);

                    //AM0030:实付金额(包括现金，预付款，银行卡支付)
                    dtT0404.Rows[0]["AM0030"] = paycash + yhkCash + pawFkcash - zhaoling;

                }
            }
            ds.Tables.Add(dtT0404);
            ds.Tables.Add(shopCarOrder.GetACT0408(_ac0018));
            ds.Tables.Add(GetPayWay(_ac0018));
            WFPUSER_T0404ServerBLL server = new WFPUSER_T0404ServerBLL();
            DataSet dssql = new DataSet();
            dssql = server.GetPosUSR_T0906_13(ds);
            if (string.IsNullOrEmpty(server.Err))
            {
                // When there are fewer than two tables, or table 1 is empty, nothing is shown and
                // the form stays open.
                if (dssql.Tables.Count > 1)
                {
                    if (dssql.Tables[1] != null)
                    {
                        if (dssql.Tables[1].Rows.Count > 0)
                        {
                            string strErr = "";
                            // On an errmsg reply the message is shown. When exactly three tables
                            // came back and a handler is attached, table 2 goes to that handler
                            // and the method returns.
                            if (dssql.Tables[1].Columns.Contains("errmsg"))
                            {
                                strErr = dssql.Tables[1].Rows[0]["errmsg"].ToString();
                                MessageBox.Show("生成订单失败:【" + strErr + "】", "提示");
                                if (dssql.Tables.Count == 3)
                                {
                                    if (dssql.Tables[2] != null)
                                    {
                                        DataTable _dt = dssql.Tables[2];
                                        if (myDelegateErrData != null)
                                        {
                                            myDelegateErrData(_dt);
                                            return;
                                        }
                                    }
                                }
                            }
                            else if (dssql.Tables[1].Columns.Contains("提示"))
                            {
                                // Success is decided by the 提示 text containing 成功. Any other text
                                // is shown as it is and the form stays open.
                                strErr = dssql.Tables[1].Rows[0]["提示"].ToString();
                                if (strErr.Contains("成功"))
                                {
                                    MessageBox.Show("付款成功", "提示");
                                    #region 传值最新订单
                                    // The last-order event fires only when exactly five tables
                                    // came back and table 4 has a row; its 订单编号 is passed on.
                                    if (dssql.Tables.Count == 5)
                                    {
                                        if (dssql.Tables[4].Rows.Count > 0)
                                        {
                                            SetMyLastOrder(dssql.Tables[4].Rows[0]["订单编号"].ToString());
                                        }
                                    }
                                    #endregion
                                    //打印小票
                                    if (AutomaticPrint())
                                    {
                                        // PrintBills already catches failures of the print call
                                        // itself, so this catch handles the other failures, such
                                        // as loading the template. It still closes the form
                                        // because the order is saved.
                                        try
                                        {
                                            PrintBills(dssql);
                                        }
                                        catch (Exception)
                                        {
                                            MessageBox.Show("下单成功，打印小票失败.", "提示");
                                            this.Close();
                                            return;
                                        }
                                    }
                                    // The model's T0408 rows are cleared only on the success path,
                                    // just before the dialog closes.
                                    modelt0404.T0408.Clear();
                                    this.Close();
                                }
                                else
                                {
                                    MessageBox.Show(strErr, "提示");
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A server-side error closes the dialog after the message, so the operator returns
                // to the caller's screen.
                MessageBox.Show("订单生成失败！" + server.Err, "提示");
                this.Close();
            }
        }

        /// <summary>
        /// 自动打印
        /// </summary>
        private bool AutomaticPrint()
        {
            //获取本地配置是否自动打印
            bool _IsPrint = false;
            // The relative path is resolved against the current working directory. A local file
            // takes priority. It must hold exactly one table with 参数 and 参数值 columns, and printing
            // is on when a row has 参数 pos是否打印 with value "1". Without the file, the server query
            // must return two tables, and its table 1 is searched the same way. Every other case
            // returns false.
            string file = "../UserData/pos参数设置.xml";
            if (File.Exists(file))
            {
                DataSet otherDs = new DataSet();
                otherDs.ReadXml(file);
                if (otherDs != null && otherDs.Tables.Count == 1 && otherDs.Tables[0].Columns.Contains("参数") && otherDs.Tables[0].Columns.Contains("参数值"))
                {
                    foreach (DataRow dr in otherDs.Tables[0].Rows)
                    {
                        if (dr["参数"].ToString() == "pos是否打印" && dr["参数值"].ToString() == "1")
                        {
                            _IsPrint = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                DataSet otherDs = new DataSet();
                string err = "";
                otherDs = WFPWS_DataSource.WTSelectDataSet("WT_USR_T0906_22", "", out err);
                if (otherDs != null && otherDs.Tables.Count == 2)
                {
                    foreach (DataRow dr in otherDs.Tables[1].Rows)
                    {
                        if (dr["参数"].ToString() == "pos是否打印")
                        {
                            if (dr["参数值"].ToString() == "1")
                            {
                                _IsPrint = true;
                                break;
                            }
                        }
                    }
                }
            }

            return _IsPrint;
        }

        /// <summary>
        /// 打印小票
        /// </summary>
        /// <param name="_ds"></param>
        private void PrintBills(DataSet _ds)
        {
            // Prints only when the reply has exactly five tables. The template is loaded from the
            // 打印模板 folder under the startup path, and the detail table is built from tables 4 and
            // 3.
            if (_ds != null && _ds.Tables.Count == 5)
            {
                DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();
                //本地加载报表模板
                string sReportfilename = Application.StartupPath + @"\打印模板\pos.repx";
                if (File.Exists(sReportfilename))
                {
                    report.LoadLayout(sReportfilename);
                    DataTable dtPrintDetails = CommHelper.SetValuesPrintDetails(_ds.Tables[4], _ds.Tables[3]);

                    DataSet dsNew = new DataSet();
                    dsNew.Tables.Add(dtPrintDetails);
                    report.DataMember = dtPrintDetails.TableName;
                    report.DataSource = dsNew;
                    report.ShowPrintStatusDialog = false;
                    // The status dialog is hidden and the system default printer is used, so the
                    // receipt prints without prompting. A print failure shows a message and
                    // returns normally.
                    report.PrinterName = GetDefaultPrinter();
                    try
                    {
                        report.Print();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("下单成功，打印小票失败，请检查本地打印机是否可以打印！", "提示");
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("本地小票模版不存，请下载模版", "提示");
                }
            }
        }

        /// <summary>
        /// A newly created PrintDocument's settings name the system default printer.
        /// </summary>
        private string GetDefaultPrinter()
        {
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            return pd.PrinterSettings.PrinterName;
        }

        /// <summary>
        /// 云端后台程序自动更新本地下单或打印该订单时的数据
        /// </summary>
        private bool SynchronousLocalData()
        {
            // Asks the sync service to refresh order and print data for "posOrder" through an
            // asynchronous call. It returns false only when building or starting the request
            // throws; a failure later in the asynchronous work does not reach this result.
            bool isSuss = true;
            try
            {
                SynchronizationDataServerBLL sysccBll = new SynchronizationDataServerBLL();
                List<SynchronizationDataServerBLL.SynchronizationData> mylist = new List<SynchronizationDataServerBLL.SynchronizationData>();
                mylist.Add(SynchronizationDataServerBLL.SynchronizationData.IosOrderSynchronous);
                mylist.Add(SynchronizationDataServerBLL.SynchronizationData.IosPrintInfoSynchronous);
                sysccBll.Synchronizationdata = mylist;
                sysccBll.CalculatePrimeAsync("posOrder");

            }
            catch (Exception)
            {
                isSuss = false;
            }
            return isSuss;
        }

        /// <summary>
        /// 同步更新本地数据
        /// </summary>
        /// <param name="sNum"></param>
        /// <param name="dtName"></param>
        private void UpdateLocaldata(string sNum, DataTable dtName)
        {
            #region 下单不成功时，把数据同步更新到本地数据库。
            // Maps a server status code to a message and a matching update of local data from
            // dtName: code 3 deletes stock rows, 4 updates stock, 9 and 10 update customer level
            // data, 11 the customer balance, 12 product prices. Any other code does nothing.
            OrderSynchronousDataLocalhostBLL update = new OrderSynchronousDataLocalhostBLL();
            switch (sNum)
            {
                case "3":
                    MessageBox.Show("仓库没有该产品,请重新生成订单.", "提示");
                    update.DeleteRowsWFPUSER_T0310("WFPUSER_T0310", dtName);
                    break;
                case "4":
                    MessageBox.Show("仓库库存不足,请重新生成订单.", "提示");
                    update.UpdateWFPUSER_T0310("WFPUSER_T0310", dtName);
                    break;
                case "9":
                    MessageBox.Show("客户等级数据不相符,请重新生成订单.", "提示");
                    update.UpdateCustomerLevelWFPUSER_c1103("WFPUSER_c110", dtName);
                    break;
                case "10":
                    MessageBox.Show("客户等级价格不相符,请重新生成订单.", "提示");
                    update.UpdateCustomerLevelPriceWFPUSER_T0314("WFPUSER_T0314", dtName);
                    break;
                case "11":
                    MessageBox.Show("客服预付款余额不足,请重新生成订单.", "提示");
                    update.UpdateCustomerBalanceWFPUSER_c1103("WFPUSER_c1103", dtName);
                    break;
                case "12":
                    MessageBox.Show("产品价格数据不相符,请重新生成订单.", "提示");
                    update.UpdateProductPriceWFPUSER_T0304("WFPUSER_T0304", dtName);
                    break;
            }
            #endregion
        }

        /// <summary>
        ///本地小票自动生成找零
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPayCash_TextChanged(object sender, EventArgs e)
        {
            //确保为数字格式
            string typevalue = txtPayCash.Text;
            // ValidateValue treats an empty box as 0. An invalid value shows 非法格式 next to the box
            // and keeps focus there, without recomputing the change.
            if (!ValidateValue(typevalue))
            {
                lbl_Money.Text = "非法格式";
                txtPayCash.Focus();
            }
            else
            {
                lbl_Money.Text = "";
                zhaoling();
            }
        }

        /// <summary>
        /// 获取支付方式
        /// </summary>
        /// <param name="_ac0018"></param>
        /// <returns></returns>
        protected DataTable GetPayWay(string _ac0018)
        {
            // Builds the single payment row sent to the server. For 预付款 the amount is prepaid
            // minus change; for example, 300 prepaid with 114.50 change gives 185.50. For 混合支付 it
            // is bank card + cash + prepaid with no change deducted. Every other text, including
            // 银行卡, is recorded as xianjin with the cash box text.
            DataTable dt = new DataTable();
            DataColumn dc1 = new DataColumn();
            dc1.ColumnName = "订单编号";
            dc1.DataType = Type.GetType("System.String");
            dt.Columns.Add(dc1);

            DataColumn dc2 = new DataColumn();
            dc2.ColumnName = "支付方式";
            dc2.DataType = Type.GetType("System.String");
            dt.Columns.Add(dc2);

            DataColumn dc3 = new DataColumn();
            dc3.ColumnName = "金额";
            dc3.DataType = Type.GetType("System.String");
            dt.Columns.Add(dc3);

            DataRow dr = dt.NewRow();
            switch (ddlPayWay.Text)
            {
                case "预付款":
                    dr["支付方式"] = "cash";
                    dr["金额"] = (decimal.Parse(txtYfk.Text.Trim()) - decimal.Parse(txtZL.Text.Trim())).ToString();
                    break;
                case "现金":
                    dr["支付方式"] = "xianjin";
                    dr["金额"] = txtPayCash.Text;
                    break;
                case "混合支付":
                    dr["支付方式"] = "hhzf";
                    dr["金额"] = (decimal.Parse(txtBankCard.Text.Trim()) + decimal.Parse(txtPayCash.Text.Trim()) + decimal.Parse(txtYfk.Text.Trim())).ToString();
                    break;
                default:
                    dr["支付方式"] = "xianjin";
                    dr["金额"] = txtPayCash.Text;
                    break;
            }
            dr["订单编号"] = _ac0018;
            dt.Rows.Add(dr);
            return dt;
        }

        /// <summary>
        /// 输入密码后回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPwd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key code 13 is Enter. The balance is fetched with the typed password. The confirm
            // button is disabled on any error and enabled and focused on success.
            if (e.KeyChar == (char)13)
            {
                string strErr = "";
                CheckPwdCustomersBalance(ref strErr);
                if (strErr != "")
                {
                    MessageBox.Show(strErr, "提示");
                    btnSure.Enabled = false;
                }
                else
                {
                    btnSure.Enabled = true;
                    btnSure.Focus();
                }
            }
        }

        /// <summary>
        /// 校验预付款余额
        /// </summary>
        /// <param name="Strerr"></param>
        private void CheckPwdCustomersBalance(ref string Strerr)
        {
            // Logins whose EC0139 contains zendazo_a or zendazo_b look up the balance by the
            // customer ID in EC0151; all others look it up by EC0139. Either result goes into
            // txtYfk, which raises the change recalculation.
            if (modelt0404.EC0139.Contains("zendazo_a") || modelt0404.EC0139.Contains("zendazo_b"))
            {
                string err = "";
                txtYfk.Text = GetCustomersBalance(modelt0404.EC0151, txtPwd.Text.Trim(), ref err);
                Strerr = err;
            }
            else
            {
                string err = "";
                txtYfk.Text = GetBalance(modelt0404.EC0139, txtPwd.Text.Trim(), ref err);
                Strerr = err;
            }
        }

        private string GetBalance(string ec0139, string pwd, ref string StrErr)
        {
            // A server error returns an empty string, so txtYfk is emptied and the error text is
            // passed back. Otherwise the balance is AM0002 from the first row of table 1. A reply
            // that is not two tables, or has no rows, means 密码错误 and returns "0.00".
            string balance = "0.00";
            DataSet dtTmp = new DataSet();
            WFPUSER_T0102ServerBLL server = new WFPUSER_T0102ServerBLL();
            dtTmp = server.SelectBalacneByEc0139AndPwd(ec0139, pwd);
            if (server.Err != "")
            {
                StrErr = server.Err;
                return "";
            }
            if (dtTmp.Tables.Count == 2 && dtTmp.Tables[1].Rows.Count > 0)
            {
                if (dtTmp.Tables[1].Rows.Count > 0)
                {
                    balance = dtTmp.Tables[1].Rows[0]["AM0002"].ToString();
                }
            }
            else
                StrErr = "密码错误";
            return balance;
        }

        private string GetCustomersBalance(string ec0151, string pwd, ref string err)
        {
            // Unlike GetBalance, a server error does not return early. The table check still runs,
            // and when it fails, err is overwritten with 密码错误 and "0.00" is returned.
            string balance = "0.00";
            DataSet dtTmp = new DataSet();
            WFPUSER_T0102ServerBLL server = new WFPUSER_T0102ServerBLL();
            dtTmp = server.SelectCustomersBalance(ec0151, pwd);

            if (server.Err != "")
            {
                err = server.Err;
            }
            if (dtTmp.Tables.Count == 2 && dtTmp.Tables[1].Rows.Count > 0)
            {
                if (dtTmp.Tables[1].Rows.Count > 0)
                {
                    balance = dtTmp.Tables[1].Rows[0]["AM0002"].ToString();
                }
            }
            else
                err = "密码错误";

            return balance;
        }

        /// <summary>
        /// 改变支付方式事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlPayWay_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Every change of method first zeroes the amount boxes. The branches then depend on
            // whether the model has a customer in EC0151; without one, prepaid payment is refused.
            SetAllValue();
            if (!modelt0404.EC0151.Equals(""))
            {
                if (ddlPayWay.Text.Equals("预付款"))
                {
                    // The model's AM0002 text, or 0 when it is empty, must cover the amount due.
                    // For example, "50" against 80 due is refused and the method reverts to 现金.
                    if (decimal.Parse(modelt0404.AM0002.Length > 0 ? modelt0404.AM0002 : "0") < decimal.Parse(txtCash.Text))
                    {
                        MessageBox.Show("预付款余额不足，不能使用预付款支付！", "提示");
                        // Setting Text in code does not raise SelectionChangeCommitted, so the
                        // cash box is enabled here by hand before returning.
                        ddlPayWay.Text = "现金";
                        txtPayCash.Enabled = true;
                        return;
                    }
                    txtBankCard.Enabled = false;
                    txtPayCash.Enabled = false;

                    bool ischeck = true;

                    //线下分销的特殊处理
                    if (WFPConfig.Login_Usr.Contains("zendazo_c") && !modelt0404.IsCheckPwd)
                    {
                        ischeck = false;
                        txtPwd.Text = "不验证";
                    }

                    bool flag = true;
                    if (!ischeck)
                    {
                        flag = CheckCustomerBalance(modelt0404.EC0151); //是否可用余额
                    }
                    //加载用户预付款余额
                    if (flag)
                    {
                        // The prepaid box and password field are shown. When a password is needed,
                        // the real balance arrives only after Enter in txtPwd.
                        txtYfk.Enabled = true;
                        lblPwd.Visible = true;
                        txtPwd.Visible = true;
                    }
                    else
                    {
                        MessageBox.Show("预付款余额不足，不能使用预付款支付！", "提示");
                        // There is no return after this revert, so the 现金 block below still runs
                        // on the new text and sets cash mode.
                        ddlPayWay.Text = "现金";
                        txtPayCash.Enabled = true;
                    }
                }

                // Mixed payment allows bank card and cash entry. The prepaid box stays locked.
                if (ddlPayWay.Text.Equals("混合支付"))
                {
                    SetAllValue();
                    txtBankCard.Enabled = true;
                    txtYfk.Enabled = false;
                    txtPayCash.Enabled = true;
                }

                if (ddlPayWay.Text.Equals("现金"))
                {
                    SetAllValue();
                    txtYfk.Enabled = false;
                    txtBankCard.Enabled = false;
                    txtPayCash.Enabled = true;
                }

                if (ddlPayWay.Text.Equals("银行卡"))
                {
                    SetAllValue();
                    txtYfk.Enabled = false;
                    txtPayCash.Enabled = false;
                    txtBankCard.Enabled = true;
                }
            }
            else
            {
                if (ddlPayWay.Text.Equals("混合支付"))
                {
                    SetAllValue();
                    txtBankCard.Enabled = true;
                    txtPayCash.Enabled = true;
                    txtYfk.Enabled = false;
                }
                // A sale without a customer in EC0151 cannot use prepaid. The method reverts to 现金
                // and the else branch is skipped, so the cash box is enabled here.
                if (ddlPayWay.Text.Equals("预付款"))
                {
                    SetAllValue();
                    txtYfk.Enabled = false;
                    txtBankCard.Enabled = false;
                    MessageBox.Show("当前用户不是会员，不能使用预付卡！", "提示");
                    ddlPayWay.Text = "现金";
                    txtPayCash.Enabled = true;
                }
                else
                {
                    if (ddlPayWay.Text.Equals("现金"))
                    {
                        SetAllValue();
                        txtYfk.Enabled = false;
                        txtBankCard.Enabled = false;
                        txtPayCash.Enabled = true;
                    }
                    if (ddlPayWay.Text.Equals("银行卡"))
                    {
                        SetAllValue();
                        txtYfk.Enabled = false;
                        txtPayCash.Enabled = false;
                        txtBankCard.Enabled = true;
                    }
                }
            }
        }
        /// <summary>
        /// 银行卡变化触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtBankCard_TextChanged(object sender, EventArgs e)
        {
            // Validates all four boxes, then recomputes the change. zhaoling swallows parse
            // errors, so a half-typed value leaves the previous change on screen.
            CheckNumber();
            zhaoling();
        }

        /// <summary>
        /// 预付款变化触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtYfk_TextChanged(object sender, EventArgs e)
        {
            CheckNumber();
            zhaoling();
        }

        /// <summary>
        /// 优惠金额变化触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDiscount_TextChanged(object sender, EventArgs e)
        {
            //确保为数字格式
            string typevalue = txtDiscount.Text;
            // Same handling as the cash box, with the format message shown in lbl_message beside
            // the discount box.
            if (!ValidateValue(typevalue))
            {
                lbl_message.Text = "非法格式";
                txtDiscount.Focus();
            }
            else
            {
                lbl_message.Text = "";
                zhaoling();
            }
        }

        /// <summary>
        /// An empty value counts as "0" and is valid. More than one dot fails at once. The pattern
        /// then needs at least one leading digit: "12.5" passes, while ".5" and "12." fail.
        /// </summary>
        private bool ValidateValue(string value)
        {
            bool _isSucess = true;

            if (string.IsNullOrEmpty(value)) value = "0";
            if (value.Contains("."))
            {
                string[] arrValues = value.Split('.');
                if (arrValues.Length > 2)
                {
                    _isSucess = false;
                    return _isSucess;
                }
            }
            if (!Regex.IsMatch(value, @"^[0-9]+\d*(\.\d+)?$")) _isSucess = false;

            return _isSucess;
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. All amount boxes start at "0". txtZL is disabled, so the change is only
        /// ever computed. The TextChanged handlers of the four amount boxes, Enter in txtPwd, the
        /// method selection and Load are wired here, so every amount edit triggers a change
        /// recalculation.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControl1 = new LabelControl();
            this.txtCash = new TextEdit();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.labelControl4 = new LabelControl();
            this.txtDiscount = new TextEdit();
            this.labelControl5 = new LabelControl();
            this.txtYfk = new TextEdit();
            this.labelControl6 = new LabelControl();
            this.txtBankCard = new TextEdit();
            this.labelControl7 = new LabelControl();
            this.txtPayCash = new TextEdit();
            this.labelControl8 = new LabelControl();
            this.labelControl9 = new LabelControl();
            this.txtZL = new TextEdit();
            this.labelControl10 = new LabelControl();
            this.btnSure = new SimpleButton();
            this.lblPwd = new LabelControl();
            this.txtPwd = new TextBox();
            this.lblErr = new LabelControl();
            this.ddlPayWay = new ComboBox();
            this.txtRemark = new MemoEdit();
            this.lbl_message = new Label();
            this.lbl_Money = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.txtCash.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtYfk.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBankCard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayCash.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemark.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(56, 46);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(24, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "应收";
            // 
            // txtCash
            // 
            this.txtCash.Location = new System.Drawing.Point(93, 43);
            this.txtCash.Name = "txtCash";
            this.txtCash.Size = new System.Drawing.Size(112, 21);
            this.txtCash.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(211, 46);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(12, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "元";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(32, 80);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 14);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "支付方式";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(56, 121);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(24, 14);
            this.labelControl4.TabIndex = 5;
            this.labelControl4.Text = "优惠";
            // 
            // txtDiscount
            // 
            this.txtDiscount.EditValue = "0";
            this.txtDiscount.Location = new System.Drawing.Point(93, 117);
            this.txtDiscount.Name = "txtDiscount";
            this.txtDiscount.Size = new System.Drawing.Size(113, 21);
            this.txtDiscount.TabIndex = 6;
            this.txtDiscount.TextChanged += new System.EventHandler(this.txtDiscount_TextChanged);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(44, 160);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(36, 14);
            this.labelControl5.TabIndex = 7;
            this.labelControl5.Text = "预付卡";
            // 
            // txtYfk
            // 
            this.txtYfk.EditValue = "0";
            this.txtYfk.Location = new System.Drawing.Point(94, 153);
            this.txtYfk.Name = "txtYfk";
            this.txtYfk.Size = new System.Drawing.Size(112, 21);
            this.txtYfk.TabIndex = 8;
            this.txtYfk.TextChanged += new System.EventHandler(this.txtYfk_TextChanged);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(44, 197);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(36, 14);
            this.labelControl6.TabIndex = 9;
            this.labelControl6.Text = "银行卡";
            // 
            // txtBankCard
            // 
            this.txtBankCard.EditValue = "0";
            this.txtBankCard.Location = new System.Drawing.Point(93, 190);
            this.txtBankCard.Name = "txtBankCard";
            this.txtBankCard.Size = new System.Drawing.Size(112, 21);
            this.txtBankCard.TabIndex = 10;
            this.txtBankCard.TextChanged += new System.EventHandler(this.txtBankCard_TextChanged);
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(56, 229);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(24, 14);
            this.labelControl7.TabIndex = 11;
            this.labelControl7.Text = "现金";
            // 
            // txtPayCash
            // 
            this.txtPayCash.EditValue = "0";
            this.txtPayCash.Location = new System.Drawing.Point(93, 226);
            this.txtPayCash.Name = "txtPayCash";
            this.txtPayCash.Size = new System.Drawing.Size(112, 21);
            this.txtPayCash.TabIndex = 12;
            this.txtPayCash.TextChanged += new System.EventHandler(this.txtPayCash_TextChanged);
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(211, 229);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(12, 14);
            this.labelControl8.TabIndex = 13;
            this.labelControl8.Text = "元";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(56, 270);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(24, 14);
            this.labelControl9.TabIndex = 14;
            this.labelControl9.Text = "找零";
            // 
            // txtZL
            // 
            this.txtZL.EditValue = "0";
            this.txtZL.Enabled = false;
            this.txtZL.Location = new System.Drawing.Point(93, 263);
            this.txtZL.Name = "txtZL";
            this.txtZL.Size = new System.Drawing.Size(112, 21);
            this.txtZL.TabIndex = 15;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(56, 307);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(24, 14);
            this.labelControl10.TabIndex = 16;
            this.labelControl10.Text = "备注";
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(94, 360);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 23);
            this.btnSure.TabIndex = 19;
            this.btnSure.Text = "确定";
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // lblPwd
            // 
            this.lblPwd.Location = new System.Drawing.Point(211, 160);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(36, 14);
            this.lblPwd.TabIndex = 20;
            this.lblPwd.Text = "密码：";
            this.lblPwd.Visible = false;
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(253, 159);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(100, 21);
            this.txtPwd.TabIndex = 22;
            this.txtPwd.Visible = false;
            this.txtPwd.KeyPress += new KeyPressEventHandler(this.txtPwd_KeyPress);
            // 
            // lblErr
            // 
            this.lblErr.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblErr.Location = new System.Drawing.Point(253, 193);
            this.lblErr.Name = "lblErr";
            this.lblErr.Size = new System.Drawing.Size(72, 14);
            this.lblErr.TabIndex = 23;
            this.lblErr.Text = "密码提示信息";
            this.lblErr.Visible = false;
            // 
            // ddlPayWay
            // 
            this.ddlPayWay.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ddlPayWay.FormattingEnabled = true;
            this.ddlPayWay.Location = new System.Drawing.Point(93, 79);
            this.ddlPayWay.Name = "ddlPayWay";
            this.ddlPayWay.Size = new System.Drawing.Size(112, 20);
            this.ddlPayWay.TabIndex = 24;
            this.ddlPayWay.SelectionChangeCommitted += new System.EventHandler(this.ddlPayWay_SelectionChangeCommitted);
            // 
            // txtRemark
            // 
            this.txtRemark.EditValue = "";
            this.txtRemark.Location = new System.Drawing.Point(93, 300);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(112, 44);
            this.txtRemark.TabIndex = 17;
            // 
            // lbl_message
            // 
            this.lbl_message.AutoSize = true;
            this.lbl_message.ForeColor = System.Drawing.Color.Red;
            this.lbl_message.Location = new System.Drawing.Point(213, 120);
            this.lbl_message.Name = "lbl_message";
            this.lbl_message.Size = new System.Drawing.Size(0, 12);
            this.lbl_message.TabIndex = 25;
            // 
            // lbl_Money
            // 
            this.lbl_Money.AutoSize = true;
            this.lbl_Money.ForeColor = System.Drawing.Color.Red;
            this.lbl_Money.Location = new System.Drawing.Point(229, 231);
            this.lbl_Money.Name = "lbl_Money";
            this.lbl_Money.Size = new System.Drawing.Size(0, 12);
            this.lbl_Money.TabIndex = 26;
            // 
            // ZendazoPayCash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.ClientSize = new System.Drawing.Size(360, 407);
            this.Controls.Add(this.lbl_Money);
            this.Controls.Add(this.lbl_message);
            this.Controls.Add(this.ddlPayWay);
            this.Controls.Add(this.lblErr);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.lblPwd);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.txtZL);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.txtPayCash);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.txtBankCard);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.txtYfk);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.txtDiscount);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtCash);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtRemark);
            this.Name = "ZendazoPayCash";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "收款";
            this.Load += new System.EventHandler(this.ZendazoPayCash_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtCash.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtYfk.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBankCard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayCash.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemark.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
