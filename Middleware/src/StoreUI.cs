/*
 * Hosts a warehouse screen in which the grid and the log text box share one area and a button
 * toggles between them. Entering the body group box resets the log tab's date pickers to cover the
 * current day.
 */
using System;
using System.Windows.Forms;

namespace Middleware
{
    /// <summary>
    /// 仓库UI
    /// </summary>
    public partial class StoreUI : UserControl
    {

        #region 构造函数

        public StoreUI()
        {
            InitializeComponent();
        }
        #endregion

        #region 方法
        private void btn_Switch_Click(object sender, EventArgs e)
        {
            // Both controls are docked to fill groupBox_Data, so exactly one is shown; the log
            // text box starts hidden.
            if (dgv_Data.Visible)
            {
                dgv_Data.Visible = false;
                Autouplogs_txt.Visible = true;
            }
            else
            {
                dgv_Data.Visible = true;
                Autouplogs_txt.Visible = false;
            }
        }

       

        private void tsb_Exec_Click(object sender, EventArgs e)
        {

        }

        #endregion

     

       

        private void groupBox_Body_Enter(object sender, EventArgs e)
        {
            // Start is today at 00:00:00 and end is today at 23:59:59, reset on each Enter of the
            // body group box.
            this.dtpstime.Value = DateTime.Now.Date;
            this.dtpetime.Value = DateTime.Now.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
        }

        private void dgv_Data_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// 设置datagrid行首标记
        /// </summary>
        /// <param name="dg"></param>
        private static void SetDataGridHeader(DataGridView dg)
        {
            if (dg.Rows.Count <= 0) return;
            // Rows are numbered only while the first header is still empty, e.g. three rows get
            // "1", "2", "3"; the new-row placeholder stays blank.
            if (dg.Rows.Count > 0 && dg.Rows[0].HeaderCell.Value == null)
            {
                foreach (DataGridViewRow dr in dg.Rows)
                {
                    if (!dr.IsNewRow)
                        dr.HeaderCell.Value = (dr.Index + 1).ToString();
                    dg.RowHeadersWidth = 60;
                }
            }
        }

        private void tsbt_select_Click(object sender, EventArgs e)
        {

                
        }

        private void tsb_WLSelectAll_Click(object sender, EventArgs e)
        {


        }
    }
}
