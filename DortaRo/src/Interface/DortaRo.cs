/*
 * Declares the contracts for modifying trades and refunding Pp trades, and the value types that
 * carry their outcomes back to callers. Each modify or refund call takes a source DataRow and a
 * runbatch string, and reports messages and file paths through out structs or a returned struct.
 */
using System.Data;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Web.Services;
using DortaRo.Interface;
namespace DortaRo.Interface
{
    /// <summary>
    /// 修改订单基础类
    /// </summary>
    public interface IModifyTrade
    {
        void ModifyTradeInit(DataRow dr, string runbatch, out string arg_out);
        /// <summary>
        /// The DataSet is the return value, while messages and file paths come back separately
        /// through the out struct.
        /// </summary>
        DataSet GetModifyTrade(DataRow dr, out ModifyTrade_Result arg_out, string runbatch, string status);
        /// <summary>
        /// The table is returned, and a count is reported alongside it through the out parameter.
        /// </summary>
        DataTable GetFailRequest(string filename, out int DelTradeCount);
    }

    /// <summary>
    /// 修改订单基础返回结果
    /// </summary>
    public struct ModifyTrade_Result
    {
        public string errmsg;
        public string filepath;
        public string runmsg;
        public string filepath_base;
        public string IsStopRds;
    }

    public interface ITradePpRefund
    {
        RefundPpResult RefundPpTrade(DataRow drShop, DataRow drData, string runbatch);
    }

    public interface ITradePpRefunds
    {
        DataSet GetTradePpRefunds(DataRow dr, out PpRefund_Result refund_result, string runbatch, string status);
    }

    public struct PpRefund_Result
    {
        public string errmsg;
        public string filepath;
        public string runmsg;
        public string filepath_base;
    }

    public struct RefundPpResult
    {
        /// <summary>
        /// A default RefundPpResult has resultCode 0, which reads as Refund_Failure until success
        /// is set explicitly.
        /// </summary>
        public RefundPpResultCode resultCode;
        public string errMsg;
        public string requestUrl;
        public string responeStr;
    }
    public enum RefundPpResultCode
    {
        Refund_Success = 1,
        Refund_Failure = 0
    }
}
