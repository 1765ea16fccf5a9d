using System;
using System.Windows.Forms;
using WFPPublic;

namespace QualeNo
{
    /// <summary>
    /// 订单打印的启动插件(工作表 Memo 为 CUS_Assmbly:QualeNo.dll||QualeNo.PrintAction 时由 FormWork 加载):
    /// 按所选行的"工作"(工作名)和"名称"(工作简称)打开订单打印窗体
    /// </summary>
    public class PrintAction : ICustomAction
    {
        private Form mainform;
        private Form owner;
        private string workName;
        private string workJc;

        public Form MainForm
        {
            set { mainform = value; }
        }

        public Form Owner
        {
            set { owner = value; }
        }

        public string UserName
        {
            set { }
        }

        public string DBSwitch
        {
            set { }
        }

        public string WFPWorkTableName
        {
            set { }
        }

        /// <summary>
        /// 从调用者当前行取"工作"和"名称"
        /// </summary>
        public bool Initialize(params WFPParameter[] workTableParameters)
        {
            if (workTableParameters == null)
            {
                return false;
            }
            foreach (WFPParameter p in workTableParameters)
            {
                if (p.Name == "工作")
                {
                    workName = Convert.ToString(p.Value);
                }
                else if (p.Name == "名称")
                {
                    workJc = Convert.ToString(p.Value);
                }
            }
            return !string.IsNullOrEmpty(workName);
        }

        /// <summary>
        /// 打开订单打印窗体(主窗体是 MDI 容器时作为其子窗体)
        /// </summary>
        public bool DoAction()
        {
            PrintMainForm form = new PrintMainForm(workName, workJc);
            if (mainform != null && mainform.IsMdiContainer)
            {
                form.MdiParent = mainform;
                form.Show();
            }
            else
            {
                form.Show(owner);
            }
            return true;
        }
    }
}
