/*
 * Runs a multi-threaded scheduler. It polls a database for enabled task types and, for each type,
 * for the shop accounts to serve, then starts one named worker thread per distinct type, account
 * and shop name. ExcuteAllOp drives startup: it runs the local log and UserData cleanup to
 * completion, then launches the ExcuteAllOpRun poller, which starts one ExcuteRun loop per new
 * task type, and the StopRunList poller, which collects exit requests into dic_exit. Each
 * ExcuteRun pass hands its rows to GetTrade, which skips names already in arr and otherwise starts
 * LoadTradeDo, where the row's assembly, class and method are loaded by reflection and the
 * matching OPClass handler is called. The shared collections arr, dic_exit, dic_Lock and
 * dic_threadState are passed into those handlers. On a 15-minute timer, ThreadGuardByDic aborts
 * and removes threads whose recorded run time exceeds their limit, so a later GetTrade pass can
 * start them again.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Reflection;
using DortaRo.OPClass;
using DortaRo.Common;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;

namespace DortaRo
{
    /// <summary>
    /// 自动任务执行类
    /// </summary>
    public class BaseExcute
    {

        RunList rl = new RunList(); //用于记录 op 类 的线程名称
        /// <summary>
        /// Keys are task types read from the 功能列表 column; ExcuteAllOpRun adds them with an empty
        /// value, and ExcuteAllThreadRun looks for the value "ExcuteRun" and later resets every
        /// value to "".
        /// </summary>
        Dictionary<string, string> RunOpDic = new Dictionary<string, string>();//防止执行时突然重启控制器，造成线程重复执行
        /// <summary>
        /// 180000 ms is three minutes, the pause between ExcuteRun passes; ExcuteAllOpRun waits
        /// twice this, six minutes.
        /// </summary>
        int SleepTime = 180000; //线程睡眠时间
        /// <summary>
        /// 720000 ms is twelve minutes, the pause between StopRunList polls of the exit list.
        /// </summary>
        int sys_SleepTime = 720000; //后台检查
        /// <summary>
        /// Registry of worker threads; a thread's Name is its identity here, because GetTrade,
        /// ThreadExists and ThreadGuardByDic all find threads by name. Code that scans or changes
        /// it locks arr.SyncRoot in most places.
        /// </summary>
        threadList arr = new threadList(); //系统执行线程组(软件)
        /// <summary>
        /// Keyed by thread name, with ThreadRunTime and ThreadExprieTime strings per entry; this
        /// class only reads it in ThreadGuardByDic and passes it to several handlers in
        /// LoadTradeDo.
        /// </summary>
        Dictionary<string, ThreadRun> dic_threadState = new Dictionary<string, ThreadRun>();
        /// <summary>
        /// Key and value are both the exit key built in StopRunList; that method only adds entries,
        /// and the dictionary is handed to most handlers.
        /// </summary>
        Dictionary<string, string> dic_exit = new Dictionary<string, string>();//先取根目录下退出线程配置,
        /// <summary>
        /// One flag per 主帐号 value, added as false by GetTrade the first time the account appears
        /// and passed to the order handlers.
        /// </summary>
        Dictionary<string, bool> dic_Lock = new Dictionary<string, bool>();
        /// <summary>
        /// Lock object held by ThreadGuardByDic for a whole timer pass.
        /// </summary>
        string ThreadGuardLock = "LOCK";
        //退出代码(后台)
        RunList rl_exit = new RunList();
        //用于传递给方法的
        private class RunDic
        {
            /// <summary>
            /// With opTypeValue, carries the single argument LoadTradeDo receives, because
            /// ParameterizedThreadStart passes one object; GetTrade fills both through an object
            /// initializer.
            /// </summary>
            private DataRow dr;

            public DataRow Dr
            {
                get { return dr; }
                set { dr = value; }
            }
            private string opTypeValue;

            public string opType
            {
                get { return opTypeValue; }
                set { opTypeValue = value; }
            }
        }
        //执行线程的实际类
        Dictionary<Thread, RunDic> thRunDic = new Dictionary<Thread, RunDic>();

        private TaskConfig TaskListConfig = new TaskConfig();


        /// <summary>
        /// Assigns a new handler to a static member, so constructing another BaseExcute replaces
        /// the handler for every user of ZendazoDataCheck.
        /// </summary>
        public BaseExcute()
        {
            ZendazoDataCheck.downInfoHandler = new DownInfoHandler();


        }

        /// <summary>
        /// 执行单个类型的服务
        /// 手工使用
        /// </summary>
        /// <param name="Optype">执行类型</param>
        /// <param name="dbname">备用数据库名(0)
        /// 主数据库(1)
        /// 从数据库(2)</param>
        public void ExcuteSingleOp(string Optype, string dbname, string isservice, string version)
        {
            try
            {
                // Each call starts a new thread running the endless ExcuteRun loop for one type;
                // nothing here stops two loops for the same Optype, so ExcuteAllOpRun dedupes
                // through RunOpDic before calling.
                Thread thread = new Thread(new ParameterizedThreadStart(ExcuteRun));
                // The element order must match the unpacking in ExcuteRun: type, database name,
                // service flag, version.
                object obj = new string[] { Optype, dbname, isservice, version };
                thread.Start(obj);

            }
            catch (Exception ex)
            {
                // Only failures creating or starting the thread land here; errors inside ExcuteRun
                // are logged by ExcuteRun itself.
                Log.WriteLogs("", "", "", "ExcuteSingleOp:" + ex.ToString() + "\r\nMessage" + ex.Message + "\r\nSource" + ex.Source + "\r\nStackTrace" + ex.StackTrace + "\r\nTargetSite" + ex.TargetSite, Application.StartupPath + "\\rundebug.log");


            }
        }




        /// <summary>
        /// 启动自动操作
        /// </summary>
        public void ExcuteAllOp(string dbname, string isservice, string version)
        {
            try
            {
                Thread thClearLocalDataOrLog = new Thread(new ThreadStart(ClearLocalDataOrLog));
                thClearLocalDataOrLog.Name = "ClearLocalDataOrLog";
                thClearLocalDataOrLog.Start();
                // Join blocks the caller until cleanup finishes, so the pollers below start only
                // after old logs have been moved and deleted.
                thClearLocalDataOrLog.Join();
                Thread.Sleep(1000);
                // Set before the pollers start so the version is in place before any worker can
                // run.
                SysInfo.Version = version;
                Thread t = new Thread(new ParameterizedThreadStart(ExcuteAllOpRun));
                t.Name = "ExcuteAllOpRun";
                object obj = new string[] { dbname, isservice, version };
                t.Start(obj);
                // The ten-second gap lets the task poller begin before the exit poller starts.
                Thread.Sleep(10000);

                //exit
                Thread t_Stop = new Thread(new ParameterizedThreadStart(StopRunList));
                t_Stop.Name = "StopRunList";
                object obj_Stop = new string[] { dbname, isservice, version };
                t_Stop.Start(obj_Stop);
                // This five-minute sleep runs on the caller's thread, so ExcuteAllOp takes at
                // least 1000 + 10000 + 300000 = 311000 ms, about five minutes, plus the cleanup
                // time, before it returns.
                Thread.Sleep(300000);

                // A System.Windows.Forms.Timer raises Tick through the message loop of the thread
                // that created it, so ThreadGuardByDic fires only if ExcuteAllOp was called on a
                // thread that pumps messages.
                System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer(); //守护程序
                // 900000 ms gives one guard pass every fifteen minutes.
                tm.Interval = 900000;
                tm.Enabled = true;
                tm.Tick += new EventHandler(ThreadGuardByDic);
                tm.Start();
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString() + ex.Source + ex.StackTrace + ex.TargetSite, Application.StartupPath + "\\rundebug.log");

            }
        }
        /// <summary>
        /// 清除本地数据或本地日志
        /// </summary>
        public void ClearLocalDataOrLog()
        {
            DateTime starttime = DateTime.Now;
            int isstart_f;
            int isstart_d;
            int dircount = 0;
            int filecount = 0;
            string configInfo = "";
            string filelog = Application.StartupPath + "\\clearlog";
            try
            {
                // TryParse fails both for a missing key (null) and for non-numeric text, so either
                // case falls back to 15 days; configInfo records which case applied for the
                // summary log.
                if (!int.TryParse(ConfigurationManager.AppSettings["dayCount_f"], out isstart_f))
                {
                    isstart_f = 15;
                    configInfo = string.Format("未配置dayCount_f，默认清理保留{0}天;", isstart_f);
                }
                else
                {
                    configInfo = string.Format("已配置dayCount_f，清理保留{0}天;", isstart_f);
                }
                if (!int.TryParse(ConfigurationManager.AppSettings["dayCount_d"], out isstart_d))
                {
                    isstart_d = 15;
                    configInfo += string.Format("未配置dayCount_d，默认清理保留{0}天;", isstart_d);
                }
                else
                {
                    configInfo += string.Format("已配置dayCount_d，清理保留{0}天;", isstart_d);
                }

                // Only *.txt files directly in the startup folder are listed, not those in
                // subfolders; each one is moved into the Log folder created just below.
                string[] listfile = Directory.GetFiles(Application.StartupPath, "*.txt");

                if (!Directory.Exists(Application.StartupPath + "\\Log"))
                    Directory.CreateDirectory(Application.StartupPath + "\\Log");

                FileInfo objfileinfo = null;
                foreach (string tempfile in listfile)
                {
                    objfileinfo = new FileInfo(tempfile);
                    try
                    {
                        objfileinfo.MoveTo(FileIO.NextFileName(string.Format("{0}\\Log\\{1}", Application.StartupPath, objfileinfo.Name), "txt", 2));
                    }
                    catch (Exception ex)
                    {
                        // Only a move that fails with this file-already-exists message is retried;
                        // any other move failure leaves the file where it is without logging.
                        if (ex.ToString().Contains("当文件已存在时，无法创建该文件"))
                        {
                            // The retry prefixes the name with the file's creation date in
                            // yyyy-MM-dd- form, so a.txt becomes that date plus "-a.txt".
                            string dir = objfileinfo.CreationTime.ToString("yyyy-MM-dd-");
                            objfileinfo.MoveTo(FileIO.NextFileName(string.Format("{0}\\Log\\{1}", Application.StartupPath, dir + objfileinfo.Name), "txt", 2));

                        }
                    }
                }

                // The Log folder is listed again so files moved in above are included in the age
                // check.
                listfile = Directory.GetFiles(Application.StartupPath + "\\Log", "*.txt");
                foreach (string tempfile in listfile)
                {
                    objfileinfo = new FileInfo(tempfile);
                    // Age is judged by CreationTime: with isstart_f = 15, a file created 16 days
                    // ago gives creation + 15 days = yesterday, which is earlier than now, so it
                    // is deleted; one created 10 days ago is kept.
                    if (objfileinfo.CreationTime.AddDays(isstart_f) < DateTime.Now)
                    {
                        try
                        {
                            // A failed delete is swallowed and not counted, so filecount holds
                            // successful deletions only.
                            File.Delete(tempfile);
                            Log.WriteLogs("", "", "", "删除文件：" + tempfile, filelog);

                            filecount++;
                        }
                        catch { }
                    }
                }

                string path = Application.StartupPath + "\\UserData";

                if (Directory.Exists(path))
                {
                    // Level 4 makes DeleteDirectory descend UserData\d1\d2\d3\d4 and test only the
                    // directories five levels below UserData; shallower directories and loose
                    // files are walked past, not deleted.
                    DeleteDirectory(
                            path,
                            4, //对目录深度及目录下的文件进行判断，目录深度超过指定深度或文件超过指定时间无操作则进行删除
                            isstart_d, //有效天数
                            out dircount,
                            filelog
                        );
                }



                DateTime overtime = DateTime.Now;
                string msg = "{5},开始时间{0},结束时间{1},耗时{2}秒,删除文件{3}个，删除目录{4}个";
                // The summary line puts configInfo first ({5}), then start and end times, elapsed
                // seconds, and the file and directory counts.
                Log.WriteLogs("", "", "", string.Format(msg, starttime.ToString("yyyy-MM-dd HH:mm:fff"), overtime.ToString("yyyy-MM-dd HH:mm:fff"), overtime.Subtract(starttime).TotalSeconds.ToString(), filecount, dircount, configInfo), filelog);



            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), filelog);
            }
        }
        /// <summary>
        /// 删除指定目录的文件夹
        /// </summary>
        /// <param name="path">指定目录</param>
        /// <param name="level">指定等级</param>
        /// <param name="dataCount">天数</param>
        /// <param name="deleteCount">删除的次数</param>
        public void DeleteDirectory(string path, int level, int dataCount, out int deleteCount, string fileLog)
        {
            // deleteCount totals deletions across the whole recursion; deleteC receives each child
            // call's count because an out argument cannot be added to in place.
            deleteCount = 0;
            int deleteC = 0;
            string[] files = Directory.GetDirectories(path);
            foreach (string file in files)
            {
                // At level 0 the subdirectories of path are the deletion candidates; at any higher
                // level they are only recursed into, so this method never deletes a file on its
                // own.
                if (level == 0)
                {
                    DirectoryInfo subFolder = new DirectoryInfo(file);
                    if (subFolder.CreationTime.AddDays(dataCount) < DateTime.Now)
                    {
                        try
                        {
                            // Delete(true) removes the directory with all its contents; a failure,
                            // such as a locked file, is swallowed and not counted.
                            subFolder.Delete(true);
                            deleteCount++;
                            if (!string.IsNullOrEmpty(fileLog))
                            {
                                Log.WriteLogs("", "", "", "删除目录：" + file, fileLog);
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                else
                {
                    // Each step down reduces level by one, so a starting level of n tests
                    // directories n + 1 levels below the first path.
                    DeleteDirectory(file, level - 1, dataCount, out deleteC,fileLog);

                    deleteCount = deleteCount + deleteC;

                }
            }
        }

        /// <summary>
        /// 线程守护
        /// </summary>
        public void ThreadGuardByDic(object myObject, EventArgs myEventArgs)
        {
            string day = null;
            // The yyyyMMdd stamp names the per-day log files this pass writes to.
            day = DateTime.Now.ToString("yyyyMMdd");
            try
            {
                // The whole pass runs under ThreadGuardLock, so two guard passes cannot
                // interleave.
                lock (ThreadGuardLock)
                {

                    foreach (KeyValuePair<string, ThreadRun> kv in dic_threadState)
                    {
                        string mainName = kv.Key;
                        string threadRunTime = kv.Value.ThreadRunTime;
                        string threadExprieTime = kv.Value.ThreadExprieTime;
                        string curTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // Every entry is logged on each pass with its elapsed value, run time,
                        // limit and name, whether or not it has expired.
                        Log.WriteLogs("", "", ThreadStateLook.getExprieTimeInt(threadRunTime, curTime) + "||" + threadRunTime + "||" + threadExprieTime + "线程状态" + mainName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Application.StartupPath + "\\ThreadGuardByTxt" + day);

                        // An entry counts as expired when getExprieTimeInt of its run time and the
                        // current time exceeds the parsed limit; a non-numeric ThreadExprieTime
                        // makes int.Parse throw, and the outer catch then ends this pass, skipping
                        // the remaining entries.
                        if (int.Parse(threadExprieTime) < ThreadStateLook.getExprieTimeInt(threadRunTime, curTime))
                        {
                            // arr is searched for the thread whose Name equals the dictionary key.
                            foreach (Thread tempThread in arr)
                            {
                                if (tempThread.Name == mainName)
                                {
                                    try
                                    {
                                        // After Abort, Remove drops the name from arr, so
                                        // ThreadExists no longer finds it and the next GetTrade
                                        // pass for that row starts a fresh thread under the same
                                        // name. If Abort throws, Remove is skipped and the search
                                        // goes on.
                                        tempThread.Abort();
                                        arr.Remove(tempThread);
                                        Log.WriteLogs("", "", ThreadStateLook.getExprieTimeInt(threadRunTime, curTime) + "||" + threadRunTime + "||" + threadExprieTime + "线程停止，重新启动" + mainName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Application.StartupPath + "\\ThreadGuardByTxt1" + day);

                                        // Leaving the loop right after Remove keeps the enumerator
                                        // from advancing over the changed list; only the first
                                        // thread with that name is handled.
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.WriteLogs("", "", "线程停止，重新启动" + mainName, ex.ToString(), Application.StartupPath + "\\ThreadGuardByTxt" + day);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\ThreadGuardByTxt" + day);

            }
        }

        /// <summary>
        /// 线程守护(arraylist)
        /// </summary>
        public void ThreadGuard()
        {

            // Endless loop, one pass every five minutes, that prunes stopped or aborted threads
            // from arr and logs a line for every entry.
            while (true)
            {

                try
                {
                    // count is taken once and lowered on each removal so the index loop stays
                    // inside the shrinking list.
                    int count = arr.Count;
                    ArrayList extThread = new ArrayList();
                    extThread.Add("Stopped");
                    extThread.Add("Aborted");
                    string hour = DateTime.Now.ToString("yyyyMMddHH");
                    // One GUID per pass ties that pass's log lines together.
                    string guid = Md5.getGUID();
                    lock (arr.SyncRoot)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            Thread tempThread = (Thread)arr[i];
                            string tempStatu = tempThread.ThreadState.ToString();
                            string beginRun = string.Empty;
                            // The inner format builds "[guid][time][index][state]name" and the
                            // outer format appends the same fields again, so each line carries
                            // them twice.
                            beginRun = string.Format("{0}[{1}][{2}][{3}][{4}]{5}", new object[] {
                            string.Format("[{0}][{1}][{2}][{3}]{4}", guid, DateTime.Now, i, tempStatu, tempThread.Name),
                            guid, DateTime.Now, i, tempStatu, tempThread.Name
                            });

                            if (extThread.Contains(tempStatu)) //如果线程为停止或已取消状态则取消线程且从数组中移除
                            {
                                lock ("remove")
                                {
                                    arr.Remove(tempThread);
                                }
                                // Example: with count 3 and the thread at index 1 stopped, removal
                                // shifts the former index 2 into index 1; i-- gives 0, the loop's
                                // i++ returns to 1 to check the new occupant, and count becomes 2
                                // so the loop ends there.
                                i--; //删掉之后，要后退一个，补回
                                count--; //数目少一户

                            }

                            // hour.Substring(0, 6) is yyyyMM, giving a monthly folder that holds
                            // one file per hour.
                            Log.WriteLogs("", "", "", beginRun, Application.StartupPath + "\\ThreadGuard" + hour.Substring(0, 6) + "\\ThreadGuard" + hour, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug-ThreadGuard.log");
                }
                finally
                {
                    Thread.Sleep(300000); //暂停5分钟
                }
            }
        }


        /// <summary>
        /// 停止运行线程
        /// </summary>
        /// <param name="obj"></param>
        void StopRunList(object obj)
        {

            // The array layout comes from obj_Stop in ExcuteAllOp: database name, service flag,
            // version.
            string[] info = (string[])obj;
            string dbname = info[0];
            string isservice = info[1];
            string version = info[2];


            while (true)
            {
                try
                {
                    string err = null;
                    // The exit list is polled once per sys_SleepTime, every twelve minutes.
                    DataSet ds = ExcuteSql.GetExitList(out err);
                    if (!string.IsNullOrEmpty(err))
                    {
                        Log.WriteLogs("", "", "StopRunList1", err, Application.StartupPath + "\\StopRunList1-start.log");
                        // continue inside try still runs the finally block, so an error also waits
                        // the full twelve minutes before the next poll.
                        continue;
                    }
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The key is built in the same order as GetTrade's thread names, type +
                        // 主帐号 + 店铺编号, so the two match when 功能 holds the task type.
                        string dickey = dr["功能"].ToString() + dr["主帐号"].ToString() + dr["店铺编号"].ToString();  //暂时用主账号+功能
                        lock (dic_exit)
                        {
                            if (!dic_exit.ContainsKey(dickey))
                            {
                                dic_exit.Add(dickey, dickey);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug.log");

                }
                finally
                {
                    Thread.Sleep(sys_SleepTime);
                }
            }
        }


        /// <summary>
        /// 启动已判断可操作的线程
        /// </summary>
        void ExcuteAllThreadRun()
        {
            // Stays 0 until the first pass on which canRun holds; it is then set to 1 and the gate
            // below is skipped on later passes.
            int iAutoType = 0;
            while (true)
            {
                try
                {
                    bool canRun = true;
                    if (iAutoType == 0)
                    {
                        // Any value other than "ExcuteRun" closes the gate; an empty RunOpDic
                        // leaves canRun true, so the first pass goes ahead.
                        foreach (KeyValuePair<string, string> kv in RunOpDic)
                        {
                            if (kv.Value != "ExcuteRun")
                            {
                                canRun = false;
                                break;
                            }
                        }
                    }
                   if (canRun || iAutoType > 0)  //正在跑
                    {
                        iAutoType = 1;
                        threadList threadRemoveList = new threadList();
                        foreach (object obj in arr)
                        {
                            try
                            {
                                Thread th = (Thread)obj; //单个线程
                                // Only threads still Unstarted are started, since Start on a
                                // started thread throws; each gets its RunDic from thRunDic, with
                                // 20 ms between threads.
                                if (th.ThreadState == ThreadState.Unstarted)
                                {
                                    th.Start(thRunDic[th]); //传实际需要的对象给线程执行
                                }
                                Thread.Sleep(20);
                            }
                            catch (Exception ex)//如果线程启动未成功则将线程从记录该线程数组中去掉
                            {
                                // A start failure, or a thread with no thRunDic entry
                                // (KeyNotFoundException), drops that thread from both arr and
                                // thRunDic.
                                threadRemoveList.Add(obj);
                                Log.WriteLogs("", "", "", "ExcuteRun(Thread.Start()):" + ex.ToString() + "\r\nMessage" + ex.Message + "\r\nSource" + ex.Source + "\r\nStackTrace" + ex.StackTrace + "\r\nTargetSite" + ex.TargetSite, Application.StartupPath + "\\rundebug.log");

                            }
                        }
                        if (threadRemoveList.Count > 0)
                        {
                            foreach (object th in threadRemoveList)
                            {
                                arr.Remove(th);
                                thRunDic.Remove((Thread)th);

                            }
                        }
                        threadRemoveList.Clear();

                        //同步线程字典和实际线程数据
                        if (arr.Count != thRunDic.Count)//
                        {
                            // Entries whose thread has left arr, for example after a guard removed
                            // it, are collected first and removed afterwards so thRunDic is not
                            // changed while being enumerated.
                            foreach (KeyValuePair<Thread, RunDic> kv in thRunDic)//从新更新除去的线程
                            {
                                Thread th = kv.Key;  //单个线程
                                if (!arr.Contains(th))
                                {
                                    threadRemoveList.Add(th);
                                }

                            }
                        }
                        if (threadRemoveList.Count > 0)
                        {
                            foreach (object th in threadRemoveList)
                            {
                                thRunDic.Remove((Thread)th);

                            }
                        }
                        threadRemoveList.Clear();
                        //更新作业字典 end
                        lock (this)
                        {
                            //执行过一次后就标记起来,外面重新放入，再执行下一批
                            List<string> list = new List<string>();
                            // Keys are copied into a list before the values are reset, so RunOpDic
                            // is not written to while it is being enumerated.
                            foreach (KeyValuePair<string, string> kv in RunOpDic)
                            {
                                list.Add(kv.Key);
                            }
                            foreach (string key in list)
                            {
                                RunOpDic[key] = "";
                            }
                            list.Clear();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", "ExcuteAllThreadRun:" + ex.ToString() + "\r\nMessage" + ex.Message + "\r\nSource" + ex.Source + "\r\nStackTrace" + ex.StackTrace + "\r\nTargetSite" + ex.TargetSite, Application.StartupPath + "\\rundebug.log");
                    try
                    {
                        foreach (KeyValuePair<string, string> kv in RunOpDic)
                        {
                            RunOpDic[kv.Key] = "";
                        }
                    }
                    catch { }
                }
                finally
                {
                    // Five seconds between passes of this starter loop.
                    Thread.Sleep(5000);
                }

            }
        }
        /// <summary>
        /// 启动自动设置为可执行的线程
        /// 
        /// </summary>
        void ExcuteAllOpRun(object obj)
        {

            // The array layout comes from obj in ExcuteAllOp: database name, service flag,
            // version.
            string[] info = (string[])obj;
            string dbname = info[0];
            string isservice = info[1];
            string version = info[2];

            while (true)
            {
                try
                {
                    string err = null;
                    // Each returned row names one enabled task type in its 功能列表 column.
                    DataSet ds = ExcuteSql.GetAutoOp(out err, null);
                    if (!string.IsNullOrEmpty(err))
                    {
                        Log.WriteLogs("", "", "ExcuteAllOpRun", err, Application.StartupPath + "\\ExcuteAllOpRun-start.log");
                        // continue still runs the finally block, so an error waits the full six
                        // minutes before the next poll.
                        continue;
                    }
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // This class never removes keys from RunOpDic, so each task type gets one
                        // ExcuteRun loop from this poller for the life of the instance.
                        if (RunOpDic.ContainsKey(dr["功能列表"].ToString())) { continue; }
                        RunOpDic.Add(dr["功能列表"].ToString(), "");
                        // Returns once the thread is started; the type's loop runs on its own from
                        // then on.
                        ExcuteSingleOp(dr["功能列表"].ToString(), dbname, isservice, version);
                    }

                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug.log");

                }
                finally
                {
                    // SleepTime * 2 = 360000 ms, six minutes between polls.
                    Thread.Sleep(SleepTime*2);
                }
            }

        }
        /// <summary>
        /// 启动单个类型的自动执行
        /// </summary>
        void ExcuteRun(object obj)
        {

            // GetAutoList must assign its out parameter on each normal return, so an error from an
            // earlier pass does not carry over.
            string err = null;
            while (true)
            {
                try
                {

                    // The array comes from ExcuteSingleOp in the order type, database name,
                    // service flag, version.
                    string[] rundbinfo = (string[])obj;
                    string type = rundbinfo[0];
                    string dbname = rundbinfo[1];
                    string isservice = rundbinfo[2];
                    string version = rundbinfo[3];

                    // Each row of the first table describes one shop account to serve for this
                    // type.
                    DataSet ds = ExcuteSql.GetAutoList(type, dbname, isservice, version, out err, null);
                    // A null result or one without tables is turned into an error, so ds.Tables[0]
                    // below is reached only when a table exists.
                    if (ds == null)
                        err = "GetAutoList 获取ds为空";
                    else if (ds.Tables.Count == 0)
                        err = "GetAutoList 获取ds.Tables.Count == 0";

                    if (!string.IsNullOrEmpty(err))
                    {
                        Log.WriteLogs("", "", "ExcuteRun", err, Application.StartupPath + "\\ExcuteRun-start.log");
                        // continue still passes through finally, so the three-minute sleep applies
                        // before the retry.
                        continue;
                    }

                    // Types not listed fall through without action, so their rows are fetched and
                    // dropped on every pass.
                    switch (type)
                    {
                        case "同步订单":
                        case "批量发货":
                        case "读取订单数据":
                        case  "订单守护":
                        case "发货守护":
                        case "同步商品":
                        case "上下架":
                        case "定时上下架":
                        case "同步评价":
                        case "退货备注":
                        case "订单插旗":
                        case "订单状态同步":
                        case "批量退款":
                        case "同步经销单":
                        case "同步退款单":
                        case "同步待发货单":
                        case "同步拍拍退款单":
                        //《《----我的天猫接口-------
                        case "同步平台信息":
                        case "同步订单信息":
                        case "同步销售数据":
                        case "同步创建订单":
                        case "同步修改订单":
                        case "同步订单明细":
                        //《-----------------------
                        //易速配订单全链路
                        case "订单全链路":
                            // A copy is passed because GetTrade disposes the table it receives.
                            GetTrade(type, ds.Tables[0].Copy());
                            break;
                    }

                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", "ExcuteRun:" + ex.ToString() + "\r\nMessage" + ex.Message + "\r\nSource" + ex.Source + "\r\nStackTrace" + ex.StackTrace + "\r\nTargetSite" + ex.TargetSite, Application.StartupPath + "\\rundebug.log");

                }
                finally
                {
                    // GetTrade does not wait for its workers, so each three-minute pass only
                    // starts threads for rows whose names are not already in arr.
                    Thread.Sleep(SleepTime);
                }
            }
        }

        /// <summary>
        /// 启动线程自动执行相关动作
        /// </summary>
        /// <param name="type">执行类型</param>
        /// <param name="dt">店铺表</param>
        public void GetTrade(string type, DataTable dt)
        {
            // The rows are copied before the incoming table is disposed, and the loop reads only
            // the copy.
            DataTable dtApplication = dt.Copy();
            dt.Dispose();
            for (int i = 0; i < dtApplication.Rows.Count; i++)
            {
                try
                {
                    DataRow dr = dtApplication.Rows[i];
                    // One ExcuteRun thread per task type calls this at the same time; the lock keeps
                    // their first Add for a new account from corrupting the dictionary.
                    lock (dic_Lock)
                    {
                        // An existing entry is left as it is, so a flag a handler has changed is
                        // not reset by later passes.
                        if (!dic_Lock.ContainsKey(dr["主帐号"].ToString()))
                            dic_Lock.Add(dr["主帐号"].ToString(), false);
                    }
                    // Example: type 同步订单, 主帐号 A1 and 店铺编号 7 give "同步订单A17"; without a 店铺编号 column
                    // the name is "同步订单A1".
                    string tname = type + dr["主帐号"] + (dtApplication.Columns.Contains("店铺编号") ? dr["店铺编号"].ToString() : "");
                    // A name still in arr is skipped whether its thread is running or has
                    // finished. In this class a name leaves arr only through ThreadGuard,
                    // ThreadGuardByDic or a failed start in ExcuteAllThreadRun.
                    if (ThreadExists(arr, tname))
                    {
                        continue;
                    }
                    // These two types start threads without a log line; for the rest only key1 is
                    // written, and key2 to key4 appear as ******.
                    if (type != "读取订单数据" && type != "同步待发货单")
                        Log.WriteLogs_Lock("", type, "自动执行店铺 数量：" + dtApplication.Rows.Count.ToString(),
                            string.Format(" 启动线程：{0} 线程名：{1} 店铺信息：{2}", i, tname, string.Format("主账号:{0},平台类型:{1},操作类型:{2},店铺编号:{3},appkey:{4},key2:{5},key3:{6},key4:{7}", dr["主帐号"], dr["平台类型"], dr["操作类型"], dr["店铺编号"], dr["key1"], "******", "******", "******")),
                            Application.StartupPath + "\\thread_start.log");
                    Thread th = new Thread(new ParameterizedThreadStart(LoadTradeDo));
                    th.Name = tname;
                    // Adding and starting inside the SyncRoot lock keeps the add from overlapping
                    // ThreadExists and ThreadGuard, which scan arr under the same lock.
                    lock (arr.SyncRoot)
                    {
                        arr.Add(th);
                        th.Start(new RunDic() { Dr = dr, opType = type });
                    }

                }
                catch (Exception ex)
                {
                    // A failure on one row is logged and the loop moves on to the next row.
                    Log.WriteLogs_Lock("", "", "", string.Format("GetTrade[{2}]:{0}{1}", type, ex, "错误产生"), Application.StartupPath + "\\GetTraderundebug.log");
                }
                finally
                {
                    // The 20 ms pause runs after every row, including skipped and failed ones,
                    // spreading out thread starts.
                    Thread.Sleep(20);
                }
            }
        }

        /// <summary>
        /// Scans trL under its SyncRoot for a thread with exactly this name; null entries are
        /// logged and skipped.
        /// </summary>
        public bool ThreadExists(threadList trL, string threadName)
        {
            try
            {
                lock (trL.SyncRoot)
                {
                    foreach (object obj in trL)
                    {
                        if (obj != null)
                        {
                            Thread th = (Thread)obj;
                            if (th.Name == threadName)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            Log.WriteLogs_Lock("", "", "ThreadExists", threadName + "obj == null", Application.StartupPath + "\\rundebug.log");
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Log.WriteLogs_Lock("", "", "ThreadExists", threadName + ex.Message + ex.StackTrace, Application.StartupPath + "\\rundebug.log");
                // On any error it reports the name as present, so GetTrade skips the row instead
                // of starting a thread it cannot check.
                return true;
            }
        }

        /// <summary>
        /// 获取或设置配置文件
        /// 
        /// </summary>
        public string ConfigPath
        {

            get
            {
                // This property and the two below forward to static ExcuteSql members, so setting
                // them on one BaseExcute changes them for every instance.
                return ExcuteSql.WebConfigPath;
            }
            set
            {
                ExcuteSql.WebConfigPath = value;
            }

        }


        /// <summary>
        /// 获取或设置工作表及数据源
        /// </summary>
        public string WorkTableList
        {
            get
            {
                return ExcuteSql.WorkTableList;
            }
            set
            {
                ExcuteSql.WorkTableList = value;
            }
        }


        /// <summary>
        /// 主业务处理类实例
        /// </summary>
        public System.Diagnostics.EventLog EventLog
        {

            get
            {
                return ExcuteSql.EventLog;
            }
            set
            {
                ExcuteSql.EventLog = value;
            }

        }

        /// <summary>
        /// 执行入口主方法
        /// 
        /// </summary>
        /// <param name="objdr">RunDic类型</param>
        public void LoadTradeDo(object objdr)
        {
            // The argument must be a RunDic; the cast runs before the try below.
            RunDic runDic = (RunDic)objdr;
            DataRow dr = runDic.Dr;
            string opType = runDic.opType;
            // objType is null when the row has no 文件 column, the assembly fails to load, or no
            // class matches; handlers then receive null objType, obj and mi.
            Type objType = GetTypeByClassName(dr);
            MethodInfo mi;
            object obj;
            try
            {
                mi = null;
                obj = null;

                if (objType != null)
                {
                    try
                    {
                        // Passing null arguments selects the parameterless constructor.
                        obj = Activator.CreateInstance(objType, null);
                        // GetMethod(string) finds public methods only, returns null when the name
                        // is absent, and throws AmbiguousMatchException for an overloaded name;
                        // the catch then leaves obj set and mi null.
                        mi = objType.GetMethod(dr["方法"].ToString());
                    }
                    catch (Exception ex1)
                    {
                        Log.WriteLogs("", "", "246", ex1.ToString() + ex1.Source + ex1.TargetSite, Application.StartupPath + "\\runbigdebug.log");
                    }
                }

                // Every handler object is created on each call, although only the one matching
                // opType is used.
                OPClass.OPTrade tempOPTrade = new OPTrade();//订单
                OPClass.OPDelivery tempOPDelivery = new OPDelivery();//发货
                OPClass.OPItem tempOPItem = new OPItem();//商品
                OPClass.OPExtendedFun tempOPExtendedFun = new OPExtendedFun();//扩展
                OPClass.OPTradeReturn tempOPTradeReturn = new OPTradeReturn();//退货 
                OPClass.OPStatusUpdate tempOPStatusUpdate = new OPStatusUpdate();//订单同步
                OPClass.OPTradeRefund tempOPTradeRefund = new OPTradeRefund();//批量退款
                OPClass.OPRemark tempOPRemark = new OPRemark();//订单备注
                OPClass.OPTrade_Delers opTrade_Delers = new OPClass.OPTrade_Delers();//经销单
                OPClass.OPRefunds tempOPRefunds = new OPRefunds();//退款单
                OPClass.OPppRefunds tempOPppRefunds = new OPppRefunds();//拍拍退款单
                OPClass.OPWaitTrade opWaitTrade = new OPWaitTrade();  //待发货单
                OPClass.OPPlateInfo tempOPPlateInfo = new OPPlateInfo();    //同步平台信息
                OPClass.OPTradeAdd tempOPTradeAdd = new OPTradeAdd();    //同步订单信息
                OPClass.OpSalesInfo tempOPSalesInfo = new OPClass.OpSalesInfo();    //同步销售数据
                OPClass.OPCreateTrade tempOPCreateTrade = new OPCreateTrade();  //同步创建订单
                OPClass.OPModifyTrade tempOPModifyTrade = new OPModifyTrade();  //同步修改订单
                OPClass.OPDetailedTrade opDetailedTrade = new OPClass.OPDetailedTrade();  //同步订单明细
                OPClass.OPTradeRelease opTradeRelease = new OPClass.OPTradeRelease();  //订单全链路
                // An opType with no case does nothing, and the thread simply ends.
                switch (opType)
                {
                    case "读取订单数据":
                        // This type calls Read with only the row and dic_Lock, without the
                        // reflected object and method.
                        tempOPTrade.Read(dr, dic_Lock);
                        break;
                   
                    case "同步订单":
                        tempOPTrade.Dr = dr;
                        // 同步订单 and 订单守护 call the same Execute and differ only in the bool flag and
                        // the string argument ("30" or "240").
                        tempOPTrade.Execute(objType, obj, mi, opType,dic_exit, arr,false, dic_Lock, dic_threadState,"30");
                        break;
                    case "订单守护":
                        tempOPTrade.Dr = dr;
                        tempOPTrade.Execute(objType, obj, mi, opType, dic_exit,arr, true, dic_Lock, dic_threadState, "240");
                        break;
                    case "批量发货":
                        // 批量发货 and 发货守护 share this Execute and differ only in the final bool.
                        tempOPDelivery.Execute(dr, mi, opType, dic_exit,arr, obj, objType,false);
                        break;
                    case "发货守护":
                        tempOPDelivery.Execute(dr, mi, opType, dic_exit,arr, obj, objType, true);
                        break;
                    case "同步商品":
                        tempOPItem.GetItems(dr, mi, opType, dic_exit,arr, obj,false);

                        break;
                    case "上下架":
                        // 上下架 and 定时上下架 share UpdateUpDownInfo and differ only in the final bool.
                        tempOPItem.UpdateUpDownInfo(dr, mi, opType, dic_exit,arr, obj, true);
                        break;
                    case "定时上下架":
                        tempOPItem.UpdateUpDownInfo(dr, mi, opType, dic_exit,arr, obj, false);
                        break;
                    case "同步评价":
                        tempOPExtendedFun.GetTradeRates(dr, mi, opType, dic_exit,arr, obj, false);
                        break;
                    case "退货备注":
                        tempOPTradeReturn.Execute(dr, mi, opType, dic_exit,arr, obj);
                        break;
                    case "订单状态同步":
                        tempOPStatusUpdate.Dr = dr;
                        // This handler gets arr and the reflected object and method but not
                        // dic_exit.
                        tempOPStatusUpdate.Execute(obj, mi, arr,opType);
                        break;
                    case "批量退款":
                        tempOPTradeRefund.Execute(dr, mi, opType, dic_exit,arr, obj, objType);
                        break;
                    case "订单插旗":
                        tempOPRemark.Execute(dr, mi, opType, dic_exit,arr, obj, objType);
                        break;
                    case "同步经销单":
                        opTrade_Delers.Dr = dr;
                        opTrade_Delers.Execute(objType, obj, mi, opType, dic_exit,arr, false, dic_Lock, dic_threadState,"30");
                        break;
                    case "同步退款单":
                        tempOPRefunds.Dr = dr;
                        tempOPRefunds.Execute(objType, obj, mi, opType, dic_exit,arr, false, dic_Lock, dic_threadState,"30");
                        break;
                    case "同步待发货单":
                        opWaitTrade.Execute(dr, mi, opType, dic_exit,arr, obj, objType, false);
                        break;
                    case "同步拍拍退款单":
                        tempOPppRefunds.Dr = dr;
                        tempOPppRefunds.Execute(objType, obj, mi, opType, dic_exit,arr, false, dic_Lock, dic_threadState, "30");
                        break;
                    //《《-------我的天猫接口------
                    case "同步平台信息":
                        tempOPPlateInfo.Dr = dr;
                        // The three 我的天猫 sync handlers from here on take the row, type, object and
                        // method, but none of the shared dictionaries.
                        tempOPPlateInfo.Execute(dr, objType, obj, mi);
                        break;

                    case "同步订单信息":
                        tempOPTradeAdd.Dr = dr;
                        tempOPTradeAdd.Execute(dr, objType, obj, mi);
                        break;

                    case "同步销售数据":
                        tempOPSalesInfo.Dr = dr;
                        tempOPSalesInfo.Execute(dr, objType, obj, mi);
                        break;
                    case "同步创建订单":
                        tempOPCreateTrade.Dr = dr;
                        // Passes dic_threadState but not dic_Lock.
                        tempOPCreateTrade.ExecuteCreate(dr, obj, mi, opType, dic_exit,arr, dic_threadState,"30");
                        break;
                    case "同步修改订单":
                        tempOPModifyTrade.Dr = dr;
                        tempOPModifyTrade.ExecuteModify(objType, obj, mi, opType, dic_exit,arr, dic_Lock, dic_threadState);
                        break;
                    case "同步订单明细":
                        opDetailedTrade.ExecuteDetailed(dr, mi, opType, dic_exit,arr, obj, objType);
                        break;
                    //《-------我的天猫接口------
                    //易速配订单全链路
                    case "订单全链路":
                        opTradeRelease.TradeReleaseInfo(dr, mi, opType, dic_exit,arr, obj);
                        break; 
                }
            }
            catch (Exception ex)
            {
                // A handler exception is logged and the thread ends, yet its Thread object stays
                // in arr until a guard removes it, so GetTrade will not restart that name before
                // then.
                Log.WriteLogs("", opType, "123", ex.StackTrace + ex.Message + ex.TargetSite + ex.Source + ex.TargetSite, Application.StartupPath + "\\runbigdebug.log");
            }
        }


        /// <summary>
        /// 记录删除的订单编号
        /// </summary>
        public static void WriteDelTradeList(DataTable dt, string filename, out string err)
        {
            // err is always null.
            err = null;
            foreach (DataRow dr in dt.Rows)
            {
                Log.WriteLogs("", "", "", dr["订单编号"].ToString(), Application.StartupPath + "\\rundeltrade.log");
                // Each 订单编号 is written both to rundeltrade.log and to the caller's file, the
                // latter with the extra true argument.
                Log.WriteLogs("", "", "", dr["订单编号"].ToString(), filename, true);
            }
        }

        /// <summary>
        /// Resolves the class a row names: loads the assembly at the path in column 文件 and returns
        /// the first type whose simple Name equals column 类, or null.
        /// </summary>
        private static Type GetTypeByClassName(DataRow dr)
        {
            Type objType = null;

            try
            {
                // Without a 文件 column it returns null at once, before the null-result log below.
                if (!dr.Table.Columns.Contains("文件")) return objType;
                // The path comes from the row, and the assembly is loaded again on every call for
                // every worker thread.
                Assembly dll = Assembly.LoadFrom(@dr["文件"].ToString());
                foreach (Type type in dll.GetTypes())
                {
                    // Only the simple name is compared, so among same-named classes in different
                    // namespaces the first one GetTypes returns wins.
                    if (type.Name == dr["类"].ToString())
                    {
                        objType = type;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Load failures and GetTypes errors are logged here, and objType stays null.
                Log.WriteLogs("", "", "", "类获取:" + dr["文件"].ToString() + dr["类"].ToString() + ex.ToString(), Application.StartupPath + "\\rundebug.log");

            }
            // A null result is logged separately, so a class name that matches nothing still
            // leaves a trace.
            if (objType == null)
            {
                Log.WriteLogs("", "", "", "类获取--:" + dr["文件"].ToString() + "--" + dr["类"].ToString(), Application.StartupPath + "\\runbbbdebug.log");
            }
            return objType;
        }
    }
}
