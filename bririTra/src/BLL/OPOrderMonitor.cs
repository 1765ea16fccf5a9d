/*
 * Fetches and imports shop orders by loading a platform plug-in assembly from the DLL folder,
 * finding a class named OrdersMonitors in it and calling its methods through reflection. Both
 * public entry points first validate the shop settings. On a problem they report it through the
 * inherited Progress method via SetMsg and return null. Otherwise they fill a system parameter row
 * from the shop and configuration, invoke the plug-in method with it and pass the first result
 * table to BaseClass.UpdataDataTableCol. GetOrders calls GetTrade and reads back the result object
 * the plug-in wrote, while OrdersMonitorsInsert calls GetTradeInfo2 over a fixed six-day window
 * ending now.
 */
using System;
using System.Reflection;
using DortaRo;
using System.Data;
using System.IO;
using bririTra.bll;
using wfp.classlibrary.string_handler;
using DortaRo.Common;
using WFPConfig = wfp.classlibrary.WFPConfig;

namespace bririTra.BLL
{
    public class OPOrderMonitor : DownInfoHandler
    {
        /// <summary>
        /// Returns null after reporting when validation fails or the plug-in lacks GetTrade;
        /// otherwise returns whatever the plug-in produced.
        /// </summary>
        public DataSet GetOrders(ShopInfo shopInfo, string starttime, string endtime, string state,out Trade_Result result)
        {
            result = new Trade_Result();
            string msg = CheckErr(shopInfo);
            if (!string.IsNullOrEmpty(msg))
            {
                SetMsg(msg);
                return null;
            }
            DataRow syscol = OrdersOpInitDr(shopInfo, starttime, endtime);

            Type @var;
            object classObj;
            // Returns null when the class or method is not found in the plug-in; that is reported
            // as an unsupported platform.
            MethodInfo moded = GetDllMethod("OrdersMonitors", "GetTrade", shopInfo.DllName, out @var, out classObj);
            if (moded == null)
            {
                SetMsg(string.Format("订单监控当前平台[{0}]不支持监控功能！", shopInfo.Platform));
                return null;
            }
            // A fresh identifier is generated for every call and handed to the plug-in as the
            // third argument.
            string guid = DortaRo.Common.Md5.getGUID();
            syscol["单据状态"] = state;
            string oderstate = syscol["单据状态"].ToString();
            // Reflection copies values the plug-in assigns to ref or out parameters back into this
            // array, which is why the result is re-read from Param[1] after the call instead of
            // trusting the local variable.
            object[] Param = new object[] { syscol, result, guid, oderstate.Trim(), false };
            DataSet ds = (DataSet)moded.Invoke(classObj, Param);
            result = (Trade_Result)Param[1];
            // Only a non-null data set with an empty error message counts as success; otherwise
            // the plug-in's error text, possibly empty, is reported and the data set is still
            // returned.
            if (ds != null && string.IsNullOrEmpty(result.errmsg))
            { 
                BaseClass.UpdataDataTableCol(ds.Tables[0])  ;
            }
            else
            {
                msg = result.errmsg;
                SetMsg(msg);
            }
            return ds;
        }

        /// <summary>
        /// Checks run in order and the first failure wins: missing key1, then missing DllName, then
        /// no file at the DLL folder plus DllName; null means every check passed.
        /// </summary>
        string CheckErr(ShopInfo shopInfo)
        {
            string msg = null;
            string dllPath = IOCtrl.GetDllFilePath() + shopInfo.DllName;
            if (string.IsNullOrEmpty(shopInfo.Key1))
            {
                msg = "授权码为空!";
            }
            else
                if (string.IsNullOrEmpty(shopInfo.DllName))
            {
                msg = string.Format("订单监控[{0}]平台服务端配置错误!", shopInfo.Platform);
            }
            else
                    if (!File.Exists(dllPath))
            {
                msg = string.Format("订单监控[{0}]文件不存在!", dllPath);
            }
            return msg;
        }

        /// <summary>
        /// Reports text through the inherited Progress method with zero counts and empty remaining
        /// arguments.
        /// </summary>
        void SetMsg(string msg)
        {
            this.Progress(null, 0, 0, msg, "", "", "", "");
        }

        /// <summary>
        /// Builds the parameter row the plug-in reads, from the shop's keys and connection settings
        /// plus the time range, passed on as unchanged strings.
        /// </summary>
        DataRow OrdersOpInitDr(ShopInfo shopInfo, string starttime, string endtime)
        {
            DataRow dr = BaseClass.GetSysDr();
            // Drops the last character of the configured database name: a name of length 5 yields
            // its first 4 characters, and an empty name makes Substring throw.
            dr["主帐号"] = WFPConfig.getDBname().Substring(0, WFPConfig.getDBname().Length - 1);
            dr["主帐号密码"] = shopInfo.accountPwd;
            dr["服务器"] = shopInfo.server ;
            dr["操作帐号"] = WFPConfig.LoginUsr;
            dr["key1"] = shopInfo.Key1;
            dr["key2"] = shopInfo.Key2;
            dr["key3"] = shopInfo.Key3;
            dr["key4"] = shopInfo.Key4;
            dr["key5"] = shopInfo.Key5;
            dr["key6"] = shopInfo.Key6;
            dr["开始时间"] = starttime;
            dr["结束时间"] = endtime;
            dr["类"] = "OrdersMonitors";
            dr["方法"] = "GetTrade";
            dr["文件"] = "";
            dr["店铺编号"] = shopInfo.Code;
            dr["平台类型"] = shopInfo.Platform;
            dr["操作类型"] = "订单监控";
            dr["启用明细对比"] = "0";
            dr["同步方式"] = "正常";
            dr["中转服务器"] = shopInfo.url_jump;
            dr["旺旺ID"] = shopInfo.Nick;
            dr["rdsid"] = shopInfo.Rdsid;
            dr["RDS服务器"] = shopInfo.url_jump;
            dr["是否启用"] = shopInfo.isStartRDS;
            dr["是否激活"] = shopInfo.isDownOrder;

            return dr;
        }
        /// <summary>
        /// Validates like CheckErr but also requires a shop name; ds is the table handed to the
        /// plug-in.
        /// </summary>
        public DataSet OrdersMonitorsInsert(ShopInfo shopInfo, string runbatch, DataTable ds)
        {
            string dllPath = IOCtrl.GetDllFilePath() + shopInfo.DllName;
            string msg = null;

            if (string.IsNullOrEmpty(shopInfo.Key1)) msg = "订单监控授权码为空!退出同步订单操作"; else
                if (string.IsNullOrEmpty(shopInfo.DllName))
                {
                    msg = string.Format("订单监控[{0}]平台服务端配置错误!退出当前操作", shopInfo.Platform);
                }
                else
                    if (!File.Exists(dllPath))
                    {
                        msg = string.Format("订单监控[{0}]文件不存在!退出当前操作", dllPath);
                    }
                    else if (string.IsNullOrEmpty(shopInfo.Name)) msg = "订单监控店铺读取错误";
            if (!string.IsNullOrEmpty(msg))
            {
                SetMsg(msg);
                return null;
            }
            DataRow syscol = BaseClass.GetSysDr();
            syscol["主帐号"] = WFPConfig.getDBname().Substring(0, WFPConfig.getDBname().Length - 1);
            syscol["操作帐号"] = WFPConfig.Login_Usr;
            syscol["key1"] = shopInfo.Key1;
            syscol["key2"] = shopInfo.Key2;
            syscol["key3"] = shopInfo.Key3;
            syscol["key4"] = shopInfo.Key4;
            syscol["key5"] = shopInfo.Key5;
            syscol["key6"] = shopInfo.Key6;
            // The window always spans the six days up to now, e.g. a run at 14:00 asks from 14:00
            // six days earlier.
            syscol["开始时间"] = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");
            syscol["结束时间"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            syscol["类"] = "OrdersMonitors";
            syscol["方法"] = "GetTradeInfo2";
            syscol["文件"] = "";
            syscol["店铺编号"] = shopInfo.Code;
            syscol["平台类型"] = shopInfo.Platform;
            syscol["操作类型"] = "订单监控";
            syscol["同步方式"] = "[监控]普通";
            syscol["启用明细对比"] = "0";
            syscol["失败重试次数"] = "5";
            syscol["中转服务器"] = shopInfo.url_jump;
            syscol["是否导入服务类产品"] = shopInfo.service_openStatus;
            syscol["旺旺ID"] = shopInfo.Nick;
            syscol["rdsid"] = shopInfo.Rdsid;
            syscol["RDS服务器"] = shopInfo.url_jump;
            syscol["是否启用"] = shopInfo.isStartRDS;
            syscol["是否激活"] = shopInfo.isDownOrder;

            syscol["主帐号密码"] = shopInfo.accountPwd;
            syscol["服务器"] = shopInfo.server;


            // Resolves the class directly instead of through GetDllMethod, with the same outcome:
            // a new instance and the public GetTradeInfo2 method, or null.
            Type @var = GetTypeByClassName(dllPath, "OrdersMonitors");

            MethodInfo moded = null;
            object obj = null;
            if (@var != null)
            {
                obj = Activator.CreateInstance(@var);
                moded = @var.GetMethod("GetTradeInfo2");
            }
            
            if ((@var == null)||(moded==null)) {
                SetMsg(string.Format("订单监控当前平台[{0}]不支持监控功能！", shopInfo.Platform));
                return null;
            }
            // msg is null here, since any validation message returned earlier.
            object[] Param = new object[] { ds, syscol, msg, runbatch };

            DataSet dset = (DataSet)moded.Invoke(obj, Param);

            // A null input table yields null even when the plug-in returned data.
            if (ds == null || dset == null) {
                return null;
            }
            BaseClass.UpdataDataTableCol(dset.Tables[0])  ;
            return dset;
        }

        /// <summary>
        /// Loads the plug-in, creates an instance with its parameterless constructor and looks up a
        /// public method by name; Type.GetMethod throws if that name is overloaded.
        /// </summary>
        MethodInfo GetDllMethod(string className, string methodName, string dllName, out Type @var, out object classObj)
        {
            @var = null;
            classObj = null;
            string dllPath = IOCtrl.GetDllFilePath() + dllName;
            @var = GetTypeByClassName(dllPath, className);
            MethodInfo moded = null;
            if (@var != null)
            {
                classObj = Activator.CreateInstance(@var);
                moded = @var.GetMethod(methodName);

            }
            return moded;
        }
        /// <summary>
        /// Looks up a method on an already resolved type, returning null for a null type.
        /// </summary>
        MethodInfo GetDllMethod(string methodName, Type @var)
        {
            MethodInfo moded = null;
            if (@var != null)
            {
                moded = @var.GetMethod(methodName);
            }
            return moded;
        }

        /// <summary>
        /// Returns the first type whose simple name matches, ignoring namespace; any load or
        /// enumeration failure is logged to rundebug.log beside the executable and yields null.
        /// </summary>
        static Type GetTypeByClassName(string filePath, string className)
        {
            Type @var = null;
            try
            {
                Assembly assembly = Assembly.LoadFrom(filePath);

                //获取指定dll中所有类名
                foreach (Type type in assembly.GetTypes())
                {
                    //获取指定类名的类或Action
                    if (type.Name == className)
                    {
                        var = type;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", string.Format("类获取:{0}{1}{2}", filePath, className, ex.ToString()), System.Windows.Forms.Application.StartupPath + "\\rundebug.log", false);
            }
            return var;
        }


    }
}
