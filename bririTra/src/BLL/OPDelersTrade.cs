/*
 * Runs dealer-order synchronisation for shops on timers and tracks which shops and threads are
 * active. Execute checks the shop settings, loads a plugin type from a DLL by reflection, fills a
 * parameter row and starts a per-instance timer. Each tick pages through order states with the
 * plugin's GetPageSplit and GetTrade, saves CSV copies, uploads through ClientTrade, records a run
 * message and reschedules. Static members hold state shared by every instance: the shop-running
 * map, the registered thread list and the stoptimer flag that ThreadAbort raises. A separate
 * static timer, started by ExecThreadToBus, periodically calls TradeToBusiness.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DortaRo;
using wfp.classlibrary;
using System.IO;
using bririTra.DAL;
using DortaRo.Common;
using Common = DortaRo.Common;

namespace bririTra.BLL
{
    /// <summary>
    /// One instance serves one shop: Execute fills the per-run fields and starts the timer, and
    /// timer_Elapsed and AfterExecute read those same fields on every tick.
    /// </summary>
    internal class OPDelersTrade : DownInfoHandler
    {
        private RichTextBox _rText;
        /// <summary>
        /// Text box handed to the plugin's RTxt property and to downInfo; Execute copies it, so it
        /// must be set before Execute runs.
        /// </summary>
        public RichTextBox rText
        {
            get { return this._rText; }
            set { _rText = value; }
        }

        #region 初始化
        /// <summary>
        /// Resets the shared shop map and thread list; ThreadAbort uses both without null checks
        /// and reports false through its catch if either is null.
        /// </summary>
        public static void Init()
        {
            ExecShopList = new Dictionary<string, bool>();
            InThread = new threadList();
        }
        #endregion

        #region static event
        /// <summary>
        /// Target box for messages from the static business-transfer timer; SetInfo stays silent
        /// while it is null, and BussAbort clears it.
        /// </summary>
        private static RichTextBox rtxtBuss;
        public delegate void SetInfoEvengHandler(RichTextBox text, string msg);
        public static event SetInfoEvengHandler OnSetInfo;
        /// <summary>
        /// Raises OnSetInfo only when both a handler and rtxtBuss are set, so messages sent before
        /// ExecThreadToBus or after BussAbort are dropped.
        /// </summary>
        public static void SetInfo(string msg)
        {
            if (OnSetInfo != null && rtxtBuss != null)
            {
                OnSetInfo(rtxtBuss, msg);
            }
        }
        #endregion

        /// <summary>
        /// Shared stop flag read by every instance's timer handler; ThreadAbort sets it and this
        /// class only ever sets it to true, so after a stop each handler aborts its own thread the
        /// next time it checks.
        /// </summary>
        static public bool stoptimer = false;

        #region SetMsg
        /// <summary>
        /// Errors also raise OnSetTabPage so the UI can flag the shop; every message then goes to
        /// the inherited Progress with this run's downInfo, which Execute creates.
        /// </summary>
        private void SetMsg(string shopId, bool isErr, string msg)
        {
            if (isErr)
                SetTabPage(shopId, isErr);
            this.Progress(downInfo, 0, 0, msg, null, null, null, null);
        }
        #endregion

        #region 下载任务
        private static Thread _ThreadBus;
        private static System.Timers.Timer _timerBus;
        /// <summary>
        /// Minutes between business-transfer runs; ExecThreadToBus turns 0 into 10.
        /// </summary>
        private static int tradeBusSplit;

        #region ThreadDelerBus
        public static Thread ThreadDelerBus
        {
            get { return _ThreadBus; }
            private set { _ThreadBus = value; }
        }
        #endregion

        #region TimerBus
        private static System.Timers.Timer TimerBus
        {
            get { return _timerBus; }
            set { _timerBus = value; }
        }
        #endregion

        #region BussAbort 终止中转表图到业务表线程
        /// <summary>
        /// Stops the business-transfer path: abort errors, including a null thread, are swallowed,
        /// and the finally clears the thread, the event handlers and the text box so that
        /// ExecThreadToBus can start again; the timer is then disposed.
        /// </summary>
        private static void BussAbort()
        {
            try
            {
                try
                {
                    ThreadDelerBus.Abort();
                }
                catch
                { }
            }
            finally
            {
                ThreadDelerBus = null;
                OnSetInfo = null;
                rtxtBuss = null;
            }
            try
            {
                if (TimerBus != null)
                {
                    TimerBus.Dispose();
                }
            }
            catch
            { }
        }
        #endregion

        #region ExecThreadToBus 执行集成到业务线程的动作
        /// <summary>
        /// 执行集成到业务线程的动作
        /// </summary>
        public static void ExecThreadToBus(int timerSplit,RichTextBox text)
        {
            try
            {
                // Only one transfer thread at a time; a second call while one is registered does
                // nothing, even with a different interval or text box.
                if (ThreadDelerBus == null)
                {
                    rtxtBuss = text;
                    // A zero interval falls back to ten minutes, e.g. ExecThreadToBus(0, box)
                    // gives a 600000 ms timer.
                    tradeBusSplit = timerSplit == 0 ? 10 : timerSplit;
                    // The thread only creates and starts the timer and then ends; the Elapsed
                    // callbacks run on thread-pool threads.
                    ThreadDelerBus = new Thread(ExecTradeToBus);
                    ThreadDelerBus.IsBackground = true; 
                    ThreadDelerBus.Start();
                }
            }
            catch (Exception ex)
            {
                SetInfo("程序运行错误，请重试！");
                Common.Log.WriteLogs("", "", "ExecThreadToBus", ex.ToString(), Application.StartupPath + "\\中转表到业务表Rundebug.log", false);
            }
        }
        #endregion

        #region ExecTradeToBus
        private static void ExecTradeToBus(object obj)
        {
            try
            {
                TimerBus = new System.Timers.Timer();
                TimerBus.Elapsed += new System.Timers.ElapsedEventHandler(TimerBus_Elapsed);  
                SetInfo(string.Format("在{0}分钟后开始执行操作",tradeBusSplit));
                // Minutes to milliseconds: a split of 10 gives 10 * 60 * 1000 = 600000.
                TimerBus.Interval = tradeBusSplit * 60 * 1000;
                TimerBus.Start();
            }
            catch
            {
            }
        } 
 
        private static void TimerBus_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Stopping first keeps a slow TradeToBusiness from overlapping the next tick; the
                // timer is restarted only at the end, so an exception before then is swallowed and
                // leaves it stopped.
                TimerBus.Stop();
                ClientTrade tradeOper = new ClientTrade();
                DataSet ds = tradeOper.TradeToBusiness();
                string Msg = "";
                bool isErr = false;
                // An error text from ClientTrade wins over any returned data; otherwise the first
                // cell of the first table is shown, and with no rows the message part is empty.
                if (!string.IsNullOrEmpty(tradeOper.err))
                {
                    WFPPublic.Utility.SetError(null, tradeOper.err, null);
                    Msg = tradeOper.err;
                    isErr = true;
                }
                else if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    Msg = ds.Tables[0].Rows[0][0].ToString();
                }
                SetInfo(string.Format("{0}_下次始执将在{1}分钟后", Msg, tradeBusSplit));

                TimerBus.Interval = tradeBusSplit * 60 * 1000;
                TimerBus.Start(); 
            }
            catch { }
        }
        #endregion
        #endregion

        #region event
        #region SetTreeView
        public delegate void SetTreeViewEventHandler(string shopId, bool isExecu);
        public event SetTreeViewEventHandler OnSetTreeView;
        #endregion

        #region SetTabPage
        public delegate void SetTabPageEventHandler(string shopId, bool isErr);
        #endregion

        /// <summary>
        /// Handler exceptions are swallowed here, unlike SetTabPage, where they reach the caller.
        /// </summary>
        public void SetTreeView(string shopId, bool isExecu)
        {
            try
            {
                if (OnSetTreeView != null)
                    OnSetTreeView(shopId, isExecu);
            }
            catch { }
        }

        /// <summary>
        /// Declared with the tree-view delegate type, which has the same signature as
        /// SetTabPageEventHandler.
        /// </summary>
        public event SetTreeViewEventHandler OnSetTabPage;

        public void SetTabPage(string shopId,bool isErr)
        {
            if (OnSetTabPage != null)
                OnSetTabPage(shopId, isErr);
        }
        #endregion
        #region 动态保存已经执行的店铺
        /// <summary>
        /// Shop code to running flag, shared by all instances; timer_Elapsed and AfterExecute read
        /// it through this field directly and expect it to be non-null.
        /// </summary>
        private static Dictionary<string, bool> _ExecShopList;

        public static Dictionary<string, bool> ExecShopList
        {
            get { return OPDelersTrade._ExecShopList; }
            private set { OPDelersTrade._ExecShopList = value; }
        }

        /// <summary>
        /// Adds or overwrites the shop's flag, creating the map if needed; false marks a shop
        /// stopped, which makes its timer handler unregister it on the next tick.
        /// </summary>
        public static void SetShopListDic(string shopId,bool isExecu)
        {
            try
            {
                if (ExecShopList == null)
                    ExecShopList = new Dictionary<string, bool>();
                if (ExecShopList.ContainsKey(shopId))
                    ExecShopList[shopId] = isExecu;
                else
                    ExecShopList.Add(shopId, isExecu);
            }
            catch { }
        }
        /// <summary>
        /// Three-way state: 0 when the shop is unknown, 1 when registered as stopped, 2 when
        /// registered as running; timer_Elapsed syncs only on 2.
        /// </summary>
        public static int ShopIsExec(string key)
        {
            if (ExecShopList == null || !ExecShopList.ContainsKey(key))
                return 0;
            else
                return ExecShopList[key] ? 2 : 1;
        }
        #endregion

        #region 线程集合
        /// <summary>
        /// 正在执行的线程集合
        /// </summary>
        private static threadList _thread;
        private static threadList InThread
        {
            get { return OPDelersTrade._thread; }
            set { OPDelersTrade._thread = value; }
        }
        /// <summary>
        /// 从集合中根据线程名判断线程执否存在
        /// </summary>
        public static bool ThreadExists(string threadName)
        {
            // Creates the list lazily, so ThreadInsert works without a prior Init.
            if (InThread == null)
                InThread = new threadList();
            return threadList.ThreadExists(InThread, threadName);
        }
        /// <summary>
        ///  把线程从队列中移除
        /// </summary>
        public static bool ThreadRemove(string threadName)
        {
            // Linear search by thread name; only the first match is removed, and false means there
            // is no list or no thread with that name. SetNoExecShop passes the shop code as the
            // name.
            if (InThread == null)
                return false;

            object RemoveObj = null;
            foreach (object tmpT in InThread)
            {
                if (((Thread)tmpT).Name == threadName)
                {
                    RemoveObj = tmpT;
                    break;
                }
            }

            if (RemoveObj == null)
            {
                return false;
            }

            InThread.Remove(RemoveObj);

            return true;
        }
        /// <summary>
        /// 添加
        /// </summary>
        public static bool ThreadInsert(Thread thread)
        {
            try
            {
                // The thread is marked background before the duplicate check; a name already in
                // the list returns true without adding, and any exception, such as a null thread,
                // returns false.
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
        /// <summary> 
        /// 终止执行线程队列
        /// </summary>
        public static bool ThreadAbort()
        {
            try
            {
                // Raising stoptimer first lets running timer handlers stop themselves; each listed
                // thread is then aborted from its own new thread so this call does not wait on any
                // of them.
                stoptimer = true;
                foreach (object threadTemp in InThread)
                {
                    Thread thread = new Thread(Abort);
                    thread.Start(threadTemp);
                }
                // The list can be cleared right away because each aborter thread already received
                // its Thread object as the start argument.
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
            try
            {
                ((Thread)obj).Abort();
            }
            catch { }
        }

        public static bool HasExecShop()
        {
            try
            {
                // True while any thread is registered, whether or not it is still running.
                if (InThread != null && InThread.Count > 0)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Shared across instances and handed to OPExecShop when the server side reports that this
        /// sync may not run.
        /// </summary>
        private static Dictionary<string, string> tradeExecDic = new Dictionary<string, string>();
        private DownLoaderInfo downInfo;
        /// <summary>
        /// Per-instance sync timer; after a tick only the finally block in timer_Elapsed restarts
        /// it.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// Parameter row handed to the plugin on every call and updated by EdbDataCheck; it is one
        /// shared object, so the cross-shop checks compare it with copies taken at tick start.
        /// </summary>
        private DataRow dr_ShopList;
        private Type _Type;
        private object _obj;
        /// <summary>
        /// GetTrade, resolved once in Execute and reused on every tick; GetPageSplit is looked up
        /// again for each state.
        /// </summary>
        private MethodInfo men1;
        private string opType;
        private int splitTime;
        /// <summary>
        /// Only Execute assigns it, to false, so each page range gets a fresh batch GUID and the
        /// cleanup and incremental steps after the loop run.
        /// </summary>
        private bool is_Guard;
        private ClientTrade tradeOper;

        /// <summary>
        /// Clears a shop's running state in all three places: the shared map, the tree view and the
        /// thread list.
        /// </summary>
        private void SetNoExecShop(string shopId)
        {
            SetShopListDic(shopId, false);
            SetTreeView(shopId, false);
            ThreadRemove(shopId);
        }

        /// <summary>
        /// 执行线程方法
        /// </summary>
        public void Execute(string strShopInfo,string startTime,int splitTime)
        {
            // Settings are checked in order (empty Key1, then empty DllName, then a missing file)
            // and only the first failure is reported before the shop is unregistered.
            downInfo = new DownLoaderInfo();
            downInfo.rTxt = rText;
            //解析店铺参数
            ShopInfo obj = BaseClass.ShopInfoParse(strShopInfo);
            string _ErrMsg = "";
            // The path is built before DllName is checked; with an empty DllName it is just the
            // plugin folder, and the DllName check reports that case.
            string dllPath = IOCtrl.GetDllFilePath() + obj.DllName;
            if (string.IsNullOrEmpty(obj.Key1)) _ErrMsg = "授权码为空!退出同步经销单操作";
            else if (string.IsNullOrEmpty(obj.DllName)) _ErrMsg = string.Format("[{0}]平台服务端配置错误!退出同步经销单操作", obj.Platform);
            else if (!File.Exists(dllPath)) _ErrMsg = string.Format("[{0}]文件不存在!退出同步经销单操作", dllPath);
            if (!string.IsNullOrEmpty(_ErrMsg))
            {
                SetMsg(obj.Code, true, _ErrMsg); 
                SetNoExecShop(obj.Code);
                return;
            }
            // The class name must match the type's simple name in the DLL; a null result is
            // reported as a failed class lookup.
            _Type = GetTypeByClassName(dllPath, "Trade_Dealers");
            men1 = null;
            _obj = null;
            if (_Type != null)
            {
                _obj = Activator.CreateInstance(_Type, null);
                men1 = _Type.GetMethod("GetTrade");
            }
            if (_Type == null)
            {
                SetMsg(obj.Code, true, string.Format("[{0}]类获取失败!退出同步经销单操作", dllPath));
                SetNoExecShop(obj.Code);
                return;
            }
            // The plugin type must expose a writable RTxt property; otherwise GetProperty returns
            // null and this line throws to Execute's caller.
            _Type.GetProperty("RTxt").SetValue(_obj, rText, null);
           

            dr_ShopList = BaseClass.GetSysDr();
            // Master account is the configured database name minus its final character; an empty
            // name makes Substring throw.
            dr_ShopList["主帐号"] = WFPConfig.getDBname().Substring(0, WFPConfig.getDBname().Length - 1);
            dr_ShopList["主帐号密码"] = obj.accountPwd;
            dr_ShopList["服务器"] = obj.server;
            dr_ShopList["操作帐号"] = WFPConfig.LoginUsr;
            dr_ShopList["key1"] = obj.Key1;
            dr_ShopList["key2"] = obj.Key2;
            dr_ShopList["key3"] = obj.Key3;
            dr_ShopList["key4"] = obj.Key4;
            dr_ShopList["key5"] = obj.Key5;
            dr_ShopList["key6"] = obj.Key6;
            // The sync window runs from the given start time to now; after a successful run the
            // row and split time go to EdbDataCheck.UpdateStartEndDate.
            dr_ShopList["开始时间"] = startTime;
            dr_ShopList["结束时间"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            dr_ShopList["类"] = "Trade_Dealers";
            dr_ShopList["方法"] = "GetTrade";
            dr_ShopList["文件"] = dllPath;
            dr_ShopList["店铺编号"] = obj.Code;
            dr_ShopList["平台类型"] = obj.Platform;
            dr_ShopList["操作类型"] = "同步经销单";
            dr_ShopList["同步方式"] = "正常";
            dr_ShopList["订单状态"] = obj.Status;
            dr_ShopList["中转服务器"] = obj.url_jump;
            dr_ShopList["旺旺ID"] = obj.Nick;
            dr_ShopList["rdsid"] = obj.Rdsid;
            dr_ShopList["RDS服务器"] = obj.url_jump;
            dr_ShopList["是否启用"] = obj.isStartRDS;
            dr_ShopList["是否激活"] = obj.isDownOrder;
            opType = "同步经销单";
            this.splitTime = splitTime;
            is_Guard = false;
            tradeOper = new ClientTrade();
            // No interval is set, so the first tick comes after the timer's default 100 ms and
            // later ticks use splitTime minutes.
            timer = new System.Timers.Timer();
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Start(); 
        }

        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped at once so a long sync cannot overlap the next tick; only the finally block
            // below restarts it.
            timer.Stop();
            //每次执行时判断是否存在串店
            OPExecShop opshop = new OPExecShop();
            // Asks OPExecShop whether this master account and shop may run; on false the shop is
            // unregistered, passed through the insert and remove helpers on tradeExecDic, and the
            // timer stays stopped.
            bool exitShop = opshop.GetExecShopList("同步经销单", dr_ShopList["主帐号"].ToString(), dr_ShopList["店铺编号"].ToString());
            if (!exitShop)
            {
                SetMsg(dr_ShopList["店铺编号"].ToString(), true, "服务器端正在执行同步经销单,数据同平台不能开启");
                SetNoExecShop(dr_ShopList["店铺编号"].ToString());
                opshop.InsertKeyFormDic<string>(tradeExecDic, dr_ShopList["主帐号"].ToString(), dr_ShopList["店铺编号"].ToString());
                opshop.RemoveKeyFormDic<string>(tradeExecDic, dr_ShopList["店铺编号"].ToString());
                return;
             }   
            //取得变量还原
            string strMasterAcc = dr_ShopList["主帐号"].ToString();
            string strOpAcc = dr_ShopList["操作帐号"].ToString();
            string strDownType = dr_ShopList["平台类型"].ToString();
            string key1 = dr_ShopList["key1"].ToString();
            string key2 = dr_ShopList["key2"].ToString();
            string key3 = dr_ShopList["key3"].ToString();
            string key4 = dr_ShopList["key4"].ToString();
            string strMeg = string.Format("主账号{0},平台类型{1},操作类型{2},店铺编号{3},", dr_ShopList["主帐号"], dr_ShopList["平台类型"], opType, dr_ShopList["店铺编号"]);
            bool isExec = true;
            string runmsg = null; 
            //运行中出现错误的界面标识
            string _opShopCode = dr_ShopList["店铺编号"].ToString();
            // A shop whose flag is missing or false goes straight to AfterExecute, which
            // unregisters it and leaves the timer stopped, unless stoptimer is set.
            if (ShopIsExec(_opShopCode) != 2)
            {
                AfterExecute(_opShopCode, isExec, runmsg);
                return;
            }
            string[] dealerProps = new string[2] { "订单备注", "买家留言" };//多行文本
            string firstOrderState = "5,7,8,9,10";
            // Each listed state code is synced in turn, in this order.
            string[] OrderState = firstOrderState.Split(',');
            SetTabPage(_opShopCode, false);
            int _splitTime = splitTime; 
            RunMsg runMsg = new RunMsg();
            string strLocalFile = null;
            try
            {
                #region 校验信息
                if (strMasterAcc != dr_ShopList["主帐号"].ToString()
                            ||
                        strOpAcc != dr_ShopList["操作帐号"].ToString()
                            ||
                        _opShopCode != dr_ShopList["店铺编号"].ToString())
                {
                    string _msg = string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType);
                    string err = string.Format(strMeg + _msg + "发现串店停止线程 Dr(主帐号:{0}操作帐号{1}店铺编号{2}),变量(主帐号:{3}操作帐号{4}店铺编号{5})",
                        dr_ShopList["主帐号"].ToString(), dr_ShopList["操作帐号"].ToString(), dr_ShopList["店铺编号"].ToString(), strMasterAcc, strOpAcc,
                         _opShopCode);
                    Common.Log.WriteLogs("", "", "", err, string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                    SetMsg(_opShopCode, true, err);
                    isExec = false;
                    timer.Stop();
                    return;
                }
                #endregion
                bool f = false;
                // Batch id passed to TradeWrite and stored in the run record; with is_Guard false
                // it is replaced before each page range.
                string _guid = Common.Md5.getGUID();
                foreach (string item in OrderState)
                {
                    // Checked at the start of each state, so a stop request takes effect between
                    // states.
                    if (stoptimer)
                    {
                        timer.Stop(); 
                        Thread thread = Thread.CurrentThread;
                        thread.Abort();
                        return;
                    }
                    Dictionary<int, int> localFilePath = new Dictionary<int, int>();
                    // Passed to GetPageSplit in the argument array and read back from it after the
                    // call.
                    int downsumtotal = 2;
                    try
                    {
                        SetMsg(_opShopCode, false, string.Format("开始获取从[{0}]到[{1}]时间内[{2}]状态订单数量", dr_ShopList["开始时间"].ToString(), dr_ShopList["结束时间"].ToString(), string.IsNullOrEmpty(item) ? "默认状态" : TradeState.ConvertState(item, strDownType)));
                        // Reflection copies ref and out results back into this array, which is how
                        // downsumtotal and runmsg are read below.
                        object[] param = new object[5] { dr_ShopList, runmsg, item.Trim(), downsumtotal, _splitTime };
                        try
                        {
                            var _Men = _Type.GetMethod("GetPageSplit");
                            // The map is read as page ranges, with the first page as key and the
                            // last page as value; a failure is logged and leaves the map empty.
                            localFilePath = (Dictionary<int, int>)_Men.Invoke(_obj, param);
                        }
                        catch(Exception ex)
                        {
                           Common.Log.WriteLogs("", "", "GetPageSplit", ex + "" + ex.Source + "" + ex.TargetSite + "" + ex.Data, Application.StartupPath + "\\rundebug.log", false);
                           SetMsg(_opShopCode, true, string.Format("获取分页数据错误:{0}{1}{2}{3}", ex, ex.Source, ex.TargetSite, ex.Data));
                        }
                        int.TryParse(param[3].ToString(), out downsumtotal);
                        if(param[1] != null)
                        {
                            runmsg = param[1].ToString();
                        }
                        // An authorisation error from the page count skips every remaining state
                        // and marks the run failed.
                        if (!string.IsNullOrEmpty(runmsg) && runmsg.Contains("授权码填写错误"))
                        {
                            isExec = false;
                            break;
                        }
                    }
                    catch(Exception ex)
                    {
                        Common.Log.WriteLogs("", "", "GetPageSplit", ex + "" + ex.Source + "" + ex.TargetSite + "" + ex.Data, Application.StartupPath + "\\rundebug.log", false);  
                        SetMsg(_opShopCode, true, string.Format("获取分页数据错误:{0}{1}{2}{3}", ex, ex.Source, ex.TargetSite, ex.Data));
                    }
                    // With no ranges the sync still makes one request, for page 1 to page 1.
                    if (localFilePath.Count == 0) localFilePath.Add(1, 1);
                    // _pageTotal ends as the largest end page, e.g. ranges {1:5, 6:9} give 9.
                    int _pageTotal = 0;
                    foreach (KeyValuePair<int, int> key in localFilePath)
                    {
                        if (_pageTotal < key.Value) _pageTotal = key.Value;
                    }
                    SetMsg(_opShopCode, false, string.Format("开始获取从[{0}]到[{1}]时间内[{2}]状态订单", dr_ShopList["开始时间"].ToString(), dr_ShopList["结束时间"].ToString(), string.IsNullOrEmpty(item) ? "默认状态" : TradeState.ConvertState(item, strDownType)));
                    // Set false when the plugin reports 停止同步订单, which ends the page ranges for
                    // this state only; the next state still runs.
                    bool stopRDS = true;
                    foreach (KeyValuePair<int, int> key in localFilePath)
                    {
                        try
                        {

                            // The current range goes into the row that GetTrade receives.
                            EdbDataCheck.UpdateRowSource(dr_ShopList, key.Key.ToString(), "开始页码");
                            EdbDataCheck.UpdateRowSource(dr_ShopList, key.Value.ToString(), "结束页码");
                            //循环过快
                            if (!is_Guard)
                                _guid = Common.Md5.getGUID();
                            Trade_Result result = new Trade_Result();
                            SetMsg(_opShopCode, false, string.Format("开始获取第{0}到第{1}页订单数据", key.Key.ToString(), key.Value.ToString()));
                            object[] param = new object[5] { dr_ShopList, result, _guid, item.Trim(), is_Guard };
                            string _ExecTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                           
                            // GetTrade returns the orders as a DataSet and fills the Trade_Result
                            // passed in the array, which is read back from param[1].
                            DataSet ds =(DataSet)men1.Invoke(_obj, param);
                            result = (Trade_Result)param[1];
                            #region 状态赋值
                            strLocalFile = result.filepath_base;
                            string localpath = result.filepath;
                            // The CSV copy is written before any error check, so a page with data
                            // leaves files even when its upload fails.
                            CreateLocalCsv(localpath, ds);
                            // An authorisation error ends this state's ranges and, through the
                            // isExec check after the loop, all remaining states.
                            if (!string.IsNullOrEmpty(result.errmsg)
                                && result.errmsg.Equals("授权码填写错误"))
                            {
                                isExec = false;
                                break;
                            }
                            if(!string.IsNullOrEmpty(result.IsStopRds)
                                &&result.IsStopRds.Equals("停止同步订单"))
                            {
                                stopRDS = false;
                            }
                            string s1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                            string s2 = dr_ShopList["开始时间"].ToString();
                            string s3 = dr_ShopList["同步方式"].ToString() != "[数据]增量" ? "[数据]普通" : dr_ShopList["同步方式"].ToString();
                            string s4 = dr_ShopList["结束时间"].ToString();
                            string Msg = "";
                            #region 串店判断
                            // Repeated after each download because the row is shared; a mismatch
                            // logs, stops the timer and returns without AfterExecute, and the
                            // finally then sees isExec false and does not restart.
                            if (strMasterAcc != dr_ShopList["主帐号"].ToString()
                                            ||
                                        strOpAcc != dr_ShopList["操作帐号"].ToString()
                                            ||
                                        _opShopCode != dr_ShopList["店铺编号"].ToString())
                            {
                                string _msg = string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType);
                                string err = string.Format(strMeg + _msg + "发现串店停止线程 Dr(主帐号:{0}操作帐号{1}店铺编号{2}),变量(主帐号:{3}操作帐号{4}店铺编号{5})",
                                    dr_ShopList["主帐号"].ToString(), dr_ShopList["操作帐号"].ToString(), dr_ShopList["店铺编号"].ToString(), strMasterAcc, strOpAcc,
                                    _opShopCode);
                                Common.Log.WriteLogs("", "", "", err, string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                                SetMsg(_opShopCode, true, err);
                                isExec = false;
                                timer.Stop();
                                return;
                            }
                            #endregion
                            try
                            {
                                SetMsg(_opShopCode, false, string.Format("开始上传第{0}到第{1}页订单数据", key.Key.ToString(), key.Value.ToString()));
                                // With no error and at least two returned tables, the first cell
                                // of the second table is the message; fewer tables count as a
                                // failed import, an error uses ClientTrade's text, and any
                                // exception becomes the page's error.
                                if (ds.Tables.Count > 0)
                                {
                                    DataSet dataSet = tradeOper.TradeWrite(ds, strDownType, _opShopCode, _guid);
                                    result.errmsg = tradeOper.err;
                                    if (string.IsNullOrEmpty(result.errmsg) && dataSet.Tables.Count > 1)
                                        Msg = dataSet.Tables[1].Rows[0][0].ToString();
                                    else if(string.IsNullOrEmpty(result.errmsg)&& dataSet.Tables.Count<2)
                                    {
                                        Msg = "导入失败，请重新下载订单进行导入";
                                    }
                                        
                                    else Msg = result.errmsg;
                                }
                                else
                                {
                                    Msg = "下载的数据集合为NULL,请联系Zentor技术人员查询";  
                                }
                            }
                            catch (Exception ex)
                            {
                                SetMsg(_opShopCode, true, string.Format("{0}\r\n{1}", ex.Message, tradeOper.err));
                                result.errmsg = string.Format("{0}\r\n{1}", ex.Message, tradeOper.err);
                            }
                            #endregion
                            string[] fileNameList = new string[10];

                            runMsg.Dr = dr_ShopList;
                            runMsg.EndTime = s4;
                            runMsg.ExcuteEndTime = s1;
                            runMsg.StartTime = s2;
                            runMsg.ExcuteStartTime = _ExecTime;
                            runMsg.fileNameList = fileNameList;
                            runMsg.ExcuteRunMsg = isExec ? result.runmsg : "授权码填写错误,停止同步执行!";
                            runMsg.runbatch = _guid;
                            runMsg.RunModel = s3;
                            string _inserterrstr = null;
                            // f is reassigned for every range, so the incremental switch after the
                            // loop depends only on the last range processed succeeding.
                            if (string.IsNullOrEmpty(result.errmsg))
                            {
                                runMsg.ExcuteMsg = Msg;
                                runMsg.Success = "成功";
                                tradeOper.InsertTradeRunMsg(runMsg, opType);
                                f = true;
                                SetMsg(_opShopCode, false, Msg);
                            }
                            else
                            {
                                f = false;
                                runMsg.ExcuteMsg = result.errmsg;
                                runMsg.Success = "失败";
                                tradeOper.InsertTradeRunMsg(runMsg, opType);
                                SetMsg(_opShopCode, true, result.errmsg);
                            }
                            if (!string.IsNullOrEmpty(_inserterrstr))
                            {
                                Common.Log.WriteLogs("", "", "", string.Format("同步经销单{0}{1}", result.errmsg, _inserterrstr), Application.StartupPath + "\\runinsertdebug.log", false);  
                                SetMsg(_opShopCode, true, string.Format("同步经销单{0}{1}", result.errmsg, _inserterrstr));
                            }
                        }
                        finally
                        {
                        }
                        if (!stopRDS)
                        {
                            break;
                        }
                    }
                    if (!isExec)
                    {
                        break;
                    }
                }//end foreach
                // Reads the server's delete list, keeps the runbattch of its first row, writes the
                // list next to the last CSV base path, then asks the server to delete that batch;
                // with no rows the batch passed is empty.
                if (isExec && !is_Guard)
                {
                    string _dellerr = null;
                    DataSet ds2 = tradeOper.GetDelTradeList(dr_ShopList["主帐号"].ToString(), dr_ShopList["店铺编号"].ToString(), "读取","");
                    _dellerr = tradeOper.err;
                    string runbatch = "";
                    if (ds2 != null && ds2.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds2.Tables[0].Rows)
                        {
                            runbatch = dr["runbattch"].ToString();
                            break;
                        }
                        
                        BaseExcute.WriteDelTradeList(ds2.Tables[0], strLocalFile + "订单明细", out _dellerr);
                    }
                    tradeOper.GetDelTradeList(dr_ShopList["主帐号"].ToString(), dr_ShopList["店铺编号"].ToString(), "删除",runbatch);
                    _dellerr = tradeOper.err;
                }
                // Switches the row to incremental mode and hands the split time to
                // EdbDataCheck.UpdateStartEndDate only after an uninterrupted run whose last page
                // succeeded.
                if (isExec && f && !is_Guard)
                {
                    EdbDataCheck.UpdateRowSource(dr_ShopList, "[数据]增量", "同步方式");
                    EdbDataCheck.UpdateStartEndDate(dr_ShopList, _splitTime);
                }
            }//end trya
            catch (Exception ex)
            {
                Common.Log.WriteLogs("", "", "错误", string.Format("{0}:{1}:{2}:{3}:{4}", ex.InnerException, ex, ex.Source, ex.TargetSite, ex.Data), Application.StartupPath + "\\rundebug.log", false);
                SetMsg(_opShopCode, true, string.Format("错误:{0}:{1}:{2}:{3}:{4}", ex.InnerException, ex.ToString(), ex.Source, ex.TargetSite, ex.Data));
            }
            finally
            {
                // The only place the timer restarts: the run must not have failed and the shop
                // must still be flagged running; the interval becomes splitTime minutes, e.g. 5
                // gives 300000 ms.
                if (isExec && _ExecShopList.ContainsKey(_opShopCode) && _ExecShopList[_opShopCode])
                {
                    SetMsg(_opShopCode, false, string.Format("本次同步完成，下次同步将在{0}分钟后", _splitTime));
                    timer.Interval = splitTime * 1000 * 60;
                    timer.Start();
                }
            }
            // Reached only when the try did not return; AfterExecute then decides whether to
            // abort, record a failure or unregister.
            AfterExecute(_opShopCode, isExec, runmsg);
        }

        /// <summary>
        /// A set stoptimer aborts the current thread; a failed run writes a failure record,
        /// unregisters the shop and stops the timer; a shop no longer flagged running is
        /// unregistered and stopped. Otherwise the timer restarted in the finally keeps running.
        /// </summary>
        private void AfterExecute(string shopCode, bool isExec, string runmsg)
        {
            if (stoptimer)
            {
                timer.Stop();
                Thread thread = Thread.CurrentThread;
                thread.Abort();
            }
            else if (!isExec)
            {
                RunMsg errRunMsg = new RunMsg();
                errRunMsg.Dr = dr_ShopList;
                errRunMsg.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                errRunMsg.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                errRunMsg.ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                errRunMsg.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Run model is 普通 unless the row's 同步方式 is exactly 增量.
                errRunMsg.RunModel = dr_ShopList["同步方式"].ToString() != "增量" ? "普通" : dr_ShopList["同步方式"].ToString();
                errRunMsg.runbatch = Common.Md5.getGUID();
                errRunMsg.Success = "失败";
                errRunMsg.ExcuteMsg = "授权码填写错误,停止同步执行!";
                errRunMsg.ExcuteRunMsg = runmsg;
                errRunMsg.fileNameList = null;
                tradeOper.InsertTradeRunMsg(errRunMsg, opType);
                string err = tradeOper.err;
                Common.Log.WriteLogs("", "", "", string.Format("授权错误!停止执行{0}{1}", err, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                SetMsg(shopCode, true, string.Format("授权错误!停止执行:{0}:{1}", err, opType));
                SetNoExecShop(shopCode);
                timer.Stop();
            }
            else if (!(_ExecShopList.ContainsKey(shopCode) && _ExecShopList[shopCode]))
            {
                SetMsg(shopCode, true, opType + "操作停止执行");
                SetNoExecShop(shopCode);
                Common.Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                timer.Stop();
            }
        }
                 
        /// <summary>
        /// Writes the first table with an Order suffix and the second with OrderDetail under path;
        /// names hold a timestamp to ten-thousandths of a second, the database name without dots
        /// and the login user. A null DataSet writes nothing and any error, a null path included,
        /// is swallowed.
        /// </summary>
        private void CreateLocalCsv(string path,DataSet ds)
        {
            try
            {
                if (ds == null)
                    return;
                string FilePath = DateTime.Now.ToString("yyyyMMddHHmmssffff") + "同步经销单" + WFPConfig.getDBname().Replace(".", "") + WFPConfig.LoginUsr;
                if (!path.EndsWith("\\"))
                    path = path + "\\";
                if (ds.Tables.Count > 0)
                {
                    IOCtrl.createCsv(ds.Tables[0], path, FilePath + "Order");
                }
                if (ds.Tables.Count > 1)
                {
                    IOCtrl.createCsv(ds.Tables[1], path, FilePath + "OrderDetail");
                }
            }
            catch
            {
            }
        }

        #region GetTypeByClassName 以反射获取类名  
        /// <summary>
        /// Loads the assembly from the file and returns the first type whose simple name matches,
        /// regardless of namespace; load or type-listing errors are logged and give null.
        /// </summary>
        private static Type GetTypeByClassName(string filePath, string className)
        {
            Type type = null;
            try
            {

                Assembly assm = Assembly.LoadFrom(filePath);
                Type[] types = assm.GetTypes();
                foreach (var _type in types)
                {
                    if (_type.Name == className)
                    {
                        type = _type;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Common.Log.WriteLogs("", "", "", string.Format("类获取:{0}{1}{2}", filePath, className, e.ToString()), Application.StartupPath + "\\rundebug.log", false);
            }
            return type;
        }
        #endregion
    }
}
