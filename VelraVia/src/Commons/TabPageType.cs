/*
 * Outer tab page kinds, each with a Description attribute for display text and implicit values 0
 * to 4.
 */
using System.ComponentModel;

namespace VelraVia.Commons
{
    /// <summary>
    /// 外层TabPage类型
    /// </summary>
    public enum TabPageType
    {
        [Description("未审核")]APPROVAL,
        [Description("已审核")]APPROVALED,
        [Description("未通过")]INTERCEPT,
        [Description("非SAP订单确认")]NON_Payment,
        [Description("新订单")]NEW
    }
}
