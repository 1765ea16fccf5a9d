/*
 * Lets the user pick one express company for a batch of orders and submits that choice for every
 * order in one server call. The constructor stores the order codes and the first passed table,
 * then fills the lookup from that table. The confirm button builds a two-column table that pairs
 * each order code with the picked value and sends it, with an action name and parameters, to
 * BizActionServerBLL. The outcome is kept in IsSuccessed and Exception so the caller can read them
 * after this borderless form closes.
 */
using VelraVia.Commons;
using VelraVia.Server.BLL;
using VelraVia.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace VelraVia.UI
{
    public partial class ModifyExpressForm : Form
    {
        /// <summary>
        /// ReleaseCapture and SendMessage let a drag on the group panel move this borderless form.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        private List<String> orderCodes = new List<string>(); //订单编号集合
        private DataTable expressTable = null;
        private bool isSuccessed = false;
        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }

        private string exception;
        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }
        /// <summary>
        /// Only tables[0] is read, and it needs at least three columns: the company value at index
        /// 1 and its display text at index 2.
        /// </summary>
        public ModifyExpressForm(List<String> orderIds, List<DataTable> tables)
        {
            orderCodes = orderIds;
            expressTable = tables[0];
            this.InitializeComponent();
            LoadCombData();
        }
        /// <summary>
        /// Escape closes the form, but the key is still passed on to the base handler.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Escape:
                    this.Close();
                    break;
                default:
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void groupControl_modify_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();
                // SC_MOVE combined with HTCAPTION asks Windows to start moving the window as
                // though its caption were being dragged.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LoadCombData()
        {
            // Rows whose objjc is empty are left out of the list.
            DataRow[] rows = expressTable.Select("objjc<>''");
            DataTable table = new DataTable();
            table.Columns.AddRange(new DataColumn[] { new DataColumn("objname", typeof(string)),new DataColumn("objjc", typeof(string)) });
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow dataRow = table.NewRow();
                dataRow["objname"] = rows[i][1].ToString();
                dataRow["objjc"] = rows[i][2].ToString();
                table.Rows.Add(dataRow);
            }
            // The lookup stores objname as the chosen value and shows objjc; setting EditValue to
            // an empty string starts with nothing picked.
            this.lue_express.Properties.DataSource = table;
            this.lue_express.Properties.ValueMember = "objname";
            this.lue_express.Properties.DisplayMember = "objjc";

            this.lue_express.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));
            this.lue_express.EditValue = "";
        }

        private void simplebtn_confirm_Click(object sender, EventArgs e)
        {
            try
            {
                // The click does nothing unless SelectedOrders.IsEnd() returns true; IsClose stays
                // false during the call, and the finally block sets it back to true and re-enables
                // the button.
                if (!SelectedOrders.IsEnd()) return;
                SelectedOrders.IsClose = false;
                simplebtn_confirm.Enabled = false;
                System.Collections.Generic.Dictionary<string, string> inPutParam = new System.Collections.Generic.Dictionary<string, string>();
                System.Data.DataSet iras = new DataSet();
                DataTable SOCodeTable = new DataTable();
                SOCodeTable.Columns.AddRange(new DataColumn[] { new DataColumn("订单编号", typeof(string)), new DataColumn("快递公司", typeof(string)) });
                // Adds one row per order code, each with the same company; for codes A and B with
                // company X, the table holds (A, X) and (B, X).
                for (int i = 0; i < orderCodes.Count; i++)
                {
                    DataRow SOCodeRow = SOCodeTable.NewRow();
                    SOCodeRow["订单编号"] = orderCodes[i];
                    SOCodeRow["快递公司"] = this.lue_express.EditValue.ToString();
                    SOCodeTable.Rows.Add(SOCodeRow);
                }
                iras.Tables.Add(SOCodeTable);
                inPutParam.Add("快递公司", this.lue_express.EditValue.ToString());
                inPutParam.Add("表名", "WFPUSER_T0404");
                DataSet dsRlist = BizActionServerBLL.Instance.Interact2DataBase("批量改快递", Resources.确认批量改快递, inPutParam, iras);

                if (dsRlist != null)
                {
                    // Only a result with more than one table is read; otherwise the form stays
                    // open and shows no message.
                    if (dsRlist.Tables.Count > 1)
                    {
                        for (int m = 0; m < dsRlist.Tables.Count; m++)
                        {
                            if (dsRlist.Tables[m].Rows.Count == 0)
                                continue;
                            // Each non-empty table's first cell overwrites the message, so the
                            // last one is shown; IsSuccessed becomes true if any of them contains
                            // the completion text.
                            this.exception = dsRlist.Tables[m].Rows[0][0].ToString();
                            if (this.exception.Contains("批量改执行完成"))
                                this.isSuccessed = true;
                        }
                        MessageBoxExt.ShowBaseInfo(this.exception, "提示");
                        this.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // On an error, the message is shown and the form stays open so the user can try
                // again.
                this.exception = ex.Message;
                MessageBoxExt.ShowBaseInfo(this.exception, "提示");
            }
            finally
            {
                simplebtn_confirm.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }
    }
}
