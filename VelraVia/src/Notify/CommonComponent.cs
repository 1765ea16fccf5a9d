using TALVENO.Server.BLL;

namespace VelraVia.Notify
{
    /// <summary>
    /// 异步业务操作的公共框架(execution/execover/CalculatePrimeAsync),即 TALVENO 的 AsynchronousServerBLL。
    /// </summary>
    public class CommonComponent : AsynchronousServerBLL
    {
        /// <summary>
        /// 界面线程正在等待提交中的保存(CheckCanDel/CheckCanRuning 置位)。完成通知是异步投递的,
        /// 保存结果由工作线程上的 execover 写入,所以等待期间不会互相阻塞。
        /// </summary>
        public static bool isInvoke = false;
    }
}
