using System;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using WFPPublic;

namespace bririTra
{
    /// <summary>
    /// 数据同步平台：打开所选的同步窗体（工作表 Memo 为 CUS_Assmbly:bririTra.dll||bririTra.SyncScreens 的插件）。
    /// 所选行的“窗体”列是窗体的类名；窗体拿到 WT_USR_T2018_01 的店铺信息后，作为主窗口的子窗口打开。
    /// </summary>
    public class SyncScreens : ICustomAction
    {
        private Form mainForm;
        private Form owner;
        private string screen;

        public Form MainForm { set { mainForm = value; } }
        public Form Owner { set { owner = value; } }
        public string UserName { set { } }
        public string DBSwitch { set { } }
        public string WFPWorkTableName { set { } }

        public bool Initialize(params WFPParameter[] workTableParameters)
        {
            screen = null;
            if (workTableParameters == null) return false;
            foreach (WFPParameter p in workTableParameters)
            {
                if (p.Name == "窗体" && p.Value != null) screen = p.Value.ToString();
            }
            return !string.IsNullOrEmpty(screen);
        }

        public bool DoAction()
        {
            // 程序版本（同步引擎的 SysInfo.Version，如 016 的宿主程序取自它的 version 设置）
            string version = ConfigurationManager.AppSettings["version"];
            if (!string.IsNullOrEmpty(version)) DortaRo.SysInfo.Version = version;

            Form parent = mainForm ?? owner;
            if (parent != null)
            {
                foreach (Form child in parent.MdiChildren)
                {
                    if (child.GetType().Name == screen)
                    {
                        child.Activate();
                        return true;
                    }
                }
            }
            try
            {
                Form form = Open(screen, new DAL.ClientTrade().GetShopInfo());
                if (form == null) return false;
                if (parent != null && parent.IsMdiContainer) form.MdiParent = parent;
                form.WindowState = FormWindowState.Maximized;
                form.Show();
            }
            catch (Exception ex)
            {
                // 已处理：不再按普通链接打开插件表
                MessageBox.Show(ex.Message, "数据同步平台", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return true;
        }

        /// <summary>
        /// 按类名建同步窗体
        /// </summary>
        public static Form Open(string screen, DataSet shops)
        {
            switch (screen)
            {
                case "GetOrder": return new GetOrder(shops);
                case "GetDelersOrders": return new GetDelersOrders(shops);
                case "Delivery": return new Delivery(shops);
                case "FlagRemarks": return new FlagRemarks(shops);
                case "OrderMonitor": return new OrderMonitor(shops);
                case "UpdateGoods": return new UpdateGoods(shops);
                case "CategoryRun": return new CategoryRun(shops);
                case "InvoiceConfirm": return new InvoiceConfirm(shops);
                default: return null;
            }
        }
    }
}
