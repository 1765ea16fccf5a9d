/*
 * A sample button plugin that fulfils the ICustomAction contract: the host sets its properties,
 * calls Initialize and then DoAction. Initialize accepts any input, and DoAction opens a new Form1
 * as a modal dialog over the window given through Owner.
 */
using WFPPublic;
using System.Windows.Forms;
namespace WFPCSWork
{
    /// <summary>
    ///  按钮插件测试
    /// </summary>
    public class CmdButPlugdemo : WFPPublic.ICustomAction
    {
        /// <summary>
        /// Backing fields are filled only through the write-only properties below, and of these
        /// DoAction reads only owner.
        /// </summary>
        private Form mainform;
        private Form owner;
        private string username;
        private string dbswitch;
        private string worktablename;

        /// <summary>
        /// 当前程序主窗口
        /// </summary>
        public Form MainForm
        {
            set
            {
                mainform = value;
            }
        }

        /// <summary>
        /// 当前程序所属窗口
        /// </summary>
        public Form Owner
        {
            set
            {
                owner = value;
            }
        }

        /// <summary>
        /// 当前登录用户
        /// </summary>
        public string UserName
        {
            set
            {
                username = value;
            }
        }

        /// <summary>
        /// 数据库连接参数
        /// </summary>
        public string DBSwitch
        {
            set
            {
                dbswitch = value;
            }
        }

        /// <summary>
        /// 预留对象
        /// </summary>
        public object ObjTag { get; set; }

        /// <summary>
        /// 调用者工作表名
        /// </summary>
        public string WFPWorkTableName
        {
            set
            {
                worktablename = value;
            }
        }

        /// <summary>
        /// 初始化插件对象
        /// </summary>
        /// <param name="workTableParameters">传入的参数列表</param>
        /// <returns>校验结果：true通过，false不通过</returns>
        public bool Initialize(params WFPPublic.WFPParameter[] workTableParameters)
        {

            // No parameter is checked, so initialization passes for any input, including a null
            // array.
            return true;
        }

        /// <summary>
        /// 执行命令操作
        /// </summary>
        /// <returns>是否执行成功</returns>
        public bool DoAction()
        {
            Form1 fm = new Form1();
            // ShowDialog blocks until the dialog closes, so DoAction returns only afterwards, and
            // it reports success however the dialog was closed.
            fm.ShowDialog(owner);
            return true;
        }
    }
}
