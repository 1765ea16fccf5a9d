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
    /// </summary>
    public enum DeliveryResultCode
    {
        Delivery_Error = 4,
        Delivery_NotNeed = 2,
        Delivery_Success = 1,
        Delivery_Failure = 3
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
