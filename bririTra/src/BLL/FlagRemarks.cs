/*
 * Runs order-flag remark updates for one shop through a plugin assembly loaded by reflection. It
 * also keeps process-wide records of named worker threads and per-shop running flags.
 * UpdateRemarks checks the shop's settings and builds a parameter row. It then creates the
 * plugin's FlagRemarks class, calls RemarksInit once, and calls FlagRemarksInfo on that same
 * instance for each selected order row, logging every call and a final run summary through the
 * data layer. The thread list and the running-state dictionary are static, so every instance and
 * caller shares them, and Init replaces both with empty ones.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using DortaRo;
using DortaRo.Common;
using System.Reflection;
using System.Data;

using WFPPublic;
namespace bririTra.BLL
{
    /// <summary>
    /// 淘宝插旗业务类
    /// </summary>
    class FlagRemarks : DownInfoHandler
    {

        RichTextBox _rText;
        public RichTextBox rText
        {
            get { return _rText; }
            set { _rText = value; }
        }
        #region 进度条事件
        /// <summary>
        /// 动态更新树形列表
        /// </summary>
        /// <param name="shopId">店铺编号</param>
        /// <param name="isExecu">true 执行中 false 未执行</param>
        public delegate void SetTreeViewEventHandler(string shopId, bool isExecu);
        public event SetTreeViewEventHandler OnSetTreeView;
        /// <summary>
        /// Raises OnSetTreeView only when a handler is attached; with no subscriber the call does
        /// nothing instead of throwing.
        /// </summary>
        public void SetTreeView(string shopId, bool isExecu)
        {
            if (OnSetTreeView != null)
                OnSetTreeView(shopId, isExecu);
        }

        /// <summary>
        /// 动态更新标签列表
        /// </summary>
        /// <param name="shopId">店铺编号</param>
        /// <param name="isErr">true 报错 false 未报错</param>
        public delegate void SetTabPageEventHandler(string shopId, bool isErr);
        public event SetTabPageEventHandler OnSetTabPage;
        /// <summary>
        /// Same pattern as SetTreeView, for the tab-page error state.
        /// </summary>
        public void SetTabPage(string shopId, bool isErr)
        {
            if (OnSetTabPage != null)
                OnSetTabPage(shopId, isErr);
        }
        #endregion



        /// <summary>
        /// Shared by all instances; it stays null until ThreadExists or Init creates it, and
        /// ThreadRemove treats null as an empty list.
        /// </summary>
        private static threadList _thread = null;

        private static threadList InThread
        {
            get
            {
                return _thread;
            }
            set
            {
                _thread = value;
            }
        }

        /// <summary>
        /// 线程是否存在
        /// </summary>
        /// <param name="threadName">线程名</param>
        /// <returns>true 存在 false不存在</returns>
        public static bool ThreadExists(string threadName)
        {
            // Creating the list here is what lets ThreadInsert call Add right after this call
            // without its own null check.
            if (InThread == null)
                InThread = new threadList();
            return threadList.ThreadExists(InThread, threadName);
        }

        /// <summary>
        /// 移除线程试图启动
        /// </summary>
        /// <param name="threadName">线程名</param>
        /// <returns>true 存在 false不存在</returns>
        public static bool ThreadRemove(string threadName)
        {
            if (InThread == null)
                return false;
            object rThread = null;
            // Only the first thread with a matching Name is taken; the removal happens after the
            // loop, so the list is not changed while it is being enumerated.
            foreach (Thread thread in InThread)
            {
                if (thread.Name == threadName)
                {
                    rThread = thread;
                    break;
                }
            }
            if (rThread == null)
                return false;
            InThread.Remove(rThread);
            return true;
        }

        /// <summary>
        /// 插入线程
        /// </summary>
        /// <param name="thread">线程</param>
        /// <returns>true 成功 false 失败</returns>
        public static bool ThreadInsert(System.Threading.Thread thread)
        {
            try
            {
                // A thread whose name is already listed is not added again, yet the call still
                // reports success; any exception, such as from a null thread, yields false.
                if (ThreadExists(thread.Name))
                    return true;
                InThread.Add(thread);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 初始化变量
        /// </summary>
        public static void Init()
        {
            // Discards any earlier running flags and tracked threads.
            ExecShopList = new Dictionary<string, bool>();
            InThread = new threadList();
        }

        /// <summary>
        /// 运行状态字典
        /// </summary>
        private static Dictionary<string, bool> _ExecShopList = null;
        /// <summary>
        /// 运行状态字典
        /// </summary>
        public static Dictionary<string, bool> ExecShopList
        {
            get
            {
                return _ExecShopList;
            }
            // The setter is private, but callers can still add or change entries through the
            // returned dictionary.
            private set
            {
                _ExecShopList = value;
            }
        }

        /// <summary>
        /// 设置状态字典
        /// </summary>
        /// <param name="shopId"></param>
        /// <param name="isExecu"></param>
        public static void SetShopListDic(string shopId, bool isExecu)
        {
            if (ExecShopList == null)
                ExecShopList = new Dictionary<string, bool>();
            // Works as an upsert: an existing key is overwritten and a new one is added; a null
            // shopId makes the dictionary throw.
            if (ExecShopList.ContainsKey(shopId))
                ExecShopList[shopId] = isExecu;
            else
                ExecShopList.Add(shopId, isExecu);
        }

        /// <summary>
        /// 查询数据是否运行中
        /// </summary>
        /// <param name="key">类型+Code</param>
        /// <returns>0 不存在 1 不执行 2 执行中</returns>
        public static int ShopIsExec(string key)
        {
            // Three states: 0 when the key was never set, 1 when set to false, 2 when set to true.
            // For example, after SetShopListDic("A", true), ShopIsExec("A") is 2 and
            // ShopIsExec("B") is 0.
            if (ExecShopList == null || ExecShopList.ContainsKey(key) == false)
                return 0;
            return ExecShopList[key] ? 2 : 1;
        }

        /// <summary>
        /// 获得插件接口方法
        /// </summary>
        /// <param name="className">类名</param>
        /// <param name="methodName">方法名</param>
        /// <param name="dllName">插件文件名</param>
        /// <param name="var">类型</param>
        /// <param name="classObj">类对象</param>
        /// <returns></returns>
        private MethodInfo GetDllMethod(string className, string methodName, string dllName, out Type var, out object classObj)
        {
            var = null;
            classObj = null;
            // The file path is the plugin directory from IOCtrl joined with the file name by plain
            // string concatenation.
            string dllfilepath = IOCtrl.GetDllFilePath() + dllName;
            var = GetTypeByClassName(dllfilepath, className);
            MethodInfo method1 = null;
            if (var != null)
            {
                // The class is created with its parameterless constructor. The returned method is
                // null when the class is not found or has no public method of that name, and
                // GetMethod throws if the name is overloaded.
                classObj = Activator.CreateInstance(var, null);
                method1 = var.GetMethod(methodName);
            }
            return method1;
        }

        /// <summary>
        /// 获得插件接口方法
        /// </summary>
        /// <param name="methodName">方法名</param>
        /// <param name="var">类型</param>
        /// <returns>接口方法</returns>
        private MethodInfo GetDllMethod(string methodName, Type var)
        {
            MethodInfo method1 = null;
            if (var != null)
            {
                method1 = var.GetMethod(methodName);
            }
            return method1;
        }

        /// <summary>
        /// 获得插件接口类
        /// </summary>
        /// <param name="filePath">文件名</param>
        /// <param name="className">类名</param>
        /// <returns>类型</returns>
        private static Type GetTypeByClassName(string filePath, string className)
        {
            Type type = null;
            try
            {
                Assembly DLL = Assembly.LoadFrom(filePath);
                // Matches on the short type name only, ignoring the namespace, and takes the first
                // match.
                foreach (Type var in DLL.GetTypes())
                {
                    if (var.Name == className)
                    {
                        type = var;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Load and type-enumeration failures are written to rundebug.log in the startup
                // folder, and null is returned instead of an exception.
                Log.WriteLogs("", "", "", string.Format("类获取:{0}{1}{2}", filePath, className, e.ToString()), Application.StartupPath + "\\rundebug.log", false);
            }
            return type;
        }

        private void SetMsg(string msg)
        {
            // Sends only the text through the base Progress call, with every other argument null
            // or zero.
            Progress(null, 0, 0, msg, null, null, null, null);
        }

        private string CheckErr(ShopInfo shopInfo)
        {
            string errStr = null;
            string dllfilepath = IOCtrl.GetDllFilePath() + shopInfo.DllName;
            // The checks run in order and the first failure wins; null means the shop may proceed.
            // The file test comes last, so an empty DllName is reported before the path is ever
            // checked.
            if (string.IsNullOrEmpty(shopInfo.Key1))
            {
                errStr = string.Format("授权码为空!");
            }
            else if (string.IsNullOrEmpty(shopInfo.DllName))
            {
                errStr = string.Format("[{0}]平台服务端配置错误!", shopInfo.Platform);
            }
            else if (!File.Exists(dllfilepath))
            {
                errStr = string.Format("[{0}]文件不存在!", dllfilepath);
            }
            return errStr;
        }

        private DataRow OrderOpInitDr(ShopInfo shopInfo)
        {
            // Builds the row the plugin reads its settings from; the column names here are what
            // the plugin receives as its dr argument.
            DataRow dr = BaseClass.GetSysDr();
            // Drops the last character of the database name, so a name of "abcX" gives "abc"; an
            // empty name makes Substring throw.
            dr["主帐号"] = wfp.classlibrary.WFPConfig.getDBname().Substring(0, wfp.classlibrary.WFPConfig.getDBname().Length - 1);
            dr["主帐号密码"] = shopInfo.accountPwd;
            dr["服务器"] = shopInfo.server;
            dr["操作帐号"] =wfp.classlibrary.WFPConfig.LoginUsr;
            dr["key1"] = shopInfo.Key1;
            dr["key2"] = shopInfo.Key2;
            dr["key3"] = shopInfo.Key3;
            dr["key4"] = shopInfo.Key4;
            dr["key5"] = shopInfo.Key5;
            dr["key6"] = shopInfo.Key6;
            // The query window covers the last six days up to now.
            dr["开始时间"] = System.DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");
            dr["结束时间"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            dr["类"] = "FlagRemarks";
            dr["方法"] = "FlagRemarksInfo";
            dr["文件"] = "";
            dr["店铺编号"] = shopInfo.Code;
            dr["平台类型"] = shopInfo.Platform;
            dr["操作类型"] = "订单插旗";
            dr["同步方式"] = "增量";
            dr["中转服务器"] = shopInfo.url_jump;
            dr["旺旺ID"] = shopInfo.Nick;
            dr["rdsid"] = shopInfo.Rdsid;
            dr["RDS服务器"] = shopInfo.url_jump;
            dr["是否启用"] = shopInfo.isStartRDS;
            dr["是否激活"] = shopInfo.isDownOrder;
            return dr;
        }

        public DataTable UpdateRemarks(ShopInfo shopInfo, DataTable ds_goods)
        {
            string errStr = CheckErr(shopInfo);
            if (!string.IsNullOrEmpty(errStr))
            {
                SetMsg(errStr);
                return null;
            }

            DataRow dr = OrderOpInitDr(shopInfo);
            string authorizeUser = "";
            // Log entries are attributed to the operator account when SysInfo.Version is "1", and
            // to the main account otherwise.
            if (DortaRo.SysInfo.Version == "1")
                authorizeUser =  dr["操作帐号"].ToString();
            else
                authorizeUser = dr["主帐号"].ToString();
            // One batch id links the init call, every per-order call, each log row and the run
            // summary.
            string runbatch = Md5.getGUID();
            Type varclass1;
            MethodInfo method1;
            object SignClient;
            method1 = GetDllMethod("FlagRemarks", "RemarksInit", shopInfo.DllName, out varclass1, out SignClient);
            object[] parameters = new object[]{
                 dr,//dr
                 runbatch
                };
            // RemarksInit must run before FlagRemarksInfo. Both use the same SignClient instance,
            // so any state the init leaves on it is seen by the later calls.
            method1.Invoke(SignClient, parameters);
            method1 = GetDllMethod("FlagRemarksInfo", varclass1);
            int count = ds_goods.Rows.Count;

            //记录操作日志
            string RunModel = "插旗备注";
            RunMsg run_Msg = new RunMsg();
            string startTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
            int ExceNum = 0;//失败条数
            int SuccessNum = 0;//成功条数
            int saveNum = 0;//本地保存条数
            for (int ix = 0; ix < count; ix++)
            {
                RemarkResult result = new RemarkResult();
                DataRow drTmp = ds_goods.Rows[ix];
                // Only rows whose 选择 column reads "True" are sent; the rest are left untouched and
                // are not counted in saveNum.
                if (ds_goods.Rows[ix]["选择"].ToString() == "True")
                {
                    parameters = new object[]{
                 dr,//dr
                 drTmp,
                 runbatch
                };
                    result = (RemarkResult)method1.Invoke(SignClient, parameters);
                    //---------------------log-----
                    if ((int)result.resultCode > 1)
                    {
                        ExceNum++;
                    }
                    else
                    {
                        SuccessNum++;
                    }
                    // The plugin's response text is written back to the row, so the caller sees
                    // each order's outcome.
                    ds_goods.Rows[ix]["操作结果"] = result.responeStr;
                    DataSet dssave = new DataSet();
                    DAL.ClientRemark ddd = new DAL.ClientRemark();
                    // Every processed order is logged with its original number, order number,
                    // request URL and response.
                    dssave = ddd.WriteDeliveryLog(authorizeUser,dr["主帐号"].ToString(), dr["平台类型"].ToString(), dr["店铺编号"].ToString(), ((int)result.resultCode).ToString(), RunModel, drTmp["原始编号"].ToString(), drTmp["订单编号"].ToString(), result.requestUrl, result.responeStr);
                    saveNum++;
                }
            }
            //记录运行日志
            string endTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
            string kk = "成功";
            // The run summary is marked as successful whatever the per-order failure count;
            // failures appear only in ExcuteMsg.
            run_Msg.Success = kk;
            run_Msg.Dr = dr;
            run_Msg.ExcuteEndTime = run_Msg.EndTime = endTime;
            run_Msg.ExcuteStartTime = run_Msg.StartTime = startTime;

                // count covers every row in the table, while saveNum covers only the selected
                // ones; 10 rows with 3 ticked gives 待备注条数 10 and 选中条数 3.
                run_Msg.ExcuteRunMsg = string.Format("插旗方式：{0},待备注条数：{1},选中条数：{2}",
                "数据同步平台", count, saveNum);
            run_Msg.ExcuteMsg = string.Format("成功{0},失败{1}",  SuccessNum, ExceNum);
            run_Msg.runbatch = runbatch;
            run_Msg.RunModel = RunModel;
            if (string.IsNullOrEmpty(run_Msg.ExcuteMsg))
            {
                run_Msg.ExcuteMsg = "";
            }
            DAL.ClientTrade cli_trade = new DAL.ClientTrade();
            cli_trade.InsertTradeRunMsg(run_Msg, RunModel);
            // Commits the 操作结果 edits so the returned table carries no pending changes.
            ds_goods.AcceptChanges();
            return ds_goods;

        }
    }
}
