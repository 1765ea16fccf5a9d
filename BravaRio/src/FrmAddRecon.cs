/*
 * Records one payment receipt. At construction, MenuListLoad fills the combo boxes and their
 * default selections from a single server call. When the add button is clicked, btnAdd_Click reads
 * those boxes and the text fields, checks the amount, the required party and the memo, and sends
 * everything to a second server call, then shows whatever message comes back. The caller must set
 * strFrmType before the click. The click handler reads it then to decide which party field is
 * required and what client name is sent.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BravaRio.Server;
using BravaRio.Server.BLL;
using WFPPublic;
using DevExpress.XtraEditors;

namespace BravaRio
{
    /// <summary>
    /// Form for entering one receipt. strFrmType sets the receipt kind, and the kind decides which
    /// of distributor, shop or courier must be chosen.
    /// </summary>
    public class FrmAddRecon : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Set by the caller before the add button is clicked. "分销收款单" and "货到付款收款单" pick those
        /// kinds; any other value, null included, is treated as a retail-buyer receipt.
        /// </summary>
        public string strFrmType;

        /// <summary>
        /// Buyer ID text. It is sent exactly as typed, with no check for empty or length.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtClientid;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private System.Windows.Forms.ComboBox cmbBank;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Each combo box is bound by MenuListLoad to one positional table of the menu DataSet.
        /// btnAdd_Click reads each one back through SelectedValue.
        /// </summary>
        private System.Windows.Forms.ComboBox cmdDilivery;
        private System.Windows.Forms.ComboBox cmbShopList;
        private System.Windows.Forms.ComboBox cmbDistributor;
        private System.Windows.Forms.ComboBox cmbClearForm;
        private System.Windows.Forms.ComboBox cmbStorage;
        private System.Windows.Forms.DateTimePicker dtpBegin;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl lblDistribution;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtMemo;
        private DevExpress.XtraEditors.TextEdit txtReconM;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// The InitializeComponent shown here never assigns this, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FrmAddRecon()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it binds data to the combo boxes created
            // there. It calls the server while the form is being constructed.
            MenuListLoad();
        }

        //下拉框加载数据
        public void MenuListLoad()
        {
            // This empty DataSet is replaced by the server result on the next line.
            DataSet ds = new DataSet();
            SystemShowServerBLL bll = new SystemShowServerBLL();
            // The result's tables are read by position only. Tables 0, 1 and 3 are not used by
            // this form. Each binding below is guarded by a table count, so a shorter result
            // leaves the later boxes unbound instead of throwing.
            ds = bll.SelectMenuListRecon();
            // An empty Err means the call succeeded. On error the combo boxes stay unbound and
            // only the message is shown.
            if (string.IsNullOrEmpty(bll.Err))
            {
                //结算方式
                if (ds.Tables.Count > 2)
                {
                    // The objjc column is what the user sees. The objname column is what
                    // SelectedValue returns and what gets sent to the server.
                    cmbClearForm.DataSource = ds.Tables[2];
                    cmbClearForm.DisplayMember = "objjc";
                    cmbClearForm.ValueMember = "objname";
                }

                //库房
                if (ds.Tables.Count > 4)
                {
                    cmbStorage.DataSource = ds.Tables[4];
                    cmbStorage.DisplayMember = "objjc";
                    cmbStorage.ValueMember = "objname";
                }

                //快递
                if (ds.Tables.Count > 5)
                {
                    // Courier list. An empty value here blocks a cash-on-delivery receipt in
                    // btnAdd_Click.
                    cmdDilivery.DataSource = ds.Tables[5];
                    cmdDilivery.DisplayMember = "objjc";
                    cmdDilivery.ValueMember = "objname";
                }

                //店铺
                if (ds.Tables.Count > 6)
                {
                    // Shop list. An empty value here blocks a retail-buyer receipt in
                    // btnAdd_Click.
                    cmbShopList.DataSource = ds.Tables[6];
                    cmbShopList.DisplayMember = "objjc";
                    cmbShopList.ValueMember = "objname";
                }

                //分销商
                if (ds.Tables.Count > 7)
                {
                    // Distributor list. An empty value here blocks a distribution receipt in
                    // btnAdd_Click.
                    cmbDistributor.DataSource = ds.Tables[7];
                    cmbDistributor.DisplayMember = "objjc";
                    cmbDistributor.ValueMember = "objname";
                }

                //银行账户
                if (ds.Tables.Count > 8)
                {
                    cmbBank.DataSource = ds.Tables[8];
                    cmbBank.DisplayMember = "objjc";
                    cmbBank.ValueMember = "objname";
                }

                // Table 9 holds one row of default selections, keyed by column name. This must run
                // after the bindings above, because SelectedValue is matched against the bound
                // objname values. A missing column leaves that box as bound.
                if (ds.Tables.Count > 9)
                {
                    // Only row 0 supplies defaults, and any further rows are ignored. If table 9
                    // has no rows, every box keeps its binding's initial selection.
                    if (ds.Tables[9].Rows.Count > 0)
                    {
                        if (ds.Tables[9].Columns.Contains("结算方式"))
                        {
                            cmbClearForm.SelectedValue = ds.Tables[9].Rows[0]["结算方式"].ToString();
                        }
                        //库房
                        if (ds.Tables[9].Columns.Contains("库房"))
                        {
                            cmbStorage.SelectedValue = ds.Tables[9].Rows[0]["库房"].ToString();
                        }
                        //快递
                        if (ds.Tables[9].Columns.Contains("快递"))
                        {
                            cmdDilivery.SelectedValue = ds.Tables[9].Rows[0]["快递"].ToString();
                        }
                        //店铺
                        if (ds.Tables[9].Columns.Contains("店铺"))
                        {
                            cmbShopList.SelectedValue = ds.Tables[9].Rows[0]["店铺"].ToString();
                        }
                        //分销商
                        if (ds.Tables[9].Columns.Contains("分销商"))
                        {
                            cmbDistributor.SelectedValue = ds.Tables[9].Rows[0]["分销商"].ToString();
                        }
                        //银行账户
                        if (ds.Tables[9].Columns.Contains("银行账户"))
                        {
                            cmbBank.SelectedValue = ds.Tables[9].Rows[0]["银行账户"].ToString();
                        }
                    }
                }
            }
            else
            {
                // The form still opens after this message, with every box empty, and the add
                // button can still be clicked.
                MyHelper.ShowMessage("提示", bll.Err, "提示");
            }
        }

        #region 事件
        //添加收款单
        private void btnAdd_Click(object sender, EventArgs e)
        {
            //客户名称
            string clientName;
            // These are exact, case-sensitive string matches. The chosen clientName does two jobs:
            // it picks the required field in the checks below, and it is sent as the last argument
            // of AddRecon.
            if (strFrmType == "分销收款单")
            {
                clientName = "分销商";
            }
            else if (strFrmType == "货到付款收款单")
            {
                clientName = "货到付款";
            }
            else
            {
                clientName = "零售买家";
            }

            // Convert.ToString turns a null SelectedValue, such as from an unbound box, into an
            // empty string. The IsNullOrEmpty checks below treat that the same as the empty entry.
            string clientKd = Convert.ToString(cmdDilivery.SelectedValue); //快递公司
            string clientDp = Convert.ToString(cmbShopList.SelectedValue); //店铺
            string clientID = txtClientid.Text; //买家ID
            string clearForm = Convert.ToString(cmbClearForm.SelectedValue); //结算方式
            string bank = Convert.ToString(cmbBank.SelectedValue); //银行账户
            string storageName = Convert.ToString(cmbStorage.SelectedValue); //仓库
            string distributionName = Convert.ToString(cmbDistributor.SelectedValue); //分销商
            string reconM = txtReconM.Text;  //收款金额
            string memo = txtMemo.Text;  //备注

            // reconMoney is filled by TryParse but not used afterwards.
            float reconMoney;
            // The parse only checks that the text is a number in the current culture. The raw
            // text, not reconMoney, is what gets sent.
            bool bl = float.TryParse(reconM, out reconMoney);
            if (!bl)
            {
                MyHelper.ShowMessage("提示", "关键字[收款金额]必须可转换为浮点型数字，请重新输入。", "提示");
                // The amount box is cleared so the user must retype it. Every other field keeps
                // its value.
                txtReconM.Text = "";
            }
            else
            {
                // The limit counts characters of the typed text, not the value. "1234567.89" is 10
                // characters and passes; "-1234567.89" is 11 and is rejected.
                if (reconM.Length > 10)
                {
                    MyHelper.ShowMessage("提示", "关键字[收款金额]位数超长，请重新输入。", "提示");
                    txtReconM.Text = "";
                }
                else
                {
                    // Only the field matching the receipt kind is required. An empty value is the
                    // "全部" entry, as the messages say.
                    if ((clientName == "分销商") && (string.IsNullOrEmpty(distributionName)))
                    {
                        MyHelper.ShowMessage("提示", "请选择[分销商]项，不能为 全部。", "提示");
                        // Show only makes the box visible. It does not move focus or open the
                        // list.
                        cmbDistributor.Show();
                    }
                    else if ((clientName == "零售买家") && (string.IsNullOrEmpty(clientDp)))
                    {
                        MyHelper.ShowMessage("提示", "请选择[店铺]项，不能为 全部。", "提示");
                        cmbShopList.Show();
                    }
                    else if ((clientName == "货到付款") && (string.IsNullOrEmpty(clientKd)))
                    {
                        MyHelper.ShowMessage("提示", "请选择[快递公司]项，不能为 全部。", "提示");
                        cmdDilivery.Show();
                    }
                    else
                    {
                        // A memo over 100 characters is rejected but, unlike the amount, left in
                        // the box for editing.
                        if (memo.Length > 100)
                        {
                            MyHelper.ShowMessage("提示", "关键字[备注]位数超长，请重新输入。", "提示");
                        }
                        else
                        {
                            // As in MenuListLoad, this DataSet is replaced by the call's result.
                            DataSet ds = new DataSet();
                            WFPUSER_T0802ServerBLL bll = new WFPUSER_T0802ServerBLL();
                            // The time goes as four strings: the date as yyyy-MM-dd, then a
                            // two-digit 24-hour hour, minute and second. For example 09:05:07
                            // gives "09", "05", "07", and milliseconds are dropped. Courier, shop
                            // and distributor are all sent whatever the kind.
                            ds = bll.AddRecon(dtpBegin.Value.ToString("yyyy-MM-dd"), dtpBegin.Value.ToString("HH"), dtpBegin.Value.ToString("mm"), dtpBegin.Value.ToString("ss"), clientKd, clientDp, clientID, clearForm, bank, storageName, distributionName, reconM, memo, clientName);

                            // Same convention as the menu load: an empty Err means the call worked
                            // and ds can be read.
                            if (string.IsNullOrEmpty(bll.Err))
                            {
                                if (ds.Tables.Count > 0)
                                {
                                    // A non-empty first cell of table 1 is shown in preference to
                                    // the message in table 2.
                                    if (!string.IsNullOrEmpty(ds.Tables[1].Rows[0][0].ToString()))
                                    {
                                        MyHelper.ShowMessage("提示", ds.Tables[1].Rows[0][0].ToString(), "提示");
                                    }
                                    else
                                    {
                                        MyHelper.ShowMessage("提示", ds.Tables[2].Rows[0][0].ToString(), "提示");
                                    }
                                }
                            }
                            else
                            {
                                // On both success and failure, nothing here closes the form or
                                // clears the fields. The same entries can therefore be submitted
                                // again with another click.
                                MyHelper.ShowMessage("提示", bll.Err, "提示");
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Releases the component container when disposing explicitly, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, places it, and sets its label text. The only event wired is
        /// btnAdd.Click, to btnAdd_Click. The picker's custom format shows seconds, which matches
        /// the separate hour, minute and second strings sent by AddRecon. BeginInit and EndInit
        /// bracket the setup of the three TextEdit property sets, and SuspendLayout delays layout
        /// until all controls are added. MenuListLoad depends on the combo boxes this creates, so
        /// it has to run afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtClientid = new DevExpress.XtraEditors.TextEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.cmbBank = new System.Windows.Forms.ComboBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmdDilivery = new System.Windows.Forms.ComboBox();
            this.cmbShopList = new System.Windows.Forms.ComboBox();
            this.cmbDistributor = new System.Windows.Forms.ComboBox();
            this.cmbClearForm = new System.Windows.Forms.ComboBox();
            this.cmbStorage = new System.Windows.Forms.ComboBox();
            this.dtpBegin = new System.Windows.Forms.DateTimePicker();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.lblDistribution = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtMemo = new DevExpress.XtraEditors.TextEdit();
            this.txtReconM = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMemo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReconM.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtClientid
            // 
            this.txtClientid.Location = new System.Drawing.Point(77, 81);
            this.txtClientid.Name = "txtClientid";
            this.txtClientid.Size = new System.Drawing.Size(121, 21);
            this.txtClientid.TabIndex = 104;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(23, 83);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(36, 14);
            this.labelControl10.TabIndex = 105;
            this.labelControl10.Text = "买家ID";
            // 
            // cmbBank
            // 
            this.cmbBank.FormattingEnabled = true;
            this.cmbBank.Location = new System.Drawing.Point(262, 110);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new System.Drawing.Size(121, 22);
            this.cmbBank.TabIndex = 102;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(208, 112);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 103;
            this.labelControl1.Text = "银行账户";
            // 
            // cmdDilivery
            // 
            this.cmdDilivery.FormattingEnabled = true;
            this.cmdDilivery.Location = new System.Drawing.Point(262, 21);
            this.cmdDilivery.Name = "cmdDilivery";
            this.cmdDilivery.Size = new System.Drawing.Size(121, 22);
            this.cmdDilivery.TabIndex = 89;
            // 
            // cmbShopList
            // 
            this.cmbShopList.FormattingEnabled = true;
            this.cmbShopList.Location = new System.Drawing.Point(77, 112);
            this.cmbShopList.Name = "cmbShopList";
            this.cmbShopList.Size = new System.Drawing.Size(121, 22);
            this.cmbShopList.TabIndex = 93;
            // 
            // cmbDistributor
            // 
            this.cmbDistributor.FormattingEnabled = true;
            this.cmbDistributor.Location = new System.Drawing.Point(262, 77);
            this.cmbDistributor.Name = "cmbDistributor";
            this.cmbDistributor.Size = new System.Drawing.Size(121, 22);
            this.cmbDistributor.TabIndex = 87;
            // 
            // cmbClearForm
            // 
            this.cmbClearForm.FormattingEnabled = true;
            this.cmbClearForm.Location = new System.Drawing.Point(77, 53);
            this.cmbClearForm.Name = "cmbClearForm";
            this.cmbClearForm.Size = new System.Drawing.Size(121, 22);
            this.cmbClearForm.TabIndex = 85;
            // 
            // cmbStorage
            // 
            this.cmbStorage.FormattingEnabled = true;
            this.cmbStorage.Location = new System.Drawing.Point(262, 49);
            this.cmbStorage.Name = "cmbStorage";
            this.cmbStorage.Size = new System.Drawing.Size(121, 22);
            this.cmbStorage.TabIndex = 84;
            // 
            // dtpBegin
            // 
            this.dtpBegin.CustomFormat = "yyyy'/'MM'/'dd HH':'mm':'ss";
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBegin.Location = new System.Drawing.Point(77, 21);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(121, 22);
            this.dtpBegin.TabIndex = 82;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(155, 174);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 20);
            this.btnAdd.TabIndex = 94;
            this.btnAdd.Text = "添加";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(206, 23);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 95;
            this.labelControl4.Text = "快递公司";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(47, 113);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(24, 14);
            this.labelControl9.TabIndex = 99;
            this.labelControl9.Text = "店铺";
            // 
            // lblDistribution
            // 
            this.lblDistribution.Location = new System.Drawing.Point(220, 80);
            this.lblDistribution.Name = "lblDistribution";
            this.lblDistribution.Size = new System.Drawing.Size(36, 14);
            this.lblDistribution.TabIndex = 98;
            this.lblDistribution.Text = "分销商";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(206, 51);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(24, 14);
            this.labelControl2.TabIndex = 100;
            this.labelControl2.Text = "仓库";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(21, 58);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(48, 14);
            this.labelControl8.TabIndex = 96;
            this.labelControl8.Text = "结算方式";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(24, 24);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 90;
            this.labelControl6.Text = "收款时间";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(45, 141);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(24, 14);
            this.labelControl3.TabIndex = 107;
            this.labelControl3.Text = "备注";
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new System.Drawing.Point(77, 138);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(121, 21);
            this.txtMemo.TabIndex = 106;
            // 
            // txtReconM
            // 
            this.txtReconM.Location = new System.Drawing.Point(262, 138);
            this.txtReconM.Name = "txtReconM";
            this.txtReconM.Size = new System.Drawing.Size(121, 21);
            this.txtReconM.TabIndex = 108;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(208, 141);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 14);
            this.labelControl5.TabIndex = 109;
            this.labelControl5.Text = "收款金额";
            // 
            // FrmAddRecon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 211);
            this.Controls.Add(this.txtReconM);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.txtClientid);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.cmbBank);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cmdDilivery);
            this.Controls.Add(this.cmbShopList);
            this.Controls.Add(this.cmbDistributor);
            this.Controls.Add(this.cmbClearForm);
            this.Controls.Add(this.cmbStorage);
            this.Controls.Add(this.dtpBegin);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.lblDistribution);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.labelControl6);
            this.Name = "FrmAddRecon";
            this.Text = "添加收款单";
            ((System.ComponentModel.ISupportInitialize)(this.txtClientid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMemo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReconM.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
