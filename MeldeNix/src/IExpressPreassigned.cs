/*
 * Contract for carrier-specific pre-assignment: one method checks a single row for a captcha, the
 * other fetches waybill numbers for a whole table, with errors returned through out strings.
 */
using System.Data;
namespace MeldeNix
{
    /// <summary>
    /// 根据物流公司进行预分单的操作
    /// </summary>
    public interface IExpressPreassigned
    {
        bool IsValidateCaptcha(DataRow row, out string errMessage);//判断采集单下是否有验证码  返回ture有，false没有
        void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express,out string errorMsg); //批量获取运单号
    }
}
