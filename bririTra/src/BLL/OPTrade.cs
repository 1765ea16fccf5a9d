/*
 * Downloads orders for each shop on a timer through plug-in assemblies loaded at run time, uploads
 * them, and, on a separate static timer, moves transferred data onward with
 * ClientTrade.TradeToBusiness. Each OPTrade instance serves one shop: Execute validates the shop
 * settings, fills a DataRow of parameters, picks the Trade or TradeExtend class from the plug-in
 * and starts a timer. On each tick the handler gets page ranges per order state, saves CSV copies,
 * uploads them and logs a run record. Static state is shared by all instances: ExecShopList holds
 * each shop's running flag, the thread list holds registered threads, and stoptimer ends runs.
 * Init must run before ThreadAbort, which clears both collections, sets stoptimer and tears down
 * the static timer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Timers;
using System.Threading;
using System.Reflection;
using System.Web;
using System.IO;
using DortaRo;
using DortaRo.Common;
using WFPPublic.page;
using bririTra.DAL;
using wfp.classlibrary;
using WFPCSBase;
using WFPPublic;

namespace bririTra.BLL
{
    /// <summary>
    /// Instance members hold one shop's run; static members are shared by every instance and by the
    /// forms that subscribe to OnSetInfo.
    /// </summary>
    class OPTrade : DownInfoHandler
    {
        public delegate void SetInfoEvengHandler(RichTextBox text, string msg);
        public delegate void SetTabPageEventHandler(string shopId, bool isErr);
        public delegate void SetTreeViewEventHandler(string shopId, bool isExecu);

        /// <summary>
        /// Set to true by ThreadAbort; timer_Elapsed checks it before each order state and after
        /// the state loop, and aborts its own thread when it is set. Within this class it is only
        /// ever set to true.
        /// </summary>
        public static bool stoptimer = false;
        /// <summary>
        /// Shared across instances; only passed to the OPExecShop helpers when the server refuses
        /// to start a shop's run.
        /// </summary>
        private static Dictionary<string, string> tradeExecDic = new Dictionary<string, string>();

        /// <summary>
        /// Multicast delegate behind OnSetInfo; BussAbort sets it to null, which drops every
        /// subscriber, so forms must subscribe again after a stop.
        /// </summary>
        private static SetInfoEvengHandler setInfoHandler;//事件对象1

        /// <summary>
        /// Per-instance output box; Execute hands it to both downInfo and the plug-in object's RTxt
        /// property, so it must be set before Execute.
        /// </summary>
        private RichTextBox _rText;
        /// <summary>
        /// Output box for the static transfer loop, set in ExecThreadToBus and cleared in
        /// BussAbort.
        /// </summary>
        private static RichTextBox rtxtBuss;
        public RichTextBox rText
        {
            get { return _rText; }
            set { _rText = value; }
        }

        /// <summary>
        /// Replaces both shared collections with empty ones; any earlier shop flags or registered
        /// threads are dropped without being aborted.
        /// </summary>
        public static void Init()
        {
            ExecShopList = new Dictionary<string, bool>();
            InThread = new threadList();
        }

        /// <summary>
        /// 停止中转到业务
        /// </summary>
        private static void BussAbort()
        {
            // Aborts the transfer thread, then in finally clears its reference, the info handler
            // and the output box whatever happened, so SetInfo goes quiet and ExecThreadToBus can
            // start again. The timer is disposed, but its field keeps the disposed object until
            // the next start replaces it.
            try
            {
                if (ThreadBus != null)
                    ThreadBus.Abort();
            }
            catch
            {
            }
            finally
            {
                ThreadBus = null;
                setInfoHandler = null;
                rtxtBuss = null;
            }

            try
            {
                if (TimerBus != null)
                    TimerBus.Dispose();
            }
            catch
            {
            }
        }

        public static event SetInfoEvengHandler OnSetInfo
        {
            add
            {
                setInfoHandler += value;
            }
            remove
            {
                setInfoHandler -= value;
            }
        }

        //引发事件
        public static void SetInfo(string msg)
        {
            // Messages are dropped unless a handler is attached and ExecThreadToBus has supplied
            // the text box.
            if (setInfoHandler != null && rtxtBuss != null)
            {
                setInfoHandler(rtxtBuss, msg);
            }
        }

        private static Thread _ThreadBus;
        private static System.Timers.Timer _timerBus;

        public static Thread ThreadBus
        {
            get { return _ThreadBus; }
            private set { _ThreadBus = value; }
        }
        private static System.Timers.Timer TimerBus
        {
            get { return _timerBus; }
            set { _timerBus = value; }
        }


        /// <summary>
        /// Minutes between transfer runs, set on each start.
        /// </summary>
        static int tradeBusSplit;
        /// <summary>
        /// 启动获取订单到业务线程
        /// </summary>
        public static void ExecThreadToBus(int timerSplit, RichTextBox text)
        {
            try
            {
                // A non-null thread reference blocks a second start, even though the thread itself
                // ends right after starting the timer; only BussAbort clears it.
                if (ThreadBus == null)
                {
                    rtxtBuss = text;
                    // A zero interval falls back to 10 minutes; for example 0 gives 10 and 5 stays
                    // 5.
                    tradeBusSplit = timerSplit == 0 ? 10 : timerSplit;
                    ThreadBus = new Thread(ExecTradeToBus);
                    ThreadBus.IsBackground = true;
                    ThreadBus.Start();
                }
            }
            catch (Exception ex)
            {
                SetInfo("程序运行错误，请重试！");
                Log.WriteLogs("", "", "ExecThreadToBus", ex.ToString(), Application.StartupPath + "\\中转表到业务表Rundebug.log");
            }
        }
        private static void ExecTradeToBus(object obj)
        {
            try
            {
                // The thread only creates and starts the timer; all later work runs on the timer's
                // Elapsed callbacks.
                TimerBus = new System.Timers.Timer();
                TimerBus.Elapsed += new ElapsedEventHandler(TimerBus_Elapsed);

                SetInfo(string.Format("在{0}分钟后开始执行操作", tradeBusSplit));
                // The first run waits a full interval: 10 minutes gives 10 * 60 * 1000 = 600000
                // ms.
                TimerBus.Interval = tradeBusSplit * 60 * 1000;
                TimerBus.Start();
            }
            catch
            {
            }
        }
        private static void TimerBus_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stopping first keeps a slow TradeToBusiness from overlapping the next tick. The
                // timer restarts only at the end, so any exception before that leaves it stopped
                // and no further runs occur.
                TimerBus.Stop();
                ClientTrade tradeOper = new ClientTrade();
                DataSet revDs = tradeOper.TradeToBusiness();
                string time = "";
                bool err = false;
                // A non-empty error takes precedence: it is reported and shown in place of the
                // value from the result.
                if (!string.IsNullOrEmpty(tradeOper.err))
                {
                    Utility.SetError(null, tradeOper.err, null);
                    time = tradeOper.err;
                    err = true;
                }
                else
                {
                    if (revDs != null && revDs.Tables.Count > 0 && revDs.Tables[0].Rows.Count > 0)
                    {
                        // On success, the first cell of the first table becomes the message
                        // prefix; with no rows the prefix is empty.
                        time = revDs.Tables[0].Rows[0][0].ToString();
                    }
                }
                SetInfo(string.Format("{0}_下次始执将在{1}分钟后", time, tradeBusSplit));
                TimerBus.Interval = tradeBusSplit * 60 * 1000;
                TimerBus.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Per-instance; SetNoExecShop raises it with false when a shop stops.
        /// </summary>
        private SetTreeViewEventHandler setTreeViewHandler;//事件对象2
        public event SetTreeViewEventHandler OnSetTreeView
        {
            add
            {
                setTreeViewHandler += value;
            }
            remove
            {
                setTreeViewHandler -= value;
            }
        }
        public void SetTreeView(string shopId, bool isExecu)
        {
            try
            {
                // Exceptions from subscribers are swallowed here.
                if (setTreeViewHandler != null) setTreeViewHandler(shopId, isExecu);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raised through SetMsg for error messages and by timer_Elapsed with false at the start of
        /// each run.
        /// </summary>
        private SetTreeViewEventHandler setTabPageHandler;//事件对象3		
        public event SetTreeViewEventHandler OnSetTabPage
        {
            add
            {
                setTabPageHandler += value;
            }
            remove
            {
                setTabPageHandler -= value;
            }
        }
        public void SetTabPage(string shopId, bool isErr)
        {
            // Unlike SetTreeView, subscriber exceptions propagate to the caller, so they surface
            // inside SetMsg and the run code that calls it.
            if (setTabPageHandler != null) setTabPageHandler(shopId, isErr);
        }


        /// <summary>
        /// Maps a shop code to its running flag: true while the shop should keep syncing, false
        /// once it is marked stopped.
        /// </summary>
        static Dictionary<string, bool> _ExecShopList;
        public static Dictionary<string, bool> ExecShopList
        {
            get { return _ExecShopList; }
            private set { _ExecShopList = value; }
        }
        public static void SetShopListDic(string shopId, bool isExecu)
        {
            try
            {
                // Adds or overwrites the flag for a shop and creates the dictionary if Init has
                // not run; a null shopId throws and is swallowed.
                if (ExecShopList == null) ExecShopList = new Dictionary<string, bool>();
                if (ExecShopList.ContainsKey(shopId))
                {
                    ExecShopList[shopId] = isExecu;
                }
                else
                {
                    ExecShopList.Add(shopId, isExecu);
                }
            }
            catch
            {
            }
        }

        public static int ShopIsExec(string key)
        {
            // Returns 0 when the shop is unknown, 1 when it is flagged stopped and 2 when it is
            // flagged running; for example, a shop set with SetShopListDic(code, true) gives 2.
            // timer_Elapsed only proceeds on 2.
            if (ExecShopList == null || (ExecShopList != null && !ExecShopList.ContainsKey(key))) return 0;

            return ExecShopList[key] ? 2 : 1;
        }

        //已开启同步订单线程
        private static threadList _thread;
        /// <summary>
        /// Registered threads; SetNoExecShop removes entries by shop code, so threads are looked up
        /// by names equal to shop codes.
        /// </summary>
        private static threadList InThread
        {
            get { return _thread; }
            set { _thread = value; }
        }
        public static bool ThreadExists(string threadName)
        {
            // Creates the list on first use, which also lets ThreadInsert add to it without Init.
            if (InThread == null) InThread = new threadList();
            return threadList.ThreadExists(InThread, threadName);
        }
        public static bool ThreadRemove(string threadName)
        {
            if (InThread == null) return false;
            object obj = null;
            // Finds the first thread whose Name matches and removes only that one; returns false
            // when there is no list or no match. Each entry is cast to Thread, so the list must
            // hold only threads.
            foreach (object items in InThread)
            {
                Thread item = (Thread)items;
                if (item.Name == threadName)
                {
                    obj = items;
                    break;
                }
            }

            if (obj == null) return false;

            InThread.Remove(obj);
            return true;
        }
        public static bool ThreadInsert(Thread thread)
        {
            try
            {
                // The thread is made a background thread before the duplicate check. If a thread
                // with the same name exists, this one is not stored, yet true is still returned.
                // False comes only from an exception, such as a null thread.
                thread.IsBackground = true;
                if (ThreadExists(thread.Name)) return true;

                InThread.Add(thread);
                return true;
            }
            catch
            {
                return false;
            }

        }
        public static bool ThreadAbort()
        {
            try
            {
                // Raising the flag first lets running timer callbacks stop at their next check.
                stoptimer = true;
                // Each abort is issued from a separate helper thread and joined before the next,
                // so targets are handled one at a time. If Init never ran, the null list throws
                // here and the method returns false without clearing anything or calling
                // BussAbort.
                foreach (object items in InThread)
                {
                    Thread th = new Thread(new ParameterizedThreadStart(Abort));
                    th.Start(items);
                    th.Join();
                }

                // Clearing the shop flags also stops timer_Elapsed runs from re-arming their
                // timers, since their shops no longer count as running.
                InThread.Clear();

                ExecShopList.Clear();

                BussAbort();

                return true;
            }
            catch
            {
                return false;
            }
        }
        private static void Abort(object obj)
        {
            // Exceptions from Abort, for example on a thread that was never started, are ignored.
            try
            {
                ((Thread)obj).Abort();
            }
            catch
            {
            }
        }
        public static bool HasExecShop()
        {
            try
            {
                // True when at least one thread is registered; ExecShopList is not consulted.
                if (InThread != null && InThread.Count > 0)
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
        }
        private void SetNoExecShop(string shopId)
        {
            // Marks the shop stopped, updates the tree view and unregisters its thread; this does
            // not stop this instance's timer.
            SetShopListDic(shopId, false);
            SetTreeView(shopId, false);
            ThreadRemove(shopId);
        }

        private DownLoaderInfo downInfo;
        public void Execute(string strShopInfo, string startTime, int splitTime)
        {
            // downInfo carries the output box to Progress through SetMsg, so it is created before
            // any validation message is sent.
            downInfo = new DownLoaderInfo();
            downInfo.rTxt = rText;
            ShopInfo shopInfo = BaseClass.ShopInfoParse(strShopInfo);
            string messege = "";
            // Built before validation; an empty DllName yields only the directory, but the DllName
            // check catches that case first.
            string dllPath = IOCtrl.GetDllFilePath() + shopInfo.DllName;


            // Only the first failing check sets the message, in this order: empty Key1, empty
            // DllName, missing plug-in file.
            if (string.IsNullOrEmpty(shopInfo.Key1))
                {
                    messege = "授权码为空!退出同步订单操作";
                }
            else if (string.IsNullOrEmpty(shopInfo.DllName))
                {
                    messege = string.Format("[{0}]平台服务端配置错误!退出同步订单操作", shopInfo.Platform);
                }
                else if (!File.Exists(dllPath))
                {
                    messege = string.Format("[{0}]文件不存在!退出同步订单操作", dllPath);
                }
           

            // Any message means no timer is created: the error is shown and the shop is marked
            // stopped.
            if (!string.IsNullOrEmpty(messege))
            {
                SetMsg(shopInfo.Code, true, messege);
                SetNoExecShop(shopInfo.Code);
            }
            else
            {
                // This row is the whole parameter set handed to the plug-in and read back on every
                // timer run; page bounds, sync mode and the time window are later updated in it.
                dr_ShopList = BaseClass.GetSysDr();

                // Drops the last character of the database name; for example, "abcde" becomes
                // "abcd". An empty name throws from Substring and leaves Execute.
                dr_ShopList["主帐号"] = WFPConfig.getDBname().Substring(0, WFPConfig.getDBname().Length - 1);
                dr_ShopList["主帐号密码"] = shopInfo.accountPwd;
                dr_ShopList["服务器"] = shopInfo.server;
                dr_ShopList["操作帐号"] = WFPConfig.LoginUsr;
                dr_ShopList["key1"] = shopInfo.Key1;
                dr_ShopList["key2"] = shopInfo.Key2;
                dr_ShopList["key3"] = shopInfo.Key3;
                dr_ShopList["key4"] = shopInfo.Key4;
                dr_ShopList["key5"] = shopInfo.Key5;
                dr_ShopList["key6"] = shopInfo.Key6;
                dr_ShopList["开始时间"] = startTime;
                // The window runs from the caller's start time up to now.
                dr_ShopList["结束时间"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                dr_ShopList["类"] = "Trade";
                dr_ShopList["方法"] = "GetTrade";
                dr_ShopList["文件"] = dllPath;
                dr_ShopList["店铺编号"] = shopInfo.Code;
                dr_ShopList["平台类型"] = shopInfo.Platform;
                dr_ShopList["操作类型"] = "同步订单";
                dr_ShopList["同步方式"] = "正常";
                dr_ShopList["订单状态"] = shopInfo.Status;
                dr_ShopList["中转服务器"] = shopInfo.url_jump;
                dr_ShopList["是否导入服务类产品"] = shopInfo.service_openStatus;
                dr_ShopList["失败重试次数"] = "5";
                dr_ShopList["旺旺ID"] = shopInfo.Nick;
                dr_ShopList["rdsid"] = shopInfo.Rdsid;
                // The RDS server column gets the same url_jump value as the relay server column.
                dr_ShopList["RDS服务器"] = shopInfo.url_jump;
                dr_ShopList["是否启用"] = shopInfo.isStartRDS;
                dr_ShopList["是否激活"] = shopInfo.isDownOrder;
                dr_ShopList["订单延时时间"] = shopInfo.delayDate;
                dr_ShopList["订单总条数"] = shopInfo.tradeCount;


                string taobao = "淘宝";
                // Trade is the default class. TradeExtend replaces it only when the trimmed
                // platform equals the literal in taobao, both the RDS and download switches are
                // "1", and Rdsid, Nick and url_jump are non-empty. If TradeExtend is then not
                // found, the shop stops even when Trade exists.
                var = GetTypeByClassName(dllPath, "Trade");
                if (taobao == shopInfo.Platform.Trim() && shopInfo.isStartRDS == "1" && shopInfo.isDownOrder == "1" && !string.IsNullOrEmpty(shopInfo.Rdsid) && !string.IsNullOrEmpty(shopInfo.Nick) && !string.IsNullOrEmpty(shopInfo.url_jump))
                {
                    var = GetTypeByClassName(dllPath, "TradeExtend");
                    dr_ShopList["类"] = "TradeExtend";
                    dr_ShopList["方法"] = "GetTrade";
                }
                men1 = null;
                obj = null;
                if (var != null)
                {
                    // CreateInstance with no arguments needs a public parameterless constructor.
                    // GetTrade comes back null if the class lacks it; the later Invoke then throws
                    // inside the page loop, where the error is logged for each range.
                    obj = Activator.CreateInstance(var, null);
                    men1 = var.GetMethod("GetTrade");
                }
                else
                {
                    SetMsg(shopInfo.Code, true, string.Format("[{0}]文件中未找到对应类!退出同步订单操作", dllPath));
                    SetNoExecShop(shopInfo.Code);
                    return;
                }

                // A plug-in without a matching class is reported and marked stopped above, so var
                // is set here.
                var.GetProperty("RTxt").SetValue(obj, rText, null);


                // opType also names the log file and is passed to OPExecShop and
                // InsertTradeRunMsg.
                opType = "同步订单";
                this.splitTime = splitTime;

                // With is_Guard false, every page range gets its own batch id, leftover data is
                // cleaned up after each run and, when the last range succeeded, the window moves
                // forward.
                is_Guard = false;
                tradeOper = new ClientTrade();
                // A new System.Timers.Timer has a default interval of 100 ms, so the first run
                // starts almost at once; later intervals are set to splitTime minutes in
                // timer_Elapsed.
                timer = new System.Timers.Timer();
                timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
                timer.Start();
            }
        }

        private System.Timers.Timer timer;
        private DataRow dr_ShopList;

        /// <summary>
        /// Plug-in type, its instance and its GetTrade method, set in Execute and reused on every
        /// tick.
        /// </summary>
        private Type var = null;
        private object obj = null;
        private MethodInfo men1 = null;

        private string opType;
        private int splitTime;
        private bool is_Guard = false;
        private ClientTrade tradeOper = null;

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs one sync for the shop. The timer is stopped first and re-armed only by the
            // outer finally, so runs never overlap, and any early return before the try ends the
            // shop's cycle. For each comma-separated order state, the plug-in's GetPageSplit gives
            // page ranges. Each range is fetched with GetTrade, saved as CSV, uploaded with
            // TradeWrite and logged with InsertTradeRunMsg. After all states, key errors and
            // stopped shops end the cycle; otherwise leftover data is cleaned and the window
            // advanced.
            timer.Stop();
            OPExecShop oper = new OPExecShop();
                // If the server is already running this sync for the shop, the run reports it,
                // marks the shop stopped and returns; the timer stays stopped.
                bool canExecShop = oper.GetExecShopList(opType, dr_ShopList["主帐号"].ToString(), dr_ShopList["店铺编号"].ToString());
                if (!canExecShop)
                {
                    SetMsg(dr_ShopList["店铺编号"].ToString(), true, "服务器端正在执行同步订单,数据同平台不能开启");
                    SetNoExecShop(dr_ShopList["店铺编号"].ToString());
                    oper.InsertKeyFormDic<string>(tradeExecDic, dr_ShopList["主帐号"].ToString(), dr_ShopList["店铺编号"].ToString());
                    oper.RemoveKeyFormDic<string>(tradeExecDic, dr_ShopList["店铺编号"].ToString());
                    return;
                }
            // These copies are compared with dr_ShopList before and during the run. Execute
            // reassigns the row, so a second Execute on the same instance makes them differ and
            // the run stops as a shop mix.
            string loginName = dr_ShopList["主帐号"].ToString(), loginOperator = dr_ShopList["操作帐号"].ToString(), s_plat = dr_ShopList["平台类型"].ToString(),
                    key1 = dr_ShopList["key1"].ToString(), key2 = dr_ShopList["key2"].ToString(), key3 = dr_ShopList["key3"].ToString(), key4 = dr_ShopList["key4"].ToString(); ;
            string strStop = string.Format("主账号{0},平台类型{1},操作类型{2},店铺编号{3},", dr_ShopList["主帐号"], dr_ShopList["平台类型"], opType, dr_ShopList["店铺编号"]);
            bool noKeyError = true;
            bool shopMixed = false;
            string errmsg = null;
            string shopCode = dr_ShopList["店铺编号"].ToString();
            // A shop not flagged running (ShopIsExec other than 2) returns before the try, so the
            // finally never re-arms the timer.
            bool stopTask = ShopIsExec(shopCode) != 2;
            if (stopTask) return;

            string[] nullState = { "订单备注", "买家留言" };
            // A setting of "a,b" gives two passes; an empty setting gives one pass with an empty
            // state, shown as the default state.
            string[] states = dr_ShopList["订单状态"].ToString().Split(',');
            SetTabPage(shopCode, false);
            int splitCount = splitTime;

            RunMsg runMsg = new RunMsg();
            string filepath_baseTrade = null;
            try
            {
                // On a shop mix the run logs, reports and returns; shopMixed keeps the finally
                // from re-arming.
                if (loginName != dr_ShopList["主帐号"].ToString() || loginOperator != dr_ShopList["操作帐号"].ToString() || shopCode != dr_ShopList["店铺编号"].ToString())
                {
                    string strLogs = strStop +
                        string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType) +
                        string.Format("发现串店停止线程 Dr(主帐号:{0}操作帐号{1}店铺编号{2}),变量(主帐号:{3}操作帐号{4}店铺编号{5})",
                                    dr_ShopList["主帐号"].ToString(),
                                    dr_ShopList["操作帐号"].ToString(),
                                    dr_ShopList["店铺编号"].ToString(),
                                    loginName,
                                    loginOperator,
                                    shopCode
                                    );
                    Log.WriteLogs("", "", "", strLogs, string.Format("{0}\\{1}.log", Application.StartupPath, opType));
                    SetMsg(shopCode, true, strLogs);
                    shopMixed = true;
                    timer.Stop();
                    return;
                }

                bool downloadSuccess = false;
                // Batch id for the run; it is replaced for each page range while is_Guard is
                // false.
                string runbatch = Md5.getGUID();
                foreach (string state in states)
                {
                    // Aborting the current thread raises ThreadAbortException, so the outer catch
                    // logs it and the outer finally runs; that finally restarts the timer only if
                    // the shop is still flagged running.
                    if (stoptimer)
                    {
                        timer.Stop();
                        Thread th = Thread.CurrentThread;
                        th.Abort();
                        return;
                    }
                    Dictionary<int, int> dicPageNo = new Dictionary<int, int>();
                    // Passed by position into GetPageSplit and read back from objPara afterwards,
                    // since reflection writes by-reference arguments back into the array.
                    int tradeCount = 2;
                    #region 获取数据源
                    try
                    {
                        SetMsg(shopCode, false, string.Format("开始获取从[{0}]到[{1}]时间内[{2}]状态订单数量",
                               dr_ShopList["开始时间"].ToString(),
                               dr_ShopList["结束时间"].ToString(),
                               string.IsNullOrEmpty(state) ? "默认状态" : TradeState.ConvertState(state, s_plat)));

                        // Positions matter: the plug-in may write an error into slot 1 and a count
                        // into slot 3.
                        object[] objPara = { dr_ShopList, errmsg, state.Trim(), tradeCount, splitCount };
                        try
                        {
                            MethodInfo men = null;
                            men = var.GetMethod("GetPageSplit");
                            // Keys are start pages and values are end pages, later written into
                            // the row's page columns. Any failure is logged and leaves the
                            // dictionary empty.
                            dicPageNo = (Dictionary<int, int>)men.Invoke(obj, objPara);
                        }
                        catch (Exception ex)
                        {
                            Log.WriteLogs("", "", "GetPageSplit", ex.ToString(), Application.StartupPath + "\\rundebug.log");
                            SetMsg(shopCode, true, string.Format("获取分页数据错误:{0}{1}{2}{3}", ex, ex.Source, ex.TargetSite, ex.Data));
                        }
                        int.TryParse(objPara[3].ToString(), out tradeCount);
                        // errmsg only changes when the plug-in returns one, so an earlier state's
                        // error carries into later states.
                        if (objPara[1] != null)
                        {
                            errmsg = objPara[1].ToString();
                        }
                        // A key error ends the state loop; no page is fetched for this state.
                        if (!string.IsNullOrEmpty(errmsg) && errmsg.Contains("授权码填写错误"))
                        {
                            noKeyError = false;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLogs("", "", "GetPageSplit", ex.ToString(), Application.StartupPath + "\\rundebug.log");
                        SetMsg(shopCode, true, string.Format("获取分页数据错误:{0}{1}{2}{3}", ex, ex.Source, ex.TargetSite, ex.Data));
                    }
                    // No ranges means one range, page 1 to page 1.
                    if (dicPageNo.Count == 0) dicPageNo.Add(1, 1);
                    int maxPage = 0;
                    foreach (KeyValuePair<int, int> items in dicPageNo)
                    {
                        if (maxPage < items.Value) maxPage = items.Value;
                    }
                    SetMsg(shopCode, false, string.Format("开始获取从[{0}]到[{1}]时间内[{2}]状态订单",
                            dr_ShopList["开始时间"].ToString(),
                            dr_ShopList["结束时间"].ToString(),
                            string.IsNullOrEmpty(state) ? "默认状态" : TradeState.ConvertState(state, s_plat)));
                    bool isExecGuard = true;
                    foreach (KeyValuePair<int, int> item in dicPageNo)
                    {
                        try
                        {
                            //中间页码状态
                            EdbDataCheck.UpdateRowSource(dr_ShopList, item.Key.ToString(), "开始页码");
                            // The plug-in reads the current range from the row, so both bounds are
                            // set before GetTrade.
                            EdbDataCheck.UpdateRowSource(dr_ShopList, item.Value.ToString(), "结束页码");
                            if (!is_Guard) runbatch = Md5.getGUID();

                            Trade_Result trade = new Trade_Result();
                            SetMsg(shopCode, false, string.Format("开始获取第{0}到第{1}页订单数据", item.Key.ToString(), item.Value.ToString()));
                            // Slot 1 is read back after the call, since the plug-in may return a
                            // new Trade_Result there.
                            object[] objPara = { dr_ShopList, trade, runbatch, state.Trim(), is_Guard };
                            string ExcuteStartTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                            DataSet revDs = (DataSet)men1.Invoke(obj, objPara);
                            trade = (Trade_Result)objPara[1];
                            filepath_baseTrade = trade.filepath_base;
                            string filePath = trade.filepath;
                            // A null result is replaced by an empty order table and an empty item
                            // table, so the CSV step and TradeWrite still get two tables.
                            if (revDs == null)
                            {
                                revDs = new DataSet();
                                DataTable dtJzpOrder = DataSchemas.SetTradeDt();
                                DataTable dtJzpOrderItem = DataSchemas.SetTradeItemDt();
                                revDs.Tables.Add(dtJzpOrder);
                                revDs.Tables.Add(dtJzpOrderItem);
                            }
                            // The CSV copy is written before the key-error check, so even a failed
                            // range leaves files.
                            CreateLocalCsv(filePath, revDs);

                            // The key-error break skips the upload for this range and, through the
                            // check after the range loop, ends the state loop too.
                            if (!string.IsNullOrEmpty(trade.errmsg) && trade.errmsg.Equals("授权码填写错误"))
                            {
                                noKeyError = false;
                                break;
                            }

                            // When the plug-in signals stop, the remaining ranges of this state
                            // are skipped once this one finishes; the next state still runs.
                            if (!string.IsNullOrEmpty(trade.IsStopRds) && trade.IsStopRds.Equals("停止同步订单"))
                            {
                                isExecGuard = false;
                            }

                            string END = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                            string startTime = dr_ShopList["开始时间"].ToString();
                            // Any mode other than the incremental literal is recorded as the
                            // normal one.
                            string runModel = dr_ShopList["同步方式"].ToString() != "增量" ? "普通" : dr_ShopList["同步方式"].ToString();
                            string endTime = dr_ShopList["结束时间"].ToString();
                            string ExcuteEndTime = END;


                            string msgInsert = "";
                            // Checked again right before upload, so the run stops if the row now
                            // belongs to a different shop or account.
                            if (loginName != dr_ShopList["主帐号"].ToString() || loginOperator != dr_ShopList["操作帐号"].ToString() || shopCode != dr_ShopList["店铺编号"].ToString())
                            {
                                string strLogs = strStop +
                                    string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType) +
                                    string.Format("发现串店停止线程 Dr(主帐号:{0}操作帐号{1}店铺编号{2}),变量(主帐号:{3}操作帐号{4}店铺编号{5})",
                                                dr_ShopList["主帐号"].ToString(),
                                                dr_ShopList["操作帐号"].ToString(),
                                                dr_ShopList["店铺编号"].ToString(),
                                                loginName,
                                                loginOperator,
                                                shopCode);
                                Log.WriteLogs("", "", "", strLogs, string.Format("{0}\\{1}.log", Application.StartupPath, opType));
                                SetMsg(shopCode, true, strLogs);
                                shopMixed = true;
                                timer.Stop();
                                return;
                            }

                            string[] fileNameList = null;
                            try
                            {
                                SetMsg(shopCode, false, string.Format("开始上传第{0}到第{1}页订单数据", item.Key.ToString(), item.Value.ToString()));
                                DataSet dsWrite = tradeOper.TradeWrite(revDs, s_plat, shopCode, runbatch);
                                trade.errmsg = tradeOper.err;

                                // Success text comes from the second table's first cell. Example:
                                // no error and two tables but zero rows in the second gives
                                // msgInsert equal to the empty error, so the range is logged as a
                                // success with an empty message. A null dsWrite throws in this
                                // condition and is caught below as an error.
                                if (string.IsNullOrEmpty(trade.errmsg) && dsWrite.Tables.Count > 1 && dsWrite.Tables[1].Rows.Count > 0)
                                {
                                    msgInsert = dsWrite.Tables[1].Rows[0][0].ToString();
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(trade.errmsg) && dsWrite.Tables.Count < 2)
                                    {
                                        msgInsert = "执行临时表写入中转表异常,可能原因：1.本地DortaRo.dll过旧（请获取一下最新版本）2.服务器脚本有问题(请联系云帆技术人员！)";
                                        trade.errmsg = "执行临时表写入中转表异常,可能原因：1.本地DortaRo.dll过旧（请获取一下最新版本）2.服务器脚本有问题(请联系云帆技术人员！)";
                                    }
                                    else
                                    {
                                        // For a missing CSV table, the raw error goes to msgInsert
                                        // and a fixed explanation replaces trade.errmsg.
                                        if (!string.IsNullOrEmpty(trade.errmsg) && trade.errmsg.Contains("CSV数据表不存在"))
                                        {
                                            msgInsert = trade.errmsg;
                                            trade.errmsg = "执行临时表写中转表异常：未检测到订单生成的临时表,请重试！如若不行请联系云帆技术人员！";
                                        }
                                        else
                                        {
                                            msgInsert = trade.errmsg;
                                        }
                                    }
                                }
                            }
                            catch (Exception mex)
                            {
                                SetMsg(shopCode, true, string.Format("{0}\r\n{1}", mex.Message, tradeOper.err));
                                trade.errmsg = string.Format("{0}\r\n{1}", mex.Message, tradeOper.err);
                            }
                            #region 写入任务执行表
                            // runMsg is reused and overwritten for each range; one record is
                            // inserted per range.
                            runMsg.Dr = dr_ShopList;
                            runMsg.EndTime = endTime;
                            runMsg.ExcuteEndTime = ExcuteEndTime;
                            runMsg.StartTime = startTime;
                            runMsg.ExcuteStartTime = ExcuteStartTime;
                            runMsg.fileNameList = fileNameList;
                            runMsg.ExcuteRunMsg = (!noKeyError) ? "授权码填写错误,停止同步执行!" : trade.runmsg;
                            runMsg.runbatch = runbatch;
                            runMsg.RunModel = runModel;
                            string msg1 = null;
                            // downloadSuccess is overwritten for each range, so after the loops it
                            // reflects only the last range processed.
                            if (string.IsNullOrEmpty(trade.errmsg))
                            {
                                runMsg.ExcuteMsg = msgInsert;
                                runMsg.Success = "成功";
                                tradeOper.InsertTradeRunMsg(runMsg, opType);
                                downloadSuccess = true;
                                SetMsg(shopCode, false, msgInsert);
                            }
                            else
                            {
                                downloadSuccess = false;
                                runMsg.ExcuteMsg = trade.errmsg;
                                runMsg.Success = "失败";
                                tradeOper.InsertTradeRunMsg(runMsg, opType);
                                SetMsg(shopCode, true, trade.errmsg);
                            }
                            if (!string.IsNullOrEmpty(msg1))
                            {
                                Log.WriteLogs("", "", "", string.Format("同步订单{0}{1}", trade.errmsg, msg1), Application.StartupPath + "\\runinsertdebug.log");
                                SetMsg(shopCode, true, string.Format("同步订单{0}{1}", trade.errmsg, msg1));
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Log.WriteLogs("", "", "错误", string.Format("{0}:{1}:{2}:{3}:{4}", ex.InnerException, ex, ex.Source, ex.TargetSite, ex.Data), Application.StartupPath + "\\rundebug.log");
                            SetMsg(shopCode, true, string.Format("错误:{0}:{1}:{2}:{3}:{4}", ex.InnerException, ex.ToString(), ex.Source, ex.TargetSite, ex.Data));
                        }
                        finally
                        {
                            // This runs after every page range and reports progress as long as
                            // the shop is still flagged as running and no key error was seen.
                            // The timer is re-armed only once, after the whole run.
                            if (noKeyError && _ExecShopList.ContainsKey(shopCode) && _ExecShopList[shopCode])
                            {
                                SetMsg(shopCode, false, string.Format("本次同步完成，下次同步将在{0}分钟后", splitCount));
                            }
                        }
                        // Set from the plug-in's stop signal above; ends this state's range loop.
                        if (!isExecGuard)
                        {
                            break;
                        }
                    }
                    // Carries a key error from the range loop out of the state loop.
                    if (!noKeyError) break;
                    #endregion
                }
                if (stoptimer)
                {
                    timer.Stop();
                    Thread th = Thread.CurrentThread;
                    th.Abort();

                    return;
                }
                // On a key error, a failure record is inserted with the current time in every time
                // field and a fresh batch id. errmsg is then replaced with the insert error before
                // logging, the shop is marked stopped and the timer stays stopped.
                if (!noKeyError)
                {
                    #region 密钥错误 删除任务
                    RunMsg runmsg = new RunMsg();
                    runmsg.Dr = dr_ShopList;
                    runmsg.EndTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.ExcuteEndTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.ExcuteStartTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.StartTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.RunModel = dr_ShopList["同步方式"].ToString() != "增量" ? "普通" : dr_ShopList["同步方式"].ToString();
                    runmsg.runbatch = Md5.getGUID();
                    runmsg.Success = "失败";
                    runmsg.ExcuteMsg = "授权码填写错误,停止同步执行!";
                    runmsg.ExcuteRunMsg = errmsg;
                    runmsg.fileNameList = null;
                    runMsg = runmsg;
                    tradeOper.InsertTradeRunMsg(runMsg, opType);
                    errmsg = tradeOper.err;
                    Log.WriteLogs("", "", "", string.Format("授权错误!停止执行{0}{1}", errmsg, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType));
                    SetMsg(shopCode, true, string.Format("授权错误!停止执行:{0}:{1}", errmsg, opType));
                    SetNoExecShop(shopCode);
                    timer.Stop();
                    #endregion
                }
                else
                {
                    // The shop was stopped during the run; the same condition keeps the finally
                    // from re-arming.
                    if (!_ExecShopList.ContainsKey(shopCode) || !_ExecShopList[shopCode])
                    {
                        SetMsg(shopCode, true, opType + "操作停止执行");
                        SetNoExecShop(shopCode);
                        Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType));
                        timer.Stop();
                        return;
                    }
                    #region 删除数据表数据
                    if (!is_Guard)
                    {//清除第一步没下载下来的数据
                        string strMsg = null;
                        // Reads the shop's leftover rows, takes the batch from the first row and
                        // writes the rows to a file under the base path plus a fixed suffix, then
                        // deletes by that batch. With no rows, the delete runs with an empty
                        // batch. filepath_baseTrade comes from the last range fetched; if none was
                        // fetched it is null and only the suffix remains.
                        DataSet dstoDel = tradeOper.GetDelTradeList(dr_ShopList["主帐号"].ToString(), dr_ShopList["店铺编号"].ToString(), "读取", "");
                        strMsg = tradeOper.err;
                        string runbattch = "";
                        if (dstoDel != null && dstoDel.Tables.Count > 0)
                        {
                            foreach (DataRow dr in dstoDel.Tables[0].Rows)
                            {
                                runbattch = dr["runbattch"].ToString();
                                break;
                            }
                            BaseExcute.WriteDelTradeList(dstoDel.Tables[0], filepath_baseTrade + "订单明细", out strMsg);
                        }
                        tradeOper.GetDelTradeList(dr_ShopList["主帐号"].ToString(), dr_ShopList["店铺编号"].ToString(), "删除", runbattch);
                        strMsg = tradeOper.err;
                    }
                    #endregion
                    // Only when the last range succeeded is the row switched to incremental mode
                    // and its time window updated with splitCount through EdbDataCheck; the next
                    // tick reads those values.
                    if (downloadSuccess && !is_Guard)
                    {
                        #region 增量 修改下载时间和方式
                        EdbDataCheck.UpdateRowSource(dr_ShopList, "增量", "同步方式");
                        EdbDataCheck.UpdateStartEndDate(dr_ShopList, splitCount);
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "错误", string.Format("{0}:{1}:{2}:{3}:{4}", ex.InnerException, ex, ex.Source, ex.TargetSite, ex.Data), Application.StartupPath + "\\rundebug.log");
                SetMsg(shopCode, true, string.Format("错误:{0}:{1}:{2}:{3}:{4}", ex.InnerException, ex.ToString(), ex.Source, ex.TargetSite, ex.Data));
            }
            finally
            {
                // Re-arms the timer once the run ends, unless a key error or a shop mix was seen.
                // It also covers exceptions thrown before the page loop.
                if (noKeyError && !shopMixed && _ExecShopList.ContainsKey(shopCode) && _ExecShopList[shopCode])
                {
                    SetMsg(shopCode, false, string.Format("本次同步完成，下次同步将在{0}分钟后", splitCount));
                    // For example, splitTime 15 gives 15 * 1000 * 60 = 900000 ms.
                    timer.Interval = splitTime * 1000 * 60;
                    timer.Start();
                }
            }
        }

        private void CreateLocalCsv(string path, DataSet ds)
        {
            try
            {
                // Writes the first table as an order file and the second as a detail file. Both
                // are named from a timestamp down to ten-thousandths of a second, a fixed label,
                // the database name without dots and the login user; a database name "a.b"
                // contributes "ab". A trailing backslash is added to the directory if needed. Any
                // failure, including a null path, is swallowed.
                if (ds == null) return;

                string strTime = DateTime.Now.ToString("yyyyMMddHHmmssffff") + "同步订单" + WFPConfig.getDBname().Replace(".", "") + WFPConfig.LoginUsr;
                if (!path.EndsWith("\\")) path += "\\";
                if (ds.Tables.Count > 0)
                {
                    IOCtrl.createCsv(ds.Tables[0], path, strTime + "Order");
                }
                if (ds.Tables.Count > 1)
                {
                    IOCtrl.createCsv(ds.Tables[1], path, strTime + "OrderDetail");
                }
            }
            catch
            {
            }
        }

        private void SetMsg(string shopId, bool isErr, string msg)
        {
            // Errors also flag the shop's tab; every message, error or not, goes to Progress with
            // this instance's downInfo.
            if (isErr) SetTabPage(shopId, isErr);
            Progress(downInfo, 0, 0, msg, null, null, null, null);
        }

        private static Type GetTypeByClassName(string filePath, string className)
        {
            // Returns the first type in the assembly whose simple name equals className, ignoring
            // namespaces. A load or GetTypes failure is logged and null is returned, which Execute
            // treats as a class not found.
            Type var = null;
            try
            {
                Assembly ass = Assembly.LoadFrom(filePath);
                foreach (Type item in ass.GetTypes())
                {
                    if (item.Name == className)
                    {
                        var = item;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", string.Format("类获取:{0}{1}{2}", filePath, className, ex.ToString()), Application.StartupPath + "\\rundebug.log");
            }
            return var;
        }
    }
}
