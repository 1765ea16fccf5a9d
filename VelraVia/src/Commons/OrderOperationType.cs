using System.ComponentModel;

namespace VelraVia.Commons
{
    /// <summary>
    /// 订单操作类型
    /// </summary>
    public enum OrderOperationType
    {
        /// <summary>
        /// 确认
        /// </summary>
        [Description("确认")]QR,
        /// <summary>
        /// 非SAP订单确认
        /// </summary>
        [Description("非SAP订单确认")]FQR,
        /// <summary>
        /// 取消发货
        /// </summary>
        [Description("取消发货")]QXFH
    }
}
