using System.Windows.Forms;
using WFPPublic;
using VelraVia.UI;

namespace VelraVia
{
    /// <summary>
    /// wfp.exe 插件:工作“订单处理”(WK_USR_T0915)中的链接按钮打开订单处理窗口(work table Memo
    /// CUS_Assmbly:VelraVia.dll||VelraVia.OrderHandlingAction)。窗口已开着时只把它调到前面。
    /// </summary>
    public class OrderHandlingAction : ICustomAction
    {
        private Form mainForm;
        private Form owner;

        public Form MainForm { set { mainForm = value; } }
        public Form Owner { set { owner = value; } }
        public string UserName { set { } }
        public string DBSwitch { set { } }
        public string WFPWorkTableName { set { } }

        /// <summary>
        /// 打开的订单处理窗口
        /// </summary>
        public static OrderHandlingForm Current { get; private set; }

        public bool Initialize(params WFPParameter[] workTableParameters)
        {
            return true;
        }

        public bool DoAction()
        {
            if (Current != null && !Current.IsDisposed)
            {
                Current.Activate();
                return true;
            }
            OrderHandlingForm form = new OrderHandlingForm();
            Form host = mainForm ?? owner;
            if (host != null && host.IsMdiContainer)
            {
                form.MdiParent = host;
                form.WindowState = FormWindowState.Maximized;
            }
            else if (host != null)
            {
                form.Owner = host;
            }
            form.FormClosed += (s, e) => Current = null;
            Current = form;
            form.Show();
            return true;
        }
    }
}
