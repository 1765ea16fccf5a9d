/*
 * Drives the search panel of the print screen. SelectAllList binds every filter drop-down from one
 * server DataSet, picking each table by its position. SelectLocalConfig then applies the user's
 * LocalConfig.xml choices on top of those bindings. SetConfigValues copies the server's print
 * parameters into disabled checkboxes and public flags. When the user clicks 查询 or presses Enter
 * in a filter, btnOk_Click checks the free-text conditions, turns each control into a string
 * argument for PrintQueryServerBLL.CalculateQueryParm, stores the result in str_parm and raises
 * ClickOkButton. Several handlers write choices to LocalConfig.xml as soon as they change, and a
 * separate per-user XML file under UserData holds the re-sort quantity, which is kept in step with
 * the server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using QualeNo.Server.BLL;
using QualeNo.Server.Model;

using WFPCSBase.UCBase;
using WFPCSBase.UCBase.WFPDictionaryComboBox;

using DevExpress.XtraEditors.Controls;

namespace QualeNo
{
    /// <summary>
    /// Search panel for the shipping-document print screen. It fills the filter lists from the
    /// server, builds the query string into str_parm when the user confirms, shows the print
    /// settings and pending-task counts, and keeps per-user preferences in local XML files.
    /// </summary>
    public class VelteLioPrintQueryUserControl : DevExpress.XtraEditors.XtraUserControl
    {
        /*传入查询条件*/
        private string str_parm;

        /// <summary>
        /// Raised only by btnOk_Click, after str_parm has been rebuilt, with this control as
        /// sender. When a condition fails validation the method returns early, so listeners are not
        /// called.
        /// </summary>
        public event ClickOkButtonHandle ClickOkButton;
        /// <summary>
        /// Raised by btnClose_Click with this control as sender, but only when a handler is
        /// attached. The control does nothing else when it closes.
        /// </summary>
        public event ClickCloseButtonHandle ClickCloseButton;
        public string err = "";//错误的统一传出参数
        public string pas;

        #region 得到的界面数据
        /// <summary>
        /// Static, so every instance of this control shares it. Code here reads Tables[1] as the
        /// company-to-template map and Tables[2] as the template list. No method in this class
        /// assigns the field, so it stays null until it is set from outside.
        /// </summary>
        public static DataSet dsDefaultTemplate = null;

        /// <summary>
        /// Changed only through AddDeliveryList and ClearDeliveryList.
        /// </summary>
        private Dictionary<String, String> DeliveryList = new Dictionary<String, String>();
        /// <summary>
        /// Changed only through AddExpressList and ClearExpressList, by the same rules as the
        /// delivery dictionary.
        /// </summary>
        private Dictionary<String, String> ExpressList = new Dictionary<String, String>();
        /// <summary>
        /// Toolbar editor that receives the default template name whenever the express company
        /// changes. It stays null until SetBarEditItem is called.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem ExpressItemList = null;
        /// <summary>
        /// Filled by SelectLocalConfig from the 是否打印预览 key under 订单打印. It holds an empty string
        /// until that method runs.
        /// </summary>
        public string strIsPrint = "";
        #endregion

        #region 对界面现实提供接口
        /// <summary>
        /// Stores the reference only. The item's value is not set until the selection in cboKuaiDi
        /// next changes.
        /// </summary>
        public void SetBarEditItem(DevExpress.XtraBars.BarEditItem ExpressItem)
        {
            ExpressItemList = ExpressItem;
        }
        public void ClearDeliveryList()
        {
            DeliveryList.Clear();
        }
        public void ClearExpressList()
        {
            ExpressList.Clear();
        }
        /// <summary>
        /// Returns checkEdit5. SelectLocalConfig loads its state, and checkEdit5_CheckedChanged
        /// writes it back to LocalConfig.xml.
        /// </summary>
        public bool GetShowNoteMessage() 
        {
            return this.checkEdit5.Checked;
        }
        /// <summary>
        /// Writes into a label inside panel2, so the version is visible only after
        /// SetPanelVisible(true) and while the settings panel is open.
        /// </summary>
        public void SetVersion(string num)
        {
            this.labelControl16.Text = "版本：" + num;
        }
        public void AddDeliveryList(String key, String vaule)
        {
            // Duplicate keys are ignored, and the first value added for a key is kept.
            if (!DeliveryList.ContainsKey(key))
                DeliveryList.Add(key, vaule);
        }
        /// <summary>
        /// Keeps the first value added for each key, the same rule AddDeliveryList uses.
        /// </summary>
        public void AddExpressList(String key, String vaule)
        {
            if (!ExpressList.ContainsKey(key))
                ExpressList.Add(key, vaule);
        }

        /// <summary>
        /// Starts as true. Only SetConfigValues (from parameter 110505002) or the property setter
        /// change it.
        /// </summary>
        private bool isConcentPrintAgain = true;
        public bool IsConcentPrintAgain
        {
            get { return isConcentPrintAgain; }
            set { isConcentPrintAgain = value; }
        }
        /// <summary>
        /// Starts as false. SetConfigValues updates it only when key 110502015 is present, so a
        /// missing key keeps the value it had before.
        /// </summary>
        private bool _IsMoneyApproved = false;
        public bool IsMoneyApproved
        {
            get { return _IsMoneyApproved; }
            set { _IsMoneyApproved = value; }
        }
        /// <summary>
        /// Defaults to true. No method in this class changes it; only the property setter does.
        /// </summary>
        private bool isAdditional = true;
        public bool IsAdditional
        {
            get { return isAdditional; }
            set { isAdditional = value; }
        }
        /// <summary>
        /// The argument is turned into text with ToString, so a null argument throws
        /// NullReferenceException.
        /// </summary>
        public void SetConfigLbl(object txt)
        {
            this.label1.Text = txt.ToString();
        }
        /// <summary>
        /// Sets the text of the link that opens the settings overlay panel1 when clicked.
        /// </summary>
        public void SetConfigTitle(object txt)
        {
            this.labelControl15.Text = txt.ToString();
        }
        /// <summary>
        /// The argument is unboxed with a cast, so any value other than a boxed bool throws
        /// InvalidCastException. panel2 holds the parameter checkboxes and starts hidden.
        /// </summary>
        public void SetPanelVisible(object value)
        {
            this.panel2.Visible = (bool)value;
        }
        /// <summary>
        /// Returns an empty string until SetConfigValues receives key 110505024, because the
        /// designer gives label3 no text.
        /// </summary>
        public string GetPrintMode()
        {
            return this.label3.Text;
        }
        /// <summary>
        /// Returns the raw box text, untrimmed and unchecked. Only SaveXmlFile tests that it is a
        /// whole number of up to 8 digits.
        /// </summary>
        public string GetTwoNum()
        {
            return this.textTwoNum.Text;
        }
        /// <summary>
        /// The argument must be a Dictionary&lt;string, string&gt;. Keys 110501031, 110505001 and
        /// 110505002 are read with the indexer, so a dictionary missing any of them throws
        /// KeyNotFoundException before anything after that point is set. Every later key is checked
        /// with ContainsKey first.
        /// </summary>
        public void SetConfigValues(object list)
        {
            // Keys are numeric parameter codes. A value of "1" means on, and any other value means
            // off.
            Dictionary<string, string> listconfig = (Dictionary<string, string>)list;
            //打印分配、自动打印等参数集中设置
            //打印工作分配
            if (listconfig["110501031"] == "1")
                this.checkEdit1.Checked = true;
            else
                this.checkEdit1.Checked = false;
            //自动标记打印
            if (listconfig["110505001"] == "1")
                this.checkEdit2.Checked = true;
            else
                this.checkEdit2.Checked = false;
            //允许多次打印
            if (listconfig["110505002"] == "1")
            {
                this.checkEdit3.Checked = true;
                isConcentPrintAgain = true;
            }
            else
            {   
                this.checkEdit3.Checked = false;
                // The public flag follows the disabled checkbox, so callers can read the setting
                // without touching the UI.
                isConcentPrintAgain = false;
            }
            // When 110505024 is missing, label3 keeps whatever text it had, which is empty on a
            // fresh control.
            if (listconfig.ContainsKey("110505024"))
            {
                // The stored code is shown as text: "0" becomes 快递单号 and "1" becomes 界面顺序.
                // GetPrintMode returns this display text, not the code.
                this.label3.Text = listconfig["110505024"].ToString().Replace("0", "快递单号").Replace("1", "界面顺序");
            }
            // Refresh repaints at once instead of waiting for the next paint message, so the new
            // text shows straight away.
            this.label3.Refresh();
            //同产品合并标记

            if (listconfig.ContainsKey("140816001"))
            {
                if (listconfig["140816001"] == "1")
                {
                    this.checkEdit6.Checked = true;
                }
                else {
                    this.checkEdit6.Checked = false;
                }
            }
            //财务审核
            if (listconfig.ContainsKey("110502015"))
            {
                if (listconfig["110502015"] == "1")
                {
                    this.ckbMoney.Checked = true;
                    _IsMoneyApproved = true;
                }
                else
                {
                    this.ckbMoney.Checked = false;
                    _IsMoneyApproved = false;
                }
            }

            // If the server sends no re-sort quantity, it defaults to "0". The value is then
            // pushed into the user's local file below, so the server value overwrites what was
            // stored locally.
            if (listconfig.ContainsKey("110505004")) this.textTwoNum.Text = listconfig["110505004"].ToString();
            else  this.textTwoNum.Text = "0";

            this.textTwoNum.Refresh();
            // GetConfigPath creates the UserData folder chain when parts of it are missing, so
            // this call can write to disk even when no file is saved.
            string XmlPath = string.Empty;
            XmlPath = GetConfigPath();
            // Only a per-user file that already exists is updated here. When none exists, nothing
            // is created; labelControl15_Click creates the file the first time the settings panel
            // opens.
            if (System.IO.File.Exists(XmlPath + TALVENO.Helper.ZendazoPublic.loginuser + ".xml"))
            { //二次分拣数量
                XmlDocument xmlTwo = new XmlDocument();
                // A null resolver stops the loader from fetching any external DTDs or entities
                // referenced by the file.
                xmlTwo.XmlResolver = null;
                xmlTwo.Load(XmlPath + TALVENO.Helper.ZendazoPublic.loginuser + ".xml");
                // The root element is named after the login user, matching the layout SaveXmlFile
                // writes. A file with a different root makes xnTwo null.
                XmlNode xnTwo = xmlTwo.SelectSingleNode(TALVENO.Helper.ZendazoPublic.loginuser + "/分拣数量");
                XmlNodeList xnlTwo = xnTwo.ChildNodes;
                foreach (XmlNode xntwo in xnlTwo)
                {
                    // Child nodes of 分拣数量 are its text node, so setting InnerText on each replaces
                    // the stored quantity.
                    xntwo.InnerText = this.textTwoNum.Text.Trim();
                }
                // Save writes the whole loaded document back, so the declaration and any other
                // elements in the file are kept.
                xmlTwo.Save(XmlPath + TALVENO.Helper.ZendazoPublic.loginuser + ".xml");
            }
        }
        /// <summary>
        /// Reflects parameter 110501031 as set by SetConfigValues. The checkbox is disabled in the
        /// designer, so the user cannot change it.
        /// </summary>
        public bool GetAssignment()
        {
            return this.checkEdit1.Checked;
        }
        /// <summary>
        /// Reflects parameter 110505001. The checkbox is disabled, so only SetConfigValues changes
        /// it.
        /// </summary>
        public bool GetAutoTagging()
        {
            return this.checkEdit2.Checked;
        }
        /// <summary>
        /// Each condition row is checked separately. For example, row 2 set to 订单仅含条形码 with
        /// operator 包含 and value "ABC" returns false, even when row 1 is valid.
        /// </summary>
        public bool GetConditionLegal()
        {
            // A barcode-only condition with a value is accepted only with the 等于 operator. An
            // empty value passes whatever the operator is.
            if ((this.cboCondition1.Text == "订单仅含条形码" && this.txtCondition1.Text.ToString().Length > 0 && this.cboHandle1.Text != "等于")
                || (this.cboCondition2.Text == "订单仅含条形码" && this.txtCondition2.Text.ToString().Length > 0 && this.cboHandle2.Text != "等于"))
                return false;
            else
                return true;
        }
        /// <summary>
        /// The value comes from the objname column of table 2 of the menu DataSet, which
        /// SelectAllList binds as ValueMember.
        /// </summary>
        public string GetWareHous()
        {
            // Returns "" when nothing is selected. The "全部" row also yields an empty value.
            if (this.cboWareHouse.SelectedValue != null)
                return this.cboWareHouse.SelectedValue.ToString();
            else
                return "";
        }
        /// <summary>
        /// Setting DroppedDown opens the list as if the user had clicked its arrow.
        /// </summary>
        public void ShowWareHousList()
        {
            this.cboWareHouse.DroppedDown = true;
        }
        public void ShowExpressList()
        {
            this.cboKuaiDi.DroppedDown = true;
        }
        /// <summary>
        /// After SetConfigValues this matches IsConcentPrintAgain. The two can differ if the
        /// property is set directly later.
        /// </summary>
        public bool GetRepeatedlyPrint()
        {
            return this.checkEdit3.Checked;
        }
        /// <summary>
        /// Reflects parameter 140816001 and keeps its previous state when SetConfigValues gets no
        /// such key.
        /// </summary>
        public bool GetMergeSameproducts()
        {
            return this.checkEdit6.Checked;
        }
        /// <summary>
        /// Returns the display text, which is the objjc column of the company row, or 全部 for the
        /// row that SelectAllList appends.
        /// </summary>
        public string GetExpressName()
        {
            return this.cboKuaiDi.Text.Trim();
        }
        /// <summary>
        /// Returns the bound objname value of the selected company rather than the name shown in
        /// the box.
        /// </summary>
        public string GetExpressNameValue()
        {
            // SelectedValue is null when no list item is selected, and ToString then throws.
            // Callers must ensure a selection exists.
            return this.cboKuaiDi.SelectedValue.ToString().Trim();
        }
        #endregion
     
        #region 设计界面
        /// <summary>
        /// Lets ClickOkButton listeners read the built query. A value set from outside is replaced
        /// the next time 查询 succeeds.
        /// </summary>
        public string strParm
        {
            get { return str_parm; }
            set { str_parm = value; }
        }

        /// <summary>
        /// Replace removes every occurrence of " 条", so a value that itself contains it is also
        /// shortened when read back.
        /// </summary>
        public string SelectCount
        {
            // The label holds the count followed by " 条". The getter strips that suffix, so "12 条"
            // reads back as "12".
            get { return this.lblCount.Text.Replace(" 条", ""); }
            set { this.lblCount.Text = value + " 条"; }
        }
        /// <summary>
        /// The getter returns the text with its leading "|", so a value set as "35" reads back as
        /// "|35".
        /// </summary>
        public string SelectTotalCount
        {
            get { return this.lbltotal.Text; }
            // Any "|" in the value is removed before one leading "|" is added. For example, "|35"
            // becomes "|35", not "||35".
            set { this.lbltotal.Text = "|" + value.Replace("|",""); }
        }

        /// <summary>
        /// 根据快递公司名称查找对应打印模板名称
        /// </summary>
        public string SelectNameByExpressName(string ename, DataTable dtDefaultTemplate)
        {
            string result = "";
            // A null table and a company with no row both return an empty string, so the result
            // does not tell these cases apart.
            if (dtDefaultTemplate != null)
            {
                // Returns on the first matching row, so when two rows name the same company the
                // earlier row decides the template.
                foreach (DataRow row in dtDefaultTemplate.Rows)
                {
                    if (row["快递公司名称"].ToString().Equals(ename))
                    {
                        // This always looks the template up in Tables[2] of the static
                        // dsDefaultTemplate, whatever table the caller passed in.
                        // dsDefaultTemplate must therefore be loaded with at least three tables
                        // before this runs.
                        return SelectNameByTemplateID(row["对应打印模板"].ToString(), dsDefaultTemplate.Tables[2]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 根据模板编号查找模板名称
        /// </summary>
        public string SelectNameByTemplateID(string id, DataTable dtDefaultTemplate)
        {
            string result = "";
            // Comparison is exact and case-sensitive after ToString. A DBNull 模板编号 becomes an
            // empty string and therefore matches an empty id.
            if (dtDefaultTemplate != null)
            {
                foreach (DataRow row in dtDefaultTemplate.Rows)
                {
                    if (row["模板编号"].ToString().Equals(id))
                    {
                        return row["模板名称"].ToString();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 根据模板名称查找模板编号
        /// </summary>
        public string SelectIDByTemplateName(string name, DataTable dtDefaultTemplate)
        {
            // First match wins. SelectIDByDeliveryTemplateName instead scans every row and returns
            // the last match.
            string result = "";
            if (dtDefaultTemplate != null)
            {
                foreach (DataRow row in dtDefaultTemplate.Rows)
                {
                    if (row["模板名称"].ToString().Equals(name))
                    {
                        return row["模板编号"].ToString();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 根据对应打印模板查找模板名称（取最后一个匹配）
        /// </summary>
        public string SelectNameByDeliveryTemplateID(string name, DataTable dtDefaultTemplate)
        {
            // The loop never breaks. For example, if rows A and B both match with 模板名称 "X" and
            // "Y", the result is "Y".
            string result = "";
            if (dtDefaultTemplate != null)
            {
                foreach (DataRow row in dtDefaultTemplate.Rows)
                {
                    if (row["对应打印模板"].ToString().Equals(name))
                    {
                        result = row["模板名称"].ToString();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 根据模板名称查找模板编号（取最后一个匹配）
        /// </summary>
        public string SelectIDByDeliveryTemplateName(string name, DataTable dtDefaultTemplate)
        {
            // Same last-match rule as SelectNameByDeliveryTemplateID, with an empty string when
            // the table is null or no row matches.
            string result = "";
            if (dtDefaultTemplate != null)
            {
                foreach (DataRow row in dtDefaultTemplate.Rows)
                {
                    if (row["模板名称"].ToString().Equals(name))
                    {
                        result = row["模板编号"].ToString();
                    }
                }
            }
            return result;
        }

        public VelteLioPrintQueryUserControl()
        {
            // InitializeComponent must run first, because it creates every control the following
            // lines reposition.
            InitializeComponent();
            // Brings the overlay panels above the filter controls. The positions set here override
            // the designer's, so change layout here rather than in the designer.
            panel1.BringToFront();
            panel2.BringToFront();
            panel4.BringToFront();
            panel1.Location = new Point(660, 30);
            panel3.Location = new Point(750, 46);
            panel4.Location = new Point(680, 5);
            // btnOk's new location is relative to groupControl1, which contains it, as is the case
            // for panel1, panel3 and panel4.
            btnOk.Location = new Point(649, 140);
        }
        /// <summary>
        /// Lets outside code run the same validation and query path as the 查询 button. The arguments
        /// are passed through unchanged to ClickOkButton listeners.
        /// </summary>
        public void btnok(object sender, EventArgs e)
        {
            btnOk_Click(sender, e);
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            // An inspection-status condition accepts only 未验货 or 已验货. On any other value the
            // method returns before the query string is rebuilt or ClickOkButton is raised, so
            // str_parm keeps its previous value.
            if (cboCondition1.Text.Trim() == "验货状态" && txtCondition1.Text.Trim() != "")
            {
                if (txtCondition1.Text.Trim() != "未验货" && txtCondition1.Text.Trim() != "已验货")
                {
                    MyHelper.ShowMessage("提示", "验货状态请输入已验货或未验货！", "提示");
                    return;
                }
            }
            if (cboCondition2.Text.Trim() == "验货状态" && txtCondition2.Text.Trim() != "")
            {
                if (txtCondition2.Text.Trim() != "未验货" && txtCondition2.Text.Trim() != "已验货")
                {
                    MyHelper.ShowMessage("提示", "验货状态请输入已验货或未验货！", "提示");
                    return;
                }
            }
            
            // A new BLL object is made on each click. No Err check follows CalculateQueryParm, so
            // str_parm is whatever that call returns.
            QualeNo.Server.BLL.PrintQueryServerBLL bll = new QualeNo.Server.BLL.PrintQueryServerBLL();
            string shopString = "";
            // With multi-shop mode off, the selected shop's objname value is sent, or an empty
            // string when no shop is selected.
            if (checkEdit4.Checked == false)
            {
                if (cboShop.SelectedValue != null) shopString = cboShop.SelectedValue.ToString();
            }
            else
            {
                // Items.Count is the total number of shops loaded from table 7 in SelectAllList,
                // and the number of ticked values is compared with it.
                int count = checkedComboBoxEdit1.Properties.Items.Count;
                // Spaces are stripped so the comma split yields bare values. RemoveEmptyEntries
                // keeps a trailing comma from adding to the count.
                shopString = checkedComboBoxEdit1.EditValue.ToString().Replace(" ", "");
                String[] ss = shopString.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // If every shop is ticked, the shop filter is sent as an empty string rather than
                // the full comma list. For example, 5 items with 5 ticked gives "". An empty
                // string and "all shops" are therefore the same to the query builder.
                if(ss.Length == count)
                {
                    shopString = "";
                }
            }

            // 是否挂起查询
            string gqStr = "";
            // The hang filter is "全部", "1" or "0". Text that matches none of the three entries
            // leaves gqStr empty.
            if (ddlGuaQi.Text == "全部")
            {
                // 全部 is passed on as text, while the other two states become the codes 1 and 0, so
                // the query builder sees three different values.
                gqStr = "全部";
            }
            else if (ddlGuaQi.Text == "已挂起")
            {
                gqStr = "1";
            }
            else if (ddlGuaQi.Text == "未挂起")
            {
                gqStr = "0";
            }
            //查询排序方式
            string sortStr = string.Empty;
            // SelectedItem is null when the box text matches no chosen entry, and sortStr then
            // stays empty.
            if (cmbOrder.Items.Count > 0 && cmbOrder.SelectedItem != null)
            {
                // Sort codes passed to the query builder: 0 is express number, 1 is location, 2 is
                // product order. Any other text leaves sortStr empty.
                if (cmbOrder.Text.Equals("快递单号")) sortStr = "0";
                else if (cmbOrder.Text.Equals("库位")) sortStr = "1";
                else if (cmbOrder.Text.Equals("产品排序")) sortStr = "2";
            }
            // The argument order must match CalculateQueryParm exactly. Dates are split into a
            // yyyy-MM-dd part plus separate HH, mm and ss strings. This line reads
            // cboOrderType.SelectedValue and checkedComboBoxEdit2.EditValue with no null guard, so
            // both must hold a value by this point.
            str_parm = bll.CalculateQueryParm(this.cboDateType.Text, this.dtpBegin.Value.ToString("yyyy-MM-dd"), this.dtpBegin.Value.ToString("HH"), this.dtpBegin.Value.ToString("mm"), this.dtpBegin.Value.ToString("ss"),
                               this.dtpEnd.Value.ToString("yyyy-MM-dd"), this.dtpEnd.Value.ToString("HH"), this.dtpEnd.Value.ToString("mm"), this.dtpEnd.Value.ToString("ss"),
                               this.txtDisNum.Text, cboWareHouse.SelectedValue == null ? "" : cboWareHouse.SelectedValue.ToString(), this.cboStatues.Text, this.chkPrint.Checked ? "1" : "0", this.cboPayStatues.Text,
                               this.cboSendStatues.Text, this.cboOrderType.SelectedValue.ToString(), shopString, this.cboOrderFrom.Text, this.cboKuaiDi.SelectedValue == null ? "" : this.cboKuaiDi.SelectedValue.ToString(),
                               this.chkPayAfter.Checked ? "1" : "0", this.cboCondition1.Text, this.cboHandle1.Text, this.txtCondition1.Text,
                               this.cboUnion.Text, this.cboCondition2.Text, this.cboHandle2.Text, this.txtCondition2.Text
                               , gqStr, "", checkedComboBoxEdit2.EditValue.ToString().Replace(" ", ""),
                               sortStr
                               ,boxhotdy.Text.Trim()
                               );

            // Listeners read str_parm after this event, so the event must stay after the
            // assignment above.
            if (ClickOkButton != null)//如果有事件注册
            {
                ClickOkButton(this, e);    //则调用事件
            }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (this.ClickCloseButton != null)//如果有事件注册
            {
                this.ClickCloseButton(this, e);    //则调用事件
            }
        }

        #region 更改本地XML配置文件
        /// <summary>
        /// 添加本地配置文件中是否存在节点
        /// </summary>
        public void AddorUpdateLocalConfig(string strXml)
        {
            // strXml is the full path of the config file. Both values go under the 订单打印 section,
            // which SelectLocalConfig reads back.
            try
            {
                XMLOperating xml = new XMLOperating();
                // Only shop and warehouse text are persisted here. Write errors are swallowed, so
                // a failed save leaves the file unchanged silently.
                xml.G_WriteXML(strXml, "订单打印", "店铺名称", "" + this.cboShop.Text.Trim());
                xml.G_WriteXML(strXml, "订单打印", "仓库", "" + this.cboWareHouse.Text.Trim());
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Expects the server DataSet in a fixed table order: 1 date types, 2 warehouses, 3
        /// handling states, 4 payment states, 5 shipping states, 6 order types, 7 shops, 8 order
        /// channels, 9 express companies, 10 condition fields, 11 operators, 12 joiners, 13 saved
        /// query. Table 0 is not read. Each block runs only when the DataSet has enough tables, so
        /// a short DataSet leaves the later boxes unbound.
        /// </summary>
        public void SelectAllList()
        {
            // The user name is appended to whatever text the two labels hold when this method
            // runs.
            try
            {
                //标签后附加当前用户名
                this.labelControl24.Text = this.labelControl24.Text + "[" + TALVENO.Helper.ZendazoPublic.loginuser + "]:";
                this.labelControl25.Text = this.labelControl25.Text + "[" + TALVENO.Helper.ZendazoPublic.loginuser + "]:";

                //是否挂起
                this.ddlGuaQi.Text = "全部";


                //数据绑定
                QualeNo.Server.BLL.PrintQueryServerBLL bll = new QualeNo.Server.BLL.PrintQueryServerBLL();

                //先获取日期类型
                DataSet ds = bll.SelectMenuList();
                // When Err is set, the method returns before any drop-down is bound. The label and
                // hang-filter changes made above stay in place.
                if (bll.Err != "")
                {
                    MyHelper.ShowMessage("提示", bll.Err, "提示");
                    return;
                }
                if (ds.Tables.Count > 1)
                {
                    this.cboDateType.DataSource = ds.Tables[1];
                    this.cboDateType.DisplayMember = "objname";
                    this.cboDateType.ValueMember = "objid";
                }
                // dr is reused by the blocks below to append the extra 全部 rows and, at the end, to
                // read the saved query row.
                DataRow dr;
                if (ds.Tables.Count > 2)
                {
                    // 原来仓库是没有全部的,但是我觉得在查询卖家ERP订单时可以搜索全部的仓库
                    dr = ds.Tables[2].NewRow();
                    // Only the display column of the appended row is filled, and its value column
                    // stays DBNull.
                    dr["objjc"] = "全部";
                    ds.Tables[2].Rows.Add(dr);
                    this.cboWareHouse.DataSource = ds.Tables[2];
                    this.cboWareHouse.DisplayMember = "objjc";
                    this.cboWareHouse.ValueMember = "objname";
                    // Text is set after DataSource so that the box selects the appended row and
                    // not the first warehouse.
                    this.cboWareHouse.Text = "全部";
                } 
                if (ds.Tables.Count > 3)
                {
                    // cboStatues is disabled in the designer, so the handling state stays at
                    // whatever this binding or the saved query selects.
                    this.cboStatues.DataSource = ds.Tables[3];
                    this.cboStatues.DisplayMember = "objname";
                    this.cboStatues.ValueMember = "objid";
                }
                if (ds.Tables.Count > 4)
                {
                    this.cboPayStatues.DataSource = ds.Tables[4];
                    this.cboPayStatues.DisplayMember = "objname";
                    this.cboPayStatues.ValueMember = "objid";
                }
                if (ds.Tables.Count > 5)
                {
                    // The "全部" row is appended to the table rows, so it appears as the last entry
                    // in the list.
                    dr = ds.Tables[5].NewRow();
                    dr["objname"] = "全部";
                    ds.Tables[5].Rows.Add(dr);

                    this.cboSendStatues.DataSource = ds.Tables[5];
                    this.cboSendStatues.DisplayMember = "objname";
                    this.cboSendStatues.ValueMember = "objid";
                    // Shipping status defaults to 未发货 unless the saved query in table 13 replaces
                    // it.
                    this.cboSendStatues.Text = "未发货";
                }
                if (ds.Tables.Count > 6)
                {
                    dr = ds.Tables[6].NewRow();
                    dr["objname"] = "全部";
                    ds.Tables[6].Rows.Add(dr);

                    // The value column is objjc, and btnOk_Click sends SelectedValue.ToString().
                    // The appended 全部 row sets only objname, so it sends an empty string.
                    this.cboOrderType.DataSource = ds.Tables[6];
                    this.cboOrderType.DisplayMember = "objname";
                    this.cboOrderType.ValueMember = "objjc";
                }
                if (ds.Tables.Count > 7)
                {
                    //原来订单查询不支持多店铺查询的，但是卖家ERP是支持多店铺查找的
                    this.cboShop.DataSource = ds.Tables[7];
                    this.cboShop.DisplayMember = "objjc";
                    this.cboShop.ValueMember = "objname";
                    // Text is cleared so that no single shop is preselected until
                    // SelectLocalConfig or the saved query sets one.
                    this.cboShop.Text = "";
                    // All shops start ticked. With multi-shop mode on, the first search therefore
                    // sends an empty shop filter, meaning all shops.
                    foreach (DataRow dr1 in ds.Tables[7].Rows)
                    {
                        DevExpress.XtraEditors.Controls.CheckedListBoxItem item = new CheckedListBoxItem();
                        item.Description = dr1["objjc"].ToString();
                        item.Value = dr1["objname"];
                        item.CheckState = CheckState.Checked;
                        this.checkedComboBoxEdit1.Properties.Items.Add(item);
                    }
                }
                if (ds.Tables.Count > 8)
                {
                    // btnOk_Click sends the order channel by its text, not its value, so the empty
                    // objid of the 全部 row is never used.
                    dr = ds.Tables[8].NewRow();
                    dr["objname"] = "全部";
                    ds.Tables[8].Rows.Add(dr);

                    this.cboOrderFrom.DataSource = ds.Tables[8];
                    this.cboOrderFrom.DisplayMember = "objname";
                    this.cboOrderFrom.ValueMember = "objid";
                    this.cboOrderFrom.Text = "全部";
                }
                if (ds.Tables.Count > 9)
                {
                    dr = ds.Tables[9].NewRow();
                    dr["objjc"] = "全部";
                    ds.Tables[9].Rows.Add(dr);

                    // btnOk_Click sends the express company by SelectedValue. The appended row's
                    // objname is DBNull, and ToString turns it into an empty filter.
                    this.cboKuaiDi.DataSource = ds.Tables[9];
                    this.cboKuaiDi.DisplayMember = "objjc";
                    this.cboKuaiDi.ValueMember = "objname";
                    // Setting Text selects the matching row and can raise SelectedIndexChanged,
                    // which starts the template lookup in cboKuaiDi_SelectedIndexChanged.
                    this.cboKuaiDi.Text = "全部";
                }
                if (ds.Tables.Count > 10)
                {
                    // Each condition box gets its own copy of the table, so both do not share a
                    // single binding position and selecting in one does not move the other.
                    this.cboCondition1.DataSource = ds.Tables[10].Copy();
                    this.cboCondition1.DisplayMember = "objname";
                    this.cboCondition1.ValueMember = "objid";

                    this.cboCondition2.DataSource = ds.Tables[10].Copy();
                    this.cboCondition2.DisplayMember = "objname";
                    this.cboCondition2.ValueMember = "objid";
                    // Both condition boxes use the same leave handler. It resets any text outside
                    // the known field list to 订单编号.
                    this.cboCondition1.Leave += new EventHandler(cboCondition2_Leave);
                    this.cboCondition2.Leave += new EventHandler(cboCondition2_Leave);
                }
                if (ds.Tables.Count > 11)
                {
                    // The operator table is copied for each box, for the same reason as the
                    // condition tables.
                    this.cboHandle1.DataSource = ds.Tables[11].Copy();
                    this.cboHandle1.DisplayMember = "objname";
                    this.cboHandle1.ValueMember = "objid";

                    this.cboHandle2.DataSource = ds.Tables[11].Copy();
                    this.cboHandle2.DisplayMember = "objname";
                    this.cboHandle2.ValueMember = "objid";
                    // Both operator boxes validate on leave. Symbols such as ">" or "=" are turned
                    // into words, and anything outside the operator list falls back to 等于.
                    this.cboHandle1.Leave += new EventHandler(cboHandle2_TextChanged);
                    this.cboHandle2.Leave += new EventHandler(cboHandle2_TextChanged);
                }
                if (ds.Tables.Count > 12)
                {
                    this.cboUnion.DataSource = ds.Tables[12];
                    this.cboUnion.DisplayMember = "objname";
                    this.cboUnion.ValueMember = "objid";
                    // When the box loses focus, typed and/or text is changed to 并且 or 或者, and
                    // anything else is reset to 并且.
                    this.cboUnion.Leave += new EventHandler(cboUnion_TextChanged);
                }
                // Table 13 holds the saved query conditions and must have at least one row. Its
                // values are set last so they override the defaults chosen above.
                if (ds.Tables.Count > 13)
                {
                    //查询条件
                    dr = ds.Tables[13].Rows[0];
                    // Each value is built by string concatenation, so a DBNull column becomes an
                    // empty string instead of throwing.
                    this.cboDateType.Text = dr["日期类型"] + "".Trim();
                    // DateTimePicker parses the stored text as a date. Text it cannot parse
                    // throws, the catch below shows the error, and the fields after this line are
                    // not applied.
                    this.dtpBegin.Text = dr["开始时间"] + "".Trim();
                    this.dtpEnd.Text = dr["结束时间"] + "".Trim();
                    this.txtDisNum.Text = dr["显示条数"] + "".Trim();
                    this.cboShop.Text = dr["店铺名称"] + "".Trim();
                    this.cboOrderFrom.Text = dr["订单渠道"] + "".Trim();
                    this.cboKuaiDi.Text = dr["快递公司"] + "".Trim();
                    this.cboWareHouse.Text = dr["仓库"] + "".Trim();
                    this.cboStatues.Text = dr["处理状态"] + "".Trim();
                    this.cboPayStatues.Text = dr["付款状态"] + "".Trim();
                    this.cboSendStatues.Text = dr["发货状态"] + "".Trim();
                    this.cboOrderType.Text = dr["订单类型"] + "".Trim();
                    this.cboCondition1.Text = dr["条件1"] + "".Trim();
                    this.cboHandle1.Text = dr["操作1"] + "".Trim();
                    this.cboUnion.Text = dr["联接词"] + "".Trim();
                    this.cboCondition2.Text = dr["条件2"] + "".Trim();
                    this.cboHandle2.Text = dr["操作2"] + "".Trim();
                    // Only the value 1 changes these three settings. Any other value keeps the
                    // defaults set above: 全部 for the hang filter and both boxes unticked.
                    if (dr["是否挂起"] + "".Trim() == "1")
                    {
                        this.ddlGuaQi.Text = "已挂起";
                    }
                    if (dr["已打印"] + "".Trim() == "1")
                    {
                        this.chkPrint.Checked = true;
                    }
                    if (dr["货到付款"] + "".Trim() == "1")
                    {
                        this.chkPayAfter.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing column in table 13, ends the binding early
                // and shows the message. Bindings already made stay in place.
                MyHelper.ShowMessage("提示", "异常：" + ex.Message, "提示");
            }
        }

        /// <summary>
        /// strXml is the full path of LocalConfig.xml. The XMLOperating reads run before the
        /// File.Exists check, so what they return for a missing file decides the values applied.
        /// Only the printer-settings cleanup waits for that check.
        /// </summary>
        public void SelectLocalConfig(string strXml)
        {
            XMLOperating xml = new XMLOperating();
            string shop = xml.G_GetXml(strXml, "订单打印", "店铺名称", "") + "".Trim();
            string ware = xml.G_GetXml(strXml, "订单打印", "仓库", "") + "".Trim();
            // Saved shop and warehouse names are applied only when non-empty, so the server
            // defaults set in SelectAllList are kept otherwise.
            if (shop != "")
            {

                // Setting Text on a bound combo selects the row whose display text matches, so the
                // saved name must equal a name from the shop table to select it.
                this.cboShop.Text = shop;
            }
            if (ware != "")
            {
                this.cboWareHouse.Text = ware;
            }
            // Defaults apply when a key is absent: print preview "是", show notes "True", sort
            // order 快递单号. The notes value is parsed with Convert.ToBoolean, so stored text other
            // than True or False throws.
            strIsPrint = xml.G_GetXml(strXml, "订单打印", "是否打印预览", "是").Trim();
            this.checkEdit5.Checked = Convert.ToBoolean(xml.G_GetXml(strXml, "订单打印", "是否显示留言备注", "True"));

            //刷新订单排序方式
            this.cmbOrder.Text = xml.G_GetXml(strXml, "订单打印", "排序方式", "快递单号");

            //刷新界面显示  删除节点操作
            System.Xml.XmlDocument _XmlDocument = new System.Xml.XmlDocument();
            _XmlDocument.XmlResolver = null;
            if (!System.IO.File.Exists(strXml))
            {
                MyHelper.ShowMessage("没有找到文件", "没有好到配置文件LocalConfig.xml文件。", "提示");
                return;
            }
            _XmlDocument.Load(strXml);
            // Expects a Root element that holds sections such as 订单打印 and 打印模板打印机设置.
            System.Xml.XmlNode rootNode = _XmlDocument.SelectSingleNode("Root");
            System.Xml.XmlNodeList childNodeList = null;
            // Reading the printer-settings section can fail on a malformed file. In that case an
            // empty SYSMB_FHD entry is written first and the document is reloaded, so the section
            // exists for the loop below.
            try {
                if (rootNode.SelectSingleNode("打印模板打印机设置") != null)
                    childNodeList = rootNode.SelectSingleNode("打印模板打印机设置").ChildNodes;
            }
            catch (Exception) {
                xml.G_WriteXML(strXml, "打印模板打印机设置", "SYSMB_FHD", "");
                _XmlDocument.Load(strXml);
                rootNode = _XmlDocument.SelectSingleNode("Root");
                childNodeList = rootNode.SelectSingleNode("打印模板打印机设置").ChildNodes;
            }
            if (childNodeList != null)
            {
                // Removes the first SYSMB_FHD entry under the printer settings every time the
                // local config is loaded, then saves the file.
                for (int i = 0; i < childNodeList.Count; i++)
                {
                    // Each child is cast to XmlElement, so a comment or text node directly under
                    // the section throws InvalidCastException.
                    System.Xml.XmlElement xe = (System.Xml.XmlElement)childNodeList.Item(i);
                    if (xe.Name.Equals("SYSMB_FHD"))
                    {
                        rootNode.SelectSingleNode("打印模板打印机设置").RemoveChild(xe);
                        break;
                    }
                }
            }
            // The file is saved even when nothing was removed, which rewrites it in the
            // XmlDocument's own formatting.
            _XmlDocument.Save(strXml);
        }

        private void cboKuaiDi_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the default template for the chosen express company in the toolbar item. Table
            // 1 maps company to template, and the name is then resolved through Tables[2].
            // SetBarEditItem must have been called first.
            if (dsDefaultTemplate != null && dsDefaultTemplate.Tables.Count > 0)
                ExpressItemList.EditValue = SelectNameByExpressName(cboKuaiDi.Text, dsDefaultTemplate.Tables[1]);
        }

        /// <summary>
        /// Multi-shop mode starts on in the designer, so checkedComboBoxEdit1 is shown by default
        /// and cboShop starts hidden.
        /// </summary>
        private void checkEdit4_CheckedChanged(object sender, EventArgs e)
        {
            if (checkEdit4.Checked)
            {
                this.checkedComboBoxEdit1.Visible = true;
                cboShop.Visible = false;
            }
            else
            {
                this.checkedComboBoxEdit1.Visible = false;
                cboShop.Visible = true;
            }
        }
        // 在各输入框上回车时自动启动查询功能
        #region  回车 确定

        private void txtDisNum_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer wires this KeyDown handler to most filter boxes, and only the Return
            // key starts a query.
            if (e.KeyCode == Keys.Return)
            {
                // Before searching on Enter, the sender's text is matched to a list item, so typed
                // text maps to a bound value.
                combobox_Leave(sender, null);
                // btnOk_Click receives the KeyEventArgs, which ClickOkButton listeners then get as
                // their EventArgs.
                btnOk_Click(sender, e);
            }
        }


        #endregion

        // 将显示留言备注的设置保存到本地配置文件
        private void checkEdit5_CheckedChanged(object sender, EventArgs e)
        {
            // Writes to LocalConfig.xml in the folder from Config.GetConfigPathByConfig(), not to
            // the per-user folder from GetConfigPath.
            XMLOperating xml = new XMLOperating();
            // Saved immediately on toggle. SelectLocalConfig also sets this box, which raises this
            // handler and rewrites the same value.
            string path = Config.GetConfigPathByConfig() + "\\LocalConfig.xml";
            xml.G_WriteXML(path, "订单打印", "是否显示留言备注", this.checkEdit5.Checked.ToString());

        }

        private void labelControl17_Click(object sender, EventArgs e)
        {

            // The 查询方案 link and the 关闭 link inside panel3 share this handler, so either one
            // toggles the scheme panel.
            if (panel3.Visible)
                panel3.Visible = false;
            else
                panel3.Visible = true;
        }

        //加载方案列表
        public void LoadProgramList()
        {
            // Clearing the list also drops any ticks. The loaded table is kept in Tag for later
            // lookups.
            checkedComboBoxEdit2.Properties.Items.Clear();
            QualeNo.Server.BLL.WFPUSER_T2201ServerBLL bll = new QualeNo.Server.BLL.WFPUSER_T2201ServerBLL();
            // The result is used without an Err check. A null table leaves the list cleared,
            // because DataBinding skips a null table.
            DataTable dt = bll.SelectProgramList();
            checkedComboBoxEdit2.Tag = dt;
            DataBinding(dt);
        }

        /// <summary>
        /// 查找路径
        /// </summary>
        public static string GetConfigPath()
        {
            // Drops the last folder of the startup path. For example, "C:\App\bin" splits into
            // ["C:", "App", "bin"]. The loop stops before "bin" and gives "C:\App", with no
            // trailing backslash on the final segment.
            string[] a = Application.StartupPath.Split(new char[] { '\\', '/' });

            string p = "";
            // The last segment is dropped even when the startup path is one level below a drive.
            // For example, "C:\App" gives "C:".
            for (int i = 0; i < a.Length - 1; i++)
            {
                if (i == a.Length - 2)
                    p += a[i];
                else
                    p = p + a[i] + "\\";
            }

            // CreateDirectory also creates any missing parent folders and does nothing when the
            // folder already exists.
            if (!System.IO.File.Exists(p + "\\UserData\\" + TALVENO.Helper.ZendazoPublic.DBName))
            {
                // Creates the per-database and per-user folders step by step, so the returned
                // folder exists before any caller saves into it.
                System.IO.Directory.CreateDirectory(p + "\\UserData\\" + TALVENO.Helper.ZendazoPublic.DBName);
            }
            if (!System.IO.File.Exists(p + "\\UserData\\" + TALVENO.Helper.ZendazoPublic.DBName + "\\" + TALVENO.Helper.ZendazoPublic.loginuser))
            {
                System.IO.Directory.CreateDirectory(p + "\\UserData\\" + TALVENO.Helper.ZendazoPublic.DBName + "\\" + TALVENO.Helper.ZendazoPublic.loginuser);
            }
            if (!System.IO.File.Exists(p + "\\UserData\\" + TALVENO.Helper.ZendazoPublic.DBName + "\\" + TALVENO.Helper.ZendazoPublic.loginuser + "\\二次分拣数据\\"))
            {
                System.IO.Directory.CreateDirectory(p + "\\UserData\\" + TALVENO.Helper.ZendazoPublic.DBName + "\\" + TALVENO.Helper.ZendazoPublic.loginuser + "\\二次分拣数据\\");
            }
            // The result ends with a backslash, so callers append "<loginuser>.xml" directly, for
            // example "C:\App\UserData\<DBName>\<loginuser>\二次分拣数据\<loginuser>.xml".
            return p + "\\UserData\\" + TALVENO.Helper.ZendazoPublic.DBName + "\\" + TALVENO.Helper.ZendazoPublic.loginuser + "\\二次分拣数据\\";
        }

        /// <summary>
        /// 保存分拣数量
        /// </summary>
        public void SaveXmlFile()
        {
            bool verify;
            if (textTwoNum.Text.Trim() != "")
            {
                // Digits only, at most 8, so the largest accepted value is 99999999. An empty box
                // is rejected with the same 8-digit message.
                verify = System.Text.RegularExpressions.Regex.IsMatch(textTwoNum.Text.Trim(), @"^[0-9]+$");
                if (!verify)
                {
                    MessageBox.Show("请输入正整数！", "提示");
                    return;
                }
                else
                {
                    // Length is measured on the trimmed text, so " 123 " passes as 3 digits and
                    // "00000001" passes as 8.
                    if (textTwoNum.Text.Trim().Length > 8)
                    {
                        MessageBox.Show("请输入8位及以内正整数！", "提示");
                        return;
                    }
                }
            }
            else
            {
                MessageBox.Show("请输入8位及以内正整数！", "提示");
                return;
            }

            // The path is worked out only after validation, so invalid input never causes the
            // folders to be created.
            string path = GetConfigPath();
            // The new document replaces the file whole, so any other elements saved in it before
            // are lost.
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlNode = (XmlNode)xmlDoc.CreateXmlDeclaration("1.0", "utf-8", ""); ;
            xmlDoc.AppendChild(xmlNode);

            // The root element is the login user name, because readers select "<loginuser>/分拣数量".
            XmlNode xmlRoot = xmlDoc.CreateElement(TALVENO.Helper.ZendazoPublic.loginuser);
            xmlDoc.AppendChild(xmlRoot);

            //分拣数量
            XmlNode xmlNoyes = xmlDoc.CreateElement("分拣数量");
            // The trimmed text is stored, the same value the server call receives.
            xmlNoyes.InnerText = textTwoNum.Text.ToString().Trim();
            xmlDoc.DocumentElement.AppendChild(xmlNoyes);
            try
            {
                QualeNo.Server.BLL.PrintQueryServerBLL bll = new QualeNo.Server.BLL.PrintQueryServerBLL();
                // The server is updated first. The local file is written only when the server
                // reports no error, so a failed call leaves the old local value in place.
                DataSet ds = bll.SelectSaveTwoNum(textTwoNum.Text.ToString().Trim());
                if (bll.Err != "")
                {
                    MessageBox.Show("数据交互错误：" + bll.Err, "提示");
                    return;
                }
                xmlDoc.Save(path + TALVENO.Helper.ZendazoPublic.loginuser + ".xml");
                MessageBox.Show("保存成功！", "提示");
            }
            catch (System.Exception ex)
            {
                // Server exceptions and file-write errors both end up here. A server exception
                // means the local file was not touched.
                MessageBox.Show(ex.Message, "提示");
            }

        }

        /// <summary>
        /// 方案下拉框
        /// </summary>
        /// <param name="dt"></param>
        void DataBinding(DataTable dt)
        {
            // Each item takes its value from the 编号 column and its text from the 方案名称 column, and
            // every item starts unticked.
            if (dt != null)
            {
                checkedComboBoxEdit2.Properties.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    DevExpress.XtraEditors.Controls.CheckedListBoxItem item = new CheckedListBoxItem();
                    item.Description = dr["方案名称"].ToString();
                    item.Value = dr["编号"];
                    item.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    checkedComboBoxEdit2.Properties.Items.Add(item);
                }
            }
        }

        //刷新
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            LoadProgramList();
            // Clears the search text after reloading, so a previous filter does not appear to
            // apply to the new list.
            textEdit1.Text = "";
        }

        //查询方案
        private void labelControl21_Click(object sender, EventArgs e)
        {
            // Opens a separate form with the link text as its argument. Show returns at once, so
            // the scheme list is reloaded only when 刷新 is clicked.
            QualeNo.View.QueryConfigAidForm configaid = new QualeNo.View.QueryConfigAidForm(labelControl21.Text);
            configaid.Show();
        }

        /// <summary>
        /// SelectAllList wires this to the Leave event of both operator boxes. The replacements run
        /// in order. For example, "&gt;=" becomes "大于=" at the first step and "大于等于" at the "="
        /// step, which passes the check.
        /// </summary>
        private void cboHandle2_TextChanged(object sender, EventArgs e)
        {
            ((ComboBox)sender).Text = ((ComboBox)sender).Text.Replace(">", "大于").Replace("<", "小于").Replace("=", "等于").Replace("!=", "不等于")
                .Replace("!=", "不等于").Replace(">=", "大于等于").Replace("<=", "大于等于");
            string curr = ((ComboBox)sender).Text;
            if (curr != "等于" && curr != "不等于" && curr != "大于等于" && curr != "小于等于" && curr != "大于" && curr != "小于" && curr != "包含"
                    && curr != "不包含" && curr != "开头是" && curr != "结尾是" && curr != "为空" && curr != "不为空")
            {
                // The message is shown, the list opens, and the text is reset to 等于, so the valid
                // operators are on screen.
                MyHelper.ShowMessage("请输入有效字符。");
                ((ComboBox)sender).DroppedDown = true;
                ((ComboBox)sender).Text = "等于";
            }
        }

        /// <summary>
        /// Also runs on Leave. The text is lower-cased first, so AND or Or typed by the user is
        /// changed too.
        /// </summary>
        private void cboUnion_TextChanged(object sender, EventArgs e)
        {
            ((ComboBox)sender).Text = ((ComboBox)sender).Text.Trim().ToLower().Replace("and", "并且").Replace("or", "或者");
            string curr = ((ComboBox)sender).Text;
            if (curr != "并且" && curr != "或者")
            {
                MyHelper.ShowMessage("请输入有效字符。");

                ((ComboBox)sender).DroppedDown = true;
                ((ComboBox)sender).Text = "并且";
            }
        }

        /// <summary>
        /// The comparison is exact after Trim, so a field name with any spelling difference is
        /// replaced by 订单编号, and no message is shown.
        /// </summary>
        private void cboCondition2_Leave(object sender, EventArgs e)
        {
            string v = ((ComboBox)sender).Text.ToString().Trim();
            if (v != "外部平台单号" && v != "订单编号" && v != "买家ID" && v != "业务员" && v != "收货人" &&
                v != "收货人手机" && v != "收货人电话" && v != "收货人地址" && v != "快递单号" &&
                v != "产品编号" && v != "条形码" && v != "规格" && v != "网店品名" && v != "产品条数" &&
                v != "产品总件数" && v != "单品数量" && v != "单品条数" && v != "客服备注" && v != "买家留言" &&
                v != "其他备注" && v != "系统备注" && v != "颜色" && v != "外部订单状态" && v != "合并状态" &&
                v != "软件品名" && v != "支付方式" && v != "验货状态" && v != "称重状态" && v != "产品总金额" &&
                v != "订单总金额" && v != "分销商账号" && v != "城市" && v != "导入标记" && v != "内部便签" &&
                v != "库位" && v != "波次号" && v != "订单仅含条形码" && v != "分拣单号")
            {
                ((ComboBox)sender).Text = "订单编号";
            }
        }



        //点击事件
        private void textEdit1_Click(object sender, EventArgs e)
        {
            // textEdit1 sits over checkedComboBoxEdit2 at the same position, so clicking it opens
            // the scheme list underneath and gives focus back for typing.
            this.checkedComboBoxEdit2.ShowPopup();
            this.textEdit1.Focus();


        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs 500 ms after the last key release in textEdit1. The popup is closed while the
            // ticks change and is reopened afterwards.
            this.checkedComboBoxEdit2.ClosePopup();
            string findValue = string.Empty;

            // When the search text is empty, the list is filtered by the literal text 关闭下拉框, so
            // only items whose description contains it stay ticked.
            if (textEdit1.Text == "")
                findValue = "关闭下拉框";
            else
                findValue = textEdit1.Text;  //文本框输入非法字符,应该注意到
            // Ticks every scheme whose name contains the typed text and unticks the rest. Matching
            // is case-sensitive substring matching.
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in checkedComboBoxEdit2.Properties.Items)
            {
                if (item.Description.Contains(findValue))
                    item.CheckState = CheckState.Checked;
                else
                    item.CheckState = CheckState.Unchecked;
            }
            // The box is refilled with the ticked names, and the timer is stopped so this runs
            // once per pause in typing.
            textEdit1.Text = this.checkedComboBoxEdit2.Text;
            this.checkedComboBoxEdit2.ShowPopup();
            timer1.Enabled = false;
            this.textEdit1.Focus();
        }

        private void textEdit1_KeyUp(object sender, KeyEventArgs e)
        {
            //此处关闭下拉列表，理解不同
            if (e.KeyCode == Keys.Return)
            {
                // Return only closes the popup. The timer below still restarts, so filtering
                // happens afterwards anyway.
                checkedComboBoxEdit2.ClosePopup();

            }
            // Restarting the 500 ms timer on each key release delays filtering until the user
            // pauses typing.
            timer1.Enabled = false;


            timer1.Enabled = true;

            textEdit1.Text = this.textEdit1.Text;
        }

        /// <summary>
        /// Keeps textEdit1 showing the ticked scheme names, as the combo displays them, whenever
        /// the ticks change.
        /// </summary>
        private void checkedComboBoxEdit2_EditValueChanged(object sender, EventArgs e)
        {
            textEdit1.Text = this.checkedComboBoxEdit2.Text;
        }

        /// <summary>
        /// Shared Leave handler for most combo boxes, also called by txtDisNum_KeyDown with null
        /// EventArgs. Senders that are not a ComboBox, such as TextEdit and DateTimePicker boxes
        /// that share the Enter handler, are ignored.
        /// </summary>
        private void combobox_Leave(object sender, EventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox myCom = sender as ComboBox;
                if (myCom != null)
                {
                    MyHelper.IndexComboboxItemByText(myCom, true);
                }
            }
        }

        /// <summary>
        /// Can also fire when SelectLocalConfig sets Text to the stored value, which writes that
        /// same value back.
        /// </summary>
        private void cmbOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            XMLOperating xml = new XMLOperating();
            // The sort choice is written on every selection change and read back as 排序方式 by
            // SelectLocalConfig.
            string path = Config.GetConfigPathByConfig() + "\\LocalConfig.xml";
            xml.G_WriteXML(path, "订单打印", "排序方式", this.cmbOrder.Text);
        }

        private void ddlGuaQi_SelectedIndexChanged(object sender, EventArgs e)
        {

        }



        //待办事项统计
        private void labelControl30_Click(object sender, EventArgs e)
        {
            try
            {
                // The server is asked every time the link is clicked, including the click that
                // closes the panel.
                QualeNo.Server.BLL.WFPUSER_T0404ServerBLL w04Bll = new Server.BLL.WFPUSER_T0404ServerBLL();
                DataSet statisticsds = new DataSet();
                statisticsds = w04Bll.GetToDoList();
                if (w04Bll.Err != "")
                {
                    // Err is checked before any table is read, and on error the panel stays as it
                    // was.
                    MyHelper.ShowMessage("", w04Bll.Err, "提示");
                    return;
                }
                // Tables 1 to 3 give counts shown with 条, and table 4 lists pending waves. Each
                // table needs at least one row.
                if (statisticsds.Tables.Count > 1)
                {
                    labelControl26.Text = statisticsds.Tables[1].Rows[0][0].ToString().Trim()+"条";
                }
                if (statisticsds.Tables.Count > 2)
                {
                    labelControl27.Text = statisticsds.Tables[2].Rows[0][0].ToString().Trim() + "条";
                }
                if (statisticsds.Tables.Count > 3)
                {
                    labelControl28.Text = statisticsds.Tables[3].Rows[0][0].ToString().Trim() + "条";
                }
                if (statisticsds.Tables.Count > 4)
                {
                    // Only the first column of the first row of table 4 is shown, although the box
                    // is multi-line.
                    txtBoci.Text = statisticsds.Tables[4].Rows[0][0].ToString().Trim();
                }
                // The pending-task panel is toggled only when all four result tables are present.
                // Otherwise the user gets an error and the panel stays as it was.
                if (statisticsds.Tables.Count > 4)
                {
                    if (panel4.Visible)
                        panel4.Visible = false;
                    else
                    {
                        panel4.Visible = true;
                    }
                }
                else
                {
                    MyHelper.ShowMessage("", "查询待办事项时出现错误", "提示");

                    return;
                }
            }
            catch (Exception ex)
            {
                MyHelper.ShowMessage("提示", "异常：" + ex.Message, "提示");
            }
        }

        /// <summary>
        /// The 关闭 link inside panel4. It toggles visibility, but it can only be clicked while
        /// panel4 is visible, so in practice it hides the panel.
        /// </summary>
        private void labelControl31_Click(object sender, EventArgs e)
        {
            if (panel4.Visible)
                panel4.Visible = false;
            else
                panel4.Visible = true;
        }

        private void cboWareHouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void cboCondition1_TextChanged(object sender, EventArgs e)
        {
            // The barcode-only condition forces the 等于 operator and locks it. This keeps
            // GetConditionLegal from failing for that condition.
            if (cboCondition1.Text.Trim() == "订单仅含条形码")
            {
                cboHandle1.Text = "等于";
                cboHandle1.Enabled = false;
            }
            else {
                // Re-enabled for any other condition, but the operator keeps the 等于 that was
                // forced earlier.
                cboHandle1.Enabled = true;
            }
        }

        private void cboCondition2_TextChanged(object sender, EventArgs e)
        {
            if (cboCondition2.Text.Trim() == "订单仅含条形码")
            {
                cboHandle2.Text = "等于";
                cboHandle2.Enabled = false;
            }
            else
            {
                cboHandle2.Enabled = true;
            }
        }

        private void labelControl32_Click(object sender, EventArgs e)
        {
           
        }

        private void labelControl15_Click(object sender, EventArgs e)
        {
            if (!panel1.Visible)
            {
                // Opening the settings panel calls GetConfigPath, which can also create the
                // per-user folders.
                string XmlPath = string.Empty;
                XmlPath = GetConfigPath();
                // When the per-user file exists, the re-sort quantity is read from it. Otherwise a
                // file is created from the current box text, so the panel opens with a persisted
                // value either way.
                if (System.IO.File.Exists(XmlPath + TALVENO.Helper.ZendazoPublic.loginuser + ".xml"))
                {
                    //二次分拣数量
                    XmlDocument xmlTwo = new XmlDocument();
                    xmlTwo.XmlResolver = null;
                    xmlTwo.Load(XmlPath + TALVENO.Helper.ZendazoPublic.loginuser + ".xml");
                    XmlNode xnTwo = xmlTwo.SelectSingleNode(TALVENO.Helper.ZendazoPublic.loginuser + "/分拣数量");
                    XmlNodeList xnlTwo = xnTwo.ChildNodes;
                    // The loop overwrites the box for each child node, so the last child of 分拣数量
                    // is the value shown.
                    foreach (XmlNode xntwo in xnlTwo)
                    {
                        textTwoNum.Text = xntwo.InnerText.ToString();
                    }
                }
                else
                {
                    //这时没有这样文件，需要生产  新加了就重新加载文件
                    string path = GetConfigPath();
                    
                    XmlDocument xmlDoc = new XmlDocument();
                    XmlNode xmlNode = (XmlNode)xmlDoc.CreateXmlDeclaration("1.0", "utf-8", ""); ;
                    xmlDoc.AppendChild(xmlNode);
                    XmlNode xmlRoot = xmlDoc.CreateElement(TALVENO.Helper.ZendazoPublic.loginuser);
                    xmlDoc.AppendChild(xmlRoot);
                    //分拣数量
                    XmlNode xmlNoyes = xmlDoc.CreateElement("分拣数量");
                    xmlNoyes.InnerText = textTwoNum.Text.ToString().Trim();
                    xmlDoc.DocumentElement.AppendChild(xmlNoyes);
                    try
                    {
                        // After saving, the value is read back from the in-memory document, which
                        // gives the same trimmed text that was written.
                        xmlDoc.Save(path + TALVENO.Helper.ZendazoPublic.loginuser + ".xml");
                        XmlNode xnTwo = xmlDoc.SelectSingleNode(TALVENO.Helper.ZendazoPublic.loginuser + "/分拣数量");
                        XmlNodeList xnlTwo = xnTwo.ChildNodes;
                        foreach (XmlNode xntwo in xnlTwo)
                        {
                            textTwoNum.Text = xntwo.InnerText.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed save is reported, but the panel still opens with the box text
                        // unchanged.
                        MessageBox.Show("错误：" + ex.Message,"提示");
                    }
                    

                }
                // panel1 opens next, but its inner panel2 with the settings appears only after
                // SetPanelVisible(true). Until then, label1's loading text is shown.
                textTwoNum.Refresh();
                // The panel opens only when it is hidden. Closing is handled by labelConClose.
                panel1.Visible = true;
            }
        }

        private void labelConClose_Click(object sender, EventArgs e)
        {
            if (panel1.Visible)
            {
                panel1.Visible = false;
            }
        }

        /// <summary>
        /// Save link in the settings panel. All checks and messages happen in SaveXmlFile.
        /// </summary>
        private void labelConSave_Click(object sender, EventArgs e)
        {
            SaveXmlFile();
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Holds timer1, so the timer is released together with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposing components releases timer1, and base.Dispose releases the child controls.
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
        /// Designer layout and event wiring. Most filter boxes share txtDisNum_KeyDown for Enter
        /// and combobox_Leave for focus loss, and these handlers decide what runs when the user
        /// types or leaves a box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lbltotal = new DevExpress.XtraEditors.LabelControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.txtBoci = new System.Windows.Forms.TextBox();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.checkedComboBoxEdit2 = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelConSave = new DevExpress.XtraEditors.LabelControl();
            this.labelConClose = new DevExpress.XtraEditors.LabelControl();
            this.textTwoNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ckbMoney = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.label4 = new System.Windows.Forms.Label();
            this.lblHandle = new System.Windows.Forms.Label();
            this.cmbOrder = new System.Windows.Forms.ComboBox();
            this.ddlGuaQi = new System.Windows.Forms.ComboBox();
            this.checkEdit5 = new DevExpress.XtraEditors.CheckEdit();
            this.txtCondition1 = new DevExpress.XtraEditors.TextEdit();
            this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
            this.checkedComboBoxEdit1 = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.lblCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.cboHandle2 = new System.Windows.Forms.ComboBox();
            this.cboCondition2 = new System.Windows.Forms.ComboBox();
            this.cboOrderType = new System.Windows.Forms.ComboBox();
            this.cboWareHouse = new System.Windows.Forms.ComboBox();
            this.cboSendStatues = new System.Windows.Forms.ComboBox();
            this.cboKuaiDi = new System.Windows.Forms.ComboBox();
            this.cboUnion = new System.Windows.Forms.ComboBox();
            this.cboHandle1 = new System.Windows.Forms.ComboBox();
            this.cboCondition1 = new System.Windows.Forms.ComboBox();
            this.cboPayStatues = new System.Windows.Forms.ComboBox();
            this.cboOrderFrom = new System.Windows.Forms.ComboBox();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.dtpBegin = new System.Windows.Forms.DateTimePicker();
            this.cboStatues = new System.Windows.Forms.ComboBox();
            this.cboShop = new System.Windows.Forms.ComboBox();
            this.cboDateType = new System.Windows.Forms.ComboBox();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.chkPayAfter = new DevExpress.XtraEditors.CheckEdit();
            this.chkGuaQi = new DevExpress.XtraEditors.CheckEdit();
            this.chkPrint = new DevExpress.XtraEditors.CheckEdit();
            this.txtCondition2 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.txtDisNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblDateType = new DevExpress.XtraEditors.LabelControl();
            this.boxhotdy = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.checkEdit6 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit2.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textTwoNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckbMoney.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCondition1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPayAfter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGuaQi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCondition2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDisNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.lbltotal);
            this.groupControl1.Controls.Add(this.panel4);
            this.groupControl1.Controls.Add(this.panel3);
            this.groupControl1.Controls.Add(this.labelControl30);
            this.groupControl1.Controls.Add(this.panel1);
            this.groupControl1.Controls.Add(this.labelControl17);
            this.groupControl1.Controls.Add(this.label4);
            this.groupControl1.Controls.Add(this.lblHandle);
            this.groupControl1.Controls.Add(this.cmbOrder);
            this.groupControl1.Controls.Add(this.ddlGuaQi);
            this.groupControl1.Controls.Add(this.checkEdit5);
            this.groupControl1.Controls.Add(this.txtCondition1);
            this.groupControl1.Controls.Add(this.checkEdit4);
            this.groupControl1.Controls.Add(this.checkedComboBoxEdit1);
            this.groupControl1.Controls.Add(this.labelControl15);
            this.groupControl1.Controls.Add(this.lblCount);
            this.groupControl1.Controls.Add(this.labelControl14);
            this.groupControl1.Controls.Add(this.cboHandle2);
            this.groupControl1.Controls.Add(this.cboCondition2);
            this.groupControl1.Controls.Add(this.cboOrderType);
            this.groupControl1.Controls.Add(this.cboWareHouse);
            this.groupControl1.Controls.Add(this.cboSendStatues);
            this.groupControl1.Controls.Add(this.cboKuaiDi);
            this.groupControl1.Controls.Add(this.cboUnion);
            this.groupControl1.Controls.Add(this.cboHandle1);
            this.groupControl1.Controls.Add(this.cboCondition1);
            this.groupControl1.Controls.Add(this.cboPayStatues);
            this.groupControl1.Controls.Add(this.cboOrderFrom);
            this.groupControl1.Controls.Add(this.dtpEnd);
            this.groupControl1.Controls.Add(this.dtpBegin);
            this.groupControl1.Controls.Add(this.cboStatues);
            this.groupControl1.Controls.Add(this.cboShop);
            this.groupControl1.Controls.Add(this.cboDateType);
            this.groupControl1.Controls.Add(this.btnOk);
            this.groupControl1.Controls.Add(this.chkPayAfter);
            this.groupControl1.Controls.Add(this.chkGuaQi);
            this.groupControl1.Controls.Add(this.chkPrint);
            this.groupControl1.Controls.Add(this.txtCondition2);
            this.groupControl1.Controls.Add(this.labelControl13);
            this.groupControl1.Controls.Add(this.labelControl12);
            this.groupControl1.Controls.Add(this.labelControl11);
            this.groupControl1.Controls.Add(this.labelControl10);
            this.groupControl1.Controls.Add(this.labelControl9);
            this.groupControl1.Controls.Add(this.txtDisNum);
            this.groupControl1.Controls.Add(this.labelControl8);
            this.groupControl1.Controls.Add(this.labelControl7);
            this.groupControl1.Controls.Add(this.labelControl6);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.lblDateType);
            this.groupControl1.Controls.Add(this.boxhotdy);
            this.groupControl1.Controls.Add(this.label5);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.FireScrollEventOnMouseWheel = true;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(1136, 275);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "订单查询条件";
            // 
            // lbltotal
            // 
            this.lbltotal.Location = new System.Drawing.Point(990, 115);
            this.lbltotal.Name = "lbltotal";
            this.lbltotal.Size = new System.Drawing.Size(5, 14);
            this.lbltotal.TabIndex = 81;
            this.lbltotal.Text = "|";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.txtBoci);
            this.panel4.Controls.Add(this.labelControl31);
            this.panel4.Controls.Add(this.labelControl28);
            this.panel4.Controls.Add(this.labelControl27);
            this.panel4.Controls.Add(this.labelControl26);
            this.panel4.Controls.Add(this.labelControl25);
            this.panel4.Controls.Add(this.labelControl24);
            this.panel4.Controls.Add(this.labelControl23);
            this.panel4.Controls.Add(this.labelControl22);
            this.panel4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel4.Location = new System.Drawing.Point(822, 135);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(309, 140);
            this.panel4.TabIndex = 79;
            this.panel4.Visible = false;
            // 
            // txtBoci
            // 
            this.txtBoci.Location = new System.Drawing.Point(15, 90);
            this.txtBoci.Multiline = true;
            this.txtBoci.Name = "txtBoci";
            this.txtBoci.ReadOnly = true;
            this.txtBoci.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtBoci.Size = new System.Drawing.Size(289, 44);
            this.txtBoci.TabIndex = 7;
            // 
            // labelControl31
            // 
            this.labelControl31.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl31.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelControl31.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelControl31.Location = new System.Drawing.Point(280, 5);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(24, 14);
            this.labelControl31.TabIndex = 0;
            this.labelControl31.Text = "关闭";
            this.labelControl31.Click += new System.EventHandler(this.labelControl31_Click);
            // 
            // labelControl28
            // 
            this.labelControl28.Location = new System.Drawing.Point(216, 50);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(19, 14);
            this.labelControl28.TabIndex = 6;
            this.labelControl28.Text = "0条";
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(216, 30);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(19, 14);
            this.labelControl27.TabIndex = 5;
            this.labelControl27.Text = "0条";
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new System.Drawing.Point(216, 10);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(19, 14);
            this.labelControl26.TabIndex = 4;
            this.labelControl26.Text = "0条";
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new System.Drawing.Point(15, 70);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(84, 14);
            this.labelControl25.TabIndex = 3;
            this.labelControl25.Text = "分配未打印波次";
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point(15, 50);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(84, 14);
            this.labelControl24.TabIndex = 2;
            this.labelControl24.Text = "分配未打印订单";
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(15, 30);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(108, 14);
            this.labelControl23.TabIndex = 1;
            this.labelControl23.Text = "分配未打印订单数：";
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(15, 10);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(72, 14);
            this.labelControl22.TabIndex = 0;
            this.labelControl22.Text = "未打印总数：";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.textEdit1);
            this.panel3.Controls.Add(this.labelControl21);
            this.panel3.Controls.Add(this.simpleButton1);
            this.panel3.Controls.Add(this.labelControl20);
            this.panel3.Controls.Add(this.labelControl19);
            this.panel3.Controls.Add(this.checkedComboBoxEdit2);
            this.panel3.Controls.Add(this.labelControl18);
            this.panel3.Location = new System.Drawing.Point(662, 139);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(284, 63);
            this.panel3.TabIndex = 71;
            this.panel3.Visible = false;
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new System.Drawing.Point(72, 10);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(107, 21);
            this.textEdit1.TabIndex = 76;
            this.textEdit1.Click += new System.EventHandler(this.textEdit1_Click);
            this.textEdit1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textEdit1_KeyUp);
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl21.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelControl21.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelControl21.Location = new System.Drawing.Point(38, 39);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(84, 14);
            this.labelControl21.TabIndex = 75;
            this.labelControl21.Text = "自定义查询方案";
            this.labelControl21.Click += new System.EventHandler(this.labelControl21_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(202, 9);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(47, 23);
            this.simpleButton1.TabIndex = 74;
            this.simpleButton1.Text = "刷新";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl20.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelControl20.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelControl20.Location = new System.Drawing.Point(255, 3);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(24, 14);
            this.labelControl20.TabIndex = 73;
            this.labelControl20.Text = "关闭";
            this.labelControl20.Click += new System.EventHandler(this.labelControl17_Click);
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(9, 13);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(60, 14);
            this.labelControl19.TabIndex = 69;
            this.labelControl19.Text = "查询方案：";
            // 
            // checkedComboBoxEdit2
            // 
            this.checkedComboBoxEdit2.Location = new System.Drawing.Point(72, 10);
            this.checkedComboBoxEdit2.Name = "checkedComboBoxEdit2";
            this.checkedComboBoxEdit2.Properties.AutoHeight = false;
            this.checkedComboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkedComboBoxEdit2.Properties.DropDownRows = 20;
            this.checkedComboBoxEdit2.Properties.IncrementalSearch = true;
            this.checkedComboBoxEdit2.Size = new System.Drawing.Size(124, 21);
            this.checkedComboBoxEdit2.TabIndex = 68;
            this.checkedComboBoxEdit2.EditValueChanged += new System.EventHandler(this.checkedComboBoxEdit2_EditValueChanged);
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.labelControl18.Location = new System.Drawing.Point(9, 39);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(168, 14);
            this.labelControl18.TabIndex = 0;
            this.labelControl18.Text = "可在                        中设置。";
            // 
            // labelControl30
            // 
            this.labelControl30.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl30.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelControl30.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelControl30.Location = new System.Drawing.Point(1053, 62);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(48, 14);
            this.labelControl30.TabIndex = 23;
            this.labelControl30.Text = "待办事项";
            this.labelControl30.Click += new System.EventHandler(this.labelControl30_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(234, 134);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(375, 118);
            this.panel1.TabIndex = 65;
            this.panel1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkEdit6);
            this.panel2.Controls.Add(this.labelConSave);
            this.panel2.Controls.Add(this.labelConClose);
            this.panel2.Controls.Add(this.textTwoNum);
            this.panel2.Controls.Add(this.labelControl29);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.ckbMoney);
            this.panel2.Controls.Add(this.labelControl16);
            this.panel2.Controls.Add(this.checkEdit3);
            this.panel2.Controls.Add(this.checkEdit2);
            this.panel2.Controls.Add(this.checkEdit1);
            this.panel2.Location = new System.Drawing.Point(4, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(364, 109);
            this.panel2.TabIndex = 1;
            this.panel2.Visible = false;
            // 
            // labelConSave
            // 
            this.labelConSave.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline);
            this.labelConSave.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelConSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelConSave.Location = new System.Drawing.Point(336, 24);
            this.labelConSave.Name = "labelConSave";
            this.labelConSave.Size = new System.Drawing.Size(24, 14);
            this.labelConSave.TabIndex = 10;
            this.labelConSave.Text = "保存";
            this.labelConSave.Click += new System.EventHandler(this.labelConSave_Click);
            // 
            // labelConClose
            // 
            this.labelConClose.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline);
            this.labelConClose.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelConClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelConClose.Location = new System.Drawing.Point(336, 4);
            this.labelConClose.Name = "labelConClose";
            this.labelConClose.Size = new System.Drawing.Size(24, 14);
            this.labelConClose.TabIndex = 9;
            this.labelConClose.Text = "关闭";
            this.labelConClose.Click += new System.EventHandler(this.labelConClose_Click);
            // 
            // textTwoNum
            // 
            this.textTwoNum.Location = new System.Drawing.Point(264, 44);
            this.textTwoNum.Name = "textTwoNum";
            this.textTwoNum.Size = new System.Drawing.Size(53, 21);
            this.textTwoNum.TabIndex = 8;
            // 
            // labelControl29
            // 
            this.labelControl29.Location = new System.Drawing.Point(180, 47);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(84, 14);
            this.labelControl29.TabIndex = 7;
            this.labelControl29.Text = "二次分拣数量：";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(247, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 14);
            this.label3.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(180, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 14);
            this.label2.TabIndex = 5;
            this.label2.Text = "打印模式：";
            // 
            // ckbMoney
            // 
            this.ckbMoney.Enabled = false;
            this.ckbMoney.Location = new System.Drawing.Point(180, 1);
            this.ckbMoney.Name = "ckbMoney";
            this.ckbMoney.Properties.Caption = "开启财务审核";
            this.ckbMoney.Size = new System.Drawing.Size(108, 19);
            this.ckbMoney.TabIndex = 4;
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(22, 87);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(36, 14);
            this.labelControl16.TabIndex = 2;
            this.labelControl16.Text = "版本：";
            // 
            // checkEdit3
            // 
            this.checkEdit3.Enabled = false;
            this.checkEdit3.Location = new System.Drawing.Point(20, 41);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.Caption = "单据允许打印多次";
            this.checkEdit3.Size = new System.Drawing.Size(140, 19);
            this.checkEdit3.TabIndex = 1;
            // 
            // checkEdit2
            // 
            this.checkEdit2.Enabled = false;
            this.checkEdit2.Location = new System.Drawing.Point(20, 21);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "打印完成即自动标记打印";
            this.checkEdit2.Size = new System.Drawing.Size(157, 19);
            this.checkEdit2.TabIndex = 1;
            // 
            // checkEdit1
            // 
            this.checkEdit1.Enabled = false;
            this.checkEdit1.Location = new System.Drawing.Point(20, 1);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "开启打印工作分配";
            this.checkEdit1.Size = new System.Drawing.Size(140, 19);
            this.checkEdit1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(34, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "参数和模板读取中……";
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl17.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelControl17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelControl17.Location = new System.Drawing.Point(1053, 87);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(48, 14);
            this.labelControl17.TabIndex = 35;
            this.labelControl17.Text = "查询方案";
            this.labelControl17.Click += new System.EventHandler(this.labelControl17_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(880, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 14);
            this.label4.TabIndex = 33;
            this.label4.Text = "排序方式";
            // 
            // lblHandle
            // 
            this.lblHandle.AutoSize = true;
            this.lblHandle.Location = new System.Drawing.Point(880, 62);
            this.lblHandle.Name = "lblHandle";
            this.lblHandle.Size = new System.Drawing.Size(55, 14);
            this.lblHandle.TabIndex = 21;
            this.lblHandle.Text = "是否挂起";
            // 
            // cmbOrder
            // 
            this.cmbOrder.AutoCompleteCustomSource.AddRange(new string[] {
            "快递单号",
            "库位"});
            this.cmbOrder.FormattingEnabled = true;
            this.cmbOrder.Items.AddRange(new object[] {
            "快递单号",
            "库位",
            "产品排序"});
            this.cmbOrder.Location = new System.Drawing.Point(938, 83);
            this.cmbOrder.Name = "cmbOrder";
            this.cmbOrder.Size = new System.Drawing.Size(95, 22);
            this.cmbOrder.TabIndex = 34;
            this.cmbOrder.SelectedIndexChanged += new System.EventHandler(this.cmbOrder_SelectedIndexChanged);
            this.cmbOrder.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // ddlGuaQi
            // 
            this.ddlGuaQi.AutoCompleteCustomSource.AddRange(new string[] {
            "全部",
            "挂起",
            "未挂起"});
            this.ddlGuaQi.FormattingEnabled = true;
            this.ddlGuaQi.Items.AddRange(new object[] {
            "全部",
            "已挂起",
            "未挂起"});
            this.ddlGuaQi.Location = new System.Drawing.Point(938, 56);
            this.ddlGuaQi.Name = "ddlGuaQi";
            this.ddlGuaQi.Size = new System.Drawing.Size(95, 22);
            this.ddlGuaQi.TabIndex = 22;
            this.ddlGuaQi.SelectedIndexChanged += new System.EventHandler(this.ddlGuaQi_SelectedIndexChanged);
            this.ddlGuaQi.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // checkEdit5
            // 
            this.checkEdit5.EditValue = true;
            this.checkEdit5.Location = new System.Drawing.Point(777, 112);
            this.checkEdit5.Name = "checkEdit5";
            this.checkEdit5.Properties.Caption = "显示留言备注";
            this.checkEdit5.Size = new System.Drawing.Size(97, 19);
            this.checkEdit5.TabIndex = 45;
            this.checkEdit5.CheckedChanged += new System.EventHandler(this.checkEdit5_CheckedChanged);
            // 
            // txtCondition1
            // 
            this.txtCondition1.Location = new System.Drawing.Point(244, 111);
            this.txtCondition1.Name = "txtCondition1";
            this.txtCondition1.Size = new System.Drawing.Size(98, 21);
            this.txtCondition1.TabIndex = 39;
            this.txtCondition1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            // 
            // checkEdit4
            // 
            this.checkEdit4.EditValue = true;
            this.checkEdit4.Location = new System.Drawing.Point(777, 61);
            this.checkEdit4.Name = "checkEdit4";
            this.checkEdit4.Properties.Caption = "多店铺查询";
            this.checkEdit4.Size = new System.Drawing.Size(105, 19);
            this.checkEdit4.TabIndex = 20;
            this.checkEdit4.CheckedChanged += new System.EventHandler(this.checkEdit4_CheckedChanged);
            // 
            // checkedComboBoxEdit1
            // 
            this.checkedComboBoxEdit1.Location = new System.Drawing.Point(64, 61);
            this.checkedComboBoxEdit1.Name = "checkedComboBoxEdit1";
            this.checkedComboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkedComboBoxEdit1.Size = new System.Drawing.Size(119, 21);
            this.checkedComboBoxEdit1.TabIndex = 13;
            this.checkedComboBoxEdit1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl15.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelControl15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelControl15.Location = new System.Drawing.Point(1053, 35);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(72, 14);
            this.labelControl15.TabIndex = 11;
            this.labelControl15.Text = "参数设置查看";
            this.labelControl15.Click += new System.EventHandler(this.labelControl15_Click);
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(942, 115);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(23, 14);
            this.lblCount.TabIndex = 63;
            this.lblCount.Text = "0 条";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(900, 114);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(36, 14);
            this.labelControl14.TabIndex = 63;
            this.labelControl14.Text = "结果：";
            // 
            // cboHandle2
            // 
            this.cboHandle2.FormattingEnabled = true;
            this.cboHandle2.Location = new System.Drawing.Point(552, 111);
            this.cboHandle2.Name = "cboHandle2";
            this.cboHandle2.Size = new System.Drawing.Size(91, 22);
            this.cboHandle2.TabIndex = 43;
            this.cboHandle2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboHandle2.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboCondition2
            // 
            this.cboCondition2.FormattingEnabled = true;
            this.cboCondition2.Location = new System.Drawing.Point(450, 111);
            this.cboCondition2.Name = "cboCondition2";
            this.cboCondition2.Size = new System.Drawing.Size(92, 22);
            this.cboCondition2.TabIndex = 42;
            this.cboCondition2.TextChanged += new System.EventHandler(this.cboCondition2_TextChanged);
            this.cboCondition2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboCondition2.Leave += new System.EventHandler(this.cboCondition2_Leave);
            // 
            // cboOrderType
            // 
            this.cboOrderType.FormattingEnabled = true;
            this.cboOrderType.Location = new System.Drawing.Point(649, 85);
            this.cboOrderType.Name = "cboOrderType";
            this.cboOrderType.Size = new System.Drawing.Size(123, 22);
            this.cboOrderType.TabIndex = 31;
            this.cboOrderType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboOrderType.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboWareHouse
            // 
            this.cboWareHouse.FormattingEnabled = true;
            this.cboWareHouse.Location = new System.Drawing.Point(648, 59);
            this.cboWareHouse.Name = "cboWareHouse";
            this.cboWareHouse.Size = new System.Drawing.Size(123, 22);
            this.cboWareHouse.TabIndex = 19;
            this.cboWareHouse.SelectedIndexChanged += new System.EventHandler(this.cboWareHouse_SelectedIndexChanged);
            this.cboWareHouse.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboWareHouse.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboSendStatues
            // 
            this.cboSendStatues.FormattingEnabled = true;
            this.cboSendStatues.Location = new System.Drawing.Point(451, 85);
            this.cboSendStatues.Name = "cboSendStatues";
            this.cboSendStatues.Size = new System.Drawing.Size(139, 22);
            this.cboSendStatues.TabIndex = 29;
            this.cboSendStatues.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboSendStatues.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboKuaiDi
            // 
            this.cboKuaiDi.FormattingEnabled = true;
            this.cboKuaiDi.Location = new System.Drawing.Point(450, 60);
            this.cboKuaiDi.Name = "cboKuaiDi";
            this.cboKuaiDi.Size = new System.Drawing.Size(139, 22);
            this.cboKuaiDi.TabIndex = 17;
            this.cboKuaiDi.SelectedIndexChanged += new System.EventHandler(this.cboKuaiDi_SelectedIndexChanged);
            this.cboKuaiDi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboKuaiDi.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboUnion
            // 
            this.cboUnion.FormattingEnabled = true;
            this.cboUnion.Location = new System.Drawing.Point(348, 110);
            this.cboUnion.Name = "cboUnion";
            this.cboUnion.Size = new System.Drawing.Size(59, 22);
            this.cboUnion.TabIndex = 40;
            this.cboUnion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboUnion.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboHandle1
            // 
            this.cboHandle1.FormattingEnabled = true;
            this.cboHandle1.Location = new System.Drawing.Point(165, 111);
            this.cboHandle1.Name = "cboHandle1";
            this.cboHandle1.Size = new System.Drawing.Size(73, 22);
            this.cboHandle1.TabIndex = 38;
            this.cboHandle1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboHandle1.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboCondition1
            // 
            this.cboCondition1.FormattingEnabled = true;
            this.cboCondition1.Location = new System.Drawing.Point(64, 111);
            this.cboCondition1.Name = "cboCondition1";
            this.cboCondition1.Size = new System.Drawing.Size(95, 22);
            this.cboCondition1.TabIndex = 37;
            this.cboCondition1.TextChanged += new System.EventHandler(this.cboCondition1_TextChanged);
            this.cboCondition1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboCondition1.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboPayStatues
            // 
            this.cboPayStatues.FormattingEnabled = true;
            this.cboPayStatues.Location = new System.Drawing.Point(249, 84);
            this.cboPayStatues.Name = "cboPayStatues";
            this.cboPayStatues.Size = new System.Drawing.Size(139, 22);
            this.cboPayStatues.TabIndex = 27;
            this.cboPayStatues.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboPayStatues.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboOrderFrom
            // 
            this.cboOrderFrom.FormattingEnabled = true;
            this.cboOrderFrom.Location = new System.Drawing.Point(249, 59);
            this.cboOrderFrom.Name = "cboOrderFrom";
            this.cboOrderFrom.Size = new System.Drawing.Size(139, 22);
            this.cboOrderFrom.TabIndex = 15;
            this.cboOrderFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboOrderFrom.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy'/'MM'/'dd HH':'mm':'ss";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(451, 34);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(139, 22);
            this.dtpEnd.TabIndex = 5;
            this.dtpEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            // 
            // dtpBegin
            // 
            this.dtpBegin.CustomFormat = "yyyy'/'MM'/'dd HH':'mm':'ss";
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBegin.Location = new System.Drawing.Point(249, 34);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(139, 22);
            this.dtpBegin.TabIndex = 3;
            this.dtpBegin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            // 
            // cboStatues
            // 
            this.cboStatues.Enabled = false;
            this.cboStatues.FormattingEnabled = true;
            this.cboStatues.Location = new System.Drawing.Point(64, 85);
            this.cboStatues.Name = "cboStatues";
            this.cboStatues.Size = new System.Drawing.Size(121, 22);
            this.cboStatues.TabIndex = 25;
            this.cboStatues.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboStatues.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // cboShop
            // 
            this.cboShop.FormattingEnabled = true;
            this.cboShop.Location = new System.Drawing.Point(63, 60);
            this.cboShop.Name = "cboShop";
            this.cboShop.Size = new System.Drawing.Size(121, 22);
            this.cboShop.TabIndex = 52;
            this.cboShop.Visible = false;
            // 
            // cboDateType
            // 
            this.cboDateType.FormattingEnabled = true;
            this.cboDateType.Location = new System.Drawing.Point(64, 34);
            this.cboDateType.Name = "cboDateType";
            this.cboDateType.Size = new System.Drawing.Size(121, 22);
            this.cboDateType.TabIndex = 1;
            this.cboDateType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            this.cboDateType.Leave += new System.EventHandler(this.combobox_Leave);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(1053, 111);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 20);
            this.btnOk.TabIndex = 46;
            this.btnOk.Text = "查询";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkPayAfter
            // 
            this.chkPayAfter.Location = new System.Drawing.Point(776, 87);
            this.chkPayAfter.Name = "chkPayAfter";
            this.chkPayAfter.Properties.Caption = "是否货到付款";
            this.chkPayAfter.Size = new System.Drawing.Size(95, 19);
            this.chkPayAfter.TabIndex = 32;
            // 
            // chkGuaQi
            // 
            this.chkGuaQi.Location = new System.Drawing.Point(1035, -2);
            this.chkGuaQi.Name = "chkGuaQi";
            this.chkGuaQi.Properties.Caption = "是否挂起";
            this.chkGuaQi.Size = new System.Drawing.Size(75, 19);
            this.chkGuaQi.TabIndex = 65;
            this.chkGuaQi.Visible = false;
            // 
            // chkPrint
            // 
            this.chkPrint.Location = new System.Drawing.Point(777, 32);
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.Properties.Caption = "已打印";
            this.chkPrint.Size = new System.Drawing.Size(71, 19);
            this.chkPrint.TabIndex = 8;
            // 
            // txtCondition2
            // 
            this.txtCondition2.Location = new System.Drawing.Point(649, 112);
            this.txtCondition2.Name = "txtCondition2";
            this.txtCondition2.Size = new System.Drawing.Size(122, 21);
            this.txtCondition2.TabIndex = 44;
            this.txtCondition2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(413, 114);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(31, 14);
            this.labelControl13.TabIndex = 41;
            this.labelControl13.Text = "条件2";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(27, 114);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(31, 14);
            this.labelControl12.TabIndex = 36;
            this.labelControl12.Text = "条件1";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(396, 62);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(48, 14);
            this.labelControl11.TabIndex = 16;
            this.labelControl11.Text = "快递公司";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(196, 61);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(48, 14);
            this.labelControl10.TabIndex = 14;
            this.labelControl10.Text = "订单渠道";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(10, 61);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(48, 14);
            this.labelControl9.TabIndex = 12;
            this.labelControl9.Text = "店铺名称";
            // 
            // txtDisNum
            // 
            this.txtDisNum.Location = new System.Drawing.Point(649, 34);
            this.txtDisNum.Name = "txtDisNum";
            this.txtDisNum.Size = new System.Drawing.Size(122, 21);
            this.txtDisNum.TabIndex = 7;
            this.txtDisNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDisNum_KeyDown);
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(595, 37);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(48, 14);
            this.labelControl8.TabIndex = 6;
            this.labelControl8.Text = "显示条数";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(397, 38);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(48, 14);
            this.labelControl7.TabIndex = 4;
            this.labelControl7.Text = "结束时间";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(196, 37);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 2;
            this.labelControl6.Text = "开始时间";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(595, 87);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 14);
            this.labelControl5.TabIndex = 30;
            this.labelControl5.Text = "订单类型";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(396, 88);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 28;
            this.labelControl4.Text = "发货状态";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(196, 87);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 14);
            this.labelControl3.TabIndex = 26;
            this.labelControl3.Text = "付款状态";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 87);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 24;
            this.labelControl2.Text = "处理状态";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(595, 61);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(44, 14);
            this.labelControl1.TabIndex = 18;
            this.labelControl1.Text = "     仓库";
            // 
            // lblDateType
            // 
            this.lblDateType.Location = new System.Drawing.Point(10, 37);
            this.lblDateType.Name = "lblDateType";
            this.lblDateType.Size = new System.Drawing.Size(48, 14);
            this.lblDateType.TabIndex = 0;
            this.lblDateType.Text = "日期类型";
            // 
            // boxhotdy
            // 
            this.boxhotdy.AutoCompleteCustomSource.AddRange(new string[] {
            "全部",
            "未热敏打印",
            "热敏打印中",
            "热敏打印完成",
            "热敏打印失败"});
            this.boxhotdy.FormattingEnabled = true;
            this.boxhotdy.Items.AddRange(new object[] {
            "全部",
            "未热敏打印",
            "热敏打印中",
            "热敏打印完成",
            "热敏打印失败"});
            this.boxhotdy.Location = new System.Drawing.Point(938, 30);
            this.boxhotdy.Name = "boxhotdy";
            this.boxhotdy.Size = new System.Drawing.Size(95, 22);
            this.boxhotdy.TabIndex = 10;
            this.boxhotdy.Text = "全部";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(856, 34);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 14);
            this.label5.TabIndex = 9;
            this.label5.Text = "热敏打印状态";
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // checkEdit6
            // 
            this.checkEdit6.Enabled = false;
            this.checkEdit6.Location = new System.Drawing.Point(20, 62);
            this.checkEdit6.Name = "checkEdit6";
            this.checkEdit6.Properties.Caption = "同产品合并显示";
            this.checkEdit6.Size = new System.Drawing.Size(140, 19);
            this.checkEdit6.TabIndex = 11;
            // 
            // VelteLioPrintQueryUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "VelteLioPrintQueryUserControl";
            this.Size = new System.Drawing.Size(1136, 275);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit2.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textTwoNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckbMoney.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCondition1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPayAfter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGuaQi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCondition2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDisNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.CheckEdit chkPayAfter;
        private DevExpress.XtraEditors.CheckEdit chkPrint;
        private DevExpress.XtraEditors.TextEdit txtCondition2;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit txtCondition1;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.TextEdit txtDisNum;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lblDateType;
        /// <summary>
        /// Bound to table 1. Its text, not its value, goes to CalculateQueryParm.
        /// </summary>
        private System.Windows.Forms.ComboBox cboDateType;
        /// <summary>
        /// Single-shop picker, hidden while multi-shop mode (checkEdit4) is on.
        /// </summary>
        private System.Windows.Forms.ComboBox cboShop;
        private System.Windows.Forms.ComboBox cboStatues;
        /// <summary>
        /// The custom format shows seconds. btnOk_Click splits the value into separate date, hour,
        /// minute and second strings.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpBegin;
        private System.Windows.Forms.ComboBox cboPayStatues;
        private System.Windows.Forms.ComboBox cboOrderFrom;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        /// <summary>
        /// Joins the two condition rows, and its text is what is sent.
        /// </summary>
        private System.Windows.Forms.ComboBox cboUnion;
        private System.Windows.Forms.ComboBox cboHandle1;
        private System.Windows.Forms.ComboBox cboCondition1;
        private System.Windows.Forms.ComboBox cboWareHouse;
        private System.Windows.Forms.ComboBox cboSendStatues;
        private System.Windows.Forms.ComboBox cboKuaiDi;
        private System.Windows.Forms.ComboBox cboHandle2;
        private System.Windows.Forms.ComboBox cboOrderType;
        private System.Windows.Forms.ComboBox cboCondition2;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        /// <summary>
        /// Shows the result count through SelectCount and starts as "0 条".
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblCount;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        /// <summary>
        /// Settings overlay, opened by labelControl15 and closed by labelConClose.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.CheckEdit checkEdit3;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        /// <summary>
        /// Multi-shop picker filled from table 7, with every shop ticked at the start.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEdit1;
        private DevExpress.XtraEditors.CheckEdit checkEdit4;
        /// <summary>
        /// Hidden in the designer. btnOk_Click takes the hang filter from ddlGuaQi instead.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkGuaQi;
        private DevExpress.XtraEditors.CheckEdit ckbMoney;
        private DevExpress.XtraEditors.CheckEdit checkEdit5;
        /// <summary>
        /// btnOk_Click maps only its three list entries 全部, 已挂起 and 未挂起 to filter values.
        /// </summary>
        private System.Windows.Forms.ComboBox ddlGuaQi;
        private System.Windows.Forms.Label lblHandle;
        /// <summary>
        /// Scheme panel, toggled by the 查询方案 link and its own 关闭 link.
        /// </summary>
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        /// <summary>
        /// Scheme list. btnOk_Click sends its EditValue without spaces as the scheme filter, and
        /// LoadProgramList keeps the loaded table in Tag.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Search box placed over checkedComboBoxEdit2 at the same position.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textEdit1;
        /// <summary>
        /// 500 ms delay for textEdit1 filtering. It stays disabled until a key is released.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Sort choice that btnOk_Click maps to codes 0, 1 and 2, also saved to LocalConfig.xml
        /// when it changes.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbOrder;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Thermal print status filter. Its trimmed text is the last argument to
        /// CalculateQueryParm.
        /// </summary>
        private System.Windows.Forms.ComboBox boxhotdy;
        /// <summary>
        /// Pending-task overlay, toggled by labelControl30 and labelControl31.
        /// </summary>
        private System.Windows.Forms.Panel panel4;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        /// <summary>
        /// Read-only multi-line box for the pending wave list from table 4.
        /// </summary>
        private System.Windows.Forms.TextBox txtBoci;
        /// <summary>
        /// Holds the total count prefixed with "|", written through SelectTotalCount.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lbltotal;
        /// <summary>
        /// Re-sort quantity, kept in step with the per-user XML file and with parameter 110505004.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textTwoNum;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.LabelControl labelConSave;
        private DevExpress.XtraEditors.LabelControl labelConClose;
        /// <summary>
        /// Disabled checkbox that shows parameter 140816001 and is read through
        /// GetMergeSameproducts.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit6;

        #endregion
    }
        #endregion
}
