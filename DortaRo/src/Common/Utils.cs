/*
 * Helpers that read an XML node's text and queue alert mails by inserting a row into a mail table
 * in the wfp database. Both mail methods build the same guarded T-SQL batch, escape caller text
 * through SqlQuote, run it through WFPConnection, and write any exception to a local log file
 * instead of throwing it.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;


namespace DortaRo.Common
{
    public class Utils
    {
        #region 返回XMLJSON
        /// <summary>
        /// 格式化父节点（文档）
        /// </summary>
        /// <param name="NodeName"></param>
        /// <returns></returns>
        public static string xmlNodeName(XmlNode node, string NodeName)
        {
            // Returns an empty string rather than null when the path matches no node; node itself
            // must not be null.
            string pname = "";
            if (node.SelectSingleNode(NodeName) != null)
            {
                pname = node.SelectSingleNode(NodeName).InnerText;
            }
            return pname;
        }

        #endregion

        /// <summary>
        /// Doubles single quotes so the value can sit inside a T-SQL string literal, and turns null
        /// into an empty string; for example, O'Brien becomes O''Brien.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// 邮件提醒公共方法
        /// </summary>
        /// <param name="zhu"></param>
        /// <param name="shopId"></param>
        /// <param name="data"></param>
        /// <param name="Message"></param>
        public static void InsertEmail(string zhu, string shopId, string data, out string Message)
        {
            // Assigned before the try so the out parameter is set on every path; after the call it
            // holds whatever ExecuteDataReader reports.
            Message = "";
            try
            {
                StringBuilder strError = new StringBuilder();
                // The insert runs only if an object named WFPUSER_InnerEmail exists in wfp's
                // sysobjects, so when the table is absent no row is written and no SQL error is
                // raised.
                strError.Append(string.Format("if  exists (select id from {0}..sysobjects where name = '{1}')   begin  ", "wfp", "WFPUSER_InnerEmail"));
                strError.Append(string.Format(" insert into {0}..{1} (Title,[Message],MailTo) ", "wfp", "WFPUSER_InnerEmail"));
                // Caller values pass through SqlQuote because they are spliced into quoted
                // literals; the timestamp is produced here in a fixed format.
                strError.Append(string.Format(" select  '出现串单问题，主账号：{0}','邮件来自服务器抓单故障，原因是同步订单串单引起的,店铺id：{1}时间{2}数据:{3}',", SqlQuote(zhu), SqlQuote(shopId), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlQuote(data)));
                strError.Append(string.Format("'alert1@mail.example;alert2@mail.example;alert3@mail.example;alert4@mail.example;alert5@mail.example'"));
                strError.Append(" end");
                var win = new WFPConnection();
                win.ExecuteDataReader(strError.ToString(), out  Message);
            }
            catch (Exception ex)
            {
                // Exceptions are appended to 邮件发送错误.log under the startup path and not rethrown,
                // so the caller carries on.
                Log.WriteLogs("", "", "发送邮件报错", "时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                                                 "错误信息：" + ex.Message,
                             Application.StartupPath + "\\邮件发送错误.log",
                             false);
            }

        }




        /// <summary>
        /// Builds the same guarded batch as InsertEmail, with a different title, message text and
        /// recipient list.
        /// </summary>
        public static void HttpTimeOutInsertEmail(string zhu, string shopId, string data, out string Message)
        {
            Message = "";
            try
            {
                StringBuilder strError = new StringBuilder();
                strError.Append(string.Format("if  exists (select id from {0}..sysobjects where name = '{1}')   begin  ", "wfp", "WFPUSER_InnerEmail"));
                strError.Append(string.Format(" insert into {0}..{1} (Title,[Message],MailTo) ", "wfp", "WFPUSER_InnerEmail"));
                strError.Append(string.Format(" select  '主账号：{0}','邮件来自服务器抓单故障，原因是同步订单请求进入catch里面,具体见数据,店铺id：{1}时间{2}数据:{3}',", SqlQuote(zhu), SqlQuote(shopId), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlQuote(data)));
                strError.Append(string.Format("'alert1@mail.example;alert3@mail.example;alert4@mail.example;alert5@mail.example;alert6@mail.example'"));
                strError.Append(" end");
                var win = new WFPConnection();
                win.ExecuteDataReader(strError.ToString(), out  Message);
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "发送邮件报错", "时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                                                 "错误信息：" + ex.Message,
                             Application.StartupPath + "\\邮件发送错误.log",
                             false);
            }

        }
    }
}
