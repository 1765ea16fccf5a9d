/*
 * Shows a borderless dialog for batch-modifying a set of selected orders: shop, storage, express
 * company, order type, and a text replacement inside one chosen attribute. The constructor stores
 * the four lookup tables and the table name, builds the controls, then LoadCombData binds every
 * dropdown and may record a server message in exception. simplebtn_confirm_Click sends the choices
 * to the server through Interact2DataBase, shows the returned message, and sets isSuccessed and
 * closes the form when the reply does not report zero affected orders. While a request runs,
 * SelectedOrders.IsClose is false, and SelectedTabPage.TabType goes with both requests.
 */
using System;
using VelraVia.Commons;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using VelraVia.Properties;

namespace VelraVia.UI
{
    public partial class ModifyOrderForm : Form
    {
        #region 变量
        /// <summary>
        /// Win32 message values: sending WM_SYSCOMMAND with SC_MOVE + HTCAPTION makes the window
        /// start a move as if its caption were dragged, which lets this borderless form be dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 274;
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;

        /// <summary>
        /// In this class the list is only read for its Count, which is shown in lbl_mark2.
        /// </summary>
        private List<string> orderCodes = new List<string>();
        /// <summary>
        /// These four tables come from the constructor's tables list, by position, and feed the
        /// matching dropdowns.
        /// </summary>
        private DataTable shopTable = null;
        private DataTable storageTable = null;
        private DataTable expressTable = null;
        private DataTable typeTable = null;
        /// <summary>
        /// Set to true only by simplebtn_confirm_Click, just before it closes the form.
        /// </summary>
        private bool isSuccessed = false;
        /// <summary>
        /// Holds the last message read from a server reply, either from LoadCombData or from the
        /// confirm handler.
        /// </summary>
        private string exception = string.Empty;
        /// <summary>
        /// Sent as the 表名 entry in both server requests.
        /// </summary>
        private string tableName = string.Empty;
        #endregion

        #region 系统函数
        /// <summary>
        /// ReleaseCapture and SendMessage are used only by the drag handler. The platform check
        /// there keeps them from being called outside Windows NT.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        #endregion

        #region 属性
        /// <summary>
        /// Lets the code that opened the dialog read the outcome after the form closes.
        /// </summary>
        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }

        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }
        #endregion

        #region 构造器
        /// <summary>
        /// tables must hold at least four entries in the order shop, storage, express, type.
        /// LoadCombData runs after InitializeComponent because it writes into the controls that
        /// call creates.
        /// </summary>
        public ModifyOrderForm(List<string> orderIds, List<DataTable> tables, string name)
        {
            tableName = name;
            this.orderCodes = orderIds;
            this.shopTable = tables[0];
            this.storageTable = tables[1];
            this.expressTable = tables[2];
            this.typeTable = tables[3];

            InitializeComponent();
            LoadCombData();
        }
        #endregion

        #region 事件
        /// <summary>
        /// 按下ESC键退出窗口
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape closes the form, and the key is still passed on to the base handler
            // afterwards.
            switch (keyData)
            {
                case Keys.Escape:
                    Close();
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// 拖动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupControl_modify_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Clicks == 1)//如果点击两次，该窗体会出现放大及缩小现象
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();
                // 61456 + 2 = 61458 is passed as wParam.
                SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }
        
        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// 加载下拉框数据
        /// </summary>
        private void LoadCombData()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["表名"] = tableName;
            data["Type"] = SelectedTabPage.TabType.ToString();
            // The first table of the reply is ignored. If a second table exists, a non-empty first
            // cell of it is kept in exception.
            DataSet ds = Server.BLL.BizActionServerBLL.Instance.Interact2DataBase("", Resources.批量改, data);
            if (ds != null)
            {
                if (ds.Tables.Count > 1)
                {
                    if (!string.IsNullOrEmpty(ds.Tables[1].Rows[0][0].ToString()))
                    {
                        exception = ds.Tables[1].Rows[0][0].ToString();
                    }
                }
            }

            // Each lookup uses objname as its value and objjc as its shown text. Setting EditValue
            // to "" leaves it blank (NullText is ""), so an untouched dropdown sends "" on
            // confirm.
            this.lue_shopName.Properties.DataSource = shopTable;
            this.lue_shopName.Properties.ValueMember = "objname";
            this.lue_shopName.Properties.DisplayMember = "objjc";
            this.lue_shopName.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
            this.lue_shopName.EditValue = "";

            this.lue_storage.Properties.DataSource = storageTable;
            this.lue_storage.Properties.ValueMember = "objname";
            this.lue_storage.Properties.DisplayMember = "objjc";
            this.lue_storage.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
            this.lue_storage.EditValue = "";

            // Only express rows with non-empty objjc are kept. Each one is copied by position into
            // a new two-column table: a row (a, b, c) becomes objname = b, objjc = c. The source
            // table must therefore have at least three columns and an objjc column.
            System.Data.DataRow[] rows = expressTable.Select("objjc<>''");
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.AddRange(new[]{new System.Data.DataColumn("objname", System.Type.GetType("System.String")),
                                                        new System.Data.DataColumn("objjc", System.Type.GetType("System.String"))});
            for (int i = 0; i < rows.Length; i++)
            {
                System.Data.DataRow row = dt.NewRow();
                row["objname"] = rows[i][1].ToString();
                row["objjc"] = rows[i][2].ToString();
                dt.Rows.Add(row);
            }
            this.lue_express.Properties.DataSource = dt;
            this.lue_express.Properties.ValueMember = "objname";
            this.lue_express.Properties.DisplayMember = "objjc";
            this.lue_express.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
            this.lue_express.EditValue = "";

            this.lue_orderType.Properties.DataSource = typeTable;
            this.lue_orderType.Properties.ValueMember = "objname";
            this.lue_orderType.Properties.DisplayMember = "objjc";
            this.lue_orderType.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
            this.lue_orderType.EditValue = "";

            // The six replaceable attributes are fixed here, and each has the same value and
            // display text.
            DataTable dtAttribute = new DataTable();
            dtAttribute.Columns.Add(new DataColumn("objname", System.Type.GetType("System.String")));
            dtAttribute.Columns.Add(new DataColumn("objjc", System.Type.GetType("System.String")));
            DataRow dr1 = dtAttribute.NewRow();
            dr1["objname"] = "网店品名";
            dr1["objjc"] = "网店品名";
            DataRow dr2 = dtAttribute.NewRow();
            dr2["objname"] = "网店规格";
            dr2["objjc"] = "网店规格";
            DataRow dr3 = dtAttribute.NewRow();
            dr3["objname"] = "客服备注";
            dr3["objjc"] = "客服备注";
            DataRow dr4 = dtAttribute.NewRow();
            dr4["objname"] = "买家地址";
            dr4["objjc"] = "买家地址";
            DataRow dr5 = dtAttribute.NewRow();
            dr5["objname"] = "内部便签";
            dr5["objjc"] = "内部便签";
            DataRow dr6 = dtAttribute.NewRow();
            dr6["objname"] = "其他备注";
            dr6["objjc"] = "其他备注";
            dtAttribute.Rows.Add(dr1);
            dtAttribute.Rows.Add(dr2);
            dtAttribute.Rows.Add(dr3);
            dtAttribute.Rows.Add(dr4);
            dtAttribute.Rows.Add(dr5);
            dtAttribute.Rows.Add(dr6);

            this.lue_attribute.Properties.DataSource = dtAttribute;
            this.lue_attribute.Properties.ValueMember = "objname";
            this.lue_attribute.Properties.DisplayMember = "objjc";
            this.lue_attribute.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
            this.lue_attribute.EditValue = "";

            // For example, 12 order codes give "共选择[12]条".
            this.lbl_mark2.Text = "共选择[" + orderCodes.Count + "]条";
        }
        #endregion

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_confirm_Click(object sender, EventArgs e)
        {
            try
            {
                //需要先关闭按钮造成的另一个执行动作，然后再判断才有效
                if (!SelectedOrders.IsEnd())
                    return;
                // IsClose stays false while the request runs. The finally block sets it back to
                // true, even after the early return above.
                SelectedOrders.IsClose = false;
                // The button stays disabled until the finally block, so a second click cannot
                // start another request.
                this.simplebtn_confirm.Enabled = false;
                Dictionary<string, string> data = new Dictionary<string, string>();
                data["店铺名称"] = this.lue_shopName.EditValue.ToString();
                data["订单类型"] = this.lue_orderType.EditValue.ToString();
                data["仓库"] = this.lue_storage.EditValue.ToString();
                data["快递公司"] = this.lue_express.EditValue.ToString();
                data["替换属性"] = this.lue_attribute.EditValue.ToString();
                data["原字符"] = this.txt_oldStr.Text;
                data["新字符"] = this.txt_newStr.Text;
                data["表名"] = tableName;
                data["Type"] = SelectedTabPage.TabType.ToString();
                // The first argument here is "批量改", while LoadCombData passes "".
                DataSet ds = Server.BLL.BizActionServerBLL.Instance.Interact2DataBase("批量改", Properties.Resources.确认批量改, data);
                if (ds != null)
                {
                    // A reply with only one table shows no message and leaves the form open.
                    if (ds.Tables.Count > 1)
                    {
                        // Empty tables are skipped. Each non-empty table overwrites exception, so
                        // the message box shows the text of the last one. Any table whose message
                        // lacks the zero-affected phrase sets isSuccessed and closes the form. For
                        // example, a reply "批量改执行完成，共影响0条订单" keeps the dialog open.
                        for (int i = 0; i < ds.Tables.Count; i++)
                        {
                            if (ds.Tables[i].Rows.Count == 0)
                            {
                                continue;
                            }
                            exception = ds.Tables[i].Rows[0][0].ToString();

                            if (!exception.Contains("批量改执行完成，共影响0条订单"))
                            {
                                this.isSuccessed = true;
                                this.Close();
                            }  
                        }
                        MessageBoxExt.ShowBaseInfo(exception, "提示");
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including one from the server call, is shown to the user and not
                // rethrown.
                MessageBoxExt.ShowBaseInfo(ex.Message, "提示");
            }
            finally
            {
                // Runs on every path, so the button is usable again and IsClose is restored after
                // success, failure or early return.
                this.simplebtn_confirm.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }
    }
}
