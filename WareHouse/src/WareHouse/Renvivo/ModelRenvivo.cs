namespace WareHouse.Renvivo
{
    /// <summary>
    /// 连接类
    /// </summary>
    public class ModelRenvivo
    {
        /// <summary>
        /// 内容报文
        /// </summary>
        private string _contentXml;

        /// <summary>
        /// 消息类型
        /// </summary>
        private string msgId;
        /// <summary>
        /// 上传业务类型
        /// </summary>
        private string _serviceType;

        /// <summary>
        /// 对应仓库代码
        /// </summary>
        private string warehouseCode = "";

        /// <summary>
        /// 对应仓库的客户代码
        /// </summary>
        private string storerId = "";

        /// <summary>
        /// 验签代码
        /// </summary>
        private string yanzhi = "";

        /// <summary>
        /// 接口版本号
        /// </summary>
        private string _serviceVersion = "1.0";

        /// <summary>
        /// 业务服务器接收回传消息的地址
        /// </summary>
        private string _notifyUrl = "";

        /// <summary>
        /// 采用的加密方式
        /// </summary>
        private string _sign = "MD5ALL";

        /// <summary>
        /// 参数请求地址——测试库
        /// </summary>
        private string _url = "http://wms-test.example:8080/Interface/";
        
        /// <summary>
        /// 账号类型
        /// </summary>
        private string _storeType = "";

        /// <summary>
        /// 业务依赖的客户code
        /// </summary>
        public string WarehouseCode
        {
            get { return warehouseCode; } set { warehouseCode = value; }
        }

        /// <summary>
        /// 对应仓库的客户代码
        /// </summary>
        public string StorerId
        {
            get { return storerId; } set { storerId = value; }
        }

        /// <summary>
        /// 验签代码
        /// </summary>
        public string Yanzhi { get { return yanzhi; } set { yanzhi = value; } }


        /// <summary>
        /// 请求xml
        /// </summary>
        public string  ContentXml
        {
            get { return _contentXml; }
            set { _contentXml = value; }
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        public string MsgId
        {
            get { return msgId; }
            set { msgId = value; }
        }

        /// <summary>
        /// 上传业务类型
        /// </summary>
        public string ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }

        /// <summary>
        /// 接口版本号
        /// </summary>
        public string ServiceVersion
        {
            get { return _serviceVersion; }
            set { _serviceVersion = value; }
        }

        /// <summary>
        /// 业务服务器接收回传消息的地址
        /// </summary>
        public string NotifyUrl
        {
            get { return _notifyUrl; }
            set { _notifyUrl = value; }
        }


        /// <summary>
        /// 签名默认MD5ALL
        /// </summary>
        public string Sign
        {
            get { return _sign; }
            set { _sign = value; }
        }

        /// <summary>
        /// 参数请求地址——旧工程
        /// </summary>
        public string Url
        {
            get { return _url; }
            set
            {
                   _url = value; 
            }
        }

        /// <summary>
        /// 账号类型
        /// </summary>
        public string StoreType
        {
            get { return _storeType; }
            set { _storeType = value; }
        }

    }
}
