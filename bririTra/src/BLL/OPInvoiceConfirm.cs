/*
 * Runs the invoice-confirmation sync for one shop. Each public method first builds a parameter row
 * from the ShopInfo. Fetching pending orders and writing the log go through ClientInvoiceConfirm,
 * which copies its err field into the caller's errmsg. Confirmation instead loads a platform DLL
 * by reflection and invokes its UpInvoiceConfirm method. Exceptions are written to log files under
 * the startup path and are not rethrown.
 */
using System;
using System.Reflection;
using DortaRo.Common;
using System.Data;
using System.Windows.Forms;
using bririTra.DAL;

namespace bririTra.BLL
{
    /// <summary>
    /// Holds no fields of its own, so each call builds a fresh parameter row, and the methods can
    /// be called in any order.
    /// </summary>
    public class OPInvoiceConfirm : DownInfoHandler
    {
        #region 初始化同步接口需要的DataRow
        /// <summary>
        /// 初始化订单同步接口需要的DataRow
        /// </summary>
        /// <returns></returns>
        private DataRow InvoicesOpInitDr(ShopInfo shopInfo)
        {
            // The time window runs from six days ago to now in the local clock, so every call
            // covers a rolling seven-day span.
            DataRow dr2 = BaseClass.GetSysDr();
            // Drops the last character of the configured database name, so a name like "shop1"
            // becomes "shop"; this assumes the name is not empty.
            dr2["主帐号"] = wfp.classlibrary.WFPConfig.getDBname().Substring(0, wfp.classlibrary.WFPConfig.getDBname().Length - 1);//店铺的权限表需要的主帐号,非平台的主帐号
            dr2["主帐号密码"] = shopInfo.accountPwd;
            dr2["服务器"] = shopInfo.server;
            dr2["操作帐号"] = wfp.classlibrary.WFPConfig.LoginUsr;
            dr2["key1"] = shopInfo.Key1;
            dr2["key2"] = shopInfo.Key2;
            dr2["key3"] = shopInfo.Key3;
            dr2["key4"] = shopInfo.Key4;
            dr2["key5"] = shopInfo.Key5;
            dr2["key6"] = shopInfo.Key6;
            dr2["开始时间"] = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");
            dr2["结束时间"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            dr2["类"] = "InvoiceConfirm";
            dr2["方法"] = "UpInvoiceConfirm";
            dr2["文件"] = "";
            dr2["店铺编号"] = shopInfo.Code;
            dr2["平台类型"] = shopInfo.Platform;
            dr2["操作类型"] = "发票确认";
            dr2["同步方式"] = "普通";
            dr2["中转服务器"] = shopInfo.url_jump;
            dr2["旺旺ID"] = shopInfo.Nick;
            dr2["是否启用"] = shopInfo.isStartRDS;
            dr2["是否激活"] = shopInfo.isDownOrder;
            dr2["rdsid"] = shopInfo.Rdsid;
            dr2["RDS服务器"] = shopInfo.url_jump;
            return dr2;
        }
        #endregion
        #region 检查配置
        /// <summary>
        /// 检查授权码与平台服务端dll配置
        /// </summary>
        private string CheckErr(ShopInfo shopInfo)
        {
            // Stops at the first failed check, and an empty result means the configuration passed.
            // An empty Key1 is reported even when the DLL is also missing.
            string errmsg = "";
            // Built before DllName is checked, so with an empty DllName the path is just the DLL
            // folder; that case is caught by the next branch before the path is used.
            string dllPath = IOCtrl.GetDllFilePath() + shopInfo.DllName;
            if (string.IsNullOrEmpty(shopInfo.Key1))
            {
                errmsg = "授权码为空!";
            }
            else if (string.IsNullOrEmpty(shopInfo.DllName))
            {
                errmsg = string.Format("[{0}]平台服务端配置错误!", shopInfo.Platform);
            }
            else if (!System.IO.File.Exists(dllPath))
            {
                errmsg = string.Format("[{0}]文件不存在!", dllPath);
            }
            return errmsg;
        }
        #endregion
        #region 显示消息
        private void SetMsg(string msg)
        {
            Progress(null, 0L, 0L, msg, null, null, null, null);
        }
        #endregion
        #region 获取平台端dll的方法
        /// <summary>
        /// Returns null when no type matches className. The instance is created with the
        /// parameterless constructor, and GetMethod throws AmbiguousMatchException if methodName is
        /// overloaded.
        /// </summary>
        private MethodInfo GetDllMethod(string className, string methodName, string dllName, out Type iClass, out object classObj)
        {
            iClass = null;
            classObj = null;
            string dllPath = IOCtrl.GetDllFilePath() + dllName;
            iClass = GetTypeByClassName(dllPath, className);
            MethodInfo method = null;
            if (iClass != null)
            {
                classObj = Activator.CreateInstance(iClass, null);
                method = iClass.GetMethod(methodName);
            }
            return method;
        }

        /// <summary>
        /// Same lookup as the overload above, but on a type the caller already holds, and it
        /// creates no instance.
        /// </summary>
        private MethodInfo GetDllMethod(string methodName, Type iClass)
        {
            MethodInfo method = null;
            if (iClass != null)
            {
                method = iClass.GetMethod(methodName);
            }
            return method;
        }

        /// <summary>
        /// Matches on the short type name, not the namespace-qualified one, so the first match in
        /// the GetTypes order wins. A load or type-enumeration failure is logged and yields null.
        /// </summary>
        private static Type GetTypeByClassName(string filePath, string className)
        {
            Type result = null;
            try
            {
                Assembly assembly = Assembly.LoadFrom(filePath);
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.Name == className)
                    {
                        result = type;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", string.Format("类获取:{0}{1}{2}", filePath, className, ex.ToString()), Application.StartupPath + "\\rundebug.log", false);
            }
            return result;
        }
        #endregion
        #region 获取待发货的订单
        /// <summary>
        /// 获取待发货的订单
        /// </summary>
        /// <param name="shopinfo"></param>
        /// <param name="DateType">
        /// 检索时间类型(paytime 付款时间 Create 创建时间 Modified 修改时间)
        /// </param>
        /// <param name="StartTime">开始时间</param>
        /// <param name="EndTime">结束时间</param>
        /// <param name="DisChannel">物流配送方式</param>
        /// <param name="errmsg"></param>
        public DataSet GetWaitCofOrders(ShopInfo shopinfo, string DateType, string StartTime, string EndTime, string DisChannel, out string errmsg)
        {
            errmsg = string.Empty;
            DataSet ds = new DataSet();
            ClientInvoiceConfirm Invoices = new ClientInvoiceConfirm();
            try
            {
                DataRow dr = InvoicesOpInitDr(shopinfo);

                // The client's err field overwrites the out value on the next line, so the caller
                // sees the client's own error text.
                ds = Invoices.GetWaitCofOrders(dr, DateType, StartTime, EndTime, DisChannel,out errmsg);
                errmsg = Invoices.err;
            }
            catch (Exception ex)
            {
                // On an exception the caller gets the DataSet as it stood, which is empty if the
                // fetch never returned.
                DortaRo.Common.Log.WriteLogs("获取待确认订单", "", "GetWaitCofOrders",  ex + ex.Source + ex.TargetSite + ex.Data, Application.StartupPath + "\\获取待确认订单rundebug.log");
            }
            return ds;
        }
        #endregion
        #region 发票确认
        /// <summary>
        /// 发票确认
        /// </summary>
        /// <param name="shopinfo"></param>
        ///  <param name="WaitCofOrders">待确认的订单</param>
        public DataSet ConfirmInvoice(ShopInfo shopinfo, DataTable WaitCofOrders)
        {
            // The caller can get null when the configuration check fails, an empty DataSet if an
            // exception was logged, or the plug-in's result.
            DataSet ds = new DataSet();

            try
            {
                string errmsg;
                errmsg = CheckErr(shopinfo);
                if (!string.IsNullOrEmpty(errmsg))
                {
                    SetMsg(errmsg);
                    return null;
                }
                DataRow dr2 = InvoicesOpInitDr(shopinfo);

                string sid = string.Empty;
                DataSet ds2 = new DataSet();
                // A DataTable can belong to only one DataSet, so the caller's table becomes a
                // member of ds2 here.
                ds2.Tables.Add(WaitCofOrders);

                object[] argvs = new object[0];

                Type iClass; object classObj;
                // Looks up the InvoiceConfirm class and its UpInvoiceConfirm method by name, the
                // same names written into the parameter row.
                MethodInfo method = GetDllMethod("InvoiceConfirm", "UpInvoiceConfirm", shopinfo.DllName, out iClass, out classObj);
                //调用平台端dll的方法
                argvs = new object[] { dr2, ds2, Md5.getGUID(), sid, errmsg};
                // The plug-in receives errmsg in an object array, so anything it writes back lands
                // in argvs[4] and is read back from there for the check below.
                ds = (DataSet)method.Invoke(classObj, argvs);                
                errmsg = Convert.ToString(argvs[4]);
                // Plug-in errors go only to the progress message, and the returned DataSet is
                // still passed back.
                if (!string.IsNullOrEmpty(errmsg))
                {
                    SetMsg(errmsg);
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("发票确认", "", "ConfirmInvoice",  ex + ex.Source + ex.TargetSite + ex.Data, Application.StartupPath + "\\发票确认rundebug.log");
            }
            return ds;
        }
        #endregion
        #region 待确认订单写入日志
        /// <summary>
        /// Only the shop code from the parameter row is used, together with a fresh value from
        /// Md5.getGUID and an empty fourth argument.
        /// </summary>
        public DataSet insetLog(DataSet ds,ShopInfo shopinfo, out string errmsg)
        {
            errmsg = string.Empty;
            DataSet Dset = new DataSet();
            try
            {
                ClientInvoiceConfirm Invoices = new ClientInvoiceConfirm();
                DataRow dr = InvoicesOpInitDr(shopinfo);
                string ts = Md5.getGUID();
                Dset = Invoices.InsertLog(ds, dr["店铺编号"].ToString(), ts, "", out errmsg);
                // As in GetWaitCofOrders, the client's err field replaces whatever InsertLog
                // returned through its out parameter.
                errmsg = Invoices.err;
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("待确认订单写入日志", "", "insetLog", ex + ex.Source + ex.TargetSite + ex.Data, Application.StartupPath + "\\待确认订单写入日志rundebug.log");
            }
            return Dset;
        }
        #endregion
    }
}
