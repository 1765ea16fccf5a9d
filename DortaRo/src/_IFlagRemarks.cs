#region
using System.Data;

#endregion

namespace DortaRo {
    public interface IFlagRemarks {
        RemarkResult FlagRemarksInfo(DataRow dr, DataRow drData, string runbatch);
    }

    /// <summary>
    /// Failure is 2 and Error is 3, which is the reverse of the delivery result codes, where
    /// Failure is 3.
    /// </summary>
    public enum RemarkResultCode {
        Remark_Failure = 2,
        Remark_Success = 1,
        Remark_Error = 3,

        // The Taobao plug-in's names for the same outcomes (OPRemark counts more than 1 as failed).
        成功 = 1, 未执行 = 2, 系统异常 = 3
    }

    //标记订单返回值
    public struct RemarkResult {
        public RemarkResultCode resultCode; //返回结果码
        public string errMsg; //错误描述
        public string requestUrl; //系统请求Url
        public string responeStr; //响应字符串
    }
}
