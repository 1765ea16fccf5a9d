using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

namespace WareHouse.JingDong
{
    /// <summary>
    /// 京东仓储（开放平台 routerjson）：商品、发货单、入库单的下发，发货单和入库单的状态回传，发货单取消。
    /// 每个请求带 app_key（SetKey2）、access_token（SetKey4）、时间戳、版本和业务参数 360buy_param_json，
    /// 以 MD5(secret + 按名称排序的“名称值” + secret)（secret 为 SetKey3，大写十六进制）签名；
    /// 库房编号为 SetKey1。请求由 JDWebRequest 在单独的线程上发送，应答按单号记在 UpdateResult 中。
    /// </summary>
    class JDOperation : ClsPWL
    {
        /// <summary>
        /// 单号 → 应答文本；每批处理完清空
        /// </summary>
        public static Dictionary<string, string> UpdateResult = new Dictionary<string, string>();
        string storeType;
        string appKey = PublicCls.publicModel.SetKey2;
        string appSecret = PublicCls.publicModel.SetKey3;
        string accessToken = PublicCls.publicModel.SetKey4;
        string warehouseNo = PublicCls.publicModel.SetKey1;

        public JDOperation(string DBSwitch, string UserName, string store)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.storeType = store;
        }

        #region 商品
        /// <summary>
        /// 商品信息同步：jingdong.eclp.goods.transportGoodsInfo，成功后记下京东商品编号
        /// </summary>
        public void JDSyncProductInfo(DataTable dt)
        {
            PublicCls.tableAddColumn(ref dt, "操作结果", typeof(string));
            int total = dt.Rows.Count;
            int i = 0;
            int y = 0;
            foreach (DataRow dr in dt.Rows)
            {
                i++;
                Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("deptNo", dr["事业部编码"].ToString());
                param.Add("isvGoodsNo", dr["条形码"].ToString());
                param.Add("spGoodsNo", dr["条形码"].ToString());
                param.Add("barcodes", dr["条形码"].ToString());
                param.Add("goodsName", dr["产品名称"].ToString());
                Dictionary<string, object> reply = Call("jingdong.eclp.goods.transportGoodsInfo", param, dr["条形码"].ToString());
                string goodsNo = Value(reply, "goodsNo");
                if (Value(reply, "code") == "0" && goodsNo.Length > 0)
                {
                    y++;
                    dr["操作结果"] = "操作成功";
                    dr["同步标记"] = "已同步";
                    wuliuds.InsertInterProduct(DBSwitch, UserName, "0", goodsNo, dr["条形码"].ToString(), PublicCls.storeType, "0", dr["产品名称"].ToString(), out errmsg);
                }
                else
                {
                    dr["操作结果"] = "操作失败！错误信息：" + ErrorText(reply);
                    new ClsOperEx(PublicCls.storeType, dr["条形码"].ToString(), dr["产品名称"].ToString(), "jingdong.eclp.goods.transportGoodsInfo", Raw(reply), "商品信息同步", UserName, DBSwitch);
                }
            }
            SetProgress(PublicCls.storeType, y, total, "商品信息同步");
        }
        #endregion

        #region 发货单
        /// <summary>
        /// 发货单下发：jingdong.eclp.order.addOrder，成功后记下京东出库单号
        /// </summary>
        public void JDOrderUpload(DataTable dt_List, DataTable dt_Item)
        {
            PublicCls.tableAddColumn(ref dt_List, "操作结果", typeof(string));
            int total = dt_List.Rows.Count;
            int i = 0;
            int y = 0;
            foreach (DataRow dr in dt_List.Rows)
            {
                i++;
                Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                DataRow[] items = dt_Item.Select("订单编码='" + dr["订单编码"].ToString().Replace("'", "''") + "'");
                if (items.Length == 0)
                {
                    dr["操作结果"] = "操作失败！错误信息：没有单据明细";
                    continue;
                }
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("isvUUID", dr["订单编码"].ToString());
                param.Add("isvSource", "ISV");
                param.Add("shopNo", dr["店铺编码"].ToString());
                param.Add("departmentNo", dr["事业部编码"].ToString());
                param.Add("warehouseNo", warehouseNo);
                param.Add("salesPlatformOrderNo", dr["订单编码"].ToString());
                param.Add("consigneeName", dr["收货人"].ToString());
                param.Add("consigneeMobile", dr["手机"].ToString());
                param.Add("consigneePhone", dr["电话"].ToString());
                param.Add("consigneeAddress", dr["省"].ToString() + dr["市"].ToString() + dr["区县"].ToString() + dr["地址"].ToString());
                param.Add("goodsNo", Join(items, "商品条形码", ","));
                param.Add("quantity", Join(items, "发货数量", ","));
                Dictionary<string, object> reply = Call("jingdong.eclp.order.addOrder", param, dr["订单编码"].ToString());
                string eclpSoNo = Value(reply, "eclpSoNo");
                if (Value(reply, "code") == "0" && eclpSoNo.Length > 0)
                {
                    y++;
                    dr["操作结果"] = "操作成功";
                    dr["同步标记"] = "已导入";
                    wuliuds.InsertInterOrder(DBSwitch, UserName, eclpSoNo, "发货订单更新", "", "成功", "1", "", "", dr["订单编码"].ToString(), "已导入",
                        PublicCls.storeType, getStringFenge(items, "商品条形码"), getStringFenge(items, "发货数量"), out errmsg);
                }
                else
                {
                    dr["操作结果"] = "操作失败！错误信息：" + ErrorText(reply);
                    new ClsOperEx(PublicCls.storeType, dr["订单编码"].ToString(), "", "jingdong.eclp.order.addOrder", Raw(reply), "读取发货同步", UserName, DBSwitch);
                }
            }
            wuliuds.GetData("", DBSwitch, UserName, "发货订单更新", PublicCls.storeType, "", out errmsg);
            SetProgress(PublicCls.storeType, y, total, "读取发货同步");
        }

        /// <summary>
        /// 发货单状态回传：jingdong.eclp.order.queryOrder，已发货的单据带回承运商和运单号
        /// </summary>
        public void JDGetSyncOrderInfo(DataTable dt)
        {
            PublicCls.tableAddColumn(ref dt, "操作结果", typeof(string));
            int total = dt.Rows.Count;
            int i = 0;
            int y = 0;
            foreach (DataRow dr in dt.Rows)
            {
                i++;
                Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("eclpSoNo", dr["仓储订单编号"].ToString());
                Dictionary<string, object> reply = Call("jingdong.eclp.order.queryOrder", param, dr["订单编码"].ToString());
                string wayBill = Value(reply, "wayBill");
                if (Value(reply, "code") == "0" && wayBill.Length > 0)
                {
                    y++;
                    dr["操作结果"] = "已发货：" + Value(reply, "shipperName") + " " + wayBill;
                    wuliuds.InsertInterOrder(DBSwitch, UserName, dr["仓储订单编号"].ToString(), "发货订单确认", "", "成功", "1", Value(reply, "shipperName"), wayBill,
                        dr["订单编码"].ToString(), "已发货", PublicCls.storeType, "", "", out errmsg);
                }
                else if (Value(reply, "code") == "0")
                {
                    dr["操作结果"] = "未发货：" + Value(reply, "currentStatus");
                }
                else
                {
                    dr["操作结果"] = "操作失败！错误信息：" + ErrorText(reply);
                    new ClsOperEx(PublicCls.storeType, dr["订单编码"].ToString(), "", "jingdong.eclp.order.queryOrder", Raw(reply), "获取发货订单", UserName, DBSwitch);
                }
            }
            wuliuds.GetData("", DBSwitch, UserName, "发货订单确认", PublicCls.storeType, "", out errmsg);
            SetProgress(PublicCls.storeType, y, total, "获取发货订单");
        }

        /// <summary>
        /// 发货单取消：jingdong.eclp.order.cancelOrder（code 1 为取消成功）
        /// </summary>
        public void JDCancelOrder(DataTable dt)
        {
            PublicCls.tableAddColumn(ref dt, "操作结果", typeof(string));
            int total = dt.Rows.Count;
            int i = 0;
            int y = 0;
            foreach (DataRow dr in dt.Rows)
            {
                i++;
                Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("eclpSoNo", dr["仓储订单编号"].ToString());
                Dictionary<string, object> reply = Call("jingdong.eclp.order.cancelOrder", param, dr["订单编码"].ToString());
                if (Value(reply, "code") == "1")
                {
                    y++;
                    dr["操作结果"] = "操作成功";
                    dr["同步标记"] = "已处理";
                    wuliuds.InsertInterOrder(DBSwitch, UserName, dr["仓储订单编号"].ToString(), "取消订单更新", "", "成功", "1", "", "", dr["订单编码"].ToString(), "已处理",
                        PublicCls.storeType, "", "", out errmsg);
                }
                else
                {
                    dr["操作结果"] = "操作失败！错误信息：" + ErrorText(reply);
                    new ClsOperEx(PublicCls.storeType, dr["订单编码"].ToString(), "", "jingdong.eclp.order.cancelOrder", Raw(reply), "订单取消", UserName, DBSwitch);
                }
            }
            wuliuds.GetData("", DBSwitch, UserName, "取消订单更新", PublicCls.storeType, "", out errmsg);
            SetProgress(PublicCls.storeType, y, total, "订单取消");
        }
        #endregion

        #region 入库单
        /// <summary>
        /// 入库单下发：jingdong.eclp.po.addPoOrder（出入库类别为“入库”的单据），成功后记下京东采购单号
        /// </summary>
        public void JDStoreOrderUpload(DataTable dt_List, DataTable dt_Item)
        {
            PublicCls.tableAddColumn(ref dt_List, "操作结果", typeof(string));
            int total = dt_List.Rows.Count;
            int i = 0;
            int y = 0;
            foreach (DataRow dr in dt_List.Rows)
            {
                i++;
                Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                if (dr["出入库类别"].ToString() != "入库")
                {
                    dr["操作结果"] = "操作失败！错误信息：京东仓储只接收入库单";
                    continue;
                }
                DataRow[] items = dt_Item.Select("出入库单号='" + dr["出入库单号"].ToString().Replace("'", "''") + "'");
                if (items.Length == 0)
                {
                    dr["操作结果"] = "操作失败！错误信息：没有单据明细";
                    continue;
                }
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("spPoOrderNo", dr["出入库单号"].ToString());
                param.Add("deptNo", dr["事业部编码"].ToString());
                param.Add("whNo", warehouseNo);
                param.Add("supplierNo", dr["供应商编码"].ToString());
                param.Add("deptGoodsNo", Join(items, "商品条形码", ","));
                param.Add("numApplication", Join(items, "库存数量", ","));
                Dictionary<string, object> reply = Call("jingdong.eclp.po.addPoOrder", param, dr["出入库单号"].ToString());
                string poOrderNo = Value(reply, "poOrderNo");
                if (Value(reply, "code") == "0" && poOrderNo.Length > 0)
                {
                    y++;
                    dr["操作结果"] = "操作成功";
                    dr["同步标记"] = "已导入";
                    wuliuds.InsertInterOrder(DBSwitch, UserName, poOrderNo, "出入库单更新", "", "成功", "1", "", "", dr["出入库单号"].ToString(), "已导入",
                        PublicCls.storeType, getStringFenge(items, "商品条形码"), getStringFenge(items, "库存数量"), out errmsg);
                }
                else
                {
                    dr["操作结果"] = "操作失败！错误信息：" + ErrorText(reply);
                    new ClsOperEx(PublicCls.storeType, dr["出入库单号"].ToString(), "", "jingdong.eclp.po.addPoOrder", Raw(reply), "库存信息同步", UserName, DBSwitch);
                }
            }
            wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
            SetProgress(PublicCls.storeType, y, total, "库存信息同步");
        }

        /// <summary>
        /// 入库单状态回传：jingdong.eclp.po.queryPoOrder，完成收货（状态 70）的单据带回实收数量
        /// </summary>
        public void JDSynGetStorInfo(DataTable dt)
        {
            PublicCls.tableAddColumn(ref dt, "操作结果", typeof(string));
            int total = dt.Rows.Count;
            int i = 0;
            int y = 0;
            foreach (DataRow dr in dt.Rows)
            {
                i++;
                Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("poOrderNo", dr["仓储订单编号"].ToString());
                Dictionary<string, object> reply = Call("jingdong.eclp.po.queryPoOrder", param, dr["出入库单号"].ToString());
                if (Value(reply, "code") == "0" && Value(reply, "poOrderStatus") == "70")
                {
                    y++;
                    StringBuilder goods = new StringBuilder();
                    StringBuilder qty = new StringBuilder();
                    object[] lines = Field(reply, "poItemList") as object[];
                    if (lines == null && Field(reply, "poItemList") is System.Collections.ArrayList)
                    {
                        lines = ((System.Collections.ArrayList)Field(reply, "poItemList")).ToArray();
                    }
                    if (lines != null)
                    {
                        foreach (object line in lines)
                        {
                            Dictionary<string, object> item = line as Dictionary<string, object>;
                            if (item == null) continue;
                            goods.Append(Value(item, "deptGoodsNo")).Append("^");
                            qty.Append(Value(item, "realInstoreQty")).Append("^");
                        }
                    }
                    dr["操作结果"] = "已入库";
                    wuliuds.InsertInterOrder(DBSwitch, UserName, dr["仓储订单编号"].ToString(), "出入库单确认", "", "成功", "1", "", "", dr["出入库单号"].ToString(), "已入库",
                        PublicCls.storeType, goods.ToString().TrimEnd('^'), qty.ToString().TrimEnd('^'), out errmsg);
                }
                else if (Value(reply, "code") == "0")
                {
                    dr["操作结果"] = "未完成入库：" + Value(reply, "poOrderStatus");
                }
                else
                {
                    dr["操作结果"] = "操作失败！错误信息：" + ErrorText(reply);
                    new ClsOperEx(PublicCls.storeType, dr["出入库单号"].ToString(), "", "jingdong.eclp.po.queryPoOrder", Raw(reply), "获取库存同步", UserName, DBSwitch);
                }
            }
            wuliuds.GetData("", DBSwitch, UserName, "出入库单确认", PublicCls.storeType, "", out errmsg);
            SetProgress(PublicCls.storeType, y, total, "获取库存同步");
        }
        #endregion

        #region 请求
        /// <summary>
        /// 发一个接口请求（在单独的线程上，等它结束），返回应答中的业务结果（*_responce 下的对象）；
        /// 出错时返回含 error 的结果
        /// </summary>
        Dictionary<string, object> Call(string method, Dictionary<string, object> param, string orderID)
        {
            JavaScriptSerializer json = new JavaScriptSerializer();
            SortedDictionary<string, string> pars = new SortedDictionary<string, string>(StringComparer.Ordinal);
            pars.Add("method", method);
            pars.Add("app_key", appKey);
            pars.Add("access_token", accessToken);
            pars.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            pars.Add("v", "2.0");
            pars.Add("360buy_param_json", json.Serialize(param));
            StringBuilder sign = new StringBuilder(appSecret);
            foreach (KeyValuePair<string, string> p in pars)
            {
                sign.Append(p.Key).Append(p.Value);
            }
            sign.Append(appSecret);
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> p in pars)
            {
                body.Append(p.Key).Append("=").Append(HttpUtility.UrlEncode(p.Value, Encoding.UTF8)).Append("&");
            }
            body.Append("sign=").Append(MD5Upper(sign.ToString()));

            JDParameter parameter = new JDParameter();
            parameter.ParameterStr = body.ToString();
            parameter.OrderID = orderID;
            lock (UpdateResult)
            {
                UpdateResult.Remove(orderID);
            }
            JDWebRequest request = new JDWebRequest();
            Thread thread = new Thread(new ParameterizedThreadStart(request.HttpRequest));
            thread.Start(parameter);
            thread.Join();
            string text;
            lock (UpdateResult)
            {
                UpdateResult.TryGetValue(orderID, out text);
                UpdateResult.Remove(orderID);
            }
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["raw"] = text ?? "";
            try
            {
                Dictionary<string, object> reply = json.DeserializeObject(text ?? "") as Dictionary<string, object>;
                if (reply == null)
                {
                    result["error"] = text;
                    return result;
                }
                foreach (KeyValuePair<string, object> p in reply)
                {
                    Dictionary<string, object> inner = p.Value as Dictionary<string, object>;
                    if (inner == null) continue;
                    if (p.Key == "error_response")
                    {
                        result["error"] = Value(inner, "zh_desc").Length > 0 ? Value(inner, "zh_desc") : Value(inner, "en_desc");
                        return result;
                    }
                    foreach (KeyValuePair<string, object> v in inner)
                    {
                        result[v.Key] = v.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                result["error"] = ex.Message + ":" + text;
            }
            return result;
        }

        static object Field(Dictionary<string, object> reply, string name)
        {
            object value;
            return reply.TryGetValue(name, out value) ? value : null;
        }

        static string Value(Dictionary<string, object> reply, string name)
        {
            object value = Field(reply, name);
            return value == null ? "" : Convert.ToString(value);
        }

        static string ErrorText(Dictionary<string, object> reply)
        {
            string error = Value(reply, "error");
            if (error.Length == 0) error = Value(reply, "message");
            return error.Length == 0 ? Value(reply, "raw") : error;
        }

        static string Raw(Dictionary<string, object> reply)
        {
            return Value(reply, "raw");
        }

        static string Join(DataRow[] rows, string col, string separator)
        {
            List<string> values = new List<string>();
            foreach (DataRow row in rows)
            {
                values.Add(row[col].ToString());
            }
            return string.Join(separator, values.ToArray());
        }

        static string MD5Upper(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
        #endregion
    }
}
