/*
 * Event handlers for the order-weighing main form. Option checkboxes save a 1/0 value to small
 * text files under ..\UserData through TxtOp, and toggling batch weighing switches related
 * controls on or off. Packaging scans look up rows in AllPackagingInfoDt and add to, or increment,
 * rows in the shared PackagingSystem.mytb1. That happens on the calling thread or, through
 * UpdatePackagingInfo, on the UI thread via Invoke. A grid context menu edits WeightSystem.mytb1
 * and rewrites UserOrderWeightData.xml. Other handlers launch an updater, write weightMode.xml,
 * and validate input text boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using System.Drawing.Printing;
using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;

using PelnoTix.View;
using WFPPublic;
namespace PelnoTix
{
    public partial class OrderWeightMainForm : Form
    {
        #region 窗体，共享类等初始化

        /// <summary>
        /// Turns the checkbox state into "1" or "0" in the shared flags field, then saves it to
        /// ErrData.txt. flags is also overwritten by the sync handler, so it only carries the value
        /// being written at that moment.
        /// </summary>
        private void chbOutIsDelErrmsg_CheckedChanged(object sender, EventArgs e)
        {
            if (chbOutIsDelErrmsg.Checked == true)
                this.flags = "1";
            else
                this.flags = "0";

            IOctrl.CreateFilePath(@"..\UserData");//路径不存在则创建
            TxtOp(@"..\UserData\ErrData.txt", "write", this.flags.ToString());
        }

        /// <summary>
        /// Entering batch mode enables the same-order option and the batch weight box and turns the
        /// merge option off. Leaving batch mode resets all of these and re-enables merge.
        /// </summary>
        private void chbIsBatchWeight_CheckedChanged(object sender, EventArgs e)
        {
            this.LabMsg.Text = "";


            if (this.chbIsBatchWeight.Checked == true)
            {
                chbIsOrderSame.Enabled = true;
                txtPiWeight.Enabled = true;

                //如果是批称，则不允许再选择合并
                chbHebing.Enabled = false; chbHebing.Checked = false;
            }
            else
            {
                // Unchecking chbIsOrderSame before disabling it keeps the same-order choice from
                // staying on while it can't be changed. isSelectSame is reset to 0 to match.
                chbIsOrderSame.Checked = false;
                chbIsOrderSame.Enabled = false;
                txtPiWeight.Enabled = false;
                isSelectSame = 0;
                txtPiWeight.Text = "";

                //如果不是批称，则允许选择合并
                chbHebing.Enabled = true;
            
                // UpOrderNo is cleared here, so no order number kept during batch mode carries
                // over into normal weighing.
                UpOrderNo = "";
            }
        }

        /// <summary>
        /// Resets orderNoSema each time the sync option changes, then saves the new state to
        /// Synchronization.txt, the same way the error-message option is saved.
        /// </summary>
        private void chbIsSyncWeight_CheckedChanged(object sender, EventArgs e)
        {
            orderNoSema = "";
            if (this.chbIsSyncWeight.Checked == true)
                this.flags = "1";
            else
                this.flags = "0";

            IOctrl.CreateFilePath(@"..\UserData");//路径不存在则创建
            TxtOp(@"..\UserData\Synchronization.txt", "write", this.flags.ToString());
        }

        private void 称重参数查看ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // LoadParameter runs before the fields are copied below, so the dialog shows whatever
            // this load sets rather than values from an earlier load.
            LoadParameter(this.UserName);//取得称重参数

            SeeOrderWeightParameter see = new SeeOrderWeightParameter();
            see.IsInspection = yanhuo;
            see.IsMaterialWarehouse = materialWarehouse;

            see.LeastWeight = leastWeight;
            see.BnormalWeight2 = bnormalWeight2;
            see.BnormalWeight = bnormalWeight;

            see.IsWeightFaHuo = IsWeightFaHuo;

            // isFixed picks the label: false gives "百分比" and true gives "固定值". dPercent is passed
            // as text in either case.
            if (isFixed == false)
                see.BnormalPattern = "百分比";
            else
                see.BnormalPattern = "固定值";

            see.BnormalPercent = this.dPercent.ToString();
            see.ShowDialog();
        }

        private void 我的排名ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // isshow keeps a second ranking window from opening. Nothing in this handler sets it
            // back to false.
            if (isshow != true)
            {
                // chbIsManual.Location is relative to the form's client area, so PointToScreen
                // turns it into screen coordinates. The window is moved there after Show.
                Point cnt = this.PointToScreen(chbIsManual.Location);
                ToolStripMenuItem cntItem = sender as ToolStripMenuItem;
                MyWeightRankingList r = new MyWeightRankingList();
                r.UserName = this.UserName;
                r.Show();
                r.Left = cnt.X;
                r.Top = cnt.Y;
                isshow = true;
            }
        }

        private void chPackaging_CheckedChanged(object sender, EventArgs e)
        {
            // Packaging mode needs an order number. If the box is blank, the checkbox unchecks
            // itself. That re-enters this handler through the else branch, which clears
            // isManyPackaging and re-enables txtOrderNo.
            if (chPackaging.Checked == true)
            {
                if (txtOrderNo.Text.Trim().Equals(""))
                {
                    this.LabMsg.Text = "请填写需要添加包材的单号！";
                    chPackaging.Checked = false;
                    return;
                }
                else
                {
                    this.LabMsg.Text = "";
                    // txtOrderNo is locked while packaging mode is on, so every scan goes to the
                    // order that was entered.
                    txtOrderNo.Enabled = false;
                }
                isManyPackaging = true; 
            }
            else
            {
                isManyPackaging = false;
                txtOrderNo.Enabled = true;
            }
        }
        #region 为不绑定包材工作
        /// <summary>
        /// 为不绑定包材工作
        /// </summary>
        /// <param name="strCangKu">仓库ID</param>
        /// <param name="strProductID">产品明细编号</param>
        private void WorkPackagingInfo(string strCangKu, string strProductID)
        {
            // Looks the product up in AllPackagingInfoDt, then looks for a row in
            // PackagingSystem.mytb1 with the same product ID and warehouse. Example: scanning one
            // product twice for the same warehouse first builds a new row with 数量 = 1; the second
            // scan finds that row and sets 数量 to 2.
            try
            {
                DataRow[] dariesProduct = null;
                if (this.AllPackagingInfoDt == null)
                {
                    MessageBox.Show("此包材数据不存在，请先入库包材数据！","提示");
                    return;
                }
                // The product ID is placed inside single quotes in the DataTable.Select filter
                // text.
                dariesProduct = AllPackagingInfoDt.Select("产品明细编号='" + strProductID + "'");
                if (dariesProduct == null || dariesProduct.Length <= 0)
                {
                    IOctrl.MsgShow("此包材不存在！请先入库包材。");
                    return;
                }

                DataRow[] dries;
                dries = PackagingSystem.mytb1.Select("产品明细编号='" + strProductID + "' and 仓库='" + strCangKu + "'");
                // Only the first matching row is incremented. 数量 is read back through int.Parse of
                // its string form.
                if (dries.Length >= 1)//产品明细编号
                {
                    dries[0]["数量"] = int.Parse(dries[0]["数量"].ToString()) + 1;
                    this.labError.Text = "";
                    return;
                }
                // NewRow only creates a row shaped like mytb1; it is not added here. The filled
                // row is handed to OperaDataTable with mode 3.
                DataRow dr = PackagingSystem.mytb1.NewRow();
                dr["产品明细编号"] = dariesProduct[0]["产品明细编号"].ToString();
                dr["仓库"] = strCangKu;
                dr["包材条形码"] = dariesProduct[0]["包材条形码"].ToString();
                dr["包材名称"] = dariesProduct[0]["包材名称"].ToString();
                dr["数量"] = 1;
                dr["进货价"] = dariesProduct[0]["进货价"].ToString();
                dr["销售价"] = dariesProduct[0]["销售价"].ToString();
                dr["重量"] = dariesProduct[0]["重量"].ToString();
                OperaDataTable(3, dr);
            }
            catch (System.Exception ex)
            {
                // The exception is joined to the message, so the text shown is ex.ToString(),
                // including the stack trace.
                IOctrl.MsgShow("同步添加计算包材异常！ 异常信息："+ex);
            }
        }
        #endregion

        #region 为异步添加
        /// <summary>
        /// 为异步添加
        /// </summary>
        /// <param name="cPackagingData"></param>
        /// <param name="strCangKu"></param>
        /// <param name="strProductID"></param>
        //为批量 订单完全一致
        public void UpdatePackagingInfo(DataTable cPackagingData, string strCangKu, string strProductID)
        {
            // Control.Invoke runs selectValuesComboBoxs on the form's UI thread and blocks the
            // caller until it returns, so this can be called from a worker thread.
            selectValuesComboBox myInvoke = new selectValuesComboBox(selectValuesComboBoxs);
            this.Invoke(myInvoke, new object[] { cPackagingData, strCangKu, strProductID });
        }
        /// <summary>
        /// Follows the same lookup, increment or new-row steps as WorkPackagingInfo, but searches
        /// the table passed in. There is no separate null-table message; any failure ends in the
        /// catch below.
        /// </summary>
        public void selectValuesComboBoxs(DataTable cPackagingData, string strCangKu, string strProductID)
        {
            try
            {
                DataRow[] dariesProduct = null;
                dariesProduct = cPackagingData.Select("产品明细编号='" + strProductID + "'");
                if (dariesProduct == null || dariesProduct.Length <= 0)
                {
                    MessageBox.Show("此包材不存在！请先入库包材。");
                    return;
                }

                DataRow[] dries;
                dries = PackagingSystem.mytb1.Select("产品明细编号='" + strProductID + "' and 仓库='" + strCangKu + "'");
                if (dries.Length >= 1)//产品明细编号
                {
                    dries[0]["数量"] = int.Parse(dries[0]["数量"].ToString()) + 1;
                    this.labError.Text = "";
                    return;
                }
                DataRow dr = PackagingSystem.mytb1.NewRow();
                dr["产品明细编号"] = dariesProduct[0]["产品明细编号"].ToString();
                dr["仓库"] = strCangKu;
                dr["包材条形码"] = dariesProduct[0]["包材条形码"].ToString();
                dr["包材名称"] = dariesProduct[0]["包材名称"].ToString();
                dr["数量"] = 1;
                dr["进货价"] = dariesProduct[0]["进货价"].ToString();
                dr["销售价"] = dariesProduct[0]["销售价"].ToString();
                dr["重量"] = dariesProduct[0]["重量"].ToString();
                OperaDataTable(3, dr);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("异步添加计算包材异常！异常信息：" + ex);

            }
        }
        #endregion
        #region 为不绑定包材异步工作
        /// <summary>
        /// 为不绑定包材异步工作
        /// </summary>
        /// <param name="strCangKu">仓库ID</param>
        /// <param name="strProductID">产品明细编号</param>
        private void WorkPackagingInfos(string strCangKu, string strProductID)
        {
            try
            {
                // selectValuesComboBoxs catches its own exceptions, so this catch only sees
                // failures raised by the Invoke call itself. In that case the call is retried once
                // with the same arguments.
                UpdatePackagingInfo(AllPackagingInfoDt, strCangKu, strProductID);
            }
            catch
            {
                try
                {
                    UpdatePackagingInfo(AllPackagingInfoDt, strCangKu, strProductID);

                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("异步添加计算包材异常！异常信息：" + ex);

                }
            }
        }
        #endregion
        /// <summary>
        /// 查看今日包材
        /// </summary>
        private void 查看入库今日包材ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenSelecDayPackaging(sender);
        }

        /// <summary>
        /// 打开入库今日包材弹窗
        /// </summary>
        /// <param name="sender"></param>
        private void OpenSelecDayPackaging(object sender)
        {
            // Before the dialog opens, only the first row of mytb1 whose 包材条形码 is empty is passed
            // to OperaDataTable with mode 4.
            DataRow[] dries = PackagingSystem.mytb1.Select("包材条形码=''");
            if (dries != null && dries.Length > 0)
            {
                OperaDataTable(4, dries[0]);
            }
            // A null or empty PackagingInfoDt shows a message and no dialog opens.
            if (PackagingInfoDt == null || PackagingInfoDt.Rows.Count < 1)
            {
                MessageBox.Show("没有要出库的包材.");
                return;
            }
            ToolStripMenuItem cntItem = sender as ToolStripMenuItem;
            SelecDaytPackaging spag = new SelecDaytPackaging();
            spag.PackagingInfoData = PackagingInfoDt;
            spag.UserName=UserName;
            spag.ShowDialog();
        }

        private void txtPackaging_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handles a scan only when Enter (character 13) is pressed.
            if (e.KeyChar == (char)13)
            {
                try
                {
                    if (txtOrderNo.Text.Trim().Equals(""))
                    {
                        MessageBox.Show("请填写需要添加包材的单号！", "提示");
                        txtOrderNo.Focus();
                        txtOrderNo.SelectAll();
                        return;
                    }
                    if (  this.txtPackaging.Text.Trim().Equals(""))
                    {
                        MessageBox.Show("扫描包材码不能为空！", "提示");
                        return;
                    }
					          // Rejects single quotes because the scanned text is placed inside
					          // quotes in the Select filter below.
					          if ( this.txtPackaging.Text.Trim().Contains("'"))
                    {
                        MessageBox.Show("输入格式不正确,不应有单引号", "提示");
                        this.txtPackaging.Text = "";
                        return;
                    }
                    // Scanning this exact literal string ends packaging mode instead of looking up
                    // a barcode.
                    if (this.txtPackaging.Text.Trim().Equals("zendazo_czjs"))
                    {
                        // Setting Checked to false fires chPackaging_CheckedChanged at once, which
                        // re-enables txtOrderNo before it takes focus.
                        this.chPackaging.Checked = false;
                        this.txtOrderNo.Focus();
                        this.txtOrderNo.SelectAll();
                        return;
                    }

                    DataRow[] dries = null;
                    // strDM is the raw text, not trimmed, so the barcode lookup matches the text
                    // exactly as typed, spaces included.
                    string strDM = this.txtPackaging.Text;
                    dries = AllPackagingInfoDt.Select("包材条形码='" + strDM + "'");
                    if (dries != null && dries.Length > 0)
                    {
                        // StartWeigh receives the barcode, product ID, name and both prices from
                        // the first matching row. Focus only moves on when it returns true.
                        bool StartIsSuccCofirm = StartWeigh(dries[0]["包材条形码"].ToString(),
                            dries[0]["产品明细编号"].ToString(), dries[0]["包材名称"].ToString(),
                            dries[0]["进货价"].ToString(), dries[0]["销售价"].ToString());
                        if (StartIsSuccCofirm == true)
                        {
                            if (this.chPackaging.Checked == true)
                            {
                                DialogResult result;
                                result = MessageBox.Show("添加成功！是否继续添加包材？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                // Cancel ends packaging mode and sends focus back to the order
                                // number. OK keeps focus in the scan box for the next barcode.
                                if (result != DialogResult.OK)
                                {
                                    this.chPackaging.Checked = false;
                                    txtOrderNo.Focus();
                                    txtOrderNo.SelectAll();
                                    return;
                                }
                                else
                                {
                                    this.txtPackaging.Focus();
                                    this.txtPackaging.SelectAll();
                                }
                            }
                            else
                            {
                                // With packaging mode off, a single scan is added and focus
                                // returns to the order number.
                                txtOrderNo.Focus();
                                txtOrderNo.SelectAll();
                            }
                        }
                    }
                    else
                    {
                        IOctrl.MsgShow("此包材不存在！请先入库包材。");
                    }
                }
                catch (System.Exception ex)
                {
                    IOctrl.MsgShow("添加多个包材异常！ 异常信息："+ex);
                }
            }
        }

        private void 帮助HToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens help for the topic string "订单称重".
            wfp.classlibrary.WFPConfig.help_Start("订单称重");
        }

        #endregion

        // shown 事件
        private void OrderWeightMainForm_Shown(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string strMessage = "是否清除这";
            // The prompt states how many grid rows will be cleared.
            if (MessageBox.Show(strMessage + this.GridVeWieghtinfo.Rows.Count.ToString() + "条错误订单信息？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // The count is saved first because Rows.Count drops on each removal. Always
                    // removing the last row avoids index shifts.
                    int iCout = this.GridVeWieghtinfo.Rows.Count;
                    for (int i = 0; i < iCout; i++)
                    {
                        this.GridVeWieghtinfo.Rows.RemoveAt(this.GridVeWieghtinfo.Rows.Count - 1);
                    }
                    // Removes the saved UserOrderWeightData.xml as well. Any exception in this
                    // block is swallowed, and WeightSystem.mytb1 is not changed here.
                    System.IO.File.Delete(System.IO.Path.Combine(Application.StartupPath, "UserOrderWeightData.xml"));
                }
                catch
                {
                }
            }
        }

        private void GridVeWieghtinfo_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Only right-clicks on a data row, in any column after the first, select that row
                // and open the context menu.
                if ((e.RowIndex >= 0) && (e.ColumnIndex > 0))
                {
                    this.GridVeWieghtinfo.ClearSelection();
                    this.GridVeWieghtinfo.Rows[e.RowIndex].Selected = true;
                    // Setting CurrentCell as well as Selected means SelectedRows in the menu
                    // handlers holds this row.
                    this.GridVeWieghtinfo.CurrentCell = this.GridVeWieghtinfo.Rows[e.RowIndex].Cells[e.ColumnIndex];

                    this.contextMenuStrip1.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
                }
            }
        }

        private void 删除此行ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strTiaoMa = "";
            int inPing = -1;
            // Uses only the first selected row's 扫描单单号 value. With no selection, strTiaoMa stays
            // "".
            foreach (DataGridViewRow dgvRow in this.GridVeWieghtinfo.SelectedRows)
            {
                strTiaoMa = dgvRow.Cells["扫描单单号"].Value.ToString();
                inPing = dgvRow.Index;
                break;
            }
            // Removes only the first table row whose 扫描单单号 matches. The break ends the loop right
            // after removal, so the index shift doesn't matter.
            for (int i = 0; i < OrderWeightMainForm.WeightSystem.mytb1.Rows.Count; i++)
            {
                if (OrderWeightMainForm.WeightSystem.mytb1.Rows[i]["扫描单单号"].ToString().Equals(strTiaoMa))
                {
                    OrderWeightMainForm.WeightSystem.mytb1.Rows.Remove(OrderWeightMainForm.WeightSystem.mytb1.Rows[i]);
                    break;
                }
            }
            // The XML file is deleted and then rewritten from the whole WeightSystem.myst1
            // DataSet, so it reflects the removal.
            System.IO.File.Delete(System.IO.Path.Combine(Application.StartupPath, "UserOrderWeightData.xml"));
            OrderWeightMainForm.WeightSystem.myst1.WriteXml(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "UserOrderWeightData.xml"));
        }

        private void 此条重新上传ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strTiaoMa = "";
            // Marks the first selected grid row and the first matching table row with the same 标记
            // status string.
            foreach (DataGridViewRow dgvRow in this.GridVeWieghtinfo.SelectedRows)
            {
                strTiaoMa = dgvRow.Cells["扫描单单号"].Value.ToString();
                dgvRow.Cells["标记"].Value = "未获取未更新已称重";
                break;
            }
            for (int i = 0; i < OrderWeightMainForm.WeightSystem.mytb1.Rows.Count; i++)
            {
                if (OrderWeightMainForm.WeightSystem.mytb1.Rows[i]["扫描单单号"].ToString().Equals(strTiaoMa))
                {
                    OrderWeightMainForm.WeightSystem.mytb1.Rows[i]["标记"] = "未获取未更新已称重";
                    // AcceptChanges commits the new value, so the row's RowState is not left as
                    // Modified.
                    OrderWeightMainForm.WeightSystem.mytb1.AcceptChanges();
                    break;
                }
            }
        }

        private void 全部重新上传ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The grid change touches only the selected rows, but the loop below sets the status
            // on every row of mytb1. Changes are committed once at the end.
            foreach (DataGridViewRow dgvRow in this.GridVeWieghtinfo.SelectedRows)
            {
                dgvRow.Cells["标记"].Value = "未获取未更新已称重";
            }
            for (int i = 0; i < OrderWeightMainForm.WeightSystem.mytb1.Rows.Count; i++)
            {                
                OrderWeightMainForm.WeightSystem.mytb1.Rows[i]["标记"] = "未获取未更新已称重";                        
            }
            OrderWeightMainForm.WeightSystem.mytb1.AcceptChanges();               
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // After confirmation, starts the updater one folder up and ends the process at once
            // with Environment.Exit(0), skipping normal form closing.
            if (MessageBox.Show("升级操作需要关闭示例商城，确定关闭示例商城吗？","升级提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
            {
                try
                {
                    System.Diagnostics.Process proce = new System.Diagnostics.Process();
                    proce.StartInfo.FileName = @"..\\手动更新.exe";
                    proce.StartInfo.Arguments = "'paramstr1 paramstr2,paramstr3'";
                    proce.Start();
                    Environment.Exit(0);
                }
                catch (System.Exception)
                {
                    // If Process.Start throws, for example because the file is missing, the
                    // message is shown and the application keeps running.
                    MessageBox.Show("找不到升级文件“手动更新.exe”");
                }
            }
        }

        private void ckbIgnore_CheckedChanged(object sender, EventArgs e)
        {
            // bIgnoreWeight takes the checkbox state directly. The file stores 1 for checked and 0
            // for unchecked.
            bIgnoreWeight = ckbIgnore.Checked;
            int tmepval = 1;
            if (ckbIgnore.Checked == false)
            {
                tmepval = 0;
            }
            TxtOp(@"..\UserData\IgnoreWeight.txt", "write", tmepval.ToString());
        }

        private void ckdRightVoice_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The selected index is stored, played once through PlaySysSound as a preview, and
            // saved to RightSound.txt.
            iRightVoiceFlag = ckdRightVoice.SelectedIndex;
            WFPPublic.Audio.PlaySysSound(iRightVoiceFlag);
            TxtOp(@"..\UserData\RightSound.txt", "write", iRightVoiceFlag.ToString());
        }

        private void checkUsb_CheckedChanged(object sender, EventArgs e)
        {
          // weightMode.xml in the startup folder is overwritten on every toggle. Its single root
          // element holds "USB" or "COM".
          string path = System.Windows.Forms.Application.StartupPath + "//weightMode.xml";
            if (checkUsb.Checked)
            {
                isUsb = true;
                MessageBox.Show("USB模式初始化成功", "提示");
                XmlTextWriter w = new XmlTextWriter(path, System.Text.Encoding.UTF8);
                w.WriteStartDocument();
                w.WriteStartElement("weightMode");
                w.WriteString("USB");
                w.WriteEndElement();
                w.WriteEndDocument();
                w.Flush();
                w.Close();

            }
            else
            {
                isUsb = false;

               // Only the COM branch calls InitCom, passing isUsb as false. The USB branch just
               // sets the flag and shows the message.
               InitCom(isUsb);
              

                XmlTextWriter w = new XmlTextWriter(path, System.Text.Encoding.UTF8);
                w.WriteStartDocument();
                w.WriteStartElement("weightMode");
                w.WriteString("COM");
                w.WriteEndElement();
                w.WriteEndDocument();
                w.Flush();
                w.Close();
            }
        }

        private void txtZhXY_KeyUp(object sender, KeyEventArgs e)
        {
            // Checked after every key release: any single quote clears the whole field.
            if (this.txtZhXY.Text.Contains("'"))
            {
                MessageBox.Show("输入格式不正确,不应有单引号", "提示");
                this.txtZhXY.Text = "";
            }
        }

        private void txtPiWeight_Leave(object sender, EventArgs e)
        {
            string strPiWeight = this.txtPiWeight.Text.Trim();
            // Accepts one or more digits, optionally followed by a dot and more digits. "12" and
            // "0.5" pass; "-1", ".5" and "1." fail. An empty box is allowed.
            string pattern = @"^[0-9]+\d*(\.\d+)?$";
            if (!string.IsNullOrEmpty(strPiWeight) && false == Regex.IsMatch(strPiWeight, pattern))
            {
                MessageBox.Show("只允许输入非负数,请重新输入", "提示");
                this.txtPiWeight.Text = "";
                // Focus is sent back so the user has to re-enter the batch weight before leaving
                // the box.
                this.txtPiWeight.Focus();
            }
        }

        private void cobPackagers_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void labError_Click(object sender, EventArgs e)
        {

        }

        private void txtOrderNo_TextChanged(object sender, EventArgs e)
        {

        }

        private void grbWeightSetup_Paint(object sender, PaintEventArgs e)
        {

        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true. Base disposal runs
            // in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
