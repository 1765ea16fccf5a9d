using System.Windows.Forms;

namespace WFPPublic
{
    /// <summary>
    /// 插件(工作表 Memo 为 CUS_Assmbly:&lt;dll&gt;||&lt;class&gt; 时由 FormWork 加载)
    /// </summary>
    public interface ICustomAction
    {
        /// <summary>
        /// 当前程序主窗口
        /// </summary>
        Form MainForm { set; }
        /// <summary>
        /// 当前程序所属窗口
        /// </summary>
        Form Owner { set; }
        /// <summary>
        /// 当前登录用户
        /// </summary>
        string UserName { set; }
        /// <summary>
        /// 数据库连接参数
        /// </summary>
        string DBSwitch { set; }
        /// <summary>
        /// 调用者工作表名
        /// </summary>
        string WFPWorkTableName { set; }
        /// <summary>
        /// 初始化插件对象
        /// </summary>
        bool Initialize(params WFPParameter[] workTableParameters);
        /// <summary>
        /// 执行命令操作
        /// </summary>
        bool DoAction();
    }
}
