// Stand-in for the Taobao TOP SDK (Top.Api): the waybill requests taobao.wlb.waybill.get / .update and their replies.
using System.Collections.Generic;
using Top.Api.Response;

namespace Top.Api.Request
{
    public class WlbWaybillGetRequest : TopRequest<WlbWaybillGetResponse>
    {
        public string CpCode { get; set; }

        public string ShippingAddress { get; set; }

        public string TradeOrderInfoCols { get; set; }

        public override string GetApiName()
        {
            return "taobao.wlb.waybill.get";
        }

        public override IDictionary<string, string> GetParameters()
        {
            return new Dictionary<string, string>
            {
                { "cp_code", CpCode },
                { "shipping_address", ShippingAddress },
                { "trade_order_info_cols", TradeOrderInfoCols }
            };
        }
    }

    public class WlbWaybillUpdateRequest : TopRequest<WlbWaybillUpdateResponse>
    {
        public string CpCode { get; set; }

        public string TradeOrderInfo { get; set; }

        public override string GetApiName()
        {
            return "taobao.wlb.waybill.update";
        }

        public override IDictionary<string, string> GetParameters()
        {
            return new Dictionary<string, string>
            {
                { "cp_code", CpCode },
                { "trade_order_info", TradeOrderInfo }
            };
        }
    }
}

namespace Top.Api.Response
{
    public class WlbWaybillGetResponse : TopResponse
    {
    }

    public class WlbWaybillUpdateResponse : TopResponse
    {
    }
}
