/*
 * Edits POS parameters: three server-side flags shown as checkboxes, plus the receipt printer kept
 * on this machine. On load, the local XML file is read first and the printer list is bound. The
 * server parameter rows are then applied, so a server value for "pos是否打印" replaces the one read
 * from the file. The confirm button sends all three flags to the server, then writes the print
 * flag and the printer name to the local XML file. Choosing a printer in the list at once rewrites
 * printer.xml and the shared OperatePos.printName.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using TALVENO.Helper;
using wfp.classlibrary;
using wfp.Server;
using System.IO;
using lorreRex.Helper;
using System.Xml;

#endregion

namespace PelnoTix.View
{
    /// <summary>
    ///     POS参数设置窗体
    /// </summary>
    public class PosParameterSetting : Form
    {
        /// <summary>
        /// CB_Hh and CB_Gj, with their labels, are hidden by the designer, so only CB_Dy and the
        /// printer list can be changed by the user, though all three flags are still loaded and
        /// sent.
        /// </summary>
        private CheckBox CB_Hh;
        private Label label1;
        private Button button1;
        private Button button2;
        private CheckBox CB_Dy;
        private Label label2;
        private CheckBox CB_Gj;
        private Label label3;
        /// <summary>
        /// Uses the DropDownList style, so the user can only pick one of the bound printer names.
        /// </summary>
        private ComboBox dlSetPrinter;
        private Label label4;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public PosParameterSetting()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }
        

        #endregion

        /// <summary>
        ///   加载效果
        /// </summary>
        /// <param name = "sender"></param>
        /// <param name = "e"></param>
        private void ParameterSet_Load(object sender, EventArgs e)
        {
            //获取本机配置文件
            ReadLocalConfig();
            DataSet ds = new DataSet();
            BindPrinterDatasource();
            //获取参数表数据
            string strErr = "";
            // The parameter rows are read from the second table (index 1); with fewer than two
            // tables or a null result, the checkboxes keep the state left by ReadLocalConfig.
            ds = wfp.Server.WFPWS_DataSource.WTSelectDataSet("WT_USR_T0906_22", "", out strErr);
            if (ds != null && ds.Tables.Count >= 2)
            {
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    switch (dr["参数"].ToString())
                    {
                        case "混合支付输入密码":
                            // Only a value that parses to exactly 1 checks a box: "1" gives true,
                            // while "0" or "2" gives false. A non-numeric 参数值 makes
                            // Convert.ToInt16 throw.
                            CB_Hh.Checked = Convert.ToInt16(dr["参数值"].ToString()) == 1 ? true : false;
                            break;
                        case "pos是否打印":
                            CB_Dy.Checked = Convert.ToInt16(dr["参数值"].ToString()) == 1 ? true : false;
                            break;
                        case "改价小于原价":
                            CB_Gj.Checked = Convert.ToInt16(dr["参数值"].ToString()) == 1 ? true : false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            DataTable distimeTable = new DataTable();
            string strErr = "";
            // UpdateCh supplies the flag string. Success is read from column "提示" of the first row
            // of the second table: "1" shows the success message, any other value shows the
            // network message, and a result that is not exactly two tables shows nothing.
            ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T0906_23", 1, UpdateCh(), WFPConfig.Login_Usr, out strErr);
            if (ds != null)
            {
                if (ds.Tables.Count == 2)
                {
                    if (ds.Tables[1].Rows[0]["提示"].ToString() == "1")
                    {
                        MessageBox.Show("更新成功！", "提示");
                    }
                    else
                    {
                        MessageBox.Show("网络异常，请重新操作！", "提示");
                    }
                }
            }
            // 保存本机配置文件
            SaveLocalConfig();
        }

        /// <summary>
        /// 保存本机配置文件
        /// </summary>
        private void SaveLocalConfig()
        {
            DataTable dtSave = new DataTable();
            dtSave.Columns.Add("参数");
            dtSave.Columns.Add("参数值");
            //pos是否打印
            DataRow dr = dtSave.NewRow();
            dr["参数"] = "pos是否打印";
            dr["参数值"] = CB_Dy.Checked ? "1" : "0";
            dtSave.Rows.Add(dr);

            DataRow drPrinter = dtSave.NewRow();
            drPrinter["参数"] = "打印机名字";
            drPrinter["参数值"] = dlSetPrinter.Text;
            dtSave.Rows.Add(drPrinter);

            string path = "../UserData/pos参数设置.xml";
            // DataTable.WriteXml needs a table name, and this name becomes the element name that
            // ReadLocalConfig reads back.
            dtSave.TableName = "pos参数设置";
            dtSave.WriteXml(path);
        }

        /// <summary>
        /// 读取本机配置文件
        /// </summary>
        public void ReadLocalConfig()
        {
            // A relative path, resolved against the process's current directory, the same as in
            // SaveLocalConfig.
            string path = "../UserData/pos参数设置.xml";
            if (File.Exists(path))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path);
                // Any other shape of file is ignored without a message.
                if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Columns.Contains("参数") && ds.Tables[0].Columns.Contains("参数值"))
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Only "1" changes the box; a "0" leaves CB_Dy as the designer set it,
                        // which is unchecked.
                        if (dr["参数"].ToString() == "pos是否打印" && dr["参数值"].ToString() == "1")
                        {
                            CB_Dy.Checked = true;
                        }
                        if (dr["参数"].ToString() == "打印机名字")
                        {
                            // BindPrinterDatasource runs after this and rebinds the list, so the
                            // printer shown can end up coming from OperatePos.printName instead.
                            dlSetPrinter.Text = dr["参数值"].ToString();
                        }
                    }
                }
            }
        }

        private string UpdateCh()
        {
            // Each flag is "0" or "1". With only CB_Dy checked, the result is
            // "[##]'混合支付是否输入用户密码','0'[##]'改价小于原价','0'[##]'pos是否打印','1'". The order is
            // mixed-payment, price change, print.
            var strh = "0";
            var strd = "0";
            var strg = "0";
            if (CB_Hh.Checked == true)
                strh = "1";
            if (CB_Dy.Checked == true)
                strd = "1";
            if (CB_Gj.Checked == true)
                strg = "1";
            string Wtstrs = "";
            Wtstrs = "[##]'混合支付是否输入用户密码','" + strh.ToString() + "'" + "[##]'改价小于原价','" + strg.ToString() +
                     "'" + "[##]'pos是否打印','" + strd.ToString() + "'";

            return Wtstrs;
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Cancel clears the boxes and closes without saving to the server or to the local
            // file.
            CB_Hh.Checked = false;
            CB_Dy.Checked = false;
            CB_Gj.Checked = false;
            this.Close();
        }

        /// <summary>
        /// 参数配置临时临时
        /// </summary>
        public void Control_temp()
        {
            DataSet drSlide = new DataSet();
            try
            {
                if (drSlide != null && drSlide.Tables.Count >= 2)
                {
                }

            }
            catch (Exception es)
            {
                MessageBox.Show("WT_USR_A0636_19" + es.ToString());
            }
        }
        #region 打印机设置

        private void BindPrinterDatasource()
        {
            List<string> lstPrinters = OperatePos.GetLocalPrinters();
            string defaultPrinters = OperatePos.printName;

            // The saved default is selected only when it is non-empty and still installed;
            // otherwise the combo keeps whatever item the binding selects.
            if (defaultPrinters != "" && lstPrinters.Contains(defaultPrinters))
            {
                dlSetPrinter.DataSource = lstPrinters;
                dlSetPrinter.Text = defaultPrinters;
            }
            else
            {
                dlSetPrinter.DataSource = lstPrinters;
            }
        }

        private void dlSetPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // CreateXmlFile runs before the load. The root's first child is treated as the
            // timestamp and its last child as the printer name.
            OperatePos.CreateXmlFile();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load("../UserData/report/printer.xml");
            XmlNode rootNode = doc.DocumentElement;
                  
            XmlNode timeNode = rootNode.FirstChild;
            timeNode.InnerText = DateTime.Now.ToString();
          
            XmlNode printerNode = rootNode.LastChild;
            printerNode.InnerText = dlSetPrinter.Text;

            // AppendChild moves nodes that are already present. When the root has just these two
            // children, the order stays timestamp, then printer.
            rootNode.AppendChild(timeNode);
            rootNode.AppendChild(printerNode);
            // The shared static is updated along with the file, so later printing picks up the new
            // printer.
            OperatePos.printName = dlSetPrinter.Text;

            doc.Save("../UserData/report/printer.xml");
        }

        #endregion

        private void dlSetPrinter_Click(object sender, EventArgs e)
        {
            // An empty list means GetLocalPrinters found no printers.
            if (dlSetPrinter.Items.Count == 0)
            {
                MessageBox.Show("你的机器没有安装打印机！\n，请在本地添加打印机");
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.CB_Hh = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.CB_Dy = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.CB_Gj = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dlSetPrinter = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // CB_Hh
            // 
            this.CB_Hh.AutoSize = true;
            this.CB_Hh.Location = new System.Drawing.Point(32, 183);
            this.CB_Hh.Name = "CB_Hh";
            this.CB_Hh.Size = new System.Drawing.Size(168, 16);
            this.CB_Hh.TabIndex = 1;
            this.CB_Hh.Text = "混合支付是否输入用户密码";
            this.CB_Hh.UseVisualStyleBackColor = true;
            this.CB_Hh.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(223, 183);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(305, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "注：默认需要输入,勾选后,混合支付不能使用预付款付款";
            this.label1.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(32, 131);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(125, 131);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // CB_Dy
            // 
            this.CB_Dy.AutoSize = true;
            this.CB_Dy.Location = new System.Drawing.Point(32, 33);
            this.CB_Dy.Name = "CB_Dy";
            this.CB_Dy.Size = new System.Drawing.Size(114, 16);
            this.CB_Dy.TabIndex = 5;
            this.CB_Dy.Text = "Pos收款是否打印";
            this.CB_Dy.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(223, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "注：勾选后,付款将打印小票";
            // 
            // CB_Gj
            // 
            this.CB_Gj.AutoSize = true;
            this.CB_Gj.Location = new System.Drawing.Point(32, 223);
            this.CB_Gj.Name = "CB_Gj";
            this.CB_Gj.Size = new System.Drawing.Size(144, 16);
            this.CB_Gj.TabIndex = 7;
            this.CB_Gj.Text = "改价是否可以小于原价";
            this.CB_Gj.UseVisualStyleBackColor = true;
            this.CB_Gj.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(223, 224);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(209, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "注：勾选后改价可以小于原价,最小为0";
            this.label3.Visible = false;
            // 
            // dlSetPrinter
            // 
            this.dlSetPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dlSetPrinter.FormattingEnabled = true;
            this.dlSetPrinter.Location = new System.Drawing.Point(32, 82);
            this.dlSetPrinter.Name = "dlSetPrinter";
            this.dlSetPrinter.Size = new System.Drawing.Size(168, 20);
            this.dlSetPrinter.TabIndex = 9;
            this.dlSetPrinter.SelectedIndexChanged += new System.EventHandler(this.dlSetPrinter_SelectedIndexChanged);
            this.dlSetPrinter.Click += new System.EventHandler(this.dlSetPrinter_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(223, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(149, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "注：设置打印小票的打印机";
            // 
            // PosParameterSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 414);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dlSetPrinter);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.CB_Gj);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CB_Dy);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CB_Hh);
            this.Name = "PosParameterSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参数设置";
            this.Load += new System.EventHandler(this.ParameterSet_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
