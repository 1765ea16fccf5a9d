/*
 * Wraps calls to the WFP server's WFP_SYS_ExeWTSelectSQL, each naming a fixed procedure code and
 * passing one parameter string. Most methods build that string as a run of 'name','value' pairs
 * separated by [##], pass most caller values through QuoteValue, and append DBSwitch as the last
 * segment. GetWareHouseData and DayData pass DBSwitch alone, and GetXmlTempTable appends no
 * DBSwitch. A non-empty error text from the server turns into a null result in the methods that
 * return data. Some of them also copy the text to their out parameter or construct ClsErrorEx or
 * ClsOperEx with it. GetXmlTempTable and ShowLogs read their rows from Tables[1].
 */
using System;
using System.Data;
using WareHouse.common;

namespace WareHouse
{
    /// <summary>
    /// 物流接口方法
    /// </summary>
    public class WuLiuDs
    {
        /// <summary>
        /// 获取加载数据
        /// </summary>
        /// <param name="file"></param>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <param name="type"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public DataSet GetData(string file, string DBSwitch, string UserName, string type, string wmsType, string wmsCode, out string err)
        {
            string errstr = null;
            err = null;
            // A non-empty file is first passed to Data_Logs.UpLoad_DataFile with the user, wmsType
            // and operation type. An empty file skips that step.
            if (!string.IsNullOrEmpty(file))
            {
                string xmlStr = Data_Logs.UpLoad_DataFile(file, UserName, wmsType, type);
            }
            string strSql = "WT_USR_A2093_06";
            int strPageSize = 0;
            #region 参数赋值
            // Example: type 库存查询, an empty wmsCode, wmsType W and storeName S give
            // '操作类型','库存查询'[##]'库房代码',''[##]'仓储类型','W'[##]'仓库名称','S'[##] followed by DBSwitch. The
            // warehouse name comes from the static PublicCls.storeName, not from a parameter.
            string strWhere = "'操作类型','" + QuoteValue(type) + "'[##]'库房代码','" + QuoteValue(wmsCode) + "'[##]'仓储类型','" + QuoteValue(wmsType) + "'[##]'仓库名称','" + QuoteValue(PublicCls.storeName) + "'[##]" + DBSwitch;
            #endregion
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, UserName, out errstr);
            // Any non-empty error text wins over the returned set. err gets the text, ClsErrorEx
            // is constructed with wmsType, the operation type and the text, and null is returned.
            if (!string.IsNullOrEmpty(errstr))
            {
                err = errstr;
                new ClsErrorEx(wmsType, type, "", errstr, UserName, DBSwitch);
                return null;
            }
            return ds;
        }

        public DataTable GetXmlTempTable(string wareHouseName, string InterFaceName)
        {
            DataTable dtXmlTemp = new DataTable();

            string strErr = "";
            // Sends an empty user name and no DBSwitch segment. An error text gives null without
            // being reported.
            string strSql = "WT_USR_A2093_11";
            int strPageSize = 0;
            #region 参数赋值
            string strWhere = "'wareHouseName','" + QuoteValue(wareHouseName) + "'[##]'interfaceName','" + QuoteValue(InterFaceName) + "'";
            #endregion
            DataSet dstemp = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, "", out strErr);
            if (!string.IsNullOrEmpty(strErr)) 
            {
                return null;
            }

            // Reads Tables[1] whenever no error text came back, so the result is expected to hold
            // at least two tables.
            dtXmlTemp = dstemp.Tables[1];
            return dtXmlTemp;
        }

        /// <summary>
        /// 添加库存
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <param name="id"></param>
        /// <param name="item_id"></param>
        /// <param name="strSkucode"></param>
        /// <param name="storetype"></param>
        /// <param name="ab0001"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public DataSet InsertInterProduct(string DBSwitch, string UserName, string id, string item_id, string strSkucode, string storetype, string ab0001,out string err)
        {
            string errstr = null;
            err = null;
            string strSql = "WT_USR_A2093_07";
            int strPageSize = 0;
            #region 参数赋值
            string strWhere = "'产品序号','" + QuoteValue(id) + "'[##]'仓储产品序号','" + QuoteValue(item_id) + "'[##]'条形码','" + QuoteValue(strSkucode) + "'[##]'仓储类型','" + QuoteValue(storetype) + "'[##]'停用','" + QuoteValue(ab0001) + "'[##]" + DBSwitch;
            #endregion
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, UserName, out errstr);
            // This overload copies the error text to err and returns null, and reports it nowhere
            // else.
            if (!string.IsNullOrEmpty(errstr))
            {
                err = errstr;
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 添加库存
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <param name="id"></param>
        /// <param name="item_id"></param>
        /// <param name="strSkucode"></param>
        /// <param name="storetype"></param>
        /// <param name="ab0001"></param>
        /// <param name="strPordName"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public DataSet InsertInterProduct(string DBSwitch, string UserName, string id, string item_id, string strSkucode, string storetype, string ab0001, string strPordName,out string err)
        {
            string errstr = null;
            err = null;
            string strSql = "WT_USR_A2093_07";
            int strPageSize = 0;
            #region 参数赋值
            // Unlike the shorter overload, this one adds a 库房编码 pair taken from
            // PublicCls.storeName.
            string strWhere = "'产品序号','" + QuoteValue(id) + "'[##]'仓储产品序号','" + QuoteValue(item_id) + "'[##]'条形码','" + QuoteValue(strSkucode) + "'[##]'仓储类型','" + QuoteValue(storetype) + "'[##]'停用','" + QuoteValue(ab0001) + "'[##]'库房编码','" + QuoteValue(PublicCls.storeName) + "'[##]" + DBSwitch;
            #endregion
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, UserName, out errstr);
            // On error this overload constructs ClsOperEx with the SKU, the product name and the
            // fixed operation 同步创建产品, and returns null. It never assigns err, so err stays null
            // even on failure.
            if (!string.IsNullOrEmpty(errstr))
            {
                new ClsOperEx(storetype, strSkucode, strPordName, "", "", errstr, "同步创建产品", UserName, DBSwitch);
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 查询仓储列表
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public DataSet GetWareHouseData(string DBSwitch, string UserName, out string err)
        {
            string errstr = null;
            err = null;
            // The whole parameter string is DBSwitch, with no named pairs before it.
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_A2093_10", 0, DBSwitch, UserName, out errstr);
            if (!string.IsNullOrEmpty(errstr))
            {
                err = errstr;
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 添加操作记录
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <param name="WMSorderNo"></param>
        /// <param name="operType"></param>
        /// <param name="originalorderNo"></param>
        /// <param name="result"></param>
        /// <param name="completeId"></param>
        /// <param name="expressCompany"></param>
        /// <param name="expressOrder"></param>
        /// <param name="orderNo"></param>
        /// <param name="orderFlag"></param>
        /// <param name="wmsType"></param>
        /// <param name="strSkucode"></param>
        /// <param name="strArrivalNumber"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public DataSet InsertInterOrder(string DBSwitch, string UserName, string WMSorderNo, string operType, string originalorderNo, string result, string completeId, string expressCompany, string expressOrder, string orderNo, string orderFlag, string wmsType, string strSkucode, string strArrivalNumber, out string err)
        {
            string errstr = null;
            err = null;
            string strSql = "WT_USR_A2093_09";
            int strPageSize = 0;
            #region 参数赋值
            // Sends thirteen named pairs; 备注 is always empty in this overload. The overload below
            // takes 备注 from memo and is otherwise the same.
            string strWhere = "'仓储编号','" + QuoteValue(WMSorderNo) + "'[##]'操作类型','" + QuoteValue(operType) + "'[##]'原始订单号','" + QuoteValue(originalorderNo) + "'[##]'结果','" + QuoteValue(result) + "'" +
                "[##]'完成标识','" + QuoteValue(completeId) + "'[##]'物流公司','" + QuoteValue(expressCompany) + "'[##]'物流单号','" + QuoteValue(expressOrder) + "'[##]'订单编号','" + QuoteValue(orderNo) + "'" +
                "[##]'同步标识','" + QuoteValue(orderFlag) + "'[##]'仓储类型','" + QuoteValue(wmsType) + "'[##]'条形码','" + QuoteValue(strSkucode) + "'[##]'数量','" + QuoteValue(strArrivalNumber) + "'[##]'备注',''" + "[##]" + DBSwitch;
            #endregion
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, UserName, out errstr);
            // On error, err gets the text and ClsOperEx is constructed with wmsType, the order
            // number, the text and the operation type before null is returned.
            if (!string.IsNullOrEmpty(errstr))
            {
                err = errstr;
                new ClsOperEx(wmsType, orderNo, "", "", "", errstr, operType, UserName, DBSwitch);
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 添加操作记录
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <param name="WMSorderNo"></param>
        /// <param name="operType"></param>
        /// <param name="originalorderNo"></param>
        /// <param name="result"></param>
        /// <param name="completeId"></param>
        /// <param name="expressCompany"></param>
        /// <param name="expressOrder"></param>
        /// <param name="orderNo"></param>
        /// <param name="orderFlag"></param>
        /// <param name="wmsType"></param>
        /// <param name="strSkucode"></param>
        /// <param name="strArrivalNumber"></param>
        /// <param name="memo"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public DataSet InsertInterOrder(string DBSwitch, string UserName, string WMSorderNo, string operType, string originalorderNo, string result, string completeId, string expressCompany, string expressOrder, string orderNo, string orderFlag, string wmsType, string strSkucode, string strArrivalNumber, string memo, out string err)
        {
            string errstr = null;
            err = null;
            string strSql = "WT_USR_A2093_09";
            int strPageSize = 0;
            #region 参数赋值
            string strWhere = "'仓储编号','" + QuoteValue(WMSorderNo) + "'[##]'操作类型','" + QuoteValue(operType) + "'[##]'原始订单号','" + QuoteValue(originalorderNo) + "'[##]'结果','" + QuoteValue(result) + "'" +
                "[##]'完成标识','" + QuoteValue(completeId) + "'[##]'物流公司','" + QuoteValue(expressCompany) + "'[##]'物流单号','" + QuoteValue(expressOrder) + "'[##]'订单编号','" + QuoteValue(orderNo) + "'" +
                "[##]'同步标识','" + QuoteValue(orderFlag) + "'[##]'仓储类型','" + QuoteValue(wmsType) + "'[##]'条形码','" + QuoteValue(strSkucode) + "'[##]'数量','" + QuoteValue(strArrivalNumber) + "'[##]'备注','" + QuoteValue(memo) + "'" + "[##]" + DBSwitch;
            #endregion
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, UserName, out errstr);
            if (!string.IsNullOrEmpty(errstr))
            {
                err = errstr;
                new ClsOperEx(wmsType, orderNo, "", "", "", errstr, operType, UserName, DBSwitch);
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 添加异常信息
        /// </summary>
        /// <param name="wareHouseName"></param>
        /// <param name="sku"></param>
        /// <param name="InterFaceName"></param>
        /// <param name="backMsg"></param>
        /// <param name="errorMsg"></param>
        /// <param name="operationType"></param>
        /// <param name="DBSwitch"></param>
        /// <param name="err"></param>
        public void InsertErrorLog(string wareHouseName, string sku, string prodName, string InterFaceName, string backMsg, string errorMsg, string operationType, string operTypeList,string showError, string UserName, string DBSwitch, out string err)
        {
            string strSql = "WT_USR_A2093_12";
            int strPageSize = 0;
            #region 参数赋值
            // Returns nothing, and the result set is dropped; err carries whatever error text the
            // server call reports. This overload sends operTypeList under AC0077, showError under
            // AC0074 and errorMsg under AC0075.
            string strWhere = "'AC0070','" + QuoteValue(wareHouseName) + "'[##]'AC0073','" + QuoteValue(sku) + "'[##]'EC0104','" + QuoteValue(prodName) + "'[##]'AC0071','" + QuoteValue(InterFaceName) + "'[##]'AC0077','" + QuoteValue(operTypeList) + "'[##]'AC0074','" + QuoteValue(showError) + "'[##]'AC0075','" + QuoteValue(errorMsg) + "'[##]'AC0072','" + QuoteValue(operationType) + "'" + "[##]" + DBSwitch;
            #endregion
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, UserName, out err);
        }

        public void InsertErrorLog(string wareHouseName, string sku, string prodName, string InterFaceName, string backMsg, string errorMsg, string operationType, string UserName, string DBSwitch, out string err)
        {
            string strSql = "WT_USR_A2093_12";
            int strPageSize = 0;
            #region 参数赋值
            // This overload sends an empty AC0077, puts errorMsg under AC0074 and has no AC0075
            // pair, so the same error lands under a different code than in the overload above.
            string strWhere = "'AC0070','" + QuoteValue(wareHouseName) + "'[##]'AC0073','" + QuoteValue(sku) + "'[##]'EC0104','" + QuoteValue(prodName) + "'[##]'AC0071','" + QuoteValue(InterFaceName) + "'[##]'AC0077','" + "" + "'" + "[##]" + "'AC0074','" + QuoteValue(errorMsg) + "'[##]'AC0072','" + QuoteValue(operationType) + "'" + "[##]" + DBSwitch;
            #endregion
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, UserName, out err);
        }

        /// <summary>
        /// 日志统计查询
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string ReturnData(string DBSwitch, string UserName, string datestr, string type)
        {
            string errstr = null;
            string strSql = "WT_USR_A0624_120";
            int strPageSize = 0;
            #region 参数赋值
            // The store type is fixed at 'prisavel' and the shop and csvfile1 values are always
            // empty, whatever the caller passes.
            string strWhere = "'csvfile1',''" + "[##]" + "'操作类型','" + QuoteValue(type) + "'" + "[##]" + "'店铺'," + "''[##]'店铺类型','prisavel'" + "[##]" + "'datastr','" + QuoteValue(datestr) + "'" + "[##]" + DBSwitch;
            #endregion
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, UserName, out errstr);
            // Returns the server's error text, or null when there was none. The result set itself
            // is not returned.
            return errstr;
        }

        /// <summary>
        /// 查询昨日操作结果
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public DataSet DayData(string DBSwitch, string UserName)
        {
            string errstr = null;
            // Like GetWareHouseData, it sends only DBSwitch. Any error text gives null without
            // being reported or handed back.
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_A0404_62", 0, DBSwitch, UserName, out errstr);
            if (!string.IsNullOrEmpty(errstr))
            {
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 操作历史查询
        /// </summary>
        /// <param name="DBSwitch"></param>
        /// <param name="UserName"></param>
        /// <param name="StoreType"></param>
        /// <param name="OptionType"></param>
        /// <param name="stime"></param>
        /// <param name="etime"></param>
        /// <returns></returns>
        public DataTable ShowLogs(string DBSwitch, string UserName, string StoreType, string OptionType, string stime, string etime)
        {
            string errstr = null;
            string strSql = "WT_USR_A2093_16";
            int strPageSize = 0;
            #region 参数赋值
            // stime and etime pass through Convert.ToDateTime and are written as yyyy-MM-dd, so
            // any time of day is dropped. Text that does not parse throws before the server is
            // called.
            string strWhere = "'仓库类型','" + QuoteValue(StoreType) + "'[##]'操作类别','" + QuoteValue(OptionType) + "'[##]'开始时间','" + Convert.ToDateTime(stime).ToString("yyyy-MM-dd") + "'[##]'结束时间','" + Convert.ToDateTime(etime).ToString("yyyy-MM-dd") + "'" + "[##]" + DBSwitch;
            #endregion
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(strSql, strPageSize, strWhere, UserName, out errstr);
            if (!string.IsNullOrEmpty(errstr))
            {
                return null;
            }
            // Only the second table of the result is returned, so the result is expected to hold
            // at least two tables.
            return ds.Tables[1];
        }

        /// <summary>
        /// 参数值中的单引号转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string QuoteValue(string value)
        {
            // Doubles each single quote, so a quote inside a value becomes two quotes within its
            // quoted pair. null stays null, and concatenation then adds it as empty text. Example:
            // it's becomes it''s.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
