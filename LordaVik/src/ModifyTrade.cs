 /*
  * Downloads modified orders for one store row from a remote JSON order-search API into a
  * DataTable. GetModifyTrade drives the run: ModifyTradeInit reads credentials and dates from the
  * row and checks permissions, then a probe request reads the window's order total. Either
  * GetTradeData pages through the whole window, or the window is cut into segments, and each
  * segment is probed and halved until its total fits the configured maximum. GetResponseData signs
  * and sends every request, and GetTradeData appends each page to the shared MyTradeList field
  * using the TradeDic column map.
  */
 using System;
 using System.Collections.Generic;
 using System.Data;
 using System.Linq;
 using System.Text;
 using System.Web;
 using System.Windows.Forms;
 using System.Xml;
 using System.Xml.Serialization;
 using DortaRo;
 using DortaRo.Json;
 using DortaRo.Interface;
 using DortaRo.Common;


namespace LordaVik
{
    /// <summary>
    /// 订单下载_Modify
    /// </summary>
    public class ModifyTrade:EdbDataCheck,IModifyTrade
    {
        #region 对象声明


        private const string V = "2.0";
        private const string URL = "http://gw.api.360buy.com/routerjson?";
        private const string method = "360buy.order.search";
        /// <summary>
        /// Holds the order_total from the most recent probe. The run message reports it, so in the
        /// split path it reflects the last segment probed.
        /// </summary>
        private int totalcount = 0;
        private int page = 1;
        private int page_Max = 0;
        /// <summary>
        /// Orders requested per page. GetTradeData also passes it to GetPageCount to work out how
        /// many pages to fetch.
        /// </summary>
        private int page_size = 100;


        #region  请求参数
        string app_key;
        string access_token;
        string app_secret;
        string SellerType;
        string start_date;
        string end_date;
        #endregion
        /// <summary>
        /// Result table shared by GetTradeData across every page and segment. GetModifyTrade
        /// recreates it at the start of each run.
        /// </summary>
        DataTable MyTradeList;
        Dictionary<string, string> TradeDic = new Dictionary<string, string>();
      
               #endregion
        /// <summary>
        /// Rebuilds TradeDic from the two parallel arrays. TradeDic is passed to AddList for every
        /// fetched page, so keys and columns must stay aligned and this must run before
        /// GetTradeData.
        /// </summary>
        private void Dic()
        {
            string[] keys = { "order_id", "order_state", "order_start_time", "modified", "payment_confirm_time" };
            string[] columns = { "订单编号", "订单状态", "订单创建时间", "订单修改时间", "订单付款时间" };
            TradeDic = DortaRo.EdbDataCheck.MakeDic(columns, keys);
        }

        /// <summary>
        /// 接收参数赋值路径等
        /// </summary>
        public void ModifyTradeInit(System.Data.DataRow dr, string runbatch, out string arg_out)
        {
            // Sets up the run context, including filename, filepath and filepath_base, which later
            // logging and file creation rely on.
            base.Set(dr, "订单下载_Modify", runbatch);
            filename_list = filepath_base + "订单下载_Modify";
            Dictionary<string, string> dd = Init.InitTradeList(dr);
            dd.TryGetValue("access_token", out access_token);
            dd.TryGetValue("app_key", out app_key);
            dd.TryGetValue("app_secret", out app_secret);
            dd.TryGetValue("sellerType", out SellerType);
            dd.TryGetValue("start_date", out start_date);
            dd.TryGetValue("end_date", out end_date);
            dd["format"] = "json";
            dd.Remove("sellerType");
            dd.Remove("order_state");
            dd["method"] = method;
            dd["v"] = V;
            // A non-empty arg_out means the credential check failed. GetModifyTrade passes its
            // errmsg here and skips the whole fetch when it is set.
            Check.CheckRight(access_token, app_key, app_secret, filename, "", URL, out arg_out);
            if (!string.IsNullOrEmpty(arg_out))
            {
                Log.WriteLogs("京东2权限检查", "", "京东2权限检查", arg_out, filename + @"\京东2权限检查", false);   
            }
        
           
        }
       
        /// <summary>
        /// Returns a DataSet holding MyTradeList, or null when any exception escapes. In the null
        /// case arg_out.errmsg carries the exception text and runmsg is cleared.
        /// </summary>
        public DataSet GetModifyTrade(DataRow dr,out ModifyTrade_Result arg_out,string runbatch,string status)
        {
            List<string> List = new List<string>();
            DataSet ds = new DataSet();
            MyTradeList = DataSchemas.SetTradeModifyDt();
            arg_out = new ModifyTrade_Result();
            StringBuilder strout = new StringBuilder("");
            ModifyTradeInit(dr, runbatch, out arg_out.errmsg);
            arg_out.filepath = filepath;
            FileIO.CreateFilePath(filepath);
            string RequestUrl = "";         
            Dic();
            try
            {
                if (!string.IsNullOrEmpty(arg_out.errmsg))
                {
                    Log.WriteLogs("京东2权限检查", "", "京东2权限检查", arg_out.errmsg, filename + @"\京东2权限检查", false);
                }
                else
                {
                  // Request parameter dictionary passed to every GetResponseData call in this run.
                  // GetResponseData edits it in place, so sign and timestamp are overwritten on
                  // each request.
                  Dictionary<string, string> dd = Init.InitTradeList(dr);
                  string optional_fields = @"order_id,order_state,order_start_time,modified,payment_confirm_time";
                  // Passed in the optional_fields position for probe requests, so a probe asks
                  // only for order_id, which is enough to read order_total.
                  string dataType = @"order_id";//创建时间：order_start_time；修改时间：modified；付款时间payment_confirm_time
                  string cut_date_mi = "0";//重叠时间，用于修改时间的订单
                  // Largest order total a single window may hold before it is split. "0" means no
                  // limit.
                  string page_size_max = "0";//单个时间段，最大允许值
                  if (dr.Table.Columns.Contains("订单延时时间"))
                  {
                      cut_date_mi = string.IsNullOrEmpty(dr["订单延时时间"].ToString()) ? "0" : dr["订单延时时间"].ToString();//重叠时间，用于修改时间的订单
                  }
                  if (dr.Table.Columns.Contains("订单总条数"))
                  { 
                      page_size_max = string.IsNullOrEmpty(dr["订单总条数"].ToString()) ? "0" : dr["订单总条数"].ToString();
                  }

                  Trade trade = new Trade();
                  string response = string.Empty;
                  int page = 1;
                  totalcount = 0;
                  string reString1 = string.Empty;
                  // Writes back to the start_date field, so the widened start is used by the probe
                  // and by every later fetch or cut.
                  this.start_date = Convert.ToDateTime(start_date).AddMinutes(-Convert.ToInt32(cut_date_mi)).ToString("yyyy-MM-dd HH:mm:ss");  
                  response = GetResponseData(dd, method, access_token, app_key, app_secret, start_date, end_date, dataType, page, page_size, status, "0", out RequestUrl);
                  reString1 = Newtonsoft.Json.JsonConvert.DeserializeXmlNode((response.ToString())).OuterXml;
                  totalcount = EdbDataCheck.Gettotalcount(reString1, "order_total");
                  //当单个时间段，最大允许值,为空或等于0时 走之前的逻辑
                  if (cut_date_mi == "0" && page_size_max == "0")
                  {
                      // The window's probed total is passed to GetTradeData as the count from
                      // which the page count is derived.
                      GetTradeData(dd, method, start_date, end_date, optional_fields, status, totalcount, "0", out RequestUrl);
                  }
                  else
                  {
                      // The limit is compared against the count of the whole window. If only the
                      // overlap was set, page_size_max stays "0" and the whole window is fetched
                      // without splitting.
                      if (page_size_max == "0" || totalcount <= Convert.ToInt32(page_size_max))//当单个时间段，最大允许值
                      {
                          GetTradeData(dd, method, start_date, end_date, optional_fields, status, totalcount, "0", out RequestUrl); ;
                      }
                      else
                      {
                          List = Init.CutDateQuantum(start_date, end_date, 3, 4);//切割时间段日期级
                          for (int i = 0; i < List.Count; i++)
                          {
                              page = 1;
                              string[] ss = List[i].Split(',');
                              response = GetResponseData(dd, method, access_token, app_key, app_secret, ss[0], ss[1], dataType, page, page_size, status, "0", out RequestUrl);
                              // A short response, or one without the order_search_response marker,
                              // is treated as a failed request. It is logged, and the segment is
                              // skipped.
                              if (response.Length > 10 && response.ToString().Contains("order_search_response"))
                              {
                                  reString1 = Newtonsoft.Json.JsonConvert.DeserializeXmlNode((response.ToString())).OuterXml;
                                  totalcount = EdbDataCheck.Gettotalcount(reString1, "order_total");
                                  if (totalcount <= Convert.ToInt32(page_size_max))//当单个时间段，最大允许值
                                  {
                                      GetTradeData(dd, method, ss[0], ss[1], optional_fields, status, totalcount, "0", out RequestUrl);
                                  }
                                  else
                                  {
                                      int cutype = 2;
                                      List<string> datelist = Init.cuteHalfDate(ss[0], ss[1], cutype);    // 用时间段二分法 
                                      foreach (string strdate in datelist)
                                      {
                                          // The Contains check keeps a half that is already queued
                                          // from being probed and fetched twice.
                                          if (!List.Contains(strdate))
                                          {
                                              List.Add(strdate);
                                          }
                                      }
                                  }
                              }
                              else
                              {
                                  Log.WriteLogs("京东同步订单", "", "京东同步订单", "异常信息：" + response.ToString(), Application.StartupPath + "\\数据异常_京东.log", false);
                              }
                          }
                      }
                  }
                  if (MyTradeList.Rows.Count != 0)
                  {
                      //此处根据京东的需求对订单中的订单付款时间做的验证，如果是 0001-01-01 00:00:00 的订单付款时间就置空
                      foreach (DataRow aa in MyTradeList.Rows)
                      {
                          // Payment times equal to DateTime.MinValue's text form are stored as
                          // DBNull instead.
                          if (aa["订单付款时间"].ToString() == "0001-01-01 00:00:00")
                          {
                              aa["订单付款时间"] = DBNull.Value;
                          }
                      }
                  }
                }
                // The format indices are out of order: {1} is totalcount and {2} is the status.
                arg_out.runmsg = string.Format("同步方式:{0},单据状态{2},共{1}条订单",
                   string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), totalcount,
                   string.IsNullOrEmpty(status) ? "默认状态" : status);

                ds.Tables.Add(MyTradeList);
            }
            catch (Exception ex)
            {
                Log.WriteLogs("京东2同步修改时间订单异常", "", "京东2同步修改时间订单异常", "京东2同步修改时间订单异常,时间" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "批次号：" + runbatch + ex.ToString(), filename + "\\rundebug_Modify.log", false);
                arg_out.errmsg = ex.ToString();
                path = null;
                arg_out.runmsg = null;               
                arg_out.filepath_base = null;
                // On failure the row's 同步方式 column is passed back to UpdateRowSource with the
                // value 正常.
                DortaRo.EdbDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 获取订单数据
        /// </summary>
        public void GetTradeData(Dictionary<string, string> req_parms, string method, string startTime, string endTime, string optional_fields, string status, int pagesize, string dataType, out string RequestUrl)
        {
            int page_Max = 0;
            string response = string.Empty;        
            string response_New = string.Empty;
            RequestUrl = string.Empty;
            Trade trade=new Trade();
            page_Max = trade.GetPageCount(pagesize, page_size);
            for (int page = 1; page <= page_Max; page++)
            { 
                // The dataType argument here is the request's dateType value ("0" from every
                // caller), not the probe field used in GetModifyTrade.
                response = GetResponseData(req_parms, method, access_token, app_key, app_secret, startTime, endTime, optional_fields, page, page_size, status, dataType, out RequestUrl);
                if (response.Length > 10 && response.ToString().Contains("order_search_response"))
                {
                    response_New = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(response.ToString()).OuterXml;
                    EdbDataCheck.AddList(MyTradeList, response_New, "order_info_list", TradeDic);
                }
                else
                {
                    Log.WriteLogs("京东同步订单", "", "京东同步订单", "异常信息：" + response.ToString(), Application.StartupPath + "\\数据异常_京东.log", false);
                }
            }
        }
        /// <summary>
        /// 京东获取订单数据接口
        /// </summary>
        public string GetResponseData(Dictionary<string, string> req_parms, string method, string access_token, string app_key, string app_secret, string start_time, string end_time, string optional_fields, int page, int page_size, string status, string dataType, out string RequestUrl)
        {
            RequestUrl = string.Empty;
            StringBuilder response = new StringBuilder();
            string reString = string.Empty;
            try
            {
                //时间戳
                string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                //business parameters      
                string business = string.Format("360buy_param_json{{\"end_date\":\"{0}\",\"optional_fields\":\"{1}\",\"order_state\":\"{2}\",\"page\":\"{3}\",\"page_size\":\"{4}\",\"dateType\":\"{5}\",\"start_date\":\"{6}\"}}", end_time, optional_fields, status, page, page_size, dataType, start_time);
                // Same JSON as the signing string above, but with "=" after the parameter name.
                // This form goes to RetryApi as the request body, while the form without "=" is
                // what gets signed.
                string business1 = string.Format("360buy_param_json={{\"end_date\":\"{0}\",\"optional_fields\":\"{1}\",\"order_state\":\"{2}\",\"page\":\"{3}\",\"page_size\":\"{4}\",\"dateType\":\"{5}\",\"start_date\":\"{6}\"}}", end_time, optional_fields, status, page, page_size, dataType, start_time);
                //signature计算     
                string signature = EncryptUtil.Signature(business, method, timestamp, access_token, app_key, app_secret);
                // These edits change the caller's dictionary. Removing keys that are already gone
                // does nothing, so repeated calls with one dictionary are harmless.
                req_parms["method"] = method;
                req_parms["v"] = V;
                req_parms["sign"] = signature;
                req_parms["timestamp"] = timestamp;
                req_parms["format"] = "json";
                req_parms.Remove("app_secret");
                // The dates and order state travel only inside business1, so their top-level
                // copies are removed.
                req_parms.Remove("start_date");
                req_parms.Remove("end_date");
                req_parms.Remove("sellerType");
                req_parms.Remove("order_state");
                response.Remove(0, response.Length);
                string TimeBegin = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                response.Append(JsonRestClient.RetryApi(req_parms, URL, business1, retryMax, filename, filename_list, null, out RequestUrl));
                string TimeEnd = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // The JSON-to-XML conversion is used only to read order_total for the monitoring
                // log. Invalid JSON lands in the catch below, and the raw response is still
                // returned.
                reString = Newtonsoft.Json.JsonConvert.DeserializeXmlNode((response.ToString())).OuterXml;
                int Count = EdbDataCheck.Gettotalcount(reString, "order_total");
                string runmsg = "获取同步开始时间:" + start_time + "内到结束时间:" + end_time + "第" + page + "页内" + Count.ToString() + "条!" + "请求京东订单接口开始时间:" + TimeBegin + "到接口数据返回结束时间:" + TimeEnd;
                Log.WriteLogs("京东获取订单", RequestUrl, method, runmsg, filename + @"\京东获取订单同步订单监控记录", false); 
            }
            catch (Exception ex)
            {
                Log.WriteLogs("京东2获取订单数据", RequestUrl, response.ToString(), "异常信息：" + ex.ToString(), Application.StartupPath + "\\获取订单数据_京东2.log", false);
            }
            return response.ToString();
        }
        /// <summary>
        /// Delegates to Log.ReadLog, which returns the table read from the given log file and its
        /// count through DelTradeCount.
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelTradeCount)
        {
            DataTable dt = new DataTable();
            DelTradeCount = 0;
            dt = Log.ReadLog(filename, out DelTradeCount);        
            return dt;
        }
        /// <summary>
        /// Returns the nodeName value of the last node in the list that has it, or 0 for a null
        /// list or no match. int.Parse throws on non-numeric text.
        /// </summary>
        public  int Gettotalcount(XmlNodeList xmlNode, string nodeName)
        {
            int totalcount = 0;
            if (xmlNode == null) return totalcount;
            foreach (XmlNode node in xmlNode)
            {
                if (node.SelectSingleNode(nodeName) != null)
                {
                    totalcount = int.Parse(node.SelectSingleNode(nodeName).InnerText);
                }
            }
            return totalcount;
        }
    }
}
