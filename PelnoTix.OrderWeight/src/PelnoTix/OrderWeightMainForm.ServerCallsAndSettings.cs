/*
 * Runs the weighing form's supporting operations: choosing the packager by drop-down or by typed
 * name, fetching order data and saving weights through the T0404 server logic, and persisting
 * sound, unit and sync settings. Order lookups and saves go through WFPUSER_T0404ServerBLL, which
 * reports failures through its Err property rather than by exception. Each result is written to a
 * text log. Settings are stored one value per file under ..\UserData, resolved from the current
 * working directory. TxtOp writes these files and, when reading them back, sets the matching
 * controls. Typed packager names are checked against the PackagersDs rows in both the Enter-key
 * and focus-leave handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PelnoTix.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.IO;
using TALVENO.Server.BLL;
using WFPPublic;
using wfp.Server;

namespace PelnoTix
{
    public partial class OrderWeightMainForm : Form
    {

        #region 第五个版本的代码

        /// <summary>
        /// Switches the packager input between the drop-down and free text. Manual mode shows the
        /// text box and calls bindComboBox only when the drop-down has no selected value.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            #region ==打包员选择列表==
            // Clears the previous lookup result so an old success or error message does not remain
            // after the mode changes.
            this.labPackagersMsg.Text = "";

            if (this.chbIsManual.Checked == true)           // 判断打包员是否选中手动选择打包员 
            {

                this.cobPackagers.Visible = false;
                this.txtPackagers.Visible = true;

                // A null SelectedValue is mapped to an empty string so that ToString is never
                // called on null.
                string cobPackText = cobPackagers.SelectedValue == null ? "" : cobPackagers.SelectedValue.ToString();

                if (string.IsNullOrEmpty(cobPackText))
                {
                    this.bindComboBox();
                }
            }
            else
            {
                this.cobPackagers.Visible = true;   
                // Clears the typed name when leaving manual mode so a stale entry is not shown
                // when manual mode is turned on again.
                this.txtPackagers.Text = "";
                this.txtPackagers.Visible = false;
            }
            #endregion
        }
        #endregion


        # region ====根据上单号单号和选中词条获取称重信息====
        /// <summary>
        /// 根据上单号单号和选中词条获取称重信息
        /// </summary>
        /// <param name="OrderNo">当前单号</param>
        /// <param name="UpOrderNo">上单号</param>
        /// <param name="isSelectSame">词条选中信息</param>
        /// <param name="strErr">错误信息</param>
        /// <returns></returns>
        private DataSet GetOrder(string OrderNo, string UpOrderNo, int isSelectSame, ref string strErr)
        {
            // Gets the order's weighing data for the current and previous order numbers;
            // isSelectSame is passed through unchanged.
            DataSet orderInforDs = WFPUSER_T0404ServerBLL.GetOrderInforMation(OrderNo, UpOrderNo, isSelectSame);   //获取称重信息
            // The service reports failure through Err instead of throwing, so the caller must
            // check strErr as well as the returned DataSet.
            strErr = WFPUSER_T0404ServerBLL.Err;  // 返回错误信息

            #region ====记录称重正确订单日志====
            StringBuilder ssb = new StringBuilder();
            // Every lookup is logged with its error text appended, which is empty when the lookup
            // succeeds. The order number and timestamp are appended with no separator between
            // them.
            ssb.Append("扫描单单号:").Append(OrderNo).Append(DateTime.Now).Append("错误信息:" + strErr);
            OrderWeihtDataLogs.WriteLogs("称重正确", "", "", ssb.ToString(), "称重订单扫描.txt");
            #endregion
            return orderInforDs;

        }

        #endregion


        #region  ====更新订单称重信息====

        /// <summary>
        /// 方法功能：更新订单称重信息
        /// </summary>
        /// <param name="OrderNo">订单号</param>
        /// <param name="weight">订单重量</param>
        /// <param name="WeightMembers">称重人</param>
        /// <param name="MembersPackage">打包员</param>
        /// <param name="strBarcode"></param>
        /// <param name="strProductID"></param>
        /// <param name="strProductName"></param>
        /// <param name="strPurchasePrice"></param>
        /// <param name="strSalesPrice"></param>
        /// <param name="isAddPackagings"></param>
        /// <param name="strerr">错误信息</param>
        /// <returns></returns>
        private DataSet SetOrderWeight(string OrderNo, string weight, string WeightMembers, string MembersPackage, string strBarcode, string strProductID, string strProductName, string strPurchasePrice, string strSalesPrice, string isAddPackagings, ref string strerr)
        {
            // strErr holds each attempt's error, and strerr passes the final one back to the
            // caller.
            string strErr;
            int i = 0;
            DataSet orderInforDs = new DataSet();

            #region ====更新订单====
            // Records the workstation's IP list and MAC address, separated by a space, as the
            // wfpip field sent with the update.
            string ipstrMac = WFPWS_DataSource.GetAddressList() + " " + WFPWS_DataSource.getMacAddress(); //获取计算机的Ip和MAC地址

            Dictionary<string, string> d_Order = new Dictionary<string, string>();
            d_Order.Clear();
            d_Order.Add("OrderNo", OrderNo);
            d_Order.Add("OrderWeight", weight);
            d_Order.Add("秤重员", WeightMembers);
            d_Order.Add("打包员", MembersPackage);
            // The boxing person comes directly from the txtZhXY text box, unlike the other people,
            // who are passed in as parameters.
            d_Order.Add("装箱员", txtZhXY.Text.Trim());

            // The five packaging-material fields are passed through as strings without checking.
            // isAddPackagings tells the service whether more than one material is being added.
            d_Order.Add("包材条形码", strBarcode);
            d_Order.Add("包材明细编号", strProductID);
            d_Order.Add("包材名称", strProductName);
            d_Order.Add("包材进货价", strPurchasePrice);
            d_Order.Add("包材销售价", strSalesPrice);
            d_Order.Add("添加多个包材", isAddPackagings.ToString());
            d_Order.Add("wfpip", ipstrMac);
            orderInforDs = WFPUSER_T0404ServerBLL.UpdateOrderWeightInfo(d_Order, "WT_USR_T1008_22");
            strErr = WFPUSER_T0404ServerBLL.Err;
            // Set straight away so that a first attempt that succeeds returns an empty error to
            // the caller.
            strerr = strErr;
            if (!string.IsNullOrEmpty(strErr))
            {
                // A failed first save is retried at most twice more, so the update runs three
                // times at most; the loop stops as soon as the service reports no error. The
                // strerr returned to the caller holds the last attempt's error, which is empty if
                // a retry succeeded. The log below is written whenever the first attempt failed and records
                // the last error seen, which is empty if a retry succeeded.
                while (i < 2 && !string.IsNullOrEmpty(strErr))
                {
                    orderInforDs = WFPUSER_T0404ServerBLL.UpdateOrderWeightInfo(d_Order, "WT_USR_T1008_22");
                    strErr = WFPUSER_T0404ServerBLL.Err;
                    i++;
                }
                strerr = strErr;

                #region ====记录错误信息日志====
                StringBuilder ssb = new StringBuilder();
                ssb.Append("扫描单单号:").Append(OrderNo).Append(DateTime.Now).Append("错误信息:" + strErr);
                OrderWeihtDataLogs.WriteLogs("更新失败", "", "", ssb.ToString(), "称重更新订单的错误信息.txt");
                #endregion
            }
            #endregion
            // Returns the DataSet from the last attempt, which may be a failed one if all three
            // attempts reported errors.
            return orderInforDs;

        }
        #endregion

        #region ====称重订单单号释放====
        private void FormWeight_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the scale reader before the form closes, so nothing should read the scale
            // after this point.
            ReadWeight.Dispose();
           
        }
        #endregion

        private void FormWeight_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Every step below is guarded by an empty catch. A missing MdiParent, a control that
            // is not a StatusStrip, or a failure while aborting the thread is ignored, and the
            // form still closes.
            try
            {
                //删除状态栏连接
                Control[] con = this.MdiParent.Controls.Find("MDIForm_status", true);
                if (con.Length > 0)
                {
                    // Searches the parent's status strip, including nested items, for the weighing
                    // button and removes the first match, so the status bar no longer links to
                    // this closed form.
                    ToolStripItem[] Tb = ((StatusStrip)con[0]).Items.Find("btn_WFP_Weight", true);
                    if (Tb.Length > 0)
                    {
                        ((StatusStrip)con[0]).Items.Remove((ToolStripButton)Tb[0]);
                    }
                }
                //Thread线程
                this.mythread.Abort();
            }
            catch
            { }
        }

      

        #region ====基本信息=====
        private void BeepSound_Click(object sender, EventArgs e)
        {
            // int.Parse throws on non-numeric or empty text in the frequency or duration boxes. No
            // exception is caught here, so both boxes must hold integers.
            WFPPublic.Audio.Beep(int.Parse(txtRateSound.Text), int.Parse(txtSountTime.Text));  // 播放报警声
            LabMsg.Text = String.Format("时长:{0}微秒,频率:{1}赫兹", txtSountTime.Text, txtRateSound.Text);   //状态提示文字
        }
       

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            #region 设置默认提醒声

            // Keeps the two sound checkboxes mutually exclusive. The klang sound stores "0" and
            // the system sound stores "1"; TxtOp reads these values back for SoundType.txt.
            if (this.chbKlangSound.Checked == true)
            {
                this.chbSystemSound.Checked = false;
                flags = "0";
            }
            else
            {
                if (this.chbKlangSound.Checked == false)
                {
                    this.chbSystemSound.Checked = true;
                    flags = "1";
                }
            }
            #endregion
            
           
            // Creates the UserData folder first because FileMode.Create cannot create a missing
            // directory.
            WFPPublic.IOctrl.CreateFilePath("..\\UserData");
            TxtOp("..\\UserData\\SoundType.txt", "write", flags.ToString());  // 写入配置文件
        }

        //设置默认提醒声
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            #region  ==设置默认提醒声==

            // Mirror of the handler above: checking the system sound clears the klang sound and
            // stores "1", and unchecking it stores "0".
            if (this.chbSystemSound.Checked == true)
            {
                this.chbKlangSound.Checked = false;
                flags = "1";
            }
            else
            {
                if (this.chbSystemSound.Checked == false)
                {
                    this.chbKlangSound.Checked = true;
                    flags = "0";
                }
            }
            #endregion
            WFPPublic.IOctrl.CreateFilePath("..\\UserData");
            TxtOp("..\\UserData\\SoundType.txt", "write", flags.ToString());
        }
        #endregion

        #region  ====订单包裹合并====

        /// <summary>
        /// 方法功能：订单包裹合并
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hebing_Click(object sender, EventArgs e)
        {
            // This button only turns merging on. When merging is already enabled nothing happens,
            // so the explanation is shown only when merging is first enabled.
            if (this.chbHebing.Checked == true)
            {
                // 已经启用合并订单
            }
            else
            {
                this.chbHebing.Checked = true;     // 如果复选框未选中则设置启用合并订单
                MessageBox.Show("如果您的订单分包包装，请使用本功能可以把多次分开称重的结果合并。");  // 提示信息
            }

        }
        #endregion

        #region  ====刷新订单====
        private void Ref_btn_Click(object sender, EventArgs e)
        {
            try
            {
                string strmsg;
                // Both bounds are formatted as 24-hour date-time strings, for example 2:05 PM
                // becomes 14:05:00.
                string startTime = dateTimeStart.Value.ToString("yyyy-MM-dd HH:mm:ss");
                string endTime = dateTimeEnd.Value.ToString("yyyy-MM-dd HH:mm:ss");

                TALVENO.Server.BLL.WFPUSER_T0404ServerBLL iT0404 = new TALVENO.Server.BLL.WFPUSER_T0404ServerBLL();

                // Uses an instance of the server class here, and the error is read from that same
                // instance.
                DataSet inspectionDataSet = iT0404.SelectInspectionOrder(startTime, endTime);   //获取验货订单数据
                strmsg = iT0404.Err;

                if (string.IsNullOrEmpty(strmsg))
                {
                    // The grid shows the second table, so a result with fewer than two tables
                    // leaves the grid unchanged without any message.
                    if (inspectionDataSet != null && inspectionDataSet.Tables.Count > 1)
                    {
                        this.dataGridView1.DataSource = inspectionDataSet.Tables[1];
                        //设置Datafotmate属性
                        this.dataGridView1.Columns["验货时间"].DefaultCellStyle.Format = "G";
                    }
                }
                else
                {
                    MessageBox.Show(strmsg, "提示");
                }
            }
            catch
            {
                // Any exception, including a missing column or a service failure, is reported with
                // this one fixed message.
                MessageBox.Show("系统需要升级!");
            }

        }
        #endregion

        #region  ====选择波特率====
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the 1200 and 9600 items reopen the port. Any other selection does nothing. Port
            // number, stop bits and data size stay as they were, and only the baud rate changes.
            if (this.cobSetingWeight.SelectedItem.ToString() == "1200")
            {
                try
                {
                    //更改过秤的波特率后打开 
                    this.ComOpen = ReadWeight.InitCom(iPort, 1200, bStopBits, bSize, true);
                    MessageBox.Show("重新初始化成功！", "提示");
                }
                catch
                {
                    MessageBox.Show("串口设备没有打开!", "提示");

                }
            }
            else
            {
                if (this.cobSetingWeight.SelectedItem.ToString() == "9600")
                {
                    try
                    {
                        //更改过秤的波特率后打开 
                        this.ComOpen = ReadWeight.InitCom(iPort, 9600, bStopBits, bSize, true);
                        MessageBox.Show("重新初始化成功！", "提示");


                    }
                    catch
                    {
                        MessageBox.Show("串口设备没有打开!", "提示");

                    }
                }
            }
        }
        #endregion

        #region  ====选择错误声音====

        /// <summary>
        /// 方法功能：选择错误声音事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the selected index both as the system sound to play and as the value saved to
            // ErrorSound.txt. TxtOp later restores it as the combo box's SelectedIndex.
            ErrorVoiceflag = this.ckbErrorVoice.SelectedIndex;
            WFPPublic.Audio.PlaySysSound(ErrorVoiceflag);  // 播放声音
            WFPPublic.IOctrl.CreateFilePath("..\\UserData");
            TxtOp("..\\UserData\\ErrorSound.txt", "write", ErrorVoiceflag.ToString());
        }

        #endregion

        #region  ====文件读出与写入====

        /// <summary>
        /// 写入配置文本或读出配置文本
        /// </summary>
        private void TxtOp(string path, string type, string data)  //添加路径参数
        {
            //写文件

            if (type == "write")
            {
                // FileMode.Create replaces any existing file, so each settings file holds only the
                // latest value plus the newline added by WriteLine.
                using (FileStream fileStream = new FileStream(path, FileMode.Create))
                {
                    StreamWriter m_streamWriter = new StreamWriter(fileStream, System.Text.Encoding.GetEncoding("utf-8"));
                    m_streamWriter.WriteLine(data);
                    m_streamWriter.Close();
                    fileStream.Close();
                }
            }
            else   //读文件
            {
                if (File.Exists(path) == true)
                {
                    string readSting = "";
                    // Convert.ToBoolean(FileMode.Open) is true because the enum value is nonzero,
                    // so the reader detects the encoding from a byte order mark.
                    using (StreamReader m_streamReader = new StreamReader(path, Convert.ToBoolean(FileMode.Open)))
                    {
                        readSting = m_streamReader.ReadToEnd();
                        // Every file read is parsed into ErrorVoiceflag first, whichever setting
                        // it holds. Several branches below read that shared field. Trailing
                        // whitespace is allowed, so "1\r\n" parses as 1. Text that fails to parse
                        // leaves the field at 0.
                        Int32.TryParse(readSting, out ErrorVoiceflag);
                    }
                    // Paths are compared as exact strings, so callers must pass the same relative
                    // literal that was used when writing.
                    if (path.Equals("..\\UserData\\ErrorSound.txt"))
                    {
                        ckbErrorVoice.SelectedIndex = ErrorVoiceflag;
                    }
                    else if (path.Equals("..\\UserData\\RightSound.txt"))
                    {
                        // The right-sound file is parsed again into its own field, so
                        // iRightVoiceFlag and ErrorVoiceflag both end up holding this value.
                        Int32.TryParse(readSting, out iRightVoiceFlag);
                        ckdRightVoice.SelectedIndex = iRightVoiceFlag;
                    }
                    else if (path.Equals("..\\UserData\\IgnoreWeight.txt"))
                    {
                        int isIgnoreWeight;
                        Int32.TryParse(readSting, out isIgnoreWeight);
                        // Only the value 1 checks the box. Any other number, or unparsable text
                        // read as 0, unchecks it.
                        if (isIgnoreWeight == 1)
                        {
                            ckbIgnore.Checked = true;
                        }
                        else
                        {
                            ckbIgnore.Checked = false;
                        }
                    }
                    else if (path.Equals("..\\UserData\\ErrData.txt"))
                    {
                        // For this file and the ones below, only 1 and 0 change the controls. Any
                        // other number leaves them as they were.
                        if (ErrorVoiceflag == 1)
                        {
                            chbOutIsDelErrmsg.Checked = true;
                        }
                        else if (ErrorVoiceflag == 0)
                        {
                            chbOutIsDelErrmsg.Checked = false;
                        }
                    }
                    else if (path.Equals("..\\UserData\\Synchronization.txt"))  // 如果是重量同步选项
                    {
                        if (ErrorVoiceflag == 1)   // 如果标志为1
                        {
                            chbIsSyncWeight.Checked = true;
                        }
                        else if (ErrorVoiceflag == 0)
                        {
                            chbIsSyncWeight.Checked = false;
                        }
                    }
                    else if (path.Equals("..\\UserData\\weightCompany.txt"))
                    {
                        // 1 selects kilograms and 0 selects grams, and the two boxes are always
                        // set as a pair.
                        if (ErrorVoiceflag == 1)
                        {
                            ckbKg.Checked = true;
                            ckbG.Checked = false;
                        }
                        else if (ErrorVoiceflag == 0)
                        {
                            ckbKg.Checked = false;
                            ckbG.Checked = true;
                        }
                    }
                    else if (path.Equals("..\\UserData\\SoundType.txt"))
                    {
                        if (ErrorVoiceflag == 1)
                        {
                            chbSystemSound.Checked = true;
                            chbKlangSound.Checked = false;
                        }
                        else if (ErrorVoiceflag == 0)
                        {
                            chbSystemSound.Checked = false;
                            chbKlangSound.Checked = true;
                        }
                    }
                }
            }

        }

        #endregion
       
        #region  ====订单文本框输入事件====
        /// <summary>
        /// 方法功能：订单文本框输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                //禁止输入单引号
                if (this.txtPackagers.Text.Contains("'"))
                {
                    MessageBox.Show("输入格式不正确,不应有单引号", "提示");
                    this.txtPackagers.Text = "";
                    return;
                }
                // IsWeight blocks re-entry while a key is being handled. The finally block resets
                // it on every exit path, including the early returns.
                if (IsWeight) return;
                IsWeight = true;
                if (e.KeyCode == Keys.Enter)
                {
                    this.labPackagersMsg.Text = "";


                    string accCh;

                    #region ==根据手动输入打包员信息==
                    string userName = "";
                    accCh = this.txtPackagers.Text.Trim();
                    // An empty entry is rejected only when manual selection is on.
                    if (string.IsNullOrEmpty(accCh) && this.chbIsManual.Checked == true)
                    {
                        this.labPackagersMsg.Text = "错误:输入打包员不能为空";
                        return;
                    }

                    DataRow[] drow = null;
                    DataRow[] drow1 = null;
                    // The text is matched against both the display name (用户姓名) and the login name
                    // (用户名). A display-name match is checked first and wins if both match.
                    drow = this.PackagersDs.Select("用户姓名='" + accCh + "'");
                    drow1 = this.PackagersDs.Select("用户名='" + accCh + "'");
                    if (drow != null && drow.Length > 0)
                    {
                        userName = drow[0]["用户姓名"].ToString();
                        if (!string.IsNullOrEmpty(userName))
                        {
                            this.labPackagersMsg.Text = "获取用户 " + userName + " 成功";
                            // Replaces the typed display name with the login name, so the box
                            // always ends up holding a login name. For example, typing a person's
                            // full name leaves their account name in the box.
                            this.txtPackagers.Text = drow[0]["用户名"].ToString();
                        }
                        else
                        {
                            userName = drow[0]["用户名"].ToString();
                            this.txtPackagers.Text = drow[0]["用户名"].ToString();
                            this.labPackagersMsg.Text = "获取用户 " + userName + " 成功";
                        }

                        // After a successful lookup, focus moves to the order box so the next scan
                        // goes there.
                        this.txtOrderNo.Focus();
                    }
                    else
                    {
                        if (drow1 != null && drow1.Length > 0)
                        {
                            // A login-name match leaves the text box unchanged, because it already
                            // holds the login name.
                            userName = drow1[0]["用户名"].ToString();
                            if (!string.IsNullOrEmpty(userName))
                            {
                                this.labPackagersMsg.Text = "获取用户 " + userName + " 成功";
                            }
                            else
                            {
                                userName = drow[0]["用户名"].ToString();
                                this.labPackagersMsg.Text = "获取用户 " + userName + " 成功";
                            }

                            this.txtOrderNo.Focus();
                        }
                        else
                        {
                            this.labPackagersMsg.Text = "错误:无此用户信息";
                        }
                    }
                    #endregion
                }
            }
            finally
            {
                IsWeight = false;
            }
        }

        #endregion

        #region  ====打包员失去焦点预处理事件====

        //文本打包员 失去焦点 预处理的点
        private void txtPackagers_Leave(object sender, EventArgs e)
        {
            // Runs the same lookup as the Enter key when focus leaves the box, but only in manual
            // mode and without the IsWeight guard.
            if (this.chbIsManual.Checked == true)
            {
                //禁止输入单引号
                if (this.txtPackagers.Text.Contains("'"))
                {
                    MessageBox.Show("输入格式不正确,不应有单引号", "提示");
                    this.txtPackagers.Text = "";
                    return;
                }

                this.labPackagersMsg.Text = "";

                string userName = "";
                string accCh = this.txtPackagers.Text.Trim();
                if (string.IsNullOrEmpty(accCh))
                {
                    this.labPackagersMsg.Text = "错误:输入打包员不能为空";
                    return;
                }

                DataRow[] drow = null;
                DataRow[] drow1 = null;
                // As in the Enter-key handler, a display-name match takes priority and its login
                // name is written back into the box.
                drow = this.PackagersDs.Select("用户姓名='" + accCh + "'");
                drow1 = this.PackagersDs.Select("用户名='" + accCh + "'");
                if (drow != null && drow.Length > 0)
                {
                    userName = drow[0]["用户姓名"].ToString();
                    if (!string.IsNullOrEmpty(userName))
                    {
                        this.labPackagersMsg.Text = "获取用户 " + userName + " 成功";
                        this.txtPackagers.Text = drow[0]["用户名"].ToString();
                    }
                    else
                    {
                        userName = drow[0]["用户名"].ToString();
                        this.txtPackagers.Text = drow[0]["用户名"].ToString();
                        this.labPackagersMsg.Text = "获取用户 " + userName + " 成功";
                    }

                    this.txtOrderNo.Focus();
                }
                else
                {
                    if (drow1 != null && drow1.Length > 0)
                    {
                        userName = drow1[0]["用户名"].ToString();
                        if (!string.IsNullOrEmpty(userName))
                        {
                            this.labPackagersMsg.Text = "获取用户 " + userName + " 成功";
                        }
                        else
                        {
                            userName = drow[0]["用户名"].ToString();
                            this.labPackagersMsg.Text = "获取用户 " + userName + " 成功";
                        }

                        this.txtOrderNo.Focus();
                    }
                    else
                    {
                        // The invalid text stays in the box, and only the status message reports
                        // the failure.
                        this.labPackagersMsg.Text = "错误:无此用户信息";
                    }
                }

            }
        }
        #endregion
    }

}
