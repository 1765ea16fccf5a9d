/*
 * Runs a repeating delivery task for one shop. Execute checks the parsed shop info, loads a
 * platform DLL, looks up a delivery class and method by reflection, fills a task row, stores
 * everything in fields and starts a timer. On each timer tick, OPExecShop decides whether the task
 * may run; if it may, ClientDelivery reads the pending orders, the DLL's DeliveryInit runs, and
 * the delivery method is called either once for the whole order table or once per order, with each
 * result logged. The tick then records a run summary through ClientTrade and re-arms the timer
 * with the interval in minutes. The static ExecShopList and thread list are shared by all
 * instances; Init resets both.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Timers;
using System.Collections.Generic;
using DortaRo;
using DortaRo.Common;
using bririTra.DAL;
using wfp.classlibrary;

namespace bririTra.BLL
{
    /// <summary>
    /// Each instance drives one shop; timer_Elapsed reads only the fields that Execute fills in
    /// just before it starts the timer.
    /// </summary>
    class OPDelivery:DownInfoHandler
    {
        /// <summary>
        /// Created at the start of Execute and passed by SetMsg to the inherited Progress call,
        /// which receives every message.
        /// </summary>
        private DownLoaderInfo downInfo;
        //返回结果使用控件
        private RichTextBox _rText;
        /// <summary>
        /// Must be set before Execute, which copies it into downInfo and into the DLL object's RTxt
        /// property.
        /// </summary>
        public RichTextBox rText
        {
            get { return _rText; }
            set { _rText = value; }
        }

        //设置tabtree的代理方法
        public delegate void SetTreeViewEventHandler(string shopId, bool isExecu);
        public event SetTreeViewEventHandler OnSetTreeView;
        /// <summary>
        /// Raises OnSetTreeView only when something has subscribed; SetNoExecShop passes isExecu
        /// false to show the shop as not running.
        /// </summary>
        public void SetTreeView(string shopId, bool isExecu)
        {
            if (OnSetTreeView != null) OnSetTreeView(shopId, isExecu);
        }

        //设置tabPage的代理方法
        public delegate void SetTabPageEventHandler(string shopId, bool isErr);
        public event SetTabPageEventHandler OnSetTabPage;
        public void SetTabPage(string shopId, bool isErr)
        {
            if (OnSetTabPage != null) OnSetTabPage(shopId, isErr);
        }

        //线程管理方法
        private static threadList _thread;
        /// <summary>
        /// Created lazily by ThreadExists and replaced by Init; other static members read it
        /// directly.
        /// </summary>
        private static threadList InThread
        {
            get { return _thread; }
            set { _thread = value; }
        }
        /// <summary>
        /// Creating the list here guarantees that ThreadInsert, which calls this first, can Add
        /// without a null check.
        /// </summary>
        public static bool ThreadExists(string threadName)
        {
            if (InThread == null) InThread = new threadList();
            return threadList.ThreadExists(InThread, threadName);
        }
        /// <summary>
        /// SetNoExecShop passes a shop id here, so a thread is found by a Name equal to that id;
        /// only the first match is removed, and false means the list is null or nothing matched.
        /// </summary>
        public static bool ThreadRemove(string threadName)
        {
            if (InThread == null) return false;
            object find = null;
            foreach (object item in InThread)
            {
                // Every item is cast to Thread, so anything else in the list makes the cast throw.
                if (((Thread)item).Name == threadName)
                {
                    find = item;
                    break;
                }
            }
            if (find == null) return false;
            else InThread.Remove(find);
            return true;
        }
        public static bool ThreadInsert(Thread thread)
        {
            try
            {
                // A second thread with a name already in the list is not added, but the call still
                // reports true; only an exception gives false.
                if (ThreadExists(thread.Name)) return true;
                InThread.Add(thread);
                return true;
            }
            catch { return false; }
        }
        //所有线程退出
        public static bool ThreadAbort()
        {
            // If InThread or ExecShopList is null, the exception is caught and false is returned.
            try
            {
                foreach (object item in InThread)
                {
                    // Each abort runs on a helper thread that is joined at once, so threads are
                    // aborted one after another.
                    Thread abortT = new Thread(new ParameterizedThreadStart(Abort));
                    abortT.Start(item);
                    abortT.Join();
                }
                // Both collections are cleared only after every thread has been aborted, which
                // drops all shop flags as well.
                InThread.Clear();
                ExecShopList.Clear();
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Any exception from Abort is swallowed so that one thread cannot end the loop in
        /// ThreadAbort.
        /// </summary>
        private static void Abort(object obj)
        {
            try { ((Thread)obj).Abort(); }
            catch { }
        }
        //状态初始化
        public static void Init()
        {
            // Replaces both shared collections, so all existing shop flags and thread entries are
            // lost.
            ExecShopList = new Dictionary<string, bool>();
            InThread = new threadList();
        }

        /// <summary>
        /// Clears the shop flag, updates the tree view and then drops the thread with the shop's
        /// name; timer_Elapsed reads the same flag to decide whether to continue.
        /// </summary>
        private void SetNoExecShop(string shopId)
        {
            SetShopListDic(shopId, false);
            SetTreeView(shopId, false);
            ThreadRemove(shopId);
        }

        /// <summary>
        /// Only an error message changes the tab page state; every message, error or not, goes to
        /// Progress.
        /// </summary>
        private void SetMsg(string shopId, bool isErr, string msg)
        {
            //isErr = true 为错误消息，输出到tabpage,状态为异常
            if (isErr) SetTabPage(shopId, isErr);
            Progress(downInfo, 0, 0, msg, null, null, null, null);
        }

        //维护任务执行状态变量
        public static Dictionary<string, bool> ExecShopList { get; private set; }
        /// <summary>
        /// Adds the key or overwrites it, so repeated calls for one shop keep one entry.
        /// </summary>
        public static void SetShopListDic(string shopId, bool isExecu)
        {
            if (ExecShopList == null) ExecShopList = new Dictionary<string, bool>();
            if (ExecShopList.ContainsKey(shopId)) ExecShopList[shopId] = isExecu;
            else ExecShopList.Add(shopId, isExecu);
        }
        //返回店铺运行标记，0 无启动，1 已启动，2 正在执行
        public static int ShopIsExec(string key)
        {
            // Example: a shop missing from the map gives 0, an entry of false gives 1, and an
            // entry of true gives 2.
            if (ExecShopList == null || !ExecShopList.ContainsKey(key)) return 0;
            return ExecShopList[key] ? 2 : 1;
        }
        //批量发货操作对象
        private DataSet dspi = new DataSet();
        //获取DLL类型
        private static Type GetTypeByClassName(string filePath, string className)
        {
            // Returns null when no type matches or loading fails; Execute treats null as an
            // unsupported platform.
            Type type = null;
            try
            {
                // On failure the exception is logged to rundebug.log and not rethrown.
                Assembly assembly = Assembly.LoadFrom(filePath);
                foreach (Type typeItem in assembly.GetTypes())
                {
                    // Matches on the simple name, ignoring the namespace, and takes the first type
                    // returned by GetTypes.
                    if (typeItem.Name == className)
                    {
                        type = typeItem;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", String.Format("类获取:{0}{1}{2}", filePath, className, e.ToString()), Application.StartupPath + "\\rundebug.log", false);
            }
            return type;
        }
        /// <summary>
        /// Static, so one map is shared by all shops; timer_Elapsed passes it to OPExecShop when
        /// the server refuses to run.
        /// </summary>
        private static Dictionary<string, string> tradeExecDic = new Dictionary<string, string>();
        /// <summary>
        /// Created in Execute; timer_Elapsed stops it at the start of each tick and restarts it in
        /// its finally block.
        /// </summary>
        System.Timers.Timer timer;
        /// <summary>
        /// These fields copy the locals of the same names in Execute and are read on each timer
        /// tick.
        /// </summary>
        private DataRow drShop;
        private MethodInfo men1;
        private string opType;
        private object obj;
        private Type var;
        /// <summary>
        /// Execute sets this to false, so ticks read orders through GetDeliveryTrade rather than
        /// the guard query.
        /// </summary>
        private bool isGuard;
        /// <summary>
        /// splitTime is the interval between runs in minutes; it is stored as text in the task row
        /// and read back on each tick.
        /// </summary>
        public void Execute(string strShopInfo, int splitTime)
        {
            downInfo=new DownLoaderInfo();
            downInfo.rTxt = rText;
            ShopInfo info = BaseClass.ShopInfoParse(strShopInfo);
            string msgError = "";
            // The DLL path is the configured DLL folder plus the platform's DLL name.
            string dllFileName = IOCtrl.GetDllFilePath() + info.DllName;
            // The checks run in order and only the first failure is reported: a missing Key1, then
            // a missing DLL name, then a DLL file that does not exist.
            if (string.IsNullOrEmpty(info.Key1)) msgError = "授权码为空!退出批量发货操作";
            else if (string.IsNullOrEmpty(info.DllName)) msgError = string.Format("[{0}]平台服务端配置错误!退出批量发货操作", info.Platform);
            else if (!File.Exists(dllFileName)) msgError = string.Format("[{0}]文件不存在!退出批量发货操作", dllFileName);
            // Any failure is shown as an error and the shop is marked as not running before
            // returning, so no timer is started.
            if (!string.IsNullOrEmpty(msgError))
            {
                SetMsg(info.Code, true, msgError);
                SetNoExecShop(info.Code);
                return;
            }
            string deliveryClassName = "";
            string deliveryMethodName = "";
            // Only the exact text "1" picks the bulk class and method; an empty value counts as
            // "0".
            string isbulkshipments = string.IsNullOrEmpty(info.isBulkShipments) ? "0" : info.isBulkShipments;
            if (isbulkshipments == "1")
            {
                deliveryClassName = "DeliveryPiLiang";
                deliveryMethodName = "DeliveryTradePL";
            }
            else
            {
                deliveryClassName = "Delivery";
                deliveryMethodName = "DeliveryTrade";  
            }
            // Loads the DLL and searches it for the chosen class by name.
            Type t = GetTypeByClassName(dllFileName, deliveryClassName);
            MethodInfo men1 = null;
            object obj = null;
            if (t != null)
            {
                // The class is created through its parameterless constructor.
                obj = Activator.CreateInstance(t, null);
                men1 = t.GetMethod(deliveryMethodName);
            }
            // A missing class or a missing public method of that name ends the task as an
            // unsupported platform.
            if (t == null || men1 == null)
            {
                SetMsg(info.Code, true, string.Format("当前平台[{0}]不支持发货", info.Platform));
                SetNoExecShop(info.Code);
                return;
            }
            // The DLL's class is expected to expose a writable RTxt property so it can write to
            // the same rich text box.
            t.GetProperty("RTxt").SetValue(obj, rText, null);
            //店铺任务信息
            DataRow drShop = BaseClass.GetSysDr();
            // Drops the last character of the database name; for example, "shopdb_" becomes
            // "shopdb".
            drShop["主帐号"] = WFPConfig.getDBname().Substring(0, WFPConfig.getDBname().Length - 1);
            drShop["主帐号密码"] = info.accountPwd;
            drShop["服务器"] = info.server;
            drShop["操作帐号"] = WFPConfig.LoginUsr;
            drShop["key1"] = info.Key1;
            drShop["key2"] = info.Key2;
            drShop["key3"] = info.Key3;
            drShop["key4"] = info.Key4;
            drShop["key5"] = info.Key5;
            drShop["key6"] = info.Key6;
            drShop["开始时间"] = "";
            drShop["结束时间"] = "";
            drShop["类"] = deliveryClassName;
            drShop["方法"] = deliveryMethodName;
            drShop["文件"] = dllFileName;
            drShop["店铺编号"] = info.Code;
            drShop["平台类型"] = info.Platform;
            drShop["操作类型"] = "批量发货";
            drShop["同步方式"] = "普通";
            drShop["订单状态"] = info.Status;
            // Stored as text here and parsed back as minutes on each tick.
            drShop["同步间隔"] = splitTime.ToString();
            drShop["中转服务器"] = info.url_jump;
            drShop["旺旺ID"] = info.Nick;
            drShop["rdsid"] = info.Rdsid;
            drShop["RDS服务器"] = info.url_jump;
            drShop["是否启用"] = info.isStartRDS;
            drShop["是否激活"] = info.isDownOrder;
            drShop["是否海外购"] = info.isOverseasShopping;
            drShop["是否批量发货"] = info.isBulkShipments;
            
            // The locals above have the same names as the fields, so these assignments are the
            // only way timer_Elapsed receives them.
            this.drShop = drShop;
            this.men1 = men1;
            this.opType = "批量发货";
            this.obj = obj;
            this.var = t;
            this.isGuard = false;

            deliveryOper = new ClientDelivery();
            tradeOper = new ClientTrade();
            // A new System.Timers.Timer repeats every 100 ms by default, so the first tick comes
            // soon after Start; the finally block in timer_Elapsed sets the real interval.
            timer = new System.Timers.Timer();
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }
        private ClientDelivery deliveryOper;
        private ClientTrade tradeOper;

        /// <summary>
        /// Runs on a thread pool thread, not the UI thread.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            string guid;
            
            string msgTmp;
            // Stopping first keeps ticks from overlapping while orders are sent; the finally block
            // below starts the timer again.
            timer.Stop();
            string tradeAccount = "";
            // When SysInfo.Version is "1" the operator account is used for the trade calls;
            // otherwise the main account is used.
            if (SysInfo.Version == "1") tradeAccount = drShop["操作帐号"].ToString();
            else tradeAccount = drShop["主帐号"].ToString();

            OPExecShop OP = new OPExecShop();
            // Asks the server whether this shop may run; false means another run is already active
            // on the server.
            bool isExec = OP.GetExecShopList("批量发货", tradeAccount, drShop["店铺编号"].ToString());
            // The timer was stopped above and is not restarted on this branch, so the shop's task
            // ends here.
            if (isExec == false)
            {
                SetMsg(drShop["店铺编号"].ToString(), true, "服务器端正在执行批量发货,数据同平台不能开启");
                SetNoExecShop(drShop["店铺编号"].ToString());
                OP.InsertKeyFormDic(tradeExecDic, tradeAccount, drShop["店铺编号"].ToString());
                OP.RemoveKeyFormDic(tradeExecDic, drShop["店铺编号"].ToString());
            }
            else
            {
                // Read in minutes from the value Execute stored under 同步间隔.
                int splitSecond = 18;
                int.TryParse(drShop["同步间隔"].ToString(), out splitSecond);
                string shopId = drShop["店铺编号"].ToString();
                // A missing or false flag means the shop was stopped elsewhere, so the timer stays
                // stopped.
                if (!(ExecShopList.ContainsKey(shopId) && ExecShopList[shopId]))
                {
                    Log.WriteLogs("", "", "", String.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), String.Format("{0}\\{1}.log", Application.StartupPath, opType));
                    SetMsg(shopId, true, String.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType));
                    SetNoExecShop(shopId);
                    timer.Stop();
                }
                else
                {
                    try
                    {
                        // Clears the shop's error state before a new run.
                        SetTabPage(shopId, false);
                        int sendQuantity=0,sendRemnant=0;
                        DataSet ds = new DataSet();
                        SetMsg(shopId, false, "开始读取待发货订单");
                        //获取并写日志任务信息
                        if (!isGuard)
                        {
                            // Table 1 of the returned set holds the orders to ship; FahuoDataCheck
                            // reads it only on this normal path.
                            ds = deliveryOper.GetDeliveryTrade(tradeAccount, drShop["主帐号"].ToString(),drShop["店铺编号"].ToString());
                            if (ds!=null&&ds.Tables.Count>1)
                                DeliveryTradeCheck.FahuoDataCheck(ds.Tables[1],out sendQuantity,out sendRemnant);
                        }
                        else ds = deliveryOper.GetDeliveryGuardTrade(tradeAccount, drShop["主帐号"].ToString(), drShop["平台类型"].ToString(),drShop["店铺编号"].ToString());
                        //返回运行批次
                        guid = Md5.getGUID();
                        // Only errMsg of this fresh result is used before the single-order path
                        // replaces it with the DLL's result.
                        DeliveryResult deliveryResult = new DeliveryResult();
                        RunMsg msgBox = new RunMsg();
                        // Start time of the run, written into the run summary below.
                        msgTmp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                        int success = 0;
                        int error = 0;
                        string DeliveryClassName = drShop["类"].ToString();
                        string DeliveryMethodName = drShop["方法"].ToString();
                        // DeliveryInit runs on every tick before any order is sent, receiving the
                        // task row and the batch guid; if it is missing, Invoke on null throws and
                        // the catch block ends the task.
                        MethodInfo initMethod = var.GetMethod("DeliveryInit");
                        initMethod.Invoke(obj, new object[] { drShop, guid,deliveryResult.errMsg});
                        // Orders are sent only when at least two tables came back and table 1 has
                        // rows; otherwise "no orders" is reported.
                        if (ds != null && ds.Tables.Count > 1)
                        {
                            if (ds.Tables[1].Rows.Count > 0)
                            {
                                string isPLFH = string.Empty;
                                SetMsg(shopId, false, String.Format("可发货订单数{0}条", ds.Tables[1].Rows.Count.ToString()));
                                //批量走后台
                                if (drShop.Table.Columns.Contains("是否批量发货"))
                                {
                                    isPLFH = drShop["是否批量发货"].ToString();
                                }
                                if (isPLFH == "1" || isPLFH.ToLower() == "true")
                                {
                                    // The copy is taken before the DLL call, so the loop walks the
                                    // rows as they were before delivery.
                                    DataTable dt = ds.Tables[1].Copy();
                                    Dictionary<string, DeliveryResultPiLiang> dicResult = new Dictionary<string, DeliveryResultPiLiang>();
                                    // One call sends the whole table and returns results keyed by
                                    // each order's 系统编号.
                                    dicResult = (Dictionary<string, DeliveryResultPiLiang>)men1.Invoke(obj, new object[] { drShop, ds.Tables[1], guid });
                                    foreach (DataRow drRes in dt.Rows)
                                    {
                                        string RespondMsg = string.Empty;
                                        string Result = string.Empty;
                                        string orderPackageNum = string.Empty;
                                        string orderCanNum = string.Empty;
                                        string meiliNum = string.Empty;
                                        string jianhangnum = string.Empty;
                                        string mylisttradeid = drRes["系统编号"].ToString();
                                        if (dt.Columns.Contains("订单包裹数量"))
                                        {
                                            orderPackageNum = drRes["订单包裹数量"].ToString();
                                        }
                                        if (dt.Columns.Contains("订单可发包裹数量"))
                                        {
                                            orderCanNum = drRes["订单可发包裹数量"].ToString();
                                        }
                                        if (dt.Columns.Contains("美丽说编号"))
                                        {
                                            meiliNum = drRes["美丽说编号"].ToString();
                                        }
                                        if (dt.Columns.Contains("建行物流编号"))
                                        {
                                            jianhangnum = drRes["建行物流编号"].ToString();
                                        }
                                        // Rows with no entry in the result map are neither counted
                                        // nor logged.
                                        if (dicResult.ContainsKey(mylisttradeid))
                                        {
                                            DeliveryResultPiLiang result = dicResult[mylisttradeid];
                                            Result = ((int)result.resultCode).ToString();
                                            RespondMsg = result.responeStr;
                                            // A result code above 2 counts as a failure; codes 0
                                            // to 2 count as success. For example, code 3 adds one
                                            // to error and reports the failure reason.
                                            if ((int)result.resultCode > 2)
                                            {
                                                SetMsg(shopId, false, string.Format("订单编号：{0},发货失败,失败原因：{1}", drRes["原始编号"].ToString(),RespondMsg));
                                                error++;
                                            }
                                            else
                                                success++;
                                            // The log marks guard-mode runs with "1" and normal
                                            // runs with "0".
                                            string gurardV = "0";
                                            if (isGuard) gurardV = "1";
                                            // Bulk results carry no request URL, so an empty
                                            // string is logged in its place.
                                            DataSet logDs = deliveryOper.WriteDeliveryLog(tradeAccount,
                                            drShop["主帐号"].ToString(),
                                            drShop["平台类型"].ToString(),
                                            drShop["店铺编号"].ToString(),
                                            gurardV,
                                            Result,
                                            guid,
                                            string.Format("交易编号{0},原始编号{1},快递公司{2},快递公司代码{3},运单号{4},系统编号{5}",
                                            drRes["交易编号"].ToString(),
                                            drRes["原始编号"].ToString(),
                                            drRes["快递公司"].ToString(),
                                            drRes["btnid"].ToString(),
                                            drRes["快递单号"].ToString(),
                                            drRes["系统编号"].ToString()),
                                            opType, "订单发货中",
                                            drRes["原始编号"].ToString(),
                                            drRes["btnid"].ToString(),
                                            drRes["快递公司"].ToString(),
                                            drRes["快递单号"].ToString(),
                                            drRes["系统编号"].ToString(),
                                            drRes["子订单列表"].ToString(),
                                            drRes["是否子订单发货"].ToString(),
                                            orderPackageNum,
                                            orderCanNum,
                                            meiliNum,
                                            jianhangnum,
                                            "",
                                            RespondMsg);

                                        }
                                    }
                                }
                                else
                                {
                                    //单笔发货
                                    for (int idr = 0; idr < ds.Tables[1].Rows.Count; idr++)
                                    {
                                        string orderPackageNum = string.Empty;
                                        string orderCanNum = string.Empty;
                                        string meiliNum = string.Empty;
                                        string jianhangnum = string.Empty;
                                        DataRow dr = ds.Tables[1].NewRow();
                                        dr = ds.Tables[1].Rows[idr];
                                        if (ds.Tables[0].Columns.Contains("订单包裹数量"))
                                        {
                                            orderPackageNum = dr["订单包裹数量"].ToString();
                                        }
                                        if (ds.Tables[0].Columns.Contains("订单可发包裹数量"))
                                        {
                                            orderCanNum = dr["订单可发包裹数量"].ToString();
                                        }
                                        if (ds.Tables[0].Columns.Contains("美丽说编号"))
                                        {
                                            meiliNum = dr["美丽说编号"].ToString();
                                        }
                                        if (ds.Tables[0].Columns.Contains("建行物流编号"))
                                        {
                                            jianhangnum = dr["建行物流编号"].ToString();
                                        }
                                        // Each order is sent with its own call, which returns that
                                        // order's DeliveryResult.
                                        deliveryResult = (DeliveryResult)men1.Invoke(obj, new object[] { drShop, dr, guid });
                                        // The same rule applies as in the bulk path: a code above
                                        // 2 counts as a failure.
                                        if ((int)deliveryResult.resultCode > 2)
                                        {
                                            SetMsg(shopId, false, string.Format("订单编号：{0},发货失败,失败原因：{1}", dr["原始编号"].ToString(),deliveryResult.errMsg));
                                            error++;
                                        }
                                        else
                                            success++;
                                        string gurardV = "0";
                                        if (isGuard) gurardV = "1";
                                        // Unlike the bulk path, the request URL and response from
                                        // the DLL are logged with each order.
                                        DataSet logDs = deliveryOper.WriteDeliveryLog(tradeAccount,
                                        drShop["主帐号"].ToString(),
                                        drShop["平台类型"].ToString(),
                                        drShop["店铺编号"].ToString(),
                                        gurardV,
                                        ((int)deliveryResult.resultCode).ToString(),
                                        guid,
                                        string.Format("交易编号{0},原始编号{1},快递公司{2},快递公司代码{3},运单号{4},系统编号{5}",
                                        dr["交易编号"].ToString(),
                                        dr["原始编号"].ToString(),
                                        dr["快递公司"].ToString(),
                                        dr["btnid"].ToString(),
                                        dr["快递单号"].ToString(),
                                        dr["系统编号"].ToString()),
                                        opType, "订单发货中",
                                        dr["原始编号"].ToString(),
                                        dr["btnid"].ToString(),
                                        dr["快递公司"].ToString(),
                                        dr["快递单号"].ToString(),
                                        dr["系统编号"].ToString(),
                                        dr["子订单列表"].ToString(),
                                        dr["是否子订单发货"].ToString(),
                                        orderPackageNum,
                                        orderCanNum,
                                        meiliNum,
                                        jianhangnum,
                                        deliveryResult.requestUrl,
                                        deliveryResult.responeStr);
                                    }
                                }
                            }
                        }
                        else SetMsg(shopId, false, "没有可发货订单");
                        // Start and end times are written to both the run fields and the execution
                        // fields of the summary.
                        msgBox.ExcuteEndTime = msgBox.EndTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                        msgBox.Success = "成功";
                        msgBox.Dr = drShop;
                        msgBox.ExcuteStartTime = msgBox.StartTime = msgTmp;
                        // Stays 0 when there was no order table or it was empty.
                        int tmpD = 0;
                        if (ds != null && ds.Tables.Count > 1)
                        {
                            if (ds.Tables[1].Rows.Count > 0)
                            {
                                tmpD = ds.Tables[1].Rows.Count;
                            }
                        }
                        msgBox.ExcuteRunMsg = string.Format("发货方式{0},待发货条数{1}", opType, tmpD);
                        // Example: 5 orders with 4 sent and 1 failed gives "成功4,失败1".
                        msgBox.ExcuteMsg = string.Format("成功{0},失败{1}", success, error);
                        SetMsg(shopId, false, String.Concat(msgBox.ExcuteRunMsg, ", ", msgBox.ExcuteMsg));
                        msgBox.runbatch = guid;
                        msgBox.RunModel = opType;
                        if (string.IsNullOrEmpty(msgBox.ExcuteMsg))
                        {
                            msgBox.ExcuteMsg = "";
                        }
                        // Every run writes one summary row with the batch guid, even when no
                        // orders were sent.
                        tradeOper.InsertTradeRunMsg(msgBox, opType);
                        // The shop's delivery status is updated only when at least one order
                        // succeeded.
                        if (success > 0)
                        {
                            deliveryOper.UpdateDeliveryStatus(tradeAccount, drShop["主帐号"].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLogs("", "", "", "批量发货:" + ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                        SetMsg(shopId, true, "批量发货失败,请重试,重试如果不行请联系Contoso技术人员！");
                        SetNoExecShop(shopId);
                        timer.Stop();
                        // The finally block still runs after this return and starts the timer
                        // again; the next tick then finds the shop flag cleared and stops.
                        return;
                    }
                    finally
                    {
                        // Also runs after a failed tick.
                        SetMsg(shopId, false, String.Format("本次发货操作完成，下次发货将在{0}分钟后", splitSecond));
                        // Minutes are converted to milliseconds; for example, 18 gives 18 × 60,000
                        // = 1,080,000 ms.
                        timer.Interval = splitSecond * (1000 * 60);
                        timer.Start();
                    }
                    // Checked again after the run, so a shop stopped while orders were being sent
                    // halts the timer that the finally block just started.
                    if (!(ExecShopList.ContainsKey(shopId) && ExecShopList[shopId]))
                    {
                        Log.WriteLogs("", "", "", String.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), String.Format("{0}\\{1}.log", Application.StartupPath, opType));
                        SetMsg(shopId, true, String.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType));
                        SetNoExecShop(shopId);
                        timer.Stop();
                    }
                }
            }
        }
    }
}
