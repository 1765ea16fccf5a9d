using System;
using System.Windows.Forms;
using WFPPublic;

namespace BravaRio
{
    /// <summary>
    /// 财务窗体的启动插件(工作表 Memo 为 CUS_Assmbly:BravaRio.dll||BravaRio.FinanceAction 时由 FormWork 加载):
    /// 按所选行的"窗体"(类名)和"类型"(零售 retail、分销 distribution、货到付款 cashondelivery)打开财务窗体
    /// </summary>
    public class FinanceAction : ICustomAction
    {
        private Form mainform;
        private Form owner;
        private string username;
        private string formName;
        private string billType;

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
            set { username = value; }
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
        /// 从调用者当前行取"窗体"和"类型"
        /// </summary>
        public bool Initialize(params WFPParameter[] workTableParameters)
        {
            if (workTableParameters == null)
            {
                return false;
            }
            foreach (WFPParameter p in workTableParameters)
            {
                if (p.Name == "窗体")
                {
                    formName = Convert.ToString(p.Value);
                }
                else if (p.Name == "类型")
                {
                    billType = Convert.ToString(p.Value);
                }
            }
            return !string.IsNullOrEmpty(formName);
        }

        /// <summary>
        /// 打开窗体:窗体按类型设置 OpeType(导入窗体为 FrmType)后调用 ControlInitial
        /// </summary>
        public bool DoAction()
        {
            if (!string.IsNullOrEmpty(username))
            {
                Utility.LoginUser = username;
            }
            Type type = typeof(FinanceAction).Assembly.GetType("BravaRio." + formName, false, true);
            if (type == null || !typeof(Form).IsAssignableFrom(type))
            {
                MyHelper.ShowMessage("提示", "窗体[" + formName + "]不存在！", "提示");
                return false;
            }
            Form form = (Form)Activator.CreateInstance(type);
            FrmBase frmBase = form as FrmBase;
            if (frmBase != null && !string.IsNullOrEmpty(billType))
            {
                frmBase.OpeType = (Common.Common.BillType)Enum.Parse(typeof(Common.Common.BillType), billType, true);
            }
            FrmImportCsv frmImport = form as FrmImportCsv;
            if (frmImport != null)
            {
                frmImport.FrmType = billType;
            }
            System.Reflection.MethodInfo controlInitial = type.GetMethod("ControlInitial", Type.EmptyTypes);
            if (controlInitial != null)
            {
                controlInitial.Invoke(form, null);
            }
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
