/*
 * Base data-access class that turns each pre-assignment operation into a call to a named server
 * query through WFPWS_DataSource, always tagged with AppConfiger.UserName and passing 0 as the
 * second argument. Read methods pass a caller-built parameter string straight through. Save
 * methods build the string themselves from "[##]'name','value'" segments, add the local machine's
 * IP, and can send a DataSet along through the Out variant. Three members are abstract, so each
 * subclass picks the query names for the sub-order lookup, the sub-order save and the code lookup.
 * No state is kept, and every result comes back as a DataSet with any error text in err.
 */
using System.Net;
using System.Data;
using WFPCSBase.Server;
using WFPCSBase.Client;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using wfp.Server;

namespace MeldeNix.Server.DAL
{
    //抽象的预分单数据访问基础类
    public abstract class AbstarctPreassignedNumServerDAL : IPreassignedNumServerDAL
    {
        /// <summary>
        /// The five Get methods differ only in the query name; param must already be in the format
        /// the server query expects, and err is filled by the data source call.
        /// </summary>
        public virtual DataSet GetWT_USR_T2014_02(string param, out string err)
        {
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T2014_02",
                                                 0, param, AppConfiger.UserName, out err);
            return ds;
        }

        public virtual DataSet GetWT_USR_T2014_10(string param, out string err)
        {
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T2014_10",
                                                 0, param, AppConfiger.UserName, out err);
            return ds;
        }

        public virtual DataSet GetWT_USR_T2014_12(string param, out string err)
        {
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T2014_12",
                                                 0, param, AppConfiger.UserName, out err);
            return ds;
        }

        public virtual DataSet GetWT_USR_T2014_20(string param, out string err)
        {
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T2014_20",
                                                     0, param, AppConfiger.UserName, out err);
            return ds;
        }

        public virtual DataSet GetWT_USR_T2014_14(string param, out string err)
        {
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T2014_14",
                                                    0, param, AppConfiger.UserName, out err);
            return ds;
        }
        //副单信息查询
        public abstract DataSet GetWT_USR_T2014_04(string param, DataSet orderSet, out string err);
        //副单信息保存
        public abstract DataSet UpdateWT_USR_T2014_06(string param, DataSet updateSet, out string err);
        //预分单保存
        public virtual DataSet UpdateWT_USR_T2014_30(DataSet updateSet, string expressType,
                                                      string logicsType, string PayMethod, string bz,
                                                      string lup_express, out string err)
        {
            // Uses the first address listed for the local host name; this is the value sent as the
            // IP segment.
            string IP = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
            // Each segment starts with [##] and quotes both name and value. For example,
            // expressType 1 and logicsType A give "[##]'expressType','1'[##]'logicsType','A'",
            // followed by the PayMethod, IP, bz and lup_express segments in that order.
            string param = "[##]'expressType','" + expressType + "'";
            param += "[##]'logicsType','" + logicsType + "'";
            param += "[##]'PayMethod','" + PayMethod + "'";
            param += "[##]'IP','" + IP + "'";
            param += "[##]'bz','" + bz + "'";
            param += "[##]'lup_express','" + lup_express + "'";
            
            // The Out variant is used so that updateSet travels with the parameter string; the
            // DataSet returned is whatever the server query produces.
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2014_30", 0,
                                                   param, AppConfiger.UserName, updateSet, out err);
            return ds;
        }
        //导出Excel时取预分单对应的详细信息保存
        public virtual DataSet UpdateWT_USR_T2014_32(DataSet updateSet, string expressType,
                                                      string logicsType, string PayMethod,
                                                      string express, string numberSum, out string err)
        {
            string IP = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
            // Same segment layout as the T2014_30 save, but with express and numberSum in place of
            // bz and lup_express.
            string param = "[##]'expressType','" + expressType + "'";
            param += "[##]'logicsType','" + logicsType + "'";
            param += "[##]'PayMethod','" + PayMethod + "'";
            param += "[##]'IP','" + IP + "'";
            param += "[##]'express','" + express + "'";
            param += "[##]'numberSum','" + numberSum + "'";

            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2014_32", 0,
                                                   param, AppConfiger.UserName, updateSet, out err);
            return ds;
        }
        //预分单处理功能
        public virtual DataSet UpdateWT_USR_T2014_34(string lup_express, string localNum,
                                                      string OrderNum, out string err)
        {
            string IP = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
            // Sends only lup_express, localNum, OrderNum and IP, with null in place of a DataSet,
            // so everything the query receives is in this string.
            string param = "[##]'lup_express','" + lup_express + "'";
            param += "[##]'localNum','" + localNum + "'";
            param += "[##]'OrderNum','" + OrderNum + "'";
            param += "[##]'IP','" + IP + "'";

            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2014_34", 0,
                                                   param, AppConfiger.UserName, null, out err);
            return ds;
        }
        //补打/补充订单模式
        public virtual DataSet UpdateWT_USR_T2014_36(DataSet updateSet, string expressType,
                                                      string logicsType, string PayMethod,
                                                      string express, string bz, string by001,
                                                      string by002, out string err)
        {
            string IP = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
            // Extends the layout with bz, by001 and by002 after express, for eight segments in the
            // order written here.
            string param = "[##]'expressType','" + expressType + "'";
            param += "[##]'logicsType','" + logicsType + "'";
            param += "[##]'PayMethod','" + PayMethod + "'";
            param += "[##]'IP','" + IP + "'";
            param += "[##]'express','" + express + "'";
            param += "[##]'bz','" + bz + "'";
            param += "[##]'by001','" + by001 + "'";
            param += "[##]'by002','" + by002 + "'";

            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2014_36", 0,
                                                   param, AppConfiger.UserName, updateSet, out err);
            return ds;
        }
        public abstract DataSet GetWT_USR_T2014_38(string param, DataSet orderSet, out string err);

        /// <summary>
        /// 处理中进行订单处理
        /// </summary>
        public virtual DataSet UpdateWT_USR_T2014_34(string lup_express, DataSet updateSet, out string err)
        {
            // This overload keeps the same four segment names as the string overload. It sends
            // localNum and OrderNum as empty strings and passes updateSet where the string
            // overload passes null.
            string IP = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
            string param = "[##]'lup_express','" + lup_express + "'";
            param += "[##]'localNum',''";
            param += "[##]'OrderNum',''";
            param += "[##]'IP','" + IP + "'";

            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2014_34", 0,
                                                   param, AppConfiger.UserName, updateSet, out err);
            return ds;
        }
    }
}
