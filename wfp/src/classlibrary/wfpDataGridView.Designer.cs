using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WFPPublic;
using wfp.classlibrary.DataGridViewEx;
using DataGridViewCheckBoxCell = System.Windows.Forms.DataGridViewCheckBoxCell;

namespace wfp.classlibrary
{
    partial class WFPDataGridView
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 右键菜单
        /// </summary>
        public ContextMenuStrip conMenudgv;
        /// <summary>
        /// 导出下拉菜单
        /// </summary>
        public ToolStripMenuItem tsmenuOut;
        /// <summary>
        /// 导出EXCEL
        /// </summary>
        private ToolStripMenuItem tsmenuOutexls;
        /// <summary>
        /// 导出CSV
        /// </summary>
        private ToolStripMenuItem tsmenuOutcsv;
        /// <summary>
        /// 导出文本文件
        /// </summary>
        private ToolStripMenuItem tsmenuOuttxt;
        private SaveFileDialog savefd1;


        private void InitializeComponent()
        {
            components = new Container();
            conMenudgv = new ContextMenuStrip(components);
            savefd1 = new SaveFileDialog();
            tsmenuOut = new ToolStripMenuItem();
            tsmenuOutexls = new ToolStripMenuItem();
            tsmenuOutcsv = new ToolStripMenuItem();
            tsmenuOuttxt = new ToolStripMenuItem();
            conMenudgv.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            //
            // conMenudgv
            //
            conMenudgv.Items.AddRange(new ToolStripItem[] { tsmenuOut });
            conMenudgv.Name = "conMenudgv";
            conMenudgv.Size = new Size(95, 26);
            //
            // tsmenuOut
            //
            tsmenuOut.Name = "tsmenuOut";
            tsmenuOut.Size = new Size(94, 22);
            tsmenuOut.Text = "导出";
            //
            // tsmenuOutexls
            //
            tsmenuOutexls.Name = "tsmenuOutexls";
            tsmenuOutexls.Size = new Size(142, 22);
            tsmenuOutexls.Text = "导出EXCEL";
            tsmenuOutexls.Click += new EventHandler(tsmenuOutexls_Click);
            //
            // tsmenuOutcsv
            //
            tsmenuOutcsv.Name = "tsmenuOutcsv";
            tsmenuOutcsv.Size = new Size(142, 22);
            tsmenuOutcsv.Text = "导出CSV";
            tsmenuOutcsv.Click += new EventHandler(tsmenuOutcsv_Click);
            //
            // tsmenuOuttxt
            //
            tsmenuOuttxt.Name = "tsmenuOuttxt";
            tsmenuOuttxt.Size = new Size(142, 22);
            tsmenuOuttxt.Text = "导出文本文件";
            tsmenuOuttxt.Click += new EventHandler(tsmenuOuttxt_Click);
            //
            // savefd1
            //
            savefd1.DefaultExt = "*.xls";
            savefd1.Filter = "电子表格xls|*.xls";
            RowTemplate.Height = 23;
            conMenudgv.ResumeLayout(false);
            ((ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }
        /// <summary>
        /// 创建菜单
        /// </summary>
        public void AddOutMenu()
        {
            this.tsmenuOut.DropDownItems.AddRange(new[] {
                                      this.tsmenuOutexls,
                                      this.tsmenuOutcsv,
                                      tsmenuOuttxt});
            conMenudgv.Items.Add(this.tsmenuOut);
            conMenudgv.Opening += new System.ComponentModel.CancelEventHandler(this.conMenudgv_Opening);
        }

        void conMenudgv_Opening(object sender, CancelEventArgs e)
        {
            tsmenuOut.Enabled = m_RightExport;
        }

        private void tsmenuOuttxt_Click(object sender, EventArgs e)
        {
            savefd1.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
            savefd1.FileName = "dgv" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
            if (savefd1.ShowDialog(Utility.AppMainform) == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(savefd1.FileName))
                {
                    IOctrl.putout_DataGrid_Text((DataGridView)this, savefd1.FileName);
                    IOctrl.OpenFileFolder(savefd1.FileName, "导出成功!", FindForm());
                    wfp.UserOperationLog.WriteOperationLog(m_memu, m_workTableName, "导出文本文件", (this.RowCount * this.ColumnCount), this.KeysString, "所有显示列");
                }
            }
        }
        private void tsmenuOutexls_Click(object sender, EventArgs e)
        {
            savefd1.Filter = "电子表格xls|*.xls|网页文件*.htm|*.htm";
            savefd1.FileName = "dgv" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
            string strPath;
            if (savefd1.ShowDialog(Utility.AppMainform) == DialogResult.OK)
            {
                strPath = savefd1.FileName;
                IOctrl.putout_DataGrid_xls((DataGridView)this, strPath);
                IOctrl.OpenFileFolder(savefd1.FileName, "导出成功!", FindForm());
                wfp.UserOperationLog.WriteOperationLog(m_memu, m_workTableName, "导出Excel文件", (this.RowCount * this.ColumnCount), this.KeysString, "所有显示列");
            }
        }

        private void tsmenuOutcsv_Click(object sender, EventArgs e)
        {
            savefd1.Filter = "CSV文件|*.csv";
            savefd1.FileName = "dgv" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
            string strPath;
            if (savefd1.ShowDialog(Utility.AppMainform) == DialogResult.OK)
            {
                strPath = savefd1.FileName;
                IOctrl.putout_DataGrid_csv((DataGridView)this, strPath);
                IOctrl.OpenFileFolder(savefd1.FileName, "导出成功!", FindForm());
                wfp.UserOperationLog.WriteOperationLog(m_memu, m_workTableName, "导出CSV文件", (this.RowCount * this.ColumnCount), this.KeysString, "所有显示列");

            }
        }
    }
}
