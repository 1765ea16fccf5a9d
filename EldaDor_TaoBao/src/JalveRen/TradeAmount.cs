/*
 * Downloads a shop's sold Taobao trades for a time window and flattens each trade's amount
 * breakdown into FinancialDT, one row per order line. GetFinancial calls AmountInit to read
 * credentials and filters from the DataRow into fields, rebuilds the table schema, then pages
 * through taobao.trades.sold.get to collect tids. For each tid, GetOrderMessageByTid calls
 * taobao.trade.amount.get and appends rows to the shared table. Both API wrappers sign their
 * parameter dictionary with the secret before sending it through TaobaoApi. Call errors are
 * gathered into one message and logged rather than thrown.
 */
using DortaRo;
using DortaRo.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

namespace JalveRen
{
  /// <summary>
  /// 交易数据信息
  /// </summary>
  class TradeAmount : EdbDataCheck
  {
    /// <summary>
    /// Shared between GetFinancial and GetOrderMessageByTid. Rows from every tid accumulate here,
    /// and the table is emptied and re-schemed at the start of each GetFinancial call.
    /// </summary>
    private DataTable FinancialDT = new DataTable();


    string appKey = string.Empty;
    string appSecret = string.Empty;
    string sessionKey = string.Empty;
    string wfpuser = string.Empty;
    string dbname = string.Empty;
    string shopid = string.Empty;

    string startTime = string.Empty;
    string endTime = string.Empty;
    string status = string.Empty;
    string fileName2 = string.Empty;  //明细文件名



    /// <summary>
    /// 初始化条件！！
    /// </summary>
    /// <param name="dr"></param>
    /// <param name="runbatch"></param>
    /// <returns></returns>
    public Dictionary<string, string> AmountInit(DataRow dr, string runbatch)
    {
      base.Set(dr, "账务信息", runbatch);

      fileName2 = filepath + "账务订单明细";
      filename_detail = filepath_base + "账务订单明细";
      filename_list = filepath_base + "账务订单下载";

      ///初始化的条件信息
      Dictionary<string, string> dic = Init.InitAmountList(dr);

      // TryGetValue sets the field to null when the key is absent, so a missing entry overwrites
      // any earlier value with null.
      dic.TryGetValue("secrets", out appSecret);
      dic.TryGetValue("app_key", out appKey);
      dic.TryGetValue("session", out sessionKey);

      dic.TryGetValue("shopid", out shopid);
      dic.TryGetValue("startTime", out startTime);
      dic.TryGetValue("endTime", out endTime);
      dic.TryGetValue("orderStatus", out status);//订单状态

      return dic;
    }





    /// <summary>
    /// 获取账务信息
    /// </summary>
    /// <param name="dr"></param>
    /// <returns></returns>
    public DataTable GetFinancial(DataRow dr, out string errMsg)
    {
      string error = "";
      StringBuilder sb = new StringBuilder();
      AmountInit(dr, null);

      //这里为了第一的进入的条件
      //可能控制的不是太好
      int totalpg = 2;
      int totalcount = 0;



      #region 数据格式
      // Clears rows and columns before DataSchemas.FinancialDT is applied again, so repeated calls
      // start from an empty table instead of adding columns a second time.
      if (FinancialDT.Columns.Count > 0)
      {
        FinancialDT.Clear();
        FinancialDT.Columns.Clear();
        FinancialDT.Dispose();
      }
      DortaRo.Common.DataSchemas.FinancialDT(FinancialDT);


      #endregion

      // Also used as the divisor when the page count is worked out, so it must stay a numeric
      // string.
      string page_num = "100";//每页显示笔数 取值范围：1-100 

      #region 获取订单
      // totalpg starts at 2, so page 1 always runs. If page 1 returns an error, the loop ends
      // after it, because totalpg is still 2 and page_index moves on to 2.
      for (int page_index = 1; page_index < totalpg; page_index++)
      {
        string res = invokeGetOrderNum(sessionKey, appKey, appSecret, startTime, endTime, "tid", status, page_num, page_index.ToString(), out error);

        if (!string.IsNullOrEmpty(error))
        {
          sb.Append(error + " | ");
          continue;
        }


        XmlDocument doc_orderTid = new XmlDocument();
        doc_orderTid.LoadXml(res);




        // total_results counts matching trades across all pages, not just this page.
        totalcount = int.Parse(doc_orderTid.SelectSingleNode("//total_results").InnerText);

        XmlNodeList xmllist = doc_orderTid.SelectNodes("//tid");

        // An empty page stops paging early, even if totalpg says more pages remain.
        if (xmllist.Count <= 0)
        {
          break;
        }


        for (int i = 0; i < xmllist.Count; i++)
        {
          GetOrderMessageByTid(sessionKey, appKey, appSecret, xmllist[i].InnerText, out error);
          if (!string.IsNullOrEmpty(error))
          {
            sb.Append("获取超时信息出现异常:" + error + " | ");
          }


          // Runs while totalpg still has its starting value. With 100 per page, 250 results give
          // Ceiling(2.5) = 3, so totalpg becomes 4 and pages 1 to 3 are fetched.
          if (totalpg == 2)
          {
            decimal A = Convert.ToDecimal(totalcount);
            decimal B = Convert.ToDecimal(page_num);
            totalpg = Convert.ToInt32(Math.Ceiling(A / B)) + 1;
          }

        }
      }

      #endregion


      // Messages are joined with " | "; an empty string means no call reported an error. The table
      // is returned either way, so it may hold only part of the trades.
      errMsg = sb.ToString();
      if (!string.IsNullOrEmpty(errMsg))
      {
        Log.WriteLogs("账务信息", "GetFinancial", "错误日志", errMsg, filepath + "错误日志", false);
      }
      return FinancialDT;
    }


    /// <summary>
    /// 
    ///  一次性查询卖家已卖出的交易数据
    /// </summary>
    /// <param name="sessionKey"></param>
    /// <param name="api_key"></param>
    /// <param name="secrets"></param>
    /// <param name="starttime"></param>
    /// <param name="endtime"></param>
    /// <param name="para"></param>
    /// <param name="status"></param>
    /// <param name="page_size"></param>
    /// <param name="page_no"></param>
    /// <param name="error"></param>
    /// <returns></returns>
    public string invokeGetOrderNum(string sessionKey, string api_key,
      string secrets, string starttime, string endtime, string para,
      string status, string page_size, string page_no, out string error)
    {
      TaobaoApi t = new TaobaoApi();
      error = "";
      string methodname = "taobao.trades.sold.get";

      // Starts from the base parameters returned by TaobaoApi.Dic. The caller's fields value
      // (GetFinancial passes "tid") limits the reply to trade ids.
      Dictionary<string, string> dic = t.Dic(appKey, sessionKey, methodname);
      dic.Add("fields", para);
      dic.Add("start_created", starttime);
      dic.Add("end_created", endtime);
      dic.Add("status", status);

      dic.Add("page_size", page_size);
      dic.Add("page_no", page_no);


      // The whole dictionary is passed to Signature, so the sign must be computed after every
      // other parameter is added and before "sign" itself is added. Parameters added after this
      // line would fall outside the signature.
      string sign = EncryptUtil.Signature(dic, secrets, "sign");
      dic.Add("sign", sign);
      string filename = string.Format(@"{0}\invokeGetOrderNumLog_{1}", Application.StartupPath, api_key);


      t.Method = "";
      t.Secrets = secrets;
      t.MethodName = methodname;
      t.Filename = filename;

      string result = t.body(dic, out error);

      return result;
    }



    /// <summary>
    /// 
    ///  交易附加费用查询
    ///  该API支持查询交易下的交易附加费用，包括交易的服务费，交易的快递费，以及交易的天猫卡券优惠等。
    /// </summary>
    /// <param name="sessionKey"></param>
    /// <param name="api_key"></param>
    /// <param name="secrets"></param>
    /// <param name="tid"></param>
    /// <param name="error"></param>
    /// <returns></returns>
    public string invokeGetorderMessage(string sessionKey, string api_key,
      string secrets, string tid, out string error)
    {
      TaobaoApi t = new TaobaoApi();
      error = "";
      string methodname = "taobao.trade.amount.get";

      Dictionary<string, string> dic = t.Dic(appKey, sessionKey, methodname);
      dic.Add("fields",
        "buyer_cod_fee,seller_cod_fee ,express_agency_fee ,tid,alipay_no,created ,pay_time ,end_time ,total_fee ,post_fee,cod_fee ,payment ,commission_fee ,buyer_obtain_point_fee,promotion_details ,order_amounts");
      dic.Add("tid", tid);

      // Signed the same way as in invokeGetOrderNum, after fields and tid are in place.
      string sign = EncryptUtil.Signature(dic, secrets, "sign");
      dic.Add("sign", sign);
      string filename = string.Format(@"{0}\invokeGetorderMessage{1}", Application.StartupPath, api_key);


      t.Method = "";
      t.Secrets = secrets;
      t.MethodName = methodname;
      t.Filename = filename;

      string result = t.body(dic, out error);

      return result;
    }



    /// <summary>
    /// 依赖API获取信息 信息赋值
    /// </summary>
    public void GetOrderMessageByTid(string sessionKey, string api_key, string secrets, string tid, out string error)
    {
      XmlDocument doc = new XmlDocument();
      string str = string.Empty;
      // Keeps invokeGetorderMessage calls on the same instance from running at the same time.
      lock (this)
      {
        str = invokeGetorderMessage(
          sessionKey,
          api_key,
          secrets,
          tid, out error);
      }
      // A call that returns an error skips parsing, since LoadXml throws on an empty or non-XML
      // reply.
      if (!string.IsNullOrEmpty(error))
      {
        return;
      }
      doc.LoadXml(str);
      XmlNodeList order_amount_list = doc.SelectNodes("//order_amount");
      XmlNodeList promotion_detail_list = doc.SelectNodes("//promotion_detail");
      XmlNode trade_amount = doc.SelectSingleNode("//trade_amount");
      // Trade-level values are copied into every row. For example, a trade with 3 order_amount
      // nodes gives 3 rows that repeat its tid, total_fee and payment.
      for (int i = 0; i < order_amount_list.Count; i++)
      {
        DataRow dr = FinancialDT.NewRow();
        // An exception in this block is swallowed. The remaining trade-level columns of that row
        // stay unset, while the order-line columns below are still written.
        try
        {
          dr["Objpy"] = shopid; //店铺拼音库
          dr["Objexplain"] = Utils.xmlNodeName(trade_amount, "tid");
          dr["AM0069"] = Utils.xmlNodeName(trade_amount, "buyer_cod_fee");
          dr["AM0070"] = Utils.xmlNodeName(trade_amount, "seller_cod_fee");
          dr["AM0071"] = Utils.xmlNodeName(trade_amount, "express_agency_fee");
          dr["AC0101"] = Utils.xmlNodeName(trade_amount, "alipay_no");
          // Dates go through check, so an unparsable value leaves the column unset instead of
          // storing text.
          check(trade_amount, "created", dr, "AQ0026");
          check(trade_amount, "pay_time", dr, "AQ0027");
          check(trade_amount, "end_time", dr, "AQ0028");
          dr["AM0072"] = Utils.xmlNodeName(trade_amount, "total_fee");
          dr["AM0073"] = Utils.xmlNodeName(trade_amount, "post_fee");
          dr["AM0074"] = Utils.xmlNodeName(trade_amount, "cod_fee");
          dr["AM0075"] = Utils.xmlNodeName(trade_amount, "payment");
          dr["AM0076"] = Utils.xmlNodeName(trade_amount, "commission_fee");
          dr["AI0060"] = Utils.xmlNodeName(trade_amount, "buyer_obtain_point_fee");

        }
        catch
        {

        }

        dr["AC0102"] = Utils.xmlNodeName(order_amount_list[i], "oid");
        dr["EM0945"] = Utils.xmlNodeName(order_amount_list[i], "payment");
        dr["EC0155"] = Utils.xmlNodeName(order_amount_list[i], "title");
        dr["AC0103"] = Utils.xmlNodeName(order_amount_list[i], "sku_properties_name");
        dr["EI0734"] = Utils.xmlNodeName(order_amount_list[i], "num");
        dr["AM0024"] = Utils.xmlNodeName(order_amount_list[i], "price");
        dr["AC0105"] = Utils.xmlNodeName(order_amount_list[i], "num_iid");
        dr["AC0106"] = Utils.xmlNodeName(order_amount_list[i], "sku_id");
        dr["AC0104"] = Utils.xmlNodeName(order_amount_list[i], "promotion_name");
        dr["AM0077"] = Utils.xmlNodeName(order_amount_list[i], "adjust_fee");
        dr["AM0023"] = Utils.xmlNodeName(order_amount_list[i], "discount_fee");
        // Gift is only written when promotion_detail has at least i+1 nodes, which
        // pairs line i with promotion i by position.
        if (promotion_detail_list.Count > i)
        {
          dr["AC0107"] = Utils.xmlNodeName(promotion_detail_list[i], "gift_item_name");
        }
        FinancialDT.Rows.Add(dr);
      }
    }



    /// <summary>
    /// Writes the parsed DateTime only when TryParse succeeds; otherwise the column keeps whatever
    /// value the new row already had.
    /// </summary>
    private static void check(XmlNode XNTop, string element, DataRow DR, string column)
    {
      DateTime result = new DateTime();
      if (DateTime.TryParse(Utils.xmlNodeName(XNTop, element), out result))
      {
        DR[column] = result;
      }
    }
  }
}
