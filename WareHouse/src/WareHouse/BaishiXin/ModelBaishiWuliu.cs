/*
 * Holds the connection settings and message fields for one request to a logistics service. These
 * include the warehouse, account and customer codes, the business payload, the message and service
 * identifiers, the callback address, the sign setting and the endpoint. Every member is a plain
 * get/set property with no validation. Most string fields start as empty strings, while BizData,
 * MsgId, ServiceType and StoreType start as null until assigned.
 */
using System.Xml.Serialization;

namespace WareHouse.BaishiXin
{
    /// <summary>
    /// Has only the implicit parameterless constructor, so a new instance already carries the
    /// defaults set by the field initializers below.
    /// </summary>
    public class ModelBaishiWuliu
    {
        /// <summary>
        /// 仓库
        /// </summary>
        private string warehouseCode = "";
        public string WarehouseCode
        {
            get { return warehouseCode; }
            set { warehouseCode = value; }
        }
        /// <summary>
        /// 帐户Id
        /// </summary>
        private string partnerId = "";
        public string PartnerId
        {
            get { return partnerId; }
            set { partnerId = value; }
        }
        /// <summary>
        /// 密钥
        /// </summary>
        private string partnerKey = "";
        public string PartnerKey
        {
            get { return partnerKey; }
            set { partnerKey = value; }
        }
        /// <summary>
        /// 客户
        /// </summary>
        private string customerCode = "";
        public string CustomerCode
        {
            get { return customerCode; }
            set { customerCode = value; }
        }


        /// <summary>
        /// JSON业务数据
        /// </summary>
        private string _bizData;
        /// <summary>
        /// Starts as null rather than empty, so code reading it before assignment must handle null.
        /// </summary>
        public string BizData
        {
            get { return _bizData; }
            set { _bizData = value; }
        }
        /// <summary>
        /// 消息ID
        /// </summary>
        private string _msgId;
        public string MsgId
        {
            get { return _msgId; }
            set { _msgId = value; }
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        private string _msgType = "";
        public string MsgType
        {
            get { return _msgType; }
            set { _msgType = value; }
        }
        /// <summary>
        /// 接口类型
        /// </summary>
        private string _serviceType;
        public string ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }
        /// <summary>
        /// 接口版本
        /// </summary>
        private string _serviceVersion = "1.0";
        /// <summary>
        /// Defaults to "1.0" until a caller overrides it.
        /// </summary>
        public string ServiceVersion
        {
            get { return _serviceVersion; }
            set { _serviceVersion = value; }
        }
        /// <summary>
        /// 回调URL
        /// </summary>
        private string _notifyUrl = "";
        public string NotifyUrl
        {
            get { return _notifyUrl; }
            set { _notifyUrl = value; }
        }
        //加签值
        private string _sign = "MD5ALL";
        public string Sign
        {
            get { return _sign; }
            set { _sign = value; }
        }
        //服务器地址（appSettings BaishiUrl 指向别的地址，默认为代码中的地址）
        private string _url = System.Configuration.ConfigurationManager.AppSettings["BaishiUrl"] ?? "http://editest.xihu.800best.com:443/eoms/api/process";
        /// <summary>
        /// The default is read from the BaishiUrl app setting each time an instance is created.
        /// When that key is absent, the built-in endpoint is used. Assigning Url afterwards
        /// replaces whichever value was chosen.
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Has no initializer, so StoreType is null until set.
        /// </summary>
        private string _storeType;

        public string StoreType
        {
            get { return _storeType; }
            set { _storeType = value; }
        }
        
    }
}
