#region
using System.Data;

#endregion

namespace DortaRo {
    /// <summary>
    /// 订单退货接口定义
    /// </summary>
    public interface ITradeRefund {
        /// <summary>
        /// 向平台退货的操作
        /// </summary>
        /// <param name="drShop">店铺数据</param>
        /// <param name="drData">退货数据</param>
        /// <param name="runbatch">执行批次</param>
        /// <returns></returns>
        RefundResult RefundTrade(DataRow drShop, DataRow drData, string runbatch);
    }

    /// <summary>
    /// Failure is 0, so default(RefundResult) reads as Refund_Failure. In the other result enums, 0
    /// is unnamed.
    /// </summary>
    public enum RefundResultCode {
        Refund_Success = 1,
        Refund_Failure = 0
    }

    public struct RefundResult {
        public RefundResultCode resultCode; //返回结果码
        public string errMsg; //错误描述
        public string requestUrl; //系统请求Url
        public string responeStr; //响应字符串
    }
}
