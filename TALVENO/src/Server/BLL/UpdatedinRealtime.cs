using System;
using System.Collections.Generic;
using System.Threading;

namespace TALVENO.Server.BLL
{
    /// <summary>
    /// 实时更新本地数据:在调用线程上等待一次同步完成
    /// </summary>
    public class UpdatedinRealtime
    {
        /// <summary>
        /// 增量更新全部本地数据,出错时error为错误信息
        /// </summary>
        public void Update(ref string error)
        {
            error = Run(new List<SynchronizationDataServerBLL.SynchronizationData> { SynchronizationDataServerBLL.SynchronizationData.全部 });
        }

        /// <summary>
        /// 重新更新分销权限(分销商、员工分销商权限、品牌等级、无权品牌、仓库对照、分销商等级价格)
        /// </summary>
        public void UpdateFX()
        {
            Run(new List<SynchronizationDataServerBLL.SynchronizationData> {
                SynchronizationDataServerBLL.SynchronizationData.分销商信息,
                SynchronizationDataServerBLL.SynchronizationData.员工分销商权限信息,
                SynchronizationDataServerBLL.SynchronizationData.分销产品牌等级对照表信息,
                SynchronizationDataServerBLL.SynchronizationData.分销商无权品牌表信息,
                SynchronizationDataServerBLL.SynchronizationData.分销商仓库对照表,
                SynchronizationDataServerBLL.SynchronizationData.分销商等级价格对照表 });
        }

        private static string Run(List<SynchronizationDataServerBLL.SynchronizationData> items)
        {
            SynchronizationDataServerBLL bll = new SynchronizationDataServerBLL();
            bll.Synchronizationdata = items;
            ManualResetEvent done = new ManualResetEvent(false);
            string error = "";
            bll.CalculatePrimeCompleted += (s, e) =>
            {
                if (e.Error != null) error = e.Error.Message;
                done.Set();
            };
            // 事件在线程池上回调,不经过界面线程(调用方可能就是界面线程)
            SynchronizationContext saved = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                bll.CalculatePrimeAsync(Guid.NewGuid());
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(saved);
            }
            done.WaitOne();
            if (error == "" && !string.IsNullOrEmpty(bll.err)) error = bll.err;
            return error;
        }
    }
}
