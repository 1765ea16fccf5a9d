/*
 * Inner tab page kinds with explicit values 0 through 10. Only the members from Log onward carry a
 * Description attribute with display text.
 */
using System.ComponentModel;

namespace VelraVia.Commons
{
    /// <summary>
    /// 内层TabPage类型
    /// </summary>
    public enum InnerTabPageType
    {
        OrderDetail=0,
        SuitDetail=1,
        Promotion=2,
        MergeHistory=3,
        OnlineOriginal=4,
        OperateLog=5,
        [Description("同步日志")]Log=6,
        [Description("支付详情")]PaymentDetail=7,
        [Description("商品库存")]ProStroage=8,
        [Description("订单总览")]Summary=9,
        [Description("发票信息")]Invoice=10
    }
}
