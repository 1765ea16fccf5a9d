#region
using System.Data;
#endregion
namespace DortaRo
{
    /// <summary>
    /// 发货接口定义
    /// </summary>
    public interface IDelivery
    {
        /// <summary>
        /// 向平台提交发货信息
        /// </summary>
        /// <param name="drShop">店铺数据</param>
        /// <param name="drData">发货数据</param>
        /// <param name="runbatch">执行批次</param>
        /// <returns></returns>
        DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch);
    }

    /// <summary>
    /// The numbers are explicit and differ from declaration order. Stored or cast values depend on
    /// them: Success 1, NotNeed 2, Failure 3, Error 4.
    /// The plug-ins name the same four outcomes in their own words; each name below carries the
    /// number of its meaning (the engine counts 2 or less as shipped).
    /// </summary>
    public enum DeliveryResultCode
    {
        Delivery_Error = 4,
        Delivery_NotNeed = 2,
        Delivery_Success = 1,
        Delivery_Failure = 3,

        // 发货成功
        SUCCESS = 1, Success = 1, success = 1, OK = 1, 成功 = 1, 发货成功 = 1,
        // 已发货 / 无需发货
        DELIVERED = 2, NoNeed = 2, 无需发货 = 2, 已发货 = 2, 已经发货 = 2, needSign = 2, LocalSHOrder = 2,
        StatusNoAllowed = 2, 可重发 = 2,
        // 发货失败 (订单状态不允许、订单号不对、发货被拒)
        Fail = 3, failed = 3, 失败 = 3, 维护失败 = 3, availableUpdate = 3, IsDeliveryed = 3, PayError = 3,
        INVALID = 3, INCOMPLETE = 3, 与请求状态不符 = 3, 发货失败_订单状态错误 = 3,
        // 异常 (接口出错、无法取得订单状态)
        Error = 4, ERROR = 4, WrongOccurs = 4, OrderError = 4, needCheck = 4, BANNED = 4, 异常 = 4, 发货异常 = 4,
        接口返回错误 = 4, 非规定返回 = 4
    }

    //发货返回值
    public struct DeliveryResult
    {
        /// <summary>
        /// default(DeliveryResult) has resultCode 0, which matches no named member.
        /// </summary>
        public DeliveryResultCode resultCode; //返回结果码
        public string orderStatus; //订单状态
        public string errMsg; //错误描述
        public string requestUrl; //系统请求Url
        public string responeStr; //响应字符串
    }
}
