/*
 * Lets the user pick a carrier, business type, shipment type and payment method for a batch of
 * orders, then reserves tracking numbers for them on a background thread. Init creates the
 * business object, loads the carrier list and the order list, and preselects the carrier named in
 * the first order. Carrier changes cascade: the carrier loads business types and payment methods,
 * and the business type loads shipment types. Confirm validates the orders, stores a carrier code
 * in express and starts a BackgroundWorker. A two-second timer posts progress from the shared
 * PreassignedNumResult counters until the completion handler posts the totals and stops it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using MeldeNix.Server.BLL;
using DevExpress.XtraEditors.Repository;
using MeldeNix;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace TelraVo.UserControls
{
    public partial class PreassignedNumControl : UserControl
    {
        #region 属性
        /// <summary>
        /// Orders being assigned, taken from the second table of the order query; ValidateExpress,
        /// the worker and the completion summary all read it, and null means no order was loaded.
        /// </summary>
        private DataTable orderTable = null;
        /// <summary>
        /// Times the worker run; the completion handler converts its elapsed milliseconds to
        /// minutes.
        /// </summary>
        Stopwatch watcher = new Stopwatch();
        /// <summary>
        /// True from Confirm until the worker completes.
        /// </summary>
        public bool isActive = false;
        /// <summary>
        /// Carrier code from GetExpressEnum, stored before the worker starts so the worker can
        /// parse it into an ExpressType.
        /// </summary>
        public string express = string.Empty;//预分配的快递公司
        /// <summary>
        /// Carrier rows bound to lup_express; the worker looks up the selected carrier's account
        /// row here by objname.
        /// </summary>
        private DataTable expressTable = null;
        /// <summary>
        /// Created in Init; GetExpress and GetOrderList skip their queries while it is null.
        /// </summary>
        private PreHandlePreassignedNumBLL preBll = null;
        #endregion

        public PreassignedNumControl()
        {
            InitializeComponent();
        }

        private void PreassignedNumControl_Load(object sender, EventArgs e)
        {
            timer.Interval = 2000;
            // Init runs on Load, so the server queries happen when the control is first shown.
            Init();
        }

        #region 加载控件、获取物流公司、订单集合
        private void Init()
        {
            //初始化类型
            PreassignedNumResult.ResultTable = new DataTable();
            // Must be created before GetExpress and GetOrderList, which return an empty DataSet
            // when preBll is null.
            preBll = new PreHandlePreassignedNumBLL();
            //加载物流公司信息
            DataSet dsExpress = GetExpress();
            //绑定物流公司
            if (dsExpress != null && dsExpress.Tables.Count > 1 && dsExpress.Tables[1].Rows.Count > 0)
            {
                // The query's result rows are in its second table, so Tables.Count > 1 is checked
                // before indexing.
                expressTable = dsExpress.Tables[1];

                lup_express.Properties.DataSource = expressTable;//绑定的值
                lup_express.Properties.ValueMember = "objname"; //保存的真正的值
                lup_express.Properties.DisplayMember = "objjc";//显示的值
                // Only objjc is shown in the drop-down, while EditValue holds objname.
                lup_express.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
            }
            //加载订单列表消息
            DataSet dsOrder = GetOrderList();
            //加载订单
            if (dsOrder != null && dsOrder.Tables.Count > 1 && expressTable != null)
            {
                // Preselection needs both orders and carriers; if either is empty, orderTable
                // stays null and ValidateExpress later reports that no order was chosen.
                if (dsOrder.Tables[1].Rows.Count > 0 && expressTable.Rows.Count > 0)
                {
                    orderTable = dsOrder.Tables[1];
                    // The trailing break exits after the first order row, so only that row's 物流公司
                    // decides the preselected carrier.
                    foreach (DataRow orderRow in orderTable.Rows)
                    {
                        foreach (DataRow expRow in expressTable.Rows)
                        {
                            //绑定订单中的物流公司
                            if (orderRow["物流公司"].ToString().ToLower().Equals(expRow["objjc"].ToString().Replace("【云栈】", "").ToLower()))
                            {
                                lup_express.Text = expRow["objjc"].ToString();
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            //如果是云栈快递，则查询其他信息补充到保存的订单
            if (lup_express.Text.Contains("【云栈】"))
            {
                string message = string.Empty;
                // Parameters are sent as "[##]'name','value'" pairs in one string; here the single
                // pair names the current user.
                string ordernos = string.Concat("[##]'WFPUSER','", AppConfiger.UserName, "'");
                DataTable orderNoTable = new DataTable();
                orderNoTable = dsOrder.Tables[1];
                // A DataTable can belong to only one DataSet, so a copy is added to dsParam
                // instead of the table already held by dsOrder.
                DataTable rowsOrderTable = orderNoTable.Copy();
                DataSet dsParam = new DataSet();
                dsParam.Tables.Add(rowsOrderTable);
                // For 【云栈】 carriers a second query enriches the order rows; on success its second
                // table replaces orderTable, and on error the old table is kept and the message is
                // logged.
                DataSet dsResult = preBll.GetWT_USR_T2014_38(ordernos,dsParam, out message);
                if (!string.IsNullOrEmpty(message))
                {
                    //写日志
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\System", "【云栈】获取列表信息", message);
                }
                else
                {
                   orderTable = dsResult.Tables[1];
                }
            }
        }
        #endregion
        private DataSet GetExpress()
        {
            DataSet ds = new DataSet();
            string expressMsg=string.Empty;
            if (preBll != null)
            {
                string paramStr = string.Concat("[##]'WFPUSER','", AppConfiger.UserName, "'");
                ds = preBll.GetWT_USR_T2014_02(paramStr, out expressMsg);
                if (!string.IsNullOrEmpty(expressMsg))
                {
                    //写日志
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\System", "获取物流公司信息", expressMsg);
                }
            }
            return ds;
        }
        /// <summary>
        /// Sends the caller-selected PreassignedNumResult.OrderTable, if it has rows, and returns
        /// the server's order list; errors are logged and the returned DataSet is passed through.
        /// </summary>
        private DataSet GetOrderList()
        {
            DataSet ds = new DataSet();
            string orderMsg = string.Empty;
            if (preBll != null)
            {
                string paramStr = string.Concat("[##]'WFPUSER','", AppConfiger.UserName, "'");
                DataSet dsParam = new DataSet();
                if (PreassignedNumResult.OrderTable != null && PreassignedNumResult.OrderTable.Rows.Count > 0)
                    dsParam.Tables.Add(PreassignedNumResult.OrderTable.Copy());
                ds = preBll.GetWT_USR_T2014_04(paramStr, dsParam, out orderMsg);
                if (!string.IsNullOrEmpty(orderMsg))
                {
                    //写日志
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\System", "获取列表信息", orderMsg);
                }
            }
            return ds;
        }
        #region 事件

        /// <summary>
        /// Lets worker-side and timer code route SetListBoxMessage through Invoke onto the
        /// control's thread.
        /// </summary>
        private delegate void SetValueEventHandler(DevExpress.XtraEditors.ListBoxControl listBox, string message1, string message2, string message3, string message4);
        /// <summary>
        /// Inserts the messages at indexes 0 to 3, so each call's lines appear at the top in order,
        /// above earlier output; empty messages are skipped.
        /// </summary>
        private void SetListBoxMessage(DevExpress.XtraEditors.ListBoxControl listBox, string message1, string message2, string message3, string message4)
        {
            if (!string.IsNullOrEmpty(message1))
                listBox.Items.Insert(0, message1);
            if (!string.IsNullOrEmpty(message2))
                listBox.Items.Insert(1, message2);
            if (!string.IsNullOrEmpty(message3))
                listBox.Items.Insert(2, message3);
            if (!string.IsNullOrEmpty(message4))
                listBox.Items.Insert(3, message4);

        }
        /// <summary>
        /// Returns an empty string when the orders may be processed, or the first problem found as
        /// a message for the user.
        /// </summary>
        private string ValidateExpress()
        {
            string result = string.Empty;
            //验证物流公司不能为空、订单数是否大于10000、订单中物流公司是否一致
            if (orderTable != null)
            {
                // Batches over 10000 rows are refused before any per-row check.
                if (orderTable.Rows.Count > 10000)
                {
                    result = "所选订单不允许超过10000条";
                    return result;
                }

                // Each row's carrier must equal the selected carrier with 【云栈】 removed; unlike the
                // match in Init, this comparison is case-sensitive.
                switch (AppConfiger.Type)
                {
                    case FormType.ZENDAZO1_PreHandle:
                        // The first failing row sets result and break leaves the foreach; the
                        // following break leaves the switch, so only one message is reported.
                        foreach (DataRow row in orderTable.Rows)
                        {
                            string expressName = row["物流公司"].ToString();
                            if (!lup_express.Text.ToString().Replace("【云栈】","").Equals(expressName))
                            {
                                result = "所选择的物流公司与订单中不一致,请重新选择";
                                break;
                            }
                            // With 是否覆盖原单号 unchecked, any row that already has a 快递单号 stops the
                            // batch.
                            if (!chk_IsCover.Checked)
                            {
                                if (!string.IsNullOrEmpty(row["快递单号"].ToString()))
                                {
                                    result = "该订单编号【" + row["订单编号"].ToString() + "】中已存在快递单号";
                                    break;
                                }
                            }
                            // A row passes only with 处理状态 "3" and 交易状态 "1" or "11"; for example
                            // 处理状态 "3" with 交易状态 "2" is rejected.
                            if (!row["处理状态"].ToString().Trim().Equals("3") || (!row["交易状态"].ToString().Trim().Equals("1") && !row["交易状态"].ToString().Trim().Equals("11")))
                            {
                                result = "只允许处理状态为:已导入;交易状态为:已确认已付款或者货到付款的单子才能预分配单号";
                                break;
                            }
                        }
                        break;
                    case FormType.ZENDAZO1_Handle:
                        // Same three checks as the pre-handle case, with a different status
                        // message.
                        foreach (DataRow row in orderTable.Rows)
                        {
                            string expressName = row["物流公司"].ToString();
                            if (!lup_express.Text.ToString().Replace("【云栈】", "").Equals(expressName))
                            {
                                result = "所选择的物流公司与订单中不一致,请重新选择";
                                break;
                            }
                            if (!chk_IsCover.Checked)
                            {
                                if (!string.IsNullOrEmpty(row["快递单号"].ToString()))
                                {
                                    result = "该订单编号【" + row["订单编号"].ToString() + "】中已存在快递单号";
                                    break;
                                }
                            }
                            if (!row["处理状态"].ToString().Trim().Equals("3") || (!row["交易状态"].ToString().Trim().Equals("1") && !row["交易状态"].ToString().Trim().Equals("11")))
                            {
                                result = "只允许状态为:已确认已付款[√已支付]正常的单子才能预分配单号";
                                break;
                            }
                        }
                        break;
                    case FormType.ZENDAZO2_Print:
                        // The print type checks the selected orders in PreassignedNumResult.OrderTable and
                        // reads the column 快递公司名称. It has no status check.
                        foreach (DataRow row in PreassignedNumResult.OrderTable.Rows)
                        {
                            string expressName = row["快递公司名称"].ToString();
                            if (!lup_express.Text.ToString().Replace("【云栈】", "").Equals(expressName))
                            {
                                result = "所选择的物流公司与订单中不一致,请重新选择";
                                break;
                            }
                            if (!chk_IsCover.Checked)
                            {
                                if (!string.IsNullOrEmpty(row["快递单号"].ToString()))
                                {
                                    result = "该订单编号【" + row["订单编号"].ToString() + "】中已存在快递单号";
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            // A null orderTable skips the switch above and yields this message; FormType values
            // not listed in the switch get no checks.
            if (orderTable == null)
            {
                result = "尚未选择订单";
            }
            return result;
        }
        /// <summary>
        /// Starts a run: resets the shared result counters, validates, then hands the work to a
        /// BackgroundWorker while the timer reports progress.
        /// </summary>
        private void btn_Confirm_Click(object sender, EventArgs e)
        {
            //初始化结果
            PreassignedNumResult.SubSuccessCount = 0;
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            //如果使用过预分配单号,则弹框、不触发
            if (!string.IsNullOrEmpty(listBox_message.Text))
            {
                // Anything already in the message list counts as a finished run, so the same
                // orders cannot be assigned twice from this control.
                MessageBox.Show("已执行过预分配,请选择新的订单进行分配", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //验证快递公司
            string resultValidateExpress = ValidateExpress();
            if (!string.IsNullOrEmpty(resultValidateExpress))
            {
                MessageBox.Show(resultValidateExpress, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //获取快递公司枚举
            express = GetExpressEnum(lup_express.Text.ToString());

            marqueeProgressBarState.Visible = true;
            // Disabled until worker_RunWorkerCompleted re-enables it, so a second run cannot start
            // while one is active.
            btn_Confirm.Enabled = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(ExecAssignedNum);
            isActive = true;
            if (this.IsHandleCreated)
                this.Invoke(new SetValueEventHandler(this.SetListBoxMessage), new object[] { listBox_message, "正在预分配单号。。。", "当前时间:" + DateTime.Now.ToString(), "", "" });
            // The BackgroundWorker is created on the UI thread, so its completion handler runs
            // there and can update controls.
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.RunWorkerAsync();//调用异步线程

            timer.Start();

        }

        /// <summary>
        /// Maps the displayed carrier name to a code by substring; checks run in order and the
        /// first hit wins.
        /// </summary>
        private string GetExpressEnum(string expressCompany)
        {
            string expressEnum = string.Empty;
            // The 【云栈】 tag takes priority: "【云栈】顺丰" gives "YZ", while "顺丰速运" gives "SF"; a name
            // matching nothing gives an empty string.
            if (expressCompany.Trim().Contains("【云栈】"))
                return "YZ";
            // Only EMS is matched case-insensitively, so "ems" also gives "EMS".
            if(expressCompany.ToUpper().Contains("EMS"))
                expressEnum = "EMS";
            else if (expressCompany.Contains("京东快递"))
                expressEnum = "JD";
            else if (expressCompany.Contains("顺丰"))
                expressEnum = "SF";
            else if (expressCompany.Contains("韵达"))
                expressEnum = "YD";
            else if (expressCompany.Contains("宅急送"))
                expressEnum = "ZJS";
            else if (expressCompany.Contains("圆通"))
                expressEnum = "YTO";
            else if (expressCompany.Contains("汇通"))
                expressEnum = "HTKY";
            else if (expressCompany.Contains("申通"))
                expressEnum = "ST";
            else if (expressCompany.Contains("中通"))
                expressEnum = "ZTO";
            else if (expressCompany.Contains("天天"))
                expressEnum = "TTKDEX";
            return expressEnum;
        }
        /// <summary>
        /// Runs on the worker thread: parses express into an ExpressType, gets the carrier
        /// implementation and reserves numbers for every row of orderTable.
        /// </summary>
        private void ExecAssignedNum(object sender,DoWorkEventArgs e)
        {
            watcher.Start();
            IExpressPreassigned preassigned = null;
            preassigned = ExpressFactory.GetTrackingNums((ExpressType)Enum.Parse(typeof(ExpressType), express));

            if (preassigned != null)
            {
                if (expressTable != null && expressTable.Rows.Count > 0)
                {
                    foreach (DataRow rowCompany in expressTable.Rows)
                    {
                        // Finds the account row of the selected carrier by its objname, which is
                        // lup_express.EditValue.
                        if (rowCompany["objname"].ToString().Equals(lup_express.EditValue.ToString()))
                        {
                            //先验证客户帐号、客户密码是否有效
                            string result = string.Empty;
                            // The carrier account is checked first; on failure result holds the
                            // reason and nothing is assigned.
                            if (preassigned.IsValidateCaptcha(rowCompany, out result))
                            {
                                try
                                {
                                    string message = string.Empty;
                                    // Passes the shipment type, business type, payment method, the
                                    // local-number preference and the carrier objname along with
                                    // the orders.
                                    preassigned.ExecAssignedNum(orderTable, lup_expresstype.EditValue.ToString(), lup_logicstype.EditValue.ToString(), lup_PayMethod.EditValue.ToString(),chk_FirstUseLocalNum.Checked,lup_express.EditValue.ToString(), out message);
                                    if (!string.IsNullOrEmpty(message))
                                    {
                                        MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Exceptions are logged under a folder named after the carrier
                                    // code and the method then ends normally, so the completion
                                    // handler still reports the counts.
                                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\" + express, "执行" + express + "预分配单号方法异常:", ex.Message);
                                }
                            }
                            else
                            {
                                MessageBox.Show(result, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\System", "提示", "找不到支持的快递公司接口");
                MessageBox.Show("暂不支持所选择的快递公司进行预分配", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            watcher.Stop();
        }

        /// <summary>
        /// Every two seconds, posts a line saying either how many orders have succeeded or that
        /// work is still going on.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Enabled = true;
            //确保主线程窗体已经创建了窗口句柄
            if (this.IsHandleCreated)
            {
                string message = string.Empty;
                // SubSuccessCount remembers the last count shown: with counts 0, 5, 5 across three
                // ticks, the second tick shows 5 succeeded and the first and third show the
                // waiting text.
                if (PreassignedNumResult.SuccessCount == 0 || PreassignedNumResult.SubSuccessCount == PreassignedNumResult.SuccessCount)
                {
                    message = "正在预分配单号,请稍后。。。";
                }
                else
                {
                    PreassignedNumResult.SubSuccessCount = PreassignedNumResult.SuccessCount;
                    message = "※※※已成功分配了" + PreassignedNumResult.SuccessCount + "条订单,请稍后※※※";
                }


                this.Invoke(new SetValueEventHandler(this.SetListBoxMessage), new object[] { listBox_message, message, "当前时间:" + DateTime.Now.ToString(), "", "" });
            }
        }

        /// <summary>
        /// Posts the final summary and restores the controls; the fail count is orderTable rows
        /// minus SuccessCount, e.g. 120 rows and 117 successes give 3.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int failCount = orderTable.Rows.Count - PreassignedNumResult.SuccessCount;
            // Elapsed minutes are cut to at most five characters: 70000 ms gives 1.1666… and is
            // shown as "1.166"; 90000 ms gives "1.5".
            double spt = watcher.ElapsedMilliseconds / 60000.0;
            if (this.IsHandleCreated)
                this.Invoke(new SetValueEventHandler(this.SetListBoxMessage), new object[] { listBox_message, "已预分配完毕", "共请求了" + orderTable.Rows.Count + "条,成功分配了:" + PreassignedNumResult.SuccessCount + "条", "失败:" + failCount + "条", "预分配单号共耗时:" + (spt == 0 ? spt.ToString() : spt.ToString().Substring(0, Math.Min(5, spt.ToString().Length))) + "分" });
            timer.Enabled = false;
            btn_Confirm.Enabled = true;
            marqueeProgressBarState.Visible = false;
            isActive = false;
            // The timer is disposed after the run.
            timer.Dispose();
        }

        #endregion

        /// <summary>
        /// Reloads business types and payment methods for the new carrier, selecting the first row
        /// of each or an empty value when none come back.
        /// </summary>
        private void lup_express_EditValueChanged(object sender, EventArgs e)
        {
            // Columns are cleared before Add so repeated carrier changes do not stack duplicate
            // objjc columns.
            lup_logicstype.Properties.Columns.Clear();
            lup_logicstype.Properties.DataSource = null;
            string message =string.Empty;
            // The carrier code from GetExpressEnum, not the display name, is sent as the 'express'
            // parameter.
            string paramStr = string.Concat("[##]'express','", GetExpressEnum(lup_express.Text), "'");
            DataSet ds = preBll.GetWT_USR_T2014_10(paramStr, out message);
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                lup_logicstype.Properties.DataSource = ds.Tables[1];//绑定的值
                lup_logicstype.Properties.ValueMember = "objname"; //保存的真正的值
                lup_logicstype.Properties.DisplayMember = "objjc";//显示的值
                lup_logicstype.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
                lup_logicstype.EditValue = ds.Tables[1].Rows[0]["objname"].ToString();
            }
            else
                lup_logicstype.EditValue = "";


            lup_PayMethod.Properties.Columns.Clear();
            lup_PayMethod.Properties.DataSource = null;
            string messageP = string.Empty;
            string paramStrP = string.Concat("[##]'express','", GetExpressEnum(lup_express.Text), "'");
            DataSet dsP = preBll.GetWT_USR_T2014_16(paramStrP, out messageP);
            if (dsP != null && dsP.Tables.Count > 1 && dsP.Tables[1].Rows.Count > 0)
            {
                lup_PayMethod.Properties.DataSource = dsP.Tables[1];//绑定的值
                lup_PayMethod.Properties.ValueMember = "objname"; //保存的真正的值
                lup_PayMethod.Properties.DisplayMember = "objjc";//显示的值
                lup_PayMethod.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
                lup_PayMethod.EditValue = dsP.Tables[1].Rows[0]["objname"].ToString();
            }
            else
                lup_PayMethod.EditValue = "";

            // Called directly so shipment types are reloaded even when the business type value set
            // above did not change and raised no event of its own.
            lup_logicstype_EditValueChanged(sender, e);//调用业务类型的值变更事件
        }

        /// <summary>
        /// Reloads shipment types for the selected carrier and business type, selecting the first
        /// row or an empty value.
        /// </summary>
        private void lup_logicstype_EditValueChanged(object sender, EventArgs e)
        {
            lup_expresstype.Properties.Columns.Clear();
            lup_expresstype.Properties.DataSource = null;
            string message =string.Empty;
            string paramStr = string.Concat("[##]'express','", GetExpressEnum(lup_express.Text), "'");
            // Two pairs are chained, e.g. "[##]'express','SF'[##]'logicsType','<objname>'".
            paramStr = string.Concat(paramStr,"[##]'logicsType','", lup_logicstype.EditValue.ToString(), "'");
            DataSet ds = preBll.GetWT_USR_T2014_12(paramStr,out message);
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                lup_expresstype.Properties.DataSource = ds.Tables[1];//绑定的值
                lup_expresstype.Properties.ValueMember = "objname"; //保存的真正的值
                lup_expresstype.Properties.DisplayMember = "objjc";//显示的值
                lup_expresstype.Properties.Columns.Add(new LookUpColumnInfo("objjc"));
                lup_expresstype.EditValue = ds.Tables[1].Rows[0]["objname"].ToString();
            }
            else
                lup_expresstype.EditValue = "";
        }

        /// <summary>
        /// Opens the user directory in the system's file browser, or reports that no logs exist
        /// when the directory is missing.
        /// </summary>
        private void btn_LookLocal_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(AppConfiger.UserDir))
            {
                // Mono cannot start a folder itself; there the desktop's opener (xdg-open) is given the folder.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    System.Diagnostics.Process.Start("xdg-open", "\"" + AppConfiger.UserDir.Replace('\\', '/') + "\"");
                else
                    System.Diagnostics.Process.Start(AppConfiger.UserDir);
            }
            else
            {
                MessageBox.Show("系统暂无日志信息", "提示");
            }
        }

    }
}
