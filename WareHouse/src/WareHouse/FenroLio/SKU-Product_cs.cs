/*
 * Declares data shapes with public fields and no logic for replies in the FenroLio namespace.
 * Product.Response carries customer and company IDs with per-SKU results,
 * RequestInterface_Order.Response carries a result and a reason, and RequestInterface_CancelOrder
 * holds a reply listing per-order results.
 */
using System;
using System.Web.Services;
using System.Xml.Serialization;


using WareHouse;
using TaskWmsProa;
using PublicFunction;
using WareHouse.Vip;
using System.Security.Cryptography;
using WareHouse.FenroLio;

namespace WareHouse.FenroLio
{
    public class Product
    {
        public Product()
        {
        }

        [Serializable]
        public class Response
        {
            public string CustID;
            public string CompID;
            /// <summary>
            /// Starts as null rather than an empty array, so code that reads Items must check for
            /// null before iterating.
            /// </summary>
            public Item[] Items = null;
        }

        public class Item
        {
            public string Sku_ProductNo;
            public string Wms_Code;
            /// <summary>
            /// Sku_Response and Sku_Reason start as empty strings, while Sku_ProductNo and Wms_Code
            /// start as null.
            /// </summary>
            public string Sku_Response = "";
            public string Sku_Reason = "";
        }
    }

    [Serializable]
    public class RequestInterface_Order
    {
        public RequestInterface_Order()
        {
        }

        [Serializable]
        public class Response
        {
            public string Result;
            public string Reason;
        }
    }

    [Serializable]
    public class RequestInterface_CancelOrder
    {
        public RequestInterface_CancelOrder()
        {
        }

        [Serializable]
        public class Requestinterface_Withdrawals_Return
        {
            public string CustID;
            public string CompID;
            /// <summary>
            /// Null until filled; each entry reports one order by Cust_OrderCode, with its type,
            /// result, info code and reason.
            /// </summary>
            public WithdrawalsResponseItem[] Items = null;
        }

        public class WithdrawalsResponseItem
        {
            public string Cust_OrderCode;
            public string OrderType;
            public string Result;
            public string InfoCode;
            public string Reason;
        }
    }
}
