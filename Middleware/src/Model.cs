using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Collections;

namespace Middleware
{
    /// <summary>
    /// Plain holder for one interface call: request settings, upload data and log fields. Setters
    /// store values as given, with no checks, so any property may be null or empty.
    /// </summary>
    public class Model
    {
        private string _banben;
        /// <summary>
        /// 上传程序请求的URL
        /// </summary>
        private string _url;
        /// <summary>
        /// 请求的参数
        /// </summary>
        private IDictionary<string, string> @params;
        /// <summary>
        /// 编码
        /// </summary>
        private Encoding _encoding;
        /// <summary>
        /// 是否加密
        /// </summary>
        private bool _isEncryption;
        /// <summary>
        /// 是否压缩
        /// </summary>
        private bool _isEncoding;
        /// <summary>
        /// 上传返回的数据
        /// </summary>
        private string _returnMsg;
        /// <summary>
        /// 请求方式 text/xml 或者text/html
        /// </summary>
        private string _contentType;
        /// <summary>
        /// POST或GET 
        /// </summary>
        private string _method;
        /// <summary>
        /// 加密之后的请求参数
        /// </summary>
        private string _encryptionParams;
        /// <summary>
        /// 未加密之前的请求参数
        /// </summary>
        private string _unEncryptionParams;
        /// <summary>
        /// 未加密之前的请求URL
        /// </summary>
        private string _unurl;
        /// <summary>
        /// 错误信息
        /// </summary>
        private string _logErrorMsg;
        /// <summary>
        /// 需要更新XML
        /// </summary>
        private DataTable _dtblList;
        /// <summary>
        /// 订单详细XML
        /// </summary>
        private DataTable _dtblItem;
        /// <summary>
        /// FTP路径
        /// </summary>
        private string _path;
        /// <summary>
        /// 主键
        /// </summary>
        private string _primaryKey;
        /// <summary>
        /// 更新起始点
        /// </summary>
        private int _startIndex;
        /// <summary>
        /// 更新终结点
        /// </summary>
        private int _endIndex;
        /// <summary>
        /// 数据xml串
        /// </summary>
        private string _dataXml;
        /// <summary>
        /// 文件位置
        /// </summary>
        private string _filePath;
        /// <summary>
        ///XMlData
        /// </summary>
        private DataTable _dtXml;
        /// <summary>
        /// 商品编码
        /// </summary>
        private string _logProductSku;
        /// <summary>
        /// 订单编号
        /// </summary>
        private string _logOrderid;
        /// <summary>
        /// 类型
        /// </summary>
        private string _logType;
        /// <summary>
        /// 仓库ID
        /// </summary>
        private string _logWareHouseID;
        /// <summary>
        /// 接口名称
        /// </summary>
        private string _logInterFaceName;
        /// <summary>
        /// XML
        /// </summary>
        private string _logXml;
        /// <summary>
        /// url参数
        /// </summary>
        private string _logUrlParams;
        /// <summary>
        /// wms简码
        /// </summary>
        private string _logwfp_user;
        /// <summary>
        /// wms数据库
        /// </summary>
        private string _logdbhost;
        /// <summary>
        /// 是否有错误
        /// </summary>
        private bool _hasError;
        /// <summary>
        ///记录时间
        /// </summary>
        private DateTime? _logIndate;
        /// <summary>
        ///是否回调接口 
        /// </summary>
        private bool _logbackResult;
        /// <summary>
        ///日志记录类型1需求2返回
        /// </summary>
        private string _logoperationtype;
        private string _objName;
        /// <summary>
        /// 数据库转换开关
        /// </summary>
        private string _dbSwitch;
        /// <summary>
        /// 用户名
        /// </summary>
        private string _userName;
        /// <summary>
        /// 店铺名
        /// </summary>
        private string _shopName;
        /// <summary>
        /// 接口服务名称
        /// </summary>
        private string _methodName;
        /// <summary>
        /// 接口传输参数
        /// </summary>
        private Hashtable _pars;

        /// <summary>
        /// 版本号
        /// </summary>
        public string Banben
        {
            // Read-only and always the same fixed text; no field backs it.
            get { return "<版本1>"; }
        }



        /// <summary>
        /// 上传程序请求的URL
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// 未加密之前的请求URL
        /// </summary>
        public string UnUrl
        {
            get { return _unurl; }
            set { _unurl = value; }
        }
        /// <summary>
        /// 日志记录类型1需求2返回
        /// </summary>
        public string LogOperationType
        {
            get { return _logoperationtype; }
            set { _logoperationtype = value; }
        }





        /// <summary>
        /// 文件位置
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }


        /// <summary>
        /// 请求的参数
        /// </summary>
        public IDictionary<string, string> Params
        {
            // Separate from Pars: this holds string pairs, Pars holds untyped keys and values, and
            // setting one leaves the other untouched.
            get { return @params; }
            set { @params = value; }
        }
        /// <summary>
        /// 编码
        /// </summary>
        public Encoding Encoding
        {
            // Starts null until a caller sets it.
            get { return _encoding; }
            set { _encoding = value; }
        }
        /// <summary>
        /// 加密之后请求的参数
        /// </summary>
        public string EncryptionParams
        {
            get { return _encryptionParams; }
            set { _encryptionParams = value; }
        }
        /// <summary>
        /// 未加密之前的请求参数
        /// </summary>
        public string UnEncryptionParams
        {
            get { return _unEncryptionParams; }
            set { _unEncryptionParams = value; }
        }
        /// <summary>
        /// 是否加密
        /// </summary>
        public bool IsEncryption
        {
            // Starts false; independent of IsEncoding.
            get { return _isEncryption; }
            set { _isEncryption = value; }
        }
        /// <summary>
        /// 是否压缩
        /// </summary>
        public bool IsEncoding
        {
            // Starts false; per its summary this flag is about compression, not text encoding.
            get { return _isEncoding; }
            set { _isEncoding = value; }
        }

        /// <summary>
        /// 返回数据
        /// </summary>
        public string ReturnMsg
        {
            get { return _returnMsg; }
            set { _returnMsg = value; }
        }

        /// <summary>
        /// http 请求头类型 text/xml 或 text/html
        /// </summary>
        public string HttpContentType
        {
            // Backed by _contentType; the value is stored as given, with no check against the two
            // types named above.
            get { return _contentType; }
            set { _contentType = value; }
        }
        /// <summary>
        /// 请求方式 POST 或 GET
        /// </summary>
        public string Method
        {
            // Stored as given; case and spelling are not normalized.
            get { return _method; }
            set { _method = value; }
        }
        /// <summary>
        /// 需要更新XML
        /// </summary>
        public DataTable DtblList
        {
            // Stores the reference, so later changes to the table by the caller show through here.
            get { return _dtblList; }
            set { _dtblList = value; }
        }
        /// <summary>
        /// 订单详细XML
        /// </summary>
        public DataTable DtblItem
        {
            // Stores the reference, like DtblList.
            get { return _dtblItem; }
            set { _dtblItem = value; }
        }
        /// <summary>
        /// FTP路径
        /// </summary>
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        /// <summary>
        /// 主键
        /// </summary>
        public string PrimaryKey
        {
            get { return _primaryKey; }
            set { _primaryKey = value; }
        }
        /// <summary>
        /// 更新起始点
        /// </summary>
        public int StartIndex
        {
            // Starts at 0; nothing here checks it against endIndex or against any row count.
            get { return _startIndex; }
            set { _startIndex = value; }
        }
        /// <summary>
        /// 更新终结点
        /// </summary>
        public int endIndex
        {
            // Starts at 0, so a range left unset reads as 0 to 0.
            get { return _endIndex; }
            set { _endIndex = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            // Backed by _logErrorMsg, so it is also the error text for logging.
            get { return _logErrorMsg; }
            set { _logErrorMsg = value; }
        }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string LogProductSku
        {
            get { return _logProductSku; }
            set { _logProductSku = value; }
        }
        /// <summary>
        /// 订单编号
        /// </summary>
        public string LogOrderid
        {
            get { return _logOrderid; }
            set { _logOrderid = value; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public string LogType
        {
            get { return _logType; }
            set { _logType = value; }
        }
        /// <summary>
        /// 仓库ID
        /// </summary>
        public string LogWareHouseID
        {
            get { return _logWareHouseID; }
            set { _logWareHouseID = value; }
        }
        /// <summary>
        /// 接口名称
        /// </summary>
        public string LogInterFaceName
        {
            get { return _logInterFaceName; }
            set { _logInterFaceName = value; }
        }
        /// <summary>
        /// XML
        /// </summary>
        public string LogXml
        {
            get { return _logXml; }
            set { _logXml = value; }
        }
        /// <summary>
        /// url参数
        /// </summary>
        public string LogUrlParams
        {
            get { return _logUrlParams; }
            set { _logUrlParams = value; }
        }
        /// <summary>
        /// wms简码
        /// </summary>
        public string Logwfp_user
        {
            get { return _logwfp_user; }
            set { _logwfp_user = value; }
        }
        /// <summary>
        /// wms数据库
        /// </summary>
        public string Logdbhost
        {
            get { return _logdbhost; }
            set { _logdbhost = value; }
        }
        /// <summary>
        /// Read-only: this class has no setter or other assignment for the backing field, so it
        /// reads null.
        /// </summary>
        public DateTime? LogIndate
        {
            get { return _logIndate; }
        }

        /// <summary>
        /// XMlData
        /// </summary>
        public DataTable DtXml
        {
            // Stores the reference, like DtblList.
            get { return _dtXml; }
            set { _dtXml = value; }
        }

        /// <summary>
        /// 实体类名称
        /// </summary>
        public string ObjName
        {
            get { return _objName; } set { _objName = value; }
        }

        /// <summary>
        /// 是否有错误
        /// </summary>
        public bool HasError
        {
            // Set on its own; it is not derived from ErrorMsg, so both must be set together to
            // agree.
            get { return _hasError; }
            set { _hasError = value; }
        }

        /// <summary>
        /// 数据xml
        /// </summary>
        public string DateXml
        {
            // Backed by _dataXml; the property name differs from its field.
            get { return _dataXml; }
            set { _dataXml = value; }
        }
        /// <summary>
        ///是否回调接口 
        /// </summary>
        public bool LogBackResult
        {
            // Starts false until a caller sets it.
            get { return _logbackResult; }
            set { _logbackResult = value; }
        }

        /// <summary>
        /// 接口名称
        /// </summary>
        public string MethodName {
            get { return _methodName; }
            set { _methodName = value; }
        }

        /// <summary>
        /// 接口的传输参数
        /// </summary>
        public Hashtable Pars {
            // Hashtable allows any key and value type, so readers must cast what they take out.
            get { return _pars; }
            set { _pars = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// 数据库转换开关
        /// </summary>
        public string DbSwitch {
            get { return _dbSwitch; }
            set { _dbSwitch = value; }
        }

        /// <summary>
        /// 店铺名
        /// </summary>
        public string ShopName {
            get { return _shopName; }
            set { _shopName = value; }
        }
    }
}
