/*
 * Sets an order's flag and seller memo through two API calls, appending new text to the existing
 * memo instead of replacing it. RemarksInit reads credentials and optional RDS routing from the
 * store row into fields and stores the request dictionary in req_dic. FlagRemarksInfo runs
 * RemarksInit lazily, fetches the order's current seller_memo with taobao.trade.fullinfo.get, and
 * skips the update when the memo already holds the text. Otherwise RemarkInfo sends
 * taobao.trade.memo.update with the combined memo, reusing and overwriting req_dic. Every outcome
 * is reported as a RemarkResult code and message, not as a thrown exception.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DortaRo;
using DortaRo.Common;
using System.Collections.Generic;

namespace EldaDor_TaoBao
{
    public class FlagRemarks : EdbDataCheck, IFlagRemarks
    {

        #region 公有变量
        const string colName_c = "check";
        const string colName_s = "状态";
        /// <summary>
        /// Passed as the third argument of every RetryApi call in this class.
        /// </summary>
        const string method = "post";

        private string secrets;
        private string app_key;
        private string seller_nick;
        private string session;
        private string url_jump;

        string isInvalidKey = string.Empty;
        #endregion

        #region 接口实现

        public void RemarksInit(DataRow dr, string runbatch)
        {
            Set(dr, "插旗备注", runbatch);

            var d = Init.InitRemark(dr);
            d.TryGetValue("secrets", out secrets);

            d.TryGetValue("app_key", out app_key);

            d.TryGetValue("seller_nick", out seller_nick);

            d.TryGetValue("session", out session);

            d.TryGetValue("url_jump", out url_jump);

            // RDS mode needs all of these: both the 旺旺ID and rdsid columns, a non-empty nick, 是否启用
            // exactly "1", and a non-empty server and rdsid. Nothing here sets isrdsproject back
            // to false.
            if (dr.Table.Columns.Contains("旺旺ID") && dr.Table.Columns.Contains("rdsid"))
            {
                nick = dr["旺旺ID"].ToString().Trim();
                if (!string.IsNullOrEmpty(nick))
                {
                    rds_addserver = dr["RDS服务器"].ToString().Trim();
                    rdsid = dr["rdsid"].ToString().Trim();
                    string isstart = dr["是否启用"].ToString().Trim();
                    string isactived = dr["是否激活"].ToString().Trim();
                    if (isstart == "1" && !string.IsNullOrEmpty(rds_addserver) && !string.IsNullOrEmpty(rdsid))
                    {
                        isrdsproject = true;
                    }
                }
            }
            // Stored so RemarkInfo can send it once the per-order fields are added.
            req_dic = d;
        }

        public RemarkResult FlagRemarksInfo(DataRow dr, DataRow drData, string runbatch)
        {
            var responeStr = string.Empty;
            var filepath = Application.ExecutablePath + "\\FlagRemark";
            RemarkResult result = new RemarkResult();
            try
            {
                // req_dic stays empty until RemarksInit stores a non-empty dictionary. After that,
                // later calls reuse that row's credentials and fields even when a different dr is
                // passed.
                if (req_dic.Count == 0)
                {
                    RemarksInit(dr, runbatch);
                }
                string requestUrl = "";
                string errMsg = "";
                string tid = drData["原始编号"].ToString();
                string flag = drData["旗帜代码"].ToString();
                string memo = drData["备注内容"].ToString();

                #region 查询当前备注信息
                // The read uses its own dictionary, leaving req_dic untouched. secrets is not
                // added here but passed to RetryApi directly.
                Dictionary<String, String> d = new Dictionary<string, string>();
                d["tid"] = tid;
                d["app_key"] = app_key;
                d["session"] = session;
                d["method"] = "taobao.trade.fullinfo.get";
                d["fields"] = "seller_memo,status,orders.refund_status,orders.title,created,is_lgtype";
                // The RDS nick, rdsid and server are added only to this query dictionary.
                if (isrdsproject)
                {
                    d["nick"] = nick;
                    d["rdsid"] = rdsid;
                    d["url"] = rds_addserver;
                }
                if (!string.IsNullOrEmpty(url_jump)) d.Add("url_jump", url_jump);

                responeStr = ElraTec.TaobaoJsonRestClient.RetryApi(d, "", method, retryMax, secrets, filepath, filepath, "tid", out result.requestUrl, out isInvalidKey);
                result.responeStr = responeStr;
                // Checked in order: the 不可以重试 prefix that ErrTran uses for stop reasons, an
                // invalid signature, a short <!--top body meaning the order was not found in this
                // store, then an empty or error_response body. Each sets 未执行 and returns without
                // updating.
                if (responeStr.Contains("不可以重试"))
                {
                    result.resultCode = RemarkResultCode.未执行;
                    var str = responeStr.Replace("不可以重试", "");
                    // Once the prefix is removed, a remainder of exactly invalid app key is
                    // swapped for a message about the store's app settings; any other remainder is
                    // returned as is.
                    if (str == "invalid app key")
                    {
                        result.responeStr = "店铺管理APP信息填写有误";
                    }
                    else
                    {
                        result.responeStr = str;
                    }
                    return result;
                }
                if (responeStr.Contains("Invalid signature"))
                {
                    result.resultCode = RemarkResultCode.未执行;
                    result.responeStr = "无效签名，请检查店铺管理中API信息";
                    return result;
                }

                if (responeStr.Length < 50 && responeStr.ToString().ToLower().Contains("<!--top"))
                {
                    result.resultCode = RemarkResultCode.未执行;
                    result.responeStr = string.Format("订单编号：{0} 未在该店铺中查询到", tid);
                    return result;
                }

                if (string.IsNullOrEmpty(responeStr) || responeStr.IndexOf("<error_response>") >= 0)
                {
                    result.resultCode = RemarkResultCode.未执行;
                    if (!string.IsNullOrEmpty(responeStr))
                    {
                        // sub_msg with sub_code is reported when a sub_msg node exists; otherwise
                        // msg with code.
                        if (responeStr.Contains("<sub_msg>")) errMsg = string.Format("接口调用错误:{0}{1}", DataHelper.GetNodeText(responeStr, "sub_msg"), DataHelper.GetNodeText(responeStr, "sub_code"));
                        else errMsg = string.Format("接口调用错误:{0}{1}", DataHelper.GetNodeText(responeStr, "msg"), DataHelper.GetNodeText(responeStr, "code"));
                    }
                    else
                    {
                        errMsg = "接口调用异常:" + responeStr;
                    }
                    result.responeStr = errMsg;
                    return result;
                }

                string systemMemo = "";

                systemMemo = DataHelper.GetNodeText(responeStr, "seller_memo");
                // GetNodeText's result is discarded when the tag is absent, so an order without a
                // memo starts from an empty string.
                if (!responeStr.Contains("<seller_memo>")) systemMemo = "";

                // This is a substring test. An existing memo AB with new text B needs no update
                // and reports success, with requestUrl reused to carry the explanation. An empty
                // new memo always matches.
                if (systemMemo.Contains(memo))
                {
                    result.resultCode = RemarkResultCode.成功;
                    result.responeStr = "更新成功";
                    result.requestUrl = "淘宝店铺备注信息已包含软件备注信息，不需要更新";
                    return result;
                }

                // Appended without a separator: existing A plus new B is sent as AB.
                memo = systemMemo + memo;
                #endregion
                result = RemarkInfo(tid, flag, memo, out errMsg);
            }
            catch (Exception ex)
            {
                // The log name is built from the local filepath under the executable path. The raw
                // response is logged, and the result is 系统异常.
                Log.WriteLogs("订单插旗备注", "", "插旗备注数据", "异常信息：" + ex.Message + "原始数据:" + responeStr, filepath + "订单插旗备注异常", false);
                result.resultCode = RemarkResultCode.系统异常;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Relies on the fields RemarksInit sets, so RemarksInit must have run, directly or through
        /// FlagRemarksInfo. Each call overwrites tid, flag, memo and method in the shared req_dic.
        /// </summary>
        public RemarkResult RemarkInfo(string tid, string flag, string memo, out string errMsg)
        {
            RemarkResult result = new RemarkResult();
            errMsg = "";
            var responeStr = "";
            try
            {
                req_dic["tid"] = tid;
                req_dic["flag"] = flag;
                req_dic["memo"] = memo;
                req_dic["method"] = "taobao.trade.memo.update";
                if (!string.IsNullOrEmpty(url_jump)) req_dic["url_jump"] = url_jump;

                responeStr = ElraTec.TaobaoJsonRestClient.RetryApi(req_dic, string.Empty, method, retryMax, secrets, filename, filename, "", out result.requestUrl, out isInvalidKey);
                result.responeStr = responeStr;
                // Every response, successful or not, goes to downInfoHandler.PostMsg before it is
                // examined.
                downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, tid, result.requestUrl, responeStr);
                // Same checks as the query step except the short <!--top one; any response that is
                // not an error counts as success.
                if (responeStr.Contains("不可以重试"))
                {
                    result.resultCode = RemarkResultCode.未执行;
                    var str = responeStr.Replace("不可以重试", "");
                    if (str == "invalid app key")
                    {
                        result.responeStr = "店铺管理APP信息填写有误";
                    }
                    else
                    {
                        result.responeStr = str;
                    }
                    return result;
                }
                if (responeStr.Contains("Invalid signature"))
                {
                    result.resultCode = RemarkResultCode.未执行;
                    result.responeStr = "无效签名，请检查店铺管理中API信息";
                    return result;
                }

                if (string.IsNullOrEmpty(responeStr) || responeStr.IndexOf("<error_response>") >= 0)
                {
                    result.resultCode = RemarkResultCode.未执行;
                    // Here the error text is stored in result.errMsg as well as responeStr.
                    if (responeStr.Contains("<sub_msg>")) result.errMsg = string.Format("接口调用错误:{0}{1}", DataHelper.GetNodeText(responeStr, "sub_msg"), DataHelper.GetNodeText(responeStr, "sub_code"));
                    else result.errMsg = string.Format("接口调用错误:{0}{1}", DataHelper.GetNodeText(responeStr, "msg"), DataHelper.GetNodeText(responeStr, "code"));
                    result.responeStr = result.errMsg;
                }
                else
                {
                    result.resultCode = RemarkResultCode.成功;
                    result.responeStr = "更新成功";
                }
                return result;
            }
            catch (Exception ex)
            {
                Log.WriteLogs("订单插旗备注", "", "插旗备注数据", "异常信息：" + ex.Message + "原始数据:" + responeStr, filename + "订单插旗备注异常", false);
                result.resultCode = RemarkResultCode.系统异常;
                return result;
            }
        }

        #endregion

        /// <summary>
        /// Set by RemarksInit; when true, the memo query is sent with nick, rdsid and
        /// rds_addserver.
        /// </summary>
        private bool isrdsproject = false;
        private string rds_addserver = string.Empty;
        private string rdsid = string.Empty;
        private string nick = string.Empty;
        /// <summary>
        /// Starts empty, and that emptiness is what makes FlagRemarksInfo call RemarksInit.
        /// </summary>
        private Dictionary<string, string> req_dic = new Dictionary<string, string>();
    }
}
