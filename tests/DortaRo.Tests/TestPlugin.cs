using System;
using System.Collections.Generic;
using System.Data;
using DortaRo;
using DortaRo.Common;
using DortaRo.Interface;

// A platform plug-in for the engine tests: the host loads this assembly by the shop row's 文件 and
// calls these classes (类) and methods (方法) by reflection, as it does a real plug-in. The platform
// answers are made from the rows the engine hands over, so each job's database effect can be checked.
namespace DortaRo.Tests.Plugin
{
    public class Trade : ZendazoDataCheck, ITrade
    {
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            errmsg = null;
            return PageSplit(2, 50, dr["操作类型"].ToString(), out split_Time, out split_TimeB);
        }

        /// <summary>Two orders of the shop, the second with two lines.</summary>
        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            Set(dr, "订单下载", runbatch);
            result = new Trade_Result() { filepath = filepath, filepath_base = filepath_base, runmsg = "共2条订单" };
            FileIO.CreateFilePath(filepath);
            string shop = dr["店铺编号"].ToString();
            DataTable trade = DataSchemas.SetTradeDt();
            DataTable items = DataSchemas.SetTradeItemDt();
            AddOrder(trade, items, shop + "-1001", "张三", "广东省 深圳市 南山区 科技园1号", 1);
            AddOrder(trade, items, shop + "-1002", "李四", "上海市 上海市 浦东新区 张江路2号", 2);
            downInfoHandler.PostMsg(downLoaderInfo, "共2条订单", Operation, "订单列表下载中", "", "");
            DataSet ds = new DataSet();
            ds.Tables.Add(trade);
            ds.Tables.Add(items);
            return ds;
        }

        internal static void AddOrder(DataTable trade, DataTable items, string tid, string name, string address, int lines)
        {
            DataRow o = trade.NewRow();
            o["订单编号"] = tid;
            o["收货人姓名"] = name;
            o["收货地址"] = address;
            o["订单状态"] = "已付款等待卖家发货";
            o["买家留言"] = "请尽快发货, 谢谢";
            trade.Rows.Add(o);
            for (int i = 1; i <= lines; i++)
            {
                DataRow l = items.NewRow();
                l["订单编号"] = tid;
                l["商家编码"] = "SKU" + i;
                l["购买数量"] = i.ToString();
                items.Rows.Add(l);
            }
        }

        public DataTable GetFailRequest(string filename, out int DelTradeCount)
        {
            return Log.ReadLog(filename, out DelTradeCount);
        }

        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            return null;
        }
    }

    /// <summary>
    /// A waybill without 快递单号 is refused (3); 交易编号 "已发货" is reported as already shipped (2).
    /// </summary>
    public class Delivery : ZendazoDataCheck, IDelivery, IDeliveryPiLiang
    {
        public void DeliveryInit(DataRow drShop, string runbatch, out string msg)
        {
            Set(drShop, "批量发货", runbatch);
            msg = "";
        }

        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            DeliveryResult r = new DeliveryResult() { requestUrl = "test://ship/" + drData["原始编号"] };
            if (drData["快递单号"].ToString() == "")
            {
                r.resultCode = DeliveryResultCode.INVALID;
                r.responeStr = "运单号为空";
            }
            else
            {
                r.resultCode = drData["交易编号"].ToString() == "已发货" ? DeliveryResultCode.已发货 : DeliveryResultCode.成功;
                r.responeStr = "发货成功:" + drData["快递单号"];
            }
            return r;
        }

        public Dictionary<string, DeliveryResultPiLiang> DeliveryTradePL(DataRow drShop, DataTable dsData, string runbatch)
        {
            Dictionary<string, DeliveryResultPiLiang> dic = new Dictionary<string, DeliveryResultPiLiang>();
            foreach (DataRow dr in dsData.Rows)
            {
                DeliveryResultPiLiang r = new DeliveryResultPiLiang();
                r.resultCode = dr["快递单号"].ToString() == "" ? DeliveryResultCodePiLiang.发货失败 : DeliveryResultCodePiLiang.成功;
                r.responeStr = "批量:" + dr["快递单号"];
                dic[dr["系统编号"].ToString()] = r;
            }
            return dic;
        }
    }

    public class Item : ZendazoDataCheck, IItem
    {
        public DataSet GetItems(DataRow dr, string runbatch, bool is_Guard, out string filepath1, out string errmsg)
        {
            Set(dr, "同步商品", runbatch);
            filepath1 = filepath;
            errmsg = null;
            DataTable dt = DataSchemas.SetItemDt();
            foreach (string sn in new[] { "BAR-1", "BAR-2" })
            {
                DataRow r = dt.NewRow();
                r["商品id"] = "G" + sn;
                r["商品数字id"] = sn;
                r["条形码"] = sn;
                r["品名"] = "商品" + sn;
                r["库存数量"] = "7";
                r["是否主产品"] = "1";
                r["产品状态"] = "1";
                r["店铺编号"] = dr["店铺编号"];
                r["平台类型"] = dr["平台类型"];
                dt.Rows.Add(r);
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
    }

    public class AutoUpDownFrame : ZendazoDataCheck, IAutoUpDownFrame
    {
        /// <summary>Pushes each product's stock and puts it on or off sale.</summary>
        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            ItemInit(dr, runbatch);
            filepath1 = filepath;
            errmsg = null;
            foreach (DataRow p in upData.Tables[0].Rows)
            {
                p["操作结果"] = (p["操作类型"].ToString() == "下架" ? "已下架" : "已上架") + ",库存" + p["图片库存"];
                p["上次更新数量"] = p["图片库存"];
            }
            return upData;
        }

        public string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg) { errMsg = null; return ""; }
        public string UpItem(string num_iid, string num, out string errMsg) { errMsg = null; return ""; }
        public string DownItem(string num_iid, out string errMsg) { errMsg = null; return ""; }
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch) { Set(dr, "上下架", runbatch); return new Dictionary<string, string>(); }
    }

    public class ExtendedFun : ZendazoDataCheck
    {
        public DataSet GetTradeRate(DataRow dr, string runbatch, bool isGuard, string status, out string filepath1, out string msg)
        {
            Set(dr, "同步评价", runbatch);
            filepath1 = filepath;
            msg = "";
            DataTable dt = DataSchemas.SetTradeRateDt();
            dt.Rows.Add("R-1", "R-1-1", "buyer", "买家甲", "good", "2024-01-01 10:00:00", "卖家", "商品一", "10.00", "很好");
            dt.Rows.Add("R-2", "R-2-1", "buyer", "买家乙", "neutral", "2024-01-01 11:00:00", "卖家", "商品二", "20.00", "一般");
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
    }

    public class TradeReturn : ZendazoDataCheck, ITradeReturn
    {
        public DataSet ReturnTrade(DataRow drShop, DataSet upData, string runbatch, out string filepath1, out string errMmsg)
        {
            Set(drShop, "退货备注", runbatch);
            filepath1 = filepath;
            errMmsg = null;
            foreach (DataRow r in upData.Tables[0].Rows)
                r["操作结果"] = "已备注:" + r["备注内容"];
            return upData;
        }
    }

    public class StatusUpdate : ZendazoDataCheck
    {
        public void UpdateStatus(DataRow dr)
        {
            Set(dr, "订单状态同步", Md5.getGUID());
            downInfoHandler.PostMsg(downLoaderInfo, "状态同步", Operation, "订单状态已同步", "", "");
        }
    }

    /// <summary>A refund without 退款金额 fails.</summary>
    public class TradeRefund : ZendazoDataCheck, ITradeRefund
    {
        public void RefundInit(DataRow drShop, string runbatch, out string msg)
        {
            msg = "";
        }

        public RefundResult RefundTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            bool ok = drData["退款金额"].ToString() != "";
            return new RefundResult() { resultCode = ok ? RefundResultCode.Refund_Success : RefundResultCode.Refund_Failure, responeStr = ok ? "退款成功" : "缺少退款金额" };
        }
    }

    /// <summary>A flag without 旗帜代码 fails.</summary>
    public class FlagRemarks : ZendazoDataCheck, IFlagRemarks
    {
        public RemarkResult FlagRemarksInfo(DataRow dr, DataRow drData, string runbatch)
        {
            bool ok = drData["旗帜代码"].ToString() != "";
            return new RemarkResult() { resultCode = ok ? RemarkResultCode.Remark_Success : RemarkResultCode.Remark_Failure, responeStr = ok ? "插旗成功" : "缺少旗帜" };
        }
    }

    public class Refunds : ZendazoDataCheck, ITradeRefunds
    {
        public DataSet GetTradeRefunds(DataRow dr, out Refund_Result refund_result, string runbatch, string status)
        {
            Set(dr, "同步退款单", runbatch);
            refund_result = new Refund_Result() { filepath = filepath, filepath_base = filepath_base, runmsg = "共2条退款单" };
            DataTable dt = DataSchemas.SetRefundsDt();
            foreach (string id in new[] { "RF-1", "RF-2" })
            {
                DataRow r = dt.NewRow();
                r["退款单号"] = id;
                r["淘宝交易单号"] = "T" + id;
                r["退还金额"] = "5.00";
                dt.Rows.Add(r);
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
    }

    public class PpRefunds : ZendazoDataCheck
    {
        public DataSet GetTradePpRefunds(DataRow dr, out Refund_Result refund_result, string runbatch, string status)
        {
            Set(dr, "同步拍拍退款单", runbatch);
            refund_result = new Refund_Result() { filepath = filepath, filepath_base = filepath_base, runmsg = "共1条退款单" };
            DataTable dt = DataSchemas.SetPaiPaiRefundsDt();
            DataRow r = dt.NewRow();
            r["系统退款单号"] = "PP-1";
            r["订单编号"] = "PO-1";
            dt.Rows.Add(r);
            DataTable items = DataSchemas.SetPaiPaiRefundsItemDt();
            DataRow i = items.NewRow();
            i["系统退款单号"] = "PP-1";
            i["网店品名"] = "商品一";
            items.Rows.Add(i);
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            ds.Tables.Add(items);
            return ds;
        }
    }

    public class PlateInfo
    {
        public Dictionary<string, string> GetPlateInfo()
        {
            return new Dictionary<string, string>() { { "PL-1", "天猫店一" }, { "PL-2", "天猫店二" } };
        }
    }

    public class TradeAdd
    {
        public DataSet GetTradeInfo(string startDate, string endDate)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "sendcode", "ordertype", "area", "orderfrom", "orderaccept", "channeltype", "sendcompany", "carno", "brand", "spec", "color", "amount", "date", "acceptcity", "address", "linkman", "tel", "price" })
                dt.Columns.Add(c);
            dt.Rows.Add("SC-1", "普通", "华南", "天猫", "门店", "线上", "顺丰", "", "品牌", "规格", "红", "1", startDate, "深圳", "南山", "张三", "1380000", "99");
            dt.Rows.Add("SC-2", "普通", "华东", "天猫", "门店", "线上", "圆通", "", "品牌", "规格", "蓝", "2", endDate, "上海", "浦东", "李四", "1390000", "199");
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
    }

    public class SalesInfo
    {
        /// <summary>Accepts each sale (retcode 0) of the rows the engine read.</summary>
        public DataSet SendSales(DataSet sales)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("imei");
            dt.Columns.Add("retcode");
            dt.Columns.Add("Memo");
            foreach (DataRow r in sales.Tables[0].Rows)
                dt.Rows.Add(r["imei"], "0", "已接收");
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
    }

    public class CreateTrade : ZendazoDataCheck, ICreateTrade
    {
        public void CreateTradeInit(DataRow dr, string runbatch, out string arg_out) { arg_out = ""; }

        public DataSet GetCreateTrade(DataRow dr, out CreateTrade_Result arg_out, string runbatch, string status)
        {
            Set(dr, "同步创建订单", runbatch);
            arg_out = new CreateTrade_Result() { filepath = filepath, filepath_base = filepath_base, runmsg = "共2条订单" };
            DataTable dt = DataSchemas.SetTradeCreateDt();
            foreach (string tid in new[] { "C-1", "C-2" })
            {
                DataRow r = dt.NewRow();
                r["订单编号"] = tid;
                r["店铺编号"] = dr["店铺编号"];
                r["订单状态"] = "WAIT_SELLER_SEND_GOODS";
                dt.Rows.Add(r);
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        public DataTable GetFailRequest(string filename, out int DelTradeCount) { return Log.ReadLog(filename, out DelTradeCount); }
    }

    public class ModifyTrade : ZendazoDataCheck, IModifyTrade
    {
        public void ModifyTradeInit(DataRow dr, string runbatch, out string arg_out) { arg_out = ""; }

        public DataSet GetModifyTrade(DataRow dr, out ModifyTrade_Result arg_out, string runbatch, string status)
        {
            Set(dr, "同步修改订单", runbatch);
            arg_out = new ModifyTrade_Result() { filepath = filepath, filepath_base = filepath_base, runmsg = "共1条订单" };
            DataTable dt = DataSchemas.SetTradeModifyDt();
            DataRow r = dt.NewRow();
            r["订单编号"] = "M-1";
            r["店铺编号"] = dr["店铺编号"];
            r["订单状态"] = "TRADE_CLOSED";
            dt.Rows.Add(r);
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        public DataTable GetFailRequest(string filename, out int DelTradeCount) { return Log.ReadLog(filename, out DelTradeCount); }
    }

    public class DetailedTrade : ZendazoDataCheck, IDetailedTrade
    {
        public void DetailedTradeInit(DataRow dr, string runbatch, out string arg_out) { arg_out = ""; }

        /// <summary>The detail of each order the engine read from the to-download list.</summary>
        public DataSet GetDetailedTrade(DataRow dr, DataSet ds, out DetailedTrade_Result arg_out, string runbatch, string status)
        {
            Set(dr, "同步订单明细", runbatch);
            arg_out = new DetailedTrade_Result() { filepath = filepath, filepath_base = filepath_base, runmsg = "共" + ds.Tables[0].Rows.Count + "条订单" };
            DataTable trade = DataSchemas.SetTradeDt();
            DataTable items = DataSchemas.SetTradeItemDt();
            foreach (DataRow r in ds.Tables[0].Rows)
                Trade.AddOrder(trade, items, r["订单编号"].ToString(), "王五", "北京市 北京市 朝阳区 建国路3号", 1);
            DataSet result = new DataSet();
            result.Tables.Add(trade);
            result.Tables.Add(items);
            return result;
        }

        public DataTable GetFailRequest(string filename, out int DelTradeCount) { return Log.ReadLog(filename, out DelTradeCount); }
    }

    public class TradeRelease : ZendazoDataCheck
    {
        public DataSet TradeReleaseInfo(DataRow drShop, DataSet ds, string runbatch, out string runmsg, out string errmsg)
        {
            Set(drShop, "订单全链路", runbatch);
            runmsg = filepath;
            errmsg = null;
            foreach (DataRow r in ds.Tables[0].Rows)
                r["操作结果"] = "已上传:" + r["快递单号"];
            return ds;
        }
    }
}
