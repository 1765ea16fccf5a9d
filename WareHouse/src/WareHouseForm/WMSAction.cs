using System.Windows.Forms;
using WFPPublic;

namespace WareHouse.WareHouseForm
{
    /// <summary>
    /// 从 wfp.exe 打开“第三方物流”（WMS）：FormWork 在链接到 Memo 为 CUS_Assmbly:WareHouse.dll||WareHouse.WareHouseForm.WMSAction
    /// 的工作表时创建它，传入登录用户和数据库。WMS 在主窗口里作为子窗口打开（已打开的激活它）。
    /// </summary>
    public class WMSAction : ICustomAction
    {
        private Form mainForm;
        private Form owner;
        private string userName = "";
        private string dbSwitch = "";
        private string workTableName = "";

        public Form MainForm { set { mainForm = value; } }
        public Form Owner { set { owner = value; } }
        public string UserName { set { userName = value; } }
        public string DBSwitch { set { dbSwitch = value; } }
        public string WFPWorkTableName { set { workTableName = value; } }

        /// <summary>
        /// 打开的窗体（测试和调用方用）
        /// </summary>
        public WMS Form { get; private set; }

        public bool Initialize(params WFPParameter[] workTableParameters)
        {
            return true;
        }

        public bool DoAction()
        {
            if (mainForm != null && mainForm.IsMdiContainer)
            {
                foreach (Form child in mainForm.MdiChildren)
                {
                    if (child is WMS && !child.IsDisposed)
                    {
                        Form = (WMS)child;
                        child.Activate();
                        return true;
                    }
                }
            }
            // FormWork hands over the database name; the WMS calls append the switch in the server's
            // form 'AGT_TRAD.','<database>.<schema>.' (标杆 reads the database name out of it).
            string db = dbSwitch;
            if (!db.Contains("AGT_TRAD."))
            {
                db = "'AGT_TRAD.','" + db + ".dbo.'";
            }
            Form = new WMS(userName, userName, db, "");
            if (mainForm != null && mainForm.IsMdiContainer)
            {
                Form.MdiParent = mainForm;
                Form.WindowState = FormWindowState.Maximized;
            }
            else if (owner != null)
            {
                Form.Owner = owner;
            }
            Form.Show();
            return true;
        }
    }
}
