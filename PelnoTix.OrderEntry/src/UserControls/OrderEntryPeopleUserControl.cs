/*
 * Drives the panel where the operator picks the distributor placing an order, one of its
 * warehouses and a salesperson, copying each choice onto the shared WFPUSER_T0404Model held in
 * modelt0404. InitializeLoad fills the distributor list and sets the static main account, then
 * binds warehouses for that account and then the salesperson list. After that, change handlers
 * write selections to the model, and a distributor change recalculates grade prices and refreshes
 * the ShoppingCar grid. A background thread started in the constructor checks Config once a
 * minute, runs a sync when the auto-update interval has passed, and updates the time and count
 * labels through BeginInvoke. The buttons open settings, data-initialisation and loading forms;
 * after a reload the warehouses are rebound and MyupdateInfo listeners run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TALVENO.MODEL;
using DevExpress.XtraEditors;
using TALVENO.Server.BLL;
using TALVENO.Localhost.BLL;
using PelnoTix.View;
using TALVENO;
using System.IO;
using System.Threading;
using TALVENO.Helper;
using PelnoTix.Server.BLL;

namespace PelnoTix.UserControls
{
    /// <summary>
    /// 下单人信息（选择分销商地址、选择分销商可选仓库）
    /// </summary>
    public class OrderEntryPeopleUserControl : UserControl
    {



        /// <summary>
        /// Set by InitializeLoad and written by the distributor, warehouse, remark and salesperson
        /// handlers and by RefreshXDZ.
        /// </summary>
        WFPUSER_T0404Model modelt0404;

        #region LablewareInfo

        /// <summary>
        /// Carries one string to a label setter so the worker thread can hand it to BeginInvoke.
        /// </summary>
        private delegate void myDelegate(string info);
        private myDelegate mydelegate = null; 
        #endregion
        public string sBalance = "0.00";
        /// <summary>
        /// 更新刷新页面事件
        /// </summary>
        public event MyUpdateInfo MyupdateInfo
        {
            // Handlers are kept in the private field d, which both reload buttons invoke after
            // rebinding warehouses.
            add { d += value; }
            remove { d -= value; }
        }
        /// <summary>
        /// 声明订单录入操作员变化事件。
        /// </summary>
        public event OperaChanged Operachanged
        {
            // Handlers are kept in f, which Ddl_kxc_EditValueChanged calls with whether both
            // distributor and warehouse are filled in.
            add { f += value; }
            remove { f -= value; }
        }
        /// <summary>
        /// Static, so every instance of this panel shares the last account loaded.
        /// </summary>
        public static string zendazo_cMainAccount = "";
        /// <summary>
        /// 更新数据源之委托
        /// </summary>
        public delegate void MyUpdateInfo();
        private MyUpdateInfo d;
        /// <summary>
        /// 定义订单录入操作员变化事件的委托。
        /// </summary>
        /// <param name="_bool"></param>
        public delegate void OperaChanged(bool _bool);
        private OperaChanged f;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private TextEdit Txt_fxsdj;
        private LabelControl Lbl_xdz;
        private TextEdit Txt_fxsjf;
        private MemoEdit Txt_fxsbz;
        private TextEdit Txt_fxssj;
        private LabelControl Lbl_fxslx;
        private TextEdit Txt_fxslx;
        private LabelControl Lbl_fxskxc;
        private LabelControl Lbl_fxsdj;
        private LabelControl Lbl_fxssj;
        private LabelControl Lbl_fxsjf;
        private LabelControl Lbl_memo;
        private TALVENO.Controls.C_GridLookUpEdit Ddl_xdz;
        private DevExpress.XtraGrid.Views.Grid.GridView c_GridLookUpEdit1View;
        private TALVENO.Controls.C_GridLookUpEdit Ddl_kxc;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private SimpleButton simpleButton4;
        private SimpleButton simpleButton3;
        private SimpleButton simpleButton1;
        private LabelControl labelControl24;
        private LabelControl labelControl21;
        private LabelControl labelControl22;
        private LabelControl labelControl20;
        private LabelControl labelControl2;
        private TextBox txtName;
        private Label label1;
        private LabelControl Lbl_shrywy;

        private DataTable Ddl_kxcmodel40 = new DataTable();

        /// <summary>
        /// Holds designer components; Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造方法
        /// </summary>
        public OrderEntryPeopleUserControl()
        {
            // Controls must exist before the thread starts, because the thread's RecordIsUpdated
            // posts to labelControl20 and labelControl21.
            InitializeComponent();

            //定义一个线程，以用于每隔一段时间就判断是否需要更新数据
            new Thread(delegate()
            {
                // IsBackground lets the process exit without waiting for this endless loop.
                UpdateData();
            }) { IsBackground = true }.Start();
            // The count label starts from the stored total; the time label stays at "未更新" until
            // the first sync.
            labelControl21.Text = Config.UpdateDateCount.ToString();
            labelControl20.Text = "未更新";
        }

        /// <summary>
        /// 自定义的线程方法
        /// </summary>
        public void UpdateData()
        {

            #region 循环进行判断
            // Runs until the panel is disposed.
            while (!this.IsDisposed)
            {
                // LastUpdatedTime is shared through Config and set by RecordIsUpdated, so elapsed
                // time counts from the last sync, manual or automatic.
                TimeSpan t = DateTime.Now.Subtract(Config.LastUpdatedTime);

                int elapsedMinutes = (int)t.TotalMinutes;

                // The cast drops the fraction, so with AutoUpdateNum 30 an elapsed 29.9 minutes
                // counts as 29 and waits another pass; the sync runs only while auto update is on.
                if (Config.isAutoUpdate == true && elapsedMinutes >= Config.AutoUpdateNum)
                {

                    UpdatedinRealtime Updatedit = new UpdatedinRealtime();

                    string info = "";


                    // Update reports problems by filling info; an empty string is read as success.
                    Updatedit.Update(ref info);

                    if (info != "")
                    {
                        // This box is shown on the worker thread, so the loop stays paused until
                        // it is closed.
                        MessageBox.Show("产品数据同步异常请检查网络更新数据源后重新下单。", "后台自动更新错误");
                    }

                    // This runs on failure too, so a failed sync still resets the timer and adds
                    // one to the count.
                    RecordIsUpdated();
                }

                // Checks run once a minute, so a sync can start up to a minute after the interval
                // is reached.
                Thread.Sleep(60 * 1000);
            }

            #endregion


        }

        public void RecordIsUpdated()
        {

            // Any failure, such as BeginInvoke before the control has a handle, is swallowed;
            // LastUpdatedTime is set first, so the next check still waits the full interval.
            try
            {

                //记录线程执行的时间
                Config.LastUpdatedTime = DateTime.Now;

                // Called from the worker thread, so the labels are set through BeginInvoke on the
                // UI thread. Each BeginInvoke keeps the delegate it was given, so reusing
                // mydelegate for the second call does not change the first.
                mydelegate = new myDelegate(SetLastUpdatedTimeLable);
                // The time is sent as text in the current culture's date format.
                this.BeginInvoke(mydelegate, new object[] { Config.LastUpdatedTime.ToString() });

                mydelegate = new myDelegate(SetUpdateDateCount);
                //记录更新次数 更新界面
                Config.UpdateDateCount = Convert.ToInt32(Config.UpdateDateCount.ToString()) + 1;

                this.BeginInvoke(mydelegate, new object[] { Config.UpdateDateCount + "次" });
            }
            catch
            {

            }

        }
        /// <summary>
        /// 初始化界面数据
        /// </summary>
        /// <param name="modelt0404"></param>
        public void InitializeLoad(WFPUSER_T0404Model modelt0404)
        {
            try
            {
                this.modelt0404 = modelt0404;

                WFPUSER_T0102LocalhostBLL s = new WFPUSER_T0102LocalhostBLL();
                // The distributor table comes from the local BLL and may be null or empty.
                DataTable dt = s.SelectOperatorDistributorInfo();

                // The main account is read from the first row, preferring 主帐号 and falling back to
                // 分销商名称. It must be set before BindWareInfo, which queries warehouses by it; with
                // no rows the previous static value is kept.
                if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("主帐号"))
                {
                    zendazo_cMainAccount = dt.Rows[0]["主帐号"].ToString();
                }
                else if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("分销商名称"))
                {
                    zendazo_cMainAccount = dt.Rows[0]["分销商名称"].ToString();
                }
                // The table is bound whatever its state, so a null result leaves the list empty.
                this.Ddl_xdz.DataSource = dt;

                this.BindWareInfo();//绑定可选仓库

                //下单者默认值
                try
                {
                    // In its own try: with a null or empty table, Rows[0] throws here and is
                    // caught, leaving the default text unset while loading continues.
                    this.Ddl_xdz.DisplayMember = "分销商名称";
                    this.Ddl_xdz.Text = dt.Rows[0]["分销商名称"].ToString();

                }
                catch
                { }

                //可选仓库默认值
                try
                {
                    // Set after BindWareInfo has bound the warehouse table.
                    Ddl_kxc.DisplayMember = "仓库名称";
                }
                catch (Exception ex)
                {
                    string span = ex.Message;
                }

                // The salesperson list is bound first, so setting Text to the login user can
                // select a matching item.
                this.BingYWYData();
                // The login user is applied again whether or not BingYWYData rebound the list.
                boxYwy.Text = ZendazoPublic.GetLoginUser();
            }
            catch (Exception ex)
            {
                // Any failure is caught and its message dropped, so the panel may be only partly
                // filled.
                string span = ex.Message;
            }
        }

        /// <summary>
        /// 绑定可选仓库
        /// </summary>
        public void BindWareInfo()
        {
            try
            {
                WFPUSER_T0401LocalhostBLL s1 = new WFPUSER_T0401LocalhostBLL();
                // The query uses the static account, so it reflects the last account loaded by any
                // instance.
                DataTable dt1 = s1.SelectOperatorWarehouseInfo(zendazo_cMainAccount);

                if (Ddl_kxc.DataSource != null)
                {
                    // Empties the previously bound table before the new one replaces it.
                    Ddl_kxc.DataSource.Clear();
                    Ddl_kxc.hidenColumns.Clear();
                }
                this.Ddl_kxc.DataSource = dt1;
                // The hidden-column list is cleared above before these are added, so repeated
                // binds do not list a column twice.
                this.Ddl_kxc.hidenColumns.Add("仓库编号");
                this.Ddl_kxc.hidenColumns.Add("仓库省市编号");
                this.Ddl_kxc.hidenColumns.Add("objid");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 绑定下单者
        /// </summary>
        public void RefreshXDZ()
        {
            // Copies the current distributor text onto the model; modelt0404 must already be set.
            modelt0404.EC0139 = this.Ddl_xdz.Text;
        }

        /// <summary>
        /// 绑定业务员数据
        /// </summary>
        private void BingYWYData()
        {
            WFPUSER_T0102ServerBLL bll = new WFPUSER_T0102ServerBLL();
            var dataSet = bll.BingYWYData();

            // A non-empty Err means the server call failed, and nothing is rebound.
            if (string.IsNullOrEmpty(bll.Err))
            {
                // Only the second table is used. On an error or an empty table the list keeps its
                // previous items.
                if (dataSet != null && dataSet.Tables.Count > 1)
                {
                    if (dataSet.Tables[1].Rows.Count > 0)
                    {

                        this.boxYwy.DataSource = dataSet.Tables[1];
                        // Display and value are both objname, so the selected value is the
                        // salesperson name.
                        this.boxYwy.DisplayMember = "objname";
                        this.boxYwy.ValueMember = "objname";
                        this.boxYwy.Text = ZendazoPublic.GetLoginUser();

                    }
                }
            }
        }

        private void Ddl_xdz_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void Ddl_kxc_EditValueChanged(object sender, EventArgs e)
        {
            // SelectRow is null when no warehouse row is chosen, and then nothing is recorded.
            if (Ddl_kxc.SelectRow != null)
            {
                // Nothing happens unless the warehouse number differs, and modelt0404 must already
                // be set by InitializeLoad. Listeners get true only when both distributor and
                // warehouse have text.
                if (!modelt0404.AC0016.Equals(Ddl_kxc.SelectRow["仓库编号"].ToString()))
                {
                    modelt0404.AC0016 = Ddl_kxc.SelectRow["仓库编号"].ToString();

                    if (f != null)
                        f(!string.IsNullOrEmpty(Ddl_xdz.Text) && !string.IsNullOrEmpty(Ddl_kxc.Text));

                    // EC0139 is refreshed here only when the warehouse number changed.
                    modelt0404.EC0139 = this.Ddl_xdz.Text;
                }
            }
        }

        /// <summary>
        /// The cart panel behind ShoppingCar; the distributor and remark handler refreshes its
        /// grid.
        /// </summary>
        private OrderEntryShoppingCartUserControl g;

        /// <summary>
        /// 添加到购物车
        /// </summary>
        public OrderEntryShoppingCartUserControl ShoppingCar { get { return g; } set { g = value; } }

        /// <summary>
        /// This also handles Ddl_xdz.EditValueChanged, so changing the distributor recalculates
        /// grade prices; ShoppingCar must be set before it fires.
        /// </summary>
        private void Txt_fxsbz_TextChanged(object sender, EventArgs e)
        {
            // The remark is copied on every text change, before the distributor fields.
            modelt0404.AC0551 = this.Txt_fxsbz.Text; //备注

            modelt0404.EC0139 = this.Ddl_xdz.Text;

            //计算产品等级标价与折扣的计算
            if (Ddl_xdz.SelectRow != null)
            {
                // The grade must be on the model before the BLL is built from it and the price
                // calculated.
                modelt0404.AD0502 = Ddl_xdz.SelectRow["分销商级别"].ToString();

                // The BLL takes the model with its new grade, so prices are calculated for the
                // distributor just chosen.
                WFPUSER_T0304LocalhostBLL bll = new WFPUSER_T0304LocalhostBLL(modelt0404);
                bll.CalculateProductGradePrice();
            }

            // The cart grid is refreshed even when no distributor row is selected.
            ShoppingCar.ReferenceGridView();
        }





        private bool InitializeServerDb(bool isload)
        {
            bool flag = true;
            long tmpLong = 0;
            string path = ZendazoPublic.GetDataPath();
            //根据数据库连接 确定是哪个数据库
            string dbName = wfp.classlibrary.WFPConfig.DBSwitch.Replace(".", "").Replace("'", "").Split(',')[1];

            string pp = dbName + "_order.db";
            // Without isload, an existing file over 200000 bytes is treated as already loaded and
            // no loading form is shown.
            if (isload == false)
            {
                //先判断原来的数据是否超出大小限制，超过则记录字节数        		
                if (File.Exists(path + pp))
                {
                    FileInfo fi = new FileInfo(path + pp);
                    tmpLong = fi.Length;
                    // OldDataSize is recorded before the size check, so it is set whether or not
                    // the form appears.
                    Config.OldDataSize = tmpLong;
                    if (tmpLong > 200000)
                        return flag;
                }
            }
            // This local f hides the Operachanged field f inside this method.
            OrderEntryLodingAidForm f = new OrderEntryLodingAidForm();
            // ShowDialog blocks until the loading form closes, and only then is the update
            // recorded.
            f.ShowDialog();
            try
            {
                flag = true;
                // A manual load counts as a sync: it resets the timer and adds one to the count.
                RecordIsUpdated();
            }
            catch
            {
                MessageBox.Show("系统必备组件加载完成，需要重新进入E店宝程序才能使用");
                flag = false;
            }



            // True tells the caller to rebind and notify listeners.
            return flag;

        }

        /// <summary>
        /// 设置界面显示“最近更新时间”，即“上次更新时间”
        /// </summary>
        /// <param name="info"></param>
        private void SetLastUpdatedTimeLable(string info)
        {
            // Runs on the UI thread through BeginInvoke from RecordIsUpdated.
            labelControl20.Text = info.Trim();
        }

        /// <summary>
        /// 设置界面显示“更新次数”
        /// </summary>
        /// <param name="info"></param>
        private void SetUpdateDateCount(string info)
        {
            // Receives the count already suffixed with "次", trimmed before display.
            labelControl21.Text = info.Trim();
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Passing true always shows the loading form and skips the file-size check.
            bool flag = InitializeServerDb(true);
            if (flag)
            {
                //先更新数据源
                //再重新绑定数据库中的数据到界面上   
                this.BindWareInfo();
                //更新数据
                if (d != null)
                {
                    // Listeners reload their own data after the warehouses are rebound.
                    d.Invoke();
                }
            }
            else
            {
                // A false result disposes the panel itself.
                this.Dispose();//关闭窗体
            }
        }

        private void simpleButton4_Click(object sender, EventArgs e)
        {
            UpdateSettingsAidForm UpdateSetting = new UpdateSettingsAidForm();

            // Modal; the worker thread reads Config on each pass, so new interval settings apply
            // from its next check.
            UpdateSetting.ShowDialog();
        }

        /// <summary>
        /// 更新中心  初始化数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButton3_Click(object sender, EventArgs e)
        {
            UpdateDataAidForm UpdateLoadDate = new UpdateDataAidForm();
            UpdateLoadDate.ShowDialog();
            // ShowDialog blocks, so the warehouses are rebound only after the data form has
            // closed.
            this.BindWareInfo();

            if (d != null)
            {
                d.Invoke();
            }
        }

        private void txtYwy_TextChanged(object sender, EventArgs e)
        {
            if (boxYwy.Text != null)
            {
                // Handles SelectedIndexChanged; any "System.Data.DataRowView" text, which a bound
                // combo shows for a row without a display member, is removed before storing.
                modelt0404.TC0359 = boxYwy.Text.ToString().Replace("System.Data.DataRowView", "");
            }
            else
            {
                modelt0404.TC0359 = boxYwy.Text;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.boxYwy = new System.Windows.Forms.ComboBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Lbl_shrywy = new DevExpress.XtraEditors.LabelControl();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.Ddl_kxc = new TALVENO.Controls.C_GridLookUpEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.Ddl_xdz = new TALVENO.Controls.C_GridLookUpEdit();
            this.c_GridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.Txt_fxsdj = new DevExpress.XtraEditors.TextEdit();
            this.Lbl_xdz = new DevExpress.XtraEditors.LabelControl();
            this.Txt_fxsjf = new DevExpress.XtraEditors.TextEdit();
            this.Txt_fxsbz = new DevExpress.XtraEditors.MemoEdit();
            this.Txt_fxssj = new DevExpress.XtraEditors.TextEdit();
            this.Lbl_memo = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_fxslx = new DevExpress.XtraEditors.LabelControl();
            this.Txt_fxslx = new DevExpress.XtraEditors.TextEdit();
            this.Lbl_fxskxc = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_fxsdj = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_fxssj = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_fxsjf = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ddl_kxc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ddl_xdz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_GridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxsdj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxsjf.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxsbz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxssj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxslx.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.groupControl1.Controls.Add(this.boxYwy);
            this.groupControl1.Controls.Add(this.txtName);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.Lbl_shrywy);
            this.groupControl1.Controls.Add(this.labelControl24);
            this.groupControl1.Controls.Add(this.labelControl21);
            this.groupControl1.Controls.Add(this.labelControl22);
            this.groupControl1.Controls.Add(this.labelControl20);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.simpleButton4);
            this.groupControl1.Controls.Add(this.simpleButton3);
            this.groupControl1.Controls.Add(this.simpleButton1);
            this.groupControl1.Controls.Add(this.Ddl_kxc);
            this.groupControl1.Controls.Add(this.Ddl_xdz);
            this.groupControl1.Controls.Add(this.Txt_fxsdj);
            this.groupControl1.Controls.Add(this.Lbl_xdz);
            this.groupControl1.Controls.Add(this.Txt_fxsjf);
            this.groupControl1.Controls.Add(this.Txt_fxsbz);
            this.groupControl1.Controls.Add(this.Txt_fxssj);
            this.groupControl1.Controls.Add(this.Lbl_memo);
            this.groupControl1.Controls.Add(this.Lbl_fxslx);
            this.groupControl1.Controls.Add(this.Txt_fxslx);
            this.groupControl1.Controls.Add(this.Lbl_fxskxc);
            this.groupControl1.Controls.Add(this.Lbl_fxsdj);
            this.groupControl1.Controls.Add(this.Lbl_fxssj);
            this.groupControl1.Controls.Add(this.Lbl_fxsjf);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Margin = new System.Windows.Forms.Padding(0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(1130, 60);
            this.groupControl1.TabIndex = 3;
            this.groupControl1.Text = "下单人信息";
            // 
            // boxYwy
            // 
            this.boxYwy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.boxYwy.FormattingEnabled = true;
            this.boxYwy.Location = new System.Drawing.Point(218, 31);
            this.boxYwy.Name = "boxYwy";
            this.boxYwy.Size = new System.Drawing.Size(100, 20);
            this.boxYwy.TabIndex = 44;
            this.boxYwy.SelectedIndexChanged += new System.EventHandler(this.txtYwy_TextChanged);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(347, 51);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(100, 21);
            this.txtName.TabIndex = 43;
            this.txtName.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(282, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 42;
            this.label1.Text = "业务员姓名";
            this.label1.Visible = false;
            // 
            // Lbl_shrywy
            // 
            this.Lbl_shrywy.Location = new System.Drawing.Point(176, 34);
            this.Lbl_shrywy.Name = "Lbl_shrywy";
            this.Lbl_shrywy.Size = new System.Drawing.Size(36, 14);
            this.Lbl_shrywy.TabIndex = 40;
            this.Lbl_shrywy.Text = "业务员";
            // 
            // labelControl24
            // 
            this.labelControl24.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.labelControl24.Location = new System.Drawing.Point(866, 76);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(84, 14);
            this.labelControl24.TabIndex = 39;
            this.labelControl24.Text = "累计更新大小：";
            this.labelControl24.Visible = false;
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.labelControl21.Location = new System.Drawing.Point(897, 44);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(7, 14);
            this.labelControl21.TabIndex = 38;
            this.labelControl21.Text = "0";
            // 
            // labelControl22
            // 
            this.labelControl22.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.labelControl22.Location = new System.Drawing.Point(816, 43);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(84, 14);
            this.labelControl22.TabIndex = 37;
            this.labelControl22.Text = "累计更新次数：";
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.labelControl20.Location = new System.Drawing.Point(897, 26);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(118, 14);
            this.labelControl20.TabIndex = 36;
            this.labelControl20.Text = "2012-06-21 14:56:11";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.labelControl2.Location = new System.Drawing.Point(816, 25);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(84, 14);
            this.labelControl2.TabIndex = 35;
            this.labelControl2.Text = "上次更新时间：";
            // 
            // simpleButton4
            // 
            this.simpleButton4.Location = new System.Drawing.Point(561, 32);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(65, 21);
            this.simpleButton4.TabIndex = 4;
            this.simpleButton4.Text = "更新设置";
            this.simpleButton4.Click += new System.EventHandler(this.simpleButton4_Click);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Location = new System.Drawing.Point(632, 32);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(75, 21);
            this.simpleButton3.TabIndex = 5;
            this.simpleButton3.Text = "初始化数据";
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(480, 31);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 21);
            this.simpleButton1.TabIndex = 3;
            this.simpleButton1.Text = "更新数据源";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // Ddl_kxc
            // 
            this.Ddl_kxc.DataSource = null;
            this.Ddl_kxc.DisplayMember = null;
            this.Ddl_kxc.EditValue = "";
            this.Ddl_kxc.Isdefault = true;
            this.Ddl_kxc.Location = new System.Drawing.Point(372, 31);
            this.Ddl_kxc.Name = "Ddl_kxc";
            this.Ddl_kxc.Properties.AutoComplete = false;
            this.Ddl_kxc.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this.Ddl_kxc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.Ddl_kxc.Properties.NullText = "";
            this.Ddl_kxc.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.Ddl_kxc.Properties.PopupFormSize = new System.Drawing.Size(10, 0);
            this.Ddl_kxc.Properties.View = this.gridView1;
            this.Ddl_kxc.Serchfield = null;
            this.Ddl_kxc.Size = new System.Drawing.Size(100, 21);
            this.Ddl_kxc.TabIndex = 2;
            this.Ddl_kxc.EditValueChanged += new System.EventHandler(this.Ddl_kxc_EditValueChanged);
            // 
            // gridView1
            // 
            this.gridView1.FixedLineWidth = 1;
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // Ddl_xdz
            // 
            this.Ddl_xdz.DataSource = null;
            this.Ddl_xdz.DisplayMember = null;
            this.Ddl_xdz.EditValue = "";
            this.Ddl_xdz.Isdefault = true;
            this.Ddl_xdz.Location = new System.Drawing.Point(56, 31);
            this.Ddl_xdz.Name = "Ddl_xdz";
            this.Ddl_xdz.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this.Ddl_xdz.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.Ddl_xdz.Properties.PopupFormMinSize = new System.Drawing.Size(900, 200);
            this.Ddl_xdz.Properties.PopupFormSize = new System.Drawing.Size(900, 200);
            this.Ddl_xdz.Properties.View = this.c_GridLookUpEdit1View;
            this.Ddl_xdz.Serchfield = null;
            this.Ddl_xdz.Size = new System.Drawing.Size(100, 21);
            this.Ddl_xdz.TabIndex = 0;
            this.Ddl_xdz.EditValueChanged += new System.EventHandler(this.Txt_fxsbz_TextChanged);
            // 
            // c_GridLookUpEdit1View
            // 
            this.c_GridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.c_GridLookUpEdit1View.Name = "c_GridLookUpEdit1View";
            this.c_GridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.c_GridLookUpEdit1View.OptionsView.ShowAutoFilterRow = true;
            this.c_GridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // Txt_fxsdj
            // 
            this.Txt_fxsdj.Enabled = false;
            this.Txt_fxsdj.Location = new System.Drawing.Point(417, 63);
            this.Txt_fxsdj.Name = "Txt_fxsdj";
            this.Txt_fxsdj.Size = new System.Drawing.Size(40, 21);
            this.Txt_fxsdj.TabIndex = 0;
            this.Txt_fxsdj.Visible = false;
            // 
            // Lbl_xdz
            // 
            this.Lbl_xdz.Location = new System.Drawing.Point(14, 34);
            this.Lbl_xdz.Name = "Lbl_xdz";
            this.Lbl_xdz.Size = new System.Drawing.Size(36, 14);
            this.Lbl_xdz.TabIndex = 0;
            this.Lbl_xdz.Text = "下单者";
            // 
            // Txt_fxsjf
            // 
            this.Txt_fxsjf.Enabled = false;
            this.Txt_fxsjf.Location = new System.Drawing.Point(664, 63);
            this.Txt_fxsjf.Name = "Txt_fxsjf";
            this.Txt_fxsjf.Size = new System.Drawing.Size(35, 21);
            this.Txt_fxsjf.TabIndex = 0;
            this.Txt_fxsjf.Visible = false;
            // 
            // Txt_fxsbz
            // 
            this.Txt_fxsbz.EditValue = "";
            this.Txt_fxsbz.Location = new System.Drawing.Point(210, 59);
            this.Txt_fxsbz.Name = "Txt_fxsbz";
            this.Txt_fxsbz.Size = new System.Drawing.Size(113, 29);
            this.Txt_fxsbz.TabIndex = 0;
            this.Txt_fxsbz.Visible = false;
            this.Txt_fxsbz.TextChanged += new System.EventHandler(this.Txt_fxsbz_TextChanged);
            // 
            // Txt_fxssj
            // 
            this.Txt_fxssj.Enabled = false;
            this.Txt_fxssj.Location = new System.Drawing.Point(496, 62);
            this.Txt_fxssj.Name = "Txt_fxssj";
            this.Txt_fxssj.Size = new System.Drawing.Size(40, 21);
            this.Txt_fxssj.TabIndex = 0;
            this.Txt_fxssj.Visible = false;
            // 
            // Lbl_memo
            // 
            this.Lbl_memo.Location = new System.Drawing.Point(188, 69);
            this.Lbl_memo.Name = "Lbl_memo";
            this.Lbl_memo.Size = new System.Drawing.Size(24, 14);
            this.Lbl_memo.TabIndex = 0;
            this.Lbl_memo.Text = "备注";
            this.Lbl_memo.Visible = false;
            // 
            // Lbl_fxslx
            // 
            this.Lbl_fxslx.Location = new System.Drawing.Point(546, 66);
            this.Lbl_fxslx.Name = "Lbl_fxslx";
            this.Lbl_fxslx.Size = new System.Drawing.Size(24, 14);
            this.Lbl_fxslx.TabIndex = 0;
            this.Lbl_fxslx.Text = "类型";
            this.Lbl_fxslx.Visible = false;
            // 
            // Txt_fxslx
            // 
            this.Txt_fxslx.Enabled = false;
            this.Txt_fxslx.Location = new System.Drawing.Point(577, 63);
            this.Txt_fxslx.Name = "Txt_fxslx";
            this.Txt_fxslx.Size = new System.Drawing.Size(51, 21);
            this.Txt_fxslx.TabIndex = 0;
            this.Txt_fxslx.Visible = false;
            // 
            // Lbl_fxskxc
            // 
            this.Lbl_fxskxc.Location = new System.Drawing.Point(330, 34);
            this.Lbl_fxskxc.Name = "Lbl_fxskxc";
            this.Lbl_fxskxc.Size = new System.Drawing.Size(36, 14);
            this.Lbl_fxskxc.TabIndex = 0;
            this.Lbl_fxskxc.Text = "可选仓";
            // 
            // Lbl_fxsdj
            // 
            this.Lbl_fxsdj.Location = new System.Drawing.Point(351, 66);
            this.Lbl_fxsdj.Name = "Lbl_fxsdj";
            this.Lbl_fxsdj.Size = new System.Drawing.Size(60, 14);
            this.Lbl_fxsdj.TabIndex = 0;
            this.Lbl_fxsdj.Text = "分销商等级";
            this.Lbl_fxsdj.Visible = false;
            // 
            // Lbl_fxssj
            // 
            this.Lbl_fxssj.Location = new System.Drawing.Point(465, 65);
            this.Lbl_fxssj.Name = "Lbl_fxssj";
            this.Lbl_fxssj.Size = new System.Drawing.Size(24, 14);
            this.Lbl_fxssj.TabIndex = 0;
            this.Lbl_fxssj.Text = "手机";
            this.Lbl_fxssj.Visible = false;
            // 
            // Lbl_fxsjf
            // 
            this.Lbl_fxsjf.Location = new System.Drawing.Point(633, 66);
            this.Lbl_fxsjf.Name = "Lbl_fxsjf";
            this.Lbl_fxsjf.Size = new System.Drawing.Size(24, 14);
            this.Lbl_fxsjf.TabIndex = 0;
            this.Lbl_fxsjf.Text = "积分";
            this.Lbl_fxsjf.Visible = false;
            // 
            // OrderEntryPeopleUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "OrderEntryPeopleUserControl";
            this.Size = new System.Drawing.Size(1130, 60);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ddl_kxc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ddl_xdz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_GridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxsdj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxsjf.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxsbz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxssj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxslx.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Salesperson combo, filled by BingYWYData and read by txtYwy_TextChanged into TC0359.
        /// </summary>
        private ComboBox boxYwy;
    }
}
