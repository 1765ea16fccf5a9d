/*
 * Brings a local SQLite store up to date from the server, one data group at a time, and reports
 * progress through an AsyncOperation. execution first makes sure the SQLite data assembly is in
 * the global assembly cache, and downloads and registers it when it is missing. It then creates
 * the local tables and either fetches a packed order database or pulls each selected group: an
 * AllWaitingSynchronizationDataServerBLL fetch is given the local highest-rowver data, and the
 * returned table is written through OperationLocalDataLocalhostBLL. The public Synchronizationdata
 * list decides which groups run, and the customer groups also depend on the static IsKey flag,
 * which is read from the server during the same run. Failures are kept as text in the public err
 * field, and that field also decides whether the final local optimisation step runs. PostString
 * and time turn each step into a progress message that carries the elapsed time of the whole run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

using System.Web.Services;

using TALVENO.Localhost.BLL;
using TALVENO.Helper;
using TALVENO.Localhost;

using System.Data;
namespace TALVENO.Server.BLL
{
    /// <summary>
    /// Overrides execution and execover of AsynchronousServerBLL, and all of the work happens in
    /// execution. A caller fills Synchronizationdata before the job starts and reads err when it
    /// ends. IsKey and IsKhqx are static, so every instance and the static UpdateClientInfo share
    /// them.
    /// </summary>
    public class SynchronizationDataServerBLL:AsynchronousServerBLL
    {
        /// <summary>
        /// Names the data groups execution can refresh. Each section's gate tests for 全部 or for its
        /// own member, so a list holding only 全部 runs every group in the fixed order of the code
        /// below. A new member has no effect until some section tests for it.
        /// </summary>
        public enum SynchronizationData
        {
            全部,
            分销商信息,
            分销商分类信息,
            员工分销商权限信息,
            分销产品牌等级对照表信息,
            分销商无权品牌表信息,
            分销商仓库对照表,
            分销商等级对照表,
            仓库信息,
            操作员仓库对照表,
            物流公司,
            区运费表,
            区域划分表,
            运费分段表,
            店铺设置表,
            发票类型,
            产品相关,
            产品库存信息表,
            系统参数信息表,
            分销商等级价格对照表,
            客户等级价格对照表,
            客户分类信息表,
            客户等级信息表,
            客户信息,
            促销活动设置,
            促销产品表,
            促销赠品表,
            本地订购数据结构初始化,
            本地订购明细数据结构初始化,
            省市信息,
            公司信息表,
            支付方式,
            客户分类用户权限表,
            店铺用户权限表,
            快递用户权限表,
            产品库存显示方式表,
            组合套装相关产品,
            自定义属性,
            /// <summary>
            /// No section below tests for this member or the next one, so putting them in
            /// Synchronizationdata changes nothing in execution.
            /// </summary>
            IosOrderSynchronous,
            IosPrintInfoSynchronous
                    }
        /// <summary>
        /// Set from GetMaxRowver just before each paged group asks the server for its paging
        /// figures. Every paged section overwrites it, so after a run it holds the value of the
        /// last paged group that started.
        /// </summary>
        public string maxrowver = "";
        /// <summary>
        /// Holds the last failure text of the run. A failing section replaces the text rather than
        /// appending to it, so afterwards err names only the latest failure. If err is non-empty
        /// when the data phase would start, all syncing is skipped, and if it is non-empty at the
        /// end, OptimizationDb is skipped. Nothing in execution clears err, so text from an earlier
        /// run on the same instance is still there when the assembly is already installed.
        /// </summary>
        public string err = "";
        /// <summary>
        /// Holds the groups requested by the caller; execution only reads it. With an empty list no
        /// table section runs, but the component check, table creation, the order-database check,
        /// the customer flag request and optimisation still run.
        /// </summary>
        public List<SynchronizationData> Synchronizationdata=new List<SynchronizationData>();
        /// <summary>
        /// Holds the last progress argument built by PostString, which is then handed to the posted
        /// delegate.
        /// </summary>
        private ProgressChangedEventArgs progress = null;
        /// <summary>
        /// Started once at the beginning of the data phase and never reset. time() therefore
        /// reports the total elapsed time of the run so far, not the time of the latest step.
        /// </summary>
        private Stopwatch stw = new Stopwatch();
        /// <summary>
        /// Set from the objjc value in the first row of the second table returned for
        /// WT_USR_T0904_109, and true only when that value reads "1". Because the field is static,
        /// it keeps its last value across runs and instances, and a reply whose table has no rows
        /// leaves it unchanged.
        /// </summary>
        private static bool IsKey = false;
        /// <summary>
        /// Set like IsKey but from the first row of the third table, so only a three-table reply
        /// changes it. It is public and static, so code outside this class can read or overwrite
        /// it.
        /// </summary>
        public static bool IsKhqx=false;
        /// <summary>
        /// 键值是否显示
        /// </summary>
        public static bool IsKeyWordDisplay
        {
            // Read-only view of IsKey for callers outside the class; execution also passes this
            // value to OptimizationDb once the data phase ends.
            get
            {
                return IsKey;
            }
        }

        /// <summary>
        /// Performs one full synchronisation on the worker side of asyncOp. The order of steps
        /// matters. The SQLite assembly check comes first because every later step uses the local
        /// SQLite store. CreateLocalTable.CreateTable runs before any table is written. The
        /// customer flag request comes before the customer sections because they are gated on
        /// IsKey. Each group section catches its own exceptions, so one group failing does not stop
        /// the next. Only exceptions raised outside the sections reach the outer catch, which
        /// deletes the order database file.
        /// </summary>
        public override void execution(AsyncOperation asyncOp)
        {
            //权限数据集
            DataSet tcss = new DataSet();
            // tcss is a DataSet with one table, one column named rowver and one row holding "0".
            // It is passed instead of a local highest-rowver set to the permission and carrier
            // fetches, so those requests do not depend on what is stored locally. Most of those
            // sections also empty their local table before writing the reply.
            DataTable tcss_tab = new DataTable();
            DataColumn tcss_col = new DataColumn();
            tcss_col.ColumnName = "rowver";
            tcss_tab.Columns.Add(tcss_col);
            DataRow tcss_row = tcss_tab.NewRow();
            tcss_row[0] = "0";
            tcss_tab.Rows.Add(tcss_row);
            tcss.Tables.Add(tcss_tab);

            //判断NetFrameWork组件

            PrerequisitesHelper phelper = new PrerequisitesHelper();
            string windir_assembly = Environment.GetEnvironmentVariable("windir") + "\\assembly";
            // The system folder with a trailing slash. Both downloaded files are placed in this
            // folder, and the gacutil command line below is built from it.
            string sysdir = Environment.GetFolderPath(Environment.SpecialFolder.System) + "/";
            // Asks the helper whether the SQLite data assembly with exactly this strong name is
            // installed. Only a missing assembly triggers the download and registration below; a
            // machine that already has it goes straight to the data phase.
            bool isSettedSQLite = phelper.isexistsassembly("System.Data.SQLite, Version=1.0.66.0, Culture=neutral, PublicKeyToken=db937bc2d44ff139");
            // When the assembly is present, none of the download code runs and err keeps whatever
            // text it already held.
            if (!isSettedSQLite)
            {
                // Progress is posted before each slow step, so the caller's display changes before
                // the download begins.
                PostString("正在下载注册器组件", asyncOp);
                //下载注册器
                err = phelper.DownloadFile(new ComponentFile("gacutil.exe", "http://www.downloads.example/uploadfile/", true, sysdir));
                // DownloadFile reports failure by returning text rather than throwing. Any
                // non-empty text ends execution at once and is left in err, so the caller can see
                // why nothing was synced.
                if (!string.IsNullOrEmpty(err))
                {
                    // The failure text is also posted as progress, and then the method returns
                    // before the stopwatch starts or any table is touched.
                    PostString("正在下载注册器失败" + err, asyncOp);
                    return;
                }
                else
                {
                    //下载组件
                    PostString("正在下载数据组件", asyncOp);
                    // The data assembly is downloaded only after the registration tool arrived,
                    // because the registration command below runs that tool from the same folder.
                    err = phelper.DownloadFile(new ComponentFile("System.Data.SQLite.dll", "http://www.downloads.example/uploadfile/", true, sysdir));
                    // A failure here also ends the run, with the registration tool downloaded but
                    // the data assembly missing and unregistered.
                    if (!string.IsNullOrEmpty(err))
                    {
                        PostString("注册数据下载失败" + err, asyncOp);
                        return;
                    }
                    //注册组件
                    string[] strs = new string[] { "gacutil.exe /i " + sysdir + "/System.Data.SQLite.dll" };
                    // The registration command runs through the helper, and the success message
                    // below is posted as soon as Cmd returns, without any further check.
                    phelper.Cmd(strs);
                    // err is empty at this point because both downloads succeeded, so the message
                    // carries no extra text.
                    PostString("组件注册成功" + err, asyncOp);
                }
            }

            // Guards the whole data phase. The try below covers everything inside it, so a failure
            // outside the per-group sections ends up in err and removes the order database file.
            if (string.IsNullOrEmpty(err))
            {
                try
                {
                    // One fetch service and one local writer are used by every section. Each
                    // section reads allWaitingService.Err immediately after its own call and does
                    // not rely on any earlier call's state.
                    AllWaitingSynchronizationDataServerBLL allWaitingService = new AllWaitingSynchronizationDataServerBLL();
                    OperationLocalDataLocalhostBLL localBLL = new OperationLocalDataLocalhostBLL();
                    // getData is shared scratch space that every fetch overwrites, so a section
                    // must finish with its reply before the next fetch runs.
                    DataSet getData = new DataSet();
                    DataSet getNorecord = new DataSet();
                    // sqlHelp is needed only to set the password on a freshly unpacked order
                    // database.
                    TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL sqlHelp = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();

                    // The stopwatch starts here, after the component check, so download and
                    // registration time is not counted in the reported totals.
                    stw.Start();
                    PostString("正在整理本地数据！", asyncOp);
                    // Creates the local tables before any section writes to them. An exception
                    // here skips all syncing and is handled by the outer catch.
                    CreateLocalTable.CreateTable();
                
                    #region 附件整理

                    //初始化
                    string path = ZendazoPublic.GetDataPath();
                    // Name of the packed order database file inside the data path; for example,
                    // DBName "x" gives "x_order.db".
                    string dbname = ZendazoPublic.DBName + "_order.db";
                    // Chooses between two routes. If the order database is missing, it is
                    // downloaded and unpacked, and the per-group sync below runs only when the
                    // download, unpack or password step throws. If the file already exists, the
                    // else branch runs the same per-group sync. A successful download therefore
                    // ends this phase in this run without any group sync.
                    if (!File.Exists(path + dbname))
                    {
                        // The archive name replaces the dots in DBName with underscores, while
                        // dbname keeps them. For example, DBName "a.b" downloads "a_b_order.zip"
                        // and expects it to unpack "a.b_order.db".
                        string file = ZendazoPublic.DBName.Replace(".", "_") + "_order.zip";
                        try
                        {
                            // Fetches the archive from the uploadfile folder under the server
                            // address into the data path, which already ends where the file name
                            // is appended.
                            CommClass.DownLoadFile(wfp.Server.WFPWS_DataSource.getServerUrl() + "/uploadfile/" + file, path);
                            // Unpacks the archive into the same folder and then deletes it, so
                            // only the database file stays behind.
                            CommClass.Decompress(path + file, path);
                            File.Delete(path + file);

                            // Sets the database password. This can run only after decompression,
                            // because the file it opens is created by the unpacking step.
                            sqlHelp.SetDBPassword(path + dbname);

                        }
                        catch (Exception ex)
                        {
                            // Entered only when one of the three steps above threw. From here the
                            // catch performs the group-by-group sync, and each group is gated on
                            // the list containing 全部 or that group's own member.
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商信息))
                            {
                                #region 分销商信息

                                // Each section has its own try with an empty catch. An exception
                                // therefore ends only that section, and its message is not written
                                // to err.
                                try
                                {

                                    //数据附件下载成功时，直接生成表，对分销商进行更新
                                    getData = allWaitingService.GetUSR_T0904_02(localBLL.GetMaxRowverDataSet("WFPUSER_T0102"));
                                    // A failed fetch is signalled by Err on the service, not by an
                                    // exception. On failure the local table is left untouched and
                                    // err is replaced with a message naming this group.
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        // Only a two-table reply is written. Any other table count
                                        // is skipped without a message, and the completion message
                                        // is posted anyway.
                                        if (getData.Tables.Count == 2)
                                        {
                                            // SetTable receives the returned table even when it is
                                            // empty. SynchronousData, which matches rows on objid,
                                            // runs only when rows came back.
                                            localBLL.SetTable("WFPUSER_T0102", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0102", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载分销商信息err：" + allWaitingService.Err;
                                    }
                                    // The completion message is posted whether or not the fetch
                                    // succeeded, and it carries the total run time from time().
                                    PostString("分销商信息整理完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }

                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商分类信息))
                            {
                                #region 分销商分类信息

                                try
                                {
                                    //分销商分类信息
                                    getData = allWaitingService.GetUSR_T0904_02_1(localBLL.GetMaxRowverDataSet("WFPCODE_TD0552"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPCODE_TD0552", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD0552", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载分销商信息err：" + allWaitingService.Err;
                                    }
                                    PostString("分销商分类信息整理完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.员工分销商权限信息))
                            {
                                #region 员工分销商权限
                                try
                                {
                                    //获取员工分销商权限
                                    getData = allWaitingService.GetUSR_T0904_02_2(localBLL.GetMaxRowverDataSet("WFPUSER_T0114"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0114", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                            {
                                                localBLL.SynchronousData("WFPUSER_T0114", getData.Tables[1], "objid");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        err = "加载员工分销商权限err：" + allWaitingService.Err;
                                    }
                                    PostString("员工分销商权限信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销产品牌等级对照表信息))
                            {
                                #region 分销产品牌等级对照表信息

                                try
                                {
                                    //更新分销商牌等级
                                    getData = allWaitingService.GetUSR_T0904_02_3(localBLL.GetMaxRowverDataSet("WFPUSER_T0106"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0106", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0106", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载分销产品牌等级对照err：" + allWaitingService.Err;
                                    }
                                    PostString("分销产品牌等级对照表整理完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商无权品牌表信息))
                            {
                                #region 分销商无权品牌表信息

                                try
                                {
                                    //更新分销商无权品牌
                                    getData = allWaitingService.GetUSR_T0904_02_4(localBLL.GetMaxRowverDataSet("WFPUSER_T0107"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0107", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0107", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载分销商无权品牌表err：" + allWaitingService.Err;
                                    }
                                    PostString("分销商无权品牌表信息整理完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商仓库对照表))
                            {
                                #region 分销商仓库信息对照

                                try
                                {
                                    //更新分销商仓库关系
                                    getData = allWaitingService.GetUSR_T0904_04(localBLL.GetMaxRowverDataSet("WFPUSER_T0110"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0110", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0110", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载分销商仓库对照信息err：" + allWaitingService.Err;
                                    }
                                    PostString("分销商仓库对照信息整理完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }
                            // This group runs before the distributor level table, following the
                            // order of the sections and not the order of the enum.
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商等级价格对照表))
                            {
                                #region 分销商等级价格对照
                                try
                                {
                                    //更新分销商等级价格对照
                                    PostString("正在整理分销商等级价格对照表数据请稍后...", asyncOp);
                                    // maxrowver, which is text, feeds the page-count request, and
                                    // localnew, a DataSet from the same table, feeds each page
                                    // request. Both are read before any page is written, so every
                                    // page request in this run carries the same starting point.
                                    maxrowver = localBLL.GetMaxRowver("WFPUSER_T0316");
                                    DataSet localnew = localBLL.GetMaxRowverDataSet("WFPUSER_T0316");
                                    // Returns the paging summary. The first row of its second
                                    // table must hold 总记录, 显示条数 and 总页数; otherwise the indexer or
                                    // Convert.ToInt32 throws and the section's catch ends the
                                    // section.
                                    DataSet getdata = allWaitingService.GetUSR_T0904_40_1(maxrowver);
                                    // If the summary fetch fails, nothing is written and, unlike
                                    // the customer paged sections, err is not set here.
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        DataRow row = getdata.Tables[1].Rows[0];
                                        int zjl = 0, xstj = 0, zys = 0;
                                        // 总记录 is used only in messages, 显示条数 is the page size sent
                                        // with each request, and 总页数 bounds the loop.
                                        zjl = Convert.ToInt32(row["总记录"]);
                                        xstj = Convert.ToInt32(row["显示条数"]);
                                        zys = Convert.ToInt32(row["总页数"]);
                                        // Pages are requested from index 0 up to 总页数 minus 1. With
                                        // 总页数 at 0, no page is fetched and only the completion
                                        // message is posted. A failing page sets err, but the loop
                                        // still goes on to the next page.
                                        for (int yy = 0; yy < zys; yy++)
                                        {
                                            // Each page request carries the same localnew set, the
                                            // zero-based page index and the page size.
                                            getData = allWaitingService.GetUSR_T0904_40(localnew, yy, xstj);
                                            if (string.IsNullOrEmpty(allWaitingService.Err))
                                            {
                                                if (getData.Tables.Count == 2)
                                                {
                                                    // Each page's rows are written as soon as they
                                                    // arrive, so a run that stops part-way keeps the
                                                    // pages already stored.
                                                    localBLL.SetTable("WFPUSER_T0316", getData.Tables[1]);
                                                    if (getData.Tables[1].Rows.Count > 0)
                                                        localBLL.SynchronousData("WFPUSER_T0316", getData.Tables[1], "objid");
                                                }
                                            }
                                            else
                                            {
                                                err = "加载分销商等级价格对照err：" + allWaitingService.Err;
                                            }
                                            // Reports pages done times page size. For example, 总记录
                                            // 2500 with 显示条数 1000 and 总页数 3 gives messages of
                                            // 1000, 2000 and 3000, so the last figure can be
                                            // higher than the total.
                                            PostString("共" + zjl + "条数据已整理更新" + (yy+1)*xstj + " " + time(), asyncOp);
                                            // Sleep(0) gives up the rest of the thread's time
                                            // slice, so other ready threads can run between pages.
                                            System.Threading.Thread.Sleep(0);
                                        }
                                    }
                                    PostString("分销商等级价格对照表整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商等级对照表))
                            {
                                #region 分销商等级对照表信息
                                try
                                {
                                    //更新分销商等级
                                    getData = allWaitingService.GetUSR_T0904_02_5(localBLL.GetMaxRowverDataSet("WFPCODE_TD0501"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPCODE_TD0501", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD0501", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载分销商等级对照err：" + allWaitingService.Err;
                                    }
                                    PostString("分销商等级对照表信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.仓库信息))
                            {
                                #region 仓库信息
                                try
                                {
                                    //更新库房信息
                                    getData = allWaitingService.GetUSR_T0904_06(localBLL.GetMaxRowverDataSet("WFPUSER_T0401"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0401", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0401", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载仓库信息整理err：" + allWaitingService.Err;
                                    }
                                    PostString("仓库信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.操作员仓库对照表))
                            {
                                #region 操作员仓库对照表
                                try
                                {
                                    //操作员仓库对照表
                                    getData = allWaitingService.GetUSR_T0904_06_1(tcss);
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            // The table is emptied only after a good two-table
                                            // reply, so a failed fetch keeps the previous local
                                            // rows instead of leaving the table empty.
                                            localBLL.DeleteTable("WFPUSER_T1104");
                                            localBLL.SetTable("WFPUSER_T1104", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T1104", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载操作员仓库对照err：" + allWaitingService.Err;
                                    }
                                    PostString("操作员仓库对照表整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.物流公司))
                            {
                                #region 物流公司
                                try
                                {
                                    //物流公司
                                    getData = allWaitingService.GetUSR_T0904_10(tcss);
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {

                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPCODE_TD0006", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD0006", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载物流公司err：" + allWaitingService.Err;
                                    }
                                    PostString("物流公司整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.快递用户权限表))
                            {
                                #region 物流公司快递用户权限表
                                try
                                {
                                    //物流公司快递用户权限表
                                    getData = allWaitingService.GetUSR_T0904_56(tcss);
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {

                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.DeleteTable("WFPUSER_T1113");
                                            localBLL.SetTable("WFPUSER_T1113", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T1113", getData.Tables[1], "objid");


                                        }
                                    }
                                    else
                                    {
                                        err = "加载物流公司用户权限err：" + allWaitingService.Err;
                                    }
                                    PostString("物流公司用户权限整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.区运费表))
                            {
                                #region 区运费表
                                try
                                {
                                    //区运费表 
                                    getData = allWaitingService.GetUSR_T0904_42(localBLL.GetMaxRowverDataSet("WFPUSER_T0422"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0422", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0422", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载区运费err：" + allWaitingService.Err;
                                    }
                                    PostString("区运费表整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.区域划分表))
                            {
                                #region 区域划分
                                try
                                {
                                    //区域划分
                                    getData = allWaitingService.GetUSR_T0904_44(localBLL.GetMaxRowverDataSet("WFPUSER_T0424"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0424", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0424", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载区域划分err：" + allWaitingService.Err;
                                    }
                                    PostString("区域划分表整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.运费分段表))
                            {
                                #region 运费分段表
                                try
                                {
                                    //运费分段表
                                    getData = allWaitingService.GetUSR_T0904_46(localBLL.GetMaxRowverDataSet("WFPUSER_T0423"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0423", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0423", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载运费分段err：" + allWaitingService.Err;
                                    }
                                    PostString("运费分段表整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.店铺设置表))
                            {
                                #region 店铺信息
                                try
                                {
                                    //店铺
                                    getData = allWaitingService.GetUSR_T0904_12(localBLL.GetMaxRowverDataSet("WFPUSER_T0527"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0527", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0527", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载店铺err：" + allWaitingService.Err;
                                    }
                                    PostString("店铺信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.店铺用户权限表))
                            {
                                #region 店铺用户权限表
                                try
                                {
                                    //店铺用户权限表
                                    getData = allWaitingService.GetUSR_T0904_08_54(tcss);
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {

                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.DeleteTable("WFPUSER_T1109");
                                            localBLL.SetTable("WFPUSER_T1109", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T1109", getData.Tables[1], "objid");


                                        }
                                    }
                                    else
                                    {
                                        err = "加载店铺用户权限表err：" + allWaitingService.Err;
                                    }
                                    PostString("店铺用户权限表信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.发票类型))
                            {
                                #region 发票类型
                                try
                                {
                                    //发票类型
                                    getData = allWaitingService.GetUSR_T0904_14(localBLL.GetMaxRowverDataSet("WFPCODE_TD0601"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPCODE_TD0601", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD0601", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载发票类型err：" + allWaitingService.Err;
                                    }
                                    PostString("发票类型整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.产品相关))
                            {
                                #region 产品信息
                                // One try covers four fetches in a row: categories, products,
                                // product details with their checks, and then brands. An exception
                                // in any of them skips the rest of this group and is not written
                                // to err.
                                try
                                {
                                    //产品分类
                                    getData = allWaitingService.GetUSR_T0904_28(localBLL.GetMaxRowverDataSet("WFPUSER_T1301"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T1301", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T1301", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载产品分类err：" + allWaitingService.Err;
                                    }
                                    PostString("产品分类整理完成！" + time(), asyncOp);
                                    //产品信息
                                    getData = allWaitingService.GetUSR_T0904_30(localBLL.GetMaxRowverDataSet("WFPUSER_T0301"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0301", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0301", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载产品err：" + allWaitingService.Err;
                                    }
                                    PostString("产品信息整理完成！" + time(), asyncOp);
                                    //产品明细
                                    getData = allWaitingService.GetUSR_T0904_32(localBLL.GetMaxRowverDataSet("WFPUSER_T0304"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        // The check below sits outside this count test, so it runs
                                        // after any successful fetch, even when the reply had a
                                        // different number of tables.
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0304", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0304", getData.Tables[1], "objid");
                                        }

                                            #region 产品明细验证

                                            // Reconciles local product rows against the server.
                                            // Local values are sent up, and any values that come
                                            // back in the server's second table are deleted
                                            // locally. The check's own empty catch keeps a failed
                                            // check from stopping the brand fetch that follows.
                                            try
                                            {

                                                #region 本地产品验证
                                                //本地产品明细条码
                                                WFPUSER_T0304LocalhostBLL product = new WFPUSER_T0304LocalhostBLL();
                                                // Local product detail numbers are wrapped in a
                                                // DataSet because the server call takes one. The
                                                // DataTable is added as it is, and ADO.NET throws if
                                                // a table already belongs to another DataSet.
                                                DataTable localdetail = product.GetProductDetailNumber();
                                                DataSet dsIn = new DataSet();
                                                dsIn.Tables.Add(localdetail);

                                                //本地产品条码
                                                DataTable localtab = product.GetProductlNumber();
                                                DataSet dsIn2 = new DataSet();
                                                dsIn2.Tables.Add(localtab);
                                                #endregion

                                                #region 服务器产品验证

                                                //是否存在产品明细未下载，临时解决bug
                                                WFPUSER_T0304ServerBLL serpro = new WFPUSER_T0304ServerBLL();
                                                // The server answers with a set whose second table's
                                                // first column lists the values to remove. A null
                                                // set, fewer than two tables or no rows all leave
                                                // the list empty.
                                                DataSet dsOut = serpro.SelectProductDetailNumber(dsIn);
                                                StringBuilder detailspc = new StringBuilder();
                                                // serpro.Err guards only the list building. When it
                                                // is set, the list stays empty and nothing is
                                                // deleted.
                                                if (string.IsNullOrEmpty(serpro.Err))
                                                {
                                                    if (dsOut != null && dsOut.Tables.Count > 1 && dsOut.Tables[1].Rows.Count > 0)
                                                    {
                                                        for (int jj = 0; jj < dsOut.Tables[1].Rows.Count; jj++)
                                                        {
                                                            // Each value is trimmed, its single quotes are
                                                            // doubled, and it is wrapped in quotes followed by a
                                                            // comma; for example, O'B becomes 'O''B',.
                                                            string spc = dsOut.Tables[1].Rows[jj][0].ToString().Trim();
                                                            detailspc.Append(string.Format("'{0}',", spc.Replace("'", "''")));
                                                        }
                                                    }
                                                }
                                                // Deletes only when at least one value was
                                                // collected. The Substring drops the final comma, so
                                                // 'A','B', becomes 'A','B'.
                                                if (detailspc.ToString() != "")
                                                {
                                                    int flag = 0;
                                                    flag = product.DeleteProductDetailNumber(detailspc.ToString().Substring(0, detailspc.ToString().Length - 1));
                                                }

                                                //产品数量方式验证
                                                DataSet prodictnum = serpro.SelectProductNumber(dsIn2);
                                                StringBuilder protb = new StringBuilder();
                                                if (string.IsNullOrEmpty(serpro.Err))
                                                {
                                                    if (prodictnum != null && prodictnum.Tables.Count > 1 && prodictnum.Tables[1].Rows.Count > 0)
                                                    {
                                                        for (int jj = 0; jj < prodictnum.Tables[1].Rows.Count; jj++)
                                                        {
                                                            string spc = prodictnum.Tables[1].Rows[jj][0].ToString().Trim();
                                                            protb.Append(string.Format("'{0}',", spc.Replace("'", "''")));
                                                        }
                                                    }
                                                }
                                                // An empty list from an error, a missing table or no
                                                // rows skips the delete, exactly as for the detail
                                                // numbers.
                                                if (protb.ToString() != "")
                                                {
                                                    int flag = 0;
                                                    flag = product.DeleteProductNumber(protb.ToString().Substring(0, protb.ToString().Length - 1));
                                                }

                                                #endregion
                                            }
                                            catch { }


                                            #endregion
                                    }
                                    else
                                    {
                                        // Only a failed detail fetch reaches this line, and that
                                        // failure also skips the reconciliation above.
                                        err = "加载产品明细err：" + allWaitingService.Err;
                                    }
                                    PostString("产品明细信息整理完成！" + time(), asyncOp);
                                    //产品品牌
                                    getData = allWaitingService.GetUSR_T0904_34(localBLL.GetMaxRowverDataSet("WFPCODE_TD0502"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPCODE_TD0502", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD0502", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载产品品牌err：" + allWaitingService.Err;
                                    }
                                    PostString("产品品牌整理完成！" + time(), asyncOp);
                                    
                                }
                                catch { }


                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.产品库存信息表))
                            {
                                #region 产品库存信息表
                                // This section writes before it checks, so its order of steps
                                // differs from the standard step.
                                try
                                {
                                    //产品库存信息表
                                    PostString("开始整理！产品库存数据 " + time(), asyncOp);
                                    // Stock rows for WFPUSER_T0310 are fetched and written before
                                    // Err and the table count are checked. A reply without a
                                    // second table throws at the indexer, and the section's catch
                                    // ends it without setting err.
                                    getData = allWaitingService.GetUSR_T0904_36(localBLL.GetMaxRowverDataSet("WFPUSER_T0310"));
                                    localBLL.SetTable("WFPUSER_T0310", getData.Tables[1]);

                                    // SynchronousData still matches rows on objid and runs only
                                    // when rows came back, just as in the other sections.
                                    if (getData.Tables[1].Rows.Count > 0)
                                    {
                                        //由于服务没有做产品库存删除条款，现在更新下载后，先进行产品库存对比，如若本地多余则删除
                                        localBLL.SynchronousData("WFPUSER_T0310", getData.Tables[1], "objid");
                                    }
                                    // Err is read only at this point. It decides whether the local
                                    // objid reconciliation runs and whether err is set.
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            #region 产品库存验证
                                            try
                                            {

                                                WFPUSER_T0304LocalhostBLL product = new WFPUSER_T0304LocalhostBLL();
                                                // Local product objids are sent to the server, and
                                                // the values it returns in its second table are
                                                // deleted locally through DeleteProductObjid. The
                                                // same quoting and trailing-comma trim as in the
                                                // product checks is used, for example 'A','B'.
                                                DataTable getByObjidLocalhost = product.SelectProductObjid();
                                                DataSet dsIn = new DataSet();
                                                dsIn.Tables.Add(getByObjidLocalhost);

                                                //是否存在产品明细未下载，临时解决bug
                                                WFPUSER_T0304ServerBLL serpro = new WFPUSER_T0304ServerBLL();
                                                DataSet dsOut = serpro.SelectProductObjid(dsIn);
                                                StringBuilder detailspc = new StringBuilder();
                                                if (string.IsNullOrEmpty(serpro.Err))
                                                {
                                                    if (dsOut != null && dsOut.Tables.Count > 1 && dsOut.Tables[1].Rows.Count > 0)
                                                    {
                                                        for (int jj = 0; jj < dsOut.Tables[1].Rows.Count; jj++)
                                                        {
                                                            string spc = dsOut.Tables[1].Rows[jj][0].ToString().Trim();
                                                            detailspc.Append(string.Format("'{0}',", spc.Replace("'", "''")));
                                                        }
                                                    }
                                                }
                                                // An empty reply or a server error leaves the list
                                                // empty and skips the delete.
                                                if (detailspc.ToString() != "")
                                                {
                                                    int flag = 0;
                                                    flag = product.DeleteProductObjid(detailspc.ToString().Substring(0, detailspc.ToString().Length - 1));
                                                }
                                            }
                                            catch { }
                                            #endregion
                                        }
                                    }
                                    else
                                    {
                                        err = "加载产品库存err：" + allWaitingService.Err;
                                    }
                                    PostString("产品库存信息整理完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.产品库存显示方式表))
                            {
                                #region 产品库存显示方式表
                                try
                                {
                                    //产品库存显示方式表
                                    getData = allWaitingService.GetUSR_T0904_37(localBLL.GetMaxRowverDataSet("WFPCODE_TD0549"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPCODE_TD0549", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD0549", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载产品库存显示方式err：" + allWaitingService.Err;
                                    }
                                    PostString("产品库存显示方式信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.组合套装相关产品))
                            {
                                #region 组合套装相关产品
                                try
                                {
                                    //组合套装相关产品
                                    getData = allWaitingService.GetUSR_T0904_39(localBLL.GetMaxRowverDataSet("WFPUSER_T0306"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {

                                        if (getData.Tables.Count == 2)
                                        {

                                            localBLL.SetTable("WFPUSER_T0306", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0306", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载组合套装相关产品err：" + allWaitingService.Err;
                                    }
                                    PostString("组合套装相关产品整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.系统参数信息表))
                            {
                                #region 系统参数信息表
                                try
                                {
                                    //系统参数信息表
                                    getData = allWaitingService.GetUSR_T0904_38(localBLL.GetMaxRowverDataSet("WFPCODE_TD0504"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPCODE_TD0504", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD0504", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载系统参数err：" + allWaitingService.Err;
                                    }
                                    PostString("系统参数信息整理完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }
                            //获取客户等级
                            DataSet dskehu = new DataSet();
                            // Reads the flags that gate the customer groups. The request is made
                            // on every run, whatever Synchronizationdata holds, and an empty
                            // DataSet is sent as its argument.
                            dskehu = allWaitingService.GetDataSourceByObjname("WT_USR_T0904_109", new DataSet());
                            if (string.IsNullOrEmpty(allWaitingService.Err))
                            {
                                // Accepts a two- or three-table reply. The second table's first
                                // row sets IsKey and the third table's first row sets IsKhqx; a
                                // missing or empty table leaves the matching flag at its previous
                                // static value.
                                if (dskehu != null && dskehu.Tables.Count == 2 || dskehu.Tables.Count == 3)
                                {
                                    if (dskehu.Tables.Count > 1)
                                    {
                                        if (dskehu.Tables[1].Rows.Count > 0)
                                        {
                                            // Only the exact text "1" in objjc means true; any
                                            // other value, including an empty one, sets false.
                                            if (dskehu.Tables[1].Rows[0]["objjc"].ToString()=="1")
                                                IsKey = true;
                                            else
                                                IsKey = false;
                                        }
                                    }

                                    // Only a three-table reply can change IsKhqx; with two tables
                                    // it keeps whatever an earlier run left.
                                    if (dskehu.Tables.Count > 2)
                                    {
                                        if (dskehu.Tables[2].Rows.Count > 0)
                                        {
                                            if (dskehu.Tables[2].Rows[0]["objjc"].ToString() == "1")
                                                IsKhqx = true;
                                            else
                                                IsKhqx = false;
                                        }
                                    }
                                }
                                //如果是厂商客户权限
                                if (IsKey)
                                {
                                    // The customer groups run only when IsKey is true after the
                                    // read above. With IsKey false, even 全部 leaves the customer
                                    // tables untouched, and a failed flag request skips them
                                    // whatever the flag holds.
                                    if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户等级价格对照表))
                                    {
                                        #region 客户等级价格对照表
                                        try
                                        {
                                            // Paged like the distributor price table, here for
                                            // WFPUSER_T0314. This message warns that the wait may
                                            // be long before the summary request goes out.
                                            PostString("正在整理客户等级价格对照数据请稍后，此操作有可能会等几分钟！", asyncOp);
                                            maxrowver = localBLL.GetMaxRowver("WFPUSER_T0314");
                                            DataSet localnew = localBLL.GetMaxRowverDataSet("WFPUSER_T0314");
                                            // The summary request uses the maxrowver text, and
                                            // each page then goes out with the localnew set taken
                                            // from the same table.
                                            DataSet getdata = allWaitingService.GetUSR_T0904_09_1(maxrowver);
                                            if (string.IsNullOrEmpty(allWaitingService.Err))
                                            {
                                                // Reading the first row of the second table throws
                                                // when the summary has no rows, and the section's
                                                // catch then ends the section.
                                                DataRow row = getdata.Tables[1].Rows[0];
                                                int zjl = 0, xstj = 0, zys = 0;
                                                zjl = Convert.ToInt32(row["总记录"]);
                                                xstj = Convert.ToInt32(row["显示条数"]);
                                                zys = Convert.ToInt32(row["总页数"]);
                                                // The loop runs 总页数 times with zero-based indexes.
                                                // For example, 总页数 4 requests pages 0, 1, 2 and 3,
                                                // each holding up to 显示条数 rows.
                                                for (int yy = 0; yy < zys; yy++)
                                                {
                                                    getData = allWaitingService.GetUSR_T0904_09(localnew, yy, xstj);
                                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                                    {
                                                        if (getData.Tables.Count == 2)
                                                        {
                                                            localBLL.SetTable("WFPUSER_T0314", getData.Tables[1]);
                                                            if (getData.Tables[1].Rows.Count > 0)
                                                                localBLL.SynchronousData("WFPUSER_T0314", getData.Tables[1], "objid");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A failed page sets err, and the next page is still
                                                        // requested.
                                                        err = "加载客户等级价格对照err：" + allWaitingService.Err;
                                                    }
                                                    PostString("共" + zjl + "条数据已整理更新" + (yy + 1) * xstj + " " + time(), asyncOp);
                                                    System.Threading.Thread.Sleep(0);
                                                }
                                            }
                                            else
                                            {
                                                // The summary failure is recorded here, so a failed
                                                // customer price request also keeps OptimizationDb
                                                // from running.
                                                err = "加载客户等级价格对照err：" + allWaitingService.Err;
                                            }
                                            PostString("客户等级价格对照数据整理完成！" + time(), asyncOp);
                                        }
                                        catch { }
                                        #endregion
                                    }
                                    if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户分类信息表))
                                    {
                                        #region 客户分类信息表
                                        try
                                        {
                                            // Same incremental step for WFPUSER_C0101, run only
                                            // under IsKey.
                                            getData = allWaitingService.GetUSR_T0904_08_2(localBLL.GetMaxRowverDataSet("WFPUSER_C0101"));
                                            if (string.IsNullOrEmpty(allWaitingService.Err))
                                            {
                                                if (getData.Tables.Count == 2)
                                                {
                                                    localBLL.SetTable("WFPUSER_C0101", getData.Tables[1]);
                                                    if (getData.Tables[1].Rows.Count > 0)
                                                        localBLL.SynchronousData("WFPUSER_C0101", getData.Tables[1], "objid");
                                                }
                                            }
                                            else
                                            {
                                                err = "加载客户分类err：" + allWaitingService.Err;
                                            }
                                            PostString("客户分类信息整理完成！" + time(), asyncOp);
                                        }
                                        catch { }
                                        #endregion
                                    }
                                    if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户等级信息表))
                                    {
                                        #region 客户等级信息表
                                        try
                                        {
                                            // Same incremental step for WFPUSER_C0110, run only
                                            // under IsKey.
                                            getData = allWaitingService.GetUSR_T0904_08_3(localBLL.GetMaxRowverDataSet("WFPUSER_C0110"));
                                            if (string.IsNullOrEmpty(allWaitingService.Err))
                                            {
                                                if (getData.Tables.Count == 2)
                                                {
                                                    localBLL.SetTable("WFPUSER_C0110", getData.Tables[1]);
                                                    if (getData.Tables[1].Rows.Count > 0)
                                                        localBLL.SynchronousData("WFPUSER_C0110", getData.Tables[1], "objid");

                                                }
                                            }
                                            else
                                            {
                                                err = "加载客户等级err：" + allWaitingService.Err;
                                            }
                                            PostString("客户等级信息整理完成！" + time(), asyncOp);
                                        }
                                        catch { }
                                        #endregion
                                    }
                                    if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户分类用户权限表))
                                    {
                                        #region 客户分类用户权限表
                                        try
                                        {
                                            // Full reload of WFPUSER_C0102 using tcss, with the
                                            // local table emptied only after a two-table reply.
                                            getData = allWaitingService.GetUSR_T0904_08_52(tcss);
                                            if (string.IsNullOrEmpty(allWaitingService.Err))
                                            {

                                                if (getData.Tables.Count == 2)
                                                {
                                                    localBLL.DeleteTable("WFPUSER_C0102");
                                                    localBLL.SetTable("WFPUSER_C0102", getData.Tables[1]);
                                                    if (getData.Tables[1].Rows.Count > 0)
                                                        localBLL.SynchronousData("WFPUSER_C0102", getData.Tables[1], "objid");

                                                }
                                            }
                                            else
                                            {
                                                err = "加载客户分类用户权限err：" + allWaitingService.Err;
                                            }
                                            PostString("客户分类用户权限信息整理完成！" + time(), asyncOp);
                                        }
                                        catch { }
                                        #endregion
                                    }
                                    if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户信息))
                                    {
                                        #region 客户信息
                                        try
                                        {
                                            // getData is replaced with an empty set and a
                                            // collection is forced before the largest group. This
                                            // frees the data sets left by earlier sections before
                                            // the customer pages arrive.
                                            getData = new DataSet();
                                            GC.Collect();
                                            PostString("正在整理客户数据请稍后，此操作有可能会等几分钟！", asyncOp);
                                            // Paged download of WFPUSER_C1103, with the same
                                            // summary-then-pages flow as the price tables.
                                            maxrowver = localBLL.GetMaxRowver("WFPUSER_C1103");
                                            DataSet localnew = localBLL.GetMaxRowverDataSet("WFPUSER_C1103");
                                            DataSet getdata = allWaitingService.GetUSR_T0904_08_1(maxrowver);
                                            if (string.IsNullOrEmpty(allWaitingService.Err))
                                            {
                                                DataRow row = getdata.Tables[1].Rows[0];
                                                int zjl = 0, xstj = 0, zys = 0;
                                                zjl = Convert.ToInt32(row["总记录"]);
                                                xstj = Convert.ToInt32(row["显示条数"]);
                                                zys = Convert.ToInt32(row["总页数"]);
                                                for (int yy = 0; yy < zys; yy++)
                                                {
                                                    // Each page is requested with the localnew set, the
                                                    // page index and 显示条数, and it replaces getData, so
                                                    // only one page is held at a time.
                                                    getData = allWaitingService.GetUSR_T0904_08(localnew, yy, xstj);
                                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                                    {
                                                        if (getData.Tables.Count == 2)
                                                        {
                                                            localBLL.SetTable("WFPUSER_C1103", getData.Tables[1]);
                                                            if (getData.Tables[1].Rows.Count > 0)
                                                            {
                                                                localBLL.SynchronousData("WFPUSER_C1103", getData.Tables[1], "objid");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        err = "加载客户err：" + allWaitingService.Err;
                                                    }
                                                    PostString("共" + zjl + "条数据已整理更新" + (yy + 1) * xstj + " " + time(), asyncOp);
                                                    System.Threading.Thread.Sleep(0);
                                                }
                                            }
                                            else
                                            {
                                                err = "加载客户err：" + allWaitingService.Err;
                                            }
                                            PostString("客户信息整理完成！" + time(), asyncOp);
                                            // A second collection after the last page frees the
                                            // page sets; only this route forces collections.
                                            GC.Collect();
                                        }
                                        catch { }
                                        #endregion
                                    }
                                }
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.促销活动设置))
                            {
                                #region 促销活动设置
                                try
                                {
                                    //更新促销活动
                                    getData = allWaitingService.GetUSR_T0904_16(localBLL.GetMaxRowverDataSet("WFPUSER_T0701"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0701", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0701", getData.Tables[1], "objid");

                                        }
                                    }
                                    else
                                    {
                                        err = "加载促销活动设置err：" + allWaitingService.Err;
                                    }
                                    PostString("加载促销活动设置信息整理完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.促销产品表))
                            {
                                #region 促销产品表
                                try
                                {
                                    //更新促销产品
                                    getData = allWaitingService.GetUSR_T0904_18(localBLL.GetMaxRowverDataSet("WFPUSER_T0702"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0702", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0702", getData.Tables[1], "objid");
                                        }
                                    }
                                    else
                                    {
                                        err = "加载促销产品err：" + allWaitingService.Err;
                                    }
                                    PostString("加载促销产品表信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.促销赠品表))
                            {
                                #region 促销赠品表
                                try
                                {
                                    //更新促销赠品
                                    getData = allWaitingService.GetUSR_T0904_20(localBLL.GetMaxRowverDataSet("WFPUSER_T0703"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0703", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0703", getData.Tables[1], "objid");

                                        }
                                    }
                                    else
                                    {
                                        err = "加载促销赠品err：" + allWaitingService.Err;
                                    }
                                    PostString("促销赠品表信息整理完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.本地订购数据结构初始化))
                            {
                                #region 本地订购数据结构初始化
                                try
                                {
                                    //更新订单空数据
                                    getData = allWaitingService.GetUSR_T0904_22();
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0404", getData.Tables[1]);
                                        }
                                    }
                                    else
                                    {
                                        err = "加载订购数据结构err：" + allWaitingService.Err;
                                    }
                                    PostString("本地订购数据结构初始化完成！" + time(), asyncOp);
                                }
                                catch { }

                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.本地订购明细数据结构初始化))
                            {
                                #region 本地订购明细数据结构初始化
                                try
                                {
                                    //更新订单明细空数据
                                    getData = allWaitingService.GetUSR_T0904_24();
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0408", getData.Tables[1]);

                                        }
                                    }
                                    PostString("本地订购明细数据结构初始化完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.省市信息))
                            {
                                #region 更新省市信息
                                try
                                {
                                    //省市信息
                                    getData = allWaitingService.GetUSR_T0904_26(localBLL.GetMaxRowverDataSet("WFPUSER_T1121"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T1121", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T1121", getData.Tables[1], "objid");

                                        }
                                    }
                                    PostString("省市信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.公司信息表))
                            {
                                #region 公司信息表
                                try
                                {
                                    //公司信息表
                                    getData = allWaitingService.GetUSR_T0904_48(localBLL.GetMaxRowverDataSet("WFPUSER_T0101"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T0101", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T0101", getData.Tables[1], "objid");

                                        }
                                    }
                                    PostString("公司信息表整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.支付方式))
                            {
                                #region 支付方式
                                try
                                {
                                    //支付方式
                                    getData = allWaitingService.GetUSR_T0904_50(localBLL.GetMaxRowverDataSet("WFPCODE_tD0510"));
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        if (getData.Tables.Count == 2)
                                        {
                                            localBLL.SetTable("WFPCODE_tD0510", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_tD0510", getData.Tables[1], "objid");

                                        }
                                    }
                                    PostString("支付方式信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                            if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.自定义属性))
                            {
                                #region 自定义属性
                                // Ten local highest-rowver sets go in one request, in the order
                                // WFPUSER_T1304 and then WFPCODE_TD1321 to TD1329. The reply's
                                // tables 1 to 10 are mapped back in that same order.
                                try
                                {
                                    //自定义属性
                                    getData = allWaitingService.GetUSR_T0904_60(localBLL.GetMaxRowverDataSet("WFPUSER_T1304"),
                                        localBLL.GetMaxRowverDataSet("WFPCODE_TD1321"),
                                        localBLL.GetMaxRowverDataSet("WFPCODE_TD1322"),
                                        localBLL.GetMaxRowverDataSet("WFPCODE_TD1323"),
                                        localBLL.GetMaxRowverDataSet("WFPCODE_TD1324"),
                                        localBLL.GetMaxRowverDataSet("WFPCODE_TD1325"),
                                        localBLL.GetMaxRowverDataSet("WFPCODE_TD1326"),
                                        localBLL.GetMaxRowverDataSet("WFPCODE_TD1327"),
                                        localBLL.GetMaxRowverDataSet("WFPCODE_TD1328"),
                                        localBLL.GetMaxRowverDataSet("WFPCODE_TD1329"));
                                    // One Err check covers all ten tables, so a failed request
                                    // writes none of them.
                                    if (string.IsNullOrEmpty(allWaitingService.Err))
                                    {
                                        // Each target is written only when the reply is long
                                        // enough to reach its table. For example, a four-table
                                        // reply updates WFPUSER_T1304, TD1321 and TD1322 and
                                        // leaves TD1323 to TD1329 alone, and the reply's first
                                        // table is never written.
                                        if (getData.Tables.Count >= 2)
                                        {
                                            localBLL.SetTable("WFPUSER_T1304", getData.Tables[1]);
                                            if (getData.Tables[1].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPUSER_T1304", getData.Tables[1], "objid");
                                        }
                                        if (getData.Tables.Count >= 3)
                                        {
                                            localBLL.SetTable("WFPCODE_TD1321", getData.Tables[2]);
                                            if (getData.Tables[2].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD1321", getData.Tables[2], "objid");
                                        }
                                        if (getData.Tables.Count >= 4)
                                        {
                                            localBLL.SetTable("WFPCODE_TD1322", getData.Tables[3]);
                                            if (getData.Tables[3].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD1322", getData.Tables[3], "objid");
                                        }
                                        if (getData.Tables.Count >= 5)
                                        {
                                            localBLL.SetTable("WFPCODE_TD1323", getData.Tables[4]);
                                            if (getData.Tables[4].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD1323", getData.Tables[4], "objid");
                                        }
                                        if (getData.Tables.Count >= 6)
                                        {
                                            localBLL.SetTable("WFPCODE_TD1324", getData.Tables[5]);
                                            if (getData.Tables[5].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD1324", getData.Tables[5], "objid");
                                        }
                                        if (getData.Tables.Count >= 7)
                                        {
                                            localBLL.SetTable("WFPCODE_TD1325", getData.Tables[6]);
                                            if (getData.Tables[6].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD1325", getData.Tables[6], "objid");
                                        }
                                        if (getData.Tables.Count >= 8)
                                        {
                                            localBLL.SetTable("WFPCODE_TD1326", getData.Tables[7]);
                                            if (getData.Tables[7].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD1326", getData.Tables[7], "objid");

                                        }
                                        if (getData.Tables.Count >= 9)
                                        {
                                            localBLL.SetTable("WFPCODE_TD1327", getData.Tables[8]);
                                            if (getData.Tables[8].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD1327", getData.Tables[8], "objid");

                                        }
                                        if (getData.Tables.Count >= 10)
                                        {
                                            localBLL.SetTable("WFPCODE_TD1328", getData.Tables[9]);
                                            if (getData.Tables[9].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD1328", getData.Tables[9], "objid");

                                        }
                                        if (getData.Tables.Count >= 11)
                                        {
                                            localBLL.SetTable("WFPCODE_TD1329", getData.Tables[10]);
                                            if (getData.Tables[10].Rows.Count > 0)
                                                localBLL.SynchronousData("WFPCODE_TD1329", getData.Tables[10], "objid");

                                        }
                                    }
                                    else
                                    {
                                        err = "加载产品库存显示方式err：" + allWaitingService.Err;
                                    }
                                    PostString("自定义属性信息整理完成！" + time(), asyncOp);
                                }
                                catch { }
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        // The order database already exists, so every later run takes this route.
                        // It repeats the groups of the catch route in the same order, with the
                        // same gates and the same table names.
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商信息))
                        {
                            #region 分销商信息

                            try
                            {

                                //数据附件下载成功时，直接生成表，对分销商进行更新
                                getData = allWaitingService.GetUSR_T0904_02(localBLL.GetMaxRowverDataSet("WFPUSER_T0102"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0102", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0102", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载分销商信息err：" + allWaitingService.Err;
                                }
                                PostString("分销商信息整理完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }

                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商分类信息))
                        {
                            #region 分销商分类信息

                            try
                            {
                                //分销商分类信息
                                getData = allWaitingService.GetUSR_T0904_02_1(localBLL.GetMaxRowverDataSet("WFPCODE_TD0552"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPCODE_TD0552", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD0552", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载分销商信息err：" + allWaitingService.Err;
                                }
                                PostString("分销商分类信息整理完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.员工分销商权限信息))
                        {
                            #region 员工分销商权限
                            try
                            {
                                //获取员工分销商权限
                                getData = allWaitingService.GetUSR_T0904_02_2(localBLL.GetMaxRowverDataSet("WFPUSER_T0114"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0114", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                        {
                                            localBLL.SynchronousData("WFPUSER_T0114", getData.Tables[1], "objid");
                                        }
                                    }
                                }
                                else
                                {
                                    err = "加载员工分销商权限err：" + allWaitingService.Err;
                                }
                                PostString("员工分销商权限信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销产品牌等级对照表信息))
                        {
                            #region 分销产品牌等级对照表信息

                            try
                            {
                                //更新分销商牌等级
                                getData = allWaitingService.GetUSR_T0904_02_3(localBLL.GetMaxRowverDataSet("WFPUSER_T0106"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0106", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0106", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载分销产品牌等级对照err：" + allWaitingService.Err;
                                }
                                PostString("分销产品牌等级对照表整理完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商无权品牌表信息))
                        {
                            #region 分销商无权品牌表信息

                            try
                            {
                                //更新分销商无权品牌
                                getData = allWaitingService.GetUSR_T0904_02_4(localBLL.GetMaxRowverDataSet("WFPUSER_T0107"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0107", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0107", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载分销商无权品牌表err：" + allWaitingService.Err;
                                }
                                PostString("分销商无权品牌表信息整理完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商仓库对照表))
                        {
                            #region 分销商仓库信息对照

                            try
                            {
                                //更新分销商仓库关系
                                getData = allWaitingService.GetUSR_T0904_04(localBLL.GetMaxRowverDataSet("WFPUSER_T0110"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0110", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0110", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载分销商仓库对照信息err：" + allWaitingService.Err;
                                }
                                PostString("分销商仓库对照信息整理完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商等级价格对照表))
                        {
                            #region 分销商等级价格对照
                            try
                            {
                                //更新分销商等级价格对照
                                PostString("正在整理分销商等级价格对照表数据请稍后...", asyncOp);
                                maxrowver = localBLL.GetMaxRowver("WFPUSER_T0316");
                                DataSet localnew = localBLL.GetMaxRowverDataSet("WFPUSER_T0316");
                                // As on the other route, a failed summary writes nothing here and
                                // does not set err.
                                DataSet getdata = allWaitingService.GetUSR_T0904_40_1(maxrowver);
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    DataRow row = getdata.Tables[1].Rows[0];
                                    int zjl = 0, xstj = 0, zys = 0;
                                    zjl = Convert.ToInt32(row["总记录"]);
                                    xstj = Convert.ToInt32(row["显示条数"]);
                                    zys = Convert.ToInt32(row["总页数"]);
                                    // Pages run from 0 to 总页数 minus 1, and nothing is fetched when
                                    // 总页数 is 0.
                                    for (int yy = 0; yy < zys; yy++)
                                    {
                                        getData = allWaitingService.GetUSR_T0904_40(localnew, yy, xstj);
                                        if (string.IsNullOrEmpty(allWaitingService.Err))
                                        {
                                            if (getData.Tables.Count == 2)
                                            {
                                                localBLL.SetTable("WFPUSER_T0316", getData.Tables[1]);
                                                if (getData.Tables[1].Rows.Count > 0)
                                                    localBLL.SynchronousData("WFPUSER_T0316", getData.Tables[1], "objid");
                                            }
                                        }
                                        else
                                        {
                                            err = "加载分销商等级价格对照err：" + allWaitingService.Err;
                                        }
                                        // The running figure is pages done times 显示条数, so the last
                                        // message can exceed 总记录.
                                        PostString("共" + zjl + "条数据已整理更新" + (yy + 1) * xstj + " " + time(), asyncOp);
                                        System.Threading.Thread.Sleep(0);
                                    }
                                }
                                PostString("分销商等级价格对照表整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.分销商等级对照表))
                        {
                            #region 分销商等级对照表信息
                            try
                            {
                                //更新分销商等级
                                getData = allWaitingService.GetUSR_T0904_02_5(localBLL.GetMaxRowverDataSet("WFPCODE_TD0501"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPCODE_TD0501", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD0501", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载分销商等级对照err：" + allWaitingService.Err;
                                }
                                PostString("分销商等级对照表信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.仓库信息))
                        {
                            #region 仓库信息
                            try
                            {
                                //更新库房信息
                                getData = allWaitingService.GetUSR_T0904_06(localBLL.GetMaxRowverDataSet("WFPUSER_T0401"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0401", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0401", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载仓库信息整理err：" + allWaitingService.Err;
                                }
                                PostString("仓库信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.操作员仓库对照表))
                        {
                            #region 操作员仓库对照表
                            try
                            {
                                //操作员仓库对照表
                                getData = allWaitingService.GetUSR_T0904_06_1(tcss);
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        // The local rows are removed only once a two-table reply
                                        // is in hand, so a failed fetch keeps them.
                                        localBLL.DeleteTable("WFPUSER_T1104");
                                        localBLL.SetTable("WFPUSER_T1104", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T1104", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载操作员仓库对照err：" + allWaitingService.Err;
                                }
                                PostString("操作员仓库对照表整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.物流公司))
                        {
                            #region 物流公司
                            try
                            {
                                //物流公司
                                getData = allWaitingService.GetUSR_T0904_10(tcss);
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {

                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPCODE_TD0006", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD0006", getData.Tables[1], "objid");


                                    }
                                }
                                else
                                {
                                    err = "加载物流公司err：" + allWaitingService.Err;
                                }
                                PostString("物流公司整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.快递用户权限表))
                        {
                            #region 物流公司快递用户权限表
                            try
                            {
                                //物流公司快递用户权限表
                                getData = allWaitingService.GetUSR_T0904_56(tcss);
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {

                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.DeleteTable("WFPUSER_T1113");
                                        localBLL.SetTable("WFPUSER_T1113", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T1113", getData.Tables[1], "objid");


                                    }
                                }
                                else
                                {
                                    err = "加载物流公司用户权限err：" + allWaitingService.Err;
                                }
                                PostString("物流公司用户权限整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.区运费表))
                        {
                            #region 区运费表
                            try
                            {
                                //区运费表 
                                getData = allWaitingService.GetUSR_T0904_42(localBLL.GetMaxRowverDataSet("WFPUSER_T0422"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0422", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0422", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载区运费err：" + allWaitingService.Err;
                                }
                                PostString("区运费表整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.区域划分表))
                        {
                            #region 区域划分
                            try
                            {
                                //区域划分
                                getData = allWaitingService.GetUSR_T0904_44(localBLL.GetMaxRowverDataSet("WFPUSER_T0424"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0424", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0424", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载区域划分err：" + allWaitingService.Err;
                                }
                                PostString("区域划分表整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.运费分段表))
                        {
                            #region 运费分段表
                            try
                            {
                                //运费分段表
                                getData = allWaitingService.GetUSR_T0904_46(localBLL.GetMaxRowverDataSet("WFPUSER_T0423"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0423", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0423", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载运费分段err：" + allWaitingService.Err;
                                }
                                PostString("运费分段表整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.店铺设置表))
                        {
                            #region 店铺信息
                            try
                            {
                                //店铺
                                getData = allWaitingService.GetUSR_T0904_12(localBLL.GetMaxRowverDataSet("WFPUSER_T0527"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0527", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0527", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载店铺err：" + allWaitingService.Err;
                                }
                                PostString("店铺信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.店铺用户权限表))
                        {
                            #region 店铺用户权限表
                            try
                            {
                                //店铺用户权限表
                                getData = allWaitingService.GetUSR_T0904_08_54(tcss);
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {

                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.DeleteTable("WFPUSER_T1109");
                                        localBLL.SetTable("WFPUSER_T1109", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T1109", getData.Tables[1], "objid");


                                    }
                                }
                                else
                                {
                                    err = "加载店铺用户权限表err：" + allWaitingService.Err;
                                }
                                PostString("店铺用户权限表信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.发票类型))
                        {
                            #region 发票类型
                            try
                            {
                                //发票类型
                                getData = allWaitingService.GetUSR_T0904_14(localBLL.GetMaxRowverDataSet("WFPCODE_TD0601"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPCODE_TD0601", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD0601", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载发票类型err：" + allWaitingService.Err;
                                }
                                PostString("发票类型整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.产品相关))
                        {
                            #region 产品信息
                            // Categories, products, details with their reconciliation, and brands
                            // share this one try, so an exception skips every fetch after it in
                            // the group.
                            try
                            {
                                //产品分类
                                getData = allWaitingService.GetUSR_T0904_28(localBLL.GetMaxRowverDataSet("WFPUSER_T1301"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T1301", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T1301", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载产品分类err：" + allWaitingService.Err;
                                }
                                PostString("产品分类整理完成！" + time(), asyncOp);
                                //产品信息
                                getData = allWaitingService.GetUSR_T0904_30(localBLL.GetMaxRowverDataSet("WFPUSER_T0301"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0301", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0301", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载产品err：" + allWaitingService.Err;
                                }
                                PostString("产品信息整理完成！" + time(), asyncOp);
                                //产品明细
                                getData = allWaitingService.GetUSR_T0904_32(localBLL.GetMaxRowverDataSet("WFPUSER_T0304"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0304", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0304", getData.Tables[1], "objid");
                                    }

                                        #region 产品明细验证

                                        // Its own catch means a failed reconciliation still lets
                                        // the brand fetch below run.
                                        try
                                        {

                                            #region 本地产品验证
                                            //本地产品明细条码
                                            WFPUSER_T0304LocalhostBLL product = new WFPUSER_T0304LocalhostBLL();
                                            DataTable localdetail = product.GetProductDetailNumber();
                                            DataSet dsIn = new DataSet();
                                            dsIn.Tables.Add(localdetail);

                                            //本地产品条码
                                            DataTable localtab = product.GetProductlNumber();
                                            DataSet dsIn2 = new DataSet();
                                            dsIn2.Tables.Add(localtab);
                                            #endregion

                                            #region 服务器产品验证
                                            //是否存在产品明细未下载，临时解决bug
                                            WFPUSER_T0304ServerBLL serpro = new WFPUSER_T0304ServerBLL();
                                            // Values returned in the server's second table are the
                                            // detail numbers deleted locally; a null set, a short
                                            // set or an error leaves nothing to delete.
                                            DataSet dsOut = serpro.SelectProductDetailNumber(dsIn);
                                            StringBuilder detailspc = new StringBuilder();
                                            if (string.IsNullOrEmpty(serpro.Err))
                                            {
                                                if (dsOut != null && dsOut.Tables.Count > 1 && dsOut.Tables[1].Rows.Count > 0)
                                                {
                                                    for (int jj = 0; jj < dsOut.Tables[1].Rows.Count; jj++)
                                                    {
                                                        string spc = dsOut.Tables[1].Rows[jj][0].ToString().Trim();
                                                        // Doubling single quotes keeps a value such as O'B
                                                        // inside its quotes as 'O''B' in the list handed to
                                                        // the delete.
                                                        detailspc.Append(string.Format("'{0}',", spc.Replace("'", "''")));
                                                    }
                                                }
                                            }
                                            // Deletes only when something was collected, after
                                            // dropping the trailing comma.
                                            if (detailspc.ToString() != "")
                                            {
                                                int flag = 0;
                                                flag = product.DeleteProductDetailNumber(detailspc.ToString().Substring(0, detailspc.ToString().Length - 1));
                                            }

                                            //产品数量方式验证
                                            DataSet prodictnum = serpro.SelectProductNumber(dsIn2);
                                            StringBuilder protb = new StringBuilder();
                                            if (string.IsNullOrEmpty(serpro.Err))
                                            {
                                                if (prodictnum != null && prodictnum.Tables.Count > 1 && prodictnum.Tables[1].Rows.Count > 0)
                                                {
                                                    for (int jj = 0; jj < prodictnum.Tables[1].Rows.Count; jj++)
                                                    {
                                                        string spc = prodictnum.Tables[1].Rows[jj][0].ToString().Trim();
                                                        protb.Append(string.Format("'{0}',", spc.Replace("'", "''")));
                                                    }
                                                }
                                            }
                                            if (protb.ToString() != "")
                                            {
                                                int flag = 0;
                                                flag = product.DeleteProductNumber(protb.ToString().Substring(0, protb.ToString().Length - 1));
                                            }

                                            #endregion



                                        }
                                        catch { }


                                        #endregion
                                }
                                else
                                {
                                    err = "加载产品明细err：" + allWaitingService.Err;
                                }
                                PostString("产品明细信息整理完成！" + time(), asyncOp);
                                //产品品牌
                                getData = allWaitingService.GetUSR_T0904_34(localBLL.GetMaxRowverDataSet("WFPCODE_TD0502"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPCODE_TD0502", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD0502", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载产品品牌err：" + allWaitingService.Err;
                                }
                                PostString("产品品牌整理完成！" + time(), asyncOp);




                            }
                            catch { }


                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.产品库存信息表))
                        {
                            #region 产品库存信息表
                            try
                            {
                                //产品库存信息表
                                PostString("开始整理！产品库存数据 " + time(), asyncOp);
                                // As on the other route, the stock rows are written before Err is
                                // checked, and a reply without a second table ends the section
                                // through its catch.
                                getData = allWaitingService.GetUSR_T0904_36(localBLL.GetMaxRowverDataSet("WFPUSER_T0310"));
                                localBLL.SetTable("WFPUSER_T0310", getData.Tables[1]);
                                // SynchronousData runs only when the reply has rows, matching rows
                                // on objid.
                                if (getData.Tables[1].Rows.Count > 0)
                                {
                                    //由于服务没有做产品库存删除条款，现在更新下载后，先进行产品库存对比，如若本地多余则删除
                                    localBLL.SynchronousData("WFPUSER_T0310", getData.Tables[1], "objid");
                                }
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        #region 产品库存验证
                                        try
                                        {

                                            // Local product objids are sent up, and those the
                                            // server returns are deleted through
                                            // DeleteProductObjid.
                                            WFPUSER_T0304LocalhostBLL product = new WFPUSER_T0304LocalhostBLL();
                                            DataTable getByObjidLocalhost = product.SelectProductObjid();
                                            DataSet dsIn = new DataSet();
                                            dsIn.Tables.Add(getByObjidLocalhost);

                                            //是否存在产品明细未下载，临时解决bug
                                            WFPUSER_T0304ServerBLL serpro = new WFPUSER_T0304ServerBLL();
                                            DataSet dsOut = serpro.SelectProductObjid(dsIn);
                                            StringBuilder detailspc = new StringBuilder();
                                            if (string.IsNullOrEmpty(serpro.Err))
                                            {
                                                if (dsOut != null && dsOut.Tables.Count > 1 && dsOut.Tables[1].Rows.Count > 0)
                                                {
                                                    for (int jj = 0; jj < dsOut.Tables[1].Rows.Count; jj++)
                                                    {
                                                        string spc = dsOut.Tables[1].Rows[jj][0].ToString().Trim();
                                                        detailspc.Append(string.Format("'{0}',", spc.Replace("'", "''")));
                                                    }
                                                }
                                            }
                                            // An empty list skips the delete, and the Substring
                                            // removes the trailing comma otherwise.
                                            if (detailspc.ToString() != "")
                                            {
                                                int flag = 0;
                                                flag = product.DeleteProductObjid(detailspc.ToString().Substring(0, detailspc.ToString().Length - 1));
                                            }

                                        }
                                        catch { }
                                        #endregion




                                    }
                                }
                                else
                                {
                                    err = "加载产品库存err：" + allWaitingService.Err;
                                }
                                PostString("产品库存信息整理完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.产品库存显示方式表))
                        {
                            #region 产品库存显示方式表
                            try
                            {
                                //产品库存显示方式表
                                getData = allWaitingService.GetUSR_T0904_37(localBLL.GetMaxRowverDataSet("WFPCODE_TD0549"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPCODE_TD0549", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD0549", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载产品库存显示方式err：" + allWaitingService.Err;
                                }
                                PostString("产品库存显示方式信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.组合套装相关产品))
                        {
                            #region 组合套装相关产品
                            try
                            {
                                //组合套装相关产品
                                getData = allWaitingService.GetUSR_T0904_39(localBLL.GetMaxRowverDataSet("WFPUSER_T0306"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {

                                    if (getData.Tables.Count == 2)
                                    {

                                        localBLL.SetTable("WFPUSER_T0306", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0306", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载组合套装相关产品err：" + allWaitingService.Err;
                                }
                                PostString("组合套装相关产品整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.系统参数信息表))
                        {
                            #region 系统参数信息表
                            try
                            {
                                //系统参数信息表
                                getData = allWaitingService.GetUSR_T0904_38(localBLL.GetMaxRowverDataSet("WFPCODE_TD0504"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPCODE_TD0504", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD0504", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载系统参数err：" + allWaitingService.Err;
                                }
                                PostString("系统参数信息整理完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }
                        //获取客户等级
                        DataSet dskehu = new DataSet();
                        // Same flag request as on the other route, made on every run regardless of
                        // the selected groups.
                        dskehu = allWaitingService.GetDataSourceByObjname("WT_USR_T0904_109", new DataSet());
                        if (string.IsNullOrEmpty(allWaitingService.Err))
                        {
                            // IsKey comes from the second table and IsKhqx from the third, and a
                            // flag whose table is missing or empty keeps its static value.
                            if (dskehu != null && dskehu.Tables.Count == 2 || dskehu.Tables.Count == 3)
                            {
                                if (dskehu.Tables.Count > 1)
                                {
                                    if (dskehu.Tables[1].Rows.Count > 0)
                                    {
                                        // Only "1" in objjc sets the flag; anything else clears
                                        // it.
                                        if (dskehu.Tables[1].Rows[0]["objjc"].ToString() == "1")
                                            IsKey = true;
                                        else
                                            IsKey = false;
                                    }
                                }

                                if (dskehu.Tables.Count > 2)
                                {
                                    if (dskehu.Tables[2].Rows.Count > 0)
                                    {
                                        // IsKhqx is set or cleared here only when the third table
                                        // has a row.
                                        if (dskehu.Tables[2].Rows[0]["objjc"].ToString() == "1")
                                            IsKhqx = true;
                                        else
                                            IsKhqx = false;
                                    }
                                }
                            }
                            //如果是厂商客户权限
                            if (IsKey)
                            {
                                // Customer groups need IsKey to be true and the flag request to
                                // have succeeded.
                                if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户等级价格对照表))
                                {
                                    #region 客户等级价格对照表
                                    try
                                    {
                                        PostString("正在整理客户等级价格对照数据请稍后，此操作有可能会等几分钟！", asyncOp);
                                        // Paged download of WFPUSER_T0314, whose summary request
                                        // uses the local maxrowver text.
                                        maxrowver = localBLL.GetMaxRowver("WFPUSER_T0314");
                                        DataSet localnew = localBLL.GetMaxRowverDataSet("WFPUSER_T0314");
                                        DataSet getdata = allWaitingService.GetUSR_T0904_09_1(maxrowver);
                                        if (string.IsNullOrEmpty(allWaitingService.Err))
                                        {
                                            DataRow row = getdata.Tables[1].Rows[0];
                                            int zjl = 0, xstj = 0, zys = 0;
                                            zjl = Convert.ToInt32(row["总记录"]);
                                            xstj = Convert.ToInt32(row["显示条数"]);
                                            zys = Convert.ToInt32(row["总页数"]);
                                            // Each iteration fetches one page, writes it and posts
                                            // the running figure before yielding the thread.
                                            for (int yy = 0; yy < zys; yy++)
                                            {
                                                getData = allWaitingService.GetUSR_T0904_09(localnew, yy, xstj);
                                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                                {
                                                    if (getData.Tables.Count == 2)
                                                    {
                                                        localBLL.SetTable("WFPUSER_T0314", getData.Tables[1]);
                                                        if (getData.Tables[1].Rows.Count > 0)
                                                            localBLL.SynchronousData("WFPUSER_T0314", getData.Tables[1], "objid");
                                                    }
                                                }
                                                else
                                                {
                                                    err = "加载客户等级价格对照err：" + allWaitingService.Err;
                                                }
                                                // For example, 总记录 150 with 显示条数 100 gives two pages
                                                // and messages of 100 and 200.
                                                PostString("共" + zjl + "条数据已整理更新" + (yy + 1) * xstj + " " + time(), asyncOp);
                                                System.Threading.Thread.Sleep(0);
                                            }
                                        }
                                        else
                                        {
                                            // A failed summary sets err, which keeps
                                            // OptimizationDb from running at the end.
                                            err = "加载客户等级价格对照err：" + allWaitingService.Err;
                                        }
                                        PostString("客户等级价格对照数据整理完成！" + time(), asyncOp);
                                    }
                                    catch { }
                                    #endregion
                                }
                                if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户分类信息表))
                                {
                                    #region 客户分类信息表
                                    try
                                    {
                                        // Incremental step for WFPUSER_C0101.
                                        getData = allWaitingService.GetUSR_T0904_08_2(localBLL.GetMaxRowverDataSet("WFPUSER_C0101"));
                                        if (string.IsNullOrEmpty(allWaitingService.Err))
                                        {
                                            if (getData.Tables.Count == 2)
                                            {
                                                localBLL.SetTable("WFPUSER_C0101", getData.Tables[1]);
                                                if (getData.Tables[1].Rows.Count > 0)
                                                    localBLL.SynchronousData("WFPUSER_C0101", getData.Tables[1], "objid");
                                            }
                                        }
                                        else
                                        {
                                            err = "加载客户分类err：" + allWaitingService.Err;
                                        }
                                        PostString("客户分类信息整理完成！" + time(), asyncOp);
                                    }
                                    catch { }
                                    #endregion
                                }
                                if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户等级信息表))
                                {
                                    #region 客户等级信息表
                                    try
                                    {
                                        // Incremental step for WFPUSER_C0110.
                                        getData = allWaitingService.GetUSR_T0904_08_3(localBLL.GetMaxRowverDataSet("WFPUSER_C0110"));
                                        if (string.IsNullOrEmpty(allWaitingService.Err))
                                        {
                                            if (getData.Tables.Count == 2)
                                            {
                                                localBLL.SetTable("WFPUSER_C0110", getData.Tables[1]);
                                                if (getData.Tables[1].Rows.Count > 0)
                                                    localBLL.SynchronousData("WFPUSER_C0110", getData.Tables[1], "objid");

                                            }
                                        }
                                        else
                                        {
                                            err = "加载客户等级err：" + allWaitingService.Err;
                                        }
                                        PostString("客户等级信息整理完成！" + time(), asyncOp);
                                    }
                                    catch { }
                                    #endregion
                                }
                                if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户分类用户权限表))
                                {
                                    #region 客户分类用户权限表
                                    try
                                    {
                                        // Full reload of WFPUSER_C0102 using tcss.
                                        getData = allWaitingService.GetUSR_T0904_08_52(tcss);
                                        if (string.IsNullOrEmpty(allWaitingService.Err))
                                        {

                                            if (getData.Tables.Count == 2)
                                            {
                                                // The table is emptied only after a two-table reply,
                                                // so a failed fetch keeps the old rows.
                                                localBLL.DeleteTable("WFPUSER_C0102");
                                                localBLL.SetTable("WFPUSER_C0102", getData.Tables[1]);
                                                if (getData.Tables[1].Rows.Count > 0)
                                                    localBLL.SynchronousData("WFPUSER_C0102", getData.Tables[1], "objid");

                                            }
                                        }
                                        else
                                        {
                                            err = "加载客户分类用户权限err：" + allWaitingService.Err;
                                        }
                                        PostString("客户分类用户权限信息整理完成！" + time(), asyncOp);
                                    }
                                    catch { }
                                    #endregion
                                }
                                if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.客户信息))
                                {
                                    #region 客户信息
                                    try
                                    {
                                        // This route forces no collections around the customer
                                        // pages, unlike the catch route, so the data sets of
                                        // earlier sections stay until the runtime collects them.
                                        PostString("正在整理客户数据请稍后，此操作有可能会等几分钟！", asyncOp);
                                        maxrowver = localBLL.GetMaxRowver("WFPUSER_C1103");
                                        DataSet localnew = localBLL.GetMaxRowverDataSet("WFPUSER_C1103");
                                        // The summary comes from the maxrowver text, and the pages
                                        // are then requested with localnew, read before any page
                                        // is written.
                                        DataSet getdata = allWaitingService.GetUSR_T0904_08_1(maxrowver);
                                        if (string.IsNullOrEmpty(allWaitingService.Err))
                                        {
                                            DataRow row = getdata.Tables[1].Rows[0];
                                            int zjl = 0, xstj = 0, zys = 0;
                                            zjl = Convert.ToInt32(row["总记录"]);
                                            xstj = Convert.ToInt32(row["显示条数"]);
                                            zys = Convert.ToInt32(row["总页数"]);
                                            // Pages run from index 0, and a failing page sets err
                                            // without stopping the loop.
                                            for (int yy = 0; yy < zys; yy++)
                                            {
                                                getData = allWaitingService.GetUSR_T0904_08(localnew, yy, xstj);
                                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                                {
                                                    if (getData.Tables.Count == 2)
                                                    {
                                                        localBLL.SetTable("WFPUSER_C1103", getData.Tables[1]);
                                                        if (getData.Tables[1].Rows.Count > 0)
                                                        {
                                                            localBLL.SynchronousData("WFPUSER_C1103", getData.Tables[1], "objid");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    err = "加载客户err：" + allWaitingService.Err;
                                                }
                                                PostString("共" + zjl + "条数据已整理更新" + (yy + 1) * xstj + " " + time(), asyncOp);
                                                System.Threading.Thread.Sleep(0);
                                            }
                                        }
                                        else
                                        {
                                            err = "加载客户err：" + allWaitingService.Err;
                                        }
                                        // Posted after the last page or after a failed summary,
                                        // with the run's total elapsed time.
                                        PostString("客户信息整理完成！" + time(), asyncOp);
                                    }
                                    catch { }
                                    #endregion
                                }
                            }
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.促销活动设置))
                        {
                            #region 促销活动设置
                            try
                            {
                                //更新促销活动
                                getData = allWaitingService.GetUSR_T0904_16(localBLL.GetMaxRowverDataSet("WFPUSER_T0701"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0701", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0701", getData.Tables[1], "objid");

                                    }
                                }
                                else
                                {
                                    err = "加载促销活动设置err：" + allWaitingService.Err;
                                }
                                PostString("加载促销活动设置信息整理完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.促销产品表))
                        {
                            #region 促销产品表
                            try
                            {
                                //更新促销产品
                                getData = allWaitingService.GetUSR_T0904_18(localBLL.GetMaxRowverDataSet("WFPUSER_T0702"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0702", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0702", getData.Tables[1], "objid");
                                    }
                                }
                                else
                                {
                                    err = "加载促销产品err：" + allWaitingService.Err;
                                }
                                PostString("加载促销产品表信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.促销赠品表))
                        {
                            #region 促销赠品表
                            try
                            {
                                //更新促销赠品
                                getData = allWaitingService.GetUSR_T0904_20(localBLL.GetMaxRowverDataSet("WFPUSER_T0703"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0703", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0703", getData.Tables[1], "objid");

                                    }
                                }
                                else
                                {
                                    err = "加载促销赠品err：" + allWaitingService.Err;
                                }
                                PostString("促销赠品表信息整理完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.本地订购数据结构初始化))
                        {
                            #region 本地订购数据结构初始化
                            try
                            {
                                //更新订单空数据
                                getData = allWaitingService.GetUSR_T0904_22();
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0404", getData.Tables[1]);
                                    }
                                }
                                else
                                {
                                    err = "加载订购数据结构err：" + allWaitingService.Err;
                                }
                                PostString("本地订购数据结构初始化完成！" + time(), asyncOp);
                            }
                            catch { }

                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.本地订购明细数据结构初始化))
                        {
                            #region 本地订购明细数据结构初始化
                            try
                            {
                                //更新订单明细空数据
                                getData = allWaitingService.GetUSR_T0904_24();
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0408", getData.Tables[1]);

                                    }
                                }
                                PostString("本地订购明细数据结构初始化完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.省市信息))
                        {
                            #region 更新省市信息
                            try
                            {
                                //省市信息
                                getData = allWaitingService.GetUSR_T0904_26(localBLL.GetMaxRowverDataSet("WFPUSER_T1121"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T1121", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T1121", getData.Tables[1], "objid");

                                    }
                                }
                                PostString("省市信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.公司信息表))
                        {
                            #region 公司信息表
                            try
                            {
                                //公司信息表
                                getData = allWaitingService.GetUSR_T0904_48(localBLL.GetMaxRowverDataSet("WFPUSER_T0101"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T0101", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T0101", getData.Tables[1], "objid");

                                    }
                                }
                                PostString("公司信息表整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.支付方式))
                        {
                            #region 支付方式
                            try
                            {
                                //支付方式
                                getData = allWaitingService.GetUSR_T0904_50(localBLL.GetMaxRowverDataSet("WFPCODE_tD0510"));
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    if (getData.Tables.Count == 2)
                                    {
                                        localBLL.SetTable("WFPCODE_tD0510", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_tD0510", getData.Tables[1], "objid");

                                    }
                                }
                                PostString("支付方式信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                        if (Synchronizationdata.Contains(SynchronizationData.全部) || Synchronizationdata.Contains(SynchronizationData.自定义属性))
                        {
                            #region 自定义属性
                            // Sends ten local highest-rowver sets in a fixed order and maps the
                            // reply's tables 1 to 10 back to the same ten tables.
                            try
                            {
                                //自定义属性
                                getData = allWaitingService.GetUSR_T0904_60(localBLL.GetMaxRowverDataSet("WFPUSER_T1304"), 
                                    localBLL.GetMaxRowverDataSet("WFPCODE_TD1321"),
                                    localBLL.GetMaxRowverDataSet("WFPCODE_TD1322"),
                                    localBLL.GetMaxRowverDataSet("WFPCODE_TD1323"),
                                    localBLL.GetMaxRowverDataSet("WFPCODE_TD1324"),
                                    localBLL.GetMaxRowverDataSet("WFPCODE_TD1325"),
                                    localBLL.GetMaxRowverDataSet("WFPCODE_TD1326"),
                                    localBLL.GetMaxRowverDataSet("WFPCODE_TD1327"),
                                    localBLL.GetMaxRowverDataSet("WFPCODE_TD1328"),
                                    localBLL.GetMaxRowverDataSet("WFPCODE_TD1329"));
                                // A single Err check decides for all ten tables at once.
                                if (string.IsNullOrEmpty(allWaitingService.Err))
                                {
                                    // A shorter reply updates only the leading targets; for
                                    // example, two tables update only WFPUSER_T1304.
                                    if (getData.Tables.Count >= 2)
                                    {
                                        localBLL.SetTable("WFPUSER_T1304", getData.Tables[1]);
                                        if (getData.Tables[1].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPUSER_T1304", getData.Tables[1], "objid");
                                    }
                                    if(getData.Tables.Count>=3)
                                    {
                                        localBLL.SetTable("WFPCODE_TD1321", getData.Tables[2]);
                                        if (getData.Tables[2].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD1321", getData.Tables[2], "objid");
                                    }
                                    if (getData.Tables.Count >= 4)
                                    {
                                        localBLL.SetTable("WFPCODE_TD1322", getData.Tables[3]);
                                        if (getData.Tables[3].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD1322", getData.Tables[3], "objid");
                                    }
                                    if (getData.Tables.Count >= 5)
                                    {
                                        localBLL.SetTable("WFPCODE_TD1323", getData.Tables[4]);
                                        if (getData.Tables[4].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD1323", getData.Tables[4], "objid");
                                    }
                                    if (getData.Tables.Count >= 6)
                                    {
                                        localBLL.SetTable("WFPCODE_TD1324", getData.Tables[5]);
                                        if (getData.Tables[5].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD1324", getData.Tables[5], "objid");
                                    }
                                    if (getData.Tables.Count >= 7)
                                    {
                                        localBLL.SetTable("WFPCODE_TD1325", getData.Tables[6]);
                                        if (getData.Tables[6].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD1325", getData.Tables[6], "objid");
                                    }
                                    if (getData.Tables.Count >= 8)
                                    {
                                        localBLL.SetTable("WFPCODE_TD1326", getData.Tables[7]);
                                        if (getData.Tables[7].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD1326", getData.Tables[7], "objid");

                                    }
                                    if (getData.Tables.Count >= 9)
                                    {
                                        localBLL.SetTable("WFPCODE_TD1327", getData.Tables[8]);
                                        if (getData.Tables[8].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD1327", getData.Tables[8], "objid");

                                    }
                                    if (getData.Tables.Count >= 10)
                                    {
                                        localBLL.SetTable("WFPCODE_TD1328", getData.Tables[9]);
                                        if (getData.Tables[9].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD1328", getData.Tables[9], "objid");

                                    }
                                    // The eleventh table, the last one read, maps to
                                    // WFPCODE_TD1329.
                                    if (getData.Tables.Count >= 11)
                                    {
                                        localBLL.SetTable("WFPCODE_TD1329", getData.Tables[10]);
                                        if (getData.Tables[10].Rows.Count > 0)
                                            localBLL.SynchronousData("WFPCODE_TD1329", getData.Tables[10], "objid");

                                    }
                                }
                                else
                                {
                                    err = "加载产品库存显示方式err：" + allWaitingService.Err;
                                }
                                PostString("自定义属性信息整理完成！" + time(), asyncOp);
                            }
                            catch { }
                            #endregion
                        }
                    }
                    #endregion
                    // OptimizationDb runs only when err is still empty. A failure in any section
                    // that sets err, even on the last page, skips it for this run. It is passed
                    // IsKeyWordDisplay, so it sees the flag read during this run.
                    if (string.IsNullOrEmpty(err))
                    {
                        // This message is posted only when optimisation is about to run.
                        PostString("正在优化本地数据！", asyncOp);
                        try
                        {
                            localBLL.OptimizationDb(IsKeyWordDisplay);
                        }
                        catch (Exception ee)
                        {
                            // Errors whose message mentions SQLite are dropped without notice. Any
                            // other error is shown in a message box, and in neither case is err
                            // set.
                            if (ee.Message.ToString().IndexOf("SQLite") == -1)
                            {
                                MessageBox.Show("本地库优化异常，优化失败：" + ee.Message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reached by exceptions raised outside the per-group sections, such as those
                    // from CreateTable or the customer flag read. The path and name are rebuilt
                    // here because the earlier variables belong to the try block.
                    string path = ZendazoPublic.GetDataPath();
                    string dbname = ZendazoPublic.DBName + "_order.db";
                    if (File.Exists(path + dbname))
                    {
                        // Deleting the order database means the next run finds it missing and
                        // tries a fresh download.
                        File.Delete(path + dbname);
                    }
                    // The exception message replaces any earlier err text, so the caller sees this
                    // failure rather than a section's failure.
                    err = ex.Message;
                }
            }
        }

        //临时使用
        public static void UpdateClientInfo()
        {
            //获取客户等级
            AllWaitingSynchronizationDataServerBLL allWaitingService = new AllWaitingSynchronizationDataServerBLL();
            // Refreshes IsKey and IsKhqx with the same WT_USR_T0904_109 request that execution
            // makes, without touching any local table. Because it is static, it needs no instance
            // and changes the flags that every instance sees.
            DataSet dsClient = new DataSet();
            dsClient = allWaitingService.GetDataSourceByObjname("WT_USR_T0904_109", new DataSet());
            // When the request fails, both flags keep their previous values.
            if (string.IsNullOrEmpty(allWaitingService.Err))
            {
                // Same acceptance rule as in execution: a two- or three-table reply, with IsKey
                // read from the second table and IsKhqx from the third.
                if (dsClient != null && dsClient.Tables.Count == 2 || dsClient.Tables.Count == 3)
                {
                    if (dsClient.Tables.Count > 1)
                    {
                        if (dsClient.Tables[1].Rows.Count > 0)
                        {
                            // Only the text "1" in objjc sets IsKey; another value in a present
                            // row clears it.
                            if (dsClient.Tables[1].Rows[0]["objjc"].ToString() == "1")
                                IsKey = true;
                            else
                                IsKey = false;
                        }
                    }

                    if (dsClient.Tables.Count > 2)
                    {
                        if (dsClient.Tables[2].Rows.Count > 0)
                        {
                            if (dsClient.Tables[2].Rows[0]["objjc"].ToString() == "1")
                                IsKhqx = true;
                            else
                                IsKhqx = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing when the job ends; the results stay in err and in the static flags.
        /// </summary>
        public override void execover()
        {

        }

        /// <summary>
        /// asyncOp defaults to null but is used at once, so every caller must pass the operation,
        /// and every call in this file does. The message and the operation's UserSuppliedState go
        /// into one progress argument.
        /// </summary>
        public void PostString(string str,AsyncOperation asyncOp = null)
        {
            // The argument is kept in the progress field before posting and is replaced on every
            // call.
            progress = new CalculatePrimeProgressChangedEventArgs(str, asyncOp.UserSuppliedState);
            // AsyncOperation.Post runs onProgressReportDelegate on the context the operation was
            // created on, so the receiver handles each message there rather than on the worker
            // thread.
            asyncOp.Post(onProgressReportDelegate, progress);
        }

        /// <summary>
        /// 汇报时间
        /// </summary>
        /// <returns></returns>
        public string time()
        {
            // The stopwatch is stopped, read and started again without a reset, so the figure is
            // the running total since the data phase began. For example, steps that end after 3 s
            // and 5 s report 00:00:03.x and 00:00:05.x, not 2 s for the second step.
            string time = "";
            stw.Stop();
            // TimeSpan.ToString gives hours, minutes, seconds and a seven-digit fraction, which
            // goes unchanged into the message.
            time = stw.Elapsed.ToString();
            stw.Start();
            return "耗时：" + time;
        }
    }
}
