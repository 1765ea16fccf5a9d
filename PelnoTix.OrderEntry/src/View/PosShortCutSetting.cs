/*
 * Shows the "快捷键设置" table from a DataSet passed in by the caller, and lets the user give a row a
 * new hot key by pressing it while the grid has focus. The grid is bound to the caller's table, so
 * edits go straight into it. When the form closes, the table is written to a local XML file. The
 * parameterless constructor leaves the data null, so that form shows nothing and saves nothing.
 */
#region using

using System;
using System.Data;
using System.Windows.Forms;
using TALVENO.Helper;

#endregion

namespace PelnoTix.View
{

    /// <summary>
    /// POS快捷键设置
    /// </summary>
    public class PosShortCutSetting : Form
    {
        private DataGridView gvShortCutSetting;
        /// <summary>
        /// Stays null unless the DataSet constructor is used.
        /// </summary>
        DataSet dsShortCutSetting = null;

        #region 窗体变量及初始化

        /// <summary> 必需的设计器变量。
        /// 
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 初始化界面
        /// </summary>
        public PosShortCutSetting()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public PosShortCutSetting(DataSet ds)
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
            dsShortCutSetting = ds;
        }

           #endregion

        /// <summary>
        /// 界面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PosShortCutSetting_Load(object sender, EventArgs e)
        {
            if (dsShortCutSetting != null && dsShortCutSetting.Tables.Contains("快捷键设置"))
            {
                gvShortCutSetting.DataSource = dsShortCutSetting.Tables["快捷键设置"];

                // The objid check gates all three column changes. When objid exists, 功能说明 and 键值
                // are assumed to exist too. Making 键值 read-only means only the KeyDown handler
                // fills it.
                if (this.gvShortCutSetting.Columns.Contains("objid"))
                {
                    this.gvShortCutSetting.Columns["objid"].Visible = false;
                    this.gvShortCutSetting.Columns["功能说明"].ReadOnly = true;
                    this.gvShortCutSetting.Columns["键值"].ReadOnly = true;
                }
            }
        }       

        /// <summary>
        /// 按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvShortCutSetting_KeyDown(object sender, KeyEventArgs e)
        {
            string keyValue = "";
            int faceValue = 0;
            // Branch order matters. Arrow keys write nothing, so they still move between rows. Key
            // names containing "F" other than plain "F" (e.g. F5 gives "F5") come next, then
            // Ctrl+Alt, then Ctrl, then Alt. Plain keys leave keyValue empty and write nothing.
            if ( e.KeyCode.ToString().Equals("Up")  ||
                e.KeyCode.ToString().Equals("Right") ||
                e.KeyCode.ToString().Equals("Left")  ||
                 e.KeyCode.ToString().Equals("Down"))
            {
            }
            //F
            else if (e.KeyCode.ToString().Contains("F") & e.KeyCode.ToString().ToUpper() !="F")
            {
                keyValue = e.KeyCode.ToString();
            }
            else if ((Control.ModifierKeys & Keys.Control) != 0 && (Control.ModifierKeys & Keys.Alt) != 0)
            {
                keyValue = "Ctrl+Alt+" + e.KeyCode;
                // Only Ctrl+Alt builds 键值 here, by OR-ing the modifier flags with the key:
                // Ctrl+Alt+A gives Keys.Control | Keys.Alt | Keys.A. The other branches take
                // e.KeyData, which already carries the held modifiers.
                faceValue = Convert.ToInt32(Keys.Control | Keys.Alt | e.KeyCode);
            }
            //CTRL+XX
            else if ((Control.ModifierKeys & Keys.Control) != 0 && e.KeyCode.ToString() != "ControlKey")
            {
                // Pressing Ctrl alone is skipped through the ControlKey check, and Alt alone
                // ("Menu") likewise. Ctrl+S gives "Ctrl +S", with a space before the plus.
                keyValue = "Ctrl +" + e.KeyCode;
            }
            //Alt+XX
            else if ((Control.ModifierKeys & Keys.Alt) != 0 && e.KeyCode.ToString() != "Menu")
            {
                keyValue = "Alt +" + e.KeyCode;
            }

            //填充回表格
            if (!keyValue.Equals(""))
            {
                // Requires a current row in the grid.
                this.gvShortCutSetting.CurrentRow.Cells["热键"].Value = keyValue;
                if (faceValue != 0)
                    this.gvShortCutSetting.CurrentRow.Cells["键值"].Value = faceValue;
                else
                    this.gvShortCutSetting.CurrentRow.Cells["键值"].Value = Convert.ToInt32(e.KeyData);
            }
        }

        private void ShortCutSettingNew_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable saveDt=new DataTable();   
            if (dsShortCutSetting != null && dsShortCutSetting.Tables.Contains("快捷键设置"))
            {
                // Writes on every close, even if nothing was edited, using a path relative to the
                // current directory.
                saveDt = dsShortCutSetting.Tables["快捷键设置"];
                string path = "../UserData/pos快捷键设置.xml";
                saveDt.WriteXml(path);
            }
        }
   #region 窗体设计器生成的代码

        /// <summary> 清理所有正在使用的资源。
        /// 
        /// </summary>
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
            this.gvShortCutSetting = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.gvShortCutSetting)).BeginInit();
            this.SuspendLayout();
            // 
            // gvShortCutSetting
            // 
            this.gvShortCutSetting.AllowUserToAddRows = false;
            this.gvShortCutSetting.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvShortCutSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvShortCutSetting.Location = new System.Drawing.Point(0, 0);
            this.gvShortCutSetting.Name = "gvShortCutSetting";
            this.gvShortCutSetting.RowTemplate.Height = 23;
            this.gvShortCutSetting.Size = new System.Drawing.Size(306, 397);
            this.gvShortCutSetting.TabIndex = 0;
            this.gvShortCutSetting.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvShortCutSetting_KeyDown);
            // 
            // PosShortCutSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(306, 397);
            this.Controls.Add(this.gvShortCutSetting);
            this.Name = "PosShortCutSetting";
            this.Text = "快捷键设置";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ShortCutSettingNew_FormClosed);
            this.Load += new System.EventHandler(this.PosShortCutSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvShortCutSetting)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
    #endregion
}
