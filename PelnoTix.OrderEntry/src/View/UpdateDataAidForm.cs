using System;
using System.IO;
using System.Windows.Forms;
using TALVENO.Localhost.DAL;

namespace PelnoTix.View
{
    /// <summary>
    /// 初始化数据(更新中心):删除本地数据库后从服务器重新全量加载
    /// </summary>
    public class UpdateDataAidForm : OrderEntryLodingAidForm
    {
        private bool confirmed;

        public UpdateDataAidForm()
        {
            Text = "初始化数据";
            Load += UpdateDataAidForm_Load;
        }

        private void UpdateDataAidForm_Load(object sender, EventArgs e)
        {
            confirmed = MessageBox.Show("初始化将删除本机的下单数据并重新从服务器下载，是否继续？", "初始化数据", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
            if (!confirmed)
            {
                DialogResult = DialogResult.Cancel;
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            if (File.Exists(SQLiteDBHelpLocalhostDAL.DBFile))
            {
                File.Delete(SQLiteDBHelpLocalhostDAL.DBFile);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            if (confirmed)
            {
                base.OnShown(e);
            }
        }
    }
}
