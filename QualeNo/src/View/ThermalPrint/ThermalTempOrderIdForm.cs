/*
 * Pre-assigns courier tracking numbers to the orders handed in through dtOrder. On load the
 * courier name and code are read from the first order row, and the detailed rows are fetched
 * through WFPUSER_T0404ServerBLL.SelectTempOrderId into dtOrderInfo; the combo handlers keep Ywlx,
 * Yjzl and Pxfs in step with the selected text. When the courier name contains "顺丰", btnSub_Click
 * sends one XML request per order over HTTP; otherwise it sends the orders in groups of 100 to the
 * getPrintDatas web service. In both branches the returned numbers are gathered into a table,
 * written back through the BLL, and the refreshed rows replace dtOrder before the dialog closes
 * with OK. The caller sets dtOrder before the form loads, since Load reads it.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace QualeNo.View.ThermalPrint {
    public partial class ThermalTempOrderIdForm : Form {
        /// <summary>
        /// InitializeComponent creates every control, so it has to run before SetFormICO is handed
        /// this form or any handler touches a control.
        /// </summary>
        public ThermalTempOrderIdForm() {
            InitializeComponent();
            TALVENO.Helper.ZendazoPublic.SetFormICO(this);
        }

        /// <summary>
        /// Setting Text on a DropDownList combo selects the matching item and raises
        /// SelectedIndexChanged, so these three lines also set Ywlx to 1, Yjzl to 1 and Pxfs to 0
        /// through the handlers below before the query runs.
        /// </summary>
        private void ThermalTempOrderIdForm_Load(object sender, EventArgs e) {
            boxYwlx.Text = "标准快递";
            boxYjzl.Text = "标准件";
            boxPxfs.Text = "界面顺序";
            // Only the first row decides the courier for the whole run; the remaining rows are not
            // checked. With no rows kdgs stays empty, so the controls are enabled and btnSub_Click
            // later takes the batched branch.
            if (dtOrder != null && dtOrder.Rows.Count > 0) {
                kdgs = dtOrder.Rows[0]["快递公司名称"].ToString().Trim();
                kdbm = dtOrder.Rows[0]["快递公司"].ToString().Trim();
            }
            // Business type and parcel kind are locked for names containing 顺丰, because that
            // branch of btnSub_Click never reads Ywlx or Yjzl; it chooses the express type per row
            // from 快递公司名称 instead.
            if (kdgs.Contains("顺丰")) {
                boxYwlx.Enabled = false;
                boxYjzl.Enabled = false;
            } else {
                boxYwlx.Enabled = true;
                boxYjzl.Enabled = true;
            }
            // The BLL gets a copy of dtOrder inside a new DataSet, so the caller's table is not
            // attached to this DataSet; a DataTable can belong to only one DataSet at a time. Pxfs
            // is sent once here as "0" or "1".
            DataSet dsOrder = new DataSet();
            dsOrder.Tables.Add(dtOrder.Copy());
            QualeNo.Server.BLL.WFPUSER_T0404ServerBLL bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
            DataSet dsResult = bll.SelectTempOrderId(dsOrder, Pxfs.ToString());
            // dtOrderInfo is assigned only when the BLL reports no error, and the detail rows come
            // from the second table of the result. If the call fails, dtOrderInfo stays null and
            // btnSub_Click stops with its no-data message.
            string err = bll.Err;
            if (string.IsNullOrEmpty(err)) {
                if (dsResult.Tables.Count > 0) {
                    dtOrderInfo = dsResult.Tables[1];
                }
            }
        }

        /// <summary>
        /// Maps the business-type text to the code sent as businessType in the batch request. The
        /// codes do not follow the list order: 经济快递 is the second item but maps to 4, while 代收货款
        /// maps to 2. Text that matches nothing falls back to 1.
        /// </summary>
        private void boxYwlx_SelectedIndexChanged(object sender, EventArgs e) {
            if (boxYwlx.Text == "标准快递") {
                Ywlx = 1;
            } else if (boxYwlx.Text == "代收货款") {
                Ywlx = 2;
            } else if (boxYwlx.Text == "收件人付费") {
                Ywlx = 3;
            } else if (boxYwlx.Text == "经济快递") {
                Ywlx = 4;
            } else {
                Ywlx = 1;
            }
        }

        /// <summary>
        /// Only the exact text 经济件 gives 2; anything else gives 1, so the value sent as billnoType
        /// is always 1 or 2.
        /// </summary>
        private void boxYjzl_SelectedIndexChanged(object sender, EventArgs e) {
            if (boxYjzl.Text == "经济件") {
                Yjzl = 2;
            } else {
                Yjzl = 1;
            }
        }

        /// <summary>
        /// Only 订单编号 gives 1; any other text gives 0. Pxfs is read only by the SelectTempOrderId
        /// call in Load.
        /// </summary>
        private void boxPxfs_SelectedIndexChanged(object sender, EventArgs e) {
            if (boxPxfs.Text == "订单编号") {
                Pxfs = 1;
            } else {
                Pxfs = 0;
            }
        }

        /// <summary>
        /// Validates the loaded rows, reads the courier account, requests numbers either per order
        /// (names containing 顺丰) or in batches of 100, saves them through the BLL and closes with
        /// OK. Every early return below shows a message and leaves the form open.
        /// </summary>
        private void btnSub_Click(object sender, EventArgs e) {
            // dtOrderInfo is null when the query in Load failed, and empty when it returned no
            // rows.
            if (dtOrderInfo == null || dtOrderInfo.Rows.Count == 0) {
                MessageBox.Show("您尚未选择预分配单数据！", "提示");
                return;
            }

            // Rows that already carry a 快递单号 stop the run unless chkFg is ticked; the message
            // lists their order numbers, each followed by a semicolon.
            string existing = IsThermalPrintOrderNumber(dtOrderInfo);
            if (!string.IsNullOrEmpty(existing)) {
                if (!chkFg.Checked) {
                    MessageBox.Show(errKddh + "\r\n" + existing, "提示");
                    return;
                }
            }

            // Account and password stay empty strings when no account row is found for kdgs; the
            // requests below are then built with those empty values.
            string account = "";
            string password = "";
            QualeNo.Server.BLL.WFPUSER_T0404ServerBLL bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
            DataSet dsAccount = bll.SelectNameAndPassword(kdgs.Trim());
            if (dsAccount != null && dsAccount.Tables.Count > 1 && dsAccount.Tables[1].Rows.Count > 0) {
                account = dsAccount.Tables[1].Rows[0]["大客户号"].ToString();
                // For names containing 顺丰 the stored password is used as is, later sent as
                // checkword; for other couriers it goes through CommHelper.MD5Encrypt and is sent
                // as passWord.
                if (kdgs.Contains("顺丰")) {
                    password = dsAccount.Tables[1].Rows[0]["密码"].ToString();
                } else {
                    password = CommHelper.MD5Encrypt(dsAccount.Tables[1].Rows[0]["密码"].ToString());
                }
            }

            // Header for the list of order numbers that got no number or failed to save; both
            // branches use it.
            string failHeader = "预分配单号失败的订单列表:\r\n";

            // Per-order branch: each order gets its own XML request and its own response.
            if (kdgs.Contains("顺丰")) {
                string serviceUrl = "";
                // The service address comes from printcfg\顺丰打印参数设置.xml under the startup folder.
                // Any exception while reading is swallowed and leaves serviceUrl empty, so the
                // check below stops the run.
                try {
                    string cfgPath = Application.StartupPath + "\\printcfg\\顺丰打印参数设置.xml";
                    DataSet dsCfg = CommHelper.XmlFileToDataSet(cfgPath);
                    if (dsCfg != null && dsCfg.Tables.Count > 0 && dsCfg.Tables[0].Rows.Count > 0) {
                        serviceUrl = dsCfg.Tables[0].Rows[0]["生产地址"].ToString().Trim();
                    }
                } catch {
                }
                if (serviceUrl == "") {
                    MessageBox.Show("请检查生产地址是否配置！", "提示");
                    return;
                }

                // Every row is checked before any request goes out, so one incomplete order stops
                // the whole run with nothing assigned. Sender and receiver each need at least one
                // of phone or mobile; the other checked fields are required outright.
                for (int x = 0; x < dtOrderInfo.Rows.Count; x++) {
                    DataRow row = dtOrderInfo.Rows[x];
                    if (string.IsNullOrEmpty(row["订单编号"].ToString().Trim())) {
                        MessageBox.Show("订单中存在订单编号为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["发件人姓名"].ToString().Trim())) {
                        MessageBox.Show("订单中存在发件人为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["发件人省"].ToString().Trim())) {
                        MessageBox.Show("订单中存在发件人省为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["发件人市"].ToString().Trim())) {
                        MessageBox.Show("订单中存在发件人市为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["发件人地址"].ToString().Trim())) {
                        MessageBox.Show("订单中存在发件人地址为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["发件人电话"].ToString().Trim()) && string.IsNullOrEmpty(row["发件人手机"].ToString().Trim())) {
                        MessageBox.Show("订单中存在发件人电话和手机都为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["收货人"].ToString().Trim())) {
                        MessageBox.Show("订单中存在收货人为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["省"].ToString().Trim())) {
                        MessageBox.Show("订单中存在收货人省为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["市"].ToString().Trim())) {
                        MessageBox.Show("订单中存在收货人市为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["买家地址"].ToString().Trim())) {
                        MessageBox.Show("订单中存在收货人地址为空！", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(row["电话"].ToString().Trim()) && string.IsNullOrEmpty(row["手机"].ToString().Trim())) {
                        MessageBox.Show("订单中存在收件人电话和手机都为空！", "提示");
                        return;
                    }
                }

                // failedOrders collects semicolon-terminated order numbers; dtAssigned gets one
                // row per successful response, and its four columns are what UpdateSFTempOrders
                // receives.
                StringBuilder failedOrders = new StringBuilder();
                DataTable dtAssigned = new DataTable();
                dtAssigned.Columns.Add("订单编号");
                dtAssigned.Columns.Add("快递单号");
                dtAssigned.Columns.Add("原寄地代码");
                dtAssigned.Columns.Add("目的地代码");
                // The bar advances by one before each order's request, so it reaches Maximum as
                // the last order is sent.
                progressBar1.Maximum = dtOrderInfo.Rows.Count;
                progressBar1.Value = 0;
                progressBar1.Step = 1;
                for (int x = 0; x < dtOrderInfo.Rows.Count; x++) {
                    DataRow row = dtOrderInfo.Rows[x];
                    progressBar1.Value += progressBar1.Step;
                    // The orderid is CommHelper.DBName followed by the order number with |★
                    // removed through strReplace. Each other field goes through strSub with its
                    // own limit, for example 30 for names and 150 for addresses; both companies
                    // are fixed to 个人 and the cargo list holds one fixed item.
                    StringBuilder xml = new StringBuilder();
                    xml.Append("<?xml version='1.0' encoding='UTF-8'?>");
                    xml.Append("<tporder>");
                    xml.Append(string.Format("<orderid>{0}</orderid>", CommHelper.DBName + CommHelper.strReplace(row["订单编号"].ToString(), "|★", "")));
                    xml.Append(string.Format("<j_custid>{0}</j_custid>", account));
                    xml.Append(string.Format("<j_company>{0}</j_company>", "个人"));
                    xml.Append(string.Format("<j_contact><![CDATA[{0}]]></j_contact>", CommHelper.strSub(row["发件人姓名"].ToString(), 30)));
                    xml.Append(string.Format("<j_postcode><![CDATA[{0}]]></j_postcode>", CommHelper.strSub(row["发件人邮编"].ToString(), 10)));
                    xml.Append(string.Format("<j_tel><![CDATA[{0}]]></j_tel>", CommHelper.strSub(row["发件人电话"].ToString(), 20)));
                    xml.Append(string.Format("<j_mobile><![CDATA[{0}]]></j_mobile>", CommHelper.strSub(row["发件人手机"].ToString(), 20)));
                    xml.Append(string.Format("<j_province><![CDATA[{0}]]></j_province>", CommHelper.strSub(row["发件人省"].ToString(), 30)));
                    xml.Append(string.Format("<j_city><![CDATA[{0}]]></j_city>", CommHelper.strSub(row["发件人市"].ToString(), 100)));
                    xml.Append(string.Format("<j_county><![CDATA[{0}]]></j_county>", CommHelper.strSub(row["发件人区"].ToString(), 30)));
                    xml.Append(string.Format("<j_address><![CDATA[{0}]]></j_address>", CommHelper.strSub(row["发件人地址"].ToString(), 150)));
                    xml.Append(string.Format("<d_company><![CDATA[{0}]]></d_company>", "个人"));
                    xml.Append(string.Format("<d_contact><![CDATA[{0}]]></d_contact>", CommHelper.strSub(row["收货人"].ToString(), 30)));
                    xml.Append(string.Format("<d_postcode><![CDATA[{0}]]></d_postcode>", CommHelper.strSub(row["邮政编码"].ToString(), 10)));
                    xml.Append(string.Format("<d_tel><![CDATA[{0}]]></d_tel>", CommHelper.strSub(row["电话"].ToString(), 20)));
                    xml.Append(string.Format("<d_mobile><![CDATA[{0}]]></d_mobile>", CommHelper.strSub(row["手机"].ToString(), 20)));
                    xml.Append(string.Format("<d_province><![CDATA[{0}]]></d_province>", CommHelper.strSub(row["省"].ToString(), 30)));
                    xml.Append(string.Format("<d_city><![CDATA[{0}]]></d_city>", CommHelper.strSub(row["市"].ToString(), 100)));
                    xml.Append(string.Format("<d_county><![CDATA[{0}]]></d_county>", CommHelper.strSub(row["区"].ToString(), 30)));
                    xml.Append(string.Format("<d_address><![CDATA[{0}]]></d_address>", CommHelper.strSub(row["买家地址"].ToString(), 150)));
                    xml.Append("<cargoItems>");
                    xml.Append("<cargo><cargo_name>托寄物</cargo_name></cargo>");
                    xml.Append("</cargoItems>");
                    // express_type defaults to 1; it becomes 2 only when the row's trimmed 快递公司名称
                    // equals 顺丰特惠 exactly, and 3 for 顺丰电商特惠.
                    int expressType = 1;
                    if (row["快递公司名称"].ToString().Trim() == "顺丰特惠") {
                        expressType = 2;
                    } else if (row["快递公司名称"].ToString().Trim() == "顺丰电商特惠") {
                        expressType = 3;
                    }
                    xml.Append(string.Format("<express_type>{0}</express_type>", expressType));
                    xml.Append(string.Format("<checkword>{0}</checkword>", password));
                    xml.Append("</tporder>");

                    // The password travels twice, inside the XML as checkword and as a separate
                    // argument to AssignedNumSF. HideSecret masks every occurrence of it in the
                    // logged request; the response is logged as received.
                    string response = MeldeNix.HttpClientUtility.AssignedNumSF(serviceUrl, xml.ToString(), password);
                    DataSet dsResponse = CommHelper.XmlToDataSet(response);
                    CommHelper.WriteError("顺丰上传报文：" + HideSecret(xml.ToString(), password));
                    CommHelper.WriteError("顺丰返回结果：" + response);
                    // Only the first row of the first table is inspected. A null or empty response
                    // is skipped, so that order appears neither in dtAssigned nor in failedOrders.
                    if (dsResponse != null && dsResponse.Tables.Count > 0 && dsResponse.Tables[0].Rows.Count > 0) {
                        DataTable dtResponse = dsResponse.Tables[0];
                        // Three reasoncode values each abort the whole run with their own message.
                        // The return also skips UpdateSFTempOrders, so numbers already gathered in
                        // dtAssigned for earlier orders in this run are not written back.
                        if (dtResponse.Columns.Contains("reasoncode")) {
                            if (dtResponse.Rows[0]["reasoncode"] != null && dtResponse.Rows[0]["reasoncode"].ToString().Trim() == "1012") {
                                MessageBox.Show("月结卡号有误请重新填写！");
                                return;
                            }
                            if (dtResponse.Rows[0]["reasoncode"] != null && dtResponse.Rows[0]["reasoncode"].ToString().Trim() == "1001") {
                                MessageBox.Show("IP未授权！");
                                return;
                            }
                            if (dtResponse.Rows[0]["reasoncode"] != null && dtResponse.Rows[0]["reasoncode"].ToString().Trim() == "1003") {
                                MessageBox.Show("checkword有误请重新填写！");
                                return;
                            }
                        }
                        // A result of 1 counts as success: mailno, originCode and destCode are
                        // each taken when present and non-blank, otherwise stored as empty strings
                        // in the new dtAssigned row.
                        if (dtResponse.Columns.Contains("result") && dtResponse.Rows[0]["result"] != null && dtResponse.Rows[0]["result"].ToString().Trim() != "") {
                            if (dtResponse.Rows[0]["result"].ToString().Trim() == "1") {
                                string mailNo = "";
                                if (dtResponse.Columns.Contains("mailno") && dtResponse.Rows[0]["mailno"] != null && dtResponse.Rows[0]["mailno"].ToString().Trim() != "") {
                                    mailNo = dtResponse.Rows[0]["mailno"].ToString().Trim();
                                }
                                string originCode = "";
                                if (dtResponse.Columns.Contains("originCode") && dtResponse.Rows[0]["originCode"] != null && dtResponse.Rows[0]["originCode"].ToString().Trim() != "") {
                                    originCode = dtResponse.Rows[0]["originCode"].ToString().Trim();
                                }
                                string destCode = "";
                                if (dtResponse.Columns.Contains("destCode") && dtResponse.Rows[0]["destCode"] != null && dtResponse.Rows[0]["destCode"].ToString().Trim() != "") {
                                    destCode = dtResponse.Rows[0]["destCode"].ToString().Trim();
                                }
                                DataRow newRow = dtAssigned.NewRow();
                                newRow["订单编号"] = row["订单编号"].ToString();
                                newRow["快递单号"] = mailNo;
                                newRow["原寄地代码"] = originCode;
                                newRow["目的地代码"] = destCode;
                                dtAssigned.Rows.Add(newRow);
                            } else {
                                // On any other result the remark is searched with Contains for the
                                // same three codes, which abort as above; every other failure only
                                // adds the order number to failedOrders and the loop carries on.
                                if (dtResponse.Columns.Contains("remark")) {
                                    if (dtResponse.Rows[0]["remark"] != null && dtResponse.Rows[0]["remark"].ToString().Trim().Contains("1012")) {
                                        MessageBox.Show("月结卡号有误请重新填写！");
                                        return;
                                    }
                                    if (dtResponse.Rows[0]["remark"] != null && dtResponse.Rows[0]["remark"].ToString().Trim().Contains("1001")) {
                                        MessageBox.Show("IP未授权！");
                                        return;
                                    }
                                    if (dtResponse.Rows[0]["remark"] != null && dtResponse.Rows[0]["remark"].ToString().Trim().Contains("1003")) {
                                        MessageBox.Show("checkword有误请重新填写！");
                                        return;
                                    }
                                }
                                failedOrders.Append(row["订单编号"].ToString() + ";");
                            }
                        }
                    }
                }

                // Runs even when dtAssigned is empty. The result is read only when it has more
                // than two tables: table 1 lists orders that failed to save and table 2 holds the
                // refreshed order rows.
                DataSet dsUpload = new DataSet();
                dsUpload.Tables.Add(dtAssigned);
                DataSet dsUpdated = bll.UpdateSFTempOrders(dsUpload);
                if (string.IsNullOrEmpty(bll.Err)) {
                    if (dsUpdated != null && dsUpdated.Tables.Count > 2) {
                        if (dsUpdated.Tables[1].Rows.Count > 0) {
                            DialogResult = DialogResult.OK;
                            // Orders the save rejected join the same semicolon list as orders the
                            // service refused, so both appear in one message.
                            foreach (DataRow failedRow in dsUpdated.Tables[1].Rows) {
                                failedOrders.Append(failedRow["订单编号"].ToString() + ";");
                            }
                        }
                        if (!string.IsNullOrEmpty(failedOrders.ToString().Trim())) {
                            MessageBox.Show(failHeader + failedOrders.ToString().Trim(), "提示");
                        }
                        // dtOrder is replaced only when the refreshed table has rows; otherwise
                        // the caller keeps the table it passed in.
                        if (dsUpdated.Tables[2].Rows.Count > 0) {
                            dtOrder = dsUpdated.Tables[2];
                        }
                    }
                } else {
                    MessageBox.Show(bll.Err, "提示");
                }
            } else {
                // Batched branch for every courier name without 顺丰: one web-service call per group
                // of up to 100 rows.
                StringBuilder failedOrders = new StringBuilder();
                StringBuilder errorDesc = new StringBuilder();
                QualeNo.cn.com.ems.os.getPrintDatas service = null;
                DataTable dtBillNo = new DataTable();
                dtBillNo.Columns.Add("bigAccountDataId");
                dtBillNo.Columns.Add("billno");
                // 标识列 is a working column holding each row's group number; it is added once and
                // overwritten on every run.
                if (!dtOrderInfo.Columns.Contains("标识列")) {
                    dtOrderInfo.Columns.Add("标识列");
                }
                // Rows 0–99 get group 0, rows 100–199 get group 1, and so on, because the counter
                // steps after every hundredth row. With 250 rows groups 0, 1 and 2 hold 100, 100
                // and 50; with exactly 200 rows groupCount ends at 2 and the empty group 2 is
                // skipped below.
                int groupCount = 0;
                for (int x = 0; x < dtOrderInfo.Rows.Count; x++) {
                    dtOrderInfo.Rows[x]["标识列"] = groupCount;
                    if ((x + 1) % 100 == 0) {
                        groupCount++;
                    }
                }
                progressBar1.Maximum = dtOrderInfo.Rows.Count;
                progressBar1.Value = 0;
                progressBar1.Step = 1;
                for (int group = 0; group <= groupCount; group++) {
                    // The column was added without a type, so it holds strings and the filter
                    // compares against the group number as text.
                    DataRow[] groupRows = dtOrderInfo.Select("标识列='" + group + "'");
                    if (groupRows.Length == 0) {
                        continue;
                    }
                    // Each request carries the account, password, Ywlx as businessType, Yjzl as
                    // billnoType and a fixed printKind of 2, followed by one printData element per
                    // row of the group.
                    StringBuilder xml = new StringBuilder();
                    xml.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?><XMLInfo>");
                    xml.AppendLine(string.Format("<sysAccount>{0}</sysAccount>", account));
                    xml.AppendLine(string.Format("<passWord>{0}</passWord>", password));
                    xml.AppendLine(string.Format("<businessType>{0}</businessType>", Ywlx));
                    xml.AppendLine(string.Format("<billnoType>{0}</billnoType>", Yjzl));
                    xml.AppendLine(string.Format("<printKind>{0}</printKind>", 2));
                    xml.AppendLine("<printDatas>");
                    foreach (DataRow row in groupRows) {
                        progressBar1.Value += progressBar1.Step;
                        xml.AppendLine("<printData>");
                        // procdate is the current local time to the minute. bigAccountDataId
                        // carries the order number, and the same field is read back from each
                        // assignId row to tie a billno to its order.
                        xml.AppendLine(string.Format("<procdate>{0:yyyy-MM-dd HH:mm}</procdate>", DateTime.Now));
                        xml.AppendLine(string.Format("<scontactor><![CDATA[{0}]]></scontactor>", CommHelper.strSub(row["发件人姓名"].ToString().Trim(), 50)));
                        xml.AppendLine(string.Format("<scustMobile><![CDATA[{0}]]></scustMobile>", CommHelper.strSub(row["发件人手机"].ToString().Trim(), 20)));
                        xml.AppendLine(string.Format("<scustTelplus><![CDATA[{0}]]></scustTelplus>", CommHelper.strSub(row["发件人电话"].ToString().Trim(), 20)));
                        xml.AppendLine(string.Format("<scustPost><![CDATA[{0}]]></scustPost >", CommHelper.strSub(row["发件人邮编"].ToString().Trim(), 6)));
                        xml.AppendLine(string.Format("<scustAddr><![CDATA[{0}]]></scustAddr>", CommHelper.strSub(row["发件人地址"].ToString().Trim(), 200)));
                        xml.AppendLine(string.Format("<tcontactor><![CDATA[{0}]]></tcontactor>", CommHelper.strSub(row["收货人"].ToString().Trim(), 50)));
                        xml.AppendLine(string.Format("<tcustMobile><![CDATA[{0}]]></tcustMobile>", CommHelper.strSub(row["手机"].ToString().Trim(), 20)));
                        xml.AppendLine(string.Format("<tcustTelplus><![CDATA[{0}]]></tcustTelplus> ", CommHelper.strSub(row["电话"].ToString().Trim(), 20)));
                        xml.AppendLine(string.Format("<tcustPost><![CDATA[{0}]]></tcustPost >", CommHelper.strSub(row["邮政编码"].ToString().Trim(), 6)));
                        xml.AppendLine(string.Format("<tcustAddr><![CDATA[{0}]]></tcustAddr>", CommHelper.strSub(row["买家地址"].ToString().Trim(), 200)));
                        xml.AppendLine(string.Format("<tcustProvince><![CDATA[{0}]]></tcustProvince>", CommHelper.strSub(row["省"].ToString().Trim(), 20)));
                        xml.AppendLine(string.Format("<tcustCity><![CDATA[{0}]]></tcustCity>", CommHelper.strSub(row["市"].ToString().Trim(), 20)));
                        xml.AppendLine(string.Format("<tcustCounty><![CDATA[{0}]]></tcustCounty>", CommHelper.strSub(row["区"].ToString().Trim(), 20)));
                        xml.AppendLine(string.Format("<weight><![CDATA[{0}]]></weight>", row["重量"].ToString().Trim()));
                        xml.AppendLine(string.Format("<blank1><![CDATA[{0}]]></blank1>", CommHelper.strSub(row["客服备注"].ToString(), 50)));
                        xml.AppendLine(string.Format("<bigAccountDataId><![CDATA[{0}]]></bigAccountDataId>", row["订单编号"].ToString()));
                        xml.AppendLine("</printData>");
                    }
                    xml.AppendLine("</printDatas>");
                    xml.AppendLine("</XMLInfo>");

                    // The request is UTF-8 encoded, wrapped in Base64 and sent with getBillNoByDs;
                    // the reply is unwrapped the same way. Any exception is logged and leaves
                    // response empty, so that group adds nothing and raises no message.
                    string encodingName = "utf-8";
                    string request = xml.ToString();
                    string response = "";
                    try {
                        service = new QualeNo.cn.com.ems.os.getPrintDatas();
                        string encoded = Convert.ToBase64String(Encoding.GetEncoding(encodingName).GetBytes(request));
                        response = service.getBillNoByDs(encoded);
                        response = Encoding.GetEncoding(encodingName).GetString(Convert.FromBase64String(response));
                        service.Abort();
                    } catch (Exception ex) {
                        CommHelper.WriteError("webservice上传失败：" + ex.Message);
                    }
                    // Logged after the call, with every occurrence of the password masked by
                    // HideSecret.
                    CommHelper.WriteError("EMS上传报文：" + HideSecret(request, password));
                    CommHelper.WriteError("EMS返回结果：" + response);
                    if (response.Trim() != "") {
                        DataSet dsResult = CommHelper.ConvertToDateSetByXmlString(response);
                        if (dsResult != null && dsResult.Tables.Count > 0) {
                            DataTable dtResponse = null;
                            if (dsResult.Tables.Contains("response")) {
                                dtResponse = dsResult.Tables["response"];
                            }
                            // A result of 0 in the response table adds its errorDesc to the text
                            // shown once all groups are done.
                            if (dtResponse != null && dtResponse.Rows.Count > 0) {
                                if (dtResponse.Rows[0]["result"].ToString().Trim() == "0") {
                                    errorDesc.Append(dtResponse.Rows[0]["errorDesc"].ToString());
                                }
                            }
                            // Each assignId row becomes a bigAccountDataId and billno pair in
                            // dtBillNo, whatever the response table said.
                            if (dsResult.Tables.Contains("assignId")) {
                                foreach (DataRow assigned in dsResult.Tables["assignId"].Rows) {
                                    DataRow newRow = dtBillNo.NewRow();
                                    newRow["bigAccountDataId"] = assigned["bigAccountDataId"].ToString();
                                    newRow["billno"] = assigned["billno"];
                                    dtBillNo.Rows.Add(newRow);
                                }
                            }
                        }
                    }
                }
                // The save runs once for all groups and only when at least one number came back; a
                // BLL error is added to the service errors rather than shown alone.
                if (dtBillNo != null && dtBillNo.Rows.Count > 0) {
                    DataSet dsUpload = new DataSet();
                    dsUpload.Tables.Add(dtBillNo.Copy());
                    DataSet dsUpdated = bll.UpdateTempOrders(dsUpload);
                    if (string.IsNullOrEmpty(bll.Err)) {
                        if (dsUpdated != null && dsUpdated.Tables.Count > 2) {
                            if (dsUpdated.Tables[1].Rows.Count > 0) {
                                foreach (DataRow failedRow in dsUpdated.Tables[1].Rows) {
                                    failedOrders.Append(failedRow["订单编号"].ToString() + ";");
                                }
                            }
                            if (dsUpdated.Tables[2].Rows.Count > 0) {
                                dtOrder = dsUpdated.Tables[2];
                            }
                        }
                    } else {
                        errorDesc.Append(bll.Err);
                    }
                }
                // Service errors and failed orders appear as two separate messages; neither keeps
                // the dialog from closing with OK below.
                if (errorDesc.ToString().Trim() != "") {
                    MessageBox.Show(errorDesc.ToString().Trim(), "提示");
                }
                if (failedOrders.ToString().Trim() != "") {
                    MessageBox.Show(failHeader + failedOrders.ToString().Trim(), "提示");
                }
            }
            // Every path through both branches that did not return early ends here with OK, even
            // when some orders failed.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Replaces every occurrence of secret in text with six asterisks. An empty secret returns
        /// text unchanged, which also avoids String.Replace, as that call rejects an empty search
        /// string; null text comes back as null.
        /// </summary>
        private static string HideSecret(string text, string secret) {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(secret)) {
                return text;
            }
            return text.Replace(secret, "******");
        }

        /// <summary>
        /// Returns the order numbers, each followed by a semicolon, of rows whose trimmed 快递单号 is
        /// not blank; an empty string means no row has a number yet. For example, two such rows
        /// with order numbers 1001 and 1002 give "1001;1002;".
        /// </summary>
        private string IsThermalPrintOrderNumber(DataTable dt) {
            StringBuilder orders = new StringBuilder();
            if (dt != null && dt.Rows.Count > 0) {
                foreach (DataRow row in dt.Rows) {
                    if (row["快递单号"].ToString().ToLower().Trim() != "") {
                        orders.Append(string.Concat(row["订单编号"], ";"));
                    }
                }
            }
            return orders.ToString();
        }

        /// <summary>
        /// Closes with Cancel and requests nothing, so dtOrder keeps the table the caller passed
        /// in.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
