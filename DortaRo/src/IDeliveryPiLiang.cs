#region
using System.Collections.Generic;
using System.Data;
#endregion
namespace DortaRo
{
    /// <summary>
    /// 发货接口定义
    /// </summary>
    public interface IDeliveryPiLiang
    {
        /// <summary>
        /// 向平台提交发货信息
        /// </summary>
        /// <param name="drShop">店铺数据</param>
        /// <param name="dsData">发货数据</param>
        /// <param name="runbatch">执行批次</param>
        /// <returns></returns>
        Dictionary<string,DeliveryResultPiLiang> DeliveryTradePL(DataRow drShop, DataTable dsData, string runbatch);
    }

    /// <summary>
    /// Uses the same numbers as DeliveryResultCode, so casting between the two enums through int
    /// keeps the meaning.
    /// </summary>
    public enum DeliveryResultCodePiLiang
    {
        Delivery_Error = 4,
        Delivery_NotNeed = 2,
        Delivery_Success = 1,
        Delivery_Failure = 3,

        // The plug-ins' own names, with the number of their meaning.
        成功 = 1,
        无需发货 = 2, 系统已发货 = 2,
        失败 = 3, 发货失败 = 3,
        未发货 = 4, 订单获取错误 = 4
    }

    //批量发货返回值
    public struct DeliveryResultPiLiang
    {
        /// <summary>
        /// default(DeliveryResultPiLiang) has resultCode 0, which is not a named member.
        /// </summary>
        public DeliveryResultCodePiLiang resultCode; //返回结果码
        public string orderStatus; //订单状态
        public string errMsg; //错误描述
        public string requestUrl; //系统请求Url
        public string responeStr; //响应字符串
    }
}
