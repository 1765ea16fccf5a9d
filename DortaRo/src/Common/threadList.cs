/*
 * Keeps Thread objects in an ArrayList and finds or removes them by Name. Every scan holds
 * SyncRoot, so lookups and removals from different threads do not overlap. Names are built as
 * operation type plus 主帐号 plus 店铺编号, the same form stopRun uses for stop requests. Only the
 * overload taking a bare name calls Abort; the others just drop the list entry and leave the
 * thread itself alone. Errors during removal go to rundebug.log in the application's startup
 * folder.
 */
using System;
using System.Data;
using System.Threading;
using System.Collections;
using System.Web.Services.Protocols;
using System.Windows.Forms;

namespace DortaRo.Common
{
public class threadList:System.Collections.ArrayList
{
    #region 判断指定名称的线程是否存在线程集中========

    public static bool ThreadExists(threadList trL, string threadName)
    {
        lock (trL.SyncRoot)
        {
            foreach (object o in trL)
            {
                // Every element is cast to Thread, so the list must hold only Thread objects or
                // this throws.
                Thread thr = (Thread)o;
                if (thr.Name == threadName)
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region 清除线程集中指定名称的线程========
    public static void Dispose(threadList trL, string threadName)
    {
        lock (trL.SyncRoot)
        {
            int i;
            // Scans from the end so that RemoveAt(i - 1) cannot shift an element that has not been
            // visited yet.
            for (i = trL.Count; i > 0; i--)
            {
                Thread thr = (Thread)trL[i - 1];
                if (thr.Name == threadName)
                {
                    try
                    {

                        trL.RemoveAt(i - 1);
                        // The entry is removed before Abort, so it is already gone from the list
                        // even if Abort throws. In that case the error is logged and the scan
                        // continues to earlier entries.
                        thr.Abort();
                        // Only the first match found from the end is removed, even if several
                        // threads share the name.
                        break;
                    }
                    catch (Exception e)
                    {


                        Log.WriteLogs("", "", "", e.ToString() + "DortaRo.Common.threadList Method:Dispose. line :25 + \\n ", Application.StartupPath + "\\rundebug.log");
                    }
                }
            }
        }
    }
    #endregion

    #region 从线程集得到指定名称的线程========
    /// <summary>
    /// Returns the first thread whose Name matches, or null when none does.
    /// </summary>
    public static Thread GetThread(threadList trL, string threadName)
    {
        lock (trL.SyncRoot)
        {
            foreach (object o in trL)
            {
                Thread thr = (Thread)o;
                if (thr.Name == threadName)
                {
                    return thr;
                }
            }
        }
        return null;
    }
    #endregion

    #region 清除线程集中指定名称的线程========

    public static void Dispose(threadList trL, DataRow dr, string op)
    {


        // For op "S", 主帐号 "a1" and 店铺编号 "7" the name is "Sa17". A table without 店铺编号 gives "Sa1".
        string Name = op + dr["主帐号"].ToString() + (dr.Table.Columns.Contains("店铺编号") ? dr["店铺编号"].ToString() : "");
        lock (trL.SyncRoot)
        {
            int i;
            for (i = trL.Count; i > 0; i--)
            {
                Thread thr = (Thread)trL[i - 1];
                if (thr.Name == Name)
                {
                    try
                    {

                        // Only the list entry is dropped; the thread is not aborted.
                        trL.Remove(trL[i - 1]);
                        break;
                    }
                    catch (Exception ex)
                    {

                        Log.WriteLogs("", "Dispose", Name, ex.ToString() + "DortaRo.Common.threadList Method:Dispose. line :76 + \\n ", Application.StartupPath + "\\rundebug.log");
                    }
                }
            }
        }
    }
    #endregion
    #region 清除线程集中指定名称的线程========
    public static void Dispose(threadList trL, string Zh, string shopId, string op)
    {
        // Builds the same name as the DataRow overload from the parts passed in. OPStatusUpdate
        // calls this from inside its own worker before leaving its loop.
        string Name = op + Zh + shopId;
        lock (trL.SyncRoot)
        {
            int i;
            for (i = trL.Count; i > 0; i--)
            {
                Thread thr = (Thread)trL[i - 1];
                if (thr.Name == Name)
                {
                    try
                    {
                        trL.Remove(trL[i - 1]);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLogs("", "Dispose", Name, ex.ToString() + "DortaRo.Common.threadList Method:Dispose. line :76 + \\n ", Application.StartupPath + "\\rundebug.log");
                    }
                }
            }
        }
    }
    #endregion

    #region 清除线程集中指定名称的线程========
    public static void DisposeTrade(threadList trList, string dbName, string shopId, string className, string op, string ss)
    {


        // Matches on op plus dbName plus shopId, then records ss in a per-class log after removal.
        string Name = op + dbName + shopId;
        lock (trList.SyncRoot)
        {
            int i;
            for (i = trList.Count; i > 0; i--)
            {
                Thread thr = (Thread)trList[i - 1];
                if (thr.Name == Name)
                {
                    try
                    {


                        trList.Remove(trList[i - 1]);
                        // The log file name is DRChange_ plus className plus Delete.log, so each
                        // class writes its own file.
                        Log.WriteLogs("", "", "OP" + className + "." + className, ss, Application.StartupPath + "\\DRChange_" + className + "Delete.log");
                        break;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLogs("", "Dispose", Name, ex.ToString() + "DortaRo.Common.threadList Method:Dispose. line :76 + \\n ", Application.StartupPath + "\\rundebug.log");
                    }
                }
            }
        }
    }
    #endregion


}
}
