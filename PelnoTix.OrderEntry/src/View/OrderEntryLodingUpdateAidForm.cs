using System.Collections.Generic;
using TALVENO.Server.BLL;

namespace PelnoTix.View
{
    /// <summary>
    /// 添加产品前更新数据(辅助功能):增量同步产品、库存、价格相关的本地数据
    /// </summary>
    public class OrderEntryLodingUpdateAidForm : OrderEntryLodingAidForm
    {
        public OrderEntryLodingUpdateAidForm()
        {
            Text = "更新数据";
        }

        protected override List<SynchronizationDataServerBLL.SynchronizationData> SynchronizationItems()
        {
            return new List<SynchronizationDataServerBLL.SynchronizationData> {
                SynchronizationDataServerBLL.SynchronizationData.产品相关,
                SynchronizationDataServerBLL.SynchronizationData.产品库存信息表,
                SynchronizationDataServerBLL.SynchronizationData.分销商等级价格对照表,
                SynchronizationDataServerBLL.SynchronizationData.客户等级价格对照表,
                SynchronizationDataServerBLL.SynchronizationData.组合套装相关产品 };
        }
    }
}
